/*
 * Drives an eight-button task pad for delivery-slip work on the current invoice, each button
 * mapped by name to a private action method. The constructor resolves the invoice, follows
 * ItemSelectionChanged to track the selected bill line, registers three events as broker
 * publishers, hooks UserSwitched and builds dictionaries of captions, action method names and
 * enabled states keyed "Button1" to "Button8". A click's enum name selects the method, which is
 * invoked by reflection, and its bool result tells the view whether the action took focus. A user
 * switch rebuilds the dictionaries so permission-based states follow the new user.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Reflection;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Types;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.EventBroker;
using Microsoft.Practices.Unity;
using NPOS.Types;
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Task.Business;
using IXLEDEX.POS.Invoice.UI.Presenter;
using NPOSTerminal = IXLEDEX.POS.Terminal.Business;



using RegionNames = NPOS.Types.RegionNames;
namespace IXLEDEX.POS.Invoice.UI.Presentation
{
    /// <summary>
    /// Simple logic for TaskPad1x10ForDS with 8 buttons and positions:
    /// 
    ///     8   1
    ///     7   2
    ///     6   3
    ///     5   4
    /// </summary>
    public class TaskPad1x10ForDSPresentation : PresentationModelBase
    {
        #region Events

        /// <summary>
        /// Signifies that the user has cleared the current bill
        /// </summary>
        public event EventHandler<GlobalEventArgs> BillCleared;
        /// <summary>
        /// Signifies that the user has recalled the last held bill
        /// </summary>
        public event EventHandler<GlobalEventArgs> LastHeldBillRecalled;
        /// <summary>
        /// Signfies that the user has held a bill
        /// </summary>
        public event EventHandler<GlobalEventArgs> BillHeld;

        /// <summary>
        /// Called when bill has been cleared. Use this event to
        /// post a remoting message to other plugins that might
        /// be interested in this notification
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event data</param>
        private void OnBillCleared(object sender, GlobalEventArgs e)
        {
            if (BillCleared != null)
                BillCleared(sender, e);
        }

        /// <summary>
        /// Called when bill has been recalled. Use this event to
        /// post a remoting message to other plugins that might
        /// be interested in this notification
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event data</param>
        private void OnLastHeldBillRecalled(object sender, GlobalEventArgs e)
        {
            if (LastHeldBillRecalled != null)
                LastHeldBillRecalled(sender, e);
        }

        /// <summary>
        /// Called when bill has been held. Use this event to
        /// post a remoting message to other plugins that might
        /// be interested in this notification
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event data</param>
        private void OnBillHeld(object sender, GlobalEventArgs e)
        {
            if (BillHeld != null)
                BillHeld(sender, e);
        }

        #endregion

        #region Ctor
        /// <summary>
        /// LoadButtonMappings has to run here, because every caption and state property and
        /// Button_Click index the dictionaries it fills and would fail on null dictionaries.
        /// </summary>
        public TaskPad1x10ForDSPresentation()
        {
            _invoice = Unity.Instance.Resolve<IInvoice>();
            _task = Unity.Instance.Resolve<ITask>();
            _terminal = Unity.Instance.Resolve<NPOSTerminal.ICurrentTerminal>();
            this.DisplayName = "Tasks1x10ForDS";

            // Each ItemSelectionChanged notification updates _selectedItemSerial, which the
            // sales-person and item-comment actions pass to the views they create.
            ApplicationEventBroker.Instance.RegisterSubscriber("ItemSelectionChanged", new EventHandler<GlobalEventArgs>(this.HandleItemSelectionChanged));
            // Each event is registered as a publisher under its own name, so raising it through
            // the On helpers is what other parts listening on the broker would see.
            ApplicationEventBroker.Instance.RegisterPublisher("BillCleared", this, "BillCleared");
            ApplicationEventBroker.Instance.RegisterPublisher("LastHeldBillRecalled", this, "LastHeldBillRecalled");
            ApplicationEventBroker.Instance.RegisterPublisher("BillHeld", this, "BillHeld");


            BindToDomainModels();

            LoadButtonMappings(out _buttonCaptions, out _buttonActions, out _buttonStates);
        }
        #endregion

        #region IDIsposable implementation

        protected override void OnDispose()
        {
            // A new delegate over the same method and instance compares equal to the one built in
            // the constructor.
            ApplicationEventBroker.Instance.UnregisterSubscriber("ItemSelectionChanged", new EventHandler<GlobalEventArgs>(this.HandleItemSelectionChanged));
            ApplicationEventBroker.Instance.UnregisterPublisher("BillCleared", this, "BillCleared");

            UnbindFromDomainModels();

            base.OnDispose();
        }

        #endregion
        #region Public interface
        /// <summary>
        /// Invoke an action based on which <see cref="TaskPad1x10ForDSButtons"/> button did user click
        /// </summary>
        /// <param name="button">one of the <see cref="TaskPad1x10ForDSButtons"/> that user has clicked</param>
        public void Button_Click(TaskPad1x10ForDSButtons button, out bool focusCapturedByAction)
        {
            // The enum member's name, such as Button3, is the key into _buttonActions, so the enum
            // names and the dictionary keys have to stay in step.
            InvokeButtonAction(button.ToString(), out focusCapturedByAction);
        }
        //This will clear dictionary Cache and invoice level dictionary
        public void ClearDictionaryOnBillClear() 
        {
            _invoice.clearDictionary();
        }

        /// <summary>
        /// Enum of all buttons that this TaskPad can respond to
        /// </summary>
        public enum TaskPad1x10ForDSButtons { Button1,  Button2,  Button3,  Button4,  Button5,  Button6,  Button7,  Button8 }

        /// <summary>
        /// All eight keys are always added by LoadButtonMappings, so these lookups succeed once the
        /// constructor has run.
        /// </summary>
        public string Button1_Text
        {
            get { return _buttonCaptions["Button1"];}
        }
        public string Button2_Text
        {
            get { return _buttonCaptions["Button2"];}
        }
        public string Button3_Text
        {
            get { return _buttonCaptions["Button3"]; }
        }
        public string Button4_Text
        {
            get { return _buttonCaptions["Button4"]; }
        }
        public string Button5_Text
        {
            get { return _buttonCaptions["Button5"]; }
        }
        public string Button6_Text
        {
            get { return _buttonCaptions["Button6"]; }
        }
        public string Button7_Text
        {
            get { return _buttonCaptions["Button7"]; }
        }
        public string Button8_Text
        {
            get { return _buttonCaptions["Button8"]; }
        }

        /// <summary>
        /// States are computed when the mappings load, not on each read, so a permission change
        /// shows only after a reload such as the one on UserSwitched.
        /// </summary>
        public bool Button1_Enabled
        {
            get { return _buttonStates["Button1"]; }
        }
        public bool Button2_Enabled
        {
            get { return _buttonStates["Button2"]; }
        }

        public bool Button3_Enabled
        {
            get { return _buttonStates["Button3"]; }
        }
        public bool Button4_Enabled
        {
            get { return _buttonStates["Button4"]; }
        }
        public bool Button5_Enabled
        {
            get { return _buttonStates["Button5"]; }
        }
        public bool Button6_Enabled
        {
            get { return _buttonStates["Button6"]; }
        }
        public bool Button7_Enabled
        {
            get { return _buttonStates["Button7"]; }
        }
        public bool Button8_Enabled
        {
            get { return _buttonStates["Button8"]; }
        }
        
        /// <summary>
        /// Signifies whether the buttons are to be enabled.
        /// 
        /// Setting this to <code>false</code> will disable all the
        /// buttons that are in the UI.
        /// 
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

        #region Instance data
        private IInvoice _invoice;
        private IXLEDEX.POS.Task.Business.ITask _task;
        private NPOSTerminal.ICurrentTerminal _terminal;
        /// <summary>
        /// Starts at 0 and holds the last serial received through ItemSelectionChanged, or 0 when
        /// that data did not parse as an integer.
        /// </summary>
        private int _selectedItemSerial = 0;

        //Button Captions, Actions and States - Button Name Serial No 1 to 8 
        private Dictionary<string, string> _buttonCaptions;
        /// <summary>
        /// Holds method names, not delegates; renaming an Action_ method breaks its button unless
        /// GetMappedButtonAction is changed with it.
        /// </summary>
        private Dictionary<string, string> _buttonActions;
        private Dictionary<string, bool> _buttonStates;
        private Dictionary<string, bool> _actionRetainsFocus;
        private bool _functionButtonsEnabled = true;
        #endregion

        #region Actions Definition

        /// <summary>
        /// Action methods take no parameters and return bool, as the reflective invoke requires;
        /// the result is passed back to the view as focusCapturedByAction.
        /// </summary>
        private bool Action_ShowSalesPersonList()
        {
            //Implement actions definition for SalesPersonList Action
            if (!RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ContainsView("SalesPersonList"))
            {
                // The view is built once, with applyAt "I" and the serial selected at that moment;
                // later clicks only show the existing view, whose itemSerial stays the one it was
                // created with.
                ParameterOverride applyAt = new ParameterOverride("applyAt", "I");
                ParameterOverride itemSerial = new ParameterOverride("itemSerial", _selectedItemSerial);
                ViewPart thisView = Unity.Instance.Resolve<SalesPersonListDevX>(applyAt, itemSerial);
                RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).AddView(thisView, "SalesPersonList");
            }
            RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ShowView("SalesPersonList");
            return true;
        }


        private bool Action_ShowItemComment()
        {
            // With no bill lines there is nothing to comment on, so a message is shown and false
            // is returned.
            if (_invoice.POSBillItems.Rows.Count == 0)
            {
                WindowsHelper.ShowMessage(string.Format(VeldeBex.AppContext.ResourceManager.GetString("Invoice_ItemNotAdded")), System.Windows.Forms.MessageBoxIcon.Exclamation);
                return false;
            }
            else
            {
                // An open remarks view (the bill's or another item's) gives way to the selected item's.
                RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).RemoveView("RemarksUI");
                // Since RemoveView has just run, this check finds no RemarksUI and a new view is
                // resolved with the current _selectedItemSerial.
                if (!RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ContainsView("RemarksUI"))
                {
                    //Implement actions definition for ShowItemComment Action
                    ParameterOverride applyAt = new ParameterOverride("applyAt", "I");
                    ParameterOverride itemSerial = new ParameterOverride("itemSerial", _selectedItemSerial);
                    ViewPart thisView = Unity.Instance.Resolve<RemarksUI>(applyAt, itemSerial);
                    RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).AddView(thisView, "RemarksUI");
                }
                // The view is shown on every click, whether newly added or already in the region.
                RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ShowView("RemarksUI");
                return true;
            }
        }

        private bool Action_ShowSlipComment()
        {
            // Bill-level remarks use applyAt "B" and item serial 0. The view is added and shown
            // only when no RemarksUI is in the region; an existing one, item or bill, is left as
            // is and true is still returned.
            if (!RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ContainsView("RemarksUI"))
            {
                //Implement actions definition for RemarksUI Action
                ParameterOverride applyAt = new ParameterOverride("applyAt", "B");
                ParameterOverride itemSerial = new ParameterOverride("itemSerial", 0);
                ViewPart thisView = Unity.Instance.Resolve<RemarksUI>(applyAt, itemSerial);
                RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).AddView(thisView, "RemarksUI");

                RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ShowView("RemarksUI");
            }
            return true;
        }

        private bool Action_ShowSlipSearchForReprintSlip()
        {
            // The presenter gets "REPRINT" as its argument and its UI is hosted in a fixed-size
            // modal form without minimize or maximize boxes.
            DeliverySlipSearchPresenter p = new DeliverySlipSearchPresenter("REPRINT");

            //Implement actions definition for Reprint Slip Action
            Form f = WindowsHelper.LoadControlInForm(p.UI, "Search Delivery Slip", true);
            f.MaximizeBox = false;
            f.MinimizeBox = false;
            f.FormBorderStyle = FormBorderStyle.FixedSingle;
            var r = f.ShowDialog();
            // ShowDialog blocks until the dialog closes; the control is then unloaded from the
            // form before the form is disposed.
            WindowsHelper.UnloadControlFromForm(f, p.UI);
            f.Dispose();
            return true;
        }

        /// <summary>
        /// New() on the invoice's root business object starts a fresh bill, then BillCleared is
        /// raised; false tells the view no action took focus.
        /// </summary>
        private bool Action_ClearInvoice()
        {
            ((IRootBusinessObject)_invoice).New();
            OnBillCleared(this, new GlobalEventArgs(EventArgs.Empty));
            return false;
        }

        private bool Action_HoldDeliverySlip()
        {
            // The id from HoldDeliverySlip is kept for the confirmation message, which appears
            // only after the invoice has been reset and BillCleared raised.
            int id = _invoice.HoldDeliverySlip();
            ((IRootBusinessObject)_invoice).New();
            OnBillCleared(this, new GlobalEventArgs(EventArgs.Empty));

            WindowsHelper.ShowMessage(string.Format("Delivery Slip id: '{0}' is successfully put on hold.", id),
                MessageBoxIcon.Information);

            return false;
        }

        private bool Action_RecallLastHeldDeliverySlip()
        {
            // Loads the last held slip into the invoice before raising LastHeldBillRecalled, so
            // listeners see the recalled bill.
            _invoice.LoadLastHeldDeliverySlip();
            OnLastHeldBillRecalled(this, new GlobalEventArgs(EventArgs.Empty));
            return false;
        }

        private bool Action_ShowCustomerSearchUI()
        {
            string message = string.Empty;

            // CanAssignCustomer can veto with a message; then no view is created and false is
            // returned.
            if (!_invoice.CanAssignCustomer(out message))
            {
                WindowsHelper.ShowMessage(message, MessageBoxIcon.Stop);
                return false;
            }

            // As with slip remarks, the customer search view is added and shown only when it is
            // absent from the region.
            if (!RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ContainsView("CustomerSearch"))
            {
                //Implement actions definition for CustomerSearch Action
                ViewPart thisView = Unity.Instance.Resolve<IXLEDEX.POS.Invoice.UI.CustomerSearchUI>();
                RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).AddView(thisView, "CustomerSearch");

                RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ShowView("CustomerSearch");
            }
            return true;
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Notifications without data are ignored; otherwise the raw value and the parsed serial
        /// are logged. TryParse writes 0 when the text is not an integer, so "7" gives 7 and "abc"
        /// gives 0.
        /// </summary>
        private void HandleItemSelectionChanged(object sender, GlobalEventArgs e)
        {
            if (e.EventData == null) //No parameters supplied
                return;
            Logger.LogToFile("EventData : " + e.EventData.ToString());
            Int32.TryParse(e.EventData.ToString(), out _selectedItemSerial);
            Logger.LogToFile("SelectedItemSerial : " + _selectedItemSerial);
        }

        /// <summary>
        /// Invokes an action.
        /// </summary>
        /// <param name="buttonName"></param>
        private void InvokeButtonAction(string buttonName, out bool focusCapturedByAction)
        {
            focusCapturedByAction = false;
            // The lookup throws KeyNotFoundException for any name outside Button1 to Button8.
            string methodName = _buttonActions[buttonName];

            // Searching non-public instance methods of the runtime type finds the private Action_
            // methods; the cast below needs the method to return bool.
            MethodInfo mi = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.NonPublic);

            //Method invocation to get the focusCapturedByAction
            focusCapturedByAction = (bool)(mi.Invoke(this, null));
        }

        /// <summary>
        /// Simple mapping of which method that needs to be called depending
        /// on the button that has been clicked.
        /// </summary>
        /// <param name="buttonName"></param>
        private string GetMappedButtonAction(string buttonName)
        {
            switch (buttonName)
            {
                case "Button1" : return "Action_ShowSalesPersonList";
                case "Button2" : return "Action_ShowItemComment";
                case "Button3" : return "Action_ShowSlipComment";
                case "Button4" : return "Action_ShowSlipSearchForReprintSlip";
                case "Button5" : return "Action_ClearInvoice";
                case "Button6" : return "Action_HoldDeliverySlip";
                case "Button7" : return "Action_RecallLastHeldDeliverySlip";
                case "Button8" : return "Action_ShowCustomerSearchUI";
                default : 
                    return "UNKNOWN";
            }
        }

        private bool GetMappedButtonActionState(string actionName)
        {
            // Permission-bound actions ask IsExecuteAllowed with a named right: Reprint for
            // reprint, DeliverySlipHold for both hold and recall, AssignCustomer for customer
            // search; the rest, and unknown names, are enabled.
            switch (actionName)
            {
                case "Action_ShowSalesPersonList" : return true;
                case "Action_ShowItemComment" : return true;
                case "Action_ShowSlipComment" : return true;
                case "Action_ShowSlipSearchForReprintSlip" : return _invoice.IsExecuteAllowed("Reprint");
                case "Action_ClearInvoice" : return true;
                case "Action_HoldDeliverySlip" : return _invoice.IsExecuteAllowed("DeliverySlipHold");
                case "Action_RecallLastHeldDeliverySlip" : return _invoice.IsExecuteAllowed("DeliverySlipHold");
                case "Action_ShowCustomerSearchUI" : return _invoice.IsExecuteAllowed("AssignCustomer");
                default : return true;
            }
        }

        private string GetMappedButtonCaption(string buttonName)
        {
            // Each caption carries the Ctrl shortcut number matching its button's position.
            switch (buttonName)
            {
                case "Button1" : return "Ctrl 1   Assign Sales Person";
                case "Button2" : return "Ctrl 2   Item Comment";
                case "Button3" : return "Ctrl 3   Slip Remarks";
                case "Button4" : return "Ctrl 4   Slip Reprint";
                case "Button5" : return "Ctrl 5   Slip Clear";
                case "Button6" : return "Ctrl 6   Hold";
                case "Button7" : return "Ctrl 7   Recall Last Held Delivery Slip";
                case "Button8" : return "Ctrl 8   Search Customer";
                default : 
                    return "Unassigned";
            }
        }

        /// <summary>
        /// The out parameters share the field names and shadow them here; callers pass the fields,
        /// so each call replaces all three dictionaries. Actions are filled before states because
        /// each state is looked up by action name.
        /// </summary>
        private void LoadButtonMappings(out Dictionary<string, string> _buttonCaptions,
            out Dictionary<string, string> _buttonActions, out Dictionary<string, bool> _buttonStates)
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

            _buttonActions.Add("Button1", GetMappedButtonAction("Button1"));
            _buttonActions.Add("Button2", GetMappedButtonAction("Button2"));
            _buttonActions.Add("Button3", GetMappedButtonAction("Button3"));
            _buttonActions.Add("Button4", GetMappedButtonAction("Button4"));
            _buttonActions.Add("Button5", GetMappedButtonAction("Button5"));
            _buttonActions.Add("Button6", GetMappedButtonAction("Button6"));
            _buttonActions.Add("Button7", GetMappedButtonAction("Button7"));
            _buttonActions.Add("Button8", GetMappedButtonAction("Button8"));


            _buttonStates.Add("Button1", GetMappedButtonActionState(_buttonActions["Button1"]));
            _buttonStates.Add("Button2", GetMappedButtonActionState(_buttonActions["Button2"]));
            _buttonStates.Add("Button3", GetMappedButtonActionState(_buttonActions["Button3"]));
            _buttonStates.Add("Button4", GetMappedButtonActionState(_buttonActions["Button4"]));
            _buttonStates.Add("Button5", GetMappedButtonActionState(_buttonActions["Button5"]));
            _buttonStates.Add("Button6", GetMappedButtonActionState(_buttonActions["Button6"]));
            _buttonStates.Add("Button7", GetMappedButtonActionState(_buttonActions["Button7"]));
            _buttonStates.Add("Button8", GetMappedButtonActionState(_buttonActions["Button8"]));
        }

        #endregion
        
        #region domain model callbacks
        /// <summary>
        /// Rebuilds captions, actions and states so the enabled states follow the new user's
        /// permissions, then OnDataBindingChanged lets the view re-read its bound properties.
        /// </summary>
        private void _invoice_UserSwitched(object sender, UserSwitchedEventArgs e)
        {
            // User has been switched, reload the state :- 
            LoadButtonMappings(out _buttonCaptions, out _buttonActions, out _buttonStates);
            OnDataBindingChanged();
        }
        #endregion

        protected override void BindToDomainModels()
        {
            // The matching removal in UnbindFromDomainModels works because a new delegate for the
            // same method and target compares equal to this one.
            _invoice.UserSwitched += new UserSwitchedEventHandler(_invoice_UserSwitched);
        }

        protected override void UnbindFromDomainModels()
        {
            _invoice.UserSwitched -= new UserSwitchedEventHandler(_invoice_UserSwitched);
        }
    }
}
