/*
 * Shows one replenishment source in read-only fields and a checkbox. The constructor keeps the
 * presentation model and the opening action, then subscribes to the model's DataBindingChanged. On
 * showing, the action's data goes to the model's Get as the criteria, and each change notice
 * clears and rebinds the fields. Closing unhooks and disposes the model.
 */
namespace IXLEDEX.MyStore.UI.Presentation
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

    using VeldeBex;
    using VeldeBex.Core;
    using VeldeBex.Windows.Forms;
    using VeldeBex.Windows.Forms.Composite;

    /// <summary>
    /// One replenishment source of the store, opened from the My Store screen; the action's data
    /// is the criteria that picks the source.
    /// </summary>
    public class ReplenishmentSourceUI : ViewPart
    {
        private ReplenishmentPresentation _pmodel;
        private UserAction _action;
        private FieldTable tblSource;
        private Button btnClose;

        public ReplenishmentSourceUI(ReplenishmentPresentation pmodel, UserAction action)
        {
            InitializeComponent();
            _pmodel = pmodel;
            _action = action;
            BindToPresentationModel();
        }

        private void InitializeComponent()
        {
            tblSource = new FieldTable();
            btnClose = new Button();
            Panel buttons = new Panel();

            tblSource.Name = "tblSource";
            tblSource.Dock = DockStyle.Fill;
            tblSource.AddText("Id", "SourceId");
            tblSource.AddText("Name", "SourceName");
            tblSource.AddText("Address", "SourceAddress");
            tblSource.AddText("City", "SourceCity");
            tblSource.AddText("Pin", "SourcePin");
            tblSource.AddText("Tax Region", "ReplnSourceTaxGroup");
            tblSource.AddText("Office Phone 1", "SourceOfficePhone1");
            tblSource.AddText("Office Phone 2", "SourceOfficePhone2");
            tblSource.AddText("Office Phone 3", "SourceOfficePhone3");
            tblSource.AddText("Residence Phone", "ResidancePhone");
            tblSource.AddText("Mobile Number", "SourceMobile");
            tblSource.AddText("Fax", "SourceFax");
            tblSource.AddText("Email", "SourceEmail");
            tblSource.AddCheck("Extinct", "IsExtinct");

            btnClose.Name = "btnClose";
            btnClose.Text = "&Close";
            btnClose.Size = new Size(100, 30);
            btnClose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnClose.Location = new Point(500, 7);
            btnClose.Click += btnClose_Click;

            buttons.Dock = DockStyle.Bottom;
            buttons.Height = 44;
            buttons.Width = 610;
            buttons.Controls.Add(btnClose);

            Controls.Add(tblSource);
            Controls.Add(buttons);
            Size = new Size(610, 260);
            CancelButton = btnClose;
            InitialFocus = btnClose;
        }

        private void BindToPresentationModel()
        {
            if (_pmodel == null) return;
            Name = _pmodel.DisplayName;
            DisplayName = _pmodel.DisplayName;
            _pmodel.DataBindingChanged += _pmodel_DataBindingChanged;
        }

        private void UnbindFromPresentationModel()
        {
            if (_pmodel == null) return;
            // Unhooks before disposing so the disposed model cannot rebind this view; the null
            // field makes repeated calls harmless.
            _pmodel.DataBindingChanged -= _pmodel_DataBindingChanged;
            WindowsHelper.ClearDataBinding(this);
            _pmodel.Dispose();
            _pmodel = null;
        }

        protected override void ViewPart_Showing()
        {
            // Without an action nothing is loaded and the fields stay unbound.
            if (_action == null) return;
            try
            {
                // If ActionData is not a FilterCriteria, the cast throws and the exception goes
                // through the policy below.
                _pmodel.Get((FilterCriteria)_action.ActionData);
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        protected override void ViewPart_Closing()
        {
            UnbindFromPresentationModel();
        }

        private void _pmodel_DataBindingChanged(object sender, DataBindingChangedEventArgs e)
        {
            // Old bindings are cleared so the fields are not bound twice.
            WindowsHelper.ClearDataBinding(this);
            tblSource.Bind(_pmodel);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            HostRegion.RemoveView(RegisteredName);
        }
    }
}
