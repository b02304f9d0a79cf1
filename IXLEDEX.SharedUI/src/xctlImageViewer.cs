/*
 * Shows an item's picture in a 480×480 form. The image fills the space above a details label and a
 * Close button. The label text is built once from the constructor's arguments, and nothing updates
 * it afterwards.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace IXLEDEX.SharedUI
{
    /// <summary>
    /// The item's picture as the invoice screen's item lists show it (View Image): the image with
    /// the item's barcode, id, prices and hierarchy below it; closed by Close or Escape.
    /// </summary>
    public class xctlImageViewer : XtraForm
    {
        private PictureBox picItemImage;
        private Label lblItemDetails;
        private Button btnClose;

        public xctlImageViewer(Image image, string barcode, decimal rsp, decimal mrp, string itemId,
            string division, string section, string department, string article)
        {
            picItemImage = new PictureBox();
            lblItemDetails = new Label();
            btnClose = new Button();
            SuspendLayout();

            picItemImage.Dock = DockStyle.Fill;
            picItemImage.Image = image;
            picItemImage.Name = "picItemImage";
            picItemImage.SizeMode = PictureBoxSizeMode.Zoom;

            lblItemDetails.Dock = DockStyle.Bottom;
            lblItemDetails.Name = "lblItemDetails";
            lblItemDetails.Padding = new Padding(6);
            lblItemDetails.Size = new Size(480, 70);
            // Prices show two decimals; for example, an rsp of 1299.5 prints as 1299.50. The last
            // line joins the four hierarchy names with slashes.
            lblItemDetails.Text = string.Format("Barcode: {0}    Item: {1}\nRSP: {2:0.00}    MRP: {3:0.00}\n{4} / {5} / {6} / {7}",
                barcode, itemId, rsp, mrp, division, section, department, article);

            btnClose.DialogResult = DialogResult.Cancel;
            btnClose.Dock = DockStyle.Bottom;
            btnClose.Name = "btnClose";
            btnClose.Text = "&Close";

            // Escape now clicks btnClose, whose DialogResult of Cancel closes the form when it is
            // shown modally.
            CancelButton = btnClose;
            ClientSize = new Size(480, 480);
            // The fill control is added first because docking starts from the last control added.
            // The button takes the very bottom, the label sits above it, and the picture fills
            // what remains.
            Controls.Add(picItemImage);
            Controls.Add(lblItemDetails);
            Controls.Add(btnClose);
            Name = "xctlImageViewer";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Item Image";
            ResumeLayout(false);
        }
    }
}
