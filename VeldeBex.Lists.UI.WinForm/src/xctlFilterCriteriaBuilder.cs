/*
 * A DevExpress user control with two tabs for managing filter criteria: a Criteria List page with
 * a grid of saved criteria, and a Criteria Builder page for composing one criterion from a column,
 * an operator and values into a query editor. Three BindingSources carry the data. bsModuleList
 * feeds the list-name label, bsModuleListDetail feeds the column grid, and bsModuleListCriteria
 * feeds the criteria grid. All of them are typed against ListsCollections until a real data source
 * is assigned. Only layout, appearance and bindings are set up here, and no event handlers are
 * attached.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using VeldeBex.Types.Lists;

namespace VeldeBex.Lists.UI.WinForm
{
    /// <summary>
    /// Every child control is internal, so other code in the same assembly can reach and drive them
    /// directly.
    /// </summary>
    public class xctlFilterCriteriaBuilder : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Bound to lblListName's Text through the ListName member, so the header follows this
        /// source's current item.
        /// </summary>
        internal System.Windows.Forms.BindingSource bsModuleList;
        internal System.Windows.Forms.BindingSource bsModuleListDetail;
        internal System.Windows.Forms.BindingSource bsModuleListCriteria;
        internal DevExpress.XtraEditors.PanelControl pnlDefault;
        internal DevExpress.XtraGrid.GridControl grdCriteriaList;
        /// <summary>
        /// RowAutoHeight together with the memo editor on the Query column lets rows grow to show
        /// multi-line queries. The Id and MDListId columns are bound but hidden.
        /// </summary>
        internal DevExpress.XtraGrid.Views.Grid.GridView gridViewCriteriaList;
        internal DevExpress.XtraGrid.Columns.GridColumn colId;
        internal DevExpress.XtraGrid.Columns.GridColumn colMDListId;
        internal DevExpress.XtraGrid.Columns.GridColumn colCriteriaName;
        internal DevExpress.XtraGrid.Columns.GridColumn colCriteriaQuery;
        /// <summary>
        /// Its check editor maps checked to 1 and unchecked to 0, so IsCurrentFilter is read and
        /// written as an integer, not a bool.
        /// </summary>
        internal DevExpress.XtraGrid.Columns.GridColumn colIsCurrentFilter;
        internal System.Windows.Forms.Panel panel1;
        internal DevExpress.XtraEditors.LabelControl labelControl10;
        internal DevExpress.XtraEditors.LabelControl lblListName;
        internal DevExpress.XtraEditors.LabelControl labelControl4;
        internal DevExpress.XtraEditors.LabelControl labelControl1;
        internal System.Windows.Forms.Label label3;
        internal System.Windows.Forms.Panel panel4;
        internal DevExpress.XtraEditors.SimpleButton btnDelete;
        internal DevExpress.XtraEditors.SimpleButton btnBuildCriteria;
        internal DevExpress.XtraEditors.SimpleButton btnOk;
        internal DevExpress.XtraEditors.SimpleButton btnClose;
        internal DevExpress.XtraEditors.PanelControl pnlBuildCriteria;
        internal DevExpress.XtraEditors.SplitContainerControl splitContainerControl3;
        internal DevExpress.XtraEditors.SplitContainerControl splitContainerControl2;
        internal DevExpress.XtraEditors.PanelControl panelControl2;
        internal DevExpress.XtraTab.XtraTabPage xtraTabPgColList;
        internal DevExpress.XtraGrid.GridControl grdColumnList;
        /// <summary>
        /// Only FieldName, DisplayName and DataType are visible; the other twelve bound columns
        /// stay hidden. Editors open on mouse-up.
        /// </summary>
        internal DevExpress.XtraGrid.Views.Grid.GridView gridViewColumnList;
        internal DevExpress.XtraGrid.Columns.GridColumn colListId;
        internal DevExpress.XtraGrid.Columns.GridColumn colListDetailId;
        internal DevExpress.XtraGrid.Columns.GridColumn colListShortCode;
        internal DevExpress.XtraGrid.Columns.GridColumn colFieldName;
        internal DevExpress.XtraGrid.Columns.GridColumn colDisplayName;
        internal DevExpress.XtraGrid.Columns.GridColumn colDataType;
        internal DevExpress.XtraGrid.Columns.GridColumn colMandatory;
        internal DevExpress.XtraGrid.Columns.GridColumn colShowCheckbox;
        internal DevExpress.XtraGrid.Columns.GridColumn colAllowDisplay;
        internal DevExpress.XtraGrid.Columns.GridColumn colDisplayOrder;
        internal DevExpress.XtraGrid.Columns.GridColumn colDisplayFormat;
        internal DevExpress.XtraGrid.Columns.GridColumn colAllowFilter;
        internal DevExpress.XtraGrid.Columns.GridColumn colSortSequence;
        internal DevExpress.XtraGrid.Columns.GridColumn colSortDirection;
        internal DevExpress.XtraGrid.Columns.GridColumn colWidth;
        internal DevExpress.XtraTab.XtraTabPage xtraTabPgHlpr;
        internal DevExpress.XtraEditors.LabelControl labelControl12;
        internal DevExpress.XtraEditors.LabelControl labelControl7;
        internal DevExpress.XtraEditors.SimpleButton btnQryOr;
        internal DevExpress.XtraEditors.SimpleButton btnQryAdd;
        internal DevExpress.XtraEditors.LabelControl lblAnd;
        internal DevExpress.XtraEditors.LabelControl labelControl6;
        internal DevExpress.XtraEditors.LookUpEdit lueOperator;
        internal DevExpress.XtraEditors.LabelControl labelControl5;
        internal DevExpress.XtraEditors.LookUpEdit lueColumns;
        internal DevExpress.XtraEditors.LabelControl labelControl2;
        /// <summary>
        /// txtValue1 shares its position with dtValue1, and txtValue2 shares its position with
        /// dtValue2. The date editors were added to the page first, so they sit in front in
        /// z-order. Whichever pair is meant to show has to be chosen through Visible.
        /// </summary>
        internal DevExpress.XtraEditors.TextEdit txtValue1;
        internal DevExpress.XtraEditors.TextEdit txtValue2;
        /// <summary>
        /// Hidden at start and overlapping the value editors, it holds a count plus a date-part
        /// lookup in place of fixed values.
        /// </summary>
        internal System.Windows.Forms.Panel pnlLastN;
        internal DevExpress.XtraEditors.LookUpEdit lueDatePart;
        /// <summary>
        /// Restricted to whole numbers from 1 to 10000 and starting at 1, so the count is never
        /// zero or negative.
        /// </summary>
        internal DevExpress.XtraEditors.SpinEdit spLastNo;
        internal DevExpress.XtraEditors.LabelControl labelControl11;
        internal DevExpress.XtraEditors.PanelControl panelControl3;
        /// <summary>
        /// Uses the simple view with line numbers and fills the area below the criteria-name strip.
        /// </summary>
        internal DevExpress.XtraRichEdit.RichEditControl recQueryBuilder;
        internal System.Windows.Forms.Panel panel2;
        internal DevExpress.XtraEditors.LabelControl labelControl3;
        internal DevExpress.XtraEditors.TextEdit txtCriteriaName;
        internal System.Windows.Forms.Panel panel5;
        internal DevExpress.XtraEditors.LabelControl labelControl8;
        internal System.Windows.Forms.Label label2;
        internal DevExpress.XtraEditors.LabelControl labelControl9;
        internal System.Windows.Forms.Panel panel3;
        /// <summary>
        /// Holds two pages: a Results grid with no columns defined here, and a Messages rich
        /// editor.
        /// </summary>
        internal DevExpress.XtraTab.XtraTabControl xtraTabResult;
        internal DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        internal DevExpress.XtraGrid.GridControl grdResults;
        internal DevExpress.XtraGrid.Views.Grid.GridView gridViewResults;
        internal DevExpress.XtraTab.XtraTabPage xtraTabPage2;
        internal DevExpress.XtraRichEdit.RichEditControl recQryResults;
        internal System.Windows.Forms.Panel panel6;
        internal DevExpress.XtraEditors.SimpleButton btnCancel;
        internal DevExpress.XtraEditors.SimpleButton btnAdd;
        internal DevExpress.XtraEditors.SimpleButton btnParse;
        internal DevExpress.XtraEditors.SimpleButton btnClear;
        internal DevExpress.XtraTab.XtraTabPage xtraTabCriteriaLIst;
        internal DevExpress.XtraTab.XtraTabPage xtraTabCriteriaBuilder;
        internal DevExpress.XtraEditors.GroupControl groupControl1;
        /// <summary>
        /// Holds the list page and the builder page, and opens on Criteria List.
        /// </summary>
        internal DevExpress.XtraTab.XtraTabControl xtraTabMain;
        internal DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEditCurrentFilter;
        internal DevExpress.XtraEditors.LabelControl lblDatatype;
        /// <summary>
        /// A hyperlink editor whose EditValue is set to its caption, used as a link-style button.
        /// </summary>
        internal DevExpress.XtraEditors.HyperLinkEdit btnReset;
        internal DevExpress.XtraEditors.DateEdit dtValue2;
        internal DevExpress.XtraEditors.DateEdit dtValue1;
        internal DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit repositoryItemMemoEditQuery;
        internal DevExpress.XtraTab.XtraTabControl xtraTabCriteriaBuildHelper;
        internal DevExpress.XtraEditors.SimpleButton btnEditCriteria;
        /// <summary>
        /// Hidden and tucked at the right of the builder header, so it can hold an id without
        /// showing it.
        /// </summary>
        internal DevExpress.XtraEditors.TextEdit txtCriteriaId;
        /// <summary>
        /// Owns the three BindingSources, which are created with it, so disposing it releases them.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public xctlFilterCriteriaBuilder()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            // On the finalizer path disposing is false and nothing is released here. Child
            // controls are disposed by the base class through Controls.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each component is created first, then every control is put into BeginInit or
        /// SuspendLayout before any property is set. Init is ended and layout resumed only at the
        /// end, so the properties are applied together and each assignment does not trigger its own
        /// layout pass.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            repositoryItemMemoEditQuery = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
            repositoryItemCheckEditCurrentFilter = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            bsModuleListCriteria = new System.Windows.Forms.BindingSource(components);
            bsModuleList = new System.Windows.Forms.BindingSource(components);
            bsModuleListDetail = new System.Windows.Forms.BindingSource(components);
            xtraTabMain = new DevExpress.XtraTab.XtraTabControl();
            xtraTabCriteriaLIst = new DevExpress.XtraTab.XtraTabPage();
            pnlDefault = new DevExpress.XtraEditors.PanelControl();
            grdCriteriaList = new DevExpress.XtraGrid.GridControl();
            gridViewCriteriaList = new DevExpress.XtraGrid.Views.Grid.GridView();
            colId = new DevExpress.XtraGrid.Columns.GridColumn();
            colMDListId = new DevExpress.XtraGrid.Columns.GridColumn();
            colCriteriaName = new DevExpress.XtraGrid.Columns.GridColumn();
            colCriteriaQuery = new DevExpress.XtraGrid.Columns.GridColumn();
            colIsCurrentFilter = new DevExpress.XtraGrid.Columns.GridColumn();
            panel1 = new System.Windows.Forms.Panel();
            labelControl10 = new DevExpress.XtraEditors.LabelControl();
            lblListName = new DevExpress.XtraEditors.LabelControl();
            labelControl4 = new DevExpress.XtraEditors.LabelControl();
            labelControl1 = new DevExpress.XtraEditors.LabelControl();
            label3 = new System.Windows.Forms.Label();
            panel4 = new System.Windows.Forms.Panel();
            btnEditCriteria = new DevExpress.XtraEditors.SimpleButton();
            btnDelete = new DevExpress.XtraEditors.SimpleButton();
            btnBuildCriteria = new DevExpress.XtraEditors.SimpleButton();
            btnOk = new DevExpress.XtraEditors.SimpleButton();
            btnClose = new DevExpress.XtraEditors.SimpleButton();
            xtraTabCriteriaBuilder = new DevExpress.XtraTab.XtraTabPage();
            pnlBuildCriteria = new DevExpress.XtraEditors.PanelControl();
            splitContainerControl3 = new DevExpress.XtraEditors.SplitContainerControl();
            splitContainerControl2 = new DevExpress.XtraEditors.SplitContainerControl();
            panelControl2 = new DevExpress.XtraEditors.PanelControl();
            xtraTabCriteriaBuildHelper = new DevExpress.XtraTab.XtraTabControl();
            xtraTabPgColList = new DevExpress.XtraTab.XtraTabPage();
            grdColumnList = new DevExpress.XtraGrid.GridControl();
            gridViewColumnList = new DevExpress.XtraGrid.Views.Grid.GridView();
            colListId = new DevExpress.XtraGrid.Columns.GridColumn();
            colListDetailId = new DevExpress.XtraGrid.Columns.GridColumn();
            colListShortCode = new DevExpress.XtraGrid.Columns.GridColumn();
            colFieldName = new DevExpress.XtraGrid.Columns.GridColumn();
            colDisplayName = new DevExpress.XtraGrid.Columns.GridColumn();
            colDataType = new DevExpress.XtraGrid.Columns.GridColumn();
            colMandatory = new DevExpress.XtraGrid.Columns.GridColumn();
            colShowCheckbox = new DevExpress.XtraGrid.Columns.GridColumn();
            colAllowDisplay = new DevExpress.XtraGrid.Columns.GridColumn();
            colDisplayOrder = new DevExpress.XtraGrid.Columns.GridColumn();
            colDisplayFormat = new DevExpress.XtraGrid.Columns.GridColumn();
            colAllowFilter = new DevExpress.XtraGrid.Columns.GridColumn();
            colSortSequence = new DevExpress.XtraGrid.Columns.GridColumn();
            colSortDirection = new DevExpress.XtraGrid.Columns.GridColumn();
            colWidth = new DevExpress.XtraGrid.Columns.GridColumn();
            xtraTabPgHlpr = new DevExpress.XtraTab.XtraTabPage();
            dtValue2 = new DevExpress.XtraEditors.DateEdit();
            dtValue1 = new DevExpress.XtraEditors.DateEdit();
            lblDatatype = new DevExpress.XtraEditors.LabelControl();
            btnReset = new DevExpress.XtraEditors.HyperLinkEdit();
            groupControl1 = new DevExpress.XtraEditors.GroupControl();
            labelControl12 = new DevExpress.XtraEditors.LabelControl();
            labelControl7 = new DevExpress.XtraEditors.LabelControl();
            btnQryOr = new DevExpress.XtraEditors.SimpleButton();
            btnQryAdd = new DevExpress.XtraEditors.SimpleButton();
            lblAnd = new DevExpress.XtraEditors.LabelControl();
            labelControl6 = new DevExpress.XtraEditors.LabelControl();
            lueOperator = new DevExpress.XtraEditors.LookUpEdit();
            labelControl5 = new DevExpress.XtraEditors.LabelControl();
            lueColumns = new DevExpress.XtraEditors.LookUpEdit();
            labelControl2 = new DevExpress.XtraEditors.LabelControl();
            txtValue1 = new DevExpress.XtraEditors.TextEdit();
            txtValue2 = new DevExpress.XtraEditors.TextEdit();
            pnlLastN = new System.Windows.Forms.Panel();
            lueDatePart = new DevExpress.XtraEditors.LookUpEdit();
            spLastNo = new DevExpress.XtraEditors.SpinEdit();
            labelControl11 = new DevExpress.XtraEditors.LabelControl();
            panelControl3 = new DevExpress.XtraEditors.PanelControl();
            recQueryBuilder = new DevExpress.XtraRichEdit.RichEditControl();
            panel2 = new System.Windows.Forms.Panel();
            labelControl3 = new DevExpress.XtraEditors.LabelControl();
            txtCriteriaName = new DevExpress.XtraEditors.TextEdit();
            panel5 = new System.Windows.Forms.Panel();
            labelControl8 = new DevExpress.XtraEditors.LabelControl();
            label2 = new System.Windows.Forms.Label();
            labelControl9 = new DevExpress.XtraEditors.LabelControl();
            panel3 = new System.Windows.Forms.Panel();
            xtraTabResult = new DevExpress.XtraTab.XtraTabControl();
            xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            grdResults = new DevExpress.XtraGrid.GridControl();
            gridViewResults = new DevExpress.XtraGrid.Views.Grid.GridView();
            xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
            recQryResults = new DevExpress.XtraRichEdit.RichEditControl();
            panel6 = new System.Windows.Forms.Panel();
            btnCancel = new DevExpress.XtraEditors.SimpleButton();
            btnAdd = new DevExpress.XtraEditors.SimpleButton();
            btnParse = new DevExpress.XtraEditors.SimpleButton();
            btnClear = new DevExpress.XtraEditors.SimpleButton();
            txtCriteriaId = new DevExpress.XtraEditors.TextEdit();
            ((ISupportInitialize)repositoryItemMemoEditQuery).BeginInit();
            ((ISupportInitialize)repositoryItemCheckEditCurrentFilter).BeginInit();
            ((ISupportInitialize)bsModuleListCriteria).BeginInit();
            ((ISupportInitialize)bsModuleList).BeginInit();
            ((ISupportInitialize)bsModuleListDetail).BeginInit();
            ((ISupportInitialize)xtraTabMain).BeginInit();
            xtraTabMain.SuspendLayout();
            xtraTabCriteriaLIst.SuspendLayout();
            ((ISupportInitialize)pnlDefault).BeginInit();
            pnlDefault.SuspendLayout();
            ((ISupportInitialize)grdCriteriaList).BeginInit();
            ((ISupportInitialize)gridViewCriteriaList).BeginInit();
            panel1.SuspendLayout();
            panel4.SuspendLayout();
            xtraTabCriteriaBuilder.SuspendLayout();
            ((ISupportInitialize)pnlBuildCriteria).BeginInit();
            pnlBuildCriteria.SuspendLayout();
            ((ISupportInitialize)splitContainerControl3).BeginInit();
            splitContainerControl3.SuspendLayout();
            ((ISupportInitialize)splitContainerControl2).BeginInit();
            splitContainerControl2.SuspendLayout();
            ((ISupportInitialize)panelControl2).BeginInit();
            panelControl2.SuspendLayout();
            ((ISupportInitialize)xtraTabCriteriaBuildHelper).BeginInit();
            xtraTabCriteriaBuildHelper.SuspendLayout();
            xtraTabPgColList.SuspendLayout();
            ((ISupportInitialize)grdColumnList).BeginInit();
            ((ISupportInitialize)gridViewColumnList).BeginInit();
            xtraTabPgHlpr.SuspendLayout();
            ((ISupportInitialize)dtValue2.Properties.VistaTimeProperties).BeginInit();
            ((ISupportInitialize)dtValue2.Properties).BeginInit();
            ((ISupportInitialize)dtValue1.Properties.VistaTimeProperties).BeginInit();
            ((ISupportInitialize)dtValue1.Properties).BeginInit();
            ((ISupportInitialize)btnReset.Properties).BeginInit();
            ((ISupportInitialize)groupControl1).BeginInit();
            ((ISupportInitialize)lueOperator.Properties).BeginInit();
            ((ISupportInitialize)lueColumns.Properties).BeginInit();
            ((ISupportInitialize)txtValue1.Properties).BeginInit();
            ((ISupportInitialize)txtValue2.Properties).BeginInit();
            pnlLastN.SuspendLayout();
            ((ISupportInitialize)lueDatePart.Properties).BeginInit();
            ((ISupportInitialize)spLastNo.Properties).BeginInit();
            ((ISupportInitialize)panelControl3).BeginInit();
            panelControl3.SuspendLayout();
            panel2.SuspendLayout();
            ((ISupportInitialize)txtCriteriaName.Properties).BeginInit();
            panel5.SuspendLayout();
            panel3.SuspendLayout();
            ((ISupportInitialize)xtraTabResult).BeginInit();
            xtraTabResult.SuspendLayout();
            xtraTabPage1.SuspendLayout();
            ((ISupportInitialize)grdResults).BeginInit();
            ((ISupportInitialize)gridViewResults).BeginInit();
            xtraTabPage2.SuspendLayout();
            panel6.SuspendLayout();
            ((ISupportInitialize)txtCriteriaId.Properties).BeginInit();
            SuspendLayout();
            //
            // repositoryItemMemoEditQuery
            //
            repositoryItemMemoEditQuery.Name = "repositoryItemMemoEditQuery";
            //
            // repositoryItemCheckEditCurrentFilter
            //
            repositoryItemCheckEditCurrentFilter.AutoHeight = false;
            repositoryItemCheckEditCurrentFilter.Name = "repositoryItemCheckEditCurrentFilter";
            repositoryItemCheckEditCurrentFilter.ValueChecked = 1;
            repositoryItemCheckEditCurrentFilter.ValueUnchecked = 0;
            //
            // bsModuleListCriteria
            //
            bsModuleListCriteria.DataMember = "ModuleListCriteria ";
            bsModuleListCriteria.DataSource = typeof(VeldeBex.Types.Lists.ListsCollections);
            //
            // bsModuleList
            //
            bsModuleList.DataMember = "ModuleList";
            bsModuleList.DataSource = typeof(VeldeBex.Types.Lists.ListsCollections);
            //
            // bsModuleListDetail
            //
            bsModuleListDetail.DataMember = "ListDetail";
            bsModuleListDetail.DataSource = typeof(VeldeBex.Types.Lists.ListsCollections);
            //
            // xtraTabMain
            //
            xtraTabMain.Dock = DockStyle.Fill;
            xtraTabMain.Location = new Point(0, 0);
            xtraTabMain.Name = "xtraTabMain";
            xtraTabMain.SelectedTabPage = xtraTabCriteriaLIst;
            xtraTabMain.Size = new Size(800, 475);
            xtraTabMain.TabIndex = 3;
            xtraTabMain.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] { xtraTabCriteriaLIst, xtraTabCriteriaBuilder });
            //
            // xtraTabCriteriaLIst
            //
            xtraTabCriteriaLIst.Controls.Add(pnlDefault);
            xtraTabCriteriaLIst.Name = "xtraTabCriteriaLIst";
            xtraTabCriteriaLIst.Size = new Size(794, 447);
            xtraTabCriteriaLIst.Text = "Criteria List";
            //
            // pnlDefault
            //
            pnlDefault.Appearance.BackColor = Color.Transparent;
            pnlDefault.Appearance.Options.UseBackColor = true;
            pnlDefault.Controls.Add(grdCriteriaList);
            pnlDefault.Controls.Add(panel1);
            pnlDefault.Controls.Add(panel4);
            pnlDefault.Dock = DockStyle.Fill;
            pnlDefault.Location = new Point(0, 0);
            pnlDefault.LookAndFeel.UseDefaultLookAndFeel = false;
            pnlDefault.Name = "pnlDefault";
            pnlDefault.Size = new Size(794, 447);
            pnlDefault.TabIndex = 2;
            //
            // grdCriteriaList
            //
            grdCriteriaList.DataSource = bsModuleListCriteria;
            grdCriteriaList.Location = new Point(2, 82);
            grdCriteriaList.LookAndFeel.UseDefaultLookAndFeel = false;
            grdCriteriaList.MainView = gridViewCriteriaList;
            grdCriteriaList.Name = "grdCriteriaList";
            grdCriteriaList.Size = new Size(790, 328);
            grdCriteriaList.TabIndex = 11;
            grdCriteriaList.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gridViewCriteriaList });
            //
            // gridViewCriteriaList
            //
            gridViewCriteriaList.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { colId, colMDListId, colCriteriaName, colCriteriaQuery, colIsCurrentFilter });
            gridViewCriteriaList.GridControl = grdCriteriaList;
            gridViewCriteriaList.Name = "gridViewCriteriaList";
            gridViewCriteriaList.OptionsView.RowAutoHeight = true;
            gridViewCriteriaList.OptionsView.ShowGroupPanel = false;
            //
            // colId
            //
            colId.FieldName = "Id";
            colId.Name = "colId";
            //
            // colMDListId
            //
            colMDListId.FieldName = "MDListId";
            colMDListId.Name = "colMDListId";
            //
            // colCriteriaName
            //
            colCriteriaName.Caption = "Criteria";
            colCriteriaName.FieldName = "CriteriaName";
            colCriteriaName.Name = "colCriteriaName";
            colCriteriaName.OptionsColumn.AllowEdit = false;
            colCriteriaName.OptionsColumn.AllowMove = false;
            colCriteriaName.OptionsColumn.ReadOnly = true;
            colCriteriaName.Visible = true;
            colCriteriaName.VisibleIndex = 0;
            colCriteriaName.Width = 389;
            //
            // colCriteriaQuery
            //
            colCriteriaQuery.Caption = "Query";
            colCriteriaQuery.ColumnEdit = repositoryItemMemoEditQuery;
            colCriteriaQuery.FieldName = "CriteriaQuery";
            colCriteriaQuery.Name = "colCriteriaQuery";
            colCriteriaQuery.OptionsColumn.AllowEdit = false;
            colCriteriaQuery.OptionsColumn.AllowMove = false;
            colCriteriaQuery.OptionsColumn.ReadOnly = true;
            colCriteriaQuery.Visible = true;
            colCriteriaQuery.VisibleIndex = 1;
            colCriteriaQuery.Width = 696;
            //
            // colIsCurrentFilter
            //
            colIsCurrentFilter.Caption = "Default";
            colIsCurrentFilter.ColumnEdit = repositoryItemCheckEditCurrentFilter;
            colIsCurrentFilter.FieldName = "IsCurrentFilter";
            colIsCurrentFilter.Name = "colIsCurrentFilter";
            colIsCurrentFilter.Visible = true;
            colIsCurrentFilter.VisibleIndex = 2;
            colIsCurrentFilter.Width = 95;
            //
            // panel1
            //
            panel1.BackColor = Color.Transparent;
            panel1.Controls.Add(labelControl10);
            panel1.Controls.Add(lblListName);
            panel1.Controls.Add(labelControl4);
            panel1.Controls.Add(labelControl1);
            panel1.Controls.Add(label3);
            panel1.Dock = DockStyle.Top;
            panel1.Location = new Point(2, 2);
            panel1.Name = "panel1";
            panel1.Size = new Size(790, 80);
            panel1.TabIndex = 10;
            //
            // labelControl10
            //
            labelControl10.Appearance.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            labelControl10.Location = new Point(35, 55);
            labelControl10.Name = "labelControl10";
            labelControl10.Size = new Size(244, 13);
            labelControl10.TabIndex = 4;
            labelControl10.Text = "Double click on any criteria to edit the filter query.]";
            //
            // lblListName
            //
            lblListName.Appearance.Font = new Font("Tahoma", 12f, FontStyle.Underline, GraphicsUnit.Point, 0);
            lblListName.DataBindings.Add(new Binding("Text", bsModuleList, "ListName", true));
            lblListName.Location = new Point(156, 12);
            lblListName.Name = "lblListName";
            lblListName.Size = new Size(56, 19);
            lblListName.TabIndex = 1;
            lblListName.Text = "XXX List";
            //
            // labelControl4
            //
            labelControl4.Appearance.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            labelControl4.Location = new Point(35, 37);
            labelControl4.Name = "labelControl4";
            labelControl4.Size = new Size(499, 13);
            labelControl4.TabIndex = 2;
            labelControl4.Text = "[Note: Select at least one filter criteria as default criteria and on the basis of default criteria list will load.";
            //
            // labelControl1
            //
            labelControl1.Appearance.Font = new Font("Tahoma", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            labelControl1.Location = new Point(35, 12);
            labelControl1.Name = "labelControl1";
            labelControl1.Size = new Size(126, 19);
            labelControl1.TabIndex = 0;
            labelControl1.Text = "Filter Criteria for  ";
            //
            // label3
            //
            label3.Font = new Font("Wingdings 3", 15.75f, FontStyle.Bold, GraphicsUnit.Point, 2);
            label3.Location = new Point(3, 8);
            label3.Name = "label3";
            label3.Size = new Size(32, 27);
            label3.TabIndex = 3;
            label3.Text = "u";
            label3.TextAlign = ContentAlignment.MiddleLeft;
            //
            // panel4
            //
            panel4.Controls.Add(btnEditCriteria);
            panel4.Controls.Add(btnDelete);
            panel4.Controls.Add(btnBuildCriteria);
            panel4.Controls.Add(btnOk);
            panel4.Controls.Add(btnClose);
            panel4.Dock = DockStyle.Bottom;
            panel4.Location = new Point(2, 410);
            panel4.Name = "panel4";
            panel4.Size = new Size(790, 35);
            panel4.TabIndex = 9;
            //
            // btnEditCriteria
            //
            btnEditCriteria.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnEditCriteria.Location = new Point(101, 7);
            btnEditCriteria.Name = "btnEditCriteria";
            btnEditCriteria.Size = new Size(92, 22);
            btnEditCriteria.TabIndex = 9;
            btnEditCriteria.Text = "&Edit Criteria";
            //
            // btnDelete
            //
            btnDelete.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnDelete.Location = new Point(199, 7);
            btnDelete.Name = "btnDelete";
            btnDelete.Size = new Size(92, 22);
            btnDelete.TabIndex = 8;
            btnDelete.Text = "&Delete Criteria";
            //
            // btnBuildCriteria
            //
            btnBuildCriteria.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnBuildCriteria.Location = new Point(3, 7);
            btnBuildCriteria.Name = "btnBuildCriteria";
            btnBuildCriteria.Size = new Size(92, 22);
            btnBuildCriteria.TabIndex = 6;
            btnBuildCriteria.Text = "&Build Criteria";
            //
            // btnOk
            //
            btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnOk.Location = new Point(297, 7);
            btnOk.Name = "btnOk";
            btnOk.Size = new Size(92, 22);
            btnOk.TabIndex = 4;
            btnOk.Text = "&Mark As Default";
            //
            // btnClose
            //
            btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnClose.Location = new Point(726, 7);
            btnClose.Name = "btnClose";
            btnClose.Size = new Size(59, 22);
            btnClose.TabIndex = 5;
            btnClose.Text = "&Close";
            //
            // xtraTabCriteriaBuilder
            //
            xtraTabCriteriaBuilder.Controls.Add(pnlBuildCriteria);
            xtraTabCriteriaBuilder.Name = "xtraTabCriteriaBuilder";
            xtraTabCriteriaBuilder.Size = new Size(794, 447);
            xtraTabCriteriaBuilder.Text = "Criteria Builder";
            //
            // pnlBuildCriteria
            //
            pnlBuildCriteria.Appearance.BackColor = Color.Transparent;
            pnlBuildCriteria.Appearance.Options.UseBackColor = true;
            pnlBuildCriteria.Controls.Add(splitContainerControl3);
            pnlBuildCriteria.Controls.Add(panel6);
            pnlBuildCriteria.Dock = DockStyle.Fill;
            pnlBuildCriteria.Location = new Point(0, 0);
            pnlBuildCriteria.LookAndFeel.UseDefaultLookAndFeel = false;
            pnlBuildCriteria.Name = "pnlBuildCriteria";
            pnlBuildCriteria.Size = new Size(794, 447);
            pnlBuildCriteria.TabIndex = 3;
            //
            // splitContainerControl3
            //
            splitContainerControl3.Dock = DockStyle.Fill;
            splitContainerControl3.Horizontal = false;
            splitContainerControl3.Location = new Point(2, 2);
            splitContainerControl3.Name = "splitContainerControl3";
            splitContainerControl3.Panel1.Controls.Add(splitContainerControl2);
            splitContainerControl3.Panel1.Controls.Add(panel5);
            splitContainerControl3.Panel1.Text = "Panel1";
            splitContainerControl3.Panel2.Controls.Add(panel3);
            splitContainerControl3.Panel2.Text = "Panel2";
            splitContainerControl3.Size = new Size(790, 408);
            splitContainerControl3.SplitterPosition = 298;
            splitContainerControl3.TabIndex = 8;
            splitContainerControl3.Text = "splitContainerControl3";
            //
            // splitContainerControl2
            //
            splitContainerControl2.Dock = DockStyle.Fill;
            splitContainerControl2.Location = new Point(0, 80);
            splitContainerControl2.Name = "splitContainerControl2";
            splitContainerControl2.Panel1.Controls.Add(panelControl2);
            splitContainerControl2.Panel1.Text = "Panel1";
            splitContainerControl2.Panel2.Controls.Add(panelControl3);
            splitContainerControl2.Panel2.Text = "Panel2";
            splitContainerControl2.Size = new Size(790, 218);
            splitContainerControl2.SplitterPosition = 377;
            splitContainerControl2.TabIndex = 8;
            splitContainerControl2.Text = "splitContainerControl2";
            //
            // panelControl2
            //
            panelControl2.Controls.Add(xtraTabCriteriaBuildHelper);
            panelControl2.Dock = DockStyle.Fill;
            panelControl2.Location = new Point(0, 0);
            panelControl2.Name = "panelControl2";
            panelControl2.Size = new Size(377, 218);
            panelControl2.TabIndex = 0;
            //
            // xtraTabCriteriaBuildHelper
            //
            xtraTabCriteriaBuildHelper.Dock = DockStyle.Fill;
            xtraTabCriteriaBuildHelper.HeaderLocation = DevExpress.XtraTab.TabHeaderLocation.Left;
            xtraTabCriteriaBuildHelper.HeaderOrientation = DevExpress.XtraTab.TabOrientation.Vertical;
            xtraTabCriteriaBuildHelper.Location = new Point(2, 2);
            xtraTabCriteriaBuildHelper.Name = "xtraTabCriteriaBuildHelper";
            xtraTabCriteriaBuildHelper.SelectedTabPage = xtraTabPgColList;
            xtraTabCriteriaBuildHelper.Size = new Size(373, 214);
            xtraTabCriteriaBuildHelper.TabIndex = 1;
            xtraTabCriteriaBuildHelper.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] { xtraTabPgColList, xtraTabPgHlpr });
            //
            // xtraTabPgColList
            //
            xtraTabPgColList.Controls.Add(grdColumnList);
            xtraTabPgColList.Name = "xtraTabPgColList";
            xtraTabPgColList.Size = new Size(345, 208);
            xtraTabPgColList.Text = "Column List";
            //
            // grdColumnList
            //
            grdColumnList.DataSource = bsModuleListDetail;
            grdColumnList.Dock = DockStyle.Fill;
            grdColumnList.Location = new Point(0, 0);
            grdColumnList.MainView = gridViewColumnList;
            grdColumnList.Name = "grdColumnList";
            grdColumnList.Size = new Size(345, 208);
            grdColumnList.TabIndex = 1;
            grdColumnList.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gridViewColumnList });
            //
            // gridViewColumnList
            //
            gridViewColumnList.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { colListId, colListDetailId, colListShortCode, colFieldName, colDisplayName, colDataType, colMandatory, colShowCheckbox, colAllowDisplay, colDisplayOrder, colDisplayFormat, colAllowFilter, colSortSequence, colSortDirection, colWidth });
            gridViewColumnList.GridControl = grdColumnList;
            gridViewColumnList.Name = "gridViewColumnList";
            gridViewColumnList.OptionsBehavior.EditorShowMode = EditorShowMode.MouseUp;
            gridViewColumnList.OptionsView.ShowGroupPanel = false;
            gridViewColumnList.OptionsView.ShowIndicator = false;
            //
            // colListId
            //
            colListId.FieldName = "ListId";
            colListId.Name = "colListId";
            //
            // colListDetailId
            //
            colListDetailId.FieldName = "ListDetailId";
            colListDetailId.Name = "colListDetailId";
            //
            // colListShortCode
            //
            colListShortCode.FieldName = "ListShortCode";
            colListShortCode.Name = "colListShortCode";
            //
            // colFieldName
            //
            colFieldName.FieldName = "FieldName";
            colFieldName.Name = "colFieldName";
            colFieldName.OptionsColumn.AllowEdit = false;
            colFieldName.OptionsColumn.AllowMove = false;
            colFieldName.OptionsColumn.ReadOnly = true;
            colFieldName.Visible = true;
            colFieldName.VisibleIndex = 0;
            colFieldName.Width = 354;
            //
            // colDisplayName
            //
            colDisplayName.FieldName = "DisplayName";
            colDisplayName.Name = "colDisplayName";
            colDisplayName.OptionsColumn.AllowEdit = false;
            colDisplayName.OptionsColumn.AllowMove = false;
            colDisplayName.OptionsColumn.ReadOnly = true;
            colDisplayName.Visible = true;
            colDisplayName.VisibleIndex = 1;
            colDisplayName.Width = 435;
            //
            // colDataType
            //
            colDataType.FieldName = "DataType";
            colDataType.Name = "colDataType";
            colDataType.OptionsColumn.AllowEdit = false;
            colDataType.OptionsColumn.AllowMove = false;
            colDataType.OptionsColumn.ReadOnly = true;
            colDataType.Visible = true;
            colDataType.VisibleIndex = 2;
            colDataType.Width = 391;
            //
            // colMandatory
            //
            colMandatory.FieldName = "Mandatory";
            colMandatory.Name = "colMandatory";
            //
            // colShowCheckbox
            //
            colShowCheckbox.FieldName = "ShowCheckbox";
            colShowCheckbox.Name = "colShowCheckbox";
            //
            // colAllowDisplay
            //
            colAllowDisplay.FieldName = "AllowDisplay";
            colAllowDisplay.Name = "colAllowDisplay";
            //
            // colDisplayOrder
            //
            colDisplayOrder.FieldName = "DisplayOrder";
            colDisplayOrder.Name = "colDisplayOrder";
            //
            // colDisplayFormat
            //
            colDisplayFormat.FieldName = "DisplayFormat";
            colDisplayFormat.Name = "colDisplayFormat";
            //
            // colAllowFilter
            //
            colAllowFilter.FieldName = "AllowFilter";
            colAllowFilter.Name = "colAllowFilter";
            //
            // colSortSequence
            //
            colSortSequence.FieldName = "SortSequence";
            colSortSequence.Name = "colSortSequence";
            //
            // colSortDirection
            //
            colSortDirection.FieldName = "SortDirection";
            colSortDirection.Name = "colSortDirection";
            //
            // colWidth
            //
            colWidth.FieldName = "Width";
            colWidth.Name = "colWidth";
            //
            // xtraTabPgHlpr
            //
            xtraTabPgHlpr.Controls.Add(dtValue2);
            xtraTabPgHlpr.Controls.Add(dtValue1);
            xtraTabPgHlpr.Controls.Add(lblDatatype);
            xtraTabPgHlpr.Controls.Add(btnReset);
            xtraTabPgHlpr.Controls.Add(groupControl1);
            xtraTabPgHlpr.Controls.Add(labelControl12);
            xtraTabPgHlpr.Controls.Add(labelControl7);
            xtraTabPgHlpr.Controls.Add(btnQryOr);
            xtraTabPgHlpr.Controls.Add(btnQryAdd);
            xtraTabPgHlpr.Controls.Add(lblAnd);
            xtraTabPgHlpr.Controls.Add(labelControl6);
            xtraTabPgHlpr.Controls.Add(lueOperator);
            xtraTabPgHlpr.Controls.Add(labelControl5);
            xtraTabPgHlpr.Controls.Add(lueColumns);
            xtraTabPgHlpr.Controls.Add(labelControl2);
            xtraTabPgHlpr.Controls.Add(txtValue1);
            xtraTabPgHlpr.Controls.Add(txtValue2);
            xtraTabPgHlpr.Controls.Add(pnlLastN);
            xtraTabPgHlpr.Name = "xtraTabPgHlpr";
            xtraTabPgHlpr.Size = new Size(345, 208);
            xtraTabPgHlpr.Text = "Query Helper";
            //
            // dtValue2
            //
            dtValue2.EditValue = null;
            dtValue2.Location = new Point(91, 151);
            dtValue2.Name = "dtValue2";
            dtValue2.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            dtValue2.Properties.DisplayFormat.FormatString = "dd/MMM/yyyy";
            dtValue2.Properties.DisplayFormat.FormatType = FormatType.Custom;
            dtValue2.Properties.EditFormat.FormatString = "dd/MMM/yyyy";
            dtValue2.Properties.EditFormat.FormatType = FormatType.Custom;
            dtValue2.Properties.Mask.EditMask = "dd/MMM/yyyy";
            dtValue2.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            dtValue2.Properties.VistaTimeProperties.Buttons.AddRange(new EditorButton[] { new EditorButton() });
            dtValue2.Size = new Size(164, 20);
            dtValue2.TabIndex = 25;
            //
            // dtValue1
            //
            dtValue1.EditValue = null;
            dtValue1.Location = new Point(66, 124);
            dtValue1.Name = "dtValue1";
            dtValue1.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            dtValue1.Properties.DisplayFormat.FormatString = "dd/MMM/yyyy";
            dtValue1.Properties.DisplayFormat.FormatType = FormatType.Custom;
            dtValue1.Properties.EditFormat.FormatString = "dd/MMM/yyyy";
            dtValue1.Properties.EditFormat.FormatType = FormatType.Custom;
            dtValue1.Properties.Mask.EditMask = "dd/MMM/yyyy";
            dtValue1.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            dtValue1.Properties.VistaTimeProperties.Buttons.AddRange(new EditorButton[] { new EditorButton() });
            dtValue1.Size = new Size(189, 20);
            dtValue1.TabIndex = 24;
            //
            // lblDatatype
            //
            lblDatatype.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblDatatype.BorderStyle = BorderStyles.Flat;
            lblDatatype.Location = new Point(66, 64);
            lblDatatype.Name = "lblDatatype";
            lblDatatype.Size = new Size(190, 21);
            lblDatatype.TabIndex = 23;
            //
            // btnReset
            //
            btnReset.EditValue = "Reset Filter?";
            btnReset.Location = new Point(163, 177);
            btnReset.Name = "btnReset";
            btnReset.Properties.Appearance.Options.UseTextOptions = true;
            btnReset.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
            btnReset.Properties.BorderStyle = BorderStyles.NoBorder;
            btnReset.RightToLeft = RightToLeft.No;
            btnReset.Size = new Size(92, 18);
            btnReset.TabIndex = 22;
            //
            // groupControl1
            //
            groupControl1.Location = new Point(125, 23);
            groupControl1.Name = "groupControl1";
            groupControl1.Size = new Size(202, 1);
            groupControl1.TabIndex = 21;
            //
            // labelControl12
            //
            labelControl12.Appearance.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            labelControl12.Location = new Point(16, 16);
            labelControl12.Name = "labelControl12";
            labelControl12.Size = new Size(108, 13);
            labelControl12.TabIndex = 20;
            labelControl12.Text = "Custom Query Builder:";
            //
            // labelControl7
            //
            labelControl7.Appearance.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            labelControl7.Location = new Point(16, 67);
            labelControl7.Name = "labelControl7";
            labelControl7.Size = new Size(49, 13);
            labelControl7.TabIndex = 14;
            labelControl7.Text = "Datatype:";
            //
            // btnQryOr
            //
            btnQryOr.Location = new Point(274, 96);
            btnQryOr.Name = "btnQryOr";
            btnQryOr.Size = new Size(59, 22);
            btnQryOr.TabIndex = 11;
            btnQryOr.Text = "[+ Or] >";
            //
            // btnQryAdd
            //
            btnQryAdd.Location = new Point(274, 68);
            btnQryAdd.Name = "btnQryAdd";
            btnQryAdd.Size = new Size(59, 22);
            btnQryAdd.TabIndex = 10;
            btnQryAdd.Text = "[+ And] >";
            //
            // lblAnd
            //
            lblAnd.Appearance.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblAnd.Location = new Point(66, 155);
            lblAnd.Name = "lblAnd";
            lblAnd.Size = new Size(19, 13);
            lblAnd.TabIndex = 9;
            lblAnd.Text = "And";
            //
            // labelControl6
            //
            labelControl6.Appearance.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            labelControl6.Location = new Point(34, 127);
            labelControl6.Name = "labelControl6";
            labelControl6.Size = new Size(30, 13);
            labelControl6.TabIndex = 6;
            labelControl6.Text = "Value:";
            //
            // lueOperator
            //
            lueOperator.Location = new Point(66, 88);
            lueOperator.Name = "lueOperator";
            lueOperator.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            lueOperator.Properties.NullText = "";
            lueOperator.Properties.PopupFormMinSize = new Size(200, 200);
            lueOperator.Properties.PopupResizeMode = ResizeMode.FrameResize;
            lueOperator.Size = new Size(189, 20);
            lueOperator.TabIndex = 5;
            //
            // labelControl5
            //
            labelControl5.Appearance.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            labelControl5.Location = new Point(16, 91);
            labelControl5.Name = "labelControl5";
            labelControl5.Size = new Size(48, 13);
            labelControl5.TabIndex = 4;
            labelControl5.Text = "Operator:";
            //
            // lueColumns
            //
            lueColumns.Location = new Point(66, 40);
            lueColumns.Name = "lueColumns";
            lueColumns.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            lueColumns.Properties.NullText = "";
            lueColumns.Properties.PopupFormMinSize = new Size(400, 150);
            lueColumns.Properties.PopupResizeMode = ResizeMode.FrameResize;
            lueColumns.Size = new Size(189, 20);
            lueColumns.TabIndex = 3;
            //
            // labelControl2
            //
            labelControl2.Appearance.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            labelControl2.Location = new Point(16, 43);
            labelControl2.Name = "labelControl2";
            labelControl2.Size = new Size(44, 13);
            labelControl2.TabIndex = 2;
            labelControl2.Text = "Columns:";
            //
            // txtValue1
            //
            txtValue1.Location = new Point(66, 124);
            txtValue1.Name = "txtValue1";
            txtValue1.Size = new Size(189, 20);
            txtValue1.TabIndex = 17;
            //
            // txtValue2
            //
            txtValue2.Location = new Point(91, 151);
            txtValue2.Name = "txtValue2";
            txtValue2.Size = new Size(164, 20);
            txtValue2.TabIndex = 18;
            //
            // pnlLastN
            //
            pnlLastN.Controls.Add(lueDatePart);
            pnlLastN.Controls.Add(spLastNo);
            pnlLastN.Controls.Add(labelControl11);
            pnlLastN.Location = new Point(16, 119);
            pnlLastN.Name = "pnlLastN";
            pnlLastN.Size = new Size(253, 52);
            pnlLastN.TabIndex = 19;
            pnlLastN.Visible = false;
            //
            // lueDatePart
            //
            lueDatePart.Location = new Point(132, 10);
            lueDatePart.Name = "lueDatePart";
            lueDatePart.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            lueDatePart.Properties.NullText = "";
            lueDatePart.Size = new Size(107, 20);
            lueDatePart.TabIndex = 19;
            //
            // spLastNo
            //
            spLastNo.EditValue = new decimal(new int[] { 1, 0, 0, 0 });
            spLastNo.Location = new Point(50, 10);
            spLastNo.Name = "spLastNo";
            spLastNo.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton() });
            spLastNo.Properties.DisplayFormat.FormatType = FormatType.Numeric;
            spLastNo.Properties.EditFormat.FormatType = FormatType.Numeric;
            spLastNo.Properties.Mask.EditMask = "########0";
            spLastNo.Properties.Mask.UseMaskAsDisplayFormat = true;
            spLastNo.Properties.MaxValue = new decimal(new int[] { 10000, 0, 0, 0 });
            spLastNo.Properties.MinValue = new decimal(new int[] { 1, 0, 0, 0 });
            spLastNo.Size = new Size(71, 20);
            spLastNo.TabIndex = 18;
            //
            // labelControl11
            //
            labelControl11.Appearance.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            labelControl11.Location = new Point(24, 13);
            labelControl11.Name = "labelControl11";
            labelControl11.Size = new Size(24, 13);
            labelControl11.TabIndex = 14;
            labelControl11.Text = "Last:";
            //
            // panelControl3
            //
            panelControl3.Controls.Add(recQueryBuilder);
            panelControl3.Controls.Add(panel2);
            panelControl3.Dock = DockStyle.Fill;
            panelControl3.Location = new Point(0, 0);
            panelControl3.Name = "panelControl3";
            panelControl3.Size = new Size(408, 218);
            panelControl3.TabIndex = 0;
            //
            // recQueryBuilder
            //
            recQueryBuilder.ActiveViewType = DevExpress.XtraRichEdit.RichEditViewType.Simple;
            recQueryBuilder.Appearance.Text.Font = new Font("Tahoma", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            recQueryBuilder.Appearance.Text.Options.UseFont = true;
            recQueryBuilder.Dock = DockStyle.Fill;
            recQueryBuilder.Location = new Point(2, 32);
            recQueryBuilder.Name = "recQueryBuilder";
            recQueryBuilder.Size = new Size(404, 184);
            recQueryBuilder.TabIndex = 0;
            recQueryBuilder.Views.DraftView.AllowDisplayLineNumbers = true;
            recQueryBuilder.Views.SimpleView.AllowDisplayLineNumbers = true;
            //
            // panel2
            //
            panel2.BackColor = Color.Transparent;
            panel2.Controls.Add(labelControl3);
            panel2.Controls.Add(txtCriteriaName);
            panel2.Dock = DockStyle.Top;
            panel2.Location = new Point(2, 2);
            panel2.Name = "panel2";
            panel2.Size = new Size(404, 30);
            panel2.TabIndex = 1;
            //
            // labelControl3
            //
            labelControl3.Appearance.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            labelControl3.Location = new Point(3, 9);
            labelControl3.Name = "labelControl3";
            labelControl3.Size = new Size(96, 13);
            labelControl3.TabIndex = 1;
            labelControl3.Text = "Filter Criteria Name:";
            //
            // txtCriteriaName
            //
            txtCriteriaName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtCriteriaName.Location = new Point(100, 5);
            txtCriteriaName.Name = "txtCriteriaName";
            txtCriteriaName.Size = new Size(299, 20);
            txtCriteriaName.TabIndex = 1;
            //
            // panel5
            //
            panel5.Controls.Add(txtCriteriaId);
            panel5.Controls.Add(labelControl8);
            panel5.Controls.Add(label2);
            panel5.Controls.Add(labelControl9);
            panel5.Dock = DockStyle.Top;
            panel5.Location = new Point(0, 0);
            panel5.Name = "panel5";
            panel5.Size = new Size(790, 80);
            panel5.TabIndex = 9;
            //
            // labelControl8
            //
            labelControl8.Appearance.Font = new Font("Tahoma", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            labelControl8.Location = new Point(35, 12);
            labelControl8.Name = "labelControl8";
            labelControl8.Size = new Size(193, 19);
            labelControl8.TabIndex = 7;
            labelControl8.Text = "Filter Criteria Query Builder";
            //
            // label2
            //
            label2.Font = new Font("Wingdings 3", 15.75f, FontStyle.Bold, GraphicsUnit.Point, 2);
            label2.Location = new Point(3, 8);
            label2.Name = "label2";
            label2.Size = new Size(32, 27);
            label2.TabIndex = 4;
            label2.Text = "u";
            label2.TextAlign = ContentAlignment.MiddleLeft;
            //
            // labelControl9
            //
            labelControl9.Appearance.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            labelControl9.Appearance.TextOptions.WordWrap = WordWrap.NoWrap;
            labelControl9.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            labelControl9.Location = new Point(35, 34);
            labelControl9.Name = "labelControl9";
            labelControl9.Size = new Size(737, 32);
            labelControl9.TabIndex = 6;
            //
            // panel3
            //
            panel3.Controls.Add(xtraTabResult);
            panel3.Dock = DockStyle.Fill;
            panel3.Location = new Point(0, 0);
            panel3.Name = "panel3";
            panel3.Size = new Size(790, 105);
            panel3.TabIndex = 5;
            //
            // xtraTabResult
            //
            xtraTabResult.Dock = DockStyle.Fill;
            xtraTabResult.Location = new Point(0, 0);
            xtraTabResult.Name = "xtraTabResult";
            xtraTabResult.SelectedTabPage = xtraTabPage1;
            xtraTabResult.Size = new Size(790, 105);
            xtraTabResult.TabIndex = 8;
            xtraTabResult.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] { xtraTabPage1, xtraTabPage2 });
            //
            // xtraTabPage1
            //
            xtraTabPage1.Controls.Add(grdResults);
            xtraTabPage1.Name = "xtraTabPage1";
            xtraTabPage1.Size = new Size(784, 77);
            xtraTabPage1.Text = "Results";
            //
            // grdResults
            //
            grdResults.Dock = DockStyle.Fill;
            grdResults.Location = new Point(0, 0);
            grdResults.MainView = gridViewResults;
            grdResults.Name = "grdResults";
            grdResults.Size = new Size(784, 77);
            grdResults.TabIndex = 0;
            grdResults.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gridViewResults });
            //
            // gridViewResults
            //
            gridViewResults.GridControl = grdResults;
            gridViewResults.Name = "gridViewResults";
            gridViewResults.OptionsView.ShowGroupPanel = false;
            //
            // xtraTabPage2
            //
            xtraTabPage2.Controls.Add(recQryResults);
            xtraTabPage2.Name = "xtraTabPage2";
            xtraTabPage2.Size = new Size(784, 77);
            xtraTabPage2.Text = "Messages";
            //
            // recQryResults
            //
            recQryResults.ActiveViewType = DevExpress.XtraRichEdit.RichEditViewType.Simple;
            recQryResults.Appearance.Text.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            recQryResults.Appearance.Text.Options.UseFont = true;
            recQryResults.Dock = DockStyle.Fill;
            recQryResults.Location = new Point(0, 0);
            recQryResults.Name = "recQryResults";
            recQryResults.Size = new Size(784, 77);
            recQryResults.TabIndex = 4;
            recQryResults.Views.DraftView.AllowDisplayLineNumbers = true;
            recQryResults.Views.SimpleView.AllowDisplayLineNumbers = true;
            //
            // panel6
            //
            panel6.Controls.Add(btnCancel);
            panel6.Controls.Add(btnAdd);
            panel6.Controls.Add(btnParse);
            panel6.Controls.Add(btnClear);
            panel6.Dock = DockStyle.Bottom;
            panel6.Location = new Point(2, 410);
            panel6.Name = "panel6";
            panel6.Size = new Size(790, 35);
            panel6.TabIndex = 9;
            //
            // btnCancel
            //
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.Location = new Point(726, 7);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(59, 22);
            btnCancel.TabIndex = 8;
            btnCancel.Text = "<< B&ack";
            //
            // btnAdd
            //
            btnAdd.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnAdd.Location = new Point(133, 7);
            btnAdd.Name = "btnAdd";
            btnAdd.Size = new Size(59, 22);
            btnAdd.TabIndex = 6;
            btnAdd.Text = "&Save";
            //
            // btnParse
            //
            btnParse.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnParse.Location = new Point(68, 7);
            btnParse.Name = "btnParse";
            btnParse.Size = new Size(59, 22);
            btnParse.TabIndex = 5;
            btnParse.Text = "&Parse";
            //
            // btnClear
            //
            btnClear.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnClear.Location = new Point(3, 7);
            btnClear.Name = "btnClear";
            btnClear.Size = new Size(59, 22);
            btnClear.TabIndex = 4;
            btnClear.Text = "C&lear";
            //
            // txtCriteriaId
            //
            txtCriteriaId.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtCriteriaId.Location = new Point(722, 5);
            txtCriteriaId.Name = "txtCriteriaId";
            txtCriteriaId.Size = new Size(61, 20);
            txtCriteriaId.TabIndex = 8;
            txtCriteriaId.Visible = false;
            //
            // xctlFilterCriteriaBuilder
            //
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(xtraTabMain);
            Name = "xctlFilterCriteriaBuilder";
            Size = new Size(800, 475);
            ((ISupportInitialize)repositoryItemMemoEditQuery).EndInit();
            ((ISupportInitialize)repositoryItemCheckEditCurrentFilter).EndInit();
            ((ISupportInitialize)bsModuleListCriteria).EndInit();
            ((ISupportInitialize)bsModuleList).EndInit();
            ((ISupportInitialize)bsModuleListDetail).EndInit();
            ((ISupportInitialize)xtraTabMain).EndInit();
            xtraTabMain.ResumeLayout(false);
            xtraTabCriteriaLIst.ResumeLayout(false);
            ((ISupportInitialize)pnlDefault).EndInit();
            pnlDefault.ResumeLayout(false);
            ((ISupportInitialize)grdCriteriaList).EndInit();
            ((ISupportInitialize)gridViewCriteriaList).EndInit();
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            panel4.ResumeLayout(false);
            xtraTabCriteriaBuilder.ResumeLayout(false);
            ((ISupportInitialize)pnlBuildCriteria).EndInit();
            pnlBuildCriteria.ResumeLayout(false);
            ((ISupportInitialize)splitContainerControl3).EndInit();
            splitContainerControl3.ResumeLayout(false);
            ((ISupportInitialize)splitContainerControl2).EndInit();
            splitContainerControl2.ResumeLayout(false);
            ((ISupportInitialize)panelControl2).EndInit();
            panelControl2.ResumeLayout(false);
            ((ISupportInitialize)xtraTabCriteriaBuildHelper).EndInit();
            xtraTabCriteriaBuildHelper.ResumeLayout(false);
            xtraTabPgColList.ResumeLayout(false);
            ((ISupportInitialize)grdColumnList).EndInit();
            ((ISupportInitialize)gridViewColumnList).EndInit();
            xtraTabPgHlpr.ResumeLayout(false);
            xtraTabPgHlpr.PerformLayout();
            ((ISupportInitialize)dtValue2.Properties.VistaTimeProperties).EndInit();
            ((ISupportInitialize)dtValue2.Properties).EndInit();
            ((ISupportInitialize)dtValue1.Properties.VistaTimeProperties).EndInit();
            ((ISupportInitialize)dtValue1.Properties).EndInit();
            ((ISupportInitialize)btnReset.Properties).EndInit();
            ((ISupportInitialize)groupControl1).EndInit();
            ((ISupportInitialize)lueOperator.Properties).EndInit();
            ((ISupportInitialize)lueColumns.Properties).EndInit();
            ((ISupportInitialize)txtValue1.Properties).EndInit();
            ((ISupportInitialize)txtValue2.Properties).EndInit();
            pnlLastN.ResumeLayout(false);
            pnlLastN.PerformLayout();
            ((ISupportInitialize)lueDatePart.Properties).EndInit();
            ((ISupportInitialize)spLastNo.Properties).EndInit();
            ((ISupportInitialize)panelControl3).EndInit();
            panelControl3.ResumeLayout(false);
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            ((ISupportInitialize)txtCriteriaName.Properties).EndInit();
            panel5.ResumeLayout(false);
            panel5.PerformLayout();
            panel3.ResumeLayout(false);
            ((ISupportInitialize)xtraTabResult).EndInit();
            xtraTabResult.ResumeLayout(false);
            xtraTabPage1.ResumeLayout(false);
            ((ISupportInitialize)grdResults).EndInit();
            ((ISupportInitialize)gridViewResults).EndInit();
            xtraTabPage2.ResumeLayout(false);
            panel6.ResumeLayout(false);
            ((ISupportInitialize)txtCriteriaId.Properties).EndInit();
            ResumeLayout(false);
        }
    }
}
