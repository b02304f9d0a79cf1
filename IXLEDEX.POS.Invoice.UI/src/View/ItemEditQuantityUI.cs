/*
 * Edits a sale item's quantity through a presentation model. The numeric box is bound to the
 * model's ItemQuantity and the view's DisplayName to the model's, and both are rebound whenever
 * the model raises DataBindingChanged. OK calls EditQty(false); if that throws
 * ItemInsufficientStockException, the item's negative-stock setting, or the policy it defers to,
 * decides whether to ask the user, block the edit, or retry with EditQty(true). After that
 * handling the view is removed from its region unless an exception is rethrown. Closing the view
 * detaches the handler, clears its bindings and disposes the model, so this view owns the model it
 * was given.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using IXLEDEX.POS.Invoice.UI.Presentation;
using IXLEDEX.Common;
using NPOS.Types;
using NPOS.Types.ItemMaster;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.POS.Invoice.UI
{
	public class ItemEditQuantityUI : ViewPart
	{
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private Microsoft.Practices.EnterpriseLibrary.Validation.Integration.WinForms.ValidationProvider validationProvider1;
        private Panel panel1;
        private Label label2;
        private C1.Win.C1Sizer.C1Sizer c1Sizer1;
        private GroupBox groupBox1;
        private Label label3;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnCancel;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnOK;
        private Label label1;
        private VeldeBex.Windows.Forms.Controls.VeldeBexNumericEdit txtItemPrice;
        private ItemEditQuantityPresentation _pmodel;

        public ItemEditQuantityUI(ItemEditQuantityPresentation pmodel)
		{
			InitializeComponent();

            _pmodel = pmodel;
            // Only subscribes here; the controls are first bound in ViewPart_Showing.
            BindToPresentationModel();
		}

        private void BindToPresentationModel()
        {
            // A null model leaves the view unbound, and both bind and unbind then do nothing.
            if (_pmodel == null)
                return;

            _pmodel.DataBindingChanged += _pmodel_DataBindingChanged;
        }

        private void UnbindFromPresentationModel()
        {
            if (_pmodel == null)
                return;

            // The handler is detached and the bindings cleared before the model is disposed, so no
            // binding still refers to it afterwards.
            _pmodel.DataBindingChanged -= _pmodel_DataBindingChanged;

            WindowsHelper.ClearDataBinding(this);
            _pmodel.Dispose();
            _pmodel = null;
        }

        private void SetDataBinding()
        {
            // Clearing first matters because this runs again on every DataBindingChanged, and
            // WinForms throws when a second binding is added for the same property.
            WindowsHelper.ClearDataBinding(this);

            txtItemPrice.CustomFormat = AppContext.NumberFormatQuantity;
            // The numeric box is named for price but is bound to the quantity, using the quantity
            // number format set on the line above.
            txtItemPrice.DataBindings.Add("Value", _pmodel, "ItemQuantity", true);

            DataBindings.Add("DisplayName", _pmodel, "DisplayName");
        }

        public override bool IsDirty
        {
            get { return _pmodel.IsDirty; }
        }

        protected override void ViewPart_Closing()
        {
            UnbindFromPresentationModel();
        }

        protected override void Register_Regions()
        {
        }

        protected override void Unregister_Regions()
        {
        }

        protected override void Register_Actions()
        {
        }

        protected override void ViewPart_Showing()
        {
            try
            {
                SetDataBinding();
                this.Focus();
            }
            catch (Exception ex)
            {
                // The exception policy decides whether the error is rethrown or only handled.
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e)
        {
            // Escape behaves like Cancel, while Enter moves focus to the next control instead of
            // pressing OK.
            if (e.KeyCode == Keys.Escape)
                this.btnCancel_Click(this.btnCancel, EventArgs.Empty);

            if (e.KeyCode == Keys.Return)
                System.Windows.Forms.SendKeys.Send("{TAB}");
        }

        #region Event Handlers

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // EditQty(true) is reached only in the catch below, after the stock check has been
                // accepted.
                _pmodel.EditQty(false);
                // Removed here only when the first edit succeeds.
                HostRegion.RemoveView(RegisteredName);
            }
            catch (ItemInsufficientStockException ex)
            {
                ItemInfo itemInfo = ItemInfo.Get(_pmodel.BarCode);
                string comparison = string.Empty;
                // For non-inventory items nothing is retried or shown, and the view is still
                // removed below.
                if (itemInfo.IsInventoryItem)
                {
                    // "Policy" defers to the NegativeStockCheckMode setting. Only "Warn", "Stop"
                    // and "Ignore" are copied; any other value leaves comparison empty, which
                    // skips every branch below.
                    if (itemInfo.NegativeStockAlert == "Policy")
                    {
                        comparison = VeldeBex.Security.Business.PolicySettingReader.Read("NegativeStockCheckMode").ToString();
                    }
                    else
                    {
                        if (itemInfo.NegativeStockAlert == "Warn")
                            comparison = "Warn";
                        if (itemInfo.NegativeStockAlert == "Stop")
                            comparison = "Stop";
                        if (itemInfo.NegativeStockAlert == "Ignore")
                            comparison = "Ignore";
                    }
                    if (comparison == "Warn")
                    {
                        string message = string.Format(AppContext.ResourceManager.GetString("Generic_NegativeStockAlert_ItemInsufficientStockWarn"), ex.StockInHand);
                        // Yes retries the edit with true; No leaves the quantity unchanged.
                        if(WindowsHelper.ShowMessage(message, MessageBoxIcon.Warning, MessageBoxButtons.YesNo)==DialogResult.Yes)
                        {
                            try
                            {
                                _pmodel.EditQty(true);
                            }
                            catch (Exception editEx)
                            {
                                bool rethrow = ExceptionPolicy.HandleException(editEx, "WinFormUIPolicy");
                                if (rethrow) throw;
                            }
                        }
                    }

                    else
                    {
                        // Stop only informs the user, and the quantity is not changed.
                        if (comparison == "Stop")
                        {
                            string message = string.Format(AppContext.ResourceManager.GetString("Generic_NegativeStockAlert_ItemInsufficientStockBlock"), ex.StockInHand);
                            WindowsHelper.ShowMessage(message, MessageBoxIcon.Warning);

                        }
                        // Ignore retries with true without asking the user.
                        if (comparison == "Ignore")
                        {
                            try
                            {
                                _pmodel.EditQty(true);
                            }
                            catch (Exception editEx)
                            {
                                bool rethrow = ExceptionPolicy.HandleException(editEx, "WinFormUIPolicy");
                                if (rethrow) throw;
                            }
                        }

                    }

                }
                    // Runs after every stock-handling path, so the view closes even when the edit
                    // was blocked or declined.
                    HostRegion.RemoveView(RegisteredName);
            }
            catch (Exception ex)
            {
                
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }
        private void _pmodel_DataBindingChanged(object sender, DataBindingChangedEventArgs e)
        {
            SetDataBinding();
        }


        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Cancel removes the view without calling EditQty, so the model's quantity is never
            // applied.
            HostRegion.RemoveView(RegisteredName, true);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
			this.validationProvider1 = new Microsoft.Practices.EnterpriseLibrary.Validation.Integration.WinForms.ValidationProvider();
			this.panel1 = new System.Windows.Forms.Panel();
			this.label2 = new System.Windows.Forms.Label();
			this.c1Sizer1 = new C1.Win.C1Sizer.C1Sizer();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label3 = new System.Windows.Forms.Label();
			this.btnCancel = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
			this.btnOK = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
			this.label1 = new System.Windows.Forms.Label();
			this.txtItemPrice = new VeldeBex.Windows.Forms.Controls.VeldeBexNumericEdit();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.c1Sizer1)).BeginInit();
			this.c1Sizer1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtItemPrice)).BeginInit();
			this.SuspendLayout();
			// 
			// errorProvider1
			// 
			this.errorProvider1.ContainerControl = this;
			// 
			// validationProvider1
			// 
			this.validationProvider1.ErrorProvider = this.errorProvider1;
			this.validationProvider1.RulesetName = "";
			this.validationProvider1.SourceTypeName = "NPOS.Currency.UI.WinForm.Presentation.CurrencyPresentation,NPOS.Currency.UI.WinF" +
				"orm";
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(97)))), ((int)(((byte)(137)))));
			this.panel1.Controls.Add(this.label2);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(250, 27);
			this.panel1.TabIndex = 106;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(97)))), ((int)(((byte)(137)))));
			this.label2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label2.ForeColor = System.Drawing.Color.White;
			this.label2.Location = new System.Drawing.Point(3, 5);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(89, 16);
			this.label2.TabIndex = 1;
			this.label2.Text = "Edit Quantity";
			// 
			// c1Sizer1
			// 
			this.c1Sizer1.BackColor = System.Drawing.Color.White;
			this.c1Sizer1.Controls.Add(this.groupBox1);
			this.c1Sizer1.Controls.Add(this.label3);
			this.c1Sizer1.Controls.Add(this.btnCancel);
			this.c1Sizer1.Controls.Add(this.btnOK);
			this.c1Sizer1.Controls.Add(this.label1);
			this.c1Sizer1.Controls.Add(this.txtItemPrice);
			this.c1Sizer1.Dock = System.Windows.Forms.DockStyle.Fill;
			// 
			// 
			// 
			this.c1Sizer1.Gradient.BackColor2 = System.Drawing.Color.LightSteelBlue;
			System.Drawing.Drawing2D.Blend blend1 = new System.Drawing.Drawing2D.Blend();
			blend1.Factors = new float[] {
        0F,
        1F};
			blend1.Positions = new float[] {
        0F,
        1F};
			this.c1Sizer1.Gradient.Blend = blend1;
			this.c1Sizer1.Gradient.Mode = C1.Win.C1Sizer.GradientMode.ForwardDiagonal;
			this.c1Sizer1.GridDefinition = "93.4959349593496:False:False;" + "\t" + "96.8:False:False;";
			this.c1Sizer1.Location = new System.Drawing.Point(0, 27);
			this.c1Sizer1.Name = "c1Sizer1";
			this.c1Sizer1.Size = new System.Drawing.Size(250, 123);
			this.c1Sizer1.TabIndex = 107;
			this.c1Sizer1.TabStop = false;
			this.c1Sizer1.Text = "c1Sizer1";
			// 
			// groupBox1
			// 
			this.groupBox1.Location = new System.Drawing.Point(105, 13);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(140, 7);
			this.groupBox1.TabIndex = 151;
			this.groupBox1.TabStop = false;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(6, 10);
			this.label3.Margin = new System.Windows.Forms.Padding(3, 10, 3, 0);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(97, 13);
			this.label3.TabIndex = 150;
			this.label3.Text = "Enter item quantity:";
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.Location = new System.Drawing.Point(145, 82);
			this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(100, 30);
			this.btnCancel.TabIndex = 149;
			this.btnCancel.Text = "&Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.Location = new System.Drawing.Point(39, 82);
			this.btnOK.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(100, 30);
			this.btnOK.TabIndex = 147;
			this.btnOK.Text = "&OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(21, 42);
			this.label1.Margin = new System.Windows.Forms.Padding(3, 10, 3, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(49, 13);
			this.label1.TabIndex = 148;
			this.label1.Text = "Quantity:";
			// 
			// txtItemPrice
			// 
			this.txtItemPrice.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.txtItemPrice.ErrorInfo.ShowErrorMessage = false;
			this.txtItemPrice.FormatType = C1.Win.C1Input.FormatTypeEnum.UserDefinedFormat;
			this.txtItemPrice.Location = new System.Drawing.Point(95, 39);
			this.txtItemPrice.Name = "txtItemPrice";
			this.txtItemPrice.Size = new System.Drawing.Size(150, 20);
			this.txtItemPrice.TabIndex = 146;
			this.txtItemPrice.Tag = null;
			this.txtItemPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.txtItemPrice.VerticalAlign = C1.Win.C1Input.VerticalAlignEnum.Center;
			this.txtItemPrice.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.None;
			// 
			// ItemEditQuantityUI
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.c1Sizer1);
			this.Controls.Add(this.panel1);
			this.Name = "ItemEditQuantityUI";
			this.Size = new System.Drawing.Size(250, 150);
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.c1Sizer1)).EndInit();
			this.c1Sizer1.ResumeLayout(false);
			this.c1Sizer1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtItemPrice)).EndInit();
			this.ResumeLayout(false);

        }
        #endregion

    }
}
