/*
 * Drives a ten-button task pad for the invoice screen. Each button has a caption, an action method
 * name and an enabled state, held in three dictionaries keyed "Button1" to "Button10".
 * LoadButtonMappings fills them at construction and again whenever the invoice raises
 * UserSwitched, after which OnDataBindingChanged lets bound views refresh. A click passes the
 * button's enum name to InvokeButtonAction, which finds the mapped private method by reflection
 * and calls it; most actions add a named view to the TaskPad region if it is absent and show it.
 * The selected item serial arrives through the ItemSelectionChanged broker event and is handed to
 * item-level views.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

using Common.ItemScan.UI.WinForm;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.EventBroker;
using VeldeBex.Security.Business;
using VeldeBex.Types;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using IXLEDEX.Common;
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Task.Business;
using IXLEDEX.POS.Terminal.Business;
using IXLEDEX.SharedUI.WinForm;
using NPOS.Types;
using Microsoft.Practices.Unity;
using System.Collections.Generic;
using System.Reflection;
using System.Data;

namespace IXLEDEX.POS.Invoice.UI.WinForm.Presentation
{
	public class TaskPad1x10Presentation : PresentationModelBase
	{
		private IInvoice _invoice;
		private ITask _task;
		private ICurrentTerminal _terminal;
		/// <summary>
		/// Set only by HandleItemSelectionChanged and zero until the first such event. Passed as
		/// "itemSerial" to views opened with applyAt "I".
		/// </summary>
		private int _selectedItemSerial;
		/// <summary>
		/// Dictionaries keyed by button name and replaced wholesale by each LoadButtonMappings
		/// call. The property getters read the current instance every time.
		/// </summary>
		private Dictionary<string, string> _buttonCaptions;
		private Dictionary<string, string> _buttonActions;
		/// <summary>
		/// Enabled states are computed only when mappings load, so policy or permission changes
		/// appear only after the next user switch.
		/// </summary>
		private Dictionary<string, bool> _buttonStates;
		private Dictionary<string, bool> _actionRetainsFocus;

		/// <summary>
		/// _invoice is resolved before LoadButtonMappings runs, because computing button states
		/// calls _invoice.IsExecuteAllowed.
		/// </summary>
		public TaskPad1x10Presentation()
		{
			_invoice = Unity.Instance.Resolve<IInvoice>();
			_task = Unity.Instance.Resolve<ITask>();
			_terminal = Unity.Instance.Resolve<ICurrentTerminal>();

			this.DisplayName = "Tasks1x10";

			// Register Event Handlers
			ApplicationEventBroker.Instance.RegisterSubscriber(
				"ItemSelectionChanged",
				HandleItemSelectionChanged);

			BindToDomainModels();

			LoadButtonMappings(out _buttonCaptions, out _buttonActions, out _buttonStates);
		}

		/// <summary>
		/// Undoes the constructor's broker registration and invoice binding.
		/// </summary>
		protected override void OnDispose()
		{
			//Unregister Event Handlers
			ApplicationEventBroker.Instance.UnregisterSubscriber(
				"ItemSelectionChanged",
				HandleItemSelectionChanged);

			UnbindFromDomainModels();
			base.OnDispose();
		}

		#region Methods related to Task Pad Buttons

		/// <summary>
		/// Member names must match the dictionary keys exactly, since Button_Click looks them up
		/// through ToString().
		/// </summary>
		public enum TaskPad1x10Buttons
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
		}

		/// <summary>
		/// focusCapturedByAction receives the bool returned by the mapped action. View-opening
		/// actions return true. Hold, clear and the item-comment action without rows return false.
		/// </summary>
		public void Button_Click(TaskPad1x10Buttons button, out bool focusCapturedByAction)
		{
			InvokeButtonAction(button.ToString(), out focusCapturedByAction);
		}

		/// <summary>
		/// Each getter throws KeyNotFoundException if LoadButtonMappings did not add the key; it
		/// adds all ten.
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
		
		/// <summary>
		/// Values come from GetMappedButtonActionState for the action mapped to each button.
		/// </summary>
		public bool Button1_Enabled 
		{ 
			get { return _buttonStates["Button1"];}
		}
		public bool Button2_Enabled 
		{ 
			get { return _buttonStates["Button2"];}
		}
		public bool Button3_Enabled 
		{ 
			get { return _buttonStates["Button3"];}
		}
		public bool Button4_Enabled 
		{ 
			get { return _buttonStates["Button4"];}
		}
		public bool Button5_Enabled
		{ 
			get { return _buttonStates["Button5"];}
		}
		public bool Button6_Enabled
		{ 
			get { return _buttonStates["Button6"];}
		}
		public bool Button7_Enabled
		{ 
			get { return _buttonStates["Button7"];}
		}
		public bool Button8_Enabled
		{ 
			get { return _buttonStates["Button8"];}
		}
		public bool Button9_Enabled 
		{ 
			get { return _buttonStates["Button9"];}
		}
		public bool Button10_Enabled 
		{ 
			get { return _buttonStates["Button10"];}
		}

		#endregion Methods related to Task Pad Buttons

		/// <summary>
		/// Only UserSwitched is observed, so invoice data changes do not refresh button states.
		/// </summary>
		protected override void BindToDomainModels()
		{
			_invoice.UserSwitched += new UserSwitchedEventHandler(_invoice_UserSwitched);
		}

		protected override void UnbindFromDomainModels()
		{
			_invoice.UserSwitched -= new UserSwitchedEventHandler(_invoice_UserSwitched);
		}

		#region Actions related to Task Pad Buttons

		/// <summary>
		/// The item serial is captured only when the view is first created. An existing
		/// "SalesPersonList" view is shown again as is, keeping the serial from its creation.
		/// </summary>
		private bool Action_ShowSalesPersonList()
		{
			if (!RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ContainsView("SalesPersonList"))
			{
				ParameterOverride po1 = new ParameterOverride("applyAt", "I");
				ParameterOverride po2 = new ParameterOverride("itemSerial", _selectedItemSerial);
				ViewPart vp = Unity.Instance.Resolve<SalesPersonListDevX>(po1, po2);
				RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).AddView(vp, "SalesPersonList");
			}

			RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ShowView("SalesPersonList");

			return true;
		}

		/// <summary>
		/// Opens DiscountList when the invoice has no discount yet and DiscountUI when it has one,
		/// both bill-level (applyAt "B", itemSerial 0). Unlike the sales person action, ShowView
		/// runs only when the view was newly added.
		/// </summary>
		private bool Action_ShowInvoiceDiscount()
		{
			ParameterOverride po1 = new ParameterOverride("applyAt", "B");
			ParameterOverride po2 = new ParameterOverride("itemSerial", 0);

			if (!_invoice.InvoiceDiscount.HasValue)
			{
				if (!RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ContainsView("DiscountList"))
				{
					ViewPart vp = Unity.Instance.Resolve<DiscountList>(po1, po2);
					RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).AddView(vp, "DiscountList");
					RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ShowView("DiscountList");
				}
			}
			else
			{
				if (!RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ContainsView("DiscountUI"))
				{
					ViewPart vp = Unity.Instance.Resolve<DiscountUI>(po1, po2);
					RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).AddView(vp, "DiscountUI");
					RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ShowView("DiscountUI");
				}
			}

			return true;
		}

		/// <summary>
		/// Bill-level remarks use the "RemarksUI" name, which the item-comment action also uses.
		/// Whichever opened first occupies that name here.
		/// </summary>
		private bool Action_ShowInvoiceComment()
		{
			if (!RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ContainsView("RemarksUI"))
			{
				ParameterOverride po1 = new ParameterOverride("applyAt", "B");
				ParameterOverride po2 = new ParameterOverride("itemSerial", 0);
				ViewPart vp = Unity.Instance.Resolve<RemarksUI>(po1, po2);
				RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).AddView(vp, "RemarksUI");
				RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ShowView("RemarksUI");
			}

			return true;
		}

		/// <summary>
		/// Requires at least one bill row. Any existing "RemarksUI" view, bill-level or item-level,
		/// is removed so that a fresh view receives the current _selectedItemSerial.
		/// </summary>
		private bool Action_ShowItemComment()
		{
			if (_invoice.POSBillItems.Rows.Count == 0)
			{
				WindowsHelper.ShowMessage(
						string.Format(AppContext.ResourceManager.GetString("Invoice_ItemNotAdded")),
						MessageBoxIcon.Warning);
				return false;
			}
			else
			{
				if (RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ContainsView("RemarksUI"))
				{
					RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).RemoveView("RemarksUI");
				}

				ParameterOverride po1 = new ParameterOverride("applyAt", "I");
				ParameterOverride po2 = new ParameterOverride("itemSerial", _selectedItemSerial);
				ViewPart vp = Unity.Instance.Resolve<RemarksUI>(po1, po2);
				RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).AddView(vp, "RemarksUI");
				RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ShowView("RemarksUI");
			}

			return true;
		}

		/// <summary>
		/// Hold returns a counter that is shown in the confirmation message. Every task pad view
		/// except the one registered as "TaskPad" is then removed before a new invoice starts. The
		/// action returns false on both paths.
		/// </summary>
		private bool Action_HoldBill()
		{
			if (_invoice.POSBillItems.Rows.Count == 0)
			{
				WindowsHelper.ShowMessage(
						string.Format(AppContext.ResourceManager.GetString("Invoice_ItemNotAdded")),
						MessageBoxIcon.Warning);
				return false;
			}
			else
			{
				int counter = _invoice.Hold();
				
				WindowsHelper.ShowMessage(
					string.Format(AppContext.ResourceManager.GetString("Invoice_POSHoldBillAdded"), counter), MessageBoxIcon.Information);

				Region taskPadRegion = RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad);

				foreach (ViewPart taskPadTask in taskPadRegion.GetAllViews())
					if (taskPadTask.RegisteredName != "TaskPad")
						taskPadRegion.RemoveView(taskPadTask.RegisteredName);

				_invoice.New();

			}
			return false;
		}

		/// <summary>
		/// Resolves HeldBillList without parameter overrides and shows it only when newly added.
		/// </summary>
		private bool Action_ShowRecallBill()
		{
			if (!RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ContainsView("HeldBillList"))
			{
				ViewPart vp = Unity.Instance.Resolve<HeldBillList>();
				RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).AddView(vp, "HeldBillList");
				RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ShowView("HeldBillList");
			}

			return true;
		}

		/// <summary>
		/// Same add-once-then-show pattern for customer search, registered under "CustomerSearch".
		/// </summary>
		private bool Action_ShowCustomerSearchUI()
		{
			if (!RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ContainsView("CustomerSearch"))
			{
				ViewPart vp = Unity.Instance.Resolve<CustomerSearchUI>();
				RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).AddView(vp, "CustomerSearch");
				RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ShowView("CustomerSearch");
			}

			return true;
		}

		/// <summary>
		/// Shares the "BillSearch" name with the reprint action. If either search view is already
		/// present, this call neither replaces nor shows it, so its "billOperation" stays as first
		/// created.
		/// </summary>
		private bool Action_ShowBillSearchForReturnBillItems()
		{
			if (!RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ContainsView("BillSearch"))
			{
				ParameterOverride po = new ParameterOverride("billOperation", "Return");
				ViewPart vp = Unity.Instance.Resolve<BillSearch>("billOperation", po);
				RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).AddView(vp, "BillSearch");
				RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ShowView("BillSearch");
			}

			return true;
		}

		/// <summary>
		/// Mirror of the return search with billOperation "Reprint".
		/// </summary>
		private bool Action_ShowBillSearchForReprintBill()
		{
			if (!RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ContainsView("BillSearch"))
			{
				ParameterOverride po = new ParameterOverride("billOperation", "Reprint");
				ViewPart vp = Unity.Instance.Resolve<BillSearch>("billOperation", po);
				RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).AddView(vp, "BillSearch");
				RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ShowView("BillSearch");
			}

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
		/// Starts a new invoice but, unlike Action_HoldBill, leaves the task pad views in place.
		/// </summary>
		private bool Action_ClearInvoice()
		{
			_invoice.New();

			return false;
		}

		/// <summary>
		/// Parses the string form of EventData; for example an EventData of 3 sets the serial to 3.
		/// Non-numeric data makes int.Parse throw.
		/// </summary>
		private void HandleItemSelectionChanged(object sender, GlobalEventArgs e)
		{
			_selectedItemSerial = int.Parse(e.EventData.ToString());
		}

		#endregion Actions related to Task Pad Buttons

		#region Methods related to Mapping of Buttons with Actions

		/// <summary>
		/// The action must be a private, parameterless instance method returning bool. If the
		/// mapped name matches no such method, GetMethod returns null and the Invoke call throws.
		/// Example: "Button7" maps to "Action_HoldBill", which yields false.
		/// </summary>
		private void InvokeButtonAction(string buttonName, out bool focusCapturedByAction)
		{
			string actionName = _buttonActions[buttonName];

			MethodInfo methodInfo = this.GetType().GetMethod(
				actionName,
				BindingFlags.NonPublic | BindingFlags.Instance);

			focusCapturedByAction = (bool)methodInfo.Invoke(this, null);
		}

		/// <summary>
		/// Names returned here must match action method names exactly. Names outside the ten
		/// buttons map to "UNKNOWN".
		/// </summary>
		private string GetMappedButtonAction(string buttonName)
		{
			switch (buttonName)
			{
				case "Button1":  return "Action_ShowCustomerSearchUI";
				case "Button2":  return "Action_ShowBillSearchForReturnBillItems";
				case "Button3":  return "Action_ShowSalesPersonList";
				case "Button4":  return "Action_ShowItemComment";
				case "Button5":  return "Action_ShowInvoiceDiscount";
				case "Button6":  return "Action_ShowInvoiceComment";
				case "Button7":  return "Action_HoldBill";
				case "Button8":  return "Action_ShowRecallBill";
				case "Button9":  return "Action_ShowBillSearchForReprintBill";
				case "Button10": return "Action_ClearInvoice";
				default: return "UNKNOWN";
			}
		}

		/// <summary>
		/// Policy settings go through Convert.ToBoolean, and permissions through
		/// _invoice.IsExecuteAllowed. Hold and recall share the "POSBillHold" permission. Unlisted
		/// action names default to enabled.
		/// </summary>
		private bool GetMappedButtonActionState(string actionName)
		{
			switch (actionName)
			{
				case "Action_ShowSalesPersonList":      return Convert.ToBoolean(PolicySettingReader.Read("AllowSalesPersonTagging"));
				case "Action_ShowInvoiceDiscount":		return Convert.ToBoolean(PolicySettingReader.Read("AllowBillLevelDiscounting"));
				case "Action_ShowInvoiceComment":       return true;
				case "Action_ShowItemComment":          return true;
				case "Action_HoldBill":		            return _invoice.IsExecuteAllowed("POSBillHold");
				case "Action_ShowRecallBill":           return _invoice.IsExecuteAllowed("POSBillHold");
				case "Action_ShowCustomerSearchUI":		return _invoice.IsExecuteAllowed("POSAssignCustomer");
				case "Action_ShowBillSearchForReturnBillItems": return _invoice.IsExecuteAllowed("AllowReturn");
				case "Action_ShowBillSearchForReprintBill": return _invoice.IsExecuteAllowed("POSBillReprint");
				case "Action_ClearInvoice":             return true;
				default: return true;
			}
		}

		/// <summary>
		/// Captions are literal text rather than ResourceManager strings. Button10's caption reads
		/// "Ctrl 0".
		/// </summary>
		private string GetMappedButtonCaption(string buttonName)
		{
			switch (buttonName)
			{
				case "Button1":  return "Ctrl 1   Search Customer";
				case "Button2":  return "Ctrl 2   Return against bill";
				case "Button3":  return "Ctrl 3   Assign Sales Person";
				case "Button4":  return "Ctrl 4   Item Comment";
				case "Button5":  return "Ctrl 5   Bill Discount";
				case "Button6":  return "Ctrl 6   Bill Remarks";
				case "Button7":  return "Ctrl 7   Bill Hold";
				case "Button8":  return "Ctrl 8   Recall held bill";
				case "Button9":  return "Ctrl 9   Bill Reprint";
				case "Button10": return "Ctrl 0   Bill Clear";
				default: 
					return "Unassigned";
			}
		}

		/// <summary>
		/// The parameter names shadow the fields. Callers pass the fields as out arguments, so the
		/// fields end up pointing to the new dictionaries. Actions must be filled before states
		/// because each state lookup reads _buttonActions.
		/// </summary>
		private void LoadButtonMappings(
			out Dictionary<string, string> _buttonCaptions, 
			out Dictionary<string, string> _buttonActions, 
			out Dictionary<string, bool> _buttonStates)
		{
			_buttonCaptions = new Dictionary<string, string>();
			_buttonStates = new Dictionary<string, bool>();
			_buttonActions = new Dictionary<string, string>();

			_buttonCaptions.Add("Button1", this.GetMappedButtonCaption("Button1"));
			_buttonCaptions.Add("Button2", this.GetMappedButtonCaption("Button2"));
			_buttonCaptions.Add("Button3", this.GetMappedButtonCaption("Button3"));
			_buttonCaptions.Add("Button4", this.GetMappedButtonCaption("Button4"));
			_buttonCaptions.Add("Button5", this.GetMappedButtonCaption("Button5"));
			_buttonCaptions.Add("Button6", this.GetMappedButtonCaption("Button6"));
			_buttonCaptions.Add("Button7", this.GetMappedButtonCaption("Button7"));
			_buttonCaptions.Add("Button8", this.GetMappedButtonCaption("Button8"));
			_buttonCaptions.Add("Button9", this.GetMappedButtonCaption("Button9"));
			_buttonCaptions.Add("Button10", this.GetMappedButtonCaption("Button10"));

			_buttonActions.Add("Button1", this.GetMappedButtonAction("Button1"));
			_buttonActions.Add("Button2", this.GetMappedButtonAction("Button2"));
			_buttonActions.Add("Button3", this.GetMappedButtonAction("Button3"));
			_buttonActions.Add("Button4", this.GetMappedButtonAction("Button4"));
			_buttonActions.Add("Button5", this.GetMappedButtonAction("Button5"));
			_buttonActions.Add("Button6", this.GetMappedButtonAction("Button6"));
			_buttonActions.Add("Button7", this.GetMappedButtonAction("Button7"));
			_buttonActions.Add("Button8", this.GetMappedButtonAction("Button8"));
			_buttonActions.Add("Button9", this.GetMappedButtonAction("Button9"));
			_buttonActions.Add("Button10", this.GetMappedButtonAction("Button10"));

			_buttonStates.Add("Button1", this.GetMappedButtonActionState(_buttonActions["Button1"]));
			_buttonStates.Add("Button2", this.GetMappedButtonActionState(_buttonActions["Button2"]));
			_buttonStates.Add("Button3", this.GetMappedButtonActionState(_buttonActions["Button3"]));
			_buttonStates.Add("Button4", this.GetMappedButtonActionState(_buttonActions["Button4"]));
			_buttonStates.Add("Button5", this.GetMappedButtonActionState(_buttonActions["Button5"]));
			_buttonStates.Add("Button6", this.GetMappedButtonActionState(_buttonActions["Button6"]));
			_buttonStates.Add("Button7", this.GetMappedButtonActionState(_buttonActions["Button7"]));
			_buttonStates.Add("Button8", this.GetMappedButtonActionState(_buttonActions["Button8"]));
			_buttonStates.Add("Button9", this.GetMappedButtonActionState(_buttonActions["Button9"]));
			_buttonStates.Add("Button10", this.GetMappedButtonActionState(_buttonActions["Button10"]));
		}

		#endregion Methods related to Mapping of Buttons with Actions

		/// <summary>
		/// Rebuilds captions, actions and states for the new user. OnDataBindingChanged then lets
		/// bound views refresh from the new dictionaries.
		/// </summary>
		private void _invoice_UserSwitched(object sender, UserSwitchedEventArgs e)
		{
			this.LoadButtonMappings(out _buttonCaptions, out _buttonActions, out _buttonStates);

			OnDataBindingChanged();
		}
	}
}
