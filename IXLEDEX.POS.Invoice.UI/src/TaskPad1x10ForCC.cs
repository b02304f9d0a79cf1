/*
 * Shows a panel of twelve action buttons whose captions and enabled states come from a
 * presentation model, and passes each click on to that model. The constructor builds the controls
 * and subscribes to the model's DataBindingChanged event. Bindings are attached each time the view
 * is showing and rebuilt whenever that event fires. A click hands the matching button value to
 * Button_Click, which reports through an out flag whether the action took focus; if it did not,
 * SetFocusToBarcode is called on the invoice view. Closing the view unsubscribes, clears the
 * bindings and disposes the model, and click and showing errors go through the "WinFormUIPolicy"
 * exception policy.
 */
using VeldeBex;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using System;
using System.CodeDom.Compiler;
using System.Drawing;
using System.Windows.Forms;
using IXLEDEX.POS.Invoice.UI.Presentation;

namespace IXLEDEX.POS.Invoice.UI
{
    public class TaskPad1x10ForCC : ViewPart
    {
        /// <summary>
        /// Presentation model that supplies button captions, enabled flags, DisplayName and
        /// IsDirty, and runs the actions. It is set to null once the view closes.
        /// </summary>
        private TaskPad1x10ForCCPresentation _pmodel;
        /// <summary>
        /// Shared output slot for every click handler: Button_Click writes it through its out
        /// parameter, and the handler then reads it to decide whether to move focus back to the
        /// barcode. It is overwritten on each executed click.
        /// </summary>
        private bool _focusCapturedByAction = false;
        /// <summary>
        /// Invoice view this pad works alongside. Click handlers use it for focus, stopping search
        /// mode and the WLT payment check before clearing.
        /// </summary>
        private Invoice _invoiceUI;
        private Label label1;
        private Panel panel1;
        private C1.Win.C1Sizer.C1Sizer c1Sizer1;
        /// <summary>
        /// Twelve buttons, numbered 1 to 12, each bound to its own ButtonN_Text and ButtonN_Enabled
        /// members and wired to its own Click handler in InitializeComponent.
        /// </summary>
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button taskPadButton10;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button taskPadButton1;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button taskPadButton2;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button taskPadButton3;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button taskPadButton4;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button taskPadButton5;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button taskPadButton6;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button taskPadButton9;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button taskPadButton8;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button taskPadButton7;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button taskPadButton11;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button taskPadButton12;
        private System.ComponentModel.IContainer components = null;


        /// <summary>
        /// InitializeComponent must run first so the button fields exist before anything refers to
        /// them. The constructor only subscribes to the model; the actual bindings wait for
        /// ViewPart_Showing.
        /// </summary>
        public TaskPad1x10ForCC(TaskPad1x10ForCCPresentation pmodel, Invoice invoiceUI)
        {
            InitializeComponent();
            this._pmodel = pmodel;
            this._invoiceUI = invoiceUI;
            this.BindToPresentationModel();
        }


        /// <summary>
        /// With a null model the view builds its controls but never subscribes, so no rebinding
        /// event can reach it.
        /// </summary>
        private void BindToPresentationModel()
        {
            if (_pmodel == null)
                return;
            this._pmodel.DataBindingChanged += new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
        }

        /// <summary>
        /// Teardown order matters: unsubscribing first stops a late DataBindingChanged from
        /// rebinding to a model that is about to be disposed. Clearing the bindings before Dispose
        /// detaches the controls from the model, and nulling the field makes a second call return
        /// at the null check. The view owns the model here, since it is the one that disposes it.
        /// </summary>
        private void UnbindFromPresentationModel()
        {
            if (_pmodel == null)
                return;
            // A new delegate still removes the earlier subscription, because delegate equality
            // compares target and method rather than the instance.
            this._pmodel.DataBindingChanged -= new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
            this.ClearDataBinding();
            this._pmodel.Dispose();
            this._pmodel = null;
        }


        /// <summary>
        /// Runs both on showing and on every DataBindingChanged. Clearing first lets each call
        /// start from an empty binding set instead of adding a second binding to the same Text or
        /// Enabled property.
        /// </summary>
        private void SetDataBinding()
        {
            // Without this reset, the second DataBindingChanged would try to bind each button
            // property again.
            this.ClearDataBinding();

            this.AddDataBinding(taskPadButton1, this._pmodel, "Text", "Button1_Text");
            this.AddDataBinding(taskPadButton2, this._pmodel, "Text", "Button2_Text");
            this.AddDataBinding(taskPadButton3, this._pmodel, "Text", "Button3_Text");
            this.AddDataBinding(taskPadButton4, this._pmodel, "Text", "Button4_Text");
            this.AddDataBinding(taskPadButton5, this._pmodel, "Text", "Button5_Text");
            this.AddDataBinding(taskPadButton6, this._pmodel, "Text", "Button6_Text");
            this.AddDataBinding(taskPadButton7, this._pmodel, "Text", "Button7_Text");
            this.AddDataBinding(taskPadButton8, this._pmodel, "Text", "Button8_Text");
            this.AddDataBinding(taskPadButton9, this._pmodel, "Text", "Button9_Text");
            this.AddDataBinding(taskPadButton10, this._pmodel, "Text", "Button10_Text");
            this.AddDataBinding(taskPadButton11, this._pmodel, "Text", "Button11_Text");
            this.AddDataBinding(taskPadButton12, this._pmodel, "Text", "Button12_Text");
            // The Enabled bindings let the model grey out buttons. A disabled button raises no
            // Click, so its handler does not run.
            this.AddDataBinding(taskPadButton1, this._pmodel, "Enabled", "Button1_Enabled");
            this.AddDataBinding(taskPadButton2, this._pmodel, "Enabled", "Button2_Enabled");
            this.AddDataBinding(taskPadButton3, this._pmodel, "Enabled", "Button3_Enabled");
            this.AddDataBinding(taskPadButton4, this._pmodel, "Enabled", "Button4_Enabled");
            this.AddDataBinding(taskPadButton5, this._pmodel, "Enabled", "Button5_Enabled");
            this.AddDataBinding(taskPadButton6, this._pmodel, "Enabled", "Button6_Enabled");
            this.AddDataBinding(taskPadButton7, this._pmodel, "Enabled", "Button7_Enabled");
            this.AddDataBinding(taskPadButton8, this._pmodel, "Enabled", "Button8_Enabled");
            this.AddDataBinding(taskPadButton9, this._pmodel, "Enabled", "Button9_Enabled");
            this.AddDataBinding(taskPadButton10, this._pmodel, "Enabled", "Button10_Enabled");
            this.AddDataBinding(taskPadButton11, this._pmodel, "Enabled", "Button11_Enabled");
            this.AddDataBinding(taskPadButton12, this._pmodel, "Enabled", "Button12_Enabled");
            // Binds the view's own DisplayName, not a child control's property, to the model.
            this.AddDataBinding(this, this._pmodel, "DisplayName", "DisplayName");
        }


        /// <summary>
        /// Forwards to the model, so it reads the model's state rather than anything held by the
        /// view.
        /// </summary>
        public override bool IsDirty
        {
            get
            {
                return this._pmodel.IsDirty;
            }
        }


        protected override void ViewPart_Showing()
        {
            try
            {
                // Binding is deferred to here so the model's members are read when the view is
                // about to appear, not during construction.
                this.SetDataBinding();
            }

            catch (Exception exc)
            {
                // The policy decides whether the error is only logged or handled, or must still
                // propagate. A bare throw keeps the original stack trace.
                bool rethrow = ExceptionPolicy.HandleException(exc, "WinFormUIPolicy");
                if (rethrow)
                {
                    throw;
                }
            }
        }

        protected override void ViewPart_Closing()
        {
            // Closing is the only place where the model is released. Dispose below frees the
            // designer components only.
            this.UnbindFromPresentationModel();
        }

        /// <summary>
        /// The region, action and parent key-down hooks are empty, so this view registers nothing
        /// and ignores key presses forwarded from its parent.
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

        public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e)
        {
        }


        /// <summary>
        /// The model raises this when its bound values need to be reattached. The handler rebuilds
        /// all 25 bindings, 12 Text, 12 Enabled and DisplayName, rather than patching individual
        /// ones.
        /// </summary>
        private void _pmodel_DataBindingChanged(object sender, DataBindingChangedEventArgs e)
        {
            this.SetDataBinding();
        }



        /// <summary>
        /// Handlers 1 to 7 and 9 share one pattern: run the model action, then return focus to the
        /// barcode unless the action reported that it took focus. If Button_Click throws, the focus
        /// step is skipped and the policy handles the exception.
        /// </summary>
        private void taskPadButton1_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.Button_Click(TaskPad1x10ForCCPresentation.TaskPad1x10ForCCButtons.Button1, out _focusCapturedByAction);

                if (!_focusCapturedByAction)
                    this._invoiceUI.SetFocusToBarcode();
            }
            catch (Exception exc)
            {
                bool rethrow = ExceptionPolicy.HandleException(exc, "WinFormUIPolicy");
                if (rethrow)
                {
                    throw;
                }
            }
        }

        private void taskPadButton2_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.Button_Click(TaskPad1x10ForCCPresentation.TaskPad1x10ForCCButtons.Button2, out _focusCapturedByAction);

                if (!_focusCapturedByAction)
                    this._invoiceUI.SetFocusToBarcode();
            }
            catch (Exception exc)
            {
                bool rethrow = ExceptionPolicy.HandleException(exc, "WinFormUIPolicy");
                if (rethrow)
                {
                    throw;
                }

            }
        }

        private void taskPadButton3_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.Button_Click(TaskPad1x10ForCCPresentation.TaskPad1x10ForCCButtons.Button3, out _focusCapturedByAction);

                if (!_focusCapturedByAction)
                    this._invoiceUI.SetFocusToBarcode();
            }
            catch (Exception exc)
            {
                bool rethrow = ExceptionPolicy.HandleException(exc, "WinFormUIPolicy");
                if (rethrow)
                {
                    throw;
                }

            }
        }

        private void taskPadButton4_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.Button_Click(TaskPad1x10ForCCPresentation.TaskPad1x10ForCCButtons.Button4, out _focusCapturedByAction);

                if (!_focusCapturedByAction)
                    this._invoiceUI.SetFocusToBarcode();
            }
            catch (Exception exc)
            {
                bool rethrow = ExceptionPolicy.HandleException(exc, "WinFormUIPolicy");
                if (rethrow)
                {
                    throw;
                }

            }
        }

        private void taskPadButton5_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.Button_Click(TaskPad1x10ForCCPresentation.TaskPad1x10ForCCButtons.Button5, out _focusCapturedByAction);

                if (!_focusCapturedByAction)
                    this._invoiceUI.SetFocusToBarcode();
            }
            catch (Exception exc)
            {
                bool rethrow = ExceptionPolicy.HandleException(exc, "WinFormUIPolicy");
                if (rethrow)
                {
                    throw;
                }

            }
        }

        private void taskPadButton6_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.Button_Click(TaskPad1x10ForCCPresentation.TaskPad1x10ForCCButtons.Button6, out _focusCapturedByAction);

                if (!_focusCapturedByAction)
                    this._invoiceUI.SetFocusToBarcode();
            }
            catch (Exception exc)
            {
                bool rethrow = ExceptionPolicy.HandleException(exc, "WinFormUIPolicy");
                if (rethrow)
                {
                    throw;
                }

            }
        }

        private void taskPadButton7_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.Button_Click(TaskPad1x10ForCCPresentation.TaskPad1x10ForCCButtons.Button7, out _focusCapturedByAction);

                if (!_focusCapturedByAction)
                    this._invoiceUI.SetFocusToBarcode();
            }
            catch (Exception exc)
            {
                bool rethrow = ExceptionPolicy.HandleException(exc, "WinFormUIPolicy");
                if (rethrow)
                {
                    throw;
                }
            }
        }



        private void taskPadButton8_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.Button_Click(TaskPad1x10ForCCPresentation.TaskPad1x10ForCCButtons.Button8, out _focusCapturedByAction);

                // Button 8 also stops search mode on the invoice view. This runs after the action
                // whether or not focus was captured, but not if Button_Click throws.
                this._invoiceUI.StopSearchMode();
                if (!_focusCapturedByAction)
                    this._invoiceUI.SetFocusToBarcode();
            }
            catch (Exception exc)
            {
                bool rethrow = ExceptionPolicy.HandleException(exc, "WinFormUIPolicy");
                if (rethrow)
                {
                    throw;
                }

            }
        }

        private void taskPadButton9_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.Button_Click(TaskPad1x10ForCCPresentation.TaskPad1x10ForCCButtons.Button9, out _focusCapturedByAction);

                if (!_focusCapturedByAction)
                    this._invoiceUI.SetFocusToBarcode();
            }
            catch (Exception exc)
            {
                bool rethrow = ExceptionPolicy.HandleException(exc, "WinFormUIPolicy");
                if (rethrow)
                {
                    throw;
                }

            }
        }

        /// <summary>
        /// showQuestion ends up true when the action should go ahead. It is true straight away when
        /// the WLT check returns false, and only after a Yes answer when the check returns true.
        /// </summary>
        private void taskPadButton10_Click(object sender, EventArgs e)
        {
            bool showQuestion = false;
            try
            {
                // Any Wallet payment made to show confirmation message on clear
                if (_invoiceUI.ClearOrHoldBillCheckOnWLTPayment())
                {
                    // Answering No skips the action completely: search mode is not stopped, focus
                    // is not moved, and _focusCapturedByAction keeps its value from the previous
                    // click.
                    if (WindowsHelper.ShowMessage("Wallet Payment has been made. Amount will be cleared.\n Do you want to proceed ?", MessageBoxIcon.Question, MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        showQuestion = true;
                    }
                    else
                        showQuestion = false;
                }
                else
                {
                    showQuestion = true;
                }

                if (showQuestion)
                {
                    _pmodel.Button_Click(TaskPad1x10ForCCPresentation.TaskPad1x10ForCCButtons.Button10, out _focusCapturedByAction);

                    // As with button 8, search mode is stopped after the model action and before
                    // the focus decision.
                    this._invoiceUI.StopSearchMode();
                    if (!_focusCapturedByAction)
                        this._invoiceUI.SetFocusToBarcode();
                }

            }
            catch (Exception exc)
            {
                bool rethrow = ExceptionPolicy.HandleException(exc, "WinFormUIPolicy");
                if (rethrow)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Same confirmation flow as button 10: if the WLT check returns true and the user answers
        /// No, Button11 is never sent to the model.
        /// </summary>
        private void taskPadButton11_Click(object sender, EventArgs e)
        {
            bool showQuestion = false;
            try
            {
                // Any Wallet payment made to show confirmation message on clear
                if (_invoiceUI.ClearOrHoldBillCheckOnWLTPayment())
                {
                    if (WindowsHelper.ShowMessage("Wallet Payment has been made. Amount will be cleared.\nDo you want to proceed ?", MessageBoxIcon.Question, MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        showQuestion = true;
                    }
                    else
                        showQuestion = false;
                }
                else
                {
                    showQuestion = true;
                }

                if (showQuestion)
                {
                    _pmodel.Button_Click(TaskPad1x10ForCCPresentation.TaskPad1x10ForCCButtons.Button11, out _focusCapturedByAction);

                    this._invoiceUI.StopSearchMode();
                    if (!_focusCapturedByAction)
                        this._invoiceUI.SetFocusToBarcode();
                }

            }
            catch (Exception exc)
            {
                bool rethrow = ExceptionPolicy.HandleException(exc, "WinFormUIPolicy");
                if (rethrow)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Same confirmation gate as buttons 10 and 11, but after the action only the focus step
        /// runs and StopSearchMode is not called.
        /// </summary>
        private void taskPadButton12_Click(object sender, EventArgs e)
        {
            bool showQuestion = false;
            try
            {
                // Any Wallet payment made to show confirmation message on clear
                if (_invoiceUI.ClearOrHoldBillCheckOnWLTPayment())
                {
                    if (WindowsHelper.ShowMessage("Wallet Payment has been made. Amount will be cleared.\nDo you want to proceed ?", MessageBoxIcon.Question, MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        showQuestion = true;
                    }
                    else
                        showQuestion = false;
                }
                else
                {
                    showQuestion = true;
                }

                if (showQuestion)
                {
                    _pmodel.Button_Click(TaskPad1x10ForCCPresentation.TaskPad1x10ForCCButtons.Button12, out _focusCapturedByAction);

                    if (!_focusCapturedByAction)
                        this._invoiceUI.SetFocusToBarcode();
                }
            }
            catch (Exception exc)
            {
                bool rethrow = ExceptionPolicy.HandleException(exc, "WinFormUIPolicy");
                if (rethrow)
                {
                    throw;
                }
            }
        }


        /// <summary>
        /// Releases only the designer container. The presentation model is disposed separately
        /// through ViewPart_Closing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Builds a 256 by 569 pixel layout: a header panel docked to the top with a height of 27,
        /// and the sizer filling the rest from y 27 with a height of 542, since 27 + 542 = 569. The
        /// sizer is added before the panel, so docking places the panel first and the Fill sizer
        /// takes only the space below it. Buttons are about 44 pixels apart, for example y 5 and
        /// then 49, with a height of 40 or 39. The placeholder captions are replaced once the Text
        /// bindings are applied on showing.
        /// </summary>
        private void InitializeComponent()
        {
            System.Drawing.Drawing2D.Blend blend1 = new System.Drawing.Drawing2D.Blend();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TaskPad1x10ForCC));
            this.label1 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.c1Sizer1 = new C1.Win.C1Sizer.C1Sizer();
            this.taskPadButton11 = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.taskPadButton12 = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.taskPadButton10 = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.taskPadButton9 = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.taskPadButton8 = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.taskPadButton7 = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.taskPadButton1 = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.taskPadButton2 = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.taskPadButton3 = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.taskPadButton4 = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.taskPadButton5 = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.taskPadButton6 = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1Sizer1)).BeginInit();
            this.c1Sizer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Location = new System.Drawing.Point(3, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(169, 17);
            this.label1.TabIndex = 0;
            this.label1.Text = "Collection Centre Taskpad";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(172)))), ((int)(((byte)(208)))), ((int)(((byte)(179)))));
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(256, 27);
            this.panel1.TabIndex = 53;
            // 
            // c1Sizer1
            // 
            this.c1Sizer1.BackColor = System.Drawing.Color.White;
            this.c1Sizer1.Border.Color = System.Drawing.Color.DarkGray;
            this.c1Sizer1.Border.Corners = new C1.Win.C1Sizer.Corners(((byte)(2)), ((byte)(2)), ((byte)(2)), ((byte)(2)));
            this.c1Sizer1.Border.Thickness = new System.Windows.Forms.Padding(1);
            this.c1Sizer1.Controls.Add(this.taskPadButton11);
            this.c1Sizer1.Controls.Add(this.taskPadButton12);
            this.c1Sizer1.Controls.Add(this.taskPadButton10);
            this.c1Sizer1.Controls.Add(this.taskPadButton9);
            this.c1Sizer1.Controls.Add(this.taskPadButton8);
            this.c1Sizer1.Controls.Add(this.taskPadButton7);
            this.c1Sizer1.Controls.Add(this.taskPadButton1);
            this.c1Sizer1.Controls.Add(this.taskPadButton2);
            this.c1Sizer1.Controls.Add(this.taskPadButton3);
            this.c1Sizer1.Controls.Add(this.taskPadButton4);
            this.c1Sizer1.Controls.Add(this.taskPadButton5);
            this.c1Sizer1.Controls.Add(this.taskPadButton6);
            this.c1Sizer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1Sizer1.Gradient.BackColor2 = System.Drawing.Color.LightSteelBlue;
            blend1.Factors = new float[] {
        0F,
        1F};
            blend1.Positions = new float[] {
        0F,
        1F};
            this.c1Sizer1.Gradient.Blend = blend1;
            this.c1Sizer1.Gradient.Mode = C1.Win.C1Sizer.GradientMode.Vertical;
            this.c1Sizer1.GridDefinition = resources.GetString("c1Sizer1.GridDefinition");
            this.c1Sizer1.Location = new System.Drawing.Point(0, 27);
            this.c1Sizer1.Name = "c1Sizer1";
            this.c1Sizer1.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this.c1Sizer1.Size = new System.Drawing.Size(256, 542);
            this.c1Sizer1.TabIndex = 54;
            this.c1Sizer1.TabStop = false;
            this.c1Sizer1.Text = "c1Sizer1";
            // 
            // taskPadButton11
            // 
            this.taskPadButton11.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.taskPadButton11.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.taskPadButton11.Location = new System.Drawing.Point(7, 443);
            this.taskPadButton11.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.taskPadButton11.Name = "taskPadButton11";
            this.taskPadButton11.Size = new System.Drawing.Size(242, 40);
            this.taskPadButton11.TabIndex = 76;
            this.taskPadButton11.Text = "Taskpad Button 11";
            this.taskPadButton11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.taskPadButton11.UseVisualStyleBackColor = true;
            this.taskPadButton11.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2016Colorful;
            this.taskPadButton11.Click += new System.EventHandler(this.taskPadButton11_Click);
            // 
            // taskPadButton12
            // 
            this.taskPadButton12.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.taskPadButton12.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.taskPadButton12.Location = new System.Drawing.Point(7, 487);
            this.taskPadButton12.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.taskPadButton12.Name = "taskPadButton12";
            this.taskPadButton12.Size = new System.Drawing.Size(242, 40);
            this.taskPadButton12.TabIndex = 75;
            this.taskPadButton12.Text = "Taskpad Button 12";
            this.taskPadButton12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.taskPadButton12.UseVisualStyleBackColor = true;
            this.taskPadButton12.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2016Colorful;
            this.taskPadButton12.Click += new System.EventHandler(this.taskPadButton12_Click);
            // 
            // taskPadButton10
            // 
            this.taskPadButton10.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.taskPadButton10.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.taskPadButton10.Location = new System.Drawing.Point(7, 399);
            this.taskPadButton10.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.taskPadButton10.Name = "taskPadButton10";
            this.taskPadButton10.Size = new System.Drawing.Size(242, 40);
            this.taskPadButton10.TabIndex = 73;
            this.taskPadButton10.Text = "Taskpad Button 10";
            this.taskPadButton10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.taskPadButton10.UseVisualStyleBackColor = true;
            this.taskPadButton10.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2016Colorful;
            this.taskPadButton10.Click += new System.EventHandler(this.taskPadButton10_Click);
            // 
            // taskPadButton9
            // 
            this.taskPadButton9.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.taskPadButton9.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.taskPadButton9.Location = new System.Drawing.Point(7, 355);
            this.taskPadButton9.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.taskPadButton9.Name = "taskPadButton9";
            this.taskPadButton9.Size = new System.Drawing.Size(242, 40);
            this.taskPadButton9.TabIndex = 72;
            this.taskPadButton9.Text = "Taskpad Button 9";
            this.taskPadButton9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.taskPadButton9.UseVisualStyleBackColor = true;
            this.taskPadButton9.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2016Colorful;
            this.taskPadButton9.Click += new System.EventHandler(this.taskPadButton9_Click);
            // 
            // taskPadButton8
            // 
            this.taskPadButton8.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.taskPadButton8.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.taskPadButton8.Location = new System.Drawing.Point(7, 312);
            this.taskPadButton8.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.taskPadButton8.Name = "taskPadButton8";
            this.taskPadButton8.Size = new System.Drawing.Size(242, 39);
            this.taskPadButton8.TabIndex = 71;
            this.taskPadButton8.Text = "Taskpad Button 8";
            this.taskPadButton8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.taskPadButton8.UseVisualStyleBackColor = true;
            this.taskPadButton8.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2016Colorful;
            this.taskPadButton8.Click += new System.EventHandler(this.taskPadButton8_Click);
            // 
            // taskPadButton7
            // 
            this.taskPadButton7.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.taskPadButton7.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.taskPadButton7.Location = new System.Drawing.Point(7, 268);
            this.taskPadButton7.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.taskPadButton7.Name = "taskPadButton7";
            this.taskPadButton7.Size = new System.Drawing.Size(242, 40);
            this.taskPadButton7.TabIndex = 70;
            this.taskPadButton7.Text = "Taskpad Button 7";
            this.taskPadButton7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.taskPadButton7.UseVisualStyleBackColor = true;
            this.taskPadButton7.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2016Colorful;
            this.taskPadButton7.Click += new System.EventHandler(this.taskPadButton7_Click);
            // 
            // taskPadButton1
            // 
            this.taskPadButton1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.taskPadButton1.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.taskPadButton1.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.taskPadButton1.Location = new System.Drawing.Point(7, 5);
            this.taskPadButton1.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.taskPadButton1.Name = "taskPadButton1";
            this.taskPadButton1.Size = new System.Drawing.Size(242, 40);
            this.taskPadButton1.TabIndex = 64;
            this.taskPadButton1.Text = "Taskpad Button 1";
            this.taskPadButton1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.taskPadButton1.UseVisualStyleBackColor = true;
            this.taskPadButton1.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2016Colorful;
            this.taskPadButton1.Click += new System.EventHandler(this.taskPadButton1_Click);
            // 
            // taskPadButton2
            // 
            this.taskPadButton2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.taskPadButton2.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.taskPadButton2.Location = new System.Drawing.Point(7, 49);
            this.taskPadButton2.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.taskPadButton2.Name = "taskPadButton2";
            this.taskPadButton2.Size = new System.Drawing.Size(242, 40);
            this.taskPadButton2.TabIndex = 65;
            this.taskPadButton2.Text = "Taskpad Button 2";
            this.taskPadButton2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.taskPadButton2.UseVisualStyleBackColor = true;
            this.taskPadButton2.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2016Colorful;
            this.taskPadButton2.Click += new System.EventHandler(this.taskPadButton2_Click);
            // 
            // taskPadButton3
            // 
            this.taskPadButton3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.taskPadButton3.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.taskPadButton3.Location = new System.Drawing.Point(7, 93);
            this.taskPadButton3.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.taskPadButton3.Name = "taskPadButton3";
            this.taskPadButton3.Size = new System.Drawing.Size(242, 39);
            this.taskPadButton3.TabIndex = 66;
            this.taskPadButton3.Text = "Taskpad Button 3";
            this.taskPadButton3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.taskPadButton3.UseVisualStyleBackColor = true;
            this.taskPadButton3.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2016Colorful;
            this.taskPadButton3.Click += new System.EventHandler(this.taskPadButton3_Click);
            // 
            // taskPadButton4
            // 
            this.taskPadButton4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.taskPadButton4.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.taskPadButton4.Location = new System.Drawing.Point(7, 136);
            this.taskPadButton4.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.taskPadButton4.Name = "taskPadButton4";
            this.taskPadButton4.Size = new System.Drawing.Size(242, 40);
            this.taskPadButton4.TabIndex = 67;
            this.taskPadButton4.Text = "Taskpad Button 4";
            this.taskPadButton4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.taskPadButton4.UseVisualStyleBackColor = true;
            this.taskPadButton4.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2016Colorful;
            this.taskPadButton4.Click += new System.EventHandler(this.taskPadButton4_Click);
            // 
            // taskPadButton5
            // 
            this.taskPadButton5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.taskPadButton5.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.taskPadButton5.Location = new System.Drawing.Point(7, 180);
            this.taskPadButton5.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.taskPadButton5.Name = "taskPadButton5";
            this.taskPadButton5.Size = new System.Drawing.Size(242, 40);
            this.taskPadButton5.TabIndex = 68;
            this.taskPadButton5.Text = "Taskpad Button 5";
            this.taskPadButton5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.taskPadButton5.UseVisualStyleBackColor = true;
            this.taskPadButton5.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2016Colorful;
            this.taskPadButton5.Click += new System.EventHandler(this.taskPadButton5_Click);
            // 
            // taskPadButton6
            // 
            this.taskPadButton6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.taskPadButton6.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.taskPadButton6.Location = new System.Drawing.Point(7, 224);
            this.taskPadButton6.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.taskPadButton6.Name = "taskPadButton6";
            this.taskPadButton6.Size = new System.Drawing.Size(242, 40);
            this.taskPadButton6.TabIndex = 69;
            this.taskPadButton6.Text = "Taskpad Button 6";
            this.taskPadButton6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.taskPadButton6.UseVisualStyleBackColor = true;
            this.taskPadButton6.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2016Colorful;
            this.taskPadButton6.Click += new System.EventHandler(this.taskPadButton6_Click);
            // 
            // TaskPad1x10ForCC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.c1Sizer1);
            this.Controls.Add(this.panel1);
            this.Name = "TaskPad1x10ForCC";
            this.Size = new System.Drawing.Size(256, 569);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1Sizer1)).EndInit();
            this.c1Sizer1.ResumeLayout(false);
            this.ResumeLayout(false);
            
            }
    }
}
