/*
 * Drives a ten-button task pad for the point-of-sale invoice screen. Each button has a caption, an
 * enabled flag and the name of a private Action_ method, held in three dictionaries keyed
 * "Button1" to "Button10". The view's presenter calls Button_Click, which looks up the action name
 * and runs that method by reflection. Most actions open a view in the TaskPad region, while hold,
 * recall and clear change the shared invoice and publish BillHeld, LastHeldBillRecalled or
 * BillCleared through the application event broker. The selected item serial arrives on the
 * broker's ItemSelectionChanged topic and feeds the item-level actions. Enabled flags come from
 * the invoice's permission checks at construction and again when the invoice reports a user
 * switch, which rebuilds the dictionaries and signals the view to rebind.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.EventBroker;
using VeldeBex.Security.Business;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.Unity;
using IXLEDEX.Common;
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Invoice.UI.Presenter;
using IXLEDEX.POS.Terminal.Business;
using IXLEDEX.Report.UI;
using NPOS.Types.RegionNames;

using AppContext = VeldeBex.AppContext;
using RegionNames = NPOS.Types.RegionNames;
namespace IXLEDEX.POS.Invoice.UI.Presentation
{
    /// <summary>
    /// Overrides BindToDomainModels, UnbindFromDomainModels and OnDispose from its base class. The
    /// constructor calls BindToDomainModels itself, and OnDispose undoes it before handing on to
    /// the base.
    /// </summary>
    public class TaskPad1x10Presentation : PresentationModelBase
    {
        // Buttons that are mapped to action methods inside this class.
        public enum TaskPad1x10Buttons { Button1, Button2, Button3, Button4, Button5, Button6, Button7, Button8, Button9, Button10 };

        // Domain models used.
        private IInvoice _invoice;
        private IXLEDEX.POS.Task.Business.ITask _task;
        /// <summary>
        /// Terminal whose POSMode decides whether a held bill is printed at all, and which
        /// permission name gates that print.
        /// </summary>
        private ICurrentTerminal _terminal;

        // Resolves from the application's container, with the given overrides.
        private static T Resolve<T>(params ResolverOverride[] overrides)
        {
            // Every resolution in this class goes through the shared container instance. The
            // overrides supply constructor arguments such as applyAt, itemSerial or billOperation
            // by parameter name.
            return VeldeBex.Unity.Instance.Resolve<T>(overrides);
        }

        /// <summary>
        /// Named variant, used only for the bill search, which is resolved under the name
        /// "billOperation".
        /// </summary>
        private static T Resolve<T>(string name, params ResolverOverride[] overrides)
        {
            return VeldeBex.Unity.Instance.Resolve<T>(name, overrides);
        }
        #region Constructor / Initialization / Dispose (some things common across all presentation models)

        public TaskPad1x10Presentation()
        {
            // The three domain models must be resolved first. BindToDomainModels subscribes to
            // _invoice, and LoadButtonMappings asks _invoice for permissions when it computes the
            // enabled flags.
            _invoice = Resolve<IInvoice>();
            _task = Resolve<IXLEDEX.POS.Task.Business.ITask>();
            _terminal = Resolve<ICurrentTerminal>();

            // We are not dealing with individual rows here - so not using the named constructor variation - this also sets the name to that of the class.
            // Changing the name to something like "TaskItem" will break things.
            this.DisplayName = "Tasks1x10";

            // Item selections published elsewhere set _selectedItemSerial, which the salesperson
            // and item-comment actions pass on as itemSerial. For each publisher, the topic and
            // the event name are the same string. OnDispose unregisters with identical arguments,
            // so renaming an event means changing both places.
            ApplicationEventBroker.Instance.RegisterSubscriber("ItemSelectionChanged", HandleItemSelectionChanged);
            ApplicationEventBroker.Instance.RegisterPublisher("LastHeldBillRecalled", this, "LastHeldBillRecalled");
            ApplicationEventBroker.Instance.RegisterPublisher("BillHeld", this, "BillHeld");
            ApplicationEventBroker.Instance.RegisterPublisher("BillCleared", this, "BillCleared");

            BindToDomainModels();

            // Fills the caption, action and enabled dictionaries. The Button*_Text and
            // Button*_Enabled properties index these directly, so they must exist before any view
            // binding reads those properties.
            LoadButtonMappings(
                out _buttonCaptions, 
                out _buttonActions, 
                out _buttonStates);
        }

        protected override void OnDispose()
        {
            // Mirrors the constructor's four registrations with the same topics, handler and event
            // names, then detaches from the invoice before the base class disposes.
            ApplicationEventBroker.Instance.UnregisterSubscriber("ItemSelectionChanged", HandleItemSelectionChanged);
            ApplicationEventBroker.Instance.UnregisterPublisher("LastHeldBillRecalled", this, "LastHeldBillRecalled");
            ApplicationEventBroker.Instance.UnregisterPublisher("BillHeld", this, "BillHeld");
            ApplicationEventBroker.Instance.UnregisterPublisher("BillCleared", this, "BillCleared");

            UnbindFromDomainModels();
            base.OnDispose();
        }

        #endregion

        #region Public Methods (to be invoked by the presenter of the view this class supports)

        /// <summary>
        /// The enum member's name is the key into _buttonActions: Button7 gives "Button7", which
        /// selects Action_HoldBill. That method returns false, so focusCapturedByAction comes back
        /// false. The enum names must stay equal to the dictionary keys built in
        /// LoadButtonMappings.
        /// </summary>
        public void Button_Click(TaskPad1x10Buttons button, out bool focusCapturedByAction)
        {
            InvokeButtonAction(button.ToString(), out focusCapturedByAction);
        }

        #endregion
			
        #region Public Properties (to support button expectations on the associated view category)

        #region Caption properties

        /// <summary>
        /// Each caption is read from the dictionary on every access. A missing key would throw
        /// KeyNotFoundException, so the ten keys added in LoadButtonMappings must match these
        /// names.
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

        #endregion

        #region Enabled properties

        /// <summary>
        /// Enabled flags are a snapshot taken when the mappings were last built, at construction or
        /// on a user switch. A permission, policy or bill change in between is not seen until the
        /// next rebuild.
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

        #endregion

        #region Events

        /// <summary>
        /// Raised by Action_LoadLastHeldBill whether or not a bill was actually recalled.
        /// </summary>
        public event EventHandler<GlobalEventArgs> LastHeldBillRecalled;
        private void OnLastHeldBillRecalled(object sender, GlobalEventArgs e)
		{
			// Checking for null avoids invoking an event that has no handlers attached.
			if (LastHeldBillRecalled != null)
				LastHeldBillRecalled(sender, e);
		}

		/// <summary>
		/// Raised by Action_HoldBill after the invoice has been reset, and followed at once by
		/// BillCleared.
		/// </summary>
		public event EventHandler<GlobalEventArgs> BillHeld;
        private void OnBillHeld(object sender, GlobalEventArgs e)
		{
			if (BillHeld != null)
				BillHeld(sender, e);
		}

        /// <summary>
        /// Raised by both Action_HoldBill and Action_ClearInvoice, once the invoice has been
        /// replaced by a new empty one.
        /// </summary>
        public event EventHandler<GlobalEventArgs> BillCleared;
        private void OnBillCleared(object sender, GlobalEventArgs e)
		{
            if (BillCleared != null)
                BillCleared(sender, e);
		}

        private bool _functionButtonsEnabled = false;
        /// <summary>
        /// The private setter raises a change notification named after the property, so any view
        /// bound to it can refresh.
        /// </summary>
        public bool FunctionButtonsEnabled
        {
            get { return _functionButtonsEnabled; }
            private set
            {
                _functionButtonsEnabled = value;
                OnPropertyChanged("FunctionButtonsEnabled");
            }
        }
        #endregion

        #endregion

        #region Domain models bindings and event handlers related to domain models

        protected override void BindToDomainModels()
        {
            // Only the user-switch event is observed. It drives the rebuild of the button
            // mappings, because the enabled flags depend on the current user's permissions.
            _invoice.UserSwitched += new UserSwitchedEventHandler(_invoice_UserSwitched);
        }

        protected override void UnbindFromDomainModels()
        {
            // A new delegate over the same instance method compares equal to the one added, so
            // this removes the subscription made in BindToDomainModels.
            _invoice.UserSwitched -= new UserSwitchedEventHandler(_invoice_UserSwitched);
        }
        #endregion

        #region Action and similar methods pertaining to this presentation model (related to the buttons that this presenter uses).

        // These are the action methods that are mapped via the dictionaries built in LoadButtonMappings().
        // Each of these methods is associated with its button in the LoadButtonMappings() method in this class.
        #region Action_* methods - list of methods that are executed based on the button clicked.

        private bool Action_ShowSalesPersonList()
        {
            // The view is resolved only on a click while none is in the region. Later clicks just
            // show the existing view rather than resolving a new one with the current
            // _selectedItemSerial. "I" is passed as applyAt here, while the bill-level actions
            // pass "B" with item serial 0.
            if (!RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ContainsView("SalesPersonList"))
            {
                var applyAt = new ParameterOverride("applyAt", "I");
                var itemSerial = new ParameterOverride("itemSerial", _selectedItemSerial);

                ViewPart _presenter = Resolve<SalesPersonListDevX>(applyAt, itemSerial);
                RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).AddView(_presenter, "SalesPersonList");
            }

            RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ShowView("SalesPersonList");
            return true;
        }

        private bool Action_ShowInvoiceDiscount()
        {
            // Bill-level scope: "B" with item serial 0, the same pair the bill remarks action
            // uses.
            var applyAt = new ParameterOverride("applyAt", "B");
            var itemSerial = new ParameterOverride("itemSerial", 0);

            // With no discount on the invoice, the list of discounts is offered; with one already
            // present, DiscountUI is used instead. In either branch the view is added and shown
            // only when the region does not already hold it. The method returns true either way.
            if (!_invoice.InvoiceDiscount.HasValue)
            {
                if (!RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ContainsView("DiscountList"))
                {
                    ViewPart _presenter = Resolve<DiscountList>(applyAt, itemSerial);
                    RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).AddView(_presenter, "DiscountList");
                    RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ShowView("DiscountList");
                }
            }
            else
            {
                if (!RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ContainsView("DiscountUI"))
                {
                    ViewPart _presenter = Resolve<DiscountUI>(applyAt, itemSerial);
                    RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).AddView(_presenter, "DiscountUI");
                    RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ShowView("DiscountUI");
                }
            }
            return true;
        }

        private bool Action_ShowInvoiceComment()
        {
            // Created once with bill scope. If RemarksUI is already in the region, nothing is
            // shown and the click only returns true.
            if (!RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ContainsView("RemarksUI"))
            {
                var applyAt = new ParameterOverride("applyAt", "B");
                var itemSerial = new ParameterOverride("itemSerial", 0);
                ViewPart _presenter = Resolve<RemarksUI>(applyAt, itemSerial);
                RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).AddView(_presenter, "RemarksUI");
                RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ShowView("RemarksUI");
            }
            return true;
        }

        private bool Action_ShowItemComment()
        {
            // An empty bill has no item to comment on, so the warning is shown and false is
            // returned, meaning the click does not capture focus.
            if (_invoice.POSBillItems.Rows.Count == 0)
            {
                WindowsHelper.ShowMessage(String.Format(AppContext.ResourceManager.GetString("Invoice_ItemNotAdded")), MessageBoxIcon.Warning);
                return false;
            }

            // An open remarks view (the bill's or another item's) gives way to the selected item's.
            RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).RemoveView("RemarksUI");
            // Because any earlier remarks view is removed just above, this check lets a new
            // RemarksUI be built with item scope and the current _selectedItemSerial. For example,
            // selecting the item with serial 3 after commenting on serial 1 yields a view for
            // serial 3.
            if (!RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ContainsView("RemarksUI"))
            {
                var applyAt = new ParameterOverride("applyAt", "I");
                var itemSerial = new ParameterOverride("itemSerial", _selectedItemSerial);
                ViewPart _presenter = Resolve<RemarksUI>(applyAt, itemSerial);
                RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).AddView(_presenter, "RemarksUI");
            }
            // Shown outside the if, so it runs whether the view was just added or was still
            // present.
            RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ShowView("RemarksUI");
            return true;
        }

        /// <summary>
        /// Holds the current bill. It checks the bill has items, lets the cashier release any
        /// third-party loyalty coupon or points, holds the invoice and reports its hold serial. It
        /// then optionally prints, releases remaining redemptions, clears the TaskPad region and
        /// starts a new invoice. A No to any release prompt returns false before Hold is called, so
        /// the bill stays open. The method always ends by returning false.
        /// </summary>
        private bool Action_HoldBill()
        {
            // Holding an empty bill is refused with the same warning the item comment action uses.
            if (_invoice.POSBillItems.Rows.Count == 0)
            {
                WindowsHelper.ShowMessage(String.Format(AppContext.ResourceManager.GetString("Invoice_ItemNotAdded")), MessageBoxIcon.Warning);
                return false;
            }

            // The coupon release is asked for before Hold is called, so choosing No leaves both
            // the ERCoupon setting and the open bill untouched.
            if (_invoice.ThirdPartyLoyalty == ThirdPartyLoyalty.EasyRewardz)
            {
                if (AppContext.HasSettings<EasyRewardzCoupon>("ERCoupon"))
                {
                    string easyRewardzErrorMessage = string.Empty;
                    string easyRewardzStatus = string.Empty;
                    EasyRewardIntegrator easyRewardIntegrator = Resolve<EasyRewardIntegrator>();
                    EasyRewardzCoupon couponDetails = AppContext.GetSetting<EasyRewardzCoupon>("ERCoupon");
                    if (WindowsHelper.ShowMessage(string.Format("The coupon benefit would be cleared if the bill is hold. Do you want to proceed?"),
                        MessageBoxIcon.Stop, MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        string _discoutType = couponDetails.CouponDiscountType;
                        string couponCode = string.Empty;
                        // Whatever the unblock outcome, the coupon discount is cleared from the
                        // items and the ERCoupon setting is removed. A failure is only reported to
                        // the cashier and logged; success is judged by an empty error message.
                        easyRewardIntegrator.UnblockCoupon(couponDetails.RequestId, couponDetails.CouponCode, out easyRewardzErrorMessage, out easyRewardzStatus);
                        if (string.IsNullOrEmpty(easyRewardzErrorMessage))
                        {
                            Logger.LogToFile("Coupon is released.");
                        }
                        else
                        {
                            WindowsHelper.ShowMessage("Coupon not released.Reason : " + easyRewardzErrorMessage, MessageBoxIcon.Warning, MessageBoxButtons.OK);
                            Logger.LogToFile("Coupon not released.Reason : " + easyRewardzErrorMessage);
                        }
                        _invoice.ClearEasyRewardzBillDiscountFromItems();
                        AppContext.RemoveSetting<EasyRewardzCoupon>("ERCoupon");
                    }
                    else
                    {
                        return false;
                    }
                }
            }

            // EMR coupons and points are handled separately, each with its own confirmation. A No
            // to either returns false, although a coupon already cleared by an earlier Yes stays
            // cleared.
            if (_invoice.ThirdPartyLoyalty == ThirdPartyLoyalty.EMR) //Hold Bill and Clear all EMR points
            {
                //Unlock Point                                                                                    
                if (AppContext.HasSettings<EMRCoupon>("EMRCoupon"))
                {

                    string Validate_ErrorMsg = "";
                    string Validate_Status = "";

                    EMRIntegrator eMRIntegrator = Resolve<EMRIntegrator>();
                    // Settings are loaded on each freshly resolved integrator before any
                    // redemption call is made on it.
                    eMRIntegrator.LoadSettings();

                    if (WindowsHelper.ShowMessage(string.Format("The coupon benefit would be cleared if the bill is on hold. Do you want to proceed?"),
                        MessageBoxIcon.Stop, MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        // Unlike the EasyRewardz branch, success here is judged by an empty status
                        // string rather than by the error message.
                        eMRIntegrator.ClearCouponRedemption(out Validate_ErrorMsg, out Validate_Status);
                        if (string.IsNullOrEmpty(Validate_Status))
                        {
                            Logger.LogToFile("Coupon is released.");
                        }
                        else
                        {
                            WindowsHelper.ShowMessage("Coupon not released.Reason : " + Validate_Status, MessageBoxIcon.Warning, MessageBoxButtons.OK);
                            Logger.LogToFile("Coupon not released.Reason : " + Validate_Status);
                        }
                        // The EMR coupon discount is taken off the items through the same call the
                        // EasyRewardz branch uses.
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
                    string Validate_ErrorMsg = "";
                    string Validate_Status = "";

                    EMRIntegrator eMRIntegrator = Resolve<EMRIntegrator>();
                    eMRIntegrator.LoadSettings();

                    if (WindowsHelper.ShowMessage(string.Format("The point benefit would be cleared if the bill is on hold. Do you want to proceed?"),
                        MessageBoxIcon.Stop, MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        // Points are released after confirmation. The EMRPointResponseData setting
                        // is removed even when the release returned a status.
                        eMRIntegrator.ClearPointRedemption(out Validate_ErrorMsg, out Validate_Status);
                        if (string.IsNullOrEmpty(Validate_Status))
                        {
                            Logger.LogToFile("Loyalty point(s) is released.");
                        }
                        else
                        {
                            WindowsHelper.ShowMessage("Loyalty point(s) not released.Reason : " + Validate_Status, MessageBoxIcon.Warning, MessageBoxButtons.OK);
                            Logger.LogToFile("Loyalty point(s) not released.Reason : " + Validate_Status);
                        }

                        AppContext.RemoveSetting<EMRPointResponseData>("EMRPointResponseData");
                    }
                    else
                    {
                        return false;
                    }
                }
            }

            // The hold happens only after every loyalty prompt was accepted. The returned hold
            // serial is formatted into the Invoice_POSHoldBillAdded message and passed on to the
            // print.
            int holdSerial = _invoice.Hold();

            WindowsHelper.ShowMessage(String.Format(AppContext.ResourceManager.GetString("Invoice_POSHoldBillAdded"), holdSerial), MessageBoxIcon.Information);

            // The printcount = 1 inside the Print call assigns again and passes 1, so one copy is
            // requested.
            int printcount = 1;     // set the initial hold copy to 1            

            // Retail terminals never print on hold. Restaurant terminals check the POSPrinterOnOff
            // permission, and other non-retail modes check PrinterOnOff. A BillOnHold report for
            // the hold serial is printed only when that check allows it.
            if (_terminal.POSMode != NPOS.Types.Terminal.POSMode.Retail)
            {
                bool _printOnHold = false;

                if (_terminal.POSMode == NPOS.Types.Terminal.POSMode.Restaurant)
                {
                    _printOnHold = _invoice.IsExecuteAllowed("POSPrinterOnOff");
                }
                else
                {
                    _printOnHold = _invoice.IsExecuteAllowed("PrinterOnOff");
                }

                if (_printOnHold)
                    TerminalPrintManager.Print(ReportType.BillOnHold, holdSerial, _invoice.OnlinePrintingState, printcount = 1);

            }

            // For thid party loyalty programs - viz., EasyRewardz - carry out cleanup here...
            if (_invoice.ThirdPartyLoyalty == ThirdPartyLoyalty.EasyRewardz)
            {
                // The points cleanup runs after the hold. The release call takes the pseudo number
                // from EasyRewardzSettings, the application's current date in "dd MMM yyyy" form,
                // and the customer's mobile number. The setting is removed whatever the outcome,
                // and a failure is only shown and logged.
                Decimal _redeemedPoints = 0;
                string pseudoNumber = string.Empty;
                string transactionDate = AppContext.CurrentDate.ToString("dd MMM yyyy");
                string ReverseTranErrorMsg = string.Empty;

                if (AppContext.HasSettings<EasyRewardzSettings>("EasyRewardzSettings"))
                {
                    _redeemedPoints = AppContext.GetSetting<EasyRewardzSettings>("EasyRewardzSettings").BenefitDiscountAmount;
                    pseudoNumber = AppContext.GetSetting<EasyRewardzSettings>("EasyRewardzSettings").PseudoNumber;

                    EasyRewardIntegrator easyRewardIntegrator = Resolve<EasyRewardIntegrator>();
                    easyRewardIntegrator.ReleaseRedemptionPoints(pseudoNumber, transactionDate, _invoice.Customer.Mobile, out ReverseTranErrorMsg);
                    if (string.IsNullOrEmpty(ReverseTranErrorMsg))
                    {
                        Logger.LogToFile("Loyalty point(s) is released.");
                    }
                    else
                    {
                        WindowsHelper.ShowMessage("Loyalty point(s) not released.Reason : " + ReverseTranErrorMsg, MessageBoxIcon.Warning, MessageBoxButtons.OK);
                        Logger.LogToFile("Loyalty point(s) not released.Reason : " + ReverseTranErrorMsg);
                    }

                    AppContext.RemoveSetting<EasyRewardzSettings>("EasyRewardzSettings");
                }
            }

            if (_invoice.ThirdPartyLoyalty == ThirdPartyLoyalty.EMR)
            {
                // Releases EMR points after the hold without a prompt when EMRPointResponseData is
                // present, then removes that setting.
                if (AppContext.HasSettings<EMRPointResponseData>("EMRPointResponseData"))
                {
                    string Validate_ErrorMsg = "";
                    string Validate_Status = "";

                    EMRIntegrator eMRIntegrator = Resolve<EMRIntegrator>();
                    eMRIntegrator.LoadSettings();
                    eMRIntegrator.ClearPointRedemption(out Validate_ErrorMsg, out Validate_Status);
                    if (string.IsNullOrEmpty(Validate_Status))
                    {
                        Logger.LogToFile("Loyalty point(s) is released.");
                    }
                    else
                    {
                        WindowsHelper.ShowMessage("Loyalty point(s) not released.Reason : " + Validate_Status, MessageBoxIcon.Warning, MessageBoxButtons.OK);
                        Logger.LogToFile("Loyalty point(s) not released.Reason : " + Validate_Status);
                    }
                    AppContext.RemoveSetting<EMRPointResponseData>("EMRPointResponseData");
                }
            }

            #region orderCode

            // Remove all presenters from TaskPad region, since we are switching to an empty invoice,
            // and user has no 'business' with old presenters any more!
            Region _taskPadRegion = RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad);
            // Every view except the one registered as "TaskPad" is removed, so views opened for
            // the held bill, such as remarks or discount, are not left attached to the new
            // invoice.
            foreach (ViewPart vp in _taskPadRegion.GetAllViews())
            {
                if (vp.RegisteredName != "TaskPad")
                    _taskPadRegion.RemoveView(vp.RegisteredName);
            }

            #endregion orderCode

            // Interesting - New() is a part of IRootBusinessObject interface, which (this property) is cast to!
            ((IRootBusinessObject)_invoice).New();
            // New() on the invoice has already replaced it with an empty bill. BillHeld and
            // BillCleared are then raised in that order. Returning false reports that the action
            // did not capture focus.
            OnBillHeld(this, new GlobalEventArgs(EventArgs.Empty));
            OnBillCleared(this, new GlobalEventArgs(EventArgs.Empty));
            return false;
        }

        // Load the last held bill into the invoice.
        private bool Action_LoadLastHeldBill()
        {
            // The recall result is kept and returned, while the EMR refresh and the event below
            // run regardless of it.
            bool recalled = _invoice.LoadLastHeldBill();
            // For an EMR bill with a customer, customer information is fetched again by mobile,
            // ISD code, membership number and employee flag. It is stored on the customer only
            // when the returned display text is non-empty.
            if (_invoice.Customer.HasValue)
            {
                if (_invoice.ThirdPartyLoyalty == ThirdPartyLoyalty.EMR)
                {
                    string emrCustomerInfoDisplay = "";
                    EMRIntegrator eMRIntegrator = Resolve<EMRIntegrator>();
                    eMRIntegrator.LoadSettings();
                    eMRIntegrator.GetCustomerInfo(_invoice.Customer.Mobile, _invoice.Customer.ISDCode, _invoice.Customer.MembershipNumber, _invoice.Customer.IsEmployee, out emrCustomerInfoDisplay);

                    if (!string.IsNullOrEmpty(emrCustomerInfoDisplay))
                    {
                        _invoice.Customer.EMRCustomerInfoDisplay = emrCustomerInfoDisplay;
                    }
                }
            }
            OnLastHeldBillRecalled(this, new GlobalEventArgs(EventArgs.Empty));
            return recalled;
        }

        private bool Action_ShowCustomerSearchUI()
        {
            // DataTable filter: any bill row with a non-null, non-zero POSOrderId blocks customer
            // search. GetMappedButtonActionState uses the same expression for the enabled flag,
            // but that flag is only recomputed on a user switch, so this check guards the click
            // itself.
            if (_invoice.POSBillItems.Select("POSOrderId is not null and POSOrderId <> 0").Length > 0)
            {
                WindowsHelper.ShowMessage("Customer search is not allowed when POS order items are present in bill.", MessageBoxIcon.Stop);
                return false;
            }

            string whyCantAssignCustomer = string.Empty;

            // When the invoice refuses, it supplies the reason text, which is shown unchanged.
            if (!_invoice.CanAssignCustomer(out whyCantAssignCustomer))
            {
                WindowsHelper.ShowMessage(whyCantAssignCustomer, MessageBoxIcon.Stop);
                return false;
            }
            else
            {
                // Returns true whether the view was just added or was already present.
                if (!RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ContainsView("CustomerSearch"))
                {
                    ViewPart _presenter = Resolve<CustomerSearchUI>();
                    RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).AddView(_presenter, "CustomerSearch");
                    RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ShowView("CustomerSearch");
                }
                return true;
            }
        }

        private bool Action_ShowBillSearchForReturnBillItems()
        {
            if (!RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ContainsView("BillSearch"))
            {
                // Sets the billOperation constructor argument to "Return" on the BillSearch
                // resolved under the name "billOperation".
                var billOperationOverride = new ParameterOverride("billOperation", "Return");
                ViewPart _presenter = Resolve<BillSearch>("billOperation", billOperationOverride);
                RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).AddView(_presenter, "BillSearch");
                RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ShowView("BillSearch");
            }
            return true;
        }

        private bool Action_ShowBillSearchForReprintBill()
        {
            string operationMode = "REPRINT";

            // Reprint uses a modal dialog outside the TaskPad region. The presenter's UI is hosted
            // in a fixed-size form without minimise or maximise, and the dialog result is not
            // examined. The control is unloaded from the form before the form is disposed.
            BillSearchPresenter billSearchUI = new BillSearchPresenter(operationMode);

            Form frm = WindowsHelper.LoadControlInForm(billSearchUI.UI, "Search Bills", true);
            frm.MaximizeBox = false;
            frm.MinimizeBox = false;
            frm.FormBorderStyle = FormBorderStyle.FixedSingle;
            DialogResult result = frm.ShowDialog();
            WindowsHelper.UnloadControlFromForm(frm, billSearchUI.UI);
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

        /// <summary>
        /// Clears the bill after releasing any loyalty benefits, without asking the cashier. Unlike
        /// Action_HoldBill, it runs even on an empty bill and raises only BillCleared.
        /// </summary>
        private bool Action_ClearInvoice()
        {
            // EasyRewardz points are released and the setting removed without checking or
            // reporting the returned error message.
            if (_invoice.ThirdPartyLoyalty == ThirdPartyLoyalty.EasyRewardz)
            {
                Decimal _redeemedPoints = 0;
                string pseudoNumber = string.Empty;
                string transactionDate = AppContext.CurrentDate.ToString("dd MMM yyyy");
                string ReverseTranErrorMsg = string.Empty;

                if (AppContext.HasSettings<EasyRewardzSettings>("EasyRewardzSettings"))
                {
                    _redeemedPoints = AppContext.GetSetting<EasyRewardzSettings>("EasyRewardzSettings").BenefitDiscountAmount;
                    pseudoNumber = AppContext.GetSetting<EasyRewardzSettings>("EasyRewardzSettings").PseudoNumber;

                    EasyRewardIntegrator easyRewardIntegrator = Resolve<EasyRewardIntegrator>();
                    easyRewardIntegrator.ReleaseRedemptionPoints(pseudoNumber, transactionDate, _invoice.Customer.Mobile, out ReverseTranErrorMsg);
                    AppContext.RemoveSetting<EasyRewardzSettings>("EasyRewardzSettings");
                }
            }
            // This block depends only on the ERCoupon setting existing, not on the invoice's
            // loyalty type. The integrator's settings are loaded before the unblock, and the
            // setting is removed whatever the outcome.
            if (AppContext.HasSettings<EasyRewardzCoupon>("ERCoupon"))
            {
                EasyRewardzCoupon _coupon = AppContext.GetSetting<EasyRewardzCoupon>("ERCoupon");

                EasyRewardIntegrator easyRewardIntegrator = Resolve<EasyRewardIntegrator>();
                Logger.LogToFile("Loading EasyRewardz settings...");
                easyRewardIntegrator.LoadSettings();
                Logger.LogToFile("EasyRewardz settings are loaded...");

                string easyRewardzErrorMessage = string.Empty;
                string easyRewardzStatus = string.Empty;
                Logger.LogToFile("Releasing coupon..");
                easyRewardIntegrator.UnblockCoupon(_coupon.RequestId, _coupon.CouponCode, out easyRewardzErrorMessage, out easyRewardzStatus);
                if (string.IsNullOrEmpty(easyRewardzErrorMessage))
                {
                    Logger.LogToFile("Coupon is released."); 
                }
                else
                {
                    WindowsHelper.ShowMessage("Coupon not released.Reason : " + easyRewardzErrorMessage, MessageBoxIcon.Warning, MessageBoxButtons.OK);
                    Logger.LogToFile("Coupon not released.Reason : " + easyRewardzErrorMessage);
                }
                AppContext.RemoveSetting<EasyRewardzCoupon>("ERCoupon");
            }

            // As in Action_HoldBill, the EMR coupon and points are released separately, with
            // success meaning an empty status string. Each setting is removed after its release
            // attempt.
            if (_invoice.ThirdPartyLoyalty == ThirdPartyLoyalty.EMR)
            {
                //Unlock Point                                                                                    
                if (AppContext.HasSettings<EMRCoupon>("EMRCoupon"))
                {
                    string Validate_ErrorMsg = "";
                    string Validate_Status = "";
                    EMRIntegrator eMRIntegrator = Resolve<EMRIntegrator>();
                    eMRIntegrator.LoadSettings();

                    eMRIntegrator.ClearCouponRedemption(out Validate_ErrorMsg, out Validate_Status);
                    if (string.IsNullOrEmpty(Validate_Status))
                    {
                        Logger.LogToFile("Coupon is released.");
                    }
                    else
                    {
                        WindowsHelper.ShowMessage("Coupon not released.Reason : " + Validate_Status, MessageBoxIcon.Warning, MessageBoxButtons.OK);
                        Logger.LogToFile("Coupon not released.Reason : " + Validate_Status);
                    }
                    _invoice.ClearEasyRewardzBillDiscountFromItems();
                    AppContext.RemoveSetting<EMRCoupon>("EMRCoupon");

                }
                if (AppContext.HasSettings<EMRPointResponseData>("EMRPointResponseData"))
                {
                    string Validate_ErrorMsg = "";
                    string Validate_Status = "";
                    EMRIntegrator eMRIntegrator = Resolve<EMRIntegrator>();
                    eMRIntegrator.LoadSettings();

                    eMRIntegrator.ClearPointRedemption(out Validate_ErrorMsg, out Validate_Status);
                    if (string.IsNullOrEmpty(Validate_Status))
                    {
                        Logger.LogToFile("Loyalty point(s) is released.");
                    }
                    else
                    {
                        WindowsHelper.ShowMessage("Loyalty point(s) not released.Reason : " + Validate_Status, MessageBoxIcon.Warning, MessageBoxButtons.OK);
                        Logger.LogToFile("Loyalty point(s) not released.Reason : " + Validate_Status);
                    }                                        
                    AppContext.RemoveSetting<EMRPointResponseData>("EMRPointResponseData");
                }
            }

            // The invoice's clearDictionary runs before New() resets it to an empty bill. The
            // method returns false, so focus is not captured.
            this._invoice.clearDictionary();

            ((IRootBusinessObject)_invoice).New();
            OnBillCleared(this, new GlobalEventArgs(EventArgs.Empty));
            return false;
        }

        #endregion
        #endregion
        #region Private methods

        private void HandleItemSelectionChanged(object sender, GlobalEventArgs e)
        {
            // The event data is expected to be an integer serial in text form; for example, "3"
            // sets 3. Non-numeric data makes int.Parse throw a FormatException inside the handler.
            // Until the first event arrives, the serial stays 0.
            _selectedItemSerial = int.Parse(e.EventData.ToString());
        }

        private void InvokeButtonAction(string buttonName, out bool focusCapturedByAction)
        {
            // The action is found by name among private instance methods only, so a mapped method
            // must be private, non-static, parameterless and return bool, as every Action_ method
            // here does. A name with no such method, such as the default "UNKNOWN", leaves method
            // null and the Invoke call throws. Renaming an Action_ method without updating
            // GetMappedButtonAction breaks its button at run time, not at compile time.
            focusCapturedByAction = false;
            string actionMethod = _buttonActions[buttonName];
            MethodInfo method = this.GetType().GetMethod(actionMethod, BindingFlags.NonPublic | BindingFlags.Instance);
            focusCapturedByAction = (bool)method.Invoke(this, null);
        }

        // Private declarations for easier view management - that is - Task.ExecuteAction can no longer use private methods - thus making use of MethodInfo
        private int _selectedItemSerial;

        /// <summary>
        /// Keyed by "Button1" to "Button10". LoadButtonMappings replaces these dictionaries
        /// wholesale; they are never edited in place.
        /// </summary>
        private Dictionary<string, string> _buttonCaptions;
        private Dictionary<string, string> _buttonActions;
        private Dictionary<string, bool> _buttonStates;
        private Dictionary<string, bool> _actionRetainsFocus;

        #endregion

        // These regions are here to keep things clean as much as possible - and hopefully intuitive and guideline friendly.
        // These are mostly constants to keep button related actions clean and generalized.
        #region Button related utility routines

        private string GetMappedButtonAction(string buttonName)
        {
            // The returned strings are method names invoked by reflection in InvokeButtonAction,
            // so each must match an Action_ method exactly. For example, the Button7 to
            // Action_HoldBill pairing fixes what the Ctrl 7 caption does. Any other button name
            // yields "UNKNOWN".
            switch (buttonName)
            {
                case "Button1":
                    return "Action_ShowCustomerSearchUI";
                case "Button2":
                    return "Action_ShowBillSearchForReturnBillItems";
                case "Button3":
                    return "Action_ShowSalesPersonList";
                case "Button4":
                    return "Action_ShowItemComment";
                case "Button5":
                    return "Action_ShowInvoiceDiscount";
                case "Button6":
                    return "Action_ShowInvoiceComment";
                case "Button7":
                    return "Action_HoldBill";
                case "Button8":
                    return "Action_LoadLastHeldBill";
                case "Button9":
                    return "Action_ShowBillSearchForReprintBill";
                case "Button10":
                    return "Action_ClearInvoice";
                default:
                    return "UNKNOWN";
            }
        }

        private bool GetMappedButtonActionState(string actionName)
        {
            // Flags are computed from the action name, not the button. Hold and recall share the
            // POSBillHold permission. Bill discount follows the AllowBillLevelDiscounting policy,
            // converted with Convert.ToBoolean. Customer search is off whenever the bill holds POS
            // order items. Any other name, including "UNKNOWN", is enabled.
            switch (actionName)
            {
                case "Action_ShowSalesPersonList":
                    return true;
                case "Action_ShowInvoiceDiscount":
                    return Convert.ToBoolean(PolicySettingReader.Read("AllowBillLevelDiscounting"));
                case "Action_ShowInvoiceComment":
                    return true;
                case "Action_ShowItemComment":
                    return true;
                case "Action_HoldBill":
                    return _invoice.IsExecuteAllowed("POSBillHold");
                case "Action_LoadLastHeldBill":
                    return _invoice.IsExecuteAllowed("POSBillHold");
                case "Action_ShowCustomerSearchUI":
                    if (_invoice.POSBillItems.Select("POSOrderId is not null and POSOrderId <> 0").Length > 0)
                        return false;
                    
                    return _invoice.IsExecuteAllowed("POSAssignCustomer");
                case "Action_ShowBillSearchForReturnBillItems":
                    return _invoice.IsExecuteAllowed("AllowReturn");
                case "Action_ShowBillSearchForReprintBill":
                    return _invoice.IsExecuteAllowed("POSBillReprint");
                case "Action_ClearInvoice":
                    return true;
                default:
                    return true;
            }
        }

        private string GetMappedButtonCaption(string buttonName)
        {
            // Captions carry the keyboard shortcut text. Button10 is labelled Ctrl 0, following
            // Ctrl 9 on Button9.
            switch (buttonName)
            {
                case "Button1":
                    return "Ctrl 1   Search Customer";
                case "Button2":
                    return "Ctrl 2   Return against bill";
                case "Button3":
                    return "Ctrl 3   Assign Sales Person";
                case "Button4":
                    return "Ctrl 4   Item Comment";
                case "Button5":
                    return "Ctrl 5   Bill Discount";
                case "Button6":
                    return "Ctrl 6   Bill Remarks";
                case "Button7":
                    return "Ctrl 7   Bill Hold";
                case "Button8":
                    return "Ctrl 8   Recall Last Held Bill";
                case "Button9":
                    return "Ctrl 9   Bill Reprint";
                case "Button10":
                    return "Ctrl 0   Bill Clear";
                default:
                    return "Unassigned";
            }
        }

        /// <summary>
        /// The out parameters share the field names and hide the fields inside this method, so the
        /// fields change only because the caller passes them as the out arguments. Both callers
        /// pass the three fields.
        /// </summary>
        private void LoadButtonMappings(
            out Dictionary<string, string> _buttonCaptions,
            out Dictionary<string, string> _buttonActions,
            out Dictionary<string, bool> _buttonStates)
        {
            // Fresh dictionaries are made on every call. A rebuild after a user switch therefore
            // replaces all entries instead of adding duplicate keys, which Add would reject with
            // an exception.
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

            // The enabled flags must be computed after the actions, since each one looks up its
            // button's action name in _buttonActions.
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
        }

        #endregion

        #region Domain model events handling

        void _invoice_UserSwitched(object sender, UserSwitchedEventArgs e)
        {
            // A switched user may have different permissions, so all three dictionaries are
            // rebuilt. OnDataBindingChanged is then raised so bound views can pick up the new
            // captions and enabled flags.
            LoadButtonMappings(
                out _buttonCaptions,
                out _buttonActions,
                out _buttonStates);
            OnDataBindingChanged();
        }

        #endregion
    }
}
