/*
 * A DevExpress user control that lays out a site-filter editor on a single tab page. A left panel
 * lists saved criteria by name and shows a read-only query box. A right split area holds a
 * criteria-name box above a site grid with a tick column and mark/unmark buttons. A bottom bar
 * holds save and cancel buttons. No event handlers are attached in this code, and most control
 * fields are internal so other code in the assembly can reach them.
 */
using System.Windows.Forms;
using Common.Types.Analytics;
using DevExpress.XtraEditors;
using System;
using System.Drawing;
using System.Linq;

namespace Common.PivotLayout.UI
{

    public class xctlGlobalSiteFiltration : DevExpress.XtraEditors.XtraUserControl
    {

        #region Declarations

        private DevExpress.XtraTab.XtraTabControl xtraTabCriteria;
        internal DevExpress.XtraEditors.SimpleButton btnOk;
        internal DevExpress.XtraEditors.SimpleButton btnCancel;
        internal System.Windows.Forms.Panel pnlBottom;
        internal System.Windows.Forms.Panel pnlAssort;
        internal DevExpress.XtraTab.XtraTabPage xtraTabPgSetCriteria;
        internal System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Its DataMember is "Site" but no DataSource is set here, so it yields no rows until one
        /// is assigned.
        /// </summary>
        internal System.Windows.Forms.BindingSource bsSiteList;
        internal DevExpress.XtraEditors.LabelControl labelControl1;
        internal System.Windows.Forms.ImageList imageList;
        /// <summary>
        /// Set to the SiteDataTable type, so the site grid gets its column schema; rows appear only
        /// once a table instance is assigned.
        /// </summary>
        internal System.Windows.Forms.BindingSource siteDataTableBindingSource;
        internal System.Windows.Forms.BindingSource filterCriteriaInfoDataTableBindingSource;
        internal DevExpress.XtraEditors.SimpleButton btnOkSave;
        internal System.Windows.Forms.Panel pnlRight;
        internal DevExpress.XtraEditors.SplitContainerControl spcCriteria;
        internal DevExpress.XtraEditors.PanelControl panelControl1;
        internal DevExpress.XtraEditors.TextEdit txtCriteriaNm;
        internal DevExpress.XtraEditors.LabelControl labelControl6;
        internal System.Windows.Forms.Panel panel5;
        internal DevExpress.XtraEditors.CheckEdit chkEditMark;
        internal System.Windows.Forms.Panel pnlLeft;
        internal DevExpress.XtraEditors.SimpleButton btnRemove;
        internal DevExpress.XtraGrid.GridControl grdCriteriaList;
        /// <summary>
        /// Only the Name column is visible, while Id, QueryString, FilterType and FilterTypeDisplay
        /// stay hidden but can be read from the focused row.
        /// </summary>
        internal DevExpress.XtraGrid.Views.Grid.GridView gridViewCriteriaList;
        private DevExpress.XtraGrid.Columns.GridColumn colId;
        private DevExpress.XtraGrid.Columns.GridColumn colQueryString;
        private DevExpress.XtraGrid.Columns.GridColumn colFilterType;
        private DevExpress.XtraGrid.Columns.GridColumn colName;
        /// <summary>
        /// Starts invisible, as does chkEditMark.
        /// </summary>
        internal DevExpress.XtraEditors.SimpleButton btnReset;
        internal DevExpress.XtraEditors.SimpleButton btnUnmarkAll;
        internal DevExpress.XtraEditors.SimpleButton btnMarkAll;
        internal DevExpress.XtraEditors.MemoEdit mtxtQuery;
        internal DevExpress.XtraGrid.GridControl xtraGrdSiteList;
        internal DevExpress.XtraGrid.Views.Grid.GridView gridViewSiteList;
        internal DevExpress.XtraGrid.Columns.GridColumn colSITECODE;
        internal DevExpress.XtraGrid.Columns.GridColumn colSITENAME;
        internal DevExpress.XtraGrid.Columns.GridColumn colALIAS;
        internal DevExpress.XtraGrid.Columns.GridColumn colCITY;
        internal DevExpress.XtraGrid.Columns.GridColumn colSTATE;
        internal DevExpress.XtraGrid.Columns.GridColumn colZONE;
        internal DevExpress.XtraGrid.Columns.GridColumn colCOUNTRY;
        internal DevExpress.XtraGrid.Columns.GridColumn colSITETYPE;
        internal DevExpress.XtraGrid.Columns.GridColumn colSTORESIZE;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEditStoreSize;
        /// <summary>
        /// The only editable column in the site grid; a VisibleIndex of 0 places it first.
        /// </summary>
        internal DevExpress.XtraGrid.Columns.GridColumn colSELECTED;
        /// <summary>
        /// Writes 1 when ticked and 0 when cleared, and shows null as unticked, so SELECTED holds
        /// integers rather than booleans.
        /// </summary>
        internal DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEditSelect;
        internal DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private DevExpress.XtraGrid.Columns.GridColumn colFilterTypeDisplay;
        /// <summary>
        /// Owns the binding sources and the image list, which are released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion

        #region Construction

        public xctlGlobalSiteFiltration()
        {
            // Every control field stays null until this runs.
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            // The components are released only on an explicit Dispose, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
        /// Each control goes through BeginInit or SuspendLayout before its properties are set, and
        /// through EndInit or ResumeLayout after. The grids and panels then apply the settings
        /// once, so new property settings belong between these two phases.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(xctlGlobalSiteFiltration));
            this.xtraTabCriteria = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPgSetCriteria = new DevExpress.XtraTab.XtraTabPage();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pnlRight = new System.Windows.Forms.Panel();
            this.spcCriteria = new DevExpress.XtraEditors.SplitContainerControl();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.txtCriteriaNm = new DevExpress.XtraEditors.TextEdit();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.xtraGrdSiteList = new DevExpress.XtraGrid.GridControl();
            this.siteDataTableBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.gridViewSiteList = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colSITECODE = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSITENAME = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colALIAS = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCITY = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSTATE = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colZONE = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCOUNTRY = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSITETYPE = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSTORESIZE = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemSpinEditStoreSize = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.colSELECTED = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemCheckEditSelect = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.panel5 = new System.Windows.Forms.Panel();
            this.btnUnmarkAll = new DevExpress.XtraEditors.SimpleButton();
            this.btnMarkAll = new DevExpress.XtraEditors.SimpleButton();
            this.btnReset = new DevExpress.XtraEditors.SimpleButton();
            this.chkEditMark = new DevExpress.XtraEditors.CheckEdit();
            this.pnlLeft = new System.Windows.Forms.Panel();
            this.mtxtQuery = new DevExpress.XtraEditors.MemoEdit();
            this.btnRemove = new DevExpress.XtraEditors.SimpleButton();
            this.grdCriteriaList = new DevExpress.XtraGrid.GridControl();
            this.filterCriteriaInfoDataTableBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.gridViewCriteriaList = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colQueryString = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFilterType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFilterTypeDisplay = new DevExpress.XtraGrid.Columns.GridColumn();
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.btnOkSave = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.pnlAssort = new System.Windows.Forms.Panel();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.bsSiteList = new System.Windows.Forms.BindingSource(this.components);
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabCriteria)).BeginInit();
            this.xtraTabCriteria.SuspendLayout();
            this.xtraTabPgSetCriteria.SuspendLayout();
            this.panel1.SuspendLayout();
            this.pnlRight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spcCriteria)).BeginInit();
            this.spcCriteria.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtCriteriaNm.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraGrdSiteList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.siteDataTableBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewSiteList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEditStoreSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditSelect)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            this.panel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkEditMark.Properties)).BeginInit();
            this.pnlLeft.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mtxtQuery.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdCriteriaList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.filterCriteriaInfoDataTableBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewCriteriaList)).BeginInit();
            this.pnlBottom.SuspendLayout();
            this.pnlAssort.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bsSiteList)).BeginInit();
            this.SuspendLayout();
            // 
            // xtraTabCriteria
            // 
            this.xtraTabCriteria.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraTabCriteria.Location = new System.Drawing.Point(0, 0);
            this.xtraTabCriteria.LookAndFeel.SkinName = "Office 2010 Silver";
            this.xtraTabCriteria.LookAndFeel.UseDefaultLookAndFeel = false;
            this.xtraTabCriteria.Name = "xtraTabCriteria";
            this.xtraTabCriteria.SelectedTabPage = this.xtraTabPgSetCriteria;
            this.xtraTabCriteria.Size = new System.Drawing.Size(750, 657);
            this.xtraTabCriteria.TabIndex = 0;
            this.xtraTabCriteria.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPgSetCriteria});
            // 
            // xtraTabPgSetCriteria
            // 
            this.xtraTabPgSetCriteria.Controls.Add(this.panel1);
            this.xtraTabPgSetCriteria.Name = "xtraTabPgSetCriteria";
            this.xtraTabPgSetCriteria.Size = new System.Drawing.Size(744, 629);
            this.xtraTabPgSetCriteria.Text = "Set Criteria";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pnlRight);
            this.panel1.Controls.Add(this.pnlLeft);
            this.panel1.Controls.Add(this.pnlBottom);
            this.panel1.Controls.Add(this.pnlAssort);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(744, 629);
            this.panel1.TabIndex = 1;
            // 
            // pnlRight
            // 
            this.pnlRight.Controls.Add(this.spcCriteria);
            this.pnlRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlRight.Location = new System.Drawing.Point(168, 58);
            this.pnlRight.Name = "pnlRight";
            this.pnlRight.Size = new System.Drawing.Size(576, 522);
            this.pnlRight.TabIndex = 0;
            // 
            // spcCriteria
            // 
            this.spcCriteria.Dock = System.Windows.Forms.DockStyle.Fill;
            this.spcCriteria.Horizontal = false;
            this.spcCriteria.Location = new System.Drawing.Point(0, 0);
            this.spcCriteria.LookAndFeel.SkinName = "Metropolis";
            this.spcCriteria.LookAndFeel.UseDefaultLookAndFeel = false;
            this.spcCriteria.Name = "spcCriteria";
            this.spcCriteria.Panel1.Controls.Add(this.panelControl1);
            this.spcCriteria.Panel1.Text = "Panel1";
            this.spcCriteria.Panel2.Controls.Add(this.xtraGrdSiteList);
            this.spcCriteria.Panel2.Controls.Add(this.panel5);
            this.spcCriteria.Panel2.Text = "Panel2";
            this.spcCriteria.Size = new System.Drawing.Size(576, 522);
            this.spcCriteria.SplitterPosition = 45;
            this.spcCriteria.TabIndex = 1;
            this.spcCriteria.TabStop = true;
            this.spcCriteria.Text = "splitContainerControl1";
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.txtCriteriaNm);
            this.panelControl1.Controls.Add(this.labelControl6);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControl1.Location = new System.Drawing.Point(0, 0);
            this.panelControl1.LookAndFeel.SkinName = "Metropolis";
            this.panelControl1.LookAndFeel.UseDefaultLookAndFeel = false;
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(576, 45);
            this.panelControl1.TabIndex = 0;
            this.panelControl1.TabStop = true;
            // 
            // txtCriteriaNm
            // 
            this.txtCriteriaNm.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCriteriaNm.Location = new System.Drawing.Point(93, 11);
            this.txtCriteriaNm.Name = "txtCriteriaNm";
            this.txtCriteriaNm.Size = new System.Drawing.Size(455, 20);
            this.txtCriteriaNm.TabIndex = 0;
            // 
            // labelControl6
            // 
            this.labelControl6.Location = new System.Drawing.Point(12, 14);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(69, 13);
            this.labelControl6.TabIndex = 0;
            this.labelControl6.Text = "Criteria Name:";
            // 
            // xtraGrdSiteList
            // 
            this.xtraGrdSiteList.DataSource = this.siteDataTableBindingSource;
            this.xtraGrdSiteList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraGrdSiteList.Location = new System.Drawing.Point(0, 0);
            this.xtraGrdSiteList.LookAndFeel.SkinName = "Metropolis";
            this.xtraGrdSiteList.LookAndFeel.UseDefaultLookAndFeel = false;
            this.xtraGrdSiteList.MainView = this.gridViewSiteList;
            this.xtraGrdSiteList.Name = "xtraGrdSiteList";
            this.xtraGrdSiteList.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEdit1,
            this.repositoryItemCheckEditSelect,
            this.repositoryItemSpinEditStoreSize});
            this.xtraGrdSiteList.Size = new System.Drawing.Size(576, 420);
            this.xtraGrdSiteList.TabIndex = 0;
            this.xtraGrdSiteList.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewSiteList});
            // 
            // siteDataTableBindingSource
            // 
            this.siteDataTableBindingSource.DataSource = typeof(Common.Types.Analytics.GlobalSiteFiltrationDataSet.SiteDataTable);
            // 
            // gridViewSiteList
            // 
            this.gridViewSiteList.Appearance.HeaderPanel.Options.UseFont = true;
            this.gridViewSiteList.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colSITECODE,
            this.colSITENAME,
            this.colALIAS,
            this.colCITY,
            this.colSTATE,
            this.colZONE,
            this.colCOUNTRY,
            this.colSITETYPE,
            this.colSTORESIZE,
            this.colSELECTED});
            this.gridViewSiteList.GridControl = this.xtraGrdSiteList;
            this.gridViewSiteList.GroupRowHeight = 0;
            this.gridViewSiteList.Name = "gridViewSiteList";
            this.gridViewSiteList.OptionsFind.AlwaysVisible = true;
            this.gridViewSiteList.OptionsView.ColumnAutoWidth = false;
            this.gridViewSiteList.OptionsView.ShowFooter = true;
            this.gridViewSiteList.OptionsView.ShowGroupPanel = false;
            this.gridViewSiteList.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.True;
            this.gridViewSiteList.OptionsView.ShowIndicator = false;
            // 
            // colSITECODE
            // 
            this.colSITECODE.Caption = "Code";
            this.colSITECODE.FieldName = "SITECODE";
            this.colSITECODE.Name = "colSITECODE";
            this.colSITECODE.OptionsColumn.AllowEdit = false;
            this.colSITECODE.Visible = true;
            this.colSITECODE.VisibleIndex = 1;
            this.colSITECODE.Width = 50;
            // 
            // colSITENAME
            // 
            this.colSITENAME.Caption = "Site";
            this.colSITENAME.FieldName = "SITENAME";
            this.colSITENAME.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
            this.colSITENAME.Name = "colSITENAME";
            this.colSITENAME.OptionsColumn.AllowEdit = false;
            this.colSITENAME.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Count, "SITENAME", "Rows = {0}")});
            this.colSITENAME.Visible = true;
            this.colSITENAME.VisibleIndex = 2;
            this.colSITENAME.Width = 202;
            // 
            // colALIAS
            // 
            this.colALIAS.Caption = "Short Name";
            this.colALIAS.FieldName = "ALIAS";
            this.colALIAS.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
            this.colALIAS.Name = "colALIAS";
            this.colALIAS.OptionsColumn.AllowEdit = false;
            this.colALIAS.Visible = true;
            this.colALIAS.VisibleIndex = 3;
            this.colALIAS.Width = 149;
            // 
            // colCITY
            // 
            this.colCITY.Caption = "City";
            this.colCITY.FieldName = "CITY";
            this.colCITY.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
            this.colCITY.Name = "colCITY";
            this.colCITY.OptionsColumn.AllowEdit = false;
            this.colCITY.Visible = true;
            this.colCITY.VisibleIndex = 4;
            this.colCITY.Width = 112;
            // 
            // colSTATE
            // 
            this.colSTATE.Caption = "State";
            this.colSTATE.FieldName = "STATE";
            this.colSTATE.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
            this.colSTATE.Name = "colSTATE";
            this.colSTATE.OptionsColumn.AllowEdit = false;
            this.colSTATE.Visible = true;
            this.colSTATE.VisibleIndex = 5;
            this.colSTATE.Width = 114;
            // 
            // colZONE
            // 
            this.colZONE.Caption = "Zone";
            this.colZONE.FieldName = "ZONE";
            this.colZONE.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
            this.colZONE.Name = "colZONE";
            this.colZONE.OptionsColumn.AllowEdit = false;
            this.colZONE.Visible = true;
            this.colZONE.VisibleIndex = 6;
            this.colZONE.Width = 120;
            // 
            // colCOUNTRY
            // 
            this.colCOUNTRY.Caption = "Country";
            this.colCOUNTRY.FieldName = "COUNTRY";
            this.colCOUNTRY.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
            this.colCOUNTRY.Name = "colCOUNTRY";
            this.colCOUNTRY.OptionsColumn.AllowEdit = false;
            this.colCOUNTRY.Visible = true;
            this.colCOUNTRY.VisibleIndex = 7;
            this.colCOUNTRY.Width = 126;
            // 
            // colSITETYPE
            // 
            this.colSITETYPE.Caption = "Type";
            this.colSITETYPE.FieldName = "SITETYPE";
            this.colSITETYPE.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
            this.colSITETYPE.Name = "colSITETYPE";
            this.colSITETYPE.OptionsColumn.AllowEdit = false;
            this.colSITETYPE.Visible = true;
            this.colSITETYPE.VisibleIndex = 8;
            this.colSITETYPE.Width = 125;
            // 
            // colSTORESIZE
            // 
            this.colSTORESIZE.Caption = "Store Size";
            this.colSTORESIZE.ColumnEdit = this.repositoryItemSpinEditStoreSize;
            this.colSTORESIZE.FieldName = "STORESIZE";
            this.colSTORESIZE.Name = "colSTORESIZE";
            this.colSTORESIZE.OptionsColumn.AllowEdit = false;
            this.colSTORESIZE.Visible = true;
            this.colSTORESIZE.VisibleIndex = 9;
            this.colSTORESIZE.Width = 124;
            // 
            // repositoryItemSpinEditStoreSize
            // 
            this.repositoryItemSpinEditStoreSize.AutoHeight = false;
            this.repositoryItemSpinEditStoreSize.LookAndFeel.SkinName = "Metropolis";
            this.repositoryItemSpinEditStoreSize.LookAndFeel.UseDefaultLookAndFeel = false;
            this.repositoryItemSpinEditStoreSize.Name = "repositoryItemSpinEditStoreSize";
            // 
            // colSELECTED
            // 
            this.colSELECTED.Caption = "Select";
            this.colSELECTED.ColumnEdit = this.repositoryItemCheckEditSelect;
            this.colSELECTED.FieldName = "SELECTED";
            this.colSELECTED.Name = "colSELECTED";
            this.colSELECTED.Visible = true;
            this.colSELECTED.VisibleIndex = 0;
            this.colSELECTED.Width = 50;
            // 
            // repositoryItemCheckEditSelect
            // 
            this.repositoryItemCheckEditSelect.AutoHeight = false;
            this.repositoryItemCheckEditSelect.Name = "repositoryItemCheckEditSelect";
            this.repositoryItemCheckEditSelect.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            this.repositoryItemCheckEditSelect.ValueChecked = 1;
            this.repositoryItemCheckEditSelect.ValueUnchecked = 0;
            // 
            // repositoryItemCheckEdit1
            // 
            this.repositoryItemCheckEdit1.AutoHeight = false;
            this.repositoryItemCheckEdit1.LookAndFeel.SkinName = "Office 2010 Black";
            this.repositoryItemCheckEdit1.LookAndFeel.UseDefaultLookAndFeel = false;
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            this.repositoryItemCheckEdit1.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            this.repositoryItemCheckEdit1.ValueChecked = 1;
            this.repositoryItemCheckEdit1.ValueUnchecked = 0;
            // 
            // panel5
            // 
            this.panel5.BackColor = System.Drawing.SystemColors.ControlLight;
            this.panel5.Controls.Add(this.btnUnmarkAll);
            this.panel5.Controls.Add(this.btnMarkAll);
            this.panel5.Controls.Add(this.btnReset);
            this.panel5.Controls.Add(this.chkEditMark);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel5.Location = new System.Drawing.Point(0, 420);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(576, 45);
            this.panel5.TabIndex = 0;
            // 
            // btnUnmarkAll
            // 
            this.btnUnmarkAll.Location = new System.Drawing.Point(81, 10);
            this.btnUnmarkAll.LookAndFeel.SkinName = "Metropolis";
            this.btnUnmarkAll.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnUnmarkAll.Name = "btnUnmarkAll";
            this.btnUnmarkAll.Size = new System.Drawing.Size(69, 26);
            this.btnUnmarkAll.TabIndex = 1;
            this.btnUnmarkAll.Text = "&Unmark All";
            // 
            // btnMarkAll
            // 
            this.btnMarkAll.Location = new System.Drawing.Point(6, 10);
            this.btnMarkAll.LookAndFeel.SkinName = "Metropolis";
            this.btnMarkAll.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnMarkAll.Name = "btnMarkAll";
            this.btnMarkAll.Size = new System.Drawing.Size(69, 26);
            this.btnMarkAll.TabIndex = 0;
            this.btnMarkAll.Text = "&Mark All";
            // 
            // btnReset
            // 
            this.btnReset.Location = new System.Drawing.Point(156, 10);
            this.btnReset.LookAndFeel.SkinName = "Metropolis";
            this.btnReset.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(69, 26);
            this.btnReset.TabIndex = 2;
            this.btnReset.Text = "&Reset";
            this.btnReset.Visible = false;
            // 
            // chkEditMark
            // 
            this.chkEditMark.Location = new System.Drawing.Point(463, 14);
            this.chkEditMark.Name = "chkEditMark";
            this.chkEditMark.Properties.Appearance.ForeColor = System.Drawing.Color.Blue;
            this.chkEditMark.Properties.Appearance.Options.UseForeColor = true;
            this.chkEditMark.Properties.Caption = "Mark All";
            this.chkEditMark.Properties.LookAndFeel.SkinName = "Metropolis";
            this.chkEditMark.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.chkEditMark.Size = new System.Drawing.Size(108, 19);
            this.chkEditMark.TabIndex = 0;
            this.chkEditMark.Visible = false;
            // 
            // pnlLeft
            // 
            this.pnlLeft.Controls.Add(this.mtxtQuery);
            this.pnlLeft.Controls.Add(this.btnRemove);
            this.pnlLeft.Controls.Add(this.grdCriteriaList);
            this.pnlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlLeft.Location = new System.Drawing.Point(0, 58);
            this.pnlLeft.Name = "pnlLeft";
            this.pnlLeft.Size = new System.Drawing.Size(168, 522);
            this.pnlLeft.TabIndex = 15;
            // 
            // mtxtQuery
            // 
            this.mtxtQuery.Location = new System.Drawing.Point(2, 443);
            this.mtxtQuery.Name = "mtxtQuery";
            this.mtxtQuery.Properties.ReadOnly = true;
            this.mtxtQuery.Size = new System.Drawing.Size(165, 50);
            this.mtxtQuery.TabIndex = 8;
            // 
            // btnRemove
            // 
            this.btnRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRemove.Location = new System.Drawing.Point(41, 496);
            this.btnRemove.LookAndFeel.SkinName = "Metropolis";
            this.btnRemove.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(121, 26);
            this.btnRemove.TabIndex = 9;
            this.btnRemove.Text = "&Remove Saved Criteria";
            // 
            // grdCriteriaList
            // 
            this.grdCriteriaList.DataSource = this.filterCriteriaInfoDataTableBindingSource;
            this.grdCriteriaList.Location = new System.Drawing.Point(0, 0);
            this.grdCriteriaList.LookAndFeel.SkinName = "Metropolis";
            this.grdCriteriaList.LookAndFeel.UseDefaultLookAndFeel = false;
            this.grdCriteriaList.MainView = this.gridViewCriteriaList;
            this.grdCriteriaList.Name = "grdCriteriaList";
            this.grdCriteriaList.Size = new System.Drawing.Size(165, 442);
            this.grdCriteriaList.TabIndex = 1;
            this.grdCriteriaList.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewCriteriaList});
            // 
            // filterCriteriaInfoDataTableBindingSource
            // 
            this.filterCriteriaInfoDataTableBindingSource.DataSource = typeof(Common.Types.Analytics.GlobalSiteFiltrationDataSet.FilterCriteriaInfoDataTable);
            // 
            // gridViewCriteriaList
            // 
            this.gridViewCriteriaList.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colId,
            this.colQueryString,
            this.colFilterType,
            this.colName,
            this.colFilterTypeDisplay});
            this.gridViewCriteriaList.GridControl = this.grdCriteriaList;
            this.gridViewCriteriaList.Name = "gridViewCriteriaList";
            this.gridViewCriteriaList.OptionsView.ShowGroupPanel = false;
            this.gridViewCriteriaList.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.True;
            this.gridViewCriteriaList.OptionsView.ShowIndicator = false;
            this.gridViewCriteriaList.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.True;
            // 
            // colId
            // 
            this.colId.FieldName = "Id";
            this.colId.Name = "colId";
            // 
            // colQueryString
            // 
            this.colQueryString.Caption = "Query";
            this.colQueryString.FieldName = "QueryString";
            this.colQueryString.Name = "colQueryString";
            this.colQueryString.OptionsColumn.AllowEdit = false;
            // 
            // colFilterType
            // 
            this.colFilterType.FieldName = "FilterType";
            this.colFilterType.Name = "colFilterType";
            // 
            // colName
            // 
            this.colName.Caption = "Name";
            this.colName.FieldName = "Name";
            this.colName.Name = "colName";
            this.colName.OptionsColumn.AllowEdit = false;
            this.colName.Visible = true;
            this.colName.VisibleIndex = 0;
            // 
            // colFilterTypeDisplay
            // 
            this.colFilterTypeDisplay.FieldName = "FilterTypeDisplay";
            this.colFilterTypeDisplay.Name = "colFilterTypeDisplay";
            // 
            // pnlBottom
            // 
            this.pnlBottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(236)))), ((int)(((byte)(239)))));
            this.pnlBottom.Controls.Add(this.btnOk);
            this.pnlBottom.Controls.Add(this.btnOkSave);
            this.pnlBottom.Controls.Add(this.btnCancel);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Location = new System.Drawing.Point(0, 580);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(744, 49);
            this.pnlBottom.TabIndex = 1;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(588, 9);
            this.btnOk.LookAndFeel.SkinName = "Metropolis";
            this.btnOk.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(76, 26);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "S&ave";
            // 
            // btnOkSave
            // 
            this.btnOkSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOkSave.Location = new System.Drawing.Point(417, 9);
            this.btnOkSave.LookAndFeel.SkinName = "Metropolis";
            this.btnOkSave.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnOkSave.Name = "btnOkSave";
            this.btnOkSave.Size = new System.Drawing.Size(165, 26);
            this.btnOkSave.TabIndex = 0;
            this.btnOkSave.Text = "&Save Current Criteria...";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(670, 9);
            this.btnCancel.LookAndFeel.SkinName = "Metropolis";
            this.btnCancel.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(67, 26);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "&Cancel";
            // 
            // pnlAssort
            // 
            this.pnlAssort.BackColor = System.Drawing.Color.WhiteSmoke;
            this.pnlAssort.Controls.Add(this.labelControl1);
            this.pnlAssort.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlAssort.Location = new System.Drawing.Point(0, 0);
            this.pnlAssort.Name = "pnlAssort";
            this.pnlAssort.Size = new System.Drawing.Size(744, 58);
            this.pnlAssort.TabIndex = 0;
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelControl1.Location = new System.Drawing.Point(3, 3);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(113, 16);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "Site Filter Criteria";
            // 
            // bsSiteList
            // 
            this.bsSiteList.DataMember = "Site";
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "");
            this.imageList.Images.SetKeyName(1, "");
            // 
            // xctlGlobalSiteFiltration
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.xtraTabCriteria);
            this.Name = "xctlGlobalSiteFiltration";
            this.Size = new System.Drawing.Size(750, 657);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabCriteria)).EndInit();
            this.xtraTabCriteria.ResumeLayout(false);
            this.xtraTabPgSetCriteria.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.pnlRight.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.spcCriteria)).EndInit();
            this.spcCriteria.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtCriteriaNm.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraGrdSiteList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.siteDataTableBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewSiteList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEditStoreSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditSelect)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
            this.panel5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkEditMark.Properties)).EndInit();
            this.pnlLeft.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mtxtQuery.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdCriteriaList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.filterCriteriaInfoDataTableBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewCriteriaList)).EndInit();
            this.pnlBottom.ResumeLayout(false);
            this.pnlAssort.ResumeLayout(false);
            this.pnlAssort.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bsSiteList)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
