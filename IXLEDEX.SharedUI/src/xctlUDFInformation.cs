/*
 * Lays out a dialog of four tab pages: ten text combo boxes, five whole-number calculators, five
 * decimal calculators and five date pickers. AddField places each field as a caption and editor
 * pair on its page. InitializeComponent then adds the pages to one tab control above OK and
 * Cancel. Every page starts hidden, and the public fields let outside code reach each control.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using VeldeBex.Windows.Forms.CompositeUI;

namespace IXLEDEX.SharedUI
{
    /// <summary>
    /// The extra fields (UDF) dialog driven by UDFInformationPresenter: ten text fields, five
    /// whole-number, five decimal and five date fields on four pages, each field with its
    /// caption; the presenter shows the configured ones.
    /// </summary>
    public class xctlUDFInformation : XtraUserControlBase
    {
        public BindingSource bsUDFPresenter;
        public ErrorProvider errorProvider1;
        public XtraTabControl xtraTabControl1;
        public XtraTabPage xtraTabPage1;
        public XtraTabPage xtraTabPage2;
        public XtraTabPage xtraTabPage3;
        public XtraTabPage xtraTabPage4;
        public SimpleButton btnOk;
        public SimpleButton btnCancel;

        /// <summary>
        /// These labels are not built directly; AddField creates them and returns them through its
        /// out parameter.
        /// </summary>
        public Label lblUDFString1, lblUDFString2, lblUDFString3, lblUDFString4, lblUDFString5,
            lblUDFString6, lblUDFString7, lblUDFString8, lblUDFString9, lblUDFString10;
        /// <summary>
        /// AddField names these controls txtUDFString1 to txtUDFString10, which differs from their
        /// field names.
        /// </summary>
        public ComboBoxEdit txtEditUDF1, txtEditUDF2, txtEditUDF3, txtEditUDF4, txtEditUDF5,
            txtEditUDF6, txtEditUDF7, txtEditUDF8, txtEditUDF9, txtEditUDF10;
        public Label lblUDFInt1, lblUDFInt2, lblUDFInt3, lblUDFInt4, lblUDFInt5;
        public CalcEdit txtUDFInt1, txtUDFInt2, txtUDFInt3, txtUDFInt4, txtUDFInt5;
        public Label lblUDFDecimal1, lblUDFDecimal2, lblUDFDecimal3, lblUDFDecimal4, lblUDFDecimal5;
        public CalcEdit txtUDFDecimal1, txtUDFDecimal2, txtUDFDecimal3, txtUDFDecimal4, txtUDFDecimal5;
        public Label lblUDFDate1, lblUDFDate2, lblUDFDate3, lblUDFDate4, lblUDFDate5;
        public DateEdit txtUDFDate1, txtUDFDate2, txtUDFDate3, txtUDFDate4, txtUDFDate5;

        public xctlUDFInformation()
        {
            InitializeComponent();
        }

        /// <summary>Puts a caption and its editor on the page at the row.</summary>
        private static T AddField<T>(XtraTabPage page, out Label label, T editor, string suffix, int row) where T : Control
        {
            label = new Label();
            label.AutoSize = true;
            // Rows are 28 pixels apart, and each label sits 3 pixels below its editor. For
            // example, row 9 puts the editor at y 264 and the label at y 267.
            label.Location = new Point(12, 15 + row * 28);
            label.Name = "lblUDF" + suffix;
            label.Text = suffix + ":";

            editor.Location = new Point(160, 12 + row * 28);
            editor.Name = "txtUDF" + suffix;
            editor.Size = new Size(220, 20);
            // TabIndex equals the row, so tab order on each page runs top to bottom.
            editor.TabIndex = row;

            page.Controls.Add(label);
            page.Controls.Add(editor);
            return editor;
        }

        private static XtraTabPage NewPage(string name, string text)
        {
            XtraTabPage page = new XtraTabPage();
            page.Name = name;
            page.Text = text;
            // AutoScroll lets a page scroll when its rows reach past the visible area.
            page.AutoScroll = true;
            return page;
        }

        /// <summary>
        /// Each field is built and placed by AddField before the pages join the tab control.
        /// errorProvider1 is tied to this control as its container.
        /// </summary>
        private void InitializeComponent()
        {
            bsUDFPresenter = new BindingSource();
            errorProvider1 = new ErrorProvider();
            xtraTabControl1 = new XtraTabControl();
            xtraTabPage1 = NewPage("xtraTabPage1", "Text");
            xtraTabPage2 = NewPage("xtraTabPage2", "Number");
            xtraTabPage3 = NewPage("xtraTabPage3", "Decimal");
            xtraTabPage4 = NewPage("xtraTabPage4", "Date");
            btnOk = new SimpleButton();
            btnCancel = new SimpleButton();
            SuspendLayout();

            errorProvider1.ContainerControl = this;

            txtEditUDF1 = AddField(xtraTabPage1, out lblUDFString1, new ComboBoxEdit(), "String1", 0);
            txtEditUDF2 = AddField(xtraTabPage1, out lblUDFString2, new ComboBoxEdit(), "String2", 1);
            txtEditUDF3 = AddField(xtraTabPage1, out lblUDFString3, new ComboBoxEdit(), "String3", 2);
            txtEditUDF4 = AddField(xtraTabPage1, out lblUDFString4, new ComboBoxEdit(), "String4", 3);
            txtEditUDF5 = AddField(xtraTabPage1, out lblUDFString5, new ComboBoxEdit(), "String5", 4);
            txtEditUDF6 = AddField(xtraTabPage1, out lblUDFString6, new ComboBoxEdit(), "String6", 5);
            txtEditUDF7 = AddField(xtraTabPage1, out lblUDFString7, new ComboBoxEdit(), "String7", 6);
            txtEditUDF8 = AddField(xtraTabPage1, out lblUDFString8, new ComboBoxEdit(), "String8", 7);
            txtEditUDF9 = AddField(xtraTabPage1, out lblUDFString9, new ComboBoxEdit(), "String9", 8);
            txtEditUDF10 = AddField(xtraTabPage1, out lblUDFString10, new ComboBoxEdit(), "String10", 9);

            txtUDFInt1 = AddField(xtraTabPage2, out lblUDFInt1, new CalcEdit(), "Int1", 0);
            txtUDFInt2 = AddField(xtraTabPage2, out lblUDFInt2, new CalcEdit(), "Int2", 1);
            txtUDFInt3 = AddField(xtraTabPage2, out lblUDFInt3, new CalcEdit(), "Int3", 2);
            txtUDFInt4 = AddField(xtraTabPage2, out lblUDFInt4, new CalcEdit(), "Int4", 3);
            txtUDFInt5 = AddField(xtraTabPage2, out lblUDFInt5, new CalcEdit(), "Int5", 4);

            txtUDFDecimal1 = AddField(xtraTabPage3, out lblUDFDecimal1, new CalcEdit(), "Decimal1", 0);
            txtUDFDecimal2 = AddField(xtraTabPage3, out lblUDFDecimal2, new CalcEdit(), "Decimal2", 1);
            txtUDFDecimal3 = AddField(xtraTabPage3, out lblUDFDecimal3, new CalcEdit(), "Decimal3", 2);
            txtUDFDecimal4 = AddField(xtraTabPage3, out lblUDFDecimal4, new CalcEdit(), "Decimal4", 3);
            txtUDFDecimal5 = AddField(xtraTabPage3, out lblUDFDecimal5, new CalcEdit(), "Decimal5", 4);

            txtUDFDate1 = AddField(xtraTabPage4, out lblUDFDate1, new DateEdit(), "Date1", 0);
            txtUDFDate2 = AddField(xtraTabPage4, out lblUDFDate2, new DateEdit(), "Date2", 1);
            txtUDFDate3 = AddField(xtraTabPage4, out lblUDFDate3, new DateEdit(), "Date3", 2);
            txtUDFDate4 = AddField(xtraTabPage4, out lblUDFDate4, new DateEdit(), "Date4", 3);
            txtUDFDate5 = AddField(xtraTabPage4, out lblUDFDate5, new DateEdit(), "Date5", 4);

            xtraTabControl1.Location = new Point(8, 8);
            xtraTabControl1.Name = "xtraTabControl1";
            xtraTabControl1.Size = new Size(420, 330);
            xtraTabControl1.TabPages.AddRange(new XtraTabPage[] { xtraTabPage1, xtraTabPage2, xtraTabPage3, xtraTabPage4 });
            // The presenter shows the pages that have configured fields.
            xtraTabPage1.PageVisible = false;
            xtraTabPage2.PageVisible = false;
            xtraTabPage3.PageVisible = false;
            xtraTabPage4.PageVisible = false;

            btnOk.Location = new Point(248, 346);
            btnOk.Name = "btnOk";
            btnOk.Size = new Size(85, 28);
            btnOk.TabIndex = 1;
            btnOk.Text = "&OK";

            btnCancel.Location = new Point(343, 346);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(85, 28);
            btnCancel.TabIndex = 2;
            btnCancel.Text = "&Cancel";

            Controls.Add(xtraTabControl1);
            Controls.Add(btnOk);
            Controls.Add(btnCancel);
            Name = "xctlUDFInformation";
            Size = new Size(436, 384);
            ResumeLayout(false);
        }
    }
}
