/*
 * Serializes the current bill to JSON, reads settings from a pipe-delimited config file, runs a
 * payment plugin loaded by reflection, and opens the payment-drop and loyalty redemption dialogs.
 * Every member reads the shared _invoice, and the plugin call also reads the row currently
 * selected in _mopBindingSource. GenerateBillDetailJSON packs the bill header, items,
 * nonzero-tender MOPs and customer into a DataSet and serializes it with Json.NET. The plugin path
 * checks the selected MOP row's plugin settings, calls the plugin method with a 22-slot argument
 * array, and on success stores the returned card details on the invoice.
 */
using static IXLEDEX.POS.Invoice.Business.POSBillItemCollection;
namespace IXLEDEX.POS.Invoice.UI.Presentation
{
	using System;
    using System.Reflection;
	using System.Data;
	using System.Windows.Forms;
	using System.Diagnostics;

	using VeldeBex;
	using VeldeBex.Core;
	using VeldeBex.Windows.Forms;
	using VeldeBex.EventBroker;
	using AppContext = VeldeBex.AppContext;

	using IXLEDEX.POS.Terminal.Business;
	using IXLEDEX.POS.Invoice.Business;
	using IXLEDEX.POS.Invoice.UI.Presenter;
	using NPOS.Types.PaymentDrop;
	using PaymentDrop.UI.Presenter;
	using System.IO;
    using Customer.Business;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using POS.Task.Business;
    using Common;

    /// <summary>
    /// Collects all the MOPs and balance amount required for this bill
    /// </summary>
    public partial class MOPPresentation : PresentationModelBase
    {
		#region Performance trace
		/// <summary>
		/// Static, so one trace source named Performance is shared by every instance; its switch
		/// and listeners come from the application's diagnostics configuration.
		/// </summary>
		private static TraceSource _performanceTrace = new TraceSource("Performance");
		#endregion

        /// <summary>
        /// Generate bill posting JSON
        /// </summary>
        /// <returns></returns>
        private string GenerateBillDetailJSON(out string error)
        {
            // Stays empty on every failure path, so an empty return means no JSON was produced.
            string strOut = string.Empty;
            error = string.Empty;
            try
            {
                // Header table with a single row. Columns are added in the exact order the
                // positional Rows.Add below fills them, so adding or moving a column here needs
                // the same change there.
                DataTable dtBill = new DataTable("POSBILL");
                DataColumn dcSchema;

                dcSchema = new DataColumn("BillId", typeof(int));
                dtBill.Columns.Add(dcSchema);
                dcSchema = new DataColumn("BillNo", typeof(string));
                dtBill.Columns.Add(dcSchema);
                dcSchema = new DataColumn("BillDate", typeof(System.DateTime));
                dtBill.Columns.Add(dcSchema);
                dcSchema = new DataColumn("TerminalId", typeof(int));
                dcSchema.AllowDBNull = true;
                dtBill.Columns.Add(dcSchema);
                dcSchema = new DataColumn("customerId", typeof(string));
                dcSchema.AllowDBNull = true;
                dtBill.Columns.Add(dcSchema);
                dcSchema = new DataColumn("cardNo", typeof(string));
                dcSchema.AllowDBNull = true;
                dcSchema.DefaultValue = null;
                dtBill.Columns.Add(dcSchema);
                dcSchema = new DataColumn("StockPointId", typeof(string));
                dcSchema.AllowDBNull = true;
                dcSchema.DefaultValue = null;
                dtBill.Columns.Add(dcSchema);
                dcSchema = new DataColumn("DiscountId", typeof(string));
                dcSchema.AllowDBNull = true;
                dcSchema.DefaultValue = null;
                dtBill.Columns.Add(dcSchema);
                dcSchema = new DataColumn("MRPAmt", typeof(decimal));
                dtBill.Columns.Add(dcSchema);
                dcSchema = new DataColumn("BasicAmt", typeof(decimal));
                dtBill.Columns.Add(dcSchema);
                dcSchema = new DataColumn("PromoAmt", typeof(decimal));
                dtBill.Columns.Add(dcSchema);
                dcSchema = new DataColumn("SaleAmt", typeof(decimal));
                dtBill.Columns.Add(dcSchema);
                dcSchema = new DataColumn("ReturnAmt", typeof(decimal));
                dtBill.Columns.Add(dcSchema);
                dcSchema = new DataColumn("GrossAmt", typeof(decimal));
                dtBill.Columns.Add(dcSchema);
                dcSchema = new DataColumn("LPDiscountAmt", typeof(decimal));
                dtBill.Columns.Add(dcSchema);
                dcSchema = new DataColumn("discountBenefitId", typeof(string));
                dcSchema.AllowDBNull = true;
                dcSchema.DefaultValue = null;
                dtBill.Columns.Add(dcSchema);
                dcSchema = new DataColumn("pointBenefit", typeof(string));
                dcSchema.DefaultValue = null;
                dcSchema.DefaultValue = null;
                dtBill.Columns.Add(dcSchema);
                dcSchema = new DataColumn("DiscountAmt", typeof(decimal));
                dtBill.Columns.Add(dcSchema);
                dcSchema = new DataColumn("NetAmt", typeof(decimal));
                dtBill.Columns.Add(dcSchema);
                dcSchema = new DataColumn("ChargeAmt", typeof(decimal));
                dtBill.Columns.Add(dcSchema);
                dcSchema = new DataColumn("NetPayable", typeof(decimal));
                dtBill.Columns.Add(dcSchema);
                dcSchema = new DataColumn("RoundOff", typeof(int));
                dtBill.Columns.Add(dcSchema);
                dcSchema = new DataColumn("ExTaxAmt", typeof(decimal));
                dcSchema.AllowDBNull = true;
                dtBill.Columns.Add(dcSchema);
                dcSchema = new DataColumn("PromoCode", typeof(string));
                dcSchema.AllowDBNull = true;
                dcSchema.DefaultValue = null;
                dtBill.Columns.Add(dcSchema);
                dcSchema = new DataColumn("PromoBenefit", typeof(string));
                dcSchema.AllowDBNull = true;
                dcSchema.DefaultValue = null;
                dtBill.Columns.Add(dcSchema);
                dcSchema = new DataColumn("BillGUID", typeof(string));
                dcSchema.AllowDBNull = true;
                dtBill.Columns.Add(dcSchema);
                dcSchema = new DataColumn("MDiscountAmt", typeof(decimal));
                dcSchema.AllowDBNull = true;
                dtBill.Columns.Add(dcSchema);
                dcSchema = new DataColumn("EMRREDCouponRef", typeof(string));
                dcSchema.AllowDBNull = true;
                dcSchema.DefaultValue = null;
                dtBill.Columns.Add(dcSchema);
                dcSchema = new DataColumn("CouponCode", typeof(string));
                dcSchema.AllowDBNull = true;
                dcSchema.DefaultValue = null;
                dtBill.Columns.Add(dcSchema);
                dcSchema = new DataColumn("AllowPointAccrual", typeof(int));
                dcSchema.AllowDBNull = true;
                dtBill.Columns.Add(dcSchema);

                string strCustomerID = null;
                string strcardNo = null;
                string strDiscountBenefitId = null;
                string strPointBenefit = null;
                string strDiscountId = null;
                string strCapillaryInvoiceRefNo = null;
                string strCapillaryCouponCode = null;
                // Accrual flags start at 1, meaning allowed; the bill's AllowPointAccrual is
                // cleared only when a coupon or point-response setting reports exactly 0.
                int? intAllowPointAccrual = 1;
                int? intPointResponseAccrual = 1;
                int? intAllowCouponAccrual = 1;

                // The customer id is sent only for a tagged customer; otherwise the column gets
                // null.
                if (_invoice.Customer.HasValue)
                    strCustomerID = _invoice.Customer.CustomerId;

                // Card number, bill discount id and the card's point and discount benefit ids are
                // filled only when the customer has a card, so without a card even an existing
                // discount id is sent as null; empty card or discount ids also become null.
                if (_invoice.Customer.Card != null)
                {

                    strcardNo = (string.IsNullOrEmpty(_invoice.Customer.Card.CardNo) ? null : _invoice.Customer.Card.CardNo);
                    strDiscountId = (string.IsNullOrEmpty(_invoice.InvoiceDiscount.DiscountId) ? null : _invoice.InvoiceDiscount.DiscountId);
                    strPointBenefit = (_invoice.Customer.Card.PointBenefit == null ? null : _invoice.Customer.Card.PointBenefit.LPBenefitId);
                    strDiscountBenefitId = (_invoice.Customer.Card.DiscountBenefit == null ? null : _invoice.Customer.Card.DiscountBenefit.LPBenefitId);
                }

                // Coupon reference, code and accrual flag come from the application-wide EMRCoupon
                // setting when one is stored, independent of the tagged customer.
                if (AppContext.HasSettings<string>("EMRCoupon"))
                {
                    strCapillaryInvoiceRefNo = AppContext.GetSetting<IXLEDEX.Common.EMRCoupon>("EMRCoupon").ReferenceNo;
                    strCapillaryCouponCode = AppContext.GetSetting<IXLEDEX.Common.EMRCoupon>("EMRCoupon").CouponCode;
                    intAllowCouponAccrual = AppContext.GetSetting<IXLEDEX.Common.EMRCoupon>("EMRCoupon").AllowAccrual;
                }

                if (AppContext.HasSettings<string>("EMRPointResponseData"))
                {
                    intPointResponseAccrual = AppContext.GetSetting<IXLEDEX.Common.EMRPointResponseData>("EMRPointResponseData").AllowAccrual;
                }

                // Either source can veto accrual: coupon AllowAccrual 0 with point response 1
                // gives AllowPointAccrual 0, and only 1 with 1 keeps it at 1.
                if (intAllowCouponAccrual == 0 || intPointResponseAccrual == 0)
                {
                    intAllowPointAccrual = 0;
                }


                // Values are positional and must line up with the thirty columns defined above; a
                // blank promo code or promo benefit becomes null.
                dtBill.Rows.Add(_invoice.POSBillId, _invoice.BillNo, _invoice.BillDate, _terminal.TerminalId, strCustomerID, strcardNo, _terminal.StockPoint.StockPointId, strDiscountId, _invoice.MRPAmt, _invoice.BasicAmt, _invoice.PromoAmt, _invoice.SaleAmt, _invoice.ReturnAmt, _invoice.GrossAmt, _invoice.LPDiscountAmt, strDiscountBenefitId, strPointBenefit, _invoice.DiscountAmt, _invoice.NetAmt, _invoice.ChargeAmt, _invoice.NetPayable, _invoice.RoundOff, _invoice.ExTaxAmt, (string.IsNullOrEmpty(_invoice.PromoCode) ? null : _invoice.PromoCode), (string.IsNullOrEmpty(_invoice.PromoBenefit) ? null : _invoice.PromoBenefit), _invoice.GUID, _invoice.MDiscountAmt, strCapillaryInvoiceRefNo, strCapillaryCouponCode, intAllowPointAccrual);

                DataTable dtItem = new DataTable("POSBillITEM");
                // A bill without items is rejected before serialization: the empty string is
                // returned, error carries the reason, and the header row already built is
                // discarded.
                if (_invoice.POSBillItems.Rows.Count == 0)
                {
                    error = "PosBillItems cannot contain 0 rows.";
                    return strOut;
                }

                // Projects the item rows onto the listed columns. The true argument makes the
                // result distinct, so item rows that are identical across all these columns
                // collapse into one.
                dtItem = _invoice.POSBillItems.DefaultView.ToTable(true, "POSBillItemId", "ItemId", "BarCode", "ItemName", "Division", "Section", "Department", "Article", "Qty", "RtQty", "MRP", "RSP", "ESP", "MRPAmt", "BasicAmt", "PromoAmt", "GrossAmt", "IDiscountDisplay", "IDiscountAmt", "SalePrice", "IGrossAmt", "MDiscountAmt", "DiscountAmt", "NetAmt", "TaxPercent", "TaxAmt", "TaxableAmt", "IDiscountFactor", "IDiscountBasis", "MDiscountFactor", "PromoCode", "PromoDiscountFactor", "RefPOSBillItemId", "LPDiscountBenefit", "LPPointBenefit", "MGrossAmt", "LPDiscountAmt", "LPAmountSpendFactor", "LPPointEarnedFactor", "LPPointsCalculated", "LPDiscountFactor", "RefBillNo");

                DataTable dtMOP = new DataTable("POSBillMOP");
                // An empty MOP collection is only logged, not rejected; the bill is still
                // serialized, just without a MOP table.
                if (_invoice.POSBillMOPs.Rows.Count == 0)
                {
                    Logger.LogToFile("This bill contains no MOP.");
                }
                else
                {
                    // Only tenders with a nonzero BaseTender are posted. The count check comes
                    // first because CopyToDataTable throws on an empty row set; with no qualifying
                    // rows dtMOP stays an empty table and is left out of the DataSet below.
                    if (_invoice.POSBillMOPs.Select("BaseTender <> 0").Length != 0)
                        dtMOP = _invoice.POSBillMOPs.Select("BaseTender <> 0").CopyToDataTable<DataRow>();
                    else
                        Logger.LogToFile("This bill contains no MOP.");
                }

                // The customer table is always included and has no rows when no customer is
                // tagged.
                DataTable dtCustomer = new DataTable("POSCustomer");
                dtCustomer.Columns.Add("firstfame", typeof(string));
                dtCustomer.Columns.Add("lastname", typeof(string));
                dtCustomer.Columns.Add("dateofbirth", typeof(System.DateTime));
                dtCustomer.Columns.Add("pincode", typeof(string));
                dtCustomer.Columns.Add("emailid", typeof(string));
                dtCustomer.Columns.Add("mobile", typeof(string));
                dtCustomer.Columns.Add("ISDCode", typeof(string));
                dtCustomer.Columns.Add("gender", typeof(string));
                dtCustomer.Columns.Add("isEmployee", typeof(int));
                dtCustomer.Columns.Add("membershipcardnumber", typeof(string));
                if (_invoice.Customer.HasValue)
                    dtCustomer.Rows.Add(_invoice.Customer.FName, _invoice.Customer.LName, _invoice.Customer.DOB, _invoice.Customer.Pincode, _invoice.Customer.EMail, _invoice.Customer.Mobile, _invoice.Customer.ISDCode, _invoice.Customer.Gender, _invoice.Customer.IsEmployee, (string.IsNullOrEmpty(_invoice.Customer.MembershipNumber) ? null : _invoice.Customer.MembershipNumber));

                // Tables are added in the order header, items, optional MOPs, customer. Json.NET
                // writes each table as a property named after it, holding an array of row objects.
                DataSet data = new System.Data.DataSet();
                if (dtBill != null)
                    data.Tables.Add(dtBill);
                if (dtItem != null)
                    data.Tables.Add(dtItem);
                if (dtMOP != null && dtMOP.Rows.Count != 0)
                {
                    // The MOP projection is also distinct over the listed tender columns. Because
                    // the header and item tables are always added first, this table always lands
                    // at index 2, and it is renamed so its JSON key is POSBillMOP.
                    data.Tables.Add(dtMOP.DefaultView.ToTable(true, "POSBillMOPId", "MOPId", "MOPName", "MOPType", "CurrencyId", "BaseTender", "BaseBalance", "BaseAmt", "Tender", "CCNo"));
                    data.Tables[2].TableName = "POSBillMOP";
                }
                if (dtCustomer != null)
                    data.Tables.Add(dtCustomer);
                strOut = JsonConvert.SerializeObject(data);
            }
            catch (Exception ex)
            {

                // Any exception while building or serializing is logged and the empty string is
                // returned with error still empty. Callers must therefore treat an empty result as
                // failure even when error is blank.
                Logger.LogError(ex);
            }
            return strOut;
        }


        /// <summary>
        /// Get the Uri for 3rd party URL from configuration file
        /// </summary>
        /// <param name="paramName"></param>
        /// <returns>URL</returns>
        public String GetURLFromConfig(string paramName)
        {
            String strURL = "";
            try
            {
                // Capillary.config in the application folder holds one setting per line in the
                // form name|value.
                string strConfigurationFilePath = Path.Combine(AppContext.ApplicationPath, "Capillary.config");
                String[] lines = System.IO.File.ReadAllLines(strConfigurationFilePath);

                // Every line is scanned and a later match overwrites an earlier one, so the last
                // line for paramName wins; with no match the empty string is returned. Only the
                // segment between the first and second '|' is taken, so for the line Points|abc|x
                // the value is abc.
                foreach (String strLine in lines)
                {
                    String[] strLineItems = strLine.Split('|');
                    // A line whose name matches but has no '|' makes index 1 out of range. That
                    // exception, like a missing config file, is rethrown to the caller.
                    if (strLineItems[0].ToString() == paramName)
                    {
                        strURL = strLineItems[1].ToString();
                    }
                }

                return strURL;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Call credit card payment button - 3rd party plugin
        /// </summary>
        /// <returns></returns>
        public int CallThirdPartyPaymentPlugin()
        {
            // The selected MOP row drives the whole payment, and with no selection the method
            // returns 0 without a message. The method returns 1 only when the plugin reports
            // success and the card details are stored; every other outcome returns 0.
            DataRowView drvMOP = (DataRowView)_mopBindingSource.Current;
            POSBillMOP _mop = null;

            if (_mopBindingSource.Current != null)
            {
                _mop = (POSBillMOP)drvMOP.Row;
            }
            else
            {
                return 0;
            }


            try
            {
                decimal _amount = 0;
                int paymentmodeId = 0;
                string paymentmode = string.Empty;
                string assemblyname = string.Empty;
                string sPluginAssemblyName = string.Empty;
                string sPluginClassName = string.Empty;
                string sPluginMethodName = string.Empty;
                bool blnSuccess = false;
                // The same current row is read again. posbillrow supplies the input values, while
                // _mop receives the Detail text on failure.
                DataRowView drvrow = (DataRowView)_mopBindingSource.Current;

                POSBillMOP posbillrow = (POSBillMOP)drvrow.Row;

                // BaseAmt of the selected row is the amount requested from the plugin.
                // paymentmodeId is the row's POSBillMOPId, which is later passed to
                // UpdateCreditCardDetail.
                _amount = posbillrow.BaseAmt;
                paymentmodeId = VeldeBex.DBValueToCLRConverter.ToInt(posbillrow.POSBillMOPId, 0);
                paymentmode = VeldeBex.DBValueToCLRConverter.ToString(posbillrow.MOPShortCode, "");
                sPluginAssemblyName = posbillrow.IsPluginAssemblyNameNull() ? "" : posbillrow.PluginAssemblyName;
                // A configured name such as CardPay.dll is reduced to CardPay, because both the
                // file path and the type name below append to the bare name.
                if (sPluginAssemblyName.ToUpper().EndsWith(".DLL"))
                    sPluginAssemblyName = sPluginAssemblyName.Substring(0, sPluginAssemblyName.Length - 4);

                sPluginClassName = posbillrow.IsPluginClassNameNull() ? "" : posbillrow.PluginClassName;
                sPluginMethodName = posbillrow.IsPluginMethodNameNull() ? "" : posbillrow.PluginMethodName;
                assemblyname = posbillrow.MOPName;

                // A missing assembly name or method name stops the payment here, with a message
                // naming the MOP.
                if (string.IsNullOrEmpty(sPluginAssemblyName))
                {
                    WindowsHelper.ShowMessage(string.Format("Plugin name is not configured for '{0}'. Third party payment cannot be processed.", assemblyname), MessageBoxIcon.Error);

                    return 0;
                }

                if (string.IsNullOrEmpty(sPluginMethodName))
                {
                    WindowsHelper.ShowMessage(string.Format("Plugin method name is not configured for '{0}'. Third party payment cannot be processed.", assemblyname), MessageBoxIcon.Error);

                    return 0;
                }

                // Zero and negative amounts are rejected, and the reason is also written to the
                // row's Detail.
                if (_amount <= 0)
                {
                    WindowsHelper.ShowMessage("Amount is mandatory and can not be negative.", MessageBoxIcon.Error);
                    posbillrow.Detail = "Error : Amount is mandatory and can not be negative.";
                    return 0;
                }

                string sBillGUID = _invoice.GUID;
                DateTime dtBillDate = _invoice.BillDate;
                // Customer fields fall back to empty strings when no customer is tagged, so the
                // plugin never receives null for them.
                string sCustomerMobile = _invoice.Customer.HasValue ? _invoice.Customer.Mobile : string.Empty;
                string sCustomerName = _invoice.Customer.HasValue ? _invoice.Customer.CustomerName : string.Empty;
                string sCustomerEmail = _invoice.Customer.HasValue ? _invoice.Customer.EMail : string.Empty;
                decimal decNetAmt = _invoice.NetAmt;
                decimal decRoundOff = _invoice.RoundOff;
                decimal decNetPayable = _invoice.NetPayable;
                decimal decRequestAmount = _amount;

                // Output holders keep these initial values unless both the plugin call and the
                // reading of its outputs succeed.
                decimal decOutAmount = 0.00m;
                string sOut11 = string.Empty;
                string sOut12 = string.Empty;
                string sMessage = string.Empty;
                bool blnOut14 = false;
                string sOut15 = string.Empty;
                string sOut16 = string.Empty;
                string sOut17 = string.Empty;
                string sOut18 = string.Empty;
                string sOut19 = string.Empty;
                string sOut20 = string.Empty;
                string sOut21 = string.Empty;

                try
                {
                    // The plugin must be at Plugins\<name>.dll under the application path. A
                    // missing file raises an exception that the enclosing catch rewraps like any
                    // other plugin failure.
                    if (!File.Exists(Path.Combine(AppContext.ApplicationPath, "Plugins\\" + sPluginAssemblyName + ".dll")))
                        throw new BLLException(string.Format("{0}.dll could not be found in {1} folder.\n\n Payment request failed.", sPluginAssemblyName, Path.Combine(AppContext.ApplicationPath, "Plugins\\")));

                    Assembly assembly = Assembly.LoadFrom(Path.Combine(AppContext.ApplicationPath, "Plugins\\" + sPluginAssemblyName + ".dll"));
                    // The type is looked up as assemblyName.className, so the plugin class must be
                    // in a namespace equal to its file name. It also needs a public parameterless
                    // constructor for Activator.CreateInstance.
                    Type type = assembly.GetType(sPluginAssemblyName + "." + sPluginClassName);
                    object obj = Activator.CreateInstance(type);

                    // GetMethod by name alone throws AmbiguousMatchException if the class has more
                    // than one overload with that name.
                    MethodInfo methodinfo = type.GetMethod(sPluginMethodName);

                    // The plugin method must take 22 parameters in this order. Slots 0 to 8 are
                    // inputs filled here; slots 9 to 21 stay null and must be out or ref
                    // parameters, because reflection copies by-ref results back into this same
                    // array after Invoke.
                    object[] arg = new object[22];
                    arg[0] = sBillGUID;
                    arg[1] = dtBillDate;
                    arg[2] = sCustomerMobile;
                    arg[3] = sCustomerName;
                    arg[4] = sCustomerEmail;
                    arg[5] = decNetAmt;
                    arg[6] = decRoundOff;
                    arg[7] = decNetPayable;
                    arg[8] = decRequestAmount;

                    methodinfo.Invoke(obj, arg);

                    try
                    {
                        // Outputs are read by position. Slot 9 must print as True or False, slot
                        // 10 must be a boxed decimal and slot 14 a boxed bool, and any slot left
                        // null makes ToString throw. A failure here is rethrown and caught again
                        // by the outer catch, so the final message carries both the invoke text
                        // and the casting text.
                        blnSuccess = bool.Parse(arg[9].ToString());
                        decOutAmount = (decimal)arg[10];
                        sOut11 = arg[11].ToString();
                        sOut12 = arg[12].ToString();
                        sMessage = arg[13].ToString();
                        blnOut14 = (bool)arg[14];
                        sOut15 = arg[15].ToString();
                        sOut16 = arg[16].ToString();
                        sOut17 = arg[17].ToString();
                        sOut18 = arg[18].ToString();
                        sOut19 = arg[19].ToString();
                        sOut20 = arg[20].ToString();
                        sOut21 = arg[21].ToString();
                    }
                    catch (Exception exCast)
                    {
                        sMessage = string.Format("Error while casting output values from {0}.dll\n\n" + exCast.Message, sPluginAssemblyName);
                        throw new Exception(sMessage);
                    }
                }
                catch (Exception exInvoke)
                {
                    sMessage = string.Format("Error while invoking method {0} on {1}.dll\n\n" + exInvoke.Message, sPluginMethodName, sPluginAssemblyName);
                    throw new Exception(sMessage);
                }

                // On success, status 1 and output slots 19, 20, 21, 17, 18 and 11 are handed to
                // UpdateCreditCardDetail in that order.
                if (blnSuccess)
                {
                    int? intStatus = 1;
                    _invoice.UpdateCreditCardDetail(paymentmodeId, sOut19, sOut20, intStatus, sOut21, sOut17, sOut18, sOut11);
                    WindowsHelper.ShowMessage("Payment made succesfully.", MessageBoxIcon.Information);
                    return 1;
                }

                // When the plugin reports failure, the plugin's own message from slot 13 is shown
                // and the row's Detail is marked.
                _mop.Detail = "Error : Payment not possible.";
                WindowsHelper.ShowMessage(sMessage, MessageBoxIcon.Error);
                return 0;
            }
            catch (Exception ex)
            {
                // Every exception above ends here, including plugin load and output failures. The
                // message is shown, appended to Detail, and 0 is returned; _mop is non-null at
                // this point because the no-selection case returned before the try.
                WindowsHelper.ShowMessage("Payment not possible." + ex.Message, MessageBoxIcon.Error);
                _mop.Detail = "Error : Payment not possible." + ex.Message;
                return 0;
            }
        }


        /// <summary>
        /// Opens the payment drop screen for the sales invoice as a fixed-size modal dialog, unless
        /// the presenter's CanOpenPaymentDrop refuses. AddNew is called before the UI is shown.
        /// </summary>
        public void OpenPayDrop()
        {
            // Any exception is swallowed, so the caller gets no sign that the dialog failed to
            // open.
            try
            {
                PaymentDropPresenter pm = new PaymentDropPresenter(CallerModuleType.SalesInvoice);

                if (!pm.CanOpenPaymentDrop())
                    return;

                pm.AddNew();
                Form form = WindowsHelper.LoadControlInForm(pm.UI, "Payment Drop", true);
                form.MaximizeBox = false;
                form.MinimizeBox = false;
                form.FormBorderStyle = FormBorderStyle.FixedSingle;
                form.ShowDialog();

                // Only a cancelled dialog has its control unloaded from the form before the form
                // and the presenter are disposed.
                if (form.DialogResult == DialogResult.Cancel)
                    WindowsHelper.UnloadControlFromForm(form, pm.UI);

                form.Dispose();
                pm.Dispose();
            }
            catch (Exception)
            {
             
            }
        }

        /// <summary>
        /// For a tagged customer, opens the point redemption browser in MOP mode and then raises
        /// OnTPLoyaltyUIClosed once ShowPointWebBrowser returns; without a customer, only an error
        /// is shown.
        /// </summary>
        public void ShowEMRRedemptionUI()
        {
            try
            {
                if (!_invoice.Customer.HasValue)
                {
                    WindowsHelper.ShowMessage("Customer is not tagged.", MessageBoxIcon.Error, MessageBoxButtons.OK);
                    return;
                }

                EMRRedemptionPresenter _ePresenter = new EMRRedemptionPresenter();
                _ePresenter.ShowPointWebBrowser("MOP");
                OnTPLoyaltyUIClosed(this, new GlobalEventArgs(EventArgs.Empty));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Applies the loyalty benefit through the invoice; the work is done in
        /// ResolveLoyaltyBenefit.
        /// </summary>
        public void RedeemPointBenefit()
        {
            _invoice.ResolveLoyaltyBenefit();
        }

        /// <summary>
        /// Coupon redemption is blocked when a stored EMRCoupon setting has AllowRedemption 0.
        /// Otherwise it also needs a tagged customer and a NetPayable above zero; for example,
        /// NetPayable 0.00 shows the net-payable error and opens nothing. When every check passes,
        /// the coupon browser is shown and OnTPLoyaltyUIClosed is raised, as in the point flow.
        /// </summary>
        public void ShowEMRCouponRedemptionUI()
        {
            if (AppContext.HasSettings<IXLEDEX.Common.EMRCoupon>("EMRCoupon"))
            {
                if (AppContext.GetSetting<IXLEDEX.Common.EMRCoupon>("EMRCoupon").AllowRedemption == 0)
                {
                    WindowsHelper.ShowMessage("EMR coupon is applied and EMR point redemption is not allowed. Cannot proceed.", MessageBoxIcon.Error, MessageBoxButtons.OK);
                    return;
                }
            }

            if (!_invoice.Customer.HasValue)
            {
                WindowsHelper.ShowMessage("Tordarix POS - Error\n\nCustomer has not been tagged for this transaction. ", MessageBoxIcon.Error);
            }
            else if (this._invoice.NetPayable <= 0.0M)
            {
                WindowsHelper.ShowMessage("'EMR' redemption is not possible when net payable is less than or equals to zero.", MessageBoxIcon.Error);
            }
            else if (!_invoice.Customer.HasValue)
            {
                WindowsHelper.ShowMessage("Customer is not tagged.", MessageBoxIcon.Error, MessageBoxButtons.OK);
                return;
            }
            else
            {
                EMRRedemptionPresenter _ePresenter = new EMRRedemptionPresenter();
                _ePresenter.ShowCouponWebBrowser();
                OnTPLoyaltyUIClosed(this, new GlobalEventArgs(EventArgs.Empty));
            }
        }
    }
}
