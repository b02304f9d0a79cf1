/*
 * Builds a fixed layout in code: a top strip with the session id, a bottom strip with three
 * buttons, and the grid filling the space between them.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using VeldeBex.Windows.Forms.CompositeUI;

namespace IXLEDEX.POSSessionManager.UI
{
    /// <summary>
    /// The session closing screen driven by CloseSessionPresenter: the session id, the amounts
    /// counted per mode of payment (gridMOP), the count details, OK and Cancel.
    /// </summary>
    public class xctlCloseSession : XtraUserControlBase
    {
        public LabelControl lblSessionID;
        public GridControl gridMOP;
        public GridView gridViewMOP;
        public SimpleButton btnMOPCountDetails;
        public SimpleButton btnOK;
        public SimpleButton btnCancel;
        private LabelControl lblSession;
        private Panel panelTop;
        private Panel panelBottom;

        public xctlCloseSession()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The grid is added to Controls before the panels, and WinForms docks in reverse order, so
        /// Fill gets only the space the panels leave.
        /// </summary>
        private void InitializeComponent()
        {
            lblSession = new LabelControl();
            lblSessionID = new LabelControl();
            gridMOP = new GridControl();
            gridViewMOP = new GridView();
            btnMOPCountDetails = new SimpleButton();
            btnOK = new SimpleButton();
            btnCancel = new SimpleButton();
            panelTop = new Panel();
            panelBottom = new Panel();
            SuspendLayout();

            lblSession.AutoSize = true;
            lblSession.Location = new Point(8, 10);
            lblSession.Text = "Session ID:";
            lblSessionID.AutoSize = true;
            lblSessionID.Location = new Point(90, 10);
            lblSessionID.Name = "lblSessionID";
            panelTop.Controls.Add(lblSession);
            panelTop.Controls.Add(lblSessionID);
            panelTop.Dock = DockStyle.Top;
            panelTop.Height = 32;

            gridMOP.Dock = DockStyle.Fill;
            gridMOP.MainView = gridViewMOP;
            gridMOP.Name = "gridMOP";
            gridMOP.TabIndex = 0;
            gridViewMOP.GridControl = gridMOP;

            btnMOPCountDetails.Location = new Point(8, 8);
            btnMOPCountDetails.Name = "btnMOPCountDetails";
            btnMOPCountDetails.Size = new Size(120, 28);
            btnMOPCountDetails.TabIndex = 1;
            btnMOPCountDetails.Text = "Count &Details";

            btnOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnOK.Location = new Point(322, 8);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(85, 28);
            btnOK.TabIndex = 2;
            btnOK.Text = "&OK";

            btnCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnCancel.Location = new Point(417, 8);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(85, 28);
            btnCancel.TabIndex = 3;
            btnCancel.Text = "&Cancel";

            // Sized before its buttons are added: OK and Cancel keep their place from the right.
            panelBottom.Size = new Size(510, 44);
            panelBottom.Controls.AddRange(new Control[] { btnMOPCountDetails, btnOK, btnCancel });
            panelBottom.Dock = DockStyle.Bottom;
            panelBottom.Height = 44;

            Controls.Add(gridMOP);
            Controls.Add(panelTop);
            Controls.Add(panelBottom);
            Name = "xctlCloseSession";
            Size = new Size(510, 360);
            ResumeLayout(false);
        }
    }
}
