/*
 * Shows the store profile in read-only captioned fields and its replenishment sources in a grid,
 * all bound to the presentation model. The constructor builds the controls and subscribes to the
 * model's DataBindingChanged. Showing the view asks the model to load, and each change notice
 * clears and rebinds every control. Closing unhooks and disposes the model.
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
    using VeldeBex.Windows.Forms.Controls;

    /// <summary>
    /// The My Store screen (Back Office menu, view name MyStoreView): the store's profile as the
    /// head office gave it, and its replenishment sources; a source opens in its own screen.
    /// </summary>
    public class MyStoreView : ViewPart
    {
        private MyStorePresentation _pmodel;
        private FieldTable tblStore;
        private VeldeBexFlexGrid flexSources;
        private Button btnView;
        private Button btnClose;

        public MyStoreView(MyStorePresentation pmodel)
        {
            InitializeComponent();
            _pmodel = pmodel;
            // The grid gets the View button as its double-click action. This has to come after
            // InitializeComponent, which creates both.
            flexSources.DoubleClickActionButton = btnView;
            BindToPresentationModel();
        }

        private void InitializeComponent()
        {
            tblStore = new FieldTable();
            flexSources = new VeldeBexFlexGrid();
            btnView = new Button();
            btnClose = new Button();
            Panel buttons = new Panel();

            tblStore.Name = "tblStore";
            tblStore.Dock = DockStyle.Top;
            tblStore.Height = 400;
            tblStore.AddText("Store Id", "StoreId");
            tblStore.AddText("CUID", "CUID");
            tblStore.AddText("Name", "StoreName");
            tblStore.AddText("Short Name", "ShortName");
            tblStore.AddText("Parent CUID", "ParentCUID");
            tblStore.AddText("Parent", "ParentName");
            tblStore.AddText("Mode of Operation", "ModeOfOperation");
            tblStore.AddText("Start Date", "StartDate");
            tblStore.AddText("Address", "Address");
            tblStore.AddText("City", "City");
            tblStore.AddText("District", "District");
            tblStore.AddText("State", "State");
            tblStore.AddText("Country", "Country");
            tblStore.AddText("ISD Code", "ISDCode");
            tblStore.AddText("STD", "STD");
            tblStore.AddText("PIN", "PIN");
            tblStore.AddText("Phone 1", "Phone1");
            tblStore.AddText("Phone 2", "Phone2");
            tblStore.AddText("Phone 3", "Phone3");
            tblStore.AddText("Residence Phone", "ResPhone");
            tblStore.AddText("Mobile", "Mobile");
            tblStore.AddText("Fax", "Fax");
            tblStore.AddText("Email 1", "Email1");
            tblStore.AddText("Email 2", "Email2");
            tblStore.AddText("Website", "Website");
            tblStore.AddText("Contact Person", "ContactPerson");
            tblStore.AddText("LST No", "LSTNO");
            tblStore.AddText("LST Date", "LSTDate");
            tblStore.AddText("CST No", "CSTNO");
            tblStore.AddText("CST Date", "CSTDate");
            tblStore.AddText("Target Sales", "TargetSales");
            tblStore.AddText("Size (sq. ft.)", "SQSize");
            tblStore.AddText("Tax Group", "TaxGroup");
            tblStore.AddText("Price Type", "PriceType");
            tblStore.AddText("Price Factor", "PriceFactor");
            tblStore.AddCheck("Extinct", "IsExtinct");
            tblStore.AddCheck("Global POS Return", "IsGlobalPOSReturnAllowed");
            tblStore.AddCheck("Sales Person Managed", "IsSalesPersonManaged");
            tblStore.AddCheck("Centrally Managed", "IsCentrallyManaged");

            flexSources.Name = "flexSources";
            flexSources.Dock = DockStyle.Fill;

            btnView.Name = "btnView";
            btnView.Text = "&View Source";
            btnView.Size = new Size(100, 30);
            btnView.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnView.Location = new Point(560, 7);
            btnView.Click += btnView_Click;

            btnClose.Name = "btnClose";
            btnClose.Text = "&Close";
            btnClose.Size = new Size(100, 30);
            btnClose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnClose.Location = new Point(670, 7);
            btnClose.Click += btnClose_Click;

            buttons.Dock = DockStyle.Bottom;
            buttons.Height = 44;
            buttons.Width = 780;
            buttons.Controls.Add(btnView);
            buttons.Controls.Add(btnClose);

            // The grid fills what the fields and the buttons leave.
            Controls.Add(flexSources);
            Controls.Add(tblStore);
            Controls.Add(buttons);
            Size = new Size(780, 620);
            SupportsSizing = true;
            CancelButton = btnClose;
            InitialFocus = flexSources;
        }

        private void BindToPresentationModel()
        {
            // With a null model the view keeps no name and is never rebound.
            if (_pmodel == null) return;
            Name = _pmodel.DisplayName;
            DisplayName = _pmodel.DisplayName;
            _pmodel.DataBindingChanged += _pmodel_DataBindingChanged;
        }

        private void UnbindFromPresentationModel()
        {
            if (_pmodel == null) return;
            // Unhooks before clearing and disposing, so the disposed model cannot trigger a
            // rebind; nulling the field makes a second call return early.
            _pmodel.DataBindingChanged -= _pmodel_DataBindingChanged;
            WindowsHelper.ClearDataBinding(this);
            _pmodel.Dispose();
            _pmodel = null;
        }

        private void SetDataBinding()
        {
            // Clearing first makes each change notice bind the fields and grid afresh instead of
            // stacking on the old bindings.
            WindowsHelper.ClearDataBinding(this);
            tblStore.Bind(_pmodel);
            flexSources.SetDataBinding(_pmodel.Replenishmensource, "");
        }

        protected override void ViewPart_Showing()
        {
            try
            {
                _pmodel.Get();
            }
            catch (Exception ex)
            {
                // The named policy handles the error and reports whether it must go further; a
                // bare throw keeps the original stack.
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
            SetDataBinding();
        }

        private void btnView_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.ShowReplenishmentSource();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Removes this view from its host region under the name it was registered with.
            HostRegion.RemoveView(RegisteredName);
        }
    }
}
