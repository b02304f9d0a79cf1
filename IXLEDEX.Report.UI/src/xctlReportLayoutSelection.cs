/*
 * Lays out a fixed-size panel for choosing a report template: a caption, a read-only grid whose
 * focused and selected rows are drawn in bold, and OK and Cancel buttons.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using VeldeBex.Security;

using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace IXLEDEX.Report.UI
{
    public class xctlReportLayoutSelection : XtraUserControl
    {
        #region Fields

        internal LabelControl labelControl2;
        internal SimpleButton btnCancel;
        internal SimpleButton btnOk;
        internal GridControl grdReportTemplates;
        internal GridView gridView1;
        private IContainer components = null;

        #endregion

        #region Constructors

        public xctlReportLayoutSelection()
        {
            InitializeComponent();
        }

        #endregion

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The grid is anchored on all four sides and the buttons to the bottom right, so resizing
        /// the host stretches the grid while the buttons stay in the corner.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelControl2 = new LabelControl();
            this.btnCancel = new SimpleButton();
            this.btnOk = new SimpleButton();
            this.grdReportTemplates = new GridControl();
            this.gridView1 = new GridView();
            ((ISupportInitialize)(this.grdReportTemplates)).BeginInit();
            ((ISupportInitialize)(this.gridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new Point(7, 7);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new Size(111, 13);
            this.labelControl2.TabIndex = 22;
            this.labelControl2.Text = "Select report template:";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnCancel.Location = new Point(284, 191);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 28);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "&Cancel";
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnOk.Location = new Point(203, 191);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(75, 28);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "&OK";
            // 
            // grdReportTemplates
            // 
            this.grdReportTemplates.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.grdReportTemplates.Location = new Point(7, 27);
            this.grdReportTemplates.MainView = this.gridView1;
            this.grdReportTemplates.Name = "grdReportTemplates";
            this.grdReportTemplates.Size = new Size(352, 148);
            this.grdReportTemplates.TabIndex = 0;
            this.grdReportTemplates.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.Appearance.FocusedRow.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
            this.gridView1.Appearance.FocusedRow.Options.UseFont = true;
            this.gridView1.Appearance.SelectedRow.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
            this.gridView1.Appearance.SelectedRow.Options.UseFont = true;
            this.gridView1.FocusRectStyle = DrawFocusRectStyle.RowFocus;
            this.gridView1.GridControl = this.grdReportTemplates;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.Editable = false;
            this.gridView1.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView1.OptionsSelection.UseIndicatorForSelection = false;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.OptionsView.ShowHorizontalLines = DefaultBoolean.False;
            this.gridView1.OptionsView.ShowIndicator = false;
            this.gridView1.OptionsView.ShowVerticalLines = DefaultBoolean.False;
            // 
            // xctlReportLayoutSelection
            // 
            this.AllowDrop = true;
            this.AutoScaleMode = AutoScaleMode.None;
            this.Controls.Add(this.grdReportTemplates);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Name = "xctlReportLayoutSelection";
            this.Padding = new Padding(15);
            this.Size = new Size(367, 232);
            this.Tag = "";
            ((ISupportInitialize)(this.grdReportTemplates)).EndInit();
            ((ISupportInitialize)(this.gridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
