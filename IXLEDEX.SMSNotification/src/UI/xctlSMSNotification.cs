/*
 * Builds a fixed-size settings panel by stacking DevExpress editors from top to bottom. A running
 * vertical offset is passed by reference to AddText, which puts a caption at x 8 and an editor at
 * x 150, then moves the offset down 28 pixels. Gateway fields, a test message with its recipients
 * and a send button come first. Below them are a task grid, the task's read-only text and
 * recipients, and an Active box the user cannot toggle.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace IXLEDEX.SMSNotification.UI
{
    /// <summary>
    /// SMS settings screen: gateway settings, a test text with its recipients, and the SMS tasks
    /// with the selected task's text, recipients and state.
    /// </summary>
    public class xctlSMSNotification : XtraUserControl
    {
        internal TextEdit txtURL;
        internal TextEdit txtUserName;
        internal TextEdit txtPassword;
        internal TextEdit txtPort;
        internal TextEdit txtPrefix;
        internal TextEdit txtTimeout;
        internal CheckEdit chkIncludeISDCode;
        internal MemoEdit txtSMSText;
        internal TextEdit txtSMSMobNo;
        internal SimpleButton btnSendSMS;
        internal GridControl grdEvent;
        internal GridView gridViewEvent;
        internal MemoEdit txtEventSMSText;
        internal TextEdit txtEventMobNo;
        internal CheckEdit chkActive;
        internal SimpleButton btnCancel;

        public xctlSMSNotification()
        {
            Size = new Size(560, 570);
            // Vertical position of the next row; each placement reads it and then advances it, so
            // rows can be reordered by moving their lines.
            int top = 8;
            txtURL = AddText("HTTP URL:", ref top);
            txtUserName = AddText("User name:", ref top);
            txtPassword = AddText("Password:", ref top);
            txtPassword.UseSystemPasswordChar = true;
            txtPort = AddText("Port:", ref top);
            txtPrefix = AddText("Country prefix:", ref top);
            txtTimeout = AddText("HTTP request timeout:", ref top);
            chkIncludeISDCode = new CheckEdit { Text = "Include ISD code", Location = new Point(150, top), Width = 200 };
            Controls.Add(chkIncludeISDCode);
            // The check box is placed directly, not through AddText, so the offset is advanced
            // here by the same 28-pixel row height.
            top += 28;
            txtSMSText = new MemoEdit { Location = new Point(150, top), Size = new Size(390, 48) };
            Controls.Add(new LabelControl { Text = "SMS text:", Location = new Point(8, top) });
            Controls.Add(txtSMSText);
            // 56 is the memo height of 48 plus an 8-pixel gap.
            top += 56;
            txtSMSMobNo = AddText("Recipients mobile no:", ref top);
            btnSendSMS = new SimpleButton { Text = "&Send SMS", Location = new Point(150, top) };
            Controls.Add(btnSendSMS);
            top += 32;

            grdEvent = new GridControl { Location = new Point(8, top), Size = new Size(532, 120) };
            gridViewEvent = new GridView();
            grdEvent.MainView = gridViewEvent;
            Controls.Add(grdEvent);
            // 128 is the grid height of 120 plus the same 8-pixel gap.
            top += 128;
            txtEventSMSText = new MemoEdit { Location = new Point(150, top), Size = new Size(390, 48), ReadOnly = true };
            Controls.Add(new LabelControl { Text = "Task SMS text:", Location = new Point(8, top) });
            Controls.Add(txtEventSMSText);
            top += 56;
            txtEventMobNo = AddText("Task recipients:", ref top);
            // Task recipients are shown for the selected task only and cannot be typed into.
            txtEventMobNo.ReadOnly = true;
            chkActive = new CheckEdit { Text = "Active", Location = new Point(150, top), Enabled = false };
            Controls.Add(chkActive);
            // Close shares the last row with Active, so the offset is not advanced after it.
            btnCancel = new SimpleButton { Text = "&Close", Location = new Point(465, top) };
            Controls.Add(btnCancel);
        }

        private TextEdit AddText(string caption, ref int top)
        {
            // The caption starts 3 pixels below the editor's top edge.
            Controls.Add(new LabelControl { Text = caption, Location = new Point(8, top + 3), AutoSize = true });
            TextEdit edit = new TextEdit { Location = new Point(150, top), Width = 390 };
            Controls.Add(edit);
            // For example, the first call gets top 8, places the URL row there and leaves top at
            // 36 for the user name row.
            top += 28;
            return edit;
        }
    }
}
