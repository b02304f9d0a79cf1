/*
 * Shows the verification data of one stock audit journal and prints it. The constructor resolves
 * the current journal model from the Unity container by name. Plan name and audit dates are read
 * straight from that model. The first read of List loads the verification rows into a
 * BindingSource. Preview prints a pivot grid passed in by the caller through a DevExpress
 * printable link, with a page header built from the store name, plan name, audit dates and book
 * stock date. Once loaded, the list is never reloaded.
 */
using DevExpress.XtraPivotGrid;
using DevExpress.XtraPrinting;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security;
using VeldeBex.Types.Security;
using VeldeBex.Unity;
using VeldeBex.Utilities;
using Microsoft.Practices.Unity;
using IXLEDEX.Inventory.UI.Infrastructure;
using NPOS.Types.MyStore;
using NPOS.Types.StockAudit;
using StockAuditCollection = NPOS.Types.StockAudit.StockAuditCollection;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Security.Principal;
using System.Windows.Forms;


namespace IXLEDEX.StockAudit.UI.Presentation
{
    public class  AuditJournalVerificationPresentation : PresentationModelBase
    {
        #region _Constructors

        public AuditJournalVerificationPresentation() 
        {
            DisplayName = "Stock Audit Journal Verification";

            _stockAuditVerificationListBindingSource = new BindingSource();

            // The journal must already be registered under this name before this presentation is
            // created. Every property below uses the model without checking it for null.
            _stockAuditJournalModel = AppContext.UnityContainer.Resolve<IStockAuditJournal>("CurrentAuditJournalVerificationModelInstance");
            BindToDomainModels();
        }

        #region Destructor

        protected override void OnDispose()
        {
            _stockAuditVerificationListBindingSource = null;
            UnbindFromDomainModels();
            base.OnDispose();
        }

        #endregion

        #endregion

        #region _Business Properties

        public string PlanName
        {
            get
            {
                // A null or empty plan name comes back as "", so bound controls never receive
                // null.
                if (!string.IsNullOrEmpty(_stockAuditJournalModel.AuditPlanName))
                    return _stockAuditJournalModel.AuditPlanName;
                else
                    return "";
            }
        }

        public DateTime? BookStockDate
        {
            get
            {
                return _stockAuditJournalModel.BookStockDate;
            }
        }
        public DateTime AuditStartDate
        {
            get
            {
                return _stockAuditJournalModel.AuditStartDate;
            }
        }
        public DateTime AuditEndDate
        {
            get
            {
                return _stockAuditJournalModel.AuditEndDate;

            }
        }
        public BindingSource List
        {
            get
            {
                // The data table field doubles as the loaded flag. The first read calls
                // PrepareList and raises OnDataBindingChanged. Later reads return the same binding
                // source without querying the model again.
                if (_stockAuditJournalVerificationList == null)
                {
                    PrepareList();
                    this.OnDataBindingChanged();
                }

                return _stockAuditVerificationListBindingSource;
            }
        }
        #endregion
        #region _PublicMethods

        #region Preview pivotgrid
        public void Preview(PivotGridControl pivotGrid)
        {

            PageHeaderArea headerArea = new PageHeaderArea();
            // Store details are fetched again on every preview, and the header only needs the
            // store name.
            _myStore = MyStoreInfo.Get();
            PageHeaderFooter headerFooter;

            string storeName = _myStore.StoreName;
            // When the journal has no book stock date, the header shows AppContext.CurrentDate in
            // its place.
            string header = CreateHeader(storeName, _stockAuditJournalModel.AuditPlanName, AuditStartDate, AuditEndDate, BookStockDate.HasValue ? BookStockDate.Value : AppContext.CurrentDate);

            headerArea.Font = new Font("Calibri", 14, FontStyle.Bold);
            // The empty entries around the header text give blank space above and below it in the
            // page header area.
            headerArea.Content.Add("");
            headerArea.Content.Add(header);
            headerArea.Content.Add("");
            headerArea.LineAlignment = BrickAlignment.Center;
            // The header area is passed as the page header, and the footer is left null.
            headerFooter = new PageHeaderFooter(headerArea, null);
            PrintableComponentLink link = new PrintableComponentLink(new PrintingSystem());
            link.Component = pivotGrid;
            link.Margins.Top = 135;
            link.PageHeaderFooter = headerFooter;
            link.Landscape = false;
            link.PaperKind = PaperKind.A4;
            link.ShowPreview();
        }
        #endregion
        #endregion

        #region _Private Methods

        protected override void BindToDomainModels()
        {
            if (this._stockAuditJournalModel != null)
            {
            }
        }
        protected override void UnbindFromDomainModels()
        {
            if (this._stockAuditJournalModel != null)
            {
            }
        }
        private void PrepareList()
        {
            // The binding source is pointed at the same table the model returns, so grids bound to
            // List show these rows.
            _stockAuditJournalVerificationList = _stockAuditJournalModel.GetJournalVerificationData();

            _stockAuditVerificationListBindingSource.DataSource = _stockAuditJournalVerificationList;
        }
        #endregion
        #region _Private Utilities

        /// <summary>
        /// The result is two line breaks, then four lines ("Store Name: ...", "Audit Plan: ...",
        /// "Start Date: ... , End Date: ...", "Book Stock Date: ..."), then two more line breaks.
        /// The time part of each date is dropped and the date is written as dd-MMM-yyyy.
        /// </summary>
        private string CreateHeader(string StoreName, string auditPlanName, DateTime fromDate, DateTime toDate, DateTime bookStockDate)
        {
            string storeName = "Store Name: " + StoreName;
            string planName = "Audit Plan: " + auditPlanName;
            string dates = "Start Date: " + fromDate.Date.ToString("dd-MMM-yyyy") + " , End Date: " + toDate.Date.ToString("dd-MMM-yyyy");
            string booksStockDateStr = "Book Stock Date: " + bookStockDate.Date.ToString("dd-MMM-yyyy");

            string header = Environment.NewLine + Environment.NewLine + storeName + Environment.NewLine + planName + Environment.NewLine + dates + Environment.NewLine + booksStockDateStr + Environment.NewLine + Environment.NewLine;

            return header;
        }
        #endregion
        #region _Fields
        private IStockAuditJournal _stockAuditJournalModel;
        /// <summary>
        /// Stays null until the first read of List, which is how List tells whether the rows are
        /// loaded.
        /// </summary>
        private StockAuditCollection.AuditVerificationItemDataTable _stockAuditJournalVerificationList;
        private BindingSource _stockAuditVerificationListBindingSource;
        private MyStoreInfo _myStore;
        #endregion
    }
    
}
