/*
 * Shows a column of eight task-pad buttons for the delivery-slip screen and forwards each click to
 * a presentation model. The model supplies each button's text and enabled state, plus the view's
 * DisplayName, through data bindings built when the view is shown and rebuilt whenever the model
 * raises DataBindingChanged. A click calls the model's Button_Click with the matching enum value.
 * The model reports through an out flag whether it took focus, and if it did not, focus goes back
 * to the barcode entry on the owning Invoice view. Closing the view unsubscribes, clears the
 * bindings and disposes the model.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;

using VeldeBex.Windows.Forms.Composite;

using IXLEDEX.POS.Invoice.UI.Presentation;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

namespace IXLEDEX.POS.Invoice.UI
{
    public class TaskPad1x10ForDS : ViewPart
    {
        #region Constructor
        //Constructor for presenter
        public TaskPad1x10ForDS(TaskPad1x10ForDSPresentation pmodel, Invoice deliverySlipUI)
        {
            // InitializeComponent must run first so the buttons exist; only the event subscription
            // happens here, and the bindings themselves wait until ViewPart_Showing.
            InitializeComponent();
            _pmodel = pmodel;
            _deliverySlipUI = deliverySlipUI;
            BindToPresentationModel();
        }
        #endregion

        /// <summary>
        /// Source of button text, enabled state and click handling; set to null by
        /// UnbindFromPresentationModel.
        /// </summary>
        private TaskPad1x10ForDSPresentation _pmodel;
        /// <summary>
        /// Owning Invoice view, used after a click to stop its search mode and to return focus to
        /// its barcode entry.
        /// </summary>
        private Invoice _deliverySlipUI;
      
        #region MethodsAndFunctions

        private void BindToPresentationModel()
        {
            // With a null model no handler is attached and the view stays unbound.
            if (_pmodel == null)
                return;
            _pmodel.DataBindingChanged += new EventHandler<VeldeBex.DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
           
        }

        private void UnbindFromPresentationModel()
        {
            if (_pmodel == null)
                return;
            // Removing with a new delegate instance works because delegate equality compares
            // target and method, so the handler added in BindToPresentationModel is detached.
            _pmodel.DataBindingChanged -= new EventHandler<VeldeBex.DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
           
            VeldeBex.Windows.Forms.WindowsHelper.ClearDataBinding(this);
            // The view owns the model: it is disposed and the field cleared, so a second call
            // returns at the null check.
            _pmodel.Dispose();
            _pmodel = null;
        }

        private void SetDataBinding()
        {
            try
            {
               
                // Bindings are cleared before being added, so each call, whether from showing or
                // from DataBindingChanged, starts from the same state.
                VeldeBex.Windows.Forms.WindowsHelper.ClearDataBinding(this);

                // Button N's Text follows the model's ButtonN_Text property; for example,
                // taskPadButton3 reads Button3_Text.
                VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(taskPadButton1, _pmodel, "Text", "Button1_Text");
                VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(taskPadButton2, _pmodel, "Text", "Button2_Text");
                VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(taskPadButton3, _pmodel, "Text", "Button3_Text");
                VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(taskPadButton4, _pmodel, "Text", "Button4_Text");
                VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(taskPadButton5, _pmodel, "Text", "Button5_Text");
                VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(taskPadButton6, _pmodel, "Text", "Button6_Text");
                VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(taskPadButton7, _pmodel, "Text", "Button7_Text");
                VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(taskPadButton8, _pmodel, "Text", "Button8_Text");

                // Enabled is bound the same way, so the model decides which of the eight buttons
                // can be clicked.
                VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(taskPadButton1, _pmodel, "Enabled", "Button1_Enabled");
                VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(taskPadButton2, _pmodel, "Enabled", "Button2_Enabled");
                VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(taskPadButton3, _pmodel, "Enabled", "Button3_Enabled");
                VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(taskPadButton4, _pmodel, "Enabled", "Button4_Enabled");
                VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(taskPadButton5, _pmodel, "Enabled", "Button5_Enabled");
                VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(taskPadButton6, _pmodel, "Enabled", "Button6_Enabled");
                VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(taskPadButton7, _pmodel, "Enabled", "Button7_Enabled");
                VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(taskPadButton8, _pmodel, "Enabled", "Button8_Enabled");

                // The view's own DisplayName also comes from the model.
                VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this, _pmodel, "DisplayName", "DisplayName");

            }
            catch (Exception)
            {
                // The bare rethrow keeps the stack trace; ViewPart_Showing then passes the
                // exception to the exception policy.
                throw;
            }

        }

        /// <summary>
        /// Delegates entirely to the model's dirty state.
        /// </summary>
        public override bool IsDirty
        {
            get
            {
                return _pmodel.IsDirty;
            }
        }

        #endregion

        #region EventHandlers

        protected override void ViewPart_Showing()
        {
            try
            {
                SetDataBinding();
            }
            catch (Exception e)
            {
                // HandleException applies the named Enterprise Library policy and returns true
                // when that policy asks for a rethrow; otherwise the exception ends here.
                bool rethrow = ExceptionPolicy.HandleException(e, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        protected override void ViewPart_Closing()
        {
            // Detaches the handler, clears the bindings and disposes the model.
            UnbindFromPresentationModel();
        }

        /// <summary>
        /// No regions, actions or parent key handling: these overrides of the base view part have
        /// empty bodies.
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
        #endregion

        /// <summary>
        /// Shared by all eight click handlers. Each Button_Click call overwrites it through its out
        /// parameter and it is read right afterwards, so no value carries over between clicks.
        /// </summary>
        private bool _focusCapturedByAction = false;

        /// <summary>
        /// Rebuilds every binding whenever the model raises the event; exceptions from here are not
        /// routed through the exception policy.
        /// </summary>
        private void _pmodel_DataBindingChanged(object sender, VeldeBex.DataBindingChangedEventArgs e)
        {
            SetDataBinding();
        }

        #region Event Handlers
        private void taskPadButton1_Click(object sender, EventArgs e)
        {
            try
            {
                // The model performs the button's action and sets the out flag to true when that
                // action has moved focus elsewhere.
                this._pmodel.Button_Click(TaskPad1x10ForDSPresentation.TaskPad1x10ForDSButtons.Button1 , out _focusCapturedByAction);

                // Focus returns to the barcode entry only when the model left focus alone.
                if (!_focusCapturedByAction) _deliverySlipUI.SetFocusToBarcode();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        private void taskPadButton2_Click(object sender, EventArgs e)
        {
            try
            {
                this._pmodel.Button_Click(TaskPad1x10ForDSPresentation.TaskPad1x10ForDSButtons.Button2,out _focusCapturedByAction);

                if (!_focusCapturedByAction) _deliverySlipUI.SetFocusToBarcode();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        private void taskPadButton3_Click(object sender, EventArgs e)
        {
            try
            {
                this._pmodel.Button_Click(TaskPad1x10ForDSPresentation.TaskPad1x10ForDSButtons.Button3,out _focusCapturedByAction);
                if (!_focusCapturedByAction) _deliverySlipUI.SetFocusToBarcode();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        private void taskPadButton4_Click(object sender, EventArgs e)
        {
            try
            {
                this._pmodel.Button_Click(TaskPad1x10ForDSPresentation.TaskPad1x10ForDSButtons.Button4,out _focusCapturedByAction);

                if (!_focusCapturedByAction) _deliverySlipUI.SetFocusToBarcode();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        private void taskPadButton5_Click(object sender, EventArgs e)
        {
            try
            {
                this._pmodel.Button_Click(TaskPad1x10ForDSPresentation.TaskPad1x10ForDSButtons.Button5,out _focusCapturedByAction);

                // Button 5 also clears the model's dictionary and stops search mode. These steps
                // run after Button_Click, so the action still sees the dictionary filled.
                _pmodel.ClearDictionaryOnBillClear();
                _deliverySlipUI.StopSearchMode();
                if (!_focusCapturedByAction) _deliverySlipUI.SetFocusToBarcode();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        private void taskPadButton6_Click(object sender, EventArgs e)
        {
            try
            {
                this._pmodel.Button_Click(TaskPad1x10ForDSPresentation.TaskPad1x10ForDSButtons.Button6,out _focusCapturedByAction);
                // Buttons 6 to 8 stop search mode after their action, whereas buttons 1 to 4 leave
                // it as it is.
                _deliverySlipUI.StopSearchMode();
                if (!_focusCapturedByAction) _deliverySlipUI.SetFocusToBarcode();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        private void taskPadButton7_Click(object sender, EventArgs e)
        {
            try
            {
                this._pmodel.Button_Click(TaskPad1x10ForDSPresentation.TaskPad1x10ForDSButtons.Button7 ,out _focusCapturedByAction);
                _deliverySlipUI.StopSearchMode();
              
                if (!_focusCapturedByAction) _deliverySlipUI.SetFocusToBarcode();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        private void taskPadButton8_Click(object sender, EventArgs e)
        {
            try
            {
                this._pmodel.Button_Click(TaskPad1x10ForDSPresentation.TaskPad1x10ForDSButtons.Button8,out _focusCapturedByAction);
                // Same sequence as buttons 6 and 7: the action, then ending search mode, then
                // restoring focus unless it was captured.
                _deliverySlipUI.StopSearchMode();
                if (!_focusCapturedByAction) _deliverySlipUI.SetFocusToBarcode();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        #endregion Event Handlers

        #region Component Designer generated code

        /// <summary>
        /// Container for designer components, released in Dispose; the model is disposed separately
        /// when the view closes.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel1;
        private C1.Win.C1Sizer.C1Sizer c1Sizer1;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button taskPadButton1;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button taskPadButton2;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button taskPadButton3;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button taskPadButton4;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button taskPadButton5;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button taskPadButton7;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button taskPadButton6;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button taskPadButton8;

        /// <summary>
        /// Only the designer container is disposed here; _pmodel is disposed in
        /// UnbindFromPresentationModel.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: a 27-pixel title panel docked at the top and a sizer filling the
        /// remaining 516 pixels of the 543-pixel height. The sizer holds eight 242x40 buttons at
        /// x=7, spaced 44 pixels apart (y = 5, 49, ..., 313), with tab indexes 64 to 71. Each
        /// button's Click is wired to its handler here, and the sizer's grid is read from the
        /// resource file.
        /// </summary>
        private void InitializeComponent()
        {
            System.Drawing.Drawing2D.Blend blend1 = new System.Drawing.Drawing2D.Blend();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TaskPad1x10ForDS));
            this.label1 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.c1Sizer1 = new C1.Win.C1Sizer.C1Sizer();
            this.taskPadButton8 = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.taskPadButton7 = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.taskPadButton6 = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.taskPadButton1 = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.taskPadButton2 = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.taskPadButton3 = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.taskPadButton4 = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.taskPadButton5 = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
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
            this.label1.Size = new System.Drawing.Size(141, 17);
            this.label1.TabIndex = 0;
            this.label1.Text = "Delivery Slip Taskpad";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Tan;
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
            this.c1Sizer1.Border.Corners = new C1.Win.C1Sizer.Corners(2, 2, 2, 2);
            this.c1Sizer1.Border.Thickness = new System.Windows.Forms.Padding(1);
            this.c1Sizer1.Controls.Add(this.taskPadButton8);
            this.c1Sizer1.Controls.Add(this.taskPadButton7);
            this.c1Sizer1.Controls.Add(this.taskPadButton6);
            this.c1Sizer1.Controls.Add(this.taskPadButton1);
            this.c1Sizer1.Controls.Add(this.taskPadButton2);
            this.c1Sizer1.Controls.Add(this.taskPadButton3);
            this.c1Sizer1.Controls.Add(this.taskPadButton4);
            this.c1Sizer1.Controls.Add(this.taskPadButton5);
            this.c1Sizer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1Sizer1.Gradient.BackColor2 = System.Drawing.Color.LightSteelBlue;
            blend1.Factors = new float[] { 0F, 1F };
            blend1.Positions = new float[] { 0F, 1F };
            this.c1Sizer1.Gradient.Blend = blend1;
            this.c1Sizer1.Gradient.Mode = C1.Win.C1Sizer.GradientMode.Vertical;
            this.c1Sizer1.GridDefinition = resources.GetString("c1Sizer1.GridDefinition");
            this.c1Sizer1.Location = new System.Drawing.Point(0, 27);
            this.c1Sizer1.Name = "c1Sizer1";
            this.c1Sizer1.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this.c1Sizer1.Size = new System.Drawing.Size(256, 516);
            this.c1Sizer1.TabIndex = 54;
            this.c1Sizer1.TabStop = false;
            this.c1Sizer1.Text = "c1Sizer1";
            // 
            // taskPadButton8
            // 
            this.taskPadButton8.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.taskPadButton8.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.taskPadButton8.Location = new System.Drawing.Point(7, 313);
            this.taskPadButton8.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.taskPadButton8.Name = "taskPadButton8";
            this.taskPadButton8.Size = new System.Drawing.Size(242, 40);
            this.taskPadButton8.TabIndex = 71;
            this.taskPadButton8.Text = "Taskpad Button 8";
            this.taskPadButton8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.taskPadButton8.UseVisualStyleBackColor = true;
            this.taskPadButton8.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.taskPadButton8.Click += new System.EventHandler(this.taskPadButton8_Click);
            // 
            // taskPadButton7
            // 
            this.taskPadButton7.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.taskPadButton7.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.taskPadButton7.Location = new System.Drawing.Point(7, 269);
            this.taskPadButton7.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.taskPadButton7.Name = "taskPadButton7";
            this.taskPadButton7.Size = new System.Drawing.Size(242, 40);
            this.taskPadButton7.TabIndex = 70;
            this.taskPadButton7.Text = "Taskpad Button 7";
            this.taskPadButton7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.taskPadButton7.UseVisualStyleBackColor = true;
            this.taskPadButton7.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.taskPadButton7.Click += new System.EventHandler(this.taskPadButton7_Click);
            // 
            // taskPadButton6
            // 
            this.taskPadButton6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.taskPadButton6.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.taskPadButton6.Location = new System.Drawing.Point(7, 225);
            this.taskPadButton6.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.taskPadButton6.Name = "taskPadButton6";
            this.taskPadButton6.Size = new System.Drawing.Size(242, 40);
            this.taskPadButton6.TabIndex = 69;
            this.taskPadButton6.Text = "Taskpad Button 6";
            this.taskPadButton6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.taskPadButton6.UseVisualStyleBackColor = true;
            this.taskPadButton6.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.taskPadButton6.Click += new System.EventHandler(this.taskPadButton6_Click);
            // 
            // taskPadButton1
            // 
            this.taskPadButton1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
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
            this.taskPadButton1.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.taskPadButton1.Click += new System.EventHandler(this.taskPadButton1_Click);
            // 
            // taskPadButton2
            // 
            this.taskPadButton2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.taskPadButton2.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.taskPadButton2.Location = new System.Drawing.Point(7, 49);
            this.taskPadButton2.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.taskPadButton2.Name = "taskPadButton2";
            this.taskPadButton2.Size = new System.Drawing.Size(242, 40);
            this.taskPadButton2.TabIndex = 65;
            this.taskPadButton2.Text = "Taskpad Button 2";
            this.taskPadButton2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.taskPadButton2.UseVisualStyleBackColor = true;
            this.taskPadButton2.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.taskPadButton2.Click += new System.EventHandler(this.taskPadButton2_Click);
            // 
            // taskPadButton3
            // 
            this.taskPadButton3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.taskPadButton3.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.taskPadButton3.Location = new System.Drawing.Point(7, 93);
            this.taskPadButton3.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.taskPadButton3.Name = "taskPadButton3";
            this.taskPadButton3.Size = new System.Drawing.Size(242, 40);
            this.taskPadButton3.TabIndex = 66;
            this.taskPadButton3.Text = "Taskpad Button 3";
            this.taskPadButton3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.taskPadButton3.UseVisualStyleBackColor = true;
            this.taskPadButton3.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.taskPadButton3.Click += new System.EventHandler(this.taskPadButton3_Click);
            // 
            // taskPadButton4
            // 
            this.taskPadButton4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.taskPadButton4.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.taskPadButton4.Location = new System.Drawing.Point(7, 137);
            this.taskPadButton4.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.taskPadButton4.Name = "taskPadButton4";
            this.taskPadButton4.Size = new System.Drawing.Size(242, 40);
            this.taskPadButton4.TabIndex = 67;
            this.taskPadButton4.Text = "Taskpad Button 4";
            this.taskPadButton4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.taskPadButton4.UseVisualStyleBackColor = true;
            this.taskPadButton4.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.taskPadButton4.Click += new System.EventHandler(this.taskPadButton4_Click);
            // 
            // taskPadButton5
            // 
            this.taskPadButton5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.taskPadButton5.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.taskPadButton5.Location = new System.Drawing.Point(7, 181);
            this.taskPadButton5.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.taskPadButton5.Name = "taskPadButton5";
            this.taskPadButton5.Size = new System.Drawing.Size(242, 40);
            this.taskPadButton5.TabIndex = 68;
            this.taskPadButton5.Text = "Taskpad Button 5";
            this.taskPadButton5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.taskPadButton5.UseVisualStyleBackColor = true;
            this.taskPadButton5.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.taskPadButton5.Click += new System.EventHandler(this.taskPadButton5_Click);
            // 
            // TaskPad1x10ForDS
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.c1Sizer1);
            this.Controls.Add(this.panel1);
            this.Name = "TaskPad1x10ForDS";
            this.Size = new System.Drawing.Size(256, 543);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1Sizer1)).EndInit();
            this.c1Sizer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
