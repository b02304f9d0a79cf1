/*
 * Builds the transfer entry screen by hand with fixed positions and routes each button to a
 * presentation method through Run, so failures go to the UI exception policy. Controls are bound,
 * and rebound, only when the presentation raises DataBindingChanged. On showing, the UserAction
 * chooses between New (Add) and Get with filter criteria (Edit, Delete). On closing, the screen
 * unhooks that event, clears its bindings, disposes the presentation and nulls the field. IsDirty
 * and the Escape key both defer to the presentation and the Close button.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms.Controls;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using NPOS.Types.StockPoint;
using IXLEDEX.StockPointTransfer.UI.WinForm.Presentation;

namespace IXLEDEX.StockPointTransfer.UI.WinForm
{
    /// <summary>
    /// Entry screen of one stock point transfer: numbering scheme, date, source and destination
    /// stock points, remarks and the items (added by scanning or by item selection). The action
    /// given by the list says whether a new transfer is started or an existing one is opened.
    /// </summary>
    public class StockPointTransferUI : ViewPart
    {
        /// <summary>
        /// Not readonly because ViewPart_Closing sets it to null after disposing it. IsDirty and
        /// the closing code check for null.
        /// </summary>
        private StockPointTransferPresentation _pmodel;
        private readonly UserAction _action;

        private readonly TextBox txtDocNo = new TextBox();
        private readonly Button btnDocScheme = new Button();
        private readonly DateTimePicker dtDocDate = new DateTimePicker();
        private readonly Label lblStatus = new Label();
        private readonly TextBox txtFromStockPoint = new TextBox();
        private readonly Button btnFromStockPoint = new Button();
        private readonly TextBox txtToStockPoint = new TextBox();
        private readonly Button btnToStockPoint = new Button();
        private readonly TextBox txtRemarks = new TextBox();
        private readonly VeldeBexFlexGrid flexItem = new VeldeBexFlexGrid();
        private readonly VeldeBexC1Button btnItemScan = new VeldeBexC1Button();
        private readonly VeldeBexC1Button btnItemSelection = new VeldeBexC1Button();
        private readonly VeldeBexC1Button btnRemoveItem = new VeldeBexC1Button();
        private readonly VeldeBexC1Button btnRemoveAll = new VeldeBexC1Button();
        private readonly VeldeBexC1Button btnSave = new VeldeBexC1Button();
        private readonly VeldeBexC1Button btnPost = new VeldeBexC1Button();
        private readonly VeldeBexC1Button btnClose = new VeldeBexC1Button();

        public StockPointTransferUI(StockPointTransferPresentation pmodel, UserAction action)
        {
            _pmodel = pmodel;
            _action = action;
            SupportsSizing = true;
            Size = new Size(760, 520);
            BuildLayout();

            // The lambdas read _pmodel at click time, not at construction, so they use whatever
            // the field holds when a button is pressed.
            RegisterLookupButton(txtDocNo, btnDocScheme, false, () => Run(_pmodel.LookupDocScheme));
            RegisterLookupButton(txtFromStockPoint, btnFromStockPoint, false, () => Run(_pmodel.LookupTransferFromStockPoint));
            RegisterLookupButton(txtToStockPoint, btnToStockPoint, false, () => Run(_pmodel.LookupTransferToPoint));
            btnItemScan.Click += (s, e) => Run(_pmodel.ShowItemScanUI);
            btnItemSelection.Click += (s, e) => Run(_pmodel.ShowItemSelectionUI);
            btnRemoveItem.Click += (s, e) => Run(_pmodel.RemoveItem);
            btnRemoveAll.Click += (s, e) => Run(_pmodel.RemoveAllItems);
            btnSave.Click += (s, e) => Run(_pmodel.Save);
            btnPost.Click += (s, e) => Run(() => _pmodel.Post(false));
            // Close bypasses Run and removes this view from its host region under its registered
            // name.
            btnClose.Click += (s, e) => HostRegion.RemoveView(RegisteredName);

            CancelButton = btnClose;
            InitialFocus = txtDocNo;

            if (_pmodel != null)
            {
                DisplayName = _pmodel.DisplayName;
                // The constructor never calls SetDataBinding itself, so the controls stay unbound
                // until the presentation raises DataBindingChanged.
                _pmodel.DataBindingChanged += new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
            }
        }

        private void BuildLayout()
        {
            AddLabel("Doc No", 10, 12);
            Place(txtDocNo, 110, 9, 180);
            PlaceButton(btnDocScheme, "...", 295, 8, 30);
            AddLabel("Doc Date", 360, 12);
            Place(dtDocDate, 450, 9, 140);
            dtDocDate.Format = DateTimePickerFormat.Short;
            AddLabel("Status", 600, 12);
            Place(lblStatus, 650, 12, 90);
            AddLabel("From", 10, 42);
            Place(txtFromStockPoint, 110, 39, 180);
            PlaceButton(btnFromStockPoint, "...", 295, 38, 30);
            AddLabel("To", 360, 42);
            Place(txtToStockPoint, 450, 39, 180);
            PlaceButton(btnToStockPoint, "...", 635, 38, 30);
            AddLabel("Remarks", 10, 72);
            Place(txtRemarks, 110, 69, 630);
            // SupportsSizing is on, so Remarks stretches with the width, the grid fills the
            // remaining space and the button row follows the bottom edge.
            txtRemarks.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

            flexItem.Location = new Point(10, 100);
            flexItem.Size = new Size(730, 330);
            flexItem.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            Controls.Add(flexItem);

            int left = 10;
            // Buttons go left to right at 104-pixel steps, starting at 10, then 114, 218 and so
            // on. Close lands at 634 and ends at 732, inside the 760-wide view.
            foreach (VeldeBexC1Button button in new[] { btnItemScan, btnItemSelection, btnRemoveItem, btnRemoveAll, btnSave, btnPost, btnClose })
            {
                button.Location = new Point(left, 440);
                button.Size = new Size(98, 28);
                button.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
                Controls.Add(button);
                left += 104;
            }
            btnItemScan.Text = "Item S&can";
            btnItemSelection.Text = "Item Se&lection";
            btnRemoveItem.Text = "&Remove Item";
            btnRemoveAll.Text = "Remove &All";
            btnSave.Text = "&Save";
            btnPost.Text = "&Post";
            btnClose.Text = "Cl&ose";
        }

        private void AddLabel(string text, int x, int y)
        {
            Controls.Add(new Label { Text = text, Location = new Point(x, y), AutoSize = true });
        }

        private void Place(Control control, int x, int y, int width)
        {
            control.Location = new Point(x, y);
            control.Width = width;
            Controls.Add(control);
        }

        private void PlaceButton(Button button, string text, int x, int y, int width)
        {
            button.Text = text;
            Place(button, x, y, width);
        }

        private void SetDataBinding()
        {
            // Clearing comes first because DataBindings.Add throws when a control already has a
            // binding for that property, which would otherwise happen on the second
            // DataBindingChanged.
            WindowsHelper.ClearDataBinding(this);

            flexItem.SetDataBinding(_pmodel.STFItems, "");
            txtDocNo.DataBindings.Add("Text", _pmodel, "DocNo");
            btnDocScheme.DataBindings.Add("Enabled", _pmodel, "DocNumberingLookupEnabled");
            dtDocDate.DataBindings.Add("Value", _pmodel, "DocDate");
            lblStatus.DataBindings.Add("Text", _pmodel, "StatusDisplay");
            AddStockPointBinding(txtFromStockPoint, "STFFromStockPoint");
            AddStockPointBinding(txtToStockPoint, "STFToStockPoint");
            txtRemarks.DataBindings.Add("Text", _pmodel, "Remarks");
            btnSave.DataBindings.Add("Enabled", _pmodel, "SaveEnabled");
            btnPost.DataBindings.Add("Enabled", _pmodel, "PostEnabled");
        }

        /// <summary>Shows a stock point by its name.</summary>
        private void AddStockPointBinding(TextBox textBox, string property)
        {
            // Formatting is enabled so the Format handler below runs. With
            // DataSourceUpdateMode.Never, text typed into the box is never written back, so the
            // stock point changes only from the presentation side.
            Binding binding = new Binding("Text", _pmodel, property, true, DataSourceUpdateMode.Never);
            binding.Format += (s, e) =>
            {
                StockPointInfo stockPoint = e.Value as StockPointInfo;
                // Shows an empty string when no stock point is set, otherwise the stock point's
                // name.
                e.Value = stockPoint == null ? string.Empty : stockPoint.StockPointName;
            };
            textBox.DataBindings.Add(binding);
        }

        private void _pmodel_DataBindingChanged(object sender, DataBindingChangedEventArgs e)
        {
            SetDataBinding();
        }

        /// <summary>Runs a user action; a failure goes through the UI exception policy.</summary>
        private static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                // HandleException returns true when the policy asks for a rethrow, and the bare
                // throw keeps the original stack trace. Otherwise the exception is swallowed and
                // the action simply stops where it failed.
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        public override bool IsDirty
        {
            // False once the presentation has been disposed and nulled on closing.
            get { return _pmodel != null && _pmodel.IsDirty; }
        }

        protected override void ViewPart_Showing()
        {
            // With no action, nothing is loaded and the presentation keeps its current state.
            if (_action == null)
                return;
            switch (_action.Action)
            {
                case UserActions.Add:
                    _pmodel.New();
                    break;
                case UserActions.Edit:
                // Delete also just loads the record through Get. ActionData must be a
                // FilterCriteria, or the cast throws InvalidCastException.
                case UserActions.Delete:
                    _pmodel.Get((FilterCriteria)_action.ActionData);
                    break;
            }
        }

        protected override void ViewPart_Closing()
        {
            if (_pmodel == null)
                return;
            // Removing works with a new delegate instance because delegates compare equal when
            // their target and method match.
            _pmodel.DataBindingChanged -= new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
            WindowsHelper.ClearDataBinding(this);
            // The event is unhooked and the bindings cleared before disposal, so no control reads
            // from the disposed presentation.
            _pmodel.Dispose();
            _pmodel = null;
        }

        public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e)
        {
            // Escape takes the same path as clicking Close.
            if (e.KeyCode == Keys.Escape)
                btnClose.PerformClick();
        }
    }
}
