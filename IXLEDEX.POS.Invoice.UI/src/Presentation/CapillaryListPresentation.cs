/*
 * Shows the voucher denomination rows that belong to one payment-mode entry on the current
 * invoice, and adds gift vouchers after checking them against an external gift card service. The
 * constructor resolves the invoice from the Unity container. It filters a BindingSource to the
 * rows of that entry, then configures how the invoice's POSBillMOPDenos table is shown in the grid
 * and binds the source to it. When the current row or the list changes, the selected row's
 * per-unit value is copied into CurrentPerUnitValue, and invoice property changes are re-raised
 * from this model. Settings come from a pipe-separated Capillary.config file in the application
 * folder; without that file, adding a voucher adds nothing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using IXLEDEX.POS.Task.Business;
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Terminal.Business;
using IXLEDEX.Common;
using VeldeBex;
using Microsoft.Practices.Unity;
using VeldeBex.Types;
using VeldeBex.Core;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

using AppContext = VeldeBex.AppContext;
namespace IXLEDEX.POS.Invoice.UI.Presentation
{
    public class CapillaryListPresentation : PresentationModelBase
    {
        private IInvoice _invoice;
        private ITask _task;
        private ICurrentTerminal _terminal;
        /// <summary>
        /// Per-unit value of the row that is current in the binding source, or null when that row's
        /// column is null.
        /// </summary>
        private decimal? _currentPerUnitValue;
        private string _gvNo;
        private string _mopShortCode = "";
        /// <summary>
        /// The payment-mode entry whose rows are listed; AddCapillaryGiftVoucher passes it to
        /// AddCapillaryGVs so new vouchers fall inside this list's filter.
        /// </summary>
        private int _posbillmopId = 0;
        private string _capillaryUserId = "";
        private BindingSource _mopDenoListBindingSource;

        public CapillaryListPresentation(int posBillMOPId, string mopShortCode)
        {
            _invoice = Unity.Instance.Resolve<IInvoice>();
            _task = Unity.Instance.Resolve<ITask>();
            _terminal = Unity.Instance.Resolve<ICurrentTerminal>();
            _mopShortCode = mopShortCode;
            _posbillmopId = posBillMOPId;
            _mopDenoListBindingSource = new BindingSource();
            // DataView filter expression; for id 7 it reads "POSBillMOPId = 7 AND Description
            // ='Capillary'", so rows of other entries or other descriptions stay in the table but
            // are hidden here.
            _mopDenoListBindingSource.Filter = "POSBillMOPId = " + posBillMOPId + " AND Description ='Capillary'";
            _mopDenoListBindingSource.CurrentChanged += new EventHandler(_mopDenoListBindingSource_CurrentChanged);
            _mopDenoListBindingSource.ListChanged += new ListChangedEventHandler(_mopDenoListBindingSource_ListChanged);

            this.DisplayName = "List of MOP Denominations";

            // Binding comes last so both handlers are already attached when BindToDomainModels
            // assigns the DataSource and the list first fills.
            this.BindToDomainModels();
        }

        protected override void OnDispose()
        {
            // Detaches the invoice handler before base disposal, so this model stops relaying
            // invoice property changes.
            this.UnbindFromDomainModels();
            base.OnDispose();
        }

        public BindingSource MOPDenoList
        {
            get { return _mopDenoListBindingSource; }
        }

        public decimal? CurrentPerUnitValue
        {
            get { return _currentPerUnitValue; }
            set 
            { 
                _currentPerUnitValue = value;
                // Raised on every set, even when the value is unchanged.
                this.OnPropertyChanged("CurrentPerUnitValue");
            }
        }

        public string GVNo
        {
            get { return _gvNo; }
            set 
            { 
                _gvNo = value; 
                this.OnPropertyChanged("GVNo"); 
            }
        }

        public void ClearCurrent()
        {
            // With an empty list or no selected row, nothing is removed.
            if (_mopDenoListBindingSource.Current != null)
            {
                POSBillItemCollection.POSBillMOPDenoRow currentMOPDenoRow = ((POSBillItemCollection.POSBillMOPDenoRow)((System.Data.DataRowView)_mopDenoListBindingSource.Current).Row);
                _invoice.RemoveCurrentCapillaryVoucher(currentMOPDenoRow);
            }
        }

        public void ClearAll()
        {
            if (_mopDenoListBindingSource.Current != null)
            {
                POSBillItemCollection.POSBillMOPDenoRow currentMOPDenoRow = ((POSBillItemCollection.POSBillMOPDenoRow)((System.Data.DataRowView)_mopDenoListBindingSource.Current).Row);
                // The current row only supplies its POSBillMOPId; the invoice then clears every
                // denomination of that payment entry, not just the selected one.
                _invoice.ClearMOPDenomination(currentMOPDenoRow.POSBillMOPId);
            }
        }

        protected override void BindToDomainModels()
        {
            _invoice.PropertyChanged += new PropertyChangedEventHandler(_invoice_PropertyChanged);

            // These properties are set on the invoice's table itself, not on the binding source,
            // so they stay on the table after this model is disposed.
            _invoice.POSBillMOPDenos.AddTableProperty(ExtendedTableProperties.CurrentRowPointer, false);
            _invoice.POSBillMOPDenos.AddTableProperty(ExtendedTableProperties.EditOnRequestOff, true);
            _invoice.POSBillMOPDenos.AddTableProperty(ExtendedTableProperties.GridLines, "H");
            _invoice.POSBillMOPDenos.AddTableProperty(ExtendedTableProperties.ColumnSizing, false);
            _invoice.POSBillMOPDenos.AddTableProperty(ExtendedTableProperties.RowHeight, 25);

            _invoice.POSBillMOPDenos.SerialNoColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _invoice.POSBillMOPDenos.DenominationNoColumn.AddColumnProperty(ExtendedColumnProperties.Visible, true);
            _invoice.POSBillMOPDenos.PerUnitValueColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _invoice.POSBillMOPDenos.NoOfUnitsColumn.AddColumnProperty(ExtendedColumnProperties.Visible, true);
            _invoice.POSBillMOPDenos.DenominationAmountColumn.AddColumnProperty(ExtendedColumnProperties.Visible, true);
            _invoice.POSBillMOPDenos.DescriptionColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _invoice.POSBillMOPDenos.POSBillIdColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _invoice.POSBillMOPDenos.POSBillMOPDenoIdColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _invoice.POSBillMOPDenos.POSBillMOPIdColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _invoice.POSBillMOPDenos.POSSessionIdColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _invoice.POSBillMOPDenos.POSSettlementIdColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);

            _invoice.POSBillMOPDenos.DenominationNoColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Voucher number");

            _invoice.POSBillMOPDenos.DenominationAmountColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Amount");

            _invoice.POSBillMOPDenos.DenominationNoColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 40);
            _invoice.POSBillMOPDenos.DenominationAmountColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 20);
            // Custom .NET formats: with "###" a count of 5 shows as "5" and 0 shows as an empty
            // cell; with "#####.##" 12.5 shows as "12.5".
            _invoice.POSBillMOPDenos.NoOfUnitsColumn.AddColumnProperty(ExtendedColumnProperties.Format, "###");
            _invoice.POSBillMOPDenos.PerUnitValueColumn.AddColumnProperty(ExtendedColumnProperties.Format, "#####.##");
            _invoice.POSBillMOPDenos.DenominationAmountColumn.AddColumnProperty(ExtendedColumnProperties.Format, AppContext.NumberFormatAmount);
            _invoice.POSBillMOPDenos.DenominationNoColumn.AddColumnProperty(ExtendedColumnProperties.MaxLength, 25);

            //Set orders, as its wise to call another method after Setting up display behaviors
            _invoice.POSBillMOPDenos.SerialNoColumn.SetOrdinal(0);
            _invoice.POSBillMOPDenos.DenominationNoColumn.SetOrdinal(1);
            _invoice.POSBillMOPDenos.DenominationAmountColumn.SetOrdinal(2);



            // With the config present and its MOPShortCode matching this payment mode, only
            // voucher number and amount are shown and the number is read-only. If the config is
            // present but the code does not match, the settings above stand and no filter style is
            // added.
            string configPath = Path.Combine(AppContext.ApplicationPath, "Capillary.config");
            if (File.Exists(configPath))
            {
                string mopShortCodeForCapillary = GetURLFromConfig("MOPShortCode");
                if (_mopShortCode == mopShortCodeForCapillary)
                {
                    _invoice.POSBillMOPDenos.PerUnitValueColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
                    _invoice.POSBillMOPDenos.NoOfUnitsColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
                    _invoice.POSBillMOPDenos.DenominationAmountColumn.AddColumnProperty(ExtendedColumnProperties.Visible, true);
                    _invoice.POSBillMOPDenos.SerialNoColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
                    _invoice.POSBillMOPDenos.DenominationNoColumn.AddColumnProperty(ExtendedColumnProperties.ReadOnly, true);
                    _invoice.POSBillMOPDenos.SerialNoColumn.AddColumnProperty(ExtendedColumnProperties.ShowAsFixed, false);
                }
            }
            else
            {
                //To enable the filter feature of the Grid.
                _invoice.POSBillMOPDenos.AddTableProperty(ExtendedTableProperties.FilterStyle, 'D');
            }
            // Assigned after all table setup, so the filter set in the constructor applies to a
            // fully configured table.
            _mopDenoListBindingSource.DataSource = _invoice.POSBillMOPDenos;
        }

        protected override void UnbindFromDomainModels()
        {
            // Removal with a new delegate instance works because delegates compare by target and
            // method.
            _invoice.PropertyChanged -= new PropertyChangedEventHandler(_invoice_PropertyChanged);
        }

        private String GetErrorMessages()
        {
            return "";
        }

        private void _invoice_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Relays the invoice's property name unchanged, so anything bound to this model sees
            // invoice changes under the same name.
            OnPropertyChanged(e.PropertyName);
        }

        private void _mopDenoListBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            // When Current becomes null, CurrentPerUnitValue is left unchanged and keeps the last
            // row's value.
            if (_mopDenoListBindingSource.Current != null)
            {
                POSBillItemCollection.POSBillMOPDenoRow mopDenoRow = ((POSBillItemCollection.POSBillMOPDenoRow)((DataRowView)_mopDenoListBindingSource.Current).Row);
                CurrentPerUnitValue = mopDenoRow.IsPerUnitValueNull() ? null : new Decimal?(mopDenoRow.PerUnitValue);
            }
        }

        private void _mopDenoListBindingSource_ListChanged(object sender, ListChangedEventArgs e)
        {
            // Same lookup as on current-row change, so edits or additions to the selected row also
            // refresh CurrentPerUnitValue.
            if (_mopDenoListBindingSource.Current != null)
            {
                POSBillItemCollection.POSBillMOPDenoRow mopDenoRow = ((POSBillItemCollection.POSBillMOPDenoRow)((DataRowView)_mopDenoListBindingSource.Current).Row);
                CurrentPerUnitValue = mopDenoRow.IsPerUnitValueNull() ? null : new Decimal?(mopDenoRow.PerUnitValue);
            }
        }

        public void AddCapillaryGiftVoucher(string gvNo)
        {
            // Checked first, so without a tagged customer no service call is made.
            if (!_invoice.Customer.HasValue)
            {
                throw new Exception("Please tag a customer to proceed.");
            }

            decimal gvCurrentValue = new decimal(0.00);
            decimal giftCardFaceValue = new decimal(0.00);

            string configPath = Path.Combine(AppContext.ApplicationPath, "Capillary.config");
            if (File.Exists(configPath))
            {
                string capillaryUserID = "";
                string capillaryReference = "";
                Logger.LogToFile("First Call - Get Customer API call. This is to validate the customer data with capillary. MobileNo:" + _invoice.Customer.Mobile);
                // The customer's mobile number resolves to a user id; the out reference is handed
                // on unchanged to AddCapillaryGVs at the end.
                capillaryUserID = CapillaryGVRedeemer.GetCustomer(_invoice.Customer.Mobile, out capillaryReference);
                _capillaryUserId = capillaryUserID;
                Logger.LogToFile("If the given customer not present at capillary end, then we must have to provide a dummymobile no which will give us adummy userId from their end. capillaryUserId:" + _capillaryUserId);
                Logger.LogToFile("Second Call - Get Gift Card API for capillary for retrieving current value.");
                // Only the current value decides validity: zero or less goes to the rejection
                // below.
                CapillaryGVRedeemer.GetGiftCardInfo(gvNo, out gvCurrentValue, out giftCardFaceValue);
                if (gvCurrentValue > 0.00M)
                {
                    Logger.LogToFile("Capillary: Checking for duplicate voucher exists or not.");
                    // Searches the whole table, not just the filtered view. Quotes are doubled, so
                    // "AB'1" becomes DenominationNo ='AB''1', and a null number is searched as an
                    // empty string.
                    bool exists = _invoice.POSBillMOPDenos.Select("DenominationNo ='" + (gvNo ?? "").Replace("'", "''") + "'").Length > 0;

                    if (exists)
                    {
                        throw new Exception(string.Format(" Voucher No: '{0}' has already been added ", gvNo));
                    }
                    Logger.LogToFile("Capillary: adding capillary GVs GVNo." + gvNo + " Amount " + gvCurrentValue);
                    // Both the current value and the face value are stored with the voucher, under
                    // this list's payment entry.
                    _invoice.AddCapillaryGVs(capillaryUserID, gvNo, gvCurrentValue, giftCardFaceValue, capillaryReference, _posbillmopId);
                }
                else
                {
                    throw new Exception(string.Format("Voucher No: '{0}' is not valid or already redeemed ", gvNo));
                }
            }
        }

        public string GetURLFromConfig(string paramName)
        {
            // Stays empty when no line names the parameter.
            string returnValue = "";
            try
            {
                string gvRedeemConfigPath = Path.Combine(AppContext.ApplicationPath, "Capillary.config");
                string[] gvRedeemConfigUrls = System.IO.File.ReadAllLines(gvRedeemConfigPath);
                // Each line is name|value, for example "MOPShortCode|CAP" gives "CAP". The loop
                // does not stop at a match, so a later line with the same name overrides an
                // earlier one.
                foreach (string cfgView in gvRedeemConfigUrls)
                {
                    string[] valuesView = cfgView.Split('|');
                    if (valuesView[0].ToString() == paramName)
                    {
                        returnValue = valuesView[1].ToString();
                    }
                }
                return returnValue;
            }
            catch (Exception ex)
            {
                // A missing or unreadable file ends here and reaches the caller as an exception.
                throw ex;
            }
        }
    }
}
