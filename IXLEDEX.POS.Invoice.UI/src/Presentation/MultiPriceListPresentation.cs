/*
 * Presentation model for choosing one price entry for an item, identified by the barcode and name
 * given at construction. It copies the supplied price rows into a typed MultiPriceListDataTable
 * and binds that table to PriceList. Each time the current row changes, it reads that row's RSP
 * and MRP into ApplicableRSP and ApplicableMRP. Accept and CancelOperation both report the outcome
 * through MultiPriceListClosed, which is registered with the application event broker so
 * subscribers elsewhere receive it. The broker registration and the row-change handler are removed
 * again in OnDispose.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Security.Principal;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Windows.Forms;
using VeldeBex.EventBroker;

using Microsoft.Practices.EnterpriseLibrary.Validation.Integration.WinForms;


using Microsoft.Practices.Unity;
using IXLEDEX.POS.Task.Business;
using IXLEDEX.POS.Terminal.Business;
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Invoice.UI;


using IXLEDEX.Security;
using System.Web.Configuration;
using DataTable = System.Data.DataTable;
using System.Data.SqlClient;
using System.Net.NetworkInformation;
using Common.DataSync.Business;
using DevExpress.XtraEditors;
using Newtonsoft.Json;
using VeldeBex.Types;

using static IXLEDEX.POS.Invoice.Business.POSBillItemCollection;
namespace IXLEDEX.POS.Invoice.UI.Presentation
{
    public class MultiPriceListPresentation : PresentationModelBase
    {
        private IInvoice _invoice;
        private ITask _task;
        private ICurrentTerminal _terminal;

        private string _barCode;
        private string _itemName;
        /// <summary>
        /// Typed copy of _applicablePrices, built in BindToDomainModels; the grid binds to this
        /// table, not to the caller's.
        /// </summary>
        MultiPriceListDataTable priceList;
        private DataTable _applicablePrices;
        private BindingSource _priceListBindingSource;
        /// <summary>
        /// Last RSP and MRP read from the current row; both stay 0 until a row becomes current.
        /// </summary>
        private decimal _selectedRSP;
        private decimal _selectedMRP;

        public decimal ApplicableRSP
        {
            get { return _selectedRSP; }
        }

        public decimal ApplicableMRP
        {
            get { return _selectedMRP; }
        }

        public event EventHandler<GlobalEventArgs> MultiPriceListClosed;
        #region Event handlers

        /// <summary>
        /// Raises the event only when at least one handler is attached, avoiding a call on a null
        /// delegate.
        /// </summary>
        private void OnMultiPriceListClosed(object sender, GlobalEventArgs e)
        {
            if (MultiPriceListClosed != null)
            {
                MultiPriceListClosed(sender, e);
            }
        }

        #endregion

        /// <summary>
        /// The row-change handler is attached before BindToDomainModels assigns the DataSource, so
        /// a current-row change raised during binding is already picked up. The publisher
        /// registration ties the broker topic name to this object's MultiPriceListClosed event.
        /// </summary>
        public MultiPriceListPresentation(string barCode, string itemName, DataTable applicablePrices)
        {

            _invoice = VeldeBex.Unity.Instance.Resolve<IInvoice>();
            _task = VeldeBex.Unity.Instance.Resolve<ITask>();
            _terminal = VeldeBex.Unity.Instance.Resolve<ICurrentTerminal>();
            _barCode = barCode;
            _itemName = itemName;
            _applicablePrices = applicablePrices;
            _priceListBindingSource = new BindingSource();
            _priceListBindingSource.CurrentChanged += new EventHandler(_priceListBindingSource_CurrentChanged);
            ApplicationEventBroker.Instance.RegisterPublisher("MultiPriceListClosed", this, "MultiPriceListClosed");

            BindToDomainModels();
        }

        /// <summary>
        /// With no current row the previous prices are kept. Otherwise RSP and MRP are converted
        /// with 0 given as the default, and change notification is raised for both read-only
        /// properties so bound controls refresh.
        /// </summary>
        void _priceListBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            if (_priceListBindingSource.Current != null)
            {
                DataRow currentRow = ((DataRowView)_priceListBindingSource.Current).Row;
                _selectedRSP = DBValueToCLRConverter.ToDecimal(currentRow["RSP"], 0);
                _selectedMRP = DBValueToCLRConverter.ToDecimal(currentRow["MRP"], 0);
                OnPropertyChanged("ApplicableRSP");
                OnPropertyChanged("ApplicableMRP");
            }
            
        }

        protected override void OnDispose()
        {
            
            // A new delegate for the same instance method compares equal to the one added in the
            // constructor, so this removal does detach it.
            _priceListBindingSource.CurrentChanged -= new EventHandler(_priceListBindingSource_CurrentChanged);
            ApplicationEventBroker.Instance.UnregisterPublisher("MultiPriceListClosed", this, "MultiPriceListClosed");
            UnbindFromDomainModels();
            base.OnDispose();
        }

        public BindingSource PriceList
        {
            get
            {
                return _priceListBindingSource;
            }
        }

        public string Barcode
        {
            get
            {
                return _barCode;
            }
        }
        public string ItemName
        {
            get
            {
                return _itemName;
            }
        }

        public void Accept()
        {
            // Event data is a comma-separated string: the flag 1 for accepted, then RSP and MRP in
            // default decimal formatting. For RSP 95.50 and MRP 100 it is "1,95.50,100", and
            // receivers split on commas to read it.
            OnMultiPriceListClosed(this,new GlobalEventArgs("1,"+ApplicableRSP+","+ApplicableMRP));
        }

        public void CancelOperation()
        {
            // Same layout as Accept but with the flag 0, so a receiver can tell a cancel from an
            // accept; the current prices are still sent.
            OnMultiPriceListClosed(this, new GlobalEventArgs("0," + ApplicableRSP + "," + ApplicableMRP));
        }
        #region Framework Methods

        protected override void BindToDomainModels()
        {
            
            // BuildTypedDataTable fills the new typed table from _applicablePrices, and the
            // binding source receives it before the metadata calls below.
            priceList = new MultiPriceListDataTable();
            Utilities.BuildTypedDataTable(priceList, _applicablePrices, true);
            _priceListBindingSource.DataSource = priceList;

            Utilities.AddTableProperty(priceList, ExtendedTableProperties.CurrentRowPointer, false);
            Utilities.AddTableProperty(priceList, ExtendedTableProperties.GridLines, "N");
            Utilities.AddTableProperty(priceList, ExtendedTableProperties.ListMode, true);

            Utilities.AddTableProperty(priceList, ExtendedTableProperties.RowHeight, 25);

            Utilities.AddColumnProperty(priceList.ItemPriceIdColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(priceList.ItemIdColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(priceList.ApplicableColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(priceList.IsExtinctColumn, ExtendedColumnProperties.Visible, false);

            Utilities.AddColumnProperty(priceList.RSPColumn, ExtendedColumnProperties.Caption, "RSP");
            Utilities.AddColumnProperty(priceList.MRPColumn, ExtendedColumnProperties.Caption, "MRP");
            Utilities.AddColumnProperty(priceList.EffectiveDateColumn, ExtendedColumnProperties.Caption, "Effective date");

            // Ordinals are applied in sequence: EffectiveDate goes to 0 and MRP to 1, then RSP
            // moves to 1 and pushes MRP to 2. The resulting order is effective date, RSP, MRP.
            priceList.EffectiveDateColumn.SetOrdinal(0);
            priceList.MRPColumn.SetOrdinal(1);
            priceList.RSPColumn.SetOrdinal(1);

            Utilities.AddColumnProperty(priceList.EffectiveDateColumn, ExtendedColumnProperties.Format, "dd/MM/yyyy");
            // Widths sum to 100 percent: 30 + 30 + 40.
            Utilities.AddColumnProperty(priceList.RSPColumn, ExtendedColumnProperties.WidthInPercentage, 30);
            Utilities.AddColumnProperty(priceList.MRPColumn, ExtendedColumnProperties.WidthInPercentage, 30);
            Utilities.AddColumnProperty(priceList.EffectiveDateColumn, ExtendedColumnProperties.WidthInPercentage, 40);

            Utilities.AddTableProperty(priceList, ExtendedTableProperties.FilterStyle, 'D');

            // Signals that bindings changed, now that the table and its metadata are complete.
            OnDataBindingChanged();
        }

        protected override void UnbindFromDomainModels()
        {

        }

        #endregion
    }
}
