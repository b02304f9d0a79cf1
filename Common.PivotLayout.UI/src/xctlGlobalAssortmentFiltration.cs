/*
 * Adds to the base filter dialog a choice between criteria type D (hierarchy and categories) and B
 * (barcodes), a read-only query box, a reset button and a Remove link column, hooking them into
 * the base's panel and barcode grid.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;

namespace Common.PivotLayout.UI
{
    /// <summary>
    /// Product filter dialog: the filter built from hierarchy and categories or from barcodes,
    /// with the criteria type selector, the readable query and a reset button.
    /// </summary>
    public class xctlGlobalAssortmentFiltration : xctlGlobalAssortmentFiltration_1
    {
        internal RadioGroup rdbCriteriaType;
        internal MemoEdit mtxtQuery;
        internal SimpleButton btnCriteriaReset;
        internal Panel pnlDSDAssortment;
        internal RepositoryItemHyperLinkEdit rehlBarcodeRemove;

        public xctlGlobalAssortmentFiltration()
        {
            rdbCriteriaType = new RadioGroup { Dock = DockStyle.Top, Height = 28 };
            rdbCriteriaType.Properties.Items.Add(new RadioGroupItem("D", "Hierarchy and categories"));
            rdbCriteriaType.Properties.Items.Add(new RadioGroupItem("B", "Barcodes"));
            mtxtQuery = new MemoEdit { Dock = DockStyle.Bottom, Height = 60, ReadOnly = true };
            btnCriteriaReset = new SimpleButton { Text = "&Reset" };
            pnlMainOperation.Controls.Add(btnCriteriaReset);
            pnlDSDAssortment = new Panel { Dock = DockStyle.Top, Height = 8 };
            rehlBarcodeRemove = new RepositoryItemHyperLinkEdit();
            // Registered with the grid before the new column uses it as its editor.
            xtraGridBarcode.RepositoryItems.Add(rehlBarcodeRemove);
            gvBarcode.Columns.Add(new GridColumn { Caption = "Remove", ColumnEdit = rehlBarcodeRemove, Visible = true });
            // Added after the base's fill-docked flow panel, so these docked controls take their
            // edges first and the flow panel fills what remains.
            Controls.Add(pnlDSDAssortment);
            Controls.Add(rdbCriteriaType);
            Controls.Add(mtxtQuery);
        }
    }
}
