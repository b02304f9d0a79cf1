/*
 * Lays out a denomination-count screen: a grid filling the control, above a 44-pixel bottom panel
 * with the total label and OK and Cancel. The grid gets no data source and its view stays
 * editable, and lblTotal has no text, so both are left for other code to fill.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using VeldeBex.Windows.Forms.CompositeUI;

namespace IXLEDEX.SharedUI
{
    /// <summary>
    /// The denomination count of one mode of payment, driven by MOPDenominationCountPresenter:
    /// a grid of denominations and quantities with their amounts, the total, OK and Cancel.
    /// </summary>
    public class xctlMOPDenominationCount : XtraUserControlBase
    {
        public GridControl gridDenomination;
        public GridView gridViewDenomination;
        public LabelControl lblTotal;
        public SimpleButton btnOK;
        public SimpleButton btnCancel;
        private Panel panelBottom;

        public xctlMOPDenominationCount()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            gridDenomination = new GridControl();
            gridViewDenomination = new GridView();
            lblTotal = new LabelControl();
            btnOK = new SimpleButton();
            btnCancel = new SimpleButton();
            panelBottom = new Panel();
            SuspendLayout();

            gridDenomination.Dock = DockStyle.Fill;
            gridDenomination.MainView = gridViewDenomination;
            gridDenomination.Name = "gridDenomination";
            gridDenomination.TabIndex = 0;
            gridViewDenomination.GridControl = gridDenomination;

            lblTotal.AutoSize = true;
            lblTotal.Location = new Point(8, 14);
            lblTotal.Name = "lblTotal";

            btnOK.Location = new Point(190, 8);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(85, 28);
            btnOK.TabIndex = 1;
            btnOK.Text = "&OK";

            btnCancel.Location = new Point(285, 8);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(85, 28);
            btnCancel.TabIndex = 2;
            btnCancel.Text = "&Cancel";

            panelBottom.Controls.AddRange(new Control[] { lblTotal, btnOK, btnCancel });
            panelBottom.Dock = DockStyle.Bottom;
            panelBottom.Height = 44;

            Controls.Add(gridDenomination);
            Controls.Add(panelBottom);
            Name = "xctlMOPDenominationCount";
            Size = new Size(380, 300);
            ResumeLayout(false);
        }
    }
}
