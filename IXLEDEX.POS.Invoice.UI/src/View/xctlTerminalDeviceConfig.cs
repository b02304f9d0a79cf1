/*
 * Builds the terminal device port settings screen. Three labelled port editors flow across a top
 * panel, with OK and Cancel buttons at the bottom. All are exposed as public fields, with a
 * binding source, for outside code to fill and wire up.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using VeldeBex.Windows.Forms.CompositeUI;

namespace IXLEDEX.POS.Invoice.UI
{
    /// <summary>
    /// The view that TerminalDeviceConfigPresenter drives, written from what it reads and handles: its
    /// controls laid out plainly (fields at the top, lists filling the middle, buttons at the bottom).
    /// </summary>
    public class xctlTerminalDeviceConfig : XtraUserControlBase
    {
        public SimpleButton btnCancel;
        public SimpleButton btnOK;
        public ButtonEdit btnEditRFIDPort;
        public ButtonEdit btnEditVFDPort;
        public ButtonEdit btnEditWeighingScalePort;
        public BindingSource bsTerminalPort;
        private Label lblCaptionBtnEditRFIDPort;
        private Label lblCaptionBtnEditVFDPort;
        private Label lblCaptionBtnEditWeighingScalePort;
        private FlowLayoutPanel pnlTop;
        /// <summary>
        /// This panel flows right to left, so btnOK, added first, sits at the far right with
        /// btnCancel to its left.
        /// </summary>
        private FlowLayoutPanel pnlButtons;

        public xctlTerminalDeviceConfig()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            btnCancel = new SimpleButton();
            btnOK = new SimpleButton();
            btnEditRFIDPort = new ButtonEdit();
            btnEditVFDPort = new ButtonEdit();
            btnEditWeighingScalePort = new ButtonEdit();
            bsTerminalPort = new BindingSource();
            lblCaptionBtnEditRFIDPort = new Label();
            lblCaptionBtnEditVFDPort = new Label();
            lblCaptionBtnEditWeighingScalePort = new Label();
            pnlTop = new FlowLayoutPanel();
            pnlButtons = new FlowLayoutPanel();
            SuspendLayout();

            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(110, 30);
            btnCancel.Text = "Cancel";
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(110, 30);
            btnOK.Text = "OK";
            btnEditRFIDPort.Name = "btnEditRFIDPort";
            lblCaptionBtnEditRFIDPort.AutoSize = true;
            lblCaptionBtnEditRFIDPort.Margin = new Padding(3, 6, 0, 0);
            lblCaptionBtnEditRFIDPort.Text = "RFIDPort:";
            btnEditRFIDPort.Size = new Size(110, 20);
            btnEditVFDPort.Name = "btnEditVFDPort";
            lblCaptionBtnEditVFDPort.AutoSize = true;
            lblCaptionBtnEditVFDPort.Margin = new Padding(3, 6, 0, 0);
            lblCaptionBtnEditVFDPort.Text = "VFDPort:";
            btnEditVFDPort.Size = new Size(110, 20);
            btnEditWeighingScalePort.Name = "btnEditWeighingScalePort";
            lblCaptionBtnEditWeighingScalePort.AutoSize = true;
            lblCaptionBtnEditWeighingScalePort.Margin = new Padding(3, 6, 0, 0);
            lblCaptionBtnEditWeighingScalePort.Text = "Weighing Scale Port:";
            btnEditWeighingScalePort.Size = new Size(110, 20);
            pnlTop.AutoSize = true;
            pnlTop.Dock = DockStyle.Top;
            pnlTop.Controls.AddRange(new Control[] { lblCaptionBtnEditRFIDPort, btnEditRFIDPort, lblCaptionBtnEditVFDPort, btnEditVFDPort, lblCaptionBtnEditWeighingScalePort, btnEditWeighingScalePort });
            pnlButtons.AutoSize = true;
            pnlButtons.Dock = DockStyle.Bottom;
            pnlButtons.FlowDirection = FlowDirection.RightToLeft;
            pnlButtons.Controls.AddRange(new Control[] { btnOK, btnCancel });

            Controls.AddRange(new Control[] { pnlTop, pnlButtons });
            Name = "xctlTerminalDeviceConfig";
            Size = new Size(640, 420);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
