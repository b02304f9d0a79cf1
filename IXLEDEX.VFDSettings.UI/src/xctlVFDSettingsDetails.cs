/*
 * Builds the form for one display setup in code. It has a name box, a port editor with a delete
 * button, Open, Close and Edit buttons, five event sections and OK/Cancel. Every text box is bound
 * through bsVFDMaster to the member its section names, so the object placed in that binding source
 * supplies the text and receives edits. Both binding sources are created in the components
 * container, which Dispose releases along with the control.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using VeldeBex.Windows.Forms.CompositeUI;

namespace IXLEDEX.VFDSettings.UI
{
    /// <summary>
    /// Details of one display setup: its name, the port, the two lines shown on each event (each with a tag
    /// lookup button and a test button) and OK/Cancel. VFDSettingsPresenter drives it.
    /// </summary>
    public class xctlVFDSettingsDetails : XtraUserControlBase
    {
        internal BindingSource bsVFDMaster;
        internal BindingSource bsVFDDetails;
        internal TextEdit txtVFDName;
        internal ButtonEdit btnEditVFDPort;
        internal SimpleButton btnOpen;
        internal SimpleButton btnClose;
        internal SimpleButton btnEdit;
        internal TextEdit txtOnIdleLine1;
        internal TextEdit txtOnIdleLine2;
        internal TextEdit txtOnItemEntryLine1;
        internal TextEdit txtOnItemEntryLine2;
        internal TextEdit txtOnPaymentLine1;
        internal TextEdit txtOnPaymentLine2;
        internal TextEdit txtOnCustomerTagLine1;
        internal TextEdit txtOnCustomerTagLine2;
        internal TextEdit txtOnBillSaveLine1;
        internal TextEdit txtOnBillSaveLine2;
        internal SimpleButton btnLookup1;
        internal SimpleButton btnLookup2;
        internal SimpleButton btnLookup3;
        internal SimpleButton btnLookup4;
        internal SimpleButton btnLookup5;
        internal SimpleButton btnLookup6;
        internal SimpleButton btnLookup7;
        internal SimpleButton btnLookup8;
        internal SimpleButton btnLookup9;
        internal SimpleButton btnLookup10;
        internal SimpleButton btnIdleTest;
        internal SimpleButton btnItemTest;
        internal SimpleButton btnPaymentTest;
        internal SimpleButton btnCustometTest;
        internal SimpleButton btnBillTest;
        internal SimpleButton btnOk;
        internal SimpleButton btnCancel;

        private System.ComponentModel.IContainer components = null;

        public xctlVFDSettingsDetails()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            bsVFDMaster = new BindingSource(components);
            bsVFDDetails = new BindingSource(components);
            SuspendLayout();

            Label lblName = NewLabel("Name", 12, 15);
            txtVFDName = NewLine("txtVFDName", "VFDMasterName", 12);
            Label lblPort = NewLabel("VFD Port", 12, 45);
            btnEditVFDPort = new ButtonEdit();
            btnEditVFDPort.Name = "btnEditVFDPort";
            btnEditVFDPort.Location = new Point(110, 42);
            btnEditVFDPort.Size = new Size(180, 20);
            btnEditVFDPort.Properties.Buttons.Add(new EditorButton(ButtonPredefines.Delete));
            btnOpen = NewButton("btnOpen", "&Open", 300, 40);
            btnClose = NewButton("btnClose", "C&lose", 385, 40);
            btnEdit = NewButton("btnEdit", "&Edit", 470, 40);
            Controls.AddRange(new Control[] { lblName, txtVFDName, lblPort, btnEditVFDPort, btnOpen, btnClose, btnEdit });

            int y = 80;
            AddEvent("On Idle", "OnIdleLine1", "OnIdleLine2", y, out txtOnIdleLine1, out txtOnIdleLine2, out btnLookup1, out btnLookup2, out btnIdleTest, "btnIdleTest");
            y += 60;
            AddEvent("On Item Entry", "OnItemEntryLine1", "OnItemEntryLine2", y, out txtOnItemEntryLine1, out txtOnItemEntryLine2, out btnLookup3, out btnLookup4, out btnItemTest, "btnItemTest");
            y += 60;
            AddEvent("On Payment", "OnPaymentLine1", "OnPaymentLine2", y, out txtOnPaymentLine1, out txtOnPaymentLine2, out btnLookup5, out btnLookup6, out btnPaymentTest, "btnPaymentTest");
            y += 60;
            AddEvent("On Customer Tag", "OnCustomerTagLine1", "OnCustomerTagLine2", y, out txtOnCustomerTagLine1, out txtOnCustomerTagLine2, out btnLookup7, out btnLookup8, out btnCustometTest, "btnCustometTest");
            y += 60;
            AddEvent("On Bill Save", "OnBillSaveLine1", "OnBillSaveLine2", y, out txtOnBillSaveLine1, out txtOnBillSaveLine2, out btnLookup9, out btnLookup10, out btnBillTest, "btnBillTest");
            y += 70;

            btnOk = NewButton("btnOk", "&OK", 385, y);
            btnCancel = NewButton("btnCancel", "&Cancel", 470, y);
            Controls.AddRange(new Control[] { btnOk, btnCancel });

            Name = "xctlVFDSettingsDetails";
            Size = new Size(560, y + 45);
            ResumeLayout(false);
        }

        /// <summary>
        /// Adds one event's two lines, bound to the model's properties through bsVFDMaster, with a
        /// tag lookup button after each line and a test button.
        /// </summary>
        private void AddEvent(string caption, string line1Member, string line2Member, int y,
            out TextEdit line1, out TextEdit line2, out SimpleButton lookup1, out SimpleButton lookup2,
            out SimpleButton test, string testName)
        {
            Label lbl = NewLabel(caption, 12, y + 3);
            // Controls are named from their member, e.g. txtOnIdleLine1 and btnLookupOnIdleLine1,
            // so the lookup buttons' Name values differ from the btnLookup1 to btnLookup10 field
            // names.
            line1 = NewLine("txt" + line1Member, line1Member, y);
            // Lookup buttons at x 400 sit just right of the line boxes, which run from 110 to 390.
            // They are narrowed to 30 and raised 2 pixels so the 23-high button straddles the
            // 20-high box.
            lookup1 = NewButton("btnLookup" + line1Member, "...", 400, y - 2);
            lookup1.Size = new Size(30, 23);
            line2 = NewLine("txt" + line2Member, line2Member, y + 26);
            lookup2 = NewButton("btnLookup" + line2Member, "...", 400, y + 24);
            lookup2.Size = new Size(30, 23);
            // The test button sits at y + 10, between the two lines of its section.
            test = NewButton(testName, "&Test", 470, y + 10);
            Controls.AddRange(new Control[] { lbl, line1, lookup1, line2, lookup2, test });
        }

        private TextEdit NewLine(string name, string member, int y)
        {
            // Every line box shares x 110 and the size 280 by 20; only its y differs.
            TextEdit t = new TextEdit();
            t.Name = name;
            t.Location = new Point(110, y);
            t.Size = new Size(280, 20);
            // Formatting is enabled, and OnPropertyChanged writes each change to the bound member
            // as it is typed rather than when the box loses focus.
            t.DataBindings.Add("Text", bsVFDMaster, member, true, DataSourceUpdateMode.OnPropertyChanged);
            return t;
        }

        private static Label NewLabel(string text, int x, int y)
        {
            Label l = new Label();
            l.Text = text;
            l.AutoSize = true;
            l.Location = new Point(x, y);
            return l;
        }

        private static SimpleButton NewButton(string name, string text, int x, int y)
        {
            SimpleButton b = new SimpleButton();
            b.Name = name;
            b.Text = text;
            b.Location = new Point(x, y);
            // Every button starts at 80 by 25, and AddEvent shrinks the lookup buttons afterwards.
            b.Size = new Size(80, 25);
            return b;
        }
    }
}
