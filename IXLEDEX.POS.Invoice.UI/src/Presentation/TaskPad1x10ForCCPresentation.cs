/*
 * Drives a point-of-sale task pad of twelve function buttons, each button name mapped to a
 * caption, an enabled state and a private Action_ method. The constructor resolves the invoice,
 * task and terminal services. It subscribes to item-selection changes, registers its events with
 * the application event broker and builds the three button dictionaries. A click arrives as an
 * enum value whose name is the dictionary key; the action name is looked up and the method is
 * invoked by reflection, and its bool result tells the caller whether the opened view keeps focus.
 * Actions either add views to the TaskPad region or open modal forms, and clearing or holding a
 * bill also releases EasyRewardz or EMR loyalty benefits before resetting the invoice. When the
 * invoice reports a user switch, the dictionaries are rebuilt so that captions and
 * permission-based states are read again.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.EventBroker;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;

using IXLEDEX.Common;
using NPOS.Types.RegionNames;
using NPOS.Types.Terminal;
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Task.Business;
using IXLEDEX.POS.Terminal.Business;
using IXLEDEX.POS.Invoice.UI.Presenter;

using Microsoft.Practices.Unity;

using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.POS.Invoice.UI.Presentation
{
    /// <summary>
    /// Presentation model behind the task pad view; views bind to the ButtonN_Text and
    /// ButtonN_Enabled properties and forward clicks to Button_Click.
    /// </summary>
    public class TaskPad1x10ForCCPresentation : PresentationModelBase
    {
        /// <summary>
        /// Member names must match the "Button1".."Button12" dictionary keys exactly, because
        /// Button_Click uses ToString() of the value as the lookup key; renaming a member breaks
        /// its lookup.
        /// </summary>
        public enum TaskPad1x10ForCCButtons
        {
            Button1,
            Button2,
            Button3,
            Button4,
            Button5,
            Button6,
            Button7,
            Button8,
            Button9,
            Button10,
            Button11,
            Button12,
        }

        /// <summary>
        /// Resolved from the Unity container in the constructor; every action and every permission
        /// check goes through this invoice instance.
        /// </summary>
        private IInvoice _invoice;
        private ITask _task;
        /// <summary>
        /// Only used when holding a bill, where its POSMode decides whether to print and which
        /// permission controls the printer.
        /// </summary>
        private ICurrentTerminal _terminal;
        
        /// <summary>
        /// Serial of the bill item last reported by the ItemSelectionChanged broker event; it stays
        /// 0 until the first such event arrives.
        /// </summary>
        private int _selectedItemSerial;

        /// <summary>
        /// Keyed by "Button1".."Button12"; LoadButtonMappings replaces this and the next two
        /// dictionaries wholesale rather than updating them.
        /// </summary>
        private Dictionary<string, string> _buttonCaptions;
        /// <summary>
        /// Holds the name of a private Action_ method for each button key, which InvokeButtonAction
        /// resolves by reflection.
        /// </summary>
        private Dictionary<string, string> _buttonActions;
        /// <summary>
        /// Enabled flags computed from each button's action name, mostly through invoice permission
        /// checks.
        /// </summary>
        private Dictionary<string, bool> _buttonStates;
        private Dictionary<string, bool> _actionRetainsFocus;

        /// <summary>
        /// The four events below are raised through the private On* helpers, which do nothing when
        /// there are no subscribers.
        /// </summary>
        public event EventHandler<GlobalEventArgs> DeliverySlipRemoved;
        public event EventHandler<GlobalEventArgs> LastHeldBillRecalled;
        public event EventHandler<GlobalEventArgs> BillHeld;
        public event EventHandler<GlobalEventArgs> BillCleared;

        /// <summary>
        /// Forwards to subscribers of DeliverySlipRemoved; the null check avoids a
        /// NullReferenceException when no handler is attached.
        /// </summary>
        private void OnDeliverySlipRemoved(object sender, GlobalEventArgs e)
        {
            if (DeliverySlipRemoved != null)
                DeliverySlipRemoved(sender, e);
        }

        private void OnLastHeldBillRecalled(object sender, GlobalEventArgs e)
        {
            if (LastHeldBillRecalled != null)
                LastHeldBillRecalled(sender, e);
        }

        private void OnBillHeld(object sender, GlobalEventArgs e)
        {
            if (BillHeld != null)
                BillHeld(sender, e);
        }

        private void OnBillCleared(object sender, GlobalEventArgs e)
        {
            if (BillCleared != null)
                BillCleared(sender, e);
        }

        /// <summary>
        /// The order matters: services are resolved before BindToDomainModels uses _invoice, and
        /// the dictionaries must exist before any ButtonN_ property is read.
        /// </summary>
        public TaskPad1x10ForCCPresentation()
        {
            _invoice = Unity.Instance.Resolve<IInvoice>();
            _task = Unity.Instance.Resolve<ITask>();
            _terminal = Unity.Instance.Resolve<ICurrentTerminal>();

            DisplayName = "Tasks1x10ForCC";

            // Keeps _selectedItemSerial current so that item-level views such as the sales person
            // list and item comment open for the selected row.
            ApplicationEventBroker.Instance.RegisterSubscriber("ItemSelectionChanged", new EventHandler<GlobalEventArgs>(HandleItemSelectionChanged));
            // Publishes the named events through the broker so that other views can react without
            // holding a reference to this model.
            ApplicationEventBroker.Instance.RegisterPublisher("DeliverySlipRemoved", this, "DeliverySlipRemoved");
            ApplicationEventBroker.Instance.RegisterPublisher("BillCleared", this, "BillCleared");
            ApplicationEventBroker.Instance.RegisterPublisher("LastHeldBillRecalled", this, "LastHeldBillRecalled");

            BindToDomainModels();
            // Passing the fields as out arguments makes LoadButtonMappings assign new dictionaries
            // straight into them.
            LoadButtonMappings(out _buttonCaptions, out _buttonActions, out _buttonStates);
        }

        protected override void OnDispose()
        {
            // Detaches from the broker and then from the invoice's UserSwitched event before the
            // base class finishes disposal.
            ApplicationEventBroker.Instance.UnregisterSubscriber("ItemSelectionChanged", new EventHandler<GlobalEventArgs>(HandleItemSelectionChanged));
            ApplicationEventBroker.Instance.UnregisterSubscriber("DeliverySlipRemoved", this.DeliverySlipRemoved);
            ApplicationEventBroker.Instance.UnregisterPublisher("BillCleared", this, "BillCleared");

            UnbindFromDomainModels();  

            base.OnDispose();
        }

        /// <summary>
        /// The enum value's name becomes the key for the action dictionary; focusCapturedByAction
        /// receives the action's bool result.
        /// </summary>
        public void Button_Click(TaskPad1x10ForCCButtons button, out bool focusCapturedByAction)
        {
            // For example, TaskPad1x10ForCCButtons.Button11 becomes "Button11", which maps to
            // Action_HoldBill; that method returns false, so focus is not captured.
            InvokeButtonAction(button.ToString(), out focusCapturedByAction);
        }

        #region UI PROPERTIES

        /// <summary>
        /// The caption lookups cannot miss as long as LoadButtonMappings keeps adding all twelve
        /// keys.
        /// </summary>
        public string Button1_Text { get { return _buttonCaptions["Button1"]; } }
        public string Button2_Text { get { return _buttonCaptions["Button2"]; } }
        public string Button3_Text { get { return _buttonCaptions["Button3"]; } }
        public string Button4_Text { get { return _buttonCaptions["Button4"]; } }
        public string Button5_Text { get { return _buttonCaptions["Button5"]; } }
        public string Button6_Text { get { return _buttonCaptions["Button6"]; } }
        public string Button7_Text { get { return _buttonCaptions["Button7"]; } }
        public string Button8_Text { get { return _buttonCaptions["Button8"]; } }
        public string Button9_Text { get { return _buttonCaptions["Button9"]; } }
        public string Button10_Text { get { return _buttonCaptions["Button10"]; } }
        public string Button11_Text { get { return _buttonCaptions["Button11"]; } }
        public string Button12_Text { get { return _buttonCaptions["Button12"]; } }

        /// <summary>
        /// These are fixed when the mappings are loaded and change only when a user switch rebuilds
        /// the dictionaries.
        /// </summary>
        public bool Button1_Enabled { get { return _buttonStates["Button1"]; } }
        public bool Button2_Enabled { get { return _buttonStates["Button2"]; } }
        public bool Button3_Enabled { get { return _buttonStates["Button3"]; } }
        public bool Button4_Enabled { get { return _buttonStates["Button4"]; } }
        public bool Button5_Enabled { get { return _buttonStates["Button5"]; } }
        public bool Button6_Enabled { get { return _buttonStates["Button6"]; } }
        public bool Button7_Enabled { get { return _buttonStates["Button7"]; } }
        public bool Button8_Enabled { get { return _buttonStates["Button8"]; } }
        public bool Button9_Enabled { get { return _buttonStates["Button9"]; } }
        public bool Button10_Enabled { get { return _buttonStates["Button10"]; } }
        public bool Button11_Enabled { get { return _buttonStates["Button11"]; } }
        public bool Button12_Enabled { get { return _buttonStates["Button12"]; } }

        /// <summary>
        /// Defaults to true; the setter is private and raises PropertyChanged so that bound
        /// controls refresh.
        /// </summary>
        private bool _functionButtonsEnabled = true;
        public bool FunctionButtonsEnabled
        {
            get { return _functionButtonsEnabled; }
            private set { _functionButtonsEnabled = value; this.OnPropertyChanged("FunctionButtonsEnabled"); }
        }

        #endregion

        protected override void BindToDomainModels()
        {
            // A user switch can change which operations are permitted, so the handler rebuilds the
            // button states.
            _invoice.UserSwitched += new UserSwitchedEventHandler(_invoice_UserSwitched); 
        }

        protected override void UnbindFromDomainModels()
        {
            // Removing a freshly created delegate still detaches the handler, because delegate
            // equality compares the target and the method, not the instance.
            _invoice.UserSwitched -= new UserSwitchedEventHandler(_invoice_UserSwitched); 
        }

        #region FUNCTION ASSIGNMENTS
        /// Action_ - This naming convention has to be followed. It shows that
        /// the particular method defined is to be invoked on a button click. It
        /// could be done via reflection. Avoids the use of switch blocks.
        
        private bool Action_ShowSalesPersonList()
        {
            // The view is created only when the region does not already hold it, so the applyAt
            // "I" and item serial it receives are those current at first creation; later clicks
            // only show the existing view.
            if (!RegionManager.Instance.GetRegion(POSRegions.TaskPad).ContainsView("SalesPersonList"))
            {
                ParameterOverride po = new ParameterOverride("applyAt", "I");
                ParameterOverride po1 = new ParameterOverride("itemSerial", _selectedItemSerial);

                ViewPart objDiscount = Unity.Instance.Resolve<SalesPersonListDevX>(po, po1);
                RegionManager.Instance.GetRegion(POSRegions.TaskPad).AddView(objDiscount, "SalesPersonList");
            }

            RegionManager.Instance.GetRegion(POSRegions.TaskPad).ShowView("SalesPersonList");

            return true;
        }

        /// <summary>
        /// The return value of each Action_ method becomes focusCapturedByAction; region views
        /// return true, while modal dialogs and bill resets mostly return false.
        /// </summary>
        private bool Action_ShowInvoiceDiscount()
        {
            // "B" with item serial 0 sets up the view for the whole bill rather than for a single
            // item.
            ParameterOverride po = new ParameterOverride("applyAt", "B");
            ParameterOverride po1 = new ParameterOverride("itemSerial", 0);            
            // With no bill discount yet, the discount list is offered for picking one; when a
            // discount already exists, DiscountUI is used instead.
            if (!_invoice.InvoiceDiscount.HasValue)
            {
                // The view is added and shown only when absent; if it is already in the region,
                // this method shows nothing and still returns true.
                if (!RegionManager.Instance.GetRegion(POSRegions.TaskPad).ContainsView("DiscountList"))
                {
                    ViewPart objDiscount = Unity.Instance.Resolve<DiscountList>(po, po1);
                    RegionManager.Instance.GetRegion(POSRegions.TaskPad).AddView(objDiscount, "DiscountList");
                    RegionManager.Instance.GetRegion(POSRegions.TaskPad).ShowView("DiscountList");
                }
            }
            else
            {
               
                if (!RegionManager.Instance.GetRegion(POSRegions.TaskPad).ContainsView("DiscountUI"))
                {
                     ViewPart objDiscount = Unity.Instance.Resolve<DiscountUI>(po, po1);
                    RegionManager.Instance.GetRegion(POSRegions.TaskPad).AddView(objDiscount, "DiscountUI");
                    RegionManager.Instance.GetRegion(POSRegions.TaskPad).ShowView("DiscountUI");
                }
            }

            return true;
        }

        private bool Action_ShowInvoiceComment()
        {
            // Bill-level remarks use applyAt "B" and item 0; if a RemarksUI of either kind is
            // already in the region, it is left as it is and not shown again.
            if (!RegionManager.Instance.GetRegion(POSRegions.TaskPad).ContainsView("RemarksUI"))
            {
                ParameterOverride po = new ParameterOverride("applyAt", "B");
                ParameterOverride po1 = new ParameterOverride("itemSerial", 0);

                ViewPart objDiscount = Unity.Instance.Resolve<RemarksUI>(po, po1);
                RegionManager.Instance.GetRegion(POSRegions.TaskPad).AddView(objDiscount, "RemarksUI");

                RegionManager.Instance.GetRegion(POSRegions.TaskPad).ShowView("RemarksUI");
            }

            return true;
        }

        private bool Action_ShowItemComment()
        {
            // Item comments need a row to attach to, so an empty bill gets a warning and the
            // action reports false.
            if (_invoice.POSBillItems.Rows.Count == 0)
            {
                WindowsHelper.ShowMessage(string.Format(AppContext.ResourceManager.GetString("Invoice_ItemNotAdded")), MessageBoxIcon.Warning);
                return false;
            }
            else
            {              
                // RemarksUI is shared with bill remarks under the same view name. A bill-level
                // RemarksUI ("applyAt" B) already in the region gives way to the item-level view.
                RegionManager.Instance.GetRegion(POSRegions.TaskPad).RemoveView("RemarksUI");
                if (!RegionManager.Instance.GetRegion(POSRegions.TaskPad).ContainsView("RemarksUI"))
                {
                    // Because the view was just removed, it is always recreated here with the
                    // currently selected item's serial.
                    ParameterOverride po = new ParameterOverride("applyAt", "I");
                    ParameterOverride po1 = new ParameterOverride("itemSerial", _selectedItemSerial);

                    ViewPart objDiscount = Unity.Instance.Resolve<RemarksUI>(po, po1);
                    RegionManager.Instance.GetRegion(POSRegions.TaskPad).AddView(objDiscount, "RemarksUI");
                }
                RegionManager.Instance.GetRegion(POSRegions.TaskPad).ShowView("RemarksUI");
                
            }

            return true;
        }

        private bool Action_PickDeliverySlip()
        {
            // "PICK" is passed to the presenter as its mode; the search UI is hosted in a modal
            // fixed-size form with no maximize or minimize.
            var presenter = new DeliverySlipSearchPresenter("PICK");
            Form frm = WindowsHelper.LoadControlInForm(presenter.UI, "Search Delivery Slip", true);
            frm.MaximizeBox = false;
            frm.MinimizeBox = false;
            frm.FormBorderStyle = FormBorderStyle.FixedSingle;
            DialogResult dr = frm.ShowDialog();
            // The control is unloaded from the form before the form is disposed, so the
            // presenter's UI is detached first.
            WindowsHelper.UnloadControlFromForm(frm, presenter.UI);
            frm.Dispose();

            // Returns false because the modal dialog has already closed and no region view needs
            // to hold focus.
            return false;
        }

        private bool Action_RemoveDeliverySlip()
        {
            string validationMsg = string.Empty;
            // The invoice decides whether removal is allowed and supplies the reason; on refusal
            // the message is shown and no dialog opens.
            if (!_invoice.CanRemoveDeliverySlip(out validationMsg))
            {
                WindowsHelper.ShowMessage(validationMsg, MessageBoxIcon.Stop, MessageBoxButtons.OK);
                return false;
            }            
            var presenter = new DeliverySlipRemovePresenter();
            Form frm = WindowsHelper.LoadControlInForm(presenter.UI, "Remove Delivery Slip", true);
            frm.MaximizeBox = false;
            frm.MinimizeBox = false;
            frm.FormBorderStyle = FormBorderStyle.FixedSingle;
            DialogResult dr = frm.ShowDialog();
            WindowsHelper.UnloadControlFromForm(frm, presenter.UI);
            frm.Dispose();

            return true;
        }

        private bool Action_ShowCustomerSearchUI()
        {
            // If the search view is already in the region, nothing is shown, but true is still
            // returned.
            if (!RegionManager.Instance.GetRegion(POSRegions.TaskPad).ContainsView("CustomerSearch"))
            {
                ViewPart customerSearch = Unity.Instance.Resolve<CustomerSearchUI>();
                RegionManager.Instance.GetRegion(POSRegions.TaskPad).AddView(customerSearch, "CustomerSearch");
                RegionManager.Instance.GetRegion(POSRegions.TaskPad).ShowView("CustomerSearch");
            }

            return true;
        }

        private bool Action_ShowBillSearchForReturnBillItems()
        {
            bool isSuccess = true;

            if (!RegionManager.Instance.GetRegion(POSRegions.TaskPad).ContainsView("BillSearch"))
            {
                ParameterOverride param1 = new ParameterOverride("billOperation", "Return");
                // Resolves the BillSearch registration named "billOperation", overriding its
                // constructor parameter with "Return".
                ViewPart objBillSearch = Unity.Instance.Resolve<BillSearch>("billOperation", param1);
                RegionManager.Instance.GetRegion(POSRegions.TaskPad).AddView(objBillSearch, "BillSearch");
                RegionManager.Instance.GetRegion(POSRegions.TaskPad).ShowView("BillSearch");
            }

            return isSuccess;
        }

        private bool Action_ShowBillSearchForReprintBill()
        {
            // Reprint search runs as a modal dialog in "REPRINT" mode, yet returns true, unlike
            // the other dialog actions.
            var presenter = new BillSearchPresenter("REPRINT");
            Form frm = WindowsHelper.LoadControlInForm(presenter.UI, "Search Bills", true);
            frm.MaximizeBox = false;
            frm.MinimizeBox = false;
            frm.FormBorderStyle = FormBorderStyle.FixedSingle;
            DialogResult dr = frm.ShowDialog();
            WindowsHelper.UnloadControlFromForm(frm, presenter.UI);
            frm.Dispose();

            return true;
        }

        private bool Action_ShowPayout()
        {
            return false;
        }

        private bool Action_OpenCashDrawer()
        {
            return false;
        }

        private bool Action_ShowCalculator()
        {
            return false;
        }

        private bool Action_ClearInvoice()
        {
            // EasyRewardz redemption held for this bill is released before the bill is cleared.
            if (_invoice.ThirdPartyLoyalty == ThirdPartyLoyalty.EASYREWARDZ)
            {
                decimal pointsToRelease = 0;
                string pseudoNumberCustomer = string.Empty; 
                // "dd MMM yyyy" gives a two-digit day, the abbreviated month name of the current
                // culture and a four-digit year.
                string transactionDate = AppContext.CurrentDate.ToString("dd MMM yyyy");
                string response = string.Empty;

                if (AppContext.HasSettings<EasyRewardzSettings>("EasyRewardzSettings"))
                {
                    pointsToRelease = AppContext.GetSetting<EasyRewardzSettings>("EasyRewardzSettings").BenefitDiscountAmount;
                    pseudoNumberCustomer = AppContext.GetSetting<EasyRewardzSettings>("EasyRewardzSettings").PseudoNumber;
                    EasyRewardIntegrator er = Unity.Instance.Resolve<EasyRewardIntegrator>();
                    // The response returned here is not inspected.
                    er.ReleaseRedemptionPoints(
                        pseudoNumberCustomer,
                        transactionDate,
                       _invoice.Customer.Mobile,
                        out response);
                    // The setting is removed whatever the outcome, so a later clear finds no
                    // settings and does not release again.
                    AppContext.RemoveSetting<EasyRewardzSettings>("EasyRewardzSettings");
                }
            }

            // This check runs whatever loyalty type the bill uses.
            if(AppContext.HasSettings<EasyRewardzCoupon>("ERCoupon"))
            {
                EasyRewardzCoupon _ERCoupon = AppContext.GetSetting<EasyRewardzCoupon>("ERCoupon");

                EasyRewardIntegrator er = Unity.Instance.Resolve<EasyRewardIntegrator>();
                Logger.LogToFile("Loading EasyRewardz settings...");
                // Settings are loaded before UnblockCoupon; an empty response is treated as
                // success and anything else is shown to the cashier and logged.
                er.LoadSettings();
                Logger.LogToFile("EasyRewardz settings are loaded...");
                string response = String.Empty;
                string responseDesc = String.Empty;
                Logger.LogToFile("Releasing coupon..");
                er.UnblockCoupon(_ERCoupon.RequestId, _ERCoupon.CouponCode, out response,out responseDesc);
                if (String.IsNullOrEmpty(response))
                    Logger.LogToFile("Coupon is released.");
                else
                {
                    WindowsHelper.ShowMessage("Coupon not released.Reason : " + response, MessageBoxIcon.Warning, MessageBoxButtons.OK);
                    Logger.LogToFile("Coupon not released.Reason : " + response);

                }

                // The coupon setting is dropped even after a failed release, so clearing continues
                // and is not retried.
                AppContext.RemoveSetting<EasyRewardzCoupon>("ERCoupon");
            }
            // For EMR, coupon and point redemptions are each cleared only when their setting
            // exists, and each setting is removed after its attempt whether or not it succeeded.
            if (_invoice.ThirdPartyLoyalty == ThirdPartyLoyalty.EMR)
            {
                if (AppContext.HasSettings<EMRCoupon>("EMRCoupon"))
                {
                    string roundOff = "";
                    string responseDescription = "";
                    EMRIntegrator emr = Unity.Instance.Resolve<EMRIntegrator>();
                    emr.LoadSettings();
                    emr.ClearCouponRedemption(out roundOff, out responseDescription);
                    if (string.IsNullOrEmpty(responseDescription))
                        Logger.LogToFile("Coupon is released.");
                    else
                    {
                        WindowsHelper.ShowMessage("Coupon not released.Reason : " + responseDescription, MessageBoxIcon.Warning, MessageBoxButtons.OK);
                        Logger.LogToFile("Coupon not released.Reason : " + responseDescription);
                    }
                    // Strips the coupon's bill discount from the item rows through the same
                    // invoice call the EasyRewardz hold path uses.
                    _invoice.ClearEasyRewardzBillDiscountFromItems();
                    AppContext.RemoveSetting<EMRCoupon>("EMRCoupon");
                }
                if (AppContext.HasSettings<EMRPointResponseData>("EMRPointResponseData"))
                {
                    string roundOff = "";
                    string responseDescription = "";
                    EMRIntegrator emr = Unity.Instance.Resolve<EMRIntegrator>();
                    emr.LoadSettings();
                    emr.ClearPointRedemption(out roundOff, out responseDescription);

                    if (string.IsNullOrEmpty(responseDescription))
                        Logger.LogToFile("Loyalty point(s) is released.");
                    else
                    {
                        WindowsHelper.ShowMessage("Loyalty point(s) not released.Reason : " + responseDescription, MessageBoxIcon.Warning, MessageBoxButtons.OK);
                        Logger.LogToFile("Loyalty point(s) not released.Reason : " + responseDescription);
                    }
                    AppContext.RemoveSetting<EMRPointResponseData>("EMRPointResponseData");
                }
            }

            // The invoice's dictionary state is cleared before New() starts a fresh bill.
            _invoice.clearDictionary();
            _invoice.New();
            // BillCleared is raised before DeliverySlipRemoved, so listeners see the cleared bill
            // first.
            OnBillCleared(this, new GlobalEventArgs(EventArgs.Empty));
            OnDeliverySlipRemoved(this, new GlobalEventArgs(EventArgs.Empty));

            // Returns false: after a reset no view keeps focus.
            return false;
        }

        private bool Action_HoldBill()
        {
            // Holding needs at least one item; an empty bill gets the same warning as an item
            // comment and nothing is held.
            if (_invoice.POSBillItems.Rows.Count == 0)
            {
                WindowsHelper.ShowMessage(string.Format(AppContext.ResourceManager.GetString("Invoice_ItemNotAdded")), MessageBoxIcon.Warning);
                return false;
            }
            if (_invoice.ThirdPartyLoyalty == ThirdPartyLoyalty.EASYREWARDZ)
            {
                if (AppContext.HasSettings<EasyRewardzCoupon>("ERCoupon"))
                {
                    EasyRewardIntegrator er = Unity.Instance.Resolve<EasyRewardIntegrator>();
                    EasyRewardzCoupon _ERCoupon = AppContext.GetSetting<EasyRewardzCoupon>("ERCoupon");
                    string response = string.Empty;
                    string responseDescription = string.Empty;
                    // The cashier must confirm that the coupon benefit will be lost; answering No
                    // returns before Hold, leaving the bill and coupon as they were.
                    if (WindowsHelper.ShowMessage(string.Format("The coupon benefit would be cleared if the bill is hold. Do you want to proceed?"), MessageBoxIcon.Stop, MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        string couponDiscType = _ERCoupon.CouponDiscountType;

                        string roundOff = string.Empty;

                        // Unlike the clear path, the unblock response is not checked here; the
                        // discount is then removed from the items and the coupon setting is
                        // dropped.
                        er.UnblockCoupon(_ERCoupon.RequestId, _ERCoupon.CouponCode, out response,out responseDescription);
                        _invoice.ClearEasyRewardzBillDiscountFromItems();
                        AppContext.RemoveSetting<EasyRewardzCoupon>("ERCoupon");

                    }
                    else
                    {
                        return false;
                    }
                }
            }
            // The EMR coupon and point prompts are asked separately; answering No to the points
            // prompt returns before Hold even when the coupon step above has already released its
            // coupon.
            if (_invoice.ThirdPartyLoyalty == ThirdPartyLoyalty.EMR)
            {
                if (AppContext.HasSettings<EMRCoupon>("EMRCoupon"))
                {
                    string roundOff = "";
                    string responseDescription = "";
                    EMRIntegrator emr = Unity.Instance.Resolve<EMRIntegrator>();
                    emr.LoadSettings();
                    if (WindowsHelper.ShowMessage(string.Format("The coupon benefit would be cleared if the bill is hold. Do you want to proceed?"), MessageBoxIcon.Stop, MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        emr.ClearCouponRedemption(out roundOff, out responseDescription);
                        if (string.IsNullOrEmpty(responseDescription))
                            Logger.LogToFile("Coupon is released.");
                        else
                        {
                            WindowsHelper.ShowMessage("Coupon not released.Reason : " + responseDescription, MessageBoxIcon.Warning, MessageBoxButtons.OK);
                            Logger.LogToFile("Coupon not released.Reason : " + responseDescription);
                        }
                        _invoice.ClearEasyRewardzBillDiscountFromItems();
                        AppContext.RemoveSetting<EMRCoupon>("EMRCoupon");
                    }
                    else
                    {
                        return false;
                    }
                }
                if (AppContext.HasSettings<EMRPointResponseData>("EMRPointResponseData"))
                {
                    string roundOff = "";
                    string responseDescription = "";
                    EMRIntegrator emr = Unity.Instance.Resolve<EMRIntegrator>();
                    emr.LoadSettings();
                    if (WindowsHelper.ShowMessage(string.Format("The coupon benefit would be cleared if the bill is hold. Do you want to proceed?"), MessageBoxIcon.Stop, MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        emr.ClearPointRedemption(out roundOff, out responseDescription);

                        if (string.IsNullOrEmpty(responseDescription))
                            Logger.LogToFile("Loyalty point(s) is released.");
                        else
                        {
                            WindowsHelper.ShowMessage("Loyalty point(s) not released.Reason : " + responseDescription, MessageBoxIcon.Warning, MessageBoxButtons.OK);
                            Logger.LogToFile("Loyalty point(s) not released.Reason : " + responseDescription);
                        }
                        AppContext.RemoveSetting<EMRPointResponseData>("EMRPointResponseData");
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            // Hold returns the number assigned to the held bill, which is shown in the
            // confirmation message and passed to the print manager.
            int holdNumber = _invoice.Hold();
            
            WindowsHelper.ShowMessage(string.Format(AppContext.ResourceManager.GetString("Invoice_POSHoldBillAdded"), holdNumber), MessageBoxIcon.Asterisk);
            int noOfCopies = 1;
            // POSMode F never prints a hold slip; POSMode L checks the "POSPrinterOnOff"
            // permission and every other mode checks "PrinterOnOff".
            if (_terminal.POSMode != POSMode.F)
            {
                bool isPrinterOnOff = false;
                if (_terminal.POSMode == POSMode.L) 
                    isPrinterOnOff = _invoice.IsExecuteAllowed("POSPrinterOnOff");
                else
                    isPrinterOnOff = _invoice.IsExecuteAllowed("PrinterOnOff");

                if (isPrinterOnOff)
                    IXLEDEX.Report.UI.TerminalPrintManager.Print(IXLEDEX.Report.UI.ReportType.BillHoldRecall, holdNumber, _invoice.OnlinePrintingState, noOfCopies);
            }
            // A new bill starts only after holding and printing, and BillHeld is raised before
            // BillCleared.
            _invoice.New();
            OnBillHeld(this, new GlobalEventArgs(EventArgs.Empty));
            OnBillCleared(this, new GlobalEventArgs(EventArgs.Empty));
            return false;
        }

        private bool Action_LoadLastHeldBill()
        {
            // The result of the load is only returned at the end; the customer refresh and the
            // recall event below run whether or not it succeeded.
            bool isSuccess = _invoice.LoadLastHeldBill();

            // For an EMR bill with a customer, the customer's loyalty info is fetched again from
            // EMR using mobile, ISD code, membership number and employee flag.
            if (_invoice.Customer.HasValue)
            {
                if (_invoice.ThirdPartyLoyalty == ThirdPartyLoyalty.EMR)
                {
                    string errorMsg = "";
                    EMRIntegrator emr = Unity.Instance.Resolve<EMRIntegrator>();
                    emr.LoadSettings();
                    emr.GetCustomerInfo(_invoice.Customer.Mobile, _invoice.Customer.ISDCode, _invoice.Customer.MembershipNumber, _invoice.Customer.IsEmployee, out errorMsg);
                    // An error text replaces the customer's EMR info display, so the cashier sees
                    // why the lookup failed.
                    if (!string.IsNullOrEmpty(errorMsg))
                        _invoice.Customer.EMRCustomerInfoDisplay = errorMsg;
                }
            }
            // Other views learn through the broker that the held bill is now the current bill.
            OnLastHeldBillRecalled(this, new GlobalEventArgs(EventArgs.Empty));

            return isSuccess;
        }

        #endregion

        private void HandleItemSelectionChanged(object sender, GlobalEventArgs e)
        {
            // EventData must be a value whose text is an integer; null throws
            // NullReferenceException and non-numeric text throws FormatException from int.Parse.
            _selectedItemSerial = int.Parse(e.EventData.ToString());
        }

        private void InvokeButtonAction(string buttonName, out bool focusCapturedByAction)
        {
            // False is assigned first because an out parameter must be set on every path,
            // including when the lookup or invocation throws.
            focusCapturedByAction = false; //DEFAULT ASSUMPTION IS FOCUS NEED NOT RETAIN IN THE CURENT CONTROL    
            // A key missing from the action map throws KeyNotFoundException; all twelve button
            // keys are always present after loading.
            string functionName = _buttonActions[buttonName];
            // NonPublic | Instance matches the private Action_ methods; a name with no such
            // method, such as the "UNKNOWN" fallback, gives null and Invoke then throws
            // NullReferenceException.
            System.Reflection.MethodInfo methodInfo = this.GetType().GetMethod(functionName, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            // The action takes no parameters and must return bool for the cast to succeed;
            // exceptions thrown inside the action arrive wrapped in a TargetInvocationException.
            focusCapturedByAction = (bool)methodInfo.Invoke(this, null);
        }

        #region CONFIGURATION

        private string GetMappedButtonAction(string buttonName)
        {
            // Each returned string must exactly match a private Action_ method name, because it is
            // resolved by reflection rather than called directly.
            switch (buttonName)
            {
                case "Button1":
                    {
                        return "Action_ShowCustomerSearchUI";
                    }
                case "Button2":
                    {
                        return "Action_ShowBillSearchForReturnBillItems";
                    }
                case "Button3":
                    {
                        return "Action_ShowSalesPersonList";
                    }
                case "Button4":
                    {
                        return "Action_ShowItemComment";
                    }
                case "Button5":
                    {
                        return "Action_ShowInvoiceDiscount";
                    }
                case "Button6":
                    {
                        return "Action_ShowInvoiceComment";
                    }
                case "Button7":
                    {
                        return "Action_PickDeliverySlip";
                    }
                case "Button8":
                    {
                        return "Action_RemoveDeliverySlip";
                    }
                case "Button9":
                    {
                        return "Action_ShowBillSearchForReprintBill";
                    }
                case "Button10":
                    {
                        return "Action_ClearInvoice";
                    }
                case "Button11":
                    {
                        return "Action_HoldBill";
                    }
                case "Button12":
                    {
                        return "Action_LoadLastHeldBill";
                    }
                default:
                    // "UNKNOWN" names no method; it is only returned for names outside
                    // Button1..Button12, which LoadButtonMappings never passes.
                    return "UNKNOWN";
            }
        }

        /// <summary>
        /// Takes an action name, not a button name, so a button's state follows whichever action it
        /// is mapped to.
        /// </summary>
        private bool GetMappedButtonActionState(string actionName)
        {
            switch (actionName)
            {
                case "Action_ShowSalesPersonList":
                    {
                        return true;
                    }
                case "Action_ShowInvoiceDiscount":
                    {
                        // The policy value is converted with Convert.ToBoolean; a null value gives
                        // false, while text other than "True" or "False" throws FormatException.
                        return Convert.ToBoolean(VeldeBex.Security.Business.PolicySettingReader.Read("AllowBillLevelDiscounting"));
                    }
                case "Action_ShowInvoiceComment":
                    {
                        return true;
                    }
                case "Action_ShowItemComment":
                    {
                        return true;
                    }
                case "Action_PickDeliverySlip":
                    {
                        return _invoice.IsExecuteAllowed("PickDeliverySlip");
                    }
                case "Action_RemoveDeliverySlip":
                    {
                        return _invoice.IsExecuteAllowed("RemoveDeliverySlip");
                    }
                case "Action_ShowCustomerSearchUI":
                    {
                        return _invoice.IsExecuteAllowed("AssignCustomer");
                    }                
                case "Action_ShowBillSearchForReturnBillItems":
                    {
                        return _invoice.IsExecuteAllowed("AllowReturn");
                    }                
                case "Action_ShowBillSearchForReprintBill":
                    {
                        return _invoice.IsExecuteAllowed("Reprint");
                    }
                case "Action_HoldBill":
                    {
                        // Hold and recall both use the "Hold" permission, so a user without it
                        // loses both buttons.
                        return _invoice.IsExecuteAllowed("Hold");
                    }
                case "Action_LoadLastHeldBill":
                    {
                        return _invoice.IsExecuteAllowed("Hold");
                    }
                case "Action_ClearInvoice":
                    {
                        return true;
                    }
                default:
                    // Unlisted actions are enabled by default.
                    return true;
            }
        }

        /// <summary>
        /// Captions include the keyboard hint shown on the button; Button10 is labelled "Ctrl 0"
        /// and Buttons 11 and 12 use Ctrl+SHIFT combinations.
        /// </summary>
        private string GetMappedButtonCaption(string buttonName)
        {
            switch (buttonName)
            {
                case "Button1":
                    {
                        return "Ctrl 1   Search Customer";
                    }
                case "Button2":
                    {
                        return "Ctrl 2   Return against bill";
                    }
                case "Button3":
                    {
                        return "Ctrl 3   Assign Sales Person";
                    }
                case "Button4":
                    {
                        return "Ctrl 4   Item Comment";
                    }
                case "Button5":
                    {
                        return "Ctrl 5   Bill Discount";
                    }
                case "Button6":
                    {
                        return "Ctrl 6   Bill Remarks";
                    }
                case "Button7":
                    {
                        return "Ctrl 7   Pick Delivery Slip";
                    }
                case "Button8":
                    {
                        return "Ctrl 8   Remove Delivery Slip";
                    }
                case "Button9":
                    {
                        return "Ctrl 9   Bill Reprint";
                    }
                case "Button10":
                    {
                        return "Ctrl 0   Bill Clear";
                    }
                case "Button11":
                    {
                        return "Ctrl+SHIFT+1   Bill Hold";
                    }
                case "Button12":
                    {
                        return "Ctrl+SHIFT+2   Recall Last Held Bill";
                    }
                default:
                    return "Unassigned";
            }
        }

        /// <summary>
        /// The out parameters shadow the fields of the same names, and the constructor and
        /// user-switch handler pass those fields in, so fresh dictionaries replace the old ones and
        /// Add never meets a duplicate key.
        /// </summary>
        private void LoadButtonMappings(out Dictionary<string, string> _buttonCaptions, out Dictionary<string, string> _buttonActions, out Dictionary<string, bool> _buttonStates)
        {
            _buttonCaptions = new Dictionary<string, string>();
            _buttonStates = new Dictionary<string, bool>();
            _buttonActions = new Dictionary<string, string>();

            _buttonCaptions.Add("Button1", GetMappedButtonCaption("Button1"));
            _buttonCaptions.Add("Button2", GetMappedButtonCaption("Button2"));
            _buttonCaptions.Add("Button3", GetMappedButtonCaption("Button3"));
            _buttonCaptions.Add("Button4", GetMappedButtonCaption("Button4"));
            _buttonCaptions.Add("Button5", GetMappedButtonCaption("Button5"));
            _buttonCaptions.Add("Button6", GetMappedButtonCaption("Button6"));
            _buttonCaptions.Add("Button7", GetMappedButtonCaption("Button7"));
            _buttonCaptions.Add("Button8", GetMappedButtonCaption("Button8"));
            _buttonCaptions.Add("Button9", GetMappedButtonCaption("Button9"));
            _buttonCaptions.Add("Button10", GetMappedButtonCaption("Button10"));
            _buttonCaptions.Add("Button11", GetMappedButtonCaption("Button11"));
            _buttonCaptions.Add("Button12", GetMappedButtonCaption("Button12"));

            // Actions must be filled before states, because each state lookup below reads the
            // action name from this dictionary.
            _buttonActions.Add("Button1", GetMappedButtonAction("Button1"));
            _buttonActions.Add("Button2", GetMappedButtonAction("Button2"));
            _buttonActions.Add("Button3", GetMappedButtonAction("Button3"));
            _buttonActions.Add("Button4", GetMappedButtonAction("Button4"));
            _buttonActions.Add("Button5", GetMappedButtonAction("Button5"));
            _buttonActions.Add("Button6", GetMappedButtonAction("Button6"));
            _buttonActions.Add("Button7", GetMappedButtonAction("Button7"));
            _buttonActions.Add("Button8", GetMappedButtonAction("Button8"));
            _buttonActions.Add("Button9", GetMappedButtonAction("Button9"));
            _buttonActions.Add("Button10", GetMappedButtonAction("Button10"));
            _buttonActions.Add("Button11", GetMappedButtonAction("Button11"));
            _buttonActions.Add("Button12", GetMappedButtonAction("Button12"));

            // For example, "Button11" maps to "Action_HoldBill", whose state is
            // IsExecuteAllowed("Hold").
            _buttonStates.Add("Button1", GetMappedButtonActionState(_buttonActions["Button1"]));
            _buttonStates.Add("Button2", GetMappedButtonActionState(_buttonActions["Button2"]));
            _buttonStates.Add("Button3", GetMappedButtonActionState(_buttonActions["Button3"]));
            _buttonStates.Add("Button4", GetMappedButtonActionState(_buttonActions["Button4"]));
            _buttonStates.Add("Button5", GetMappedButtonActionState(_buttonActions["Button5"]));
            _buttonStates.Add("Button6", GetMappedButtonActionState(_buttonActions["Button6"]));
            _buttonStates.Add("Button7", GetMappedButtonActionState(_buttonActions["Button7"]));
            _buttonStates.Add("Button8", GetMappedButtonActionState(_buttonActions["Button8"]));
            _buttonStates.Add("Button9", GetMappedButtonActionState(_buttonActions["Button9"]));
            _buttonStates.Add("Button10", GetMappedButtonActionState(_buttonActions["Button10"]));
            _buttonStates.Add("Button11", GetMappedButtonActionState(_buttonActions["Button11"]));
            _buttonStates.Add("Button12", GetMappedButtonActionState(_buttonActions["Button12"]));
        }

        #endregion
        
        /// <summary>
        /// Runs when the invoice reports a user switch: captions, actions and permission-based
        /// states are rebuilt for the new user.
        /// </summary>
        private void _invoice_UserSwitched(object sender, UserSwitchedEventArgs e)
        {
            LoadButtonMappings(out _buttonCaptions, out _buttonActions, out _buttonStates);
            // Tells the base presentation model that bound values changed, so views read the
            // ButtonN_ properties again.
            base.OnDataBindingChanged();
        }
    }
}
