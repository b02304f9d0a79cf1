/*
 * Builds the scan panel in code and ties it to any IItemScannerPresentation through reflection,
 * binding a control only when the presentation's runtime type has a property of that name. Enter
 * in the barcode box pushes the barcode to the presentation explicitly, then either accepts or
 * moves focus to the quantity box. Accept is found and invoked by reflection, a refusal shows up
 * as a warning, and disposing the panel disposes the presentation.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Common.Types.ItemScan;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;

namespace Common.ItemScan.UI.WinForm
{
    /// <summary>
    /// Item scan panel shared by the stock screens. It binds by name to the properties of the
    /// scanner presentation it is given (Barcode, Qty, ItemName, MRP, RSP, AvailableQty, the
    /// Auto/Find/Manual modes) and calls its Accept for each scanned line. In auto mode a scanned
    /// barcode is accepted at once; otherwise Enter moves to the quantity and Enter there accepts.
    /// </summary>
    public class ItemScannerUI : ViewPart
    {
        /// <summary>
        /// The panel owns this presentation: Dispose disposes it and sets the field to null, so a
        /// second Dispose skips that step.
        /// </summary>
        private IItemScannerPresentation _pmodel;
        private readonly RadioButton rdoAuto;
        private readonly RadioButton rdoFind;
        private readonly RadioButton rdoManual;
        private readonly TextBox txtBarcode;
        private readonly Button btnLookup;
        private readonly TextBox txtQty;
        private readonly Label lblItemName;
        private readonly Label lblMRP;
        private readonly Label lblRSP;
        private readonly Label lblAvailableQty;
        private readonly Button btnAccept;
        private readonly Button btnClose;

        public ItemScannerUI(IItemScannerPresentation pmodel)
        {
            _pmodel = pmodel;
            DisplayName = "Item Scanning";
            Size = new Size(460, 230);

            rdoAuto = new RadioButton { Text = "&Auto", Location = new Point(10, 8), Width = 75 };
            rdoFind = new RadioButton { Text = "&Find", Location = new Point(90, 8), Width = 75 };
            rdoManual = new RadioButton { Text = "&Manual", Location = new Point(170, 8), Width = 90 };
            AddLabel("Barcode", 40);
            txtBarcode = new TextBox { Location = new Point(110, 37), Width = 250 };
            btnLookup = new Button { Text = "...", Location = new Point(365, 36), Width = 30 };
            AddLabel("Item", 68);
            lblItemName = new Label { Location = new Point(110, 68), Width = 330 };
            AddLabel("Quantity", 96);
            txtQty = new TextBox { Location = new Point(110, 93), Width = 100, TextAlign = HorizontalAlignment.Right };
            AddLabel("MRP", 124);
            lblMRP = new Label { Location = new Point(110, 124), Width = 100 };
            AddLabel("RSP", 148);
            lblRSP = new Label { Location = new Point(110, 148), Width = 100 };
            lblAvailableQty = new Label { Location = new Point(230, 96), Width = 200 };
            btnAccept = new Button { Text = "A&ccept", Location = new Point(270, 185) };
            btnClose = new Button { Text = "Cl&ose", Location = new Point(355, 185) };

            Controls.AddRange(new Control[] { rdoAuto, rdoFind, rdoManual, txtBarcode, btnLookup, lblItemName,
                txtQty, lblMRP, lblRSP, lblAvailableQty, btnAccept, btnClose });

            btnLookup.Click += (s, e) => _pmodel.LookupItem();
            btnAccept.Click += (s, e) => Accept();
            // A panel that no region hosts is not closed by this button.
            btnClose.Click += (s, e) => { if (HostRegion != null) HostRegion.RemoveView(RegisteredName); };
            txtBarcode.KeyDown += new KeyEventHandler(txtBarcode_KeyDown);
            txtQty.KeyDown += new KeyEventHandler(txtQty_KeyDown);

            CancelButton = btnClose;
            InitialFocus = txtBarcode;
            // Binding comes last because Bind needs the controls and _pmodel, both set above.
            BindToPresentationModel();
        }

        private void AddLabel(string text, int top)
        {
            Controls.Add(new Label { Text = text, Location = new Point(10, top), Width = 95 });
        }

        private void BindToPresentationModel()
        {
            // Names the presentation lacks are skipped, so ItemScannerPresentationBase alone
            // leaves the foreground colour, RSP and available quantity unbound.
            Bind(rdoAuto, "Checked", "IsAutoMode");
            Bind(rdoFind, "Checked", "IsFindMode");
            Bind(rdoManual, "Checked", "IsManualMode");
            Bind(txtBarcode, "Text", "Barcode");
            Bind(lblItemName, "Text", "ItemName");
            Bind(txtQty, "Text", "Qty");
            Bind(txtQty, "Enabled", "QtyEnabled");
            Bind(txtQty, "BackColor", "QuantityBackColor");
            Bind(txtQty, "ForeColor", "QuantityForeColor");
            Bind(lblMRP, "Text", "MRP");
            Bind(lblRSP, "Text", "RSP");
            Bind(lblAvailableQty, "Text", "AvailableQty");
            Bind(lblAvailableQty, "Visible", "AvailableQtyVisible");
        }

        /// <summary>Binds only what the presentation has: the scanner presentations differ.</summary>
        private void Bind(Control control, string controlProperty, string modelProperty)
        {
            PropertyInfo property = _pmodel.GetType().GetProperty(modelProperty);
            if (property == null || !property.CanRead)
                return;
            // GetSetMethod() with no arguments returns null for a non-public setter, so ItemName,
            // whose setter is private in ItemScannerPresentationBase, gets Never and only
            // displays. OnValidation writes when the control validates or when WriteValue is
            // called.
            DataSourceUpdateMode mode = property.CanWrite && property.GetSetMethod() != null
                ? DataSourceUpdateMode.OnValidation : DataSourceUpdateMode.Never;
            AddDataBinding(control, _pmodel, controlProperty, modelProperty, true, mode);
        }

        private bool IsAutoMode
        {
            get
            {
                // A presentation without IsAutoMode counts as not auto, so Enter in the barcode
                // box then moves to the quantity.
                PropertyInfo property = _pmodel.GetType().GetProperty("IsAutoMode");
                return property != null && (bool)property.GetValue(_pmodel, null);
            }
        }

        private void txtBarcode_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Enter)
                return;
            e.Handled = true;
            e.SuppressKeyPress = true;
            // A key press does not validate the box, so the value is written here; the Barcode
            // setter of ItemScannerPresentationBase then loads the item and sets Qty to its sale
            // factor.
            WriteValue(txtBarcode);
            if (IsAutoMode)
                Accept();
            else
                txtQty.Focus();
        }

        private void txtQty_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Enter)
                return;
            e.Handled = true;
            e.SuppressKeyPress = true;
            Accept();
        }

        private static void WriteValue(Control control)
        {
            foreach (Binding binding in control.DataBindings)
                if (binding.DataSourceUpdateMode != DataSourceUpdateMode.Never)
                    binding.WriteValue();
        }

        /// <summary>
        /// Hands the scanned line to the presentation; a refused line is shown as a message. The
        /// barcode was written when it was entered (writing it again reloads the item and its quantity).
        /// </summary>
        private void Accept()
        {
            // Without this write Accept would see the quantity the barcode load set, e.g. the sale
            // factor rather than a typed 5.
            WriteValue(txtQty);
            MethodInfo accept = _pmodel.GetType().GetMethod("Accept", Type.EmptyTypes);
            // A presentation without a public parameterless Accept makes the button and Enter do
            // nothing.
            if (accept == null)
                return;
            try
            {
                // Invoke wraps what Accept throws, such as the InvalidBarcodeException for an
                // invalid code or a zero quantity, in a TargetInvocationException.
                accept.Invoke(_pmodel, null);
                txtBarcode.Text = string.Empty;
            }
            catch (TargetInvocationException ex)
            {
                Exception inner = ex.InnerException ?? ex;
                WindowsHelper.ShowMessage(inner.Message, MessageBoxIcon.Warning);
            }
            // Runs after success and refusal alike; the selection lets the next scan overwrite a
            // refused barcode.
            txtBarcode.Focus();
            txtBarcode.SelectAll();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _pmodel != null)
            {
                // Bindings are dropped before the presentation they read is disposed.
                ClearDataBinding();
                IDisposable disposable = _pmodel as IDisposable;
                if (disposable != null)
                    disposable.Dispose();
                _pmodel = null;
            }
            base.Dispose(disposing);
        }
    }
}
