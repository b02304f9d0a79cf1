using System;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using VeldeBex.Windows.Forms.CompositeUI;

namespace IXLEDEX.VFDSettings.UI
{


    public class xctlVFDSettingsTestTagLists
        : XtraUserControlBase
    {
        internal DevExpress.XtraEditors.GroupControl groupControl3;
        internal DevExpress.XtraGrid.GridControl xtraVFDTagList;
        internal DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        internal DevExpress.XtraEditors.SimpleButton btnOk;
        internal DevExpress.XtraEditors.SimpleButton btnCancel;
        internal DevExpress.XtraEditors.TextEdit txtLineBuilder;
        internal DevExpress.XtraEditors.LabelControl lblLineCopy;
        internal DevExpress.XtraEditors.MemoEdit txtTegDescriptionViewer;
        internal SimpleButton btnSelect;
        internal SimpleButton btnClear;

        private System.ComponentModel.IContainer components = null;

        public xctlVFDSettingsTestTagLists()
        {
           InitializeComponent();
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
            groupControl3 = new DevExpress.XtraEditors.GroupControl();
            xtraVFDTagList = new DevExpress.XtraGrid.GridControl();
            gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            btnOk = new DevExpress.XtraEditors.SimpleButton();
            btnCancel = new DevExpress.XtraEditors.SimpleButton();
            txtLineBuilder = new DevExpress.XtraEditors.TextEdit();
            lblLineCopy = new DevExpress.XtraEditors.LabelControl();
            txtTegDescriptionViewer = new DevExpress.XtraEditors.MemoEdit();
            btnSelect = new DevExpress.XtraEditors.SimpleButton();
            btnClear = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)groupControl3).BeginInit();
            groupControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)xtraVFDTagList).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gridView1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)txtLineBuilder.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)txtTegDescriptionViewer.Properties).BeginInit();
            SuspendLayout();
            // 
            // groupControl3
            // 
            groupControl3.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            groupControl3.AppearanceCaption.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            groupControl3.AppearanceCaption.Options.UseFont = true;
            groupControl3.Controls.Add(xtraVFDTagList);
            groupControl3.Location = new Point(3, 3);
            groupControl3.Name = "groupControl3";
            groupControl3.Size = new Size(540, 468);
            groupControl3.TabIndex = 0;
            groupControl3.Text = "VFD Tag List";
            // 
            // xtraVFDTagList
            // 
            xtraVFDTagList.Dock = DockStyle.Fill;
            xtraVFDTagList.Location = new Point(2, 21);
            xtraVFDTagList.MainView = gridView1;
            xtraVFDTagList.Name = "xtraVFDTagList";
            xtraVFDTagList.Padding = new Padding(5);
            xtraVFDTagList.Size = new Size(536, 445);
            xtraVFDTagList.TabIndex = 0;
            xtraVFDTagList.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            gridView1});
            // 
            // gridView1
            // 
            gridView1.GridControl = xtraVFDTagList;
            gridView1.Name = "gridView1";
            gridView1.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.True;
            gridView1.OptionsBehavior.FocusLeaveOnTab = true;
            gridView1.OptionsCustomization.AllowFilter = false;
            gridView1.OptionsCustomization.AllowGroup = false;
            gridView1.OptionsMenu.EnableFooterMenu = false;
            gridView1.OptionsMenu.EnableGroupPanelMenu = false;
            gridView1.OptionsNavigation.AutoMoveRowFocus = false;
            gridView1.OptionsSelection.EnableAppearanceFocusedCell = false;
            gridView1.OptionsView.ColumnAutoWidth = false;
            gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // btnOk
            // 
            btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnOk.Appearance.Options.UseTextOptions = true;
            btnOk.Appearance.TextOptions.HotkeyPrefix = DevExpress.Utils.HKeyPrefix.Show;
            btnOk.Location = new Point(337, 528);
            btnOk.LookAndFeel.UseWindowsXPTheme = true;
            btnOk.Margin = new Padding(3, 10, 3, 10);
            btnOk.Name = "btnOk";
            btnOk.Size = new Size(100, 30);
            btnOk.TabIndex = 4;
            btnOk.Text = "&OK";
            // 
            // btnCancel
            // 
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.Appearance.Options.UseTextOptions = true;
            btnCancel.Appearance.TextOptions.HotkeyPrefix = DevExpress.Utils.HKeyPrefix.Show;
            btnCancel.Location = new Point(443, 528);
            btnCancel.LookAndFeel.UseWindowsXPTheme = true;
            btnCancel.Margin = new Padding(3, 10, 3, 10);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(100, 30);
            btnCancel.TabIndex = 5;
            btnCancel.Text = "&Cancel";
            // 
            // txtLineBuilder
            // 
            txtLineBuilder.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtLineBuilder.Location = new Point(3, 496);
            txtLineBuilder.Name = "txtLineBuilder";
            txtLineBuilder.Size = new Size(401, 20);
            txtLineBuilder.TabIndex = 1;
            // 
            // lblLineCopy
            // 
            lblLineCopy.Location = new Point(5, 477);
            lblLineCopy.Name = "lblLineCopy";
            lblLineCopy.Size = new Size(534, 13);
            lblLineCopy.TabIndex = 9;
            lblLineCopy.Text = "Create Line   [\'Press - Enter\',\'Double Click\' or \'Select Tag - Button\' on selected" +
    " row to include line against event] ";
            // 
            // txtTegDescriptionViewer
            // 
            txtTegDescriptionViewer.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtTegDescriptionViewer.Location = new Point(3, 474);
            txtTegDescriptionViewer.Name = "txtTegDescriptionViewer";
            txtTegDescriptionViewer.Properties.AppearanceReadOnly.BackColor = Color.FromArgb(249, 249, 249);
            txtTegDescriptionViewer.Properties.AppearanceReadOnly.Options.UseBackColor = true;
            txtTegDescriptionViewer.Properties.ReadOnly = true;
            txtTegDescriptionViewer.Size = new Size(540, 40);
            txtTegDescriptionViewer.TabIndex = 10;
            txtTegDescriptionViewer.TabStop = false;
            // 
            // btnSelect
            // 
            btnSelect.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnSelect.Appearance.Options.UseTextOptions = true;
            btnSelect.Appearance.TextOptions.HotkeyPrefix = DevExpress.Utils.HKeyPrefix.Show;
            btnSelect.Location = new Point(409, 496);
            btnSelect.LookAndFeel.UseWindowsXPTheme = true;
            btnSelect.Margin = new Padding(3, 10, 3, 10);
            btnSelect.Name = "btnSelect";
            btnSelect.Size = new Size(64, 20);
            btnSelect.TabIndex = 2;
            btnSelect.Text = "&Select Tag";
            // 
            // btnClear
            // 
            btnClear.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnClear.Appearance.Options.UseTextOptions = true;
            btnClear.Appearance.TextOptions.HotkeyPrefix = DevExpress.Utils.HKeyPrefix.Show;
            btnClear.Location = new Point(479, 496);
            btnClear.LookAndFeel.UseWindowsXPTheme = true;
            btnClear.Margin = new Padding(3, 10, 3, 10);
            btnClear.Name = "btnClear";
            btnClear.Size = new Size(64, 20);
            btnClear.TabIndex = 3;
            btnClear.Text = "Clear &Tag";
            // 
            // xctlVFDSettingsTestTagLists
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(btnClear);
            Controls.Add(btnSelect);
            Controls.Add(lblLineCopy);
            Controls.Add(txtLineBuilder);
            Controls.Add(btnOk);
            Controls.Add(btnCancel);
            Controls.Add(groupControl3);
            Controls.Add(txtTegDescriptionViewer);
            Name = "xctlVFDSettingsTestTagLists";
            Size = new Size(546, 568);
            ((System.ComponentModel.ISupportInitialize)groupControl3).EndInit();
            groupControl3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)xtraVFDTagList).EndInit();
            ((System.ComponentModel.ISupportInitialize)gridView1).EndInit();
            ((System.ComponentModel.ISupportInitialize)txtLineBuilder.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)txtTegDescriptionViewer.Properties).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
