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
    /// The view part of the task pad's and InvoicePresentation's remarks, written from its callers: they resolve it through Unity
    /// (the overrides reach its presentation model's constructor) and show it in a region; they
    /// call nothing else of it. Laid out plainly: the remarks, an Add button (its presentation's
    /// AddRemarks) and a Close button.
    /// </summary>
    public class RemarksUI : ViewPart
    {
        private RemarksPresentation _pmodel;
        private TextBox txtRemarks;
        private Button btnAdd;
        private Button btnClose;

        public RemarksUI(RemarksPresentation pmodel)
        {
            InitializeComponent();
            _pmodel = pmodel;
            Name = "RemarksUI";
            txtRemarks.DataBindings.Add("Text", _pmodel, "Remarks", false, DataSourceUpdateMode.OnPropertyChanged);
        }

        private void InitializeComponent()
        {
            txtRemarks = new TextBox();
            btnAdd = new Button();
            btnClose = new Button();
            SuspendLayout();

            txtRemarks.Name = "txtRemarks";
            txtRemarks.Dock = DockStyle.Fill;
            txtRemarks.Multiline = true;
            btnAdd.Name = "btnAdd";
            btnAdd.Dock = DockStyle.Bottom;
            btnAdd.Height = 30;
            btnAdd.Text = "Add";
            btnAdd.Click += new System.EventHandler(btnAdd_Click);
            btnClose.Name = "btnClose";
            btnClose.Dock = DockStyle.Bottom;
            btnClose.Height = 30;
            btnClose.Text = "Close";
            btnClose.Click += new System.EventHandler(btnClose_Click);

            Controls.AddRange(new Control[] { txtRemarks, btnAdd, btnClose });
            Size = new System.Drawing.Size(320, 200);
            ResumeLayout(false);
        }

        private void btnAdd_Click(object sender, System.EventArgs e)
        {
            _pmodel.Remarks = txtRemarks.Text;
            _pmodel.AddRemarks();
            HostRegion.RemoveView(RegisteredName, true);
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
