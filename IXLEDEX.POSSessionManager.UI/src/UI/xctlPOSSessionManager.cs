/*
 * Lays out the session screen in code: a bold terminal line, rows of caption and value labels, and
 * a grid of action buttons, placed by two helpers that add each control directly.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using VeldeBex.Windows.Forms.CompositeUI;

namespace IXLEDEX.POSSessionManager.UI
{
    /// <summary>
    /// The cash-drawer session screen driven by POSSessionManagerPresenter: the terminal, the
    /// active session (id, opened on and by, opening and closing amounts) and the session actions.
    /// </summary>
    public class xctlPOSSessionManager : XtraUserControlBase
    {
        public LabelControl lblTerminal;
        public LabelControl lblPrompt;
        public LabelControl lblSessionID;
        public LabelControl lblOpenedOn;
        public LabelControl lblOpenedBy;
        public LabelControl lblOpeningAmt;
        public LabelControl lblClosingAmt;
        public SimpleButton btnCreateSession;
        public SimpleButton btnOpeningAmt;
        public SimpleButton btnClosingAmt;
        public SimpleButton btnCloseSession;
        public SimpleButton btnBlindCloseSession;
        public SimpleButton btnDrawerSummaryRpt;
        public SimpleButton btnClose;

        public xctlPOSSessionManager()
        {
            InitializeComponent();
        }

        /// <summary>A caption at the left and the value label beside it, at the row.</summary>
        private LabelControl AddValue(string name, string caption, int row)
        {
            LabelControl label = new LabelControl();
            label.AutoSize = true;
            // Rows start at y 44 and are 24 pixels apart; row 3 puts the value at (150, 116).
            label.Location = new Point(12, 44 + row * 24);
            label.Text = caption;

            LabelControl value = new LabelControl();
            value.AutoSize = true;
            value.Location = new Point(150, 44 + row * 24);
            value.Name = name;

            Controls.Add(label);
            Controls.Add(value);
            return value;
        }

        private SimpleButton AddButton(string name, string text, int index)
        {
            SimpleButton button = new SimpleButton();
            // Four buttons a row, 122 pixels apart, with rows 36 apart; index 5 gives (134, 226)
            // and index 7 puts Close at (378, 226).
            button.Location = new Point(12 + (index % 4) * 122, 190 + (index / 4) * 36);
            button.Name = name;
            button.Size = new Size(116, 30);
            button.TabIndex = index;
            button.Text = text;
            Controls.Add(button);
            return button;
        }

        /// <summary>
        /// Row 0 holds the prompt and the session id: AddValue adds an empty caption for each, and
        /// the prompt is then set at x 12, over its caption.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();

            lblTerminal = new LabelControl();
            lblTerminal.AutoSize = true;
            lblTerminal.Font = new Font(Font.FontFamily, 9F, FontStyle.Bold);
            lblTerminal.Location = new Point(12, 12);
            lblTerminal.Name = "lblTerminal";
            Controls.Add(lblTerminal);

            lblPrompt = AddValue("lblPrompt", "", 0);
            lblPrompt.Location = new Point(12, 44);
            lblSessionID = AddValue("lblSessionID", "", 0);
            lblSessionID.Location = new Point(150, 44);
            lblOpenedOn = AddValue("lblOpenedOn", "Opened on:", 1);
            lblOpenedBy = AddValue("lblOpenedBy", "Opened by:", 2);
            lblOpeningAmt = AddValue("lblOpeningAmt", "Opening amount:", 3);
            lblClosingAmt = AddValue("lblClosingAmt", "Closing amount:", 4);

            btnCreateSession = AddButton("btnCreateSession", "Create &Session", 0);
            btnOpeningAmt = AddButton("btnOpeningAmt", "&Opening Amount", 1);
            btnClosingAmt = AddButton("btnClosingAmt", "C&losing Amount", 2);
            btnDrawerSummaryRpt = AddButton("btnDrawerSummaryRpt", "&Drawer Summary", 3);
            btnCloseSession = AddButton("btnCloseSession", "Close Sess&ion", 4);
            btnBlindCloseSession = AddButton("btnBlindCloseSession", "&Blind Close", 5);
            btnClose = AddButton("btnClose", "&Close", 7);

            Name = "xctlPOSSessionManager";
            Size = new Size(502, 268);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
