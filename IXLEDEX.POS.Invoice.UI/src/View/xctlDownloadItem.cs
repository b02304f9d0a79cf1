/*
 * Builds an item entry form of fourteen captioned text boxes, from barcode through six category
 * fields to MRP and RSP, above Download, Save and Cancel buttons. The text boxes and buttons are
 * public, so outside code can fill, read and react to them.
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
    /// The view that ItemDownloadPresenter drives, written from what it reads and handles: its
    /// controls laid out plainly (fields at the top, lists filling the middle, buttons at the bottom).
    /// </summary>
    public class xctlDownloadItem : XtraUserControlBase
    {
        public SimpleButton btnDownload;
        public SimpleButton btnSave;
        public SimpleButton btnCancel;
        public TextEdit txtBarcode;
        public TextEdit txtDivision;
        public TextEdit txtSection;
        public TextEdit txtDepartment;
        public TextEdit txtArticle;
        public TextEdit txtName;
        public TextEdit txtCat1;
        public TextEdit txtCat2;
        public TextEdit txtCat3;
        public TextEdit txtCat4;
        public TextEdit txtCat5;
        public TextEdit txtCat6;
        public TextEdit txtMRP;
        public TextEdit txtRSP;
        private Label lblCaptionTxtBarcode;
        private Label lblCaptionTxtDivision;
        private Label lblCaptionTxtSection;
        private Label lblCaptionTxtDepartment;
        private Label lblCaptionTxtArticle;
        private Label lblCaptionTxtName;
        private Label lblCaptionTxtCat1;
        private Label lblCaptionTxtCat2;
        private Label lblCaptionTxtCat3;
        private Label lblCaptionTxtCat4;
        private Label lblCaptionTxtCat5;
        private Label lblCaptionTxtCat6;
        private Label lblCaptionTxtMRP;
        private Label lblCaptionTxtRSP;
        private FlowLayoutPanel pnlTop;
        private FlowLayoutPanel pnlButtons;

        public xctlDownloadItem()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each caption label gets a 6-pixel top margin so it sits lower beside its 20-pixel-high
        /// editor. The fourteen editors are 110 pixels each, which makes 1540 pixels before any
        /// captions. The auto-sized top panel therefore wraps onto at least three rows of the
        /// 640-pixel control and grows to fit them.
        /// </summary>
        private void InitializeComponent()
        {
            btnDownload = new SimpleButton();
            btnSave = new SimpleButton();
            btnCancel = new SimpleButton();
            txtBarcode = new TextEdit();
            txtDivision = new TextEdit();
            txtSection = new TextEdit();
            txtDepartment = new TextEdit();
            txtArticle = new TextEdit();
            txtName = new TextEdit();
            txtCat1 = new TextEdit();
            txtCat2 = new TextEdit();
            txtCat3 = new TextEdit();
            txtCat4 = new TextEdit();
            txtCat5 = new TextEdit();
            txtCat6 = new TextEdit();
            txtMRP = new TextEdit();
            txtRSP = new TextEdit();
            lblCaptionTxtBarcode = new Label();
            lblCaptionTxtDivision = new Label();
            lblCaptionTxtSection = new Label();
            lblCaptionTxtDepartment = new Label();
            lblCaptionTxtArticle = new Label();
            lblCaptionTxtName = new Label();
            lblCaptionTxtCat1 = new Label();
            lblCaptionTxtCat2 = new Label();
            lblCaptionTxtCat3 = new Label();
            lblCaptionTxtCat4 = new Label();
            lblCaptionTxtCat5 = new Label();
            lblCaptionTxtCat6 = new Label();
            lblCaptionTxtMRP = new Label();
            lblCaptionTxtRSP = new Label();
            pnlTop = new FlowLayoutPanel();
            pnlButtons = new FlowLayoutPanel();
            SuspendLayout();

            btnDownload.Name = "btnDownload";
            btnDownload.Size = new Size(110, 30);
            btnDownload.Text = "Download";
            btnSave.Name = "btnSave";
            btnSave.Size = new Size(110, 30);
            btnSave.Text = "Save";
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(110, 30);
            btnCancel.Text = "Cancel";
            txtBarcode.Name = "txtBarcode";
            lblCaptionTxtBarcode.AutoSize = true;
            lblCaptionTxtBarcode.Margin = new Padding(3, 6, 0, 0);
            lblCaptionTxtBarcode.Text = "Barcode:";
            txtBarcode.Size = new Size(110, 20);
            txtDivision.Name = "txtDivision";
            lblCaptionTxtDivision.AutoSize = true;
            lblCaptionTxtDivision.Margin = new Padding(3, 6, 0, 0);
            lblCaptionTxtDivision.Text = "Division:";
            txtDivision.Size = new Size(110, 20);
            txtSection.Name = "txtSection";
            lblCaptionTxtSection.AutoSize = true;
            lblCaptionTxtSection.Margin = new Padding(3, 6, 0, 0);
            lblCaptionTxtSection.Text = "Section:";
            txtSection.Size = new Size(110, 20);
            txtDepartment.Name = "txtDepartment";
            lblCaptionTxtDepartment.AutoSize = true;
            lblCaptionTxtDepartment.Margin = new Padding(3, 6, 0, 0);
            lblCaptionTxtDepartment.Text = "Department:";
            txtDepartment.Size = new Size(110, 20);
            txtArticle.Name = "txtArticle";
            lblCaptionTxtArticle.AutoSize = true;
            lblCaptionTxtArticle.Margin = new Padding(3, 6, 0, 0);
            lblCaptionTxtArticle.Text = "Article:";
            txtArticle.Size = new Size(110, 20);
            txtName.Name = "txtName";
            lblCaptionTxtName.AutoSize = true;
            lblCaptionTxtName.Margin = new Padding(3, 6, 0, 0);
            lblCaptionTxtName.Text = "Name:";
            txtName.Size = new Size(110, 20);
            txtCat1.Name = "txtCat1";
            lblCaptionTxtCat1.AutoSize = true;
            lblCaptionTxtCat1.Margin = new Padding(3, 6, 0, 0);
            lblCaptionTxtCat1.Text = "Cat1:";
            txtCat1.Size = new Size(110, 20);
            txtCat2.Name = "txtCat2";
            lblCaptionTxtCat2.AutoSize = true;
            lblCaptionTxtCat2.Margin = new Padding(3, 6, 0, 0);
            lblCaptionTxtCat2.Text = "Cat2:";
            txtCat2.Size = new Size(110, 20);
            txtCat3.Name = "txtCat3";
            lblCaptionTxtCat3.AutoSize = true;
            lblCaptionTxtCat3.Margin = new Padding(3, 6, 0, 0);
            lblCaptionTxtCat3.Text = "Cat3:";
            txtCat3.Size = new Size(110, 20);
            txtCat4.Name = "txtCat4";
            lblCaptionTxtCat4.AutoSize = true;
            lblCaptionTxtCat4.Margin = new Padding(3, 6, 0, 0);
            lblCaptionTxtCat4.Text = "Cat4:";
            txtCat4.Size = new Size(110, 20);
            txtCat5.Name = "txtCat5";
            lblCaptionTxtCat5.AutoSize = true;
            lblCaptionTxtCat5.Margin = new Padding(3, 6, 0, 0);
            lblCaptionTxtCat5.Text = "Cat5:";
            txtCat5.Size = new Size(110, 20);
            txtCat6.Name = "txtCat6";
            lblCaptionTxtCat6.AutoSize = true;
            lblCaptionTxtCat6.Margin = new Padding(3, 6, 0, 0);
            lblCaptionTxtCat6.Text = "Cat6:";
            txtCat6.Size = new Size(110, 20);
            txtMRP.Name = "txtMRP";
            lblCaptionTxtMRP.AutoSize = true;
            lblCaptionTxtMRP.Margin = new Padding(3, 6, 0, 0);
            lblCaptionTxtMRP.Text = "MRP:";
            txtMRP.Size = new Size(110, 20);
            txtRSP.Name = "txtRSP";
            lblCaptionTxtRSP.AutoSize = true;
            lblCaptionTxtRSP.Margin = new Padding(3, 6, 0, 0);
            lblCaptionTxtRSP.Text = "RSP:";
            txtRSP.Size = new Size(110, 20);
            pnlTop.AutoSize = true;
            pnlTop.Dock = DockStyle.Top;
            pnlTop.Controls.AddRange(new Control[] { lblCaptionTxtBarcode, txtBarcode, lblCaptionTxtDivision, txtDivision, lblCaptionTxtSection, txtSection, lblCaptionTxtDepartment, txtDepartment, lblCaptionTxtArticle, txtArticle, lblCaptionTxtName, txtName, lblCaptionTxtCat1, txtCat1, lblCaptionTxtCat2, txtCat2, lblCaptionTxtCat3, txtCat3, lblCaptionTxtCat4, txtCat4, lblCaptionTxtCat5, txtCat5, lblCaptionTxtCat6, txtCat6, lblCaptionTxtMRP, txtMRP, lblCaptionTxtRSP, txtRSP });
            pnlButtons.AutoSize = true;
            pnlButtons.Dock = DockStyle.Bottom;
            pnlButtons.FlowDirection = FlowDirection.RightToLeft;
            pnlButtons.Controls.AddRange(new Control[] { btnCancel, btnSave, btnDownload });

            Controls.AddRange(new Control[] { pnlTop, pnlButtons });
            Name = "xctlDownloadItem";
            Size = new Size(640, 420);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
