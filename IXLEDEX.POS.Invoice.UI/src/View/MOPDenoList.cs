using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms.Controls;
using IXLEDEX.POS.Invoice.UI.Presentation;

namespace IXLEDEX.POS.Invoice.UI
{
    /// <summary>
    /// The view part of MOPPresentation's denomination list (its list in a grid, a Close button below, laid out plainly), written from its callers: they resolve it through Unity
    /// (the overrides reach its presentation model's constructor) and show it in a region; they
    /// call nothing else of it.
    /// </summary>
    public class MOPDenoList : ViewPart
    {
        private VeldeBexFlexGrid flexList;
        private Button btnClose;
        private MOPDenoListPresentation _pmodel;

        public MOPDenoList(MOPDenoListPresentation pmodel)
        {
            InitializeComponent();
            _pmodel = pmodel;
            Name = "MOPDenoList";
        }

        private void InitializeComponent()
        {
            flexList = new VeldeBexFlexGrid();
            btnClose = new Button();
            SuspendLayout();

            flexList.Name = "flexList";
            flexList.Dock = DockStyle.Fill;
            flexList.AllowEditing = false;
            btnClose.Name = "btnClose";
            btnClose.Dock = DockStyle.Bottom;
            btnClose.Height = 30;
            btnClose.Text = "Close";
            btnClose.Click += new System.EventHandler(btnClose_Click);

            Controls.AddRange(new Control[] { flexList, btnClose });
            Size = new System.Drawing.Size(420, 360);
            ResumeLayout(false);
        }

        protected override void ViewPart_Showing()
        {
            flexList.SetDataBinding(_pmodel.MOPDenoList, "");
        }

        private void btnClose_Click(object sender, System.EventArgs e)
        {
            HostRegion.RemoveView(RegisteredName, true);
        }

        protected override void ViewPart_Closing()
        {
            if (_pmodel == null)
                return;
            _pmodel.Dispose();
            _pmodel = null;
        }
    }
}
