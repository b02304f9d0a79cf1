/*
 * The back-office shell view. The constructor builds the designer layout and registers this view
 * as the publisher of SliderControlToggle. It then checks each menu item's Tag short code against
 * the current user's role and disables the items that role is not allowed, and it hides the
 * analytics navigation panel in the same way. Register_Regions exposes the top panel, the
 * navigation pane and the docking tab as named regions, plus a modal form region;
 * Unregister_Regions removes them. Menu clicks read the Tag metadata to choose between a presenter
 * dialog, a modal view in the root window, or a reusable tab in the main region.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using Microsoft.Practices.Unity;
using IXLEDEX.POSSessionManager.Presenter;
using IXLEDEX.Security.Business;
using NPOS.Types;
using VeldeBex;
using VeldeBex.EventBroker;
using VeldeBex.Security;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms.CompositeUI;
using RegionNames = NPOS.Types.RegionNames;


namespace NPOSMain.Views
{
    public partial class NPOSBackOffice : ViewPart
    {
        #region Members And Publisher

        /// <summary>
        /// Published through ApplicationEventBroker under the name "SliderControlToggle" and raised
        /// when the user presses Ctrl+Right.
        /// </summary>
        public event EventHandler<GlobalEventArgs> SliderControlToggle;
        void OnSliderControlToggle(object sender, GlobalEventArgs e)
        {
            // With no subscriber the delegate is null, so this check skips the call instead of
            // throwing.
            if (this.SliderControlToggle != null)
                this.SliderControlToggle(sender, e);
        }

        /// <summary>
        /// Created in Register_Regions and registered as the "MultiPriceSelection" region with
        /// window-modal behavior.
        /// </summary>
        private Form _multiPrice;

        /// <summary>
        /// Set from the Unity container in the constructor and asked for the role names allowed for
        /// each module short code.
        /// </summary>
        private IModuleRightsReader _rightsReader;

        #endregion 

        #region Constructor

        public NPOSBackOffice()
        {
            InitializeComponent();
            // The broker name, this instance and the event name must match the UnregisterPublisher
            // call in ViewPart_Closing.
            ApplicationEventBroker.Instance.RegisterPublisher("SliderControlToggle", this, "SliderControlToggle");

            // Must be resolved before ApplyModuleRights and the analytics check below, because
            // both of them call it.
            this._rightsReader = VeldeBex.Unity.Instance.Resolve<IModuleRightsReader>();

            //Modify menu according to rights
            this.ApplyModuleRights();
            //Report Menu Permission
            List<string> RolesName = _rightsReader.GetGetAllowedRoles("AnalyticReport");
            // Casts the application user to NPOSUser; any other user type throws
            // InvalidCastException here.
            bool returnStatus = RolesName.Contains(((NPOSUser)VeldeBex.AppContext.User).RoleName);
            this.navBarReport.Panels["c1NavBarAnalytics"].Enabled = returnStatus;
            // A role missing from the "AnalyticReport" list gets the panel both disabled and
            // hidden; a listed role gets it enabled and visible.
            if (!returnStatus)
                this.navBarReport.Panels["c1NavBarAnalytics"].PanelVisible = false;
            else
                this.navBarReport.Panels["c1NavBarAnalytics"].PanelVisible = true;

        }
        #endregion

        #region Methods Overridden
        /// <summary>
        /// Main is the region where MenuItem_Click, OpenPivotLayoutList and btnPOSInvoice_Click
        /// place their tab views.
        /// </summary>
        protected override void Register_Regions()
        {
            RegionManager.Instance.RegisterRegion(RegionNames.BackOfficeRegions.Menu, this.panelTop);
            RegionManager.Instance.RegisterRegion(RegionNames.BackOfficeRegions.Navigation, this.splitContainer1.Panel1);
            RegionManager.Instance.RegisterRegion(RegionNames.BackOfficeRegions.Main, this.c1DockingTab2);

            //Multi Price Region Create
            this._multiPrice = new Form();
            this._multiPrice.StartPosition = FormStartPosition.CenterScreen;
            // The window-modal behavior is added after registration, because GetRegion needs the
            // region to exist first.
            RegionManager.Instance.RegisterRegion("MultiPriceSelection", this._multiPrice);
            RegionManager.Instance.GetRegion("MultiPriceSelection").AddBehavior(RegionBehaviorFactory.CreateWindowModalBehavior(true));
        }
        protected override void Unregister_Regions()
        {
            //remove  UI
            RegionManager.Instance.UnregisterRegion(RegionNames.BackOfficeRegions.Menu);
            RegionManager.Instance.UnregisterRegion(RegionNames.BackOfficeRegions.Navigation);
            RegionManager.Instance.UnregisterRegion(RegionNames.BackOfficeRegions.Main);

            // Any view still shown in the multi-price region is removed before that region is
            // unregistered.
            if (RegionManager.Instance.GetRegion("MultiPriceSelection").ContainsView("ItemPriceMgmtUI"))
                RegionManager.Instance.GetRegion("MultiPriceSelection").RemoveView("ItemPriceMgmtUI");
            RegionManager.Instance.UnregisterRegion("MultiPriceSelection");
        }

        protected override void ViewPart_Closing()
        {
            //remove app ctrl event subscriptions
            ApplicationEventBroker.Instance.UnregisterPublisher("SliderControlToggle", this, "SliderControlToggle");
        }
        protected override void ViewPart_Showing()
        {
        }

        #endregion

        #region Keystroke events
        /// <summary>
        /// Only Ctrl+Right acts, raising SliderControlToggle with a null payload; every other key
        /// is ignored.
        /// </summary>
        public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e)
        {
            if (e.Control)
            {
                if (e.KeyCode == Keys.Right)
                {
                    OnSliderControlToggle(this, new GlobalEventArgs(null));
                }
            }
        }

        public override void ProcessParentKeyPressEvent(object sender, KeyPressEventArgs e)
        {
        }

        public override void ProcessParentKeyUpEvent(object sender, KeyEventArgs e)
        {
        }

        #endregion

        #region Private Methods
      

        /// <summary>
        /// Sets the enabled state of the menu strip.
        /// </summary>
        public void SetMenuState(bool enabled)
        {
            // Toggles only the strip; the per-item Enabled values set by ApplyModuleRights are
            // left unchanged.
            menuStrip1.Enabled = enabled;
        }

        //Get all allowed roles
        private void ApplyModuleRights()
        {
            // apply menu rights
            List<string> RolesName;
            MenuMetaData metaData;

            // Every top-level item needs a non-null Tag, or ToString throws; MenuMetaData parses
            // strings such as "ShortCode=Report".
            foreach (ToolStripMenuItem menuitem in this.menuStrip1.Items)
            {
                metaData = new MenuMetaData(menuitem.Tag.ToString());
                RolesName = _rightsReader.GetGetAllowedRoles(metaData.ModuleShortCode);
                menuitem.Enabled = RolesName.Contains(((NPOSUser)VeldeBex.AppContext.User).RoleName);
                // Children are checked only under enabled parents; items under a disabled parent
                // keep their designer state, and the parent already blocks them.
                if (menuitem.Enabled)
                    GetSubMenuItems(menuitem);

            }
        }

        //Get SubMemuItem
        private void GetSubMenuItems(ToolStripMenuItem item)
        {
            List<string> Rolename;
            MenuMetaData menumetas;

            // Recurses through every level. For example, the Audit Plan, Audit Journal and Cycle
            // Count entries under Physical Stock Audit are each checked by their own short code,
            // even when their parent was disabled.
            foreach (ToolStripItem smitem in item.DropDownItems)
            {
                menumetas = new MenuMetaData(smitem.Tag.ToString());
                Rolename = _rightsReader.GetGetAllowedRoles(menumetas.ModuleShortCode);
                ((ToolStripItem)smitem).Enabled = Rolename.Contains(((NPOSUser)VeldeBex.AppContext.User).RoleName);
                if (smitem is ToolStripMenuItem)
                {
                    GetSubMenuItems((ToolStripMenuItem)smitem);
                }
            }
        }

        private void OpenPivotLayoutList(string layoutCategory)
        {

            // Any existing list is removed first, so the new category replaces it. For example,
            // clicking Sale and then Stock leaves only the Stock list.
            if (RegionManager.Instance.GetRegion(RegionNames.BackOfficeRegions.Main).ContainsView("PivotLayoutList"))
            {
                RegionManager.Instance.GetRegion(RegionNames.BackOfficeRegions.Main).RemoveView("PivotLayoutList");
            }

            // "category" must match a constructor parameter name of the view registered as
            // "PivotLayoutList".
            ParameterOverride p = new ParameterOverride("category", layoutCategory);
            ViewPart view = VeldeBex.Unity.Instance.Resolve<ViewPart>("PivotLayoutList", p);
            RegionManager.Instance.GetRegion(RegionNames.BackOfficeRegions.Main).AddView(view, "PivotLayoutList");
            RegionManager.Instance.GetRegion(RegionNames.BackOfficeRegions.Main).ShowView("PivotLayoutList");
        }

        #endregion

        #region Private Event Methods

        private void MenuItem_Click(object sender, EventArgs e)
        {
            try
            {

                var clickedMenuItem = ((ToolStripMenuItem)sender).Tag.ToString();
                // modular views
                MenuMetaData mmd = new MenuMetaData(clickedMenuItem);
                string viewName = mmd.ViewName;

                // The Tag picks one of three paths. DesignedWithPresenter=true (for example SMS
                // Notification) shows a presenter in a dialog. ShowModal=true (for example Item
                // Master) uses the root window region. Anything else opens a tab in the main
                // region.
                if (mmd.DesignedWithPresenter)
                {
                    //Resolve Instance of the presenter.
                    PresenterBase presenter = VeldeBex.Unity.Instance.Resolve<PresenterBase>(mmd.ModuleShortCode);

                    Form viewContainer = WindowsHelper.LoadControlInForm(presenter.UI, mmd.ModuleShortCode, true);
                    viewContainer.MaximizeBox = false;
                    viewContainer.MinimizeBox = false;
                    viewContainer.FormBorderStyle = FormBorderStyle.FixedSingle;
                    // With no UICaption the ViewName is used, for example "SMS Notification".
                    viewContainer.Text = string.IsNullOrEmpty(mmd.UICaption) ? viewName : mmd.UICaption;
                    viewContainer.ShowDialog();
                    // ShowDialog blocks until the dialog closes; then the UI is detached from the
                    // form, the form is disposed and the presenter is disposed, in that order.
                    WindowsHelper.UnloadControlFromForm(viewContainer, presenter.UI);

                    viewContainer.Dispose();
                    presenter.Dispose();

                }
                else
                {

                    if (mmd.ShowModal)
                    {
                        // The parameter name is "moduleShortCode" here but "ModuleShortCode" in
                        // the tab path; each must match its view's constructor parameter.
                        ParameterOverride pm = new ParameterOverride("moduleShortCode", mmd.ModuleShortCode);
                        ViewPart tempmodalView = VeldeBex.Unity.Instance.Resolve<ViewPart>(viewName, pm);
                        // No ContainsView check is made on this path, so a new instance is
                        // resolved on every click.
                        RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).AddView(tempmodalView, viewName);
                        RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ShowView(viewName);

                    }
                    else
                    {
                        // Tab views are created once per view name, and later clicks only bring
                        // the tab forward. For example, a second Customer click reuses
                        // CustomerListView.
                        if (!RegionManager.Instance.GetRegion(RegionNames.BackOfficeRegions.Main).ContainsView(viewName))
                        {
                            ParameterOverride param = new ParameterOverride("ModuleShortCode", mmd.ModuleShortCode);
                            ViewPart tempview = VeldeBex.Unity.Instance.Resolve<ViewPart>(viewName, param);

                            RegionManager.Instance.GetRegion(RegionNames.BackOfficeRegions.Main).AddView(tempview, viewName);
                            RegionManager.Instance.GetRegion(RegionNames.BackOfficeRegions.Main).ShowView(viewName);
                        }
                        else
                            RegionManager.Instance.GetRegion(RegionNames.BackOfficeRegions.Main).ShowView(viewName);
                    }
                }
            }
            catch (Exception ex)
            {
                // The "WinFormUIPolicy" policy decides whether the error propagates; the bare
                // throw keeps the original stack trace.
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        #endregion


        private void btnSale_Click(object sender, EventArgs e)
        {
            try
            {
                OpenPivotLayoutList("Sale");
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        private void btnStock_Click(object sender, EventArgs e)
        {
            try
            {
                OpenPivotLayoutList("Stock");
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        private void btnPOS_Click(object sender, EventArgs e)
        {
            try
            {
                OpenPivotLayoutList("POS");
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        /// <summary>
        /// Handles the Report Layouts button: it adds "ReportLayoutListView" to the main region
        /// only once and shows it on every click.
        /// </summary>
        private void btnPOSInvoice_Click(object sender, EventArgs e)
        {
            ViewPart vp = new ViewPart();
            if (!RegionManager.Instance.GetRegion(RegionNames.BackOfficeRegions.Main).ContainsView("ReportLayoutListView"))
            {
                vp = VeldeBex.Unity.Instance.Resolve<ViewPart>("ReportLayoutListView");
                RegionManager.Instance.GetRegion(RegionNames.BackOfficeRegions.Main).AddView(vp, "ReportLayoutListView");
            }
            RegionManager.Instance.GetRegion(RegionNames.BackOfficeRegions.Main).ShowView("ReportLayoutListView");
        }

        private void pOSSessionManagerToolStripMenuItem_Click(object sender, EventArgs e)
        {

            // Built directly rather than resolved from the container; this handler does not read
            // the menu item's Tag.
            POSSessionManagerPresenter sessionMgrPresenter = new POSSessionManagerPresenter();
            Form viewContainer = WindowsHelper.LoadControlInForm(sessionMgrPresenter.UI, "Session Manager", true);
            viewContainer.MaximizeBox = false;
            viewContainer.MinimizeBox = false;
            viewContainer.FormBorderStyle = FormBorderStyle.FixedSingle;
            viewContainer.ShowDialog();
            WindowsHelper.UnloadControlFromForm(viewContainer, sessionMgrPresenter.UI);
            viewContainer.Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit Dispose, not when disposing is
            // false.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
