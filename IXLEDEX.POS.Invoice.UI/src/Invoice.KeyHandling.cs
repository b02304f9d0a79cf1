/*
 * Handles keyboard and control-pad input for the point-of-sale bill screen, and runs the bill
 * actions that input triggers. Key presses reach ProcessParentKeyDownEvent, which closes any open
 * action popup. It then sends function keys through HandleFunctionKeyPress and Ctrl combinations
 * through HandleControlKeyPress, and passes arrow and plus keys to the presentation model when the
 * barcode box has focus. The seven control-pad buttons reach the same function-key path by turning
 * their Tag text into a key. Register_Regions places a mode-specific task pad in panelLeftMiddle,
 * and ViewPart_Showing shows it by the same name and starts a new bill on first display. Clearing,
 * holding and recalling bills ask for confirmation first when a wallet payment exists, and
 * clearing also releases loyalty points and coupons stored in application settings before a new
 * bill starts.
 */
using C1.Win.C1FlexGrid;
using DevExpress.XtraEditors;
using VeldeBex;
using VeldeBex.EventBroker;
using VeldeBex.Globalization;
using VeldeBex.Reporting;
using VeldeBex.Security.Business;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms.Controls;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using Microsoft.Practices.Unity;
using IXLEDEX.Common;
using IXLEDEX.Customer;
using IXLEDEX.POS.Invoice;
using IXLEDEX.POS.Terminal;
using IXLEDEX.POSBillModification.UI;
using IXLEDEX.POSOrder.UI;
using IXLEDEX.Report.UI;
using IXLEDEX.SharedBusiness;
using IXLEDEX.Terminal.UI;
using NPOS.Types;
using NPOS.Types.Customer;
using NPOS.Types.POSOrder;
using NPOS.Types.Terminal;
using IXLEDEX.Wallet.UI;
using System;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using AppContext = VeldeBex.AppContext;

using RegionNames = NPOS.Types.RegionNames;
namespace IXLEDEX.POS.Invoice.UI
{
    public partial class Invoice : VeldeBex.Windows.Forms.Composite.ViewPart
    {

        /// <summary>
        /// Switches the barcode box into search mode: _itemSearchMode is set, a message box tells
        /// the user, the box turns light yellow and its label reads Search. Both the box text and
        /// the model's BarCode are emptied so a half-typed code from scan mode does not carry over.
        /// </summary>
        public void StartSearchMode()
        {
            _itemSearchMode = true;
            WindowsHelper.ShowMessage("Item SEARCH mode is activated.\n\n Scanned item will not be added. \n Please press '*' again to go to SCAN mode. ", MessageBoxIcon.Asterisk);
            txtBarcode.BackColor = Color.LightYellow;
            txtBarcode.Text = "";
            lblScan.Text = "Search";
            _pmodel.BarCode = "";
        }

        /// <summary>
        /// Returns the barcode box to scan mode, undoing each visual change made by StartSearchMode
        /// and emptying both the model barcode and the box. Clearing, holding and the F8 step call
        /// this so the next bill or payment starts in scan mode.
        /// </summary>
        public void StopSearchMode()
        {
            _itemSearchMode = false;
            txtBarcode.BackColor = Color.White;
            lblScan.Text = "Scan";
            _pmodel.BarCode = "";
            txtBarcode.Text = "";
        }

        #region Focus releted code

        /// <summary>
        /// Unsaved-state reporting is left entirely to the presentation model.
        /// </summary>
        public override bool IsDirty => _pmodel.IsDirty;

        /// <summary>
        /// Runs each time the view is shown. On first display it records the parent form, shows the
        /// task pad view that matches the POS mode under the name Register_Regions added it with,
        /// and starts a new bill; _viewPartDisplayed keeps that from repeating. Later displays only
        /// resize the task pad, and only when the region holds more than one view. Every display
        /// then focuses the barcode box and refreshes the session. Exceptions go to the
        /// WinFormUIPolicy exception policy and are rethrown only when the policy says so.
        /// </summary>
        protected override void ViewPart_Showing()
        {
            try
            {
                if (!_viewPartDisplayed)
                {
                    parentForm = base.FindForm();
                    // A POS mode other than these three shows no task pad view here, but a new
                    // bill is still started below.
                    if (_pmodel.POSMode == POSMode.Normal)
                        RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ShowView("TaskPad");
                    else if (_pmodel.POSMode == POSMode.DeliverySlip)
                        RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ShowView("TaskPadForDS");
                    else if (_pmodel.POSMode == POSMode.ClickCollect)
                        RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ShowView("TaskPadForCC");


                    _pmodel.New();
                    _viewPartDisplayed = true;
                }
                else
                {
                    // The width comes from the active view's PreferredWidth; a value of zero or
                    // less falls back to 325, so a view with no preference is still given a width.
                    if (RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ViewCount > 1)
                    {
                        var taskPad = _taskPadRegion.GetActiveView();
                        if (taskPad != null)
                        {
                            if (taskPad.PreferredWidth > 0)
                                _pmodel.SetTaskPadWidth(taskPad.PreferredWidth);
                            else
                                _pmodel.SetTaskPadWidth(325);
                        }
                    }
                }

                txtBarcode.Focus();
                _pmodel.RefreshSession();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        /// <summary>
        /// Clears the model's global CN and unbinds the form from the presentation model as the
        /// view closes, so later model changes no longer reach the controls.
        /// </summary>
        protected override void ViewPart_Closing()
        {
            _pmodel.ClearGlobalCN();
            UnbindFromPresentationModel();
        }


        #endregion

        #region Register Region & Action Code

        /// <summary>
        /// Method to register different region and action used for this viewpart
        /// specific to other business units
        /// </summary>
        protected override void Register_Regions()
        {
            // GetRegion below looks the task pad region up by this name, so panelLeftMiddle is
            // registered as its host before any view is added.
            RegionManager.Instance.RegisterRegion(RegionNames.POSRegions.TaskPad, panelLeftMiddle);

            // One task pad type is resolved from the Unity container per POS mode, with this form
            // passed in through a constructor parameter override. The view names TaskPad,
            // TaskPadForDS and TaskPadForCC must match the ones ViewPart_Showing shows. The
            // delivery-slip pad receives the form under the parameter name DeliverySlip, and the
            // other two receive it under invoiceUI.
            if (_pmodel.POSMode == POSMode.Normal)
            {
                _userTaskPad =
                 Microsoft.Practices.Unity.UnityContainerExtensions.Resolve<TaskPad1x10>(VeldeBex.Unity.Instance, new ParameterOverride("invoiceUI", this));
                RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).AddView(_userTaskPad, "TaskPad");

            }
            else if (_pmodel.POSMode == POSMode.DeliverySlip)
            {
                _userTaskPad =
                   Microsoft.Practices.Unity.UnityContainerExtensions.Resolve<TaskPad1x10ForDS>(VeldeBex.Unity.Instance, new ParameterOverride("DeliverySlip", this));
                RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).AddView(_userTaskPad, "TaskPadForDS");

            }
            else if (_pmodel.POSMode == POSMode.ClickCollect)
            {
                _userTaskPad =
               Microsoft.Practices.Unity.UnityContainerExtensions.Resolve<TaskPad1x10ForCC>(VeldeBex.Unity.Instance, new ParameterOverride("invoiceUI", this));
                RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).AddView(_userTaskPad, "TaskPadForCC");

            }

            // The region is kept in _taskPadRegion for the width lookup in ViewPart_Showing, and
            // so that Unregister_Regions can detach the same ViewRemoved handler.
            _taskPadRegion = RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad);
            _taskPadRegion.ViewRemoved += _taskPadRegion_ViewRemoved;
        }

        /// <summary>
        /// Reverses Register_Regions: the handler is detached before the region is unregistered.
        /// </summary>
        protected override void Unregister_Regions()
        {
            _taskPadRegion.ViewRemoved -= _taskPadRegion_ViewRemoved;
            RegionManager.Instance.UnregisterRegion(RegionNames.POSRegions.TaskPad);
        }

        /// <summary>
        /// Method to register different action used for this viewpart
        /// specific to other business units
        /// </summary>
        protected override void Register_Actions()
        {
        }

        #endregion

        #region Event Handling Code

        /// <summary>
        /// Entry point for key presses forwarded from the parent form. Alt+F4 ends the application
        /// and nothing else is processed. For any other key the popup is closed first, and then
        /// each check below runs independently, so one key can trigger more than one action; for
        /// example, Ctrl+F4 reaches both the function-key and the control-key handlers.
        /// </summary>
        public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F4 && e.Alt)
            {
                Application.Exit();
            }
            else
            {
                // Called for every key, not only Escape, so pressing any key dismisses a displayed
                // popup before the key itself is acted on.
                HandleEscapeKeyPress();
                if (e.KeyCode == Keys.F2 || e.KeyCode == Keys.F3 || e.KeyCode == Keys.F4 ||
               e.KeyCode == Keys.F5 || e.KeyCode == Keys.F6 || e.KeyCode == Keys.F7 ||
               e.KeyCode == Keys.F8 || e.KeyCode == Keys.F9 || e.KeyCode == Keys.Escape)
                {
                    // Escape and F9 reach the handler but have no case that acts there, so for
                    // those keys only the popup close above has an effect.
                    HandleFunctionKeyPress(e.KeyCode);
                }
                if (e.Control == true)
                {
                    HandleControlKeyPress(sender, e);
                }
                // The arrow and plus handling applies only while the barcode box has focus, so
                // these keys keep their normal behaviour in other controls.
                if (this.GetActiveControl() == txtBarcode)
                {
                    if (e.KeyCode == Keys.Up) _pmodel.MoveUp();
                    if (e.KeyCode == Keys.Down) _pmodel.MoveDown();
                    // Both the numeric-keypad plus and the main-keyboard plus open the quantity
                    // editor. The key press is suppressed and the box emptied so the plus sign
                    // never ends up in the barcode text.
                    if (e.KeyCode == Keys.Add || e.KeyCode == Keys.Oemplus)
                    {
                        _pmodel.ShowItemQuantityEdit();

                        e.SuppressKeyPress = true;
                        txtBarcode.Text = "";
                    }
                }
            }
        }

        /// <summary>
        /// Moves the grid to the bill line whose serial arrives in the global event data. The data
        /// is parsed with int.Parse, so non-numeric data throws a FormatException. FindRow searches
        /// column 1 from row 1 with wrapping and returns -1 when no row matches; in that case the
        /// current row stays as it was, though _selectedItemSerial is still updated.
        /// </summary>
        private void HandleItemSelectionChanged(object sender, GlobalEventArgs e)
        {
            _selectedItemSerial = (int.Parse(e.EventData.ToString()));
            int nNewRow = flexPOSBillItems.FindRow(_selectedItemSerial, 1, 1, true);
            if (nNewRow != -1)
                flexPOSBillItems.Row = nNewRow;
        }

        #endregion

        #region Event Handling Methods

        /// <summary>
        /// Rebinds the controls whenever the model reports that its data binding has changed.
        /// </summary>
        private void _pmodel_DataBindingChanged(object sender, DataBindingChangedEventArgs e)
        {
            SetDataBinding();
        }

        #endregion

        #region Function Handling Code

        /// <summary>
        /// Maps Ctrl+digit shortcuts, from the top row or the numeric pad, to bill actions. Nothing
        /// happens while the model has function buttons disabled, or in delivery-slip mode, which
        /// has no branch here. Ctrl+Right clicks btnSlide in both handled modes.
        /// </summary>
        public void HandleControlKeyPress(object sender, KeyEventArgs e)
        {

            if (e.Control)
            {
                if (_pmodel.FunctionButtonsEnabled == false) return;
                if (_pmodel.POSMode == POSMode.Normal)
                {
                    // In normal mode each digit maps to one action and Shift is not tested, so
                    // Ctrl+Shift+digit does the same as Ctrl+digit.
                    if ((e.KeyCode == Keys.D1) || (e.KeyCode == Keys.NumPad1)) ShowCustomerSearchUI();
                    else if ((e.KeyCode == Keys.D2) || (e.KeyCode == Keys.NumPad2)) ShowBillSearchForReturnBillItems();
                    else if ((e.KeyCode == Keys.D3) || (e.KeyCode == Keys.NumPad3)) ShowSalesPersonListForItem();
                    else if ((e.KeyCode == Keys.D4) || (e.KeyCode == Keys.NumPad4)) ShowItemComment();
                    else if ((e.KeyCode == Keys.D5) || (e.KeyCode == Keys.NumPad5)) ShowInvoiceDiscount();
                    else if ((e.KeyCode == Keys.D6) || (e.KeyCode == Keys.NumPad6)) ShowInvoiceComment();
                    else if ((e.KeyCode == Keys.D7) || (e.KeyCode == Keys.NumPad7)) HoldBill();
                    else if ((e.KeyCode == Keys.D8) || (e.KeyCode == Keys.NumPad8)) RecallLastHeldBill();
                    else if ((e.KeyCode == Keys.D9) || (e.KeyCode == Keys.NumPad9)) ShowBillSearchForReprintBill();
                    else if ((e.KeyCode == Keys.D0) || (e.KeyCode == Keys.NumPad0)) ClearInvoice();
                    else if (e.KeyCode == Keys.Right) btnSlide.PerformClick();

                }
                else if (_pmodel.POSMode == POSMode.ClickCollect)
                {

                    // In click-and-collect mode, digits 7 and 8 open the delivery-slip pick and
                    // remove screens, and hold and recall move to Ctrl+Shift+1 and Ctrl+Shift+2.
                    // The !e.Shift tests on the first two branches let those Shift combinations
                    // fall through to the later branches. The other digits ignore Shift, so
                    // Ctrl+Shift+3 still opens the salesperson list.
                    if ((!e.Shift) && ((e.KeyCode == Keys.D1) || (e.KeyCode == Keys.NumPad1))) ShowCustomerSearchUI();
                    else if ((!e.Shift) && ((e.KeyCode == Keys.D2) || (e.KeyCode == Keys.NumPad2))) ShowBillSearchForReturnBillItems();
                    else if ((e.KeyCode == Keys.D3) || (e.KeyCode == Keys.NumPad3)) ShowSalesPersonListForItem();
                    else if ((e.KeyCode == Keys.D4) || (e.KeyCode == Keys.NumPad4)) ShowItemComment();
                    else if ((e.KeyCode == Keys.D5) || (e.KeyCode == Keys.NumPad5)) ShowInvoiceDiscount();
                    else if ((e.KeyCode == Keys.D6) || (e.KeyCode == Keys.NumPad6)) ShowInvoiceComment();
                    else if ((e.KeyCode == Keys.D7) || (e.KeyCode == Keys.NumPad7)) ShowDeliverySlipSearchUIToPick();
                    else if ((e.KeyCode == Keys.D8) || (e.KeyCode == Keys.NumPad8)) ShowDeliverySlipRemoveUI();
                    else if ((e.KeyCode == Keys.D9) || (e.KeyCode == Keys.NumPad9)) ShowBillSearchForReprintBill();
                    else if ((e.KeyCode == Keys.D0) || (e.KeyCode == Keys.NumPad0)) ClearInvoice();
                    else if ((e.Shift) && ((e.KeyCode == Keys.D1) || (e.KeyCode == Keys.NumPad1))) HoldBill();
                    else if ((e.Shift) && ((e.KeyCode == Keys.D2) || (e.KeyCode == Keys.NumPad2))) RecallLastHeldBill();
                    else if (e.KeyCode == Keys.Right) btnSlide.PerformClick();
                }
            }
        }

        /// <summary>
        /// Closes the action popup only when it is showing, so calling this with no popup open does
        /// nothing.
        /// </summary>
        internal void HandleEscapeKeyPress()
        {
            if (ultraPopupControlContainer1.IsDisplayed == true)
                ultraPopupControlContainer1.Close();
        }

        #region F2 to F8 keys functionality
        /// <summary>
        /// Opens the action popup for F2 to F7 and runs the ShowDSSummaryOrMOPList step for F8; the
        /// other keys do nothing. The popup is anchored at the location of the control-pad button
        /// mapped to the key, or at (0,0) when no button is mapped, and it shows the sub-view
        /// GetMappedView returns for that key.
        /// </summary>
        internal void HandleFunctionKeyPress(Keys functionKey, bool invokedFromMouseClick = false)
        {
            VeldeBexC1Button mappedButton = GetMappedButton(functionKey);

            Point temp;
            if (mappedButton == null) temp = new Point(0, 0);
            else temp = mappedButton.Location;

            ViewPart subView = GetMappedView(functionKey);

            switch (functionKey)
            {
                case Keys.F1:
                    break;

                case Keys.F2:
                    ShowActionPopup(temp, subView);
                    break;
                case Keys.F3:
                    ShowActionPopup(temp, subView);
                    break;
                case Keys.F4:
                    ShowActionPopup(temp, subView);
                    break;
                case Keys.F5:
                    ShowActionPopup(temp, subView);
                    break;
                case Keys.F6:
                    ShowActionPopup(temp, subView);
                    break;
                case Keys.F7:
                    ShowActionPopup(temp, subView);
                    break;

                // F8 is the only key acted on directly here. When function buttons are enabled,
                // the model runs ShowDSSummaryOrMOPList against panelLeftMiddle and the bill grid.
                // The promotion panels then swap so that pnlAppldPromo is the visible one, and
                // search mode is turned off.
                case Keys.F8:
                    try
                    {
                        // This break leaves the switch from inside the try block, skipping the
                        // model call and the panel changes below.
                        if (_pmodel.FunctionButtonsEnabled == false) break;

                        _pmodel.ShowDSSummaryOrMOPList(panelLeftMiddle, flexPOSBillItems, out bool IsAppllcblePromotion);

                        pnlApplcblPromo.Visible = false;
                        pnlAppldPromo.Visible = true;
                        StopSearchMode();
                    }
                    catch (Exception ex)
                    {
                        bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                        if (rethrow)
                            throw;
                    }
                    break;

                case Keys.F9:
                    break;
                case Keys.F10:
                    break;
                case Keys.F11:
                    break;
                case Keys.F12:
                    break;
            }
        }

        /// <summary>
        /// Converts a key name taken from a control-pad button Tag into a Keys value. Only the
        /// exact strings F1 through F12 are accepted; anything else, including lower case or added
        /// spaces, throws, and the exception message includes the rejected text.
        /// </summary>
        internal Keys GetKeyFromString(String functionKey)
        {
            switch (functionKey)
            {
                case "F1": return Keys.F1;
                case "F2": return Keys.F2;
                case "F3": return Keys.F3;
                case "F4": return Keys.F4;
                case "F5": return Keys.F5;
                case "F6": return Keys.F6;
                case "F7": return Keys.F7;
                case "F8": return Keys.F8;
                case "F9": return Keys.F9;
                case "F10": return Keys.F10;
                case "F11": return Keys.F11;
                case "F12": return Keys.F12;
                default: throw new Exception("Unknown function key string '" + functionKey + "' + passed."); ;
            }
        }

        /// <summary>
        /// Returns the control-pad button tied to a function key: F2 to F8 map in order to
        /// ControlPadButton1 to ControlPadButton7, so F5 gives ControlPadButton4. F1, F9 to F12 and
        /// any non-function key return null, which HandleFunctionKeyPress turns into a (0,0) popup
        /// position.
        /// </summary>
        internal VeldeBexC1Button GetMappedButton(Keys functionKey)
        {
            VeldeBexC1Button button = null;
            switch (functionKey)
            {
                case Keys.F1:
                    button = null;
                    break;
                case Keys.F2:
                    button = ControlPadButton1;
                    break;
                case Keys.F3:
                    button = ControlPadButton2;
                    break;
                case Keys.F4:
                    button = ControlPadButton3;
                    break;
                case Keys.F5:
                    button = ControlPadButton4;
                    break;
                case Keys.F6:
                    button = ControlPadButton5;
                    break;
                case Keys.F7:
                    button = ControlPadButton6;
                    break;
                case Keys.F8:
                    button = ControlPadButton7;
                    break;

                case Keys.F9:
                    button = null;
                    break;
                case Keys.F10:
                    button = null;
                    break;
                case Keys.F11:
                    button = null;
                    break;
                case Keys.F12:
                    button = null;
                    break;
            }

            return button;
        }

        /// <summary>
        /// Picks the action sub-view the popup shows for a key. F2, F3, F6 and F7 each map to one
        /// view whatever the mode. F4 depends on POS mode and returns null in delivery-slip mode.
        /// F5 keeps _taskActionsView for every mode except click-and-collect, because it is
        /// assigned before the mode test. F1 and F8 to F12 return null.
        /// </summary>
        internal ViewPart GetMappedView(Keys functionKey)
        {
            ViewPart subView = null;
            switch (functionKey)
            {
                case Keys.F1:
                    subView = null;
                    break;
                case Keys.F2:
                    subView = _itemActionsView;
                    break;
                case Keys.F3:
                    subView = _customerActionsView;
                    break;
                case Keys.F4:
                    if (_pmodel.POSMode == POSMode.Normal)
                        subView = _invoiceActionsView;
                    else if (_pmodel.POSMode == POSMode.ClickCollect)
                        subView = _invoiceActionsForCCView;
                    break;
                case Keys.F5:
                    subView = _taskActionsView;
                    if (_pmodel.POSMode == POSMode.Normal)
                        subView = _taskActionsView;
                    else if (_pmodel.POSMode == POSMode.ClickCollect)
                        subView = _taskActionsForCCView;
                    break;
                case Keys.F6:
                    subView = _toolsActionsView;
                    break;
                case Keys.F7:
                    subView = _returnActionsView;
                    break;
                case Keys.F8:
                    subView = null;
                    break;
                case Keys.F9:
                    subView = null;
                    break;
                case Keys.F10:
                    subView = null;
                    break;
                case Keys.F11:
                    subView = null;
                    break;
                case Keys.F12:
                    subView = null;
                    break;
            }

            return subView;
        }

        #endregion

        #region ControlPad1 to ControlPad7 Click events
        /// <summary>
        /// Each control-pad click converts the button's Tag text to a key and runs the same path as
        /// pressing that key. A button's Tag must therefore hold one of F1 to F12, or
        /// GetKeyFromString throws, and a null Tag fails earlier on ToString. The true argument
        /// marks the call as coming from a mouse click.
        /// </summary>
        private void ControlPadButton1_Click(object sender, EventArgs e)
        {
            Keys eventkeyCode = GetKeyFromString(ControlPadButton1.Tag.ToString());
            HandleFunctionKeyPress(eventkeyCode, true);
        }

        private void ControlPadButton2_Click(object sender, EventArgs e)
        {
            Keys eventkeyCode = GetKeyFromString(ControlPadButton2.Tag.ToString());
            HandleFunctionKeyPress(eventkeyCode, true);
        }

        private void ControlPadButton3_Click(object sender, EventArgs e)
        {
            Keys eventkeyCode = GetKeyFromString(ControlPadButton3.Tag.ToString());
            HandleFunctionKeyPress(eventkeyCode, true);
        }

        private void ControlPadButton4_Click(object sender, EventArgs e)
        {
            Keys eventkeyCode = GetKeyFromString(ControlPadButton4.Tag.ToString());
            HandleFunctionKeyPress(eventkeyCode, true);

            // This button alone also calls SetPropertyValue on the model, after its popup has been
            // opened.
            _pmodel.SetPropertyValue();
        }

        private void ControlPadButton5_Click(object sender, EventArgs e)
        {
            Keys eventkeyCode = GetKeyFromString(ControlPadButton5.Tag.ToString());
            HandleFunctionKeyPress(eventkeyCode, true);
        }

        private void ControlPadButton6_Click(object sender, EventArgs e)
        {
            Keys eventkeyCode = GetKeyFromString(ControlPadButton6.Tag.ToString());
            HandleFunctionKeyPress(eventkeyCode, true);
        }

        private void ControlPadButton7_Click(object sender, EventArgs e)
        {
            Keys eventkeyCode = GetKeyFromString(ControlPadButton7.Tag.ToString());
            HandleFunctionKeyPress(eventkeyCode, true);
        }

        #endregion

        #endregion


        #region Public Invoke Methods
        /// <summary>
        /// Runs the model's invoice discount action and then closes the action popup if it is still
        /// showing. Exceptions go to the WinFormUIPolicy policy and are rethrown only when the
        /// policy says so.
        /// </summary>
        internal void ShowInvoiceDiscount()
        {
            try
            {
                _pmodel.ShowInvoiceDiscount();

                if (ultraPopupControlContainer1.IsDisplayed == true)
                    ultraPopupControlContainer1.Close();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        /// <summary>
        /// Same sequence as ShowInvoiceDiscount, applied to the invoice comment.
        /// </summary>
        internal void ShowInvoiceComment()
        {
            try
            {
                _pmodel.ShowInvoiceComment();

                if (ultraPopupControlContainer1.IsDisplayed == true)
                    ultraPopupControlContainer1.Close();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        /// <summary>
        /// Same sequence as ShowInvoiceDiscount, applied to the bill search used to reprint a bill.
        /// </summary>
        internal void ShowBillSearchForReprintBill()
        {
            try
            {
                _pmodel.ShowBillSearchForReprintBill();

                if (ultraPopupControlContainer1.IsDisplayed == true)
                    ultraPopupControlContainer1.Close();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        /// <summary>
        /// Unlike the methods above, this closes the popup first, without checking IsDisplayed, and
        /// then shows the delivery-slip reprint search.
        /// </summary>
        internal void ShowDeliverySlipSearchForReprintSlip()
        {
            try
            {
                ultraPopupControlContainer1.Close();
                _pmodel.ShowDeliverySlipSearchToReprint();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }
        #endregion

        #region WLT Payment related Code

        /// <summary>
        /// Returns the model's wallet-payment check unchanged. True means a wallet payment is
        /// present, which the clear, hold, recall and held-list paths below treat as needing the
        /// user's confirmation.
        /// </summary>
        internal bool ClearOrHoldBillCheckOnWLTPayment()
        {
            if (_pmodel.WLTPaymentCheckONBillClearOrHold() == true)
                return true;
            else
                return false;
        }
        #endregion end of WLT Payment related Code

        #region Method to Clear and Hold Invoice

        /// <summary>
        /// Clears the current bill after undoing any loyalty redemptions still recorded in
        /// application settings. When a wallet payment exists the user must confirm first, and
        /// answering No leaves the bill untouched. Each loyalty step runs only when its setting is
        /// present and removes that setting afterwards, so a second clear does not release the same
        /// points or coupon again. The bill is then reset through the model, and the popup, barcode
        /// focus, return caption and scan mode are restored.
        /// </summary>
        internal void ClearInvoice()
        {
            try
            {
                // canClearBill is a field, so it is reset here; otherwise a true value left over
                // from an earlier call could survive into this one.
                canClearBill = false;

                if (_pmodel.WLTPaymentCheckONBillClearOrHold() == true)
                {
                    if (WindowsHelper.ShowMessage("Wallet Payment has been made. Amount will be cleared.\nDo you want to proceed ?",
                                               System.Windows.Forms.MessageBoxIcon.Question, MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                    {
                        canClearBill = true;
                    }
                    else
                        canClearBill = false;
                }
                else
                {
                    canClearBill = true;
                }
                if (canClearBill == true)
                {
                    // The loyalty provider comes from the ThirdPartyLoyalty policy setting,
                    // compared as exact text. Each of the two point-release blocks below runs only
                    // for its own value.
                    bool ERIntegrated = (Convert.ToString(PolicySettingReader.Read("ThirdPartyLoyalty")) == "Easy Rewardz Direct");
                    if (ERIntegrated)
                    {
                        decimal benefitDiscAmount = 0;
                        string pseudoNumber = string.Empty;
                        // The current business date is formatted as a two-digit day, an
                        // abbreviated month name and a four-digit year for the point-release
                        // request.
                        string txtDate = AppContext.CurrentDate.ToString("dd MMM yyyy");
                        string errorMessage = string.Empty;

                        if (AppContext.HasSettings<EasyRewardzSettings>("EasyRewardzSettings"))
                        {
                            benefitDiscAmount = AppContext.GetSetting<EasyRewardzSettings>("EasyRewardzSettings").BenefitDiscountAmount;
                            pseudoNumber = AppContext.GetSetting<EasyRewardzSettings>("EasyRewardzSettings").PseudoNumber;

                            EasyRewardIntegrator easyRewardIntegrator =
                                         Microsoft.Practices.Unity.UnityContainerExtensions.Resolve<EasyRewardIntegrator>(VeldeBex.Unity.Instance);

                            // Points held under the stored pseudo number and the customer's mobile
                            // number are released, and the setting is then removed whatever
                            // errorMessage holds.
                            easyRewardIntegrator.ReleaseRedemptionPoints(pseudoNumber, txtDate, _pmodel.Customer.Mobile,
                                out errorMessage);

                            AppContext.RemoveSetting<EasyRewardzSettings>("EasyRewardzSettings");

                        }
                    }

                    // For the second provider value, the integrator loads its settings and clears
                    // the pending point redemption. The outcome is only logged, never shown to the
                    // user, and the stored setting is removed afterwards.
                    if (Convert.ToString(PolicySettingReader.Read("ThirdPartyLoyalty")) == "Easemyretail (EMR)")
                    {
                        if (AppContext.HasSettings<EMRPointResponseData>("EMRPointResponseData"))
                        {
                            string ErrorMessage;
                            string cnStatus;


                            EMRIntegrator emrIntegrator =
                                         Microsoft.Practices.Unity.UnityContainerExtensions.Resolve<EMRIntegrator>(VeldeBex.Unity.Instance);
                            emrIntegrator.LoadSettings();
                            emrIntegrator.ClearPointRedemption(out cnStatus,
                                out ErrorMessage);
                            if (!string.IsNullOrEmpty(ErrorMessage))
                                Logger.LogToFile("Redeemed points could not be released." + Environment.NewLine + "Reason: " + ErrorMessage);
                            else
                                Logger.LogToFile("Redeemed points released successfully.");


                            AppContext.RemoveSetting<EMRPointResponseData>("EMRPointResponseData");
                        }
                    }


                    // Coupon release does not depend on the policy value, only on whether a coupon
                    // setting is stored. A failure is both shown and logged, and the setting is
                    // removed either way, so a later clear does not try the release again.
                    if (AppContext.HasSettings<EasyRewardzCoupon>("ERCoupon"))
                    {
                        EasyRewardzCoupon erCouponDetails = AppContext.GetSetting<EasyRewardzCoupon>("ERCoupon");
                        EasyRewardIntegrator easyRewardIntegrator =
                                     Microsoft.Practices.Unity.UnityContainerExtensions.Resolve<EasyRewardIntegrator>(VeldeBex.Unity.Instance);
                        Logger.LogToFile("Loading EasyRewardz settings...");
                        easyRewardIntegrator.LoadSettings();
                        Logger.LogToFile("EasyRewardz settings are loaded...");
                        string errorMessage = string.Empty;
                        string requestStatus = string.Empty;
                        Logger.LogToFile("Releasing coupon..");
                        easyRewardIntegrator.UnblockCoupon(erCouponDetails.RequestId, erCouponDetails.CouponCode, out errorMessage, out requestStatus);
                        if (string.IsNullOrEmpty(errorMessage))
                            Logger.LogToFile("Coupon is released.");
                        else
                        {
                            WindowsHelper.ShowMessage("Coupon not released.Reason : " + errorMessage, MessageBoxIcon.Exclamation, MessageBoxButtons.OK);
                            Logger.LogToFile("Coupon not released.Reason : " + errorMessage);
                        }
                        AppContext.RemoveSetting<EasyRewardzCoupon>("ERCoupon");
                    }

                    // Here cnStatus, not cnError, decides the outcome: an empty status counts as
                    // released, while a non-empty status is logged and also shown to the user as
                    // the reason.
                    if (AppContext.HasSettings<EMRCoupon>("EMRCoupon"))
                    {

                        EMRIntegrator emrIntegrator =
                                     Microsoft.Practices.Unity.UnityContainerExtensions.Resolve<EMRIntegrator>(VeldeBex.Unity.Instance);
                        Logger.LogToFile("Loading EMR settings...");
                        emrIntegrator.LoadSettings();
                        Logger.LogToFile("EMR settings are loaded...");
                        string cnError = string.Empty;
                        string cnStatus = string.Empty;
                        Logger.LogToFile("Releasing coupon..");
                        emrIntegrator.ClearCouponRedemption(out cnError, out cnStatus);
                        if (!string.IsNullOrEmpty(cnStatus))
                            Logger.LogToFile("Coupon could not be released." + Environment.NewLine + "Reason: " + cnStatus);
                        else
                            Logger.LogToFile("Coupon released successfully.");
                        if (string.IsNullOrEmpty(cnStatus))
                            Logger.LogToFile("Coupon is released.");
                        else
                        {
                            WindowsHelper.ShowMessage("Coupon not released.Reason : " + cnStatus, MessageBoxIcon.Exclamation, MessageBoxButtons.OK);
                            Logger.LogToFile("Coupon not released.Reason : " + cnStatus);
                        }

                        AppContext.RemoveSetting<EMRCoupon>("EMRCoupon");
                    }

                    // The model's dictionary is cleared before New starts a fresh bill, and only
                    // then is the screen returned to its starting state.
                    _pmodel.ClearDictionaryOnBillClear();
                    _pmodel.New();
                    if (ultraPopupControlContainer1.IsDisplayed == true)
                        ultraPopupControlContainer1.Close();
                    SetFocusToBarcode();
                    // The ampersand makes E the keyboard mnemonic of the restored Return caption.
                    btnItemSaleReturn.Text = "R&eturn";
                    StopSearchMode();
                }
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        /// <summary>
        /// Recalls the most recently held bill, behind the same wallet-payment confirmation as
        /// ClearInvoice. Unlike ClearInvoice, it releases no loyalty redemptions and does not reset
        /// search mode or barcode focus; it only closes the popup after the model call.
        /// </summary>
        internal void RecallLastHeldBill()
        {
            try
            {
                bool CanProceed = false;
                if (_pmodel.WLTPaymentCheckONBillClearOrHold() == true)
                {
                    if (WindowsHelper.ShowMessage("Wallet Payment has been made. Amount will be cleared.\nDo you want to proceed ?",
                                               System.Windows.Forms.MessageBoxIcon.Question, MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                    {
                        CanProceed = true;
                    }
                    else
                        CanProceed = false;
                }
                else
                {
                    CanProceed = true;
                }
                if (CanProceed == true)
                {
                    _pmodel.RecallLastHeldBill();
                    if (ultraPopupControlContainer1.IsDisplayed == true)
                        ultraPopupControlContainer1.Close();
                }
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        /// <summary>
        /// Opens the held-bill list behind the same wallet-payment confirmation. Declining leaves
        /// both the current bill and the popup as they are.
        /// </summary>
        internal void ShowHeldBillList()
        {
            try
            {
                bool CanProceed = false;
                if (_pmodel.WLTPaymentCheckONBillClearOrHold() == true)
                {
                    if (WindowsHelper.ShowMessage("Wallet Payment has been made. Amount will be cleared.\nDo you want to proceed ?",
                                               System.Windows.Forms.MessageBoxIcon.Question, MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                    {
                        CanProceed = true;
                    }
                    else
                        CanProceed = false;
                }
                else
                {
                    CanProceed = true;
                }
                if (CanProceed == true)
                {
                    _pmodel.ShowHeldBillList();
                    if (ultraPopupControlContainer1.IsDisplayed == true)
                        ultraPopupControlContainer1.Close();
                }
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        /// <summary>
        /// Parks the current bill with the model's Hold after the wallet-payment confirmation. Hold
        /// runs before New so the current bill is held before a fresh one is started. The screen is
        /// then reset the same way as in ClearInvoice, without the loyalty releases.
        /// </summary>
        internal void HoldBill()
        {
            try
            {
                bool CanProceed = false;
                if (_pmodel.WLTPaymentCheckONBillClearOrHold() == true)
                {
                    if (WindowsHelper.ShowMessage("Wallet Payment has been made. Amount will be cleared.\nDo you want to proceed ?",
                                               System.Windows.Forms.MessageBoxIcon.Question, MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                    {
                        CanProceed = true;
                    }
                    else
                        CanProceed = false;
                }
                else
                {
                    CanProceed = true;
                }

                if (CanProceed == true)
                {
                    _pmodel.Hold();
                    _pmodel.New();
                    SetFocusToBarcode();
                    btnItemSaleReturn.Text = "R&eturn";
                    StopSearchMode();
                    if (ultraPopupControlContainer1.IsDisplayed == true)
                        ultraPopupControlContainer1.Close();
                }
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        #endregion
    }
}
