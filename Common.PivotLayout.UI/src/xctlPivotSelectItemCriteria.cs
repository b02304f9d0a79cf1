/*
 * Builds a fixed editor for one item criteria set: name and description boxes above a grid of
 * criteria lines, with add, delete, mark and unmark buttons at the bottom left and OK and Cancel
 * at the bottom right. The grid reads its rows through a binding source. Its columns are added in
 * call order by AddColumn, which AddButtonColumn uses to attach a separate button editor to each
 * lookup column. The editors and buttons are internal fields, so other code in the assembly can
 * supply data and handle clicks.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace Common.PivotLayout.UI
{
    /// <summary>
    /// Item criteria editor: the criteria's name and description and its lines (hierarchy,
    /// categories, item), each picked through a lookup button.
    /// </summary>
    public class xctlPivotSelectItemCriteria : XtraUserControl
    {
        internal TextEdit txtCriteriaName;
        internal TextEdit txtDescription;
        /// <summary>
        /// Both binding sources start empty. Only the detail one feeds the grid, so a DataSource
        /// later assigned to it appears in the grid without rebinding the grid.
        /// </summary>
        internal BindingSource iItemCriteriaBindingSource;
        internal BindingSource pivotItemCriteriaDetailDataTableBindingSource;
        internal GridControl grdItemCriteriaDetail;
        internal GridView gvItemCriteriaDetail;
        internal GridColumn colSelected;
        internal RepositoryItemButtonEdit repositoryItembtnDivisionEdit;
        internal RepositoryItemButtonEdit repositoryItemBtnSectionName;
        internal RepositoryItemButtonEdit repositoryItemBtnDepartmentEdit;
        internal RepositoryItemButtonEdit repositoryItemBtnArticleEdit;
        internal RepositoryItemButtonEdit repositoryItemBtnCat1Edit;
        internal RepositoryItemButtonEdit repositoryItemBtnCat2Edit;
        internal RepositoryItemButtonEdit repositoryItemBtnCat3Edit;
        internal RepositoryItemButtonEdit repositoryItemBtnCat4Edit;
        internal RepositoryItemButtonEdit repositoryItemBtnCat5Edit;
        internal RepositoryItemButtonEdit repositoryItemBtnCat6;
        internal RepositoryItemButtonEdit repositoryItemBtnItemIdEdit;
        internal SimpleButton btnAddItemCritera;
        internal SimpleButton btnItemDeleteCriteria;
        internal SimpleButton btnMarkAll;
        internal SimpleButton btnUnMarkAll;
        internal SimpleButton btnOk;
        internal SimpleButton btnCancel;

        public xctlPivotSelectItemCriteria()
        {
            Size = new Size(760, 460);
            Controls.Add(new LabelControl { Text = "Criteria name:", Location = new Point(8, 11), AutoSize = true });
            txtCriteriaName = new TextEdit { Location = new Point(100, 8), Width = 250 };
            Controls.Add(new LabelControl { Text = "Description:", Location = new Point(8, 39), AutoSize = true });
            txtDescription = new TextEdit { Location = new Point(100, 36), Width = 500 };
            Controls.AddRange(new Control[] { txtCriteriaName, txtDescription });

            iItemCriteriaBindingSource = new BindingSource();
            pivotItemCriteriaDetailDataTableBindingSource = new BindingSource();
            grdItemCriteriaDetail = new GridControl { Location = new Point(8, 66), Size = new Size(744, 340) };
            // Anchored on all four sides, the grid keeps its margins and stretches with the
            // control. At the starting 760 by 460 size it is 744 by 340.
            grdItemCriteriaDetail.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            gvItemCriteriaDetail = new GridView();
            grdItemCriteriaDetail.MainView = gvItemCriteriaDetail;
            grdItemCriteriaDetail.DataSource = pivotItemCriteriaDetailDataTableBindingSource;

            // The Selected column gets no editor, so the grid uses its default editor for that
            // column's data type. Every other FieldName must match a column in the bound data for
            // its cells to show values.
            colSelected = AddColumn("Selected", "Select", null);
            repositoryItembtnDivisionEdit = AddButtonColumn("DivisionName", "Division");
            repositoryItemBtnSectionName = AddButtonColumn("SectionName", "Section");
            repositoryItemBtnDepartmentEdit = AddButtonColumn("DepartmentName", "Department");
            repositoryItemBtnArticleEdit = AddButtonColumn("ArticleName", "Article");
            repositoryItemBtnCat1Edit = AddButtonColumn("Cat1", "Category 1");
            repositoryItemBtnCat2Edit = AddButtonColumn("Cat2", "Category 2");
            repositoryItemBtnCat3Edit = AddButtonColumn("Cat3", "Category 3");
            repositoryItemBtnCat4Edit = AddButtonColumn("Cat4", "Category 4");
            repositoryItemBtnCat5Edit = AddButtonColumn("Cat5", "Category 5");
            repositoryItemBtnCat6 = AddButtonColumn("Cat6", "Category 6");
            repositoryItemBtnItemIdEdit = AddButtonColumn("Barcode", "Item");
            Controls.Add(grdItemCriteriaDetail);

            // The buttons are spaced 81 pixels apart. Being anchored bottom-left, OK and Cancel
            // stay at 596 and 677 rather than following the right edge when the control widens.
            btnAddItemCritera = AddButton("&Add", 8);
            btnItemDeleteCriteria = AddButton("&Delete", 89);
            btnMarkAll = AddButton("&Mark all", 170);
            btnUnMarkAll = AddButton("&Unmark all", 251);
            btnOk = AddButton("&OK", 596);
            btnCancel = AddButton("&Cancel", 677);
        }

        /// <summary>
        /// A non-null editor is added to the grid's RepositoryItems before it becomes the column's
        /// ColumnEdit. A null editor leaves the column on the default editor.
        /// </summary>
        private GridColumn AddColumn(string fieldName, string caption, RepositoryItem edit)
        {
            GridColumn column = new GridColumn { FieldName = fieldName, Caption = caption, Visible = true };
            if (edit != null)
            {
                grdItemCriteriaDetail.RepositoryItems.Add(edit);
                column.ColumnEdit = edit;
            }
            gvItemCriteriaDetail.Columns.Add(column);
            return column;
        }

        /// <summary>
        /// Returns the editor rather than the column, so callers can reach the editor's button
        /// events.
        /// </summary>
        private RepositoryItemButtonEdit AddButtonColumn(string fieldName, string caption)
        {
            RepositoryItemButtonEdit edit = new RepositoryItemButtonEdit();
            AddColumn(fieldName, caption, edit);
            return edit;
        }

        private SimpleButton AddButton(string text, int left)
        {
            // At y 420 there is a 40-pixel band below the grid's bottom edge at 406, and the
            // bottom anchor keeps the buttons there when the height changes.
            SimpleButton button = new SimpleButton { Text = text, Location = new Point(left, 420), Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
            Controls.Add(button);
            return button;
        }
    }
}
