/*
 * A WinForms view part for reconciling goods received by packet. The user picks or scans a packet,
 * scans item barcodes within it, chooses whether a scan counts toward received or damaged
 * quantity, adds line remarks and confirms. All state lives in the ItemReconcilePresentation
 * model; the view binds its controls to that model and passes Enter keystrokes and button clicks
 * to it. Bindings are built when the view is shown and rebuilt whenever the model raises
 * DataBindingChanged. On closing, the view releases the model's lock, drops its handler and
 * bindings, and disposes the model.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;

using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using C1.Win.C1FlexGrid;
using VeldeBex;
using VeldeBex.Windows.Forms;
using IXLEDEX.GoodReceive.UI.Presentation;

namespace IXLEDEX.GoodReceive.UI
{
    public class ItemReconcilation : ViewPart
    {
        #region Fields 

        private ItemReconcilePresentation _pmodel;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private Microsoft.Practices.EnterpriseLibrary.Validation.Integration.WinForms.ValidationProvider validationProvider1;
        private VeldeBex.Windows.Forms.Controls.VeldeBexPanel veldeBexPanel1;
        private VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid flexItems;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtPacketNo;
        private System.Windows.Forms.Label label3;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnCancel;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnOK;
        private System.Windows.Forms.TextBox txtItemBarcode;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton radDamageQty;
        private System.Windows.Forms.RadioButton radReceiveQty;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtLineRemarks;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnSelectUnreconciledItem;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnSelectUnreconciledPacket;
        /// <summary>
        /// Set when a packet number is passed in. After a successful reconcile, the view closes
        /// itself only in this mode.
        /// </summary>
        private bool _openedInEditPacketMode = false;
        private System.ComponentModel.IContainer components = null;

        #endregion Fields 

        #region Constructors (1) 

        public ItemReconcilation(ItemReconcilePresentation pmodel, string packetNo)
        {
            InitializeComponent();
            _pmodel = pmodel;
            // For example, "P1" gives true, while null or "" gives false. The packetNo value
            // itself is not stored or handed to the model here.
            _openedInEditPacketMode = !string.IsNullOrEmpty(packetNo);
            BindToPresentationModel();
            // These handlers push the typed or scanned text into the model when Enter is pressed.
            txtPacketNo.KeyPress += new KeyPressEventHandler(txtPacketNo_KeyPress);
            txtItemBarcode.KeyPress += new KeyPressEventHandler(txtItemBarcode_KeyPress);
        }

        #endregion Constructors 

        #region Properties (1) 

        public override bool IsDirty
        {
            // Dirty state comes entirely from the model. _pmodel is set to null once the view
            // closes.
            get { return _pmodel.IsDirty; }
        }

        #endregion Properties 

        #region Methods 

        private void BindToPresentationModel()
        {
            // With no model there is no subscription, so the bindings are never rebuilt by
            // DataBindingChanged.
            if (_pmodel == null) return;

            _pmodel.DataBindingChanged += new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Removes this view from its host region under its registered name. cmdOK_Click makes
            // the same call without the true argument.
            this.HostRegion.RemoveView(RegisteredName, true);
        }

        private void btnSelectUnreconciledPacket_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.LookupUnreconciledPacket();
                // After a packet is chosen, focus moves to the barcode box so the next scan goes
                // to an item.
                txtItemBarcode.Focus();
            }
            catch (Exception ex)
            {
                // The policy returns true when the exception should propagate, and the bare throw
                // keeps the original stack trace. Otherwise the exception is swallowed after
                // handling.
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        private void btnSelectUnreconciledItem_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.LookupUnreconciledItem();
                // Clears the barcode box after a lookup so the next scan starts empty.
                txtItemBarcode.Text = "";
                txtItemBarcode.Focus();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            try
            {
                // Reconcile reports whether it completed. Focus returns to the packet box either
                // way, ready for the next packet.
                bool done = _pmodel.Reconcile();

                txtPacketNo.Focus();

                // The view closes only when it was opened for a given packet and reconciling
                // finished. Otherwise it stays open for further packets.
                if (_openedInEditPacketMode && done)
                    this.HostRegion.RemoveView(RegisteredName);

            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider();
            this.validationProvider1 = new Microsoft.Practices.EnterpriseLibrary.Validation.Integration.WinForms.ValidationProvider();
            this.veldeBexPanel1 = new VeldeBex.Windows.Forms.Controls.VeldeBexPanel();
            this.btnSelectUnreconciledItem = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnSelectUnreconciledPacket = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.label6 = new System.Windows.Forms.Label();
            this.txtLineRemarks = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.radDamageQty = new System.Windows.Forms.RadioButton();
            this.radReceiveQty = new System.Windows.Forms.RadioButton();
            this.txtItemBarcode = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.flexItems = new VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid();
            this.label2 = new System.Windows.Forms.Label();
            this.txtPacketNo = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.btnCancel = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnOK = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.veldeBexPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flexItems)).BeginInit();
            this.SuspendLayout();
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // validationProvider1
            // 
            this.validationProvider1.DXErrorProvider = null;
            this.validationProvider1.ErrorProvider = this.errorProvider1;
            this.validationProvider1.RulesetName = "";
            this.validationProvider1.SourceTypeName = "VeldeBex.Security.UI.WinForm.Presentation.AppUserPresentation, VeldeBex.Security.UI" +
    ".WinForm";
            // 
            // veldeBexPanel1
            // 
            this.veldeBexPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.veldeBexPanel1.BackColor = System.Drawing.Color.Linen;
            this.veldeBexPanel1.BorderColor = System.Drawing.Color.DarkGray;
            this.veldeBexPanel1.Controls.Add(this.btnSelectUnreconciledItem);
            this.veldeBexPanel1.Controls.Add(this.btnSelectUnreconciledPacket);
            this.veldeBexPanel1.Controls.Add(this.label6);
            this.veldeBexPanel1.Controls.Add(this.txtLineRemarks);
            this.veldeBexPanel1.Controls.Add(this.label1);
            this.veldeBexPanel1.Controls.Add(this.radDamageQty);
            this.veldeBexPanel1.Controls.Add(this.radReceiveQty);
            this.veldeBexPanel1.Controls.Add(this.txtItemBarcode);
            this.veldeBexPanel1.Controls.Add(this.label4);
            this.veldeBexPanel1.Controls.Add(this.flexItems);
            this.veldeBexPanel1.Controls.Add(this.label2);
            this.veldeBexPanel1.Controls.Add(this.txtPacketNo);
            this.veldeBexPanel1.Controls.Add(this.label3);
            this.veldeBexPanel1.Location = new System.Drawing.Point(8, 8);
            this.veldeBexPanel1.Name = "veldeBexPanel1";
            this.veldeBexPanel1.Padding = new System.Windows.Forms.Padding(15);
            this.veldeBexPanel1.Size = new System.Drawing.Size(927, 574);
            this.veldeBexPanel1.TabIndex = 0;
            // 
            // btnSelectUnreconciledItem
            // 
            this.btnSelectUnreconciledItem.Location = new System.Drawing.Point(253, 42);
            this.btnSelectUnreconciledItem.Margin = new System.Windows.Forms.Padding(3, 15, 3, 15);
            this.btnSelectUnreconciledItem.Name = "btnSelectUnreconciledItem";
            this.btnSelectUnreconciledItem.Size = new System.Drawing.Size(23, 23);
            this.btnSelectUnreconciledItem.TabIndex = 3;
            this.btnSelectUnreconciledItem.Text = "...";
            this.btnSelectUnreconciledItem.UseVisualStyleBackColor = true;
            this.btnSelectUnreconciledItem.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnSelectUnreconciledItem.Click += new System.EventHandler(this.btnSelectUnreconciledItem_Click);
            // 
            // btnSelectUnreconciledPacket
            // 
            this.btnSelectUnreconciledPacket.Location = new System.Drawing.Point(253, 16);
            this.btnSelectUnreconciledPacket.Margin = new System.Windows.Forms.Padding(3, 15, 3, 15);
            this.btnSelectUnreconciledPacket.Name = "btnSelectUnreconciledPacket";
            this.btnSelectUnreconciledPacket.Size = new System.Drawing.Size(23, 23);
            this.btnSelectUnreconciledPacket.TabIndex = 1;
            this.btnSelectUnreconciledPacket.Text = "...";
            this.btnSelectUnreconciledPacket.UseVisualStyleBackColor = true;
            this.btnSelectUnreconciledPacket.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnSelectUnreconciledPacket.Click += new System.EventHandler(this.btnSelectUnreconciledPacket_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(18, 503);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(52, 13);
            this.label6.TabIndex = 152;
            this.label6.Text = "Remarks:";
            // 
            // txtLineRemarks
            // 
            this.txtLineRemarks.BackColor = System.Drawing.Color.White;
            this.txtLineRemarks.Location = new System.Drawing.Point(73, 500);
            this.txtLineRemarks.Multiline = true;
            this.txtLineRemarks.Name = "txtLineRemarks";
            this.txtLineRemarks.Size = new System.Drawing.Size(836, 56);
            this.txtLineRemarks.TabIndex = 6;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(288, 49);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(40, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Effects";
            // 
            // radDamageQty
            // 
            this.radDamageQty.AutoSize = true;
            this.radDamageQty.Location = new System.Drawing.Point(435, 47);
            this.radDamageQty.Name = "radDamageQty";
            this.radDamageQty.Size = new System.Drawing.Size(84, 17);
            this.radDamageQty.TabIndex = 6;
            this.radDamageQty.TabStop = true;
            this.radDamageQty.Text = "Damage Qty";
            this.radDamageQty.UseVisualStyleBackColor = true;
            // 
            // radReceiveQty
            // 
            this.radReceiveQty.AutoSize = true;
            this.radReceiveQty.Location = new System.Drawing.Point(345, 47);
            this.radReceiveQty.Name = "radReceiveQty";
            this.radReceiveQty.Size = new System.Drawing.Size(84, 17);
            this.radReceiveQty.TabIndex = 5;
            this.radReceiveQty.TabStop = true;
            this.radReceiveQty.Text = "Receive Qty";
            this.radReceiveQty.UseVisualStyleBackColor = true;
            // 
            // txtItemBarcode
            // 
            this.txtItemBarcode.BackColor = System.Drawing.Color.White;
            this.txtItemBarcode.Location = new System.Drawing.Point(97, 44);
            this.txtItemBarcode.Name = "txtItemBarcode";
            this.txtItemBarcode.Size = new System.Drawing.Size(150, 20);
            this.txtItemBarcode.TabIndex = 2;
            this.txtItemBarcode.Enter += new System.EventHandler(this.txtItemBarcode_Enter);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(18, 47);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(62, 13);
            this.label4.TabIndex = 145;
            this.label4.Text = "Select item:";
            // 
            // flexItems
            // 
            this.flexItems.ColumnInfo = "10,1,0,0,0,95,Columns:";
            this.flexItems.DoubleClickActionButton = null;
            this.flexItems.Location = new System.Drawing.Point(18, 99);
            this.flexItems.Name = "flexItems";
            this.flexItems.Rows.DefaultSize = 19;
            this.flexItems.ShowErrors = true;
            this.flexItems.Size = new System.Drawing.Size(891, 389);
            this.flexItems.TabIndex = 5;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(18, 83);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(82, 13);
            this.label2.TabIndex = 28;
            this.label2.Text = "Items in packet:";
            // 
            // txtPacketNo
            // 
            this.txtPacketNo.BackColor = System.Drawing.Color.White;
            this.txtPacketNo.Location = new System.Drawing.Point(97, 18);
            this.txtPacketNo.Name = "txtPacketNo";
            this.txtPacketNo.Size = new System.Drawing.Size(150, 20);
            this.txtPacketNo.TabIndex = 0;
            this.txtPacketNo.Enter += new System.EventHandler(this.txtPacketNo_Enter);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(18, 21);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(76, 13);
            this.label3.TabIndex = 25;
            this.label3.Text = "Select packet:";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(835, 595);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 30);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnCancel.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(729, 595);
            this.btnOK.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(100, 30);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "&OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnOK.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // ItemReconcilation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.veldeBexPanel1);
            this.Name = "ItemReconcilation";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Size = new System.Drawing.Size(943, 640);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.veldeBexPanel1.ResumeLayout(false);
            this.veldeBexPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flexItems)).EndInit();
            this.ResumeLayout(false);

        }

        protected override void Register_Actions()
        {

        }

        protected override void Register_Regions()
        {

        }

        private void SetDataBinding()
        {
            // Existing bindings are cleared first, so each rebuild after DataBindingChanged does
            // not add a second binding to the same control property.
            WindowsHelper.ClearDataBinding(this);

            flexItems.SetDataBinding(_pmodel.PacketItems, "");
            WindowsHelper.AddDataBinding(txtLineRemarks, _pmodel, "Text", "LineRemarks");
            WindowsHelper.AddDataBinding(radReceiveQty, _pmodel, "Checked", "ReceiveQtyChecked");
            WindowsHelper.AddDataBinding(radDamageQty, _pmodel, "Checked", "DamageQtyChecked");
            WindowsHelper.AddDataBinding(txtPacketNo, _pmodel, "Text", "ScannedPacketNo");
            // A single PacketLookUpEnabled flag governs both the lookup button and the packet text
            // box, so both are enabled or disabled together.
            WindowsHelper.AddDataBinding(btnSelectUnreconciledPacket, _pmodel, "Enabled", "PacketLookUpEnabled");
            WindowsHelper.AddDataBinding(txtPacketNo, _pmodel, "Enabled", "PacketLookUpEnabled");
            WindowsHelper.AddDataBinding(txtItemBarcode, _pmodel, "Text", "ScannedBarcode");
            WindowsHelper.AddDataBinding(this, _pmodel, "DisplayName", "DisplayName");
            
        }

        private void txtItemBarcode_Enter(object sender, EventArgs e)
        {
            txtItemBarcode.SelectAll();
        }

        private void txtItemBarcode_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only the Enter key commits the text. Other keystrokes just edit the box.
            if (e.KeyChar == '\r')
            {
                // The model validates the barcode on assignment. The box is cleared only on a
                // valid code, so an invalid one stays visible for correction.
                _pmodel.ScannedBarcode = txtItemBarcode.Text;

                if (_pmodel.IsBarcodeValid)
                    txtItemBarcode.Text = "";
            }
        }

        private void txtPacketNo_Enter(object sender, EventArgs e)
        {
            txtPacketNo.SelectAll();
        }

        private void txtPacketNo_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                // Focus moves on to the item barcode only when the model accepts the packet code.
                _pmodel.ScannedPacketNo = txtPacketNo.Text;

                if (_pmodel.IsPacketCodeValid)
                    txtItemBarcode.Focus();
            }
        }

        private void UnbindFromPresentationModel()
        {
            if (_pmodel == null) return; 

            // Teardown order: the lock is released while the model is still usable, then the
            // handler is removed so no rebind fires, then bindings are cleared so controls stop
            // referring to the model, and only then is the model disposed and dropped.
            _pmodel.ReleaseLock();
            _pmodel.DataBindingChanged -= new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
            WindowsHelper.ClearDataBinding(this);
            _pmodel.Dispose();
            _pmodel = null;
        }

        protected override void Unregister_Regions()
        {

        }

        protected override void ViewPart_Closing()
        {
            UnbindFromPresentationModel();
        }

        protected override void ViewPart_Showing()
        {
            // Bindings are created when the view is shown, not in the constructor.
            SetDataBinding();
        }

        private void _pmodel_DataBindingChanged(object sender, EventArgs e)
        {
            SetDataBinding();
        }
        public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e)
        {
            // Escape from the parent window takes the same path as the Cancel button.
            if (e.KeyCode == Keys.Escape)
                btnCancel_Click(btnCancel, EventArgs.Empty);
        }

        #endregion Methods 
    }
}
