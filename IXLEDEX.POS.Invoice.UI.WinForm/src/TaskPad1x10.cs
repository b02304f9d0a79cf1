/*
 * A side panel of ten buttons whose captions, enabled state and the control's DisplayName are
 * bound to a presentation model passed to the constructor. The constructor only subscribes to the
 * model's DataBindingChanged event. Bindings are rebuilt on ViewPart_Showing and each time that
 * event fires. ViewPart_Closing unsubscribes, clears the bindings and disposes the model. Each
 * click passes a button identifier to the model's Button_Click, then sends focus back to the
 * invoice view's barcode unless the model reports that the action took focus. Exceptions from
 * Showing and from clicks go to the "WinFormUIPolicy" exception policy, which decides whether to
 * rethrow.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using VeldeBex;
using VeldeBex.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

namespace IXLEDEX.POS.Invoice.UI.WinForm {
    using IXLEDEX.POS.Invoice.UI.WinForm.Presentation;

    public partial class TaskPad1x10 : VeldeBex.Windows.Forms.Composite.ViewPart {
        /// <summary>
        /// The presentation model that every binding and click goes through; it is disposed and set
        /// to null when the view closes.
        /// </summary>
        private IXLEDEX.POS.Invoice.UI.WinForm.Presentation.TaskPad1x10Presentation _pmodel;
        /// <summary>
        /// The invoice view, used here only to send focus back to its barcode after a click.
        /// </summary>
        private Invoice _invoiceUI;
        /// <summary>
        /// Receives the out result of every Button_Click, so it holds only the outcome of the most
        /// recent click.
        /// </summary>
        private bool _focusCapturedByAction = false;

        /// <summary>
        /// InitializeComponent must run first so the buttons exist before any binding is added; the
        /// bindings themselves wait until the view is shown.
        /// </summary>
        public TaskPad1x10(IXLEDEX.POS.Invoice.UI.WinForm.Presentation.TaskPad1x10Presentation pmodel, Invoice invoiceUI) {
            InitializeComponent();
            _pmodel = pmodel;
            _invoiceUI = invoiceUI;
            BindToPresentationModel();
        }

        private void BindToPresentationModel() {
            // A null model means no subscription, so nothing will later trigger SetDataBinding
            // from the model side.
            if (_pmodel == null) return;
            _pmodel.DataBindingChanged += new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
        }

        /// <summary>
        /// Undoes BindToPresentationModel; unsubscribing before disposing keeps a late
        /// DataBindingChanged from re-adding bindings to a disposed model.
        /// </summary>
        private void UnbindFromPresentationModel() {
            if (_pmodel == null) return;

            _pmodel.DataBindingChanged -= new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
            WindowsHelper.ClearDataBinding(this);

            // This control owns the model and ends its life here, so the same model object cannot
            // back a second view after closing.
            _pmodel.Dispose();
            _pmodel = null;
        }

        /// <summary>
        /// Runs on every Showing and on every DataBindingChanged; clearing first matters because
        /// WinForms rejects a second binding to the same control property, so a repeat call would
        /// otherwise throw.
        /// </summary>
        private void SetDataBinding() {
            //Clear binding first
            WindowsHelper.ClearDataBinding(this);

            // Databind control properties
            taskPadButton1.DataBindings.Add("Text", _pmodel, "Button1_Text");
            // Model property names are plain strings resolved at run time, so renaming one such as
            // Button2_Text in the model breaks only when this method runs, not at compile time.
            taskPadButton2.DataBindings.Add("Text", _pmodel, "Button2_Text");
            taskPadButton3.DataBindings.Add("Text", _pmodel, "Button3_Text");
            taskPadButton4.DataBindings.Add("Text", _pmodel, "Button4_Text");
            taskPadButton5.DataBindings.Add("Text", _pmodel, "Button5_Text");
            taskPadButton6.DataBindings.Add("Text", _pmodel, "Button6_Text");
            taskPadButton7.DataBindings.Add("Text", _pmodel, "Button7_Text");
            taskPadButton8.DataBindings.Add("Text", _pmodel, "Button8_Text");
            taskPadButton9.DataBindings.Add("Text", _pmodel, "Button9_Text");
            taskPadButton10.DataBindings.Add("Text", _pmodel, "Button10_Text");

            //NOTE: Not checking if Security features allow a task to execute
            // what would otherwise be enabled.  This allows the user to click a disabled
            // button and a popup window asking the user to press CLOCK can appear.

            taskPadButton1.DataBindings.Add("Enabled", _pmodel, "Button1_Enabled");
            // Enabled follows only the model's ButtonN_Enabled values, as the note above explains.
            taskPadButton2.DataBindings.Add("Enabled", _pmodel, "Button2_Enabled");
            taskPadButton3.DataBindings.Add("Enabled", _pmodel, "Button3_Enabled");
            taskPadButton4.DataBindings.Add("Enabled", _pmodel, "Button4_Enabled");
            taskPadButton5.DataBindings.Add("Enabled", _pmodel, "Button5_Enabled");
            taskPadButton6.DataBindings.Add("Enabled", _pmodel, "Button6_Enabled");
            taskPadButton7.DataBindings.Add("Enabled", _pmodel, "Button7_Enabled");
            taskPadButton8.DataBindings.Add("Enabled", _pmodel, "Button8_Enabled");
            taskPadButton9.DataBindings.Add("Enabled", _pmodel, "Button9_Enabled");
            taskPadButton10.DataBindings.Add("Enabled", _pmodel, "Button10_Enabled");

            // Databind control
            DataBindings.Add("DisplayName", _pmodel, "DisplayName");
        }

        /// <summary>
        /// Leave this in for compatibility with ViewPart, but 
        /// this control doesn't have any editable fields.
        /// </summary>
        public override bool IsDirty {
            // Delegates entirely to the model; it reads _pmodel directly, so it is only meaningful
            // while the view is open.
            get {
                return _pmodel.IsDirty;
            }
        }

        protected override void ViewPart_Showing() {
            try {
                // Bindings are rebuilt every time the view is shown, picking up any model changes
                // made while it was hidden.
                SetDataBinding();
            }
            catch (Exception e) {
                // HandleException returns whether the policy wants the exception rethrown; the
                // bare throw keeps the original stack trace.
                bool rethrow = ExceptionPolicy.HandleException(e, "WinFormUIPolicy");
                if (rethrow) { throw; }
            }
        }

        protected override void ViewPart_Closing() {
            // After this call _pmodel is null and the model is disposed.
            UnbindFromPresentationModel();
        }

        /// <summary>
        /// This view has no regions, actions or parent key handling, so these ViewPart overrides
        /// stay empty.
        /// </summary>
        protected override void Register_Regions() {
        }

        protected override void Unregister_Regions() {
        }

        protected override void Register_Actions() {
        }

        public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e) {
        }

        #region Cosmetic code

        /// <summary>
        /// Rebuilds every binding when the model says its binding targets changed; unlike
        /// ViewPart_Showing it has no exception policy around it, so errors reach whoever raised
        /// the event.
        /// </summary>
        private void _pmodel_DataBindingChanged(object sender, DataBindingChangedEventArgs e) {
            SetDataBinding();
        }

        #region TaskPadButtons
        /// <summary>
        /// All ten handlers share this shape and differ only in the enum value: for example, if the
        /// Button1 action reports that it took focus, _focusCapturedByAction becomes true and the
        /// barcode focus call is skipped; otherwise focus returns to the barcode.
        /// </summary>
        private void taskPadButton1_Click(object sender, EventArgs e) {
            try {
                _pmodel.Button_Click(TaskPad1x10Presentation.TaskPad1x10Buttons.Button1, out _focusCapturedByAction);
                if (_focusCapturedByAction == false)
                    _invoiceUI.SetFocusToBarcode();
            } catch (Exception ex) {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) { throw; }
            }
        }

        /// <summary>
        /// Same pattern as Button1, passing Button2.
        /// </summary>
        private void taskPadButton2_Click(object sender, EventArgs e) {
            try {
                _pmodel.Button_Click(TaskPad1x10Presentation.TaskPad1x10Buttons.Button2, out _focusCapturedByAction);
                if (_focusCapturedByAction == false)
                    _invoiceUI.SetFocusToBarcode();
            } catch (Exception ex) {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) { throw; }
            }
        }

        /// <summary>
        /// Same pattern, passing Button3.
        /// </summary>
        private void taskPadButton3_Click(object sender, EventArgs e) {
            try {
                _pmodel.Button_Click(TaskPad1x10Presentation.TaskPad1x10Buttons.Button3, out _focusCapturedByAction);
                if (_focusCapturedByAction == false)
                    _invoiceUI.SetFocusToBarcode();
            } catch (Exception ex) {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) { throw; }
            }
        }

        /// <summary>
        /// Same pattern, passing Button4.
        /// </summary>
        private void taskPadButton4_Click(object sender, EventArgs e) {
            try {
                _pmodel.Button_Click(TaskPad1x10Presentation.TaskPad1x10Buttons.Button4, out _focusCapturedByAction);
                if (_focusCapturedByAction == false)
                    _invoiceUI.SetFocusToBarcode();
            } catch (Exception ex) {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) { throw; }
            }
        }

        /// <summary>
        /// Same pattern, passing Button5.
        /// </summary>
        private void taskPadButton5_Click(object sender, EventArgs e) {
            try {
                _pmodel.Button_Click(TaskPad1x10Presentation.TaskPad1x10Buttons.Button5, out _focusCapturedByAction);
                if (_focusCapturedByAction == false)
                    _invoiceUI.SetFocusToBarcode();
            } catch (Exception ex) {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) { throw; }
            }
        }

        /// <summary>
        /// Same pattern, passing Button6.
        /// </summary>
        private void taskPadButton6_Click(object sender, EventArgs e) {
            try {
                _pmodel.Button_Click(TaskPad1x10Presentation.TaskPad1x10Buttons.Button6, out _focusCapturedByAction);
                if (_focusCapturedByAction == false)
                    _invoiceUI.SetFocusToBarcode();
            } catch (Exception ex) {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) { throw; }
            }
        }

        /// <summary>
        /// Same pattern, passing Button7.
        /// </summary>
        private void taskPadButton7_Click(object sender, EventArgs e) {
            try {
                _pmodel.Button_Click(TaskPad1x10Presentation.TaskPad1x10Buttons.Button7, out _focusCapturedByAction);
                if (_focusCapturedByAction == false)
                    _invoiceUI.SetFocusToBarcode();
            } catch (Exception ex) {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) { throw; }
            }
        }

        /// <summary>
        /// Same pattern, passing Button8.
        /// </summary>
        private void taskPadButton8_Click(object sender, EventArgs e) {
            try {
                _pmodel.Button_Click(TaskPad1x10Presentation.TaskPad1x10Buttons.Button8, out _focusCapturedByAction);
                if (_focusCapturedByAction == false)
                    _invoiceUI.SetFocusToBarcode();
            } catch (Exception ex) {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) { throw; }
            }
        }

        /// <summary>
        /// Same pattern, passing Button9.
        /// </summary>
        private void taskPadButton9_Click(object sender, EventArgs e) {
            try {
                _pmodel.Button_Click(TaskPad1x10Presentation.TaskPad1x10Buttons.Button9, out _focusCapturedByAction);
                if (_focusCapturedByAction == false)
                    _invoiceUI.SetFocusToBarcode();
            } catch (Exception ex) {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) { throw; }
            }
        }

        /// <summary>
        /// Same pattern, passing Button10, the last of the ten enum values handled here.
        /// </summary>
        private void taskPadButton10_Click(object sender, EventArgs e) {
            try {
                _pmodel.Button_Click(TaskPad1x10Presentation.TaskPad1x10Buttons.Button10, out _focusCapturedByAction);
                if (_focusCapturedByAction == false)
                    _invoiceUI.SetFocusToBarcode();
            } catch (Exception ex) {
                // Same policy as the other click handlers, so a swallowed exception also skips the
                // barcode focus step.
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) { throw; }
            }
        }

        #endregion

        #endregion

    }
}
