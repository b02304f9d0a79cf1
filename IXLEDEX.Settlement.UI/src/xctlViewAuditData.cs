/*
 * Lays out the audit-data control: a read-only grid with visible audit type and value columns, a
 * settlement date label, a disabled description memo and a Close button. The id and description
 * columns exist but are not visible. All behaviour is wired by ViewAuditDataPresenter, which
 * reaches the internal fields directly.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VeldeBex.Windows.Forms.CompositeUI;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors.DXErrorProvider;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Types;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using IXLEDEX.Settlement.UI.Presentation;
using NPOS.Types.Settlement;

namespace IXLEDEX.Settlement.UI
{
    public class xctlViewAuditData : VeldeBex.Windows.Forms.CompositeUI.XtraUserControlBase
    {
        #region Control Fields
        /// <summary>
        /// Internal so the presenter in the same assembly can set data, text and handlers.
        /// </summary>
        internal DevExpress.XtraGrid.GridControl xtraViewData;
        internal DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        internal DevExpress.XtraEditors.LabelControl labelControl20;
        internal DevExpress.XtraEditors.LabelControl lblStlmDate;
        internal DevExpress.XtraEditors.MemoEdit txtDescription;
        internal DevExpress.XtraEditors.LabelControl labelControl16;
        internal DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraGrid.Columns.GridColumn colPOSStlmId;
        private DevExpress.XtraGrid.Columns.GridColumn colAuditType;
        private DevExpress.XtraGrid.Columns.GridColumn colDescription;
        private DevExpress.XtraGrid.Columns.GridColumn colValue;
        private System.Windows.Forms.BindingSource auditdataDataTableBindingSource;
        private System.ComponentModel.IContainer components = null;
        #endregion
        #region Constructor
        public xctlViewAuditData()
        {
            InitializeComponent();
        }
        #endregion

        #region Event Handlers
        private void labelControl16_Click(object sender, System.EventArgs e)
        {

        }
        #endregion
        #region IDisposable
        /// <summary>
        /// The components container holds the binding source created in InitializeComponent.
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
        #endregion
      
        #region Component Designer generated code
        /// <summary>
        /// The grid view is non-editable and has no group panel. Audit type shows first and value
        /// second, following VisibleIndex. The memo is bound to the binding source's "Value" field,
        /// but the presenter replaces the grid's data source with the audit table.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colPOSStlmId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAuditType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colValue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.xtraViewData = new DevExpress.XtraGrid.GridControl();
            this.auditdataDataTableBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.labelControl20 = new DevExpress.XtraEditors.LabelControl();
            this.lblStlmDate = new DevExpress.XtraEditors.LabelControl();
            this.txtDescription = new DevExpress.XtraEditors.MemoEdit();
            this.labelControl16 = new DevExpress.XtraEditors.LabelControl();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraViewData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.auditdataDataTableBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDescription.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colPOSStlmId,
            this.colAuditType,
            this.colDescription,
            this.colValue});
            this.gridView1.GridControl = this.xtraViewData;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.Editable = false;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // colPOSStlmId
            // 
            this.colPOSStlmId.FieldName = "POSStlmId";
            this.colPOSStlmId.Name = "colPOSStlmId";
            // 
            // colAuditType
            // 
            this.colAuditType.FieldName = "AuditType";
            this.colAuditType.Name = "colAuditType";
            this.colAuditType.Visible = true;
            this.colAuditType.VisibleIndex = 0;
            //
            // colDescription
            //  
            this.colDescription.FieldName = "Description";
            this.colDescription.Name = "colDescription";            
            // 
            // colValue
            // 
            this.colValue.FieldName = "Value";
            this.colValue.Name = "colValue";
            this.colValue.Visible = true;
            this.colValue.VisibleIndex = 1;
            // 
            // xtraViewData
            // 
            this.xtraViewData.DataSource = this.auditdataDataTableBindingSource;
            this.xtraViewData.Location = new System.Drawing.Point(12, 33);
            this.xtraViewData.MainView = this.gridView1;
            this.xtraViewData.Name = "xtraViewData";
            this.xtraViewData.Size = new System.Drawing.Size(459, 221);
            this.xtraViewData.TabIndex = 3;
            this.xtraViewData.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // auditdataDataTableBindingSource
            // 
            this.auditdataDataTableBindingSource.DataSource = typeof(NPOS.Types.Settlement.SettlementCollection.AuditdataDataTable);
            // 
            // labelControl20
            // 
            this.labelControl20.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelControl20.Location = new System.Drawing.Point(12, 14);
            this.labelControl20.Name = "labelControl20";
            this.labelControl20.Size = new System.Drawing.Size(88, 13);
            this.labelControl20.TabIndex = 42;
            this.labelControl20.Text = "Settlement For:";            
            // 
            // lblStlmDate
            // 
            this.lblStlmDate.Location = new System.Drawing.Point(114, 14);
            this.lblStlmDate.Name = "lblStlmDate";
            this.lblStlmDate.Size = new System.Drawing.Size(77, 13);
            this.lblStlmDate.TabIndex = 43;
            this.lblStlmDate.Text = "Settlement date";            
            // 
            // txtDescription
            // 
            this.txtDescription.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.auditdataDataTableBindingSource, "Value", true));
            this.txtDescription.Enabled = false;
            this.txtDescription.Location = new System.Drawing.Point(12, 288);
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Properties.Appearance.BackColor = System.Drawing.Color.White;
            this.txtDescription.Properties.Appearance.BackColor2 = System.Drawing.Color.White;
            this.txtDescription.Properties.Appearance.Options.UseBackColor = true;
            this.txtDescription.Size = new System.Drawing.Size(459, 63);
            this.txtDescription.TabIndex = 44;
            // 
            // labelControl16
            // 
            this.labelControl16.Location = new System.Drawing.Point(12, 269);
            this.labelControl16.Name = "labelControl16";
            this.labelControl16.Size = new System.Drawing.Size(57, 13);
            this.labelControl16.TabIndex = 45;
            this.labelControl16.Text = "Description:";
            this.labelControl16.Click += new System.EventHandler(this.labelControl16_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnCancel.Appearance.Options.UseTextOptions = true;
            this.btnCancel.Appearance.TextOptions.HotkeyPrefix = DevExpress.Utils.HKeyPrefix.Show;
            this.btnCancel.Location = new System.Drawing.Point(371, 364);
            this.btnCancel.LookAndFeel.UseWindowsXPTheme = true;
            this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 30);
            this.btnCancel.TabIndex = 46;
            this.btnCancel.Text = "&Close";            
            // 
            // xctlViewAuditData
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.txtDescription);
            this.Controls.Add(this.labelControl16);
            this.Controls.Add(this.lblStlmDate);
            this.Controls.Add(this.labelControl20);
            this.Controls.Add(this.xtraViewData);
            this.Name = "xctlViewAuditData";
            this.Size = new System.Drawing.Size(482, 404);
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraViewData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.auditdataDataTableBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDescription.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
