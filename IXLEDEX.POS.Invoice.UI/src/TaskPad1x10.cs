/*
 * Runs a point-of-sale taskpad of ten buttons whose captions and enabled states are bound to a
 * presentation model. Each click passes that button's enum value to the model's Button_Click, then
 * returns focus to the invoice's barcode entry unless the model reports that the action took focus
 * itself. Bindings are rebuilt when the view is shown and again whenever the model raises
 * DataBindingChanged. Closing unsubscribes, clears the bindings and disposes the model. Buttons 7,
 * 8 and 10 first check the invoice for a wallet payment and ask for confirmation. Exceptions go to
 * the "WinFormUIPolicy" exception policy and are rethrown only when it says so.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Windows.Forms;
using C1.Win.C1Sizer;

using IXLEDEX.POS.Invoice.UI.Presentation;
using VeldeBex.Windows.Forms.Controls;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using VeldeBex.Windows.Forms.Composite;


namespace IXLEDEX.POS.Invoice.UI
{
    public partial class TaskPad1x10 : ViewPart
    {
        /// <summary>
        /// Presentation model supplying button texts, enabled flags, DisplayName and IsDirty. This
        /// view disposes it and sets it to null when closing.
        /// </summary>
        private TaskPad1x10Presentation _pmodel;
        /// <summary>
        /// Invoice screen that receives focus and search-mode calls after button actions.
        /// </summary>
        private Invoice _invoiceUI;

        /// <summary>
        /// Shared by all click handlers: each Button_Click call overwrites it through its out
        /// parameter, and it is read straight after to decide whether focus goes back to the
        /// barcode entry.
        /// </summary>
        private bool _focusCapturedByAction;

        /// <summary>
        /// InitializeComponent runs first so the buttons exist before any DataBindingChanged event
        /// can trigger SetDataBinding. A null model is accepted and simply leaves the view
        /// unsubscribed.
        /// </summary>
        public TaskPad1x10(TaskPad1x10Presentation pmodel, Invoice invoiceUI)
        {
            InitializeComponent();
            _pmodel = pmodel;
            _invoiceUI = invoiceUI;
            BindToPresentationModel();
        }

        /// <summary>
        /// Only subscribes to DataBindingChanged. The actual bindings are made later, in
        /// SetDataBinding.
        /// </summary>
        private void BindToPresentationModel()
        {
            if (_pmodel == null)
                return;

            _pmodel.DataBindingChanged += new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
        }
        
        /// <summary>
        /// Order matters: the handler is removed first so no rebinding can start mid-teardown,
        /// bindings are cleared before the model is disposed, and nulling the field makes a second
        /// call return early.
        /// </summary>
        private void UnbindFromPresentationModel()
        {
            if (_pmodel == null)
                return;

            _pmodel.DataBindingChanged -= new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
            this.ClearDataBinding();
            _pmodel.Dispose();
            _pmodel = null;
        }

        /// <summary>
        /// Clears existing bindings first so that repeated calls, on showing and on every
        /// DataBindingChanged, replace the bindings rather than stack duplicates. Button N binds
        /// Text to "ButtonN_Text" and Enabled to "ButtonN_Enabled". For example, taskPadButton3's
        /// caption comes from Button3_Text.
        /// </summary>
        private void SetDataBinding()
        {
            this.ClearDataBinding();

            this.taskPadButton1.AddDataBinding(_pmodel, "Text", "Button1_Text");
            this.taskPadButton2.AddDataBinding(_pmodel, "Text", "Button2_Text");
            this.taskPadButton3.AddDataBinding(_pmodel, "Text", "Button3_Text");
            this.taskPadButton4.AddDataBinding(_pmodel, "Text", "Button4_Text");
            this.taskPadButton5.AddDataBinding(_pmodel, "Text", "Button5_Text");
            this.taskPadButton6.AddDataBinding(_pmodel, "Text", "Button6_Text");
            this.taskPadButton7.AddDataBinding(_pmodel, "Text", "Button7_Text");
            this.taskPadButton8.AddDataBinding(_pmodel, "Text", "Button8_Text");
            this.taskPadButton9.AddDataBinding(_pmodel, "Text", "Button9_Text");
            this.taskPadButton10.AddDataBinding(_pmodel, "Text", "Button10_Text");

            this.taskPadButton1.AddDataBinding(_pmodel, "Enabled", "Button1_Enabled");
            this.taskPadButton2.AddDataBinding(_pmodel, "Enabled", "Button2_Enabled");
            this.taskPadButton3.AddDataBinding(_pmodel, "Enabled", "Button3_Enabled");
            this.taskPadButton4.AddDataBinding(_pmodel, "Enabled", "Button4_Enabled");
            this.taskPadButton5.AddDataBinding(_pmodel, "Enabled", "Button5_Enabled");
            this.taskPadButton6.AddDataBinding(_pmodel, "Enabled", "Button6_Enabled");
            this.taskPadButton7.AddDataBinding(_pmodel, "Enabled", "Button7_Enabled");
            this.taskPadButton8.AddDataBinding(_pmodel, "Enabled", "Button8_Enabled");
            this.taskPadButton9.AddDataBinding(_pmodel, "Enabled", "Button9_Enabled");
            this.taskPadButton10.AddDataBinding(_pmodel, "Enabled", "Button10_Enabled");

            // The view's own DisplayName follows the model's DisplayName property.
            this.AddDataBinding(_pmodel, "DisplayName", "DisplayName");
        }

        /// <summary>
        /// Reports the model's dirty state directly, with no null check on the model.
        /// </summary>
        public override bool IsDirty
        {
            get
            {
                return _pmodel.IsDirty;
            }
        }

        /// <summary>
        /// Bindings are created when the view is shown rather than in the constructor.
        /// </summary>
        protected override void ViewPart_Showing()
        {
            try
            {
                SetDataBinding();
            }
            catch (Exception ex)
            {
                // HandleException returns true when the policy wants the exception rethrown, and
                // the bare throw keeps the original stack trace.
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        /// <summary>
        /// Tears down the model link when the view closes. See UnbindFromPresentationModel for the
        /// order of steps.
        /// </summary>
        protected override void ViewPart_Closing()
        {
            UnbindFromPresentationModel();
        }

        /// <summary>
        /// This taskpad registers no regions or actions, so these overrides are empty.
        /// </summary>
        protected override void Register_Regions()
        {
        }

        protected override void Unregister_Regions()
        {
        }

        protected override void Register_Actions()
        {
        }

        /// <summary>
        /// Key presses forwarded from the parent are ignored by this view.
        /// </summary>
        public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e)
        {
        }


        /// <summary>
        /// Rebuilds every binding whenever the model signals that its data source changed.
        /// </summary>
        private void _pmodel_DataBindingChanged(object sender, DataBindingChangedEventArgs e)
        {
            SetDataBinding();
        }


        #region Event Handlers

        /// <summary>
        /// Buttons 1 to 6 and 9 share this pattern: run the model action, then restore barcode
        /// focus only if the action did not capture focus.
        /// </summary>
        private void taskPadButton1_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.Button_Click(TaskPad1x10Presentation.TaskPad1x10Buttons.Button1, out _focusCapturedByAction);
                if (!_focusCapturedByAction)
                    _invoiceUI.SetFocusToBarcode();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        private void taskPadButton2_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.Button_Click(TaskPad1x10Presentation.TaskPad1x10Buttons.Button2, out _focusCapturedByAction);
                if (!_focusCapturedByAction)
                    _invoiceUI.SetFocusToBarcode();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        private void taskPadButton3_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.Button_Click(TaskPad1x10Presentation.TaskPad1x10Buttons.Button3, out _focusCapturedByAction);
                if (!_focusCapturedByAction)
                    _invoiceUI.SetFocusToBarcode();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        private void taskPadButton4_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.Button_Click(TaskPad1x10Presentation.TaskPad1x10Buttons.Button4, out _focusCapturedByAction);
                if (!_focusCapturedByAction)
                    _invoiceUI.SetFocusToBarcode();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        private void taskPadButton5_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.Button_Click(TaskPad1x10Presentation.TaskPad1x10Buttons.Button5, out _focusCapturedByAction);
                if (!_focusCapturedByAction)
                    _invoiceUI.SetFocusToBarcode();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        private void taskPadButton6_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.Button_Click(TaskPad1x10Presentation.TaskPad1x10Buttons.Button6, out _focusCapturedByAction);
                if (!_focusCapturedByAction)
                    _invoiceUI.SetFocusToBarcode();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        /// <summary>
        /// Before running its action, this handler asks the invoice whether a wallet payment check
        /// applies. If it does, the user must answer Yes to continue. No leaves proceed false, and
        /// nothing further happens: no model call and no focus change.
        /// </summary>
        private void taskPadButton7_Click(object sender, EventArgs e)
        {
            bool proceed = false;

            try
            {
                // True means a wallet payment is present, so a confirmation prompt is needed.
                // False lets the action run without asking.
                if (_invoiceUI.ClearOrHoldBillCheckOnWLTPayment())
                {
                    if(WindowsHelper.ShowMessage("Wallet Payment has been made. Amount will be cleared.\nDo you want to proceed ?", MessageBoxIcon.Question, MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        proceed = true;
                    }
                    else
                        proceed = false;
                }
                else
                {
                    proceed = true;
                }

                if (proceed == true)
                {
                    // Steps run in this order: the model action, then StopSearchMode, then barcode
                    // focus if the action did not take it.
                    _pmodel.Button_Click(TaskPad1x10Presentation.TaskPad1x10Buttons.Button7, out _focusCapturedByAction);
                    _invoiceUI.StopSearchMode();
                    if (!_focusCapturedByAction)
                        _invoiceUI.SetFocusToBarcode();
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
        /// Uses the same wallet-payment confirmation as button 7 but does not call StopSearchMode
        /// after the action.
        /// </summary>
        private void taskPadButton8_Click(object sender, EventArgs e)
        {
            bool proceed = false;

            try
            {
                if (_invoiceUI.ClearOrHoldBillCheckOnWLTPayment())
                {
                    if (WindowsHelper.ShowMessage("Wallet Payment has been made. Amount will be cleared.\nDo you want to proceed ?", MessageBoxIcon.Question, MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        proceed = true;
                    }
                    else
                        proceed = false;
                }
                else
                {
                    proceed = true;
                }

                if (proceed == true)
                {
                    _pmodel.Button_Click(TaskPad1x10Presentation.TaskPad1x10Buttons.Button8, out _focusCapturedByAction);
                    if (!_focusCapturedByAction)
                        _invoiceUI.SetFocusToBarcode();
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
        /// No confirmation step: the action runs straight away, like buttons 1 to 6.
        /// </summary>
        private void taskPadButton9_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.Button_Click(TaskPad1x10Presentation.TaskPad1x10Buttons.Button9, out _focusCapturedByAction);
                if (!_focusCapturedByAction)
                    _invoiceUI.SetFocusToBarcode();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        /// <summary>
        /// Same flow as button 7: wallet-payment confirmation, the model action, StopSearchMode,
        /// then barcode focus when not captured.
        /// </summary>
        private void taskPadButton10_Click(object sender, EventArgs e)
        {
            bool proceed = false;
            try
            {
                if (_invoiceUI.ClearOrHoldBillCheckOnWLTPayment())
                {
                    if (WindowsHelper.ShowMessage("Wallet Payment has been made. Amount will be cleared.\nDo you want to proceed ?", MessageBoxIcon.Question, MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        proceed = true;
                    }
                    else
                        proceed = false;
                }
                else
                {
                    proceed = true;
                }

                if (proceed == true)
                {
                    // _focusCapturedByAction is written here and read on the next line, so a value
                    // left over from an earlier click never affects this decision.
                    _pmodel.Button_Click(TaskPad1x10Presentation.TaskPad1x10Buttons.Button10, out _focusCapturedByAction);
                    _invoiceUI.StopSearchMode();
                    if (!_focusCapturedByAction)
                        _invoiceUI.SetFocusToBarcode();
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
