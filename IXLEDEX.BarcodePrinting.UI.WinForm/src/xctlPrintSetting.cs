/*
 * Builds a fixed 405×195 print-settings panel entirely in code. It has read-only printer and
 * control-file editors, a two-column radio group whose items carry values 1 and 0, two count
 * labels that start at "0", and Print and Cancel buttons. The control attaches no event handlers
 * itself, so other code reads and updates these public fields.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using VeldeBex.Windows.Forms.CompositeUI;

namespace IXLEDEX.BarcodePrinting.UI.WinForm.Presenter
{
    /// <summary>
    /// Print settings of BarcodePrintSettingPresenter: printer, barcode control file, whether
    /// labels go by item (1) or by row (0), and the counts of items and labels to print.
    /// </summary>
    public class xctlPrintSetting : XtraUserControlBase
    {
        public ButtonEdit txtSelectPrinter;
        public ButtonEdit txtControlFile;
        public RadioGroup radPrintPropertyInSearchByItem;
        public LabelControl lblItemsToPrint;
        public LabelControl lblBarcodestoprint;
        public SimpleButton btnPrint;
        public SimpleButton btnCancel;

        public xctlPrintSetting()
        {
            AddLabel("Printer", 10, 13);
            // ReadOnly blocks typing in the box, so the printer text is expected to be set by code
            // rather than entered by hand.
            txtSelectPrinter = new ButtonEdit { Location = new Point(130, 10), Width = 260, ReadOnly = true };
            AddLabel("Control File", 10, 43);
            txtControlFile = new ButtonEdit { Location = new Point(130, 40), Width = 260, ReadOnly = true };
            AddLabel("Print", 10, 75);
            radPrintPropertyInSearchByItem = new RadioGroup { Location = new Point(130, 70), Size = new Size(260, 28) };
            radPrintPropertyInSearchByItem.Properties.Columns = 2;
            radPrintPropertyInSearchByItem.Properties.Items.Add(new RadioGroupItem(1, "By Item"));
            radPrintPropertyInSearchByItem.Properties.Items.Add(new RadioGroupItem(0, "By Row"));
            // Index 0 is the "By Item" entry, so the group's initial value is 1.
            radPrintPropertyInSearchByItem.SelectedIndex = 0;
            AddLabel("Items to print", 10, 108);
            // The returned label is kept so its "0" can be replaced with a count; caption labels
            // are not stored.
            lblItemsToPrint = AddLabel("0", 130, 108);
            AddLabel("Labels to print", 10, 130);
            lblBarcodestoprint = AddLabel("0", 130, 130);
            btnPrint = new SimpleButton { Text = "&Print", Location = new Point(230, 160), Width = 75 };
            btnCancel = new SimpleButton { Text = "&Cancel", Location = new Point(315, 160), Width = 75 };
            // Labels were already added by AddLabel, so this call covers only the editors and
            // buttons; a control left out here is created but never shown.
            Controls.AddRange(new Control[] { txtSelectPrinter, txtControlFile, radPrintPropertyInSearchByItem, btnPrint, btnCancel });
            Name = "xctlPrintSetting";
            Size = new Size(405, 195);
        }

        /// <summary>
        /// Places an auto-sized label at the given point, adds it to Controls immediately, and
        /// returns it to the caller.
        /// </summary>
        private LabelControl AddLabel(string text, int x, int y)
        {
            LabelControl label = new LabelControl { Text = text, Location = new Point(x, y), AutoSize = true };
            Controls.Add(label);
            return label;
        }
    }
}
