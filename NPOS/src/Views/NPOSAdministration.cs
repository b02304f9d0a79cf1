/*
 * Hosts the administration screen, with a tree of settings sections on the left and a content
 * panel on the right, each exposed as a named region. Selecting a leaf node maps its tag to a view
 * key, resolves that view from the dependency container, and shows it in the main region after
 * removing whichever view was active there. Ctrl+Right raises SliderControlToggle, which the
 * constructor publishes through the application event broker so other view parts can react to it.
 * The constructor runs InitializeComponent before BuildTree, because the tree control and its
 * image list are created there.
 */
using VeldeBex;
using VeldeBex.EventBroker;
using NPOS.Types;
using VeldeBex.Security.UI.WinForm;
using VeldeBex.Windows.Forms.Composite;
using C1.Win.C1Command;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.Unity;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using RegionNames = NPOS.Types.RegionNames;

namespace NPOSMain.Views
{
    public class NPOSAdministration : ViewPart
    {
        #region CONSTANTS
        /// <summary>
        /// Each constant serves as both a tree node's key and its Tag, and the selection handler
        /// switches on the Tag, so a node and its switch case must use the same constant.
        /// </summary>
        const string SYSTEM = "SYSTEM";
        const string DATABASE = "DATABASE";
        const string CONFIGURATION = "CONFIGURATION";
        const string SECURITY = "SECURITY";
        const string POLICY = "POLICY";
        const string LISTS = "LISTS";
        const string TERMINALS = "TERMINALS";
        const string SETTINGS = "SETTINGS";
        const string SERVICES = "SERVICES";
        const string VFDSETTINGS = "VFDSETTINGS";
        const string USERS = "USERS";
        const string ROLES = "ROLES";
        const string MASTERPOLICY = "MASTERPOLICY";
        const string ROLEPOLICY = "ROLEPOLICY";
        const string WINJOBS = "WINJOBS";
        const string DATAEXCHANGEDASHBOARD = "DATAEXCHANGEDASHBOARD";
        
        #endregion
        private C1.Win.C1Command.C1CommandLink c1CommandLink2;
        private C1.Win.C1Command.C1CommandLink c1CommandLink4;
        private C1.Win.C1Command.C1CommandLink c1CommandLink6;
        private C1.Win.C1Command.C1CommandLink c1CommandLink8;
        private ImageList imageList1;
        private C1.Win.C1Command.C1CommandHolder c1MenuCommands;
        private C1.Win.C1Command.C1CommandMenu c1CommandMenu1;
        private C1.Win.C1Command.C1CommandLink c1CommandLink5;
        private SplitContainer splitContainer1;
        private TreeView treeMenu;
        private Panel panelAdminTop;
        private Panel panelAdminPages;
        private C1.Win.C1Sizer.C1Sizer c1Sizer2;
        private Label label1;

        #region EVENTS
        public event EventHandler<GlobalEventArgs> SliderControlToggle;
        /// <summary>
        /// Raises SliderControlToggle only when something has subscribed, since with no handlers
        /// the event field is null.
        /// </summary>
        void OnSliderControlToggle(object sender, GlobalEventArgs e)
        {
            if (SliderControlToggle != null)
                SliderControlToggle(sender, e);
        }
        #endregion

        private System.ComponentModel.IContainer components = null;

        public NPOSAdministration()
        {
            InitializeComponent();
            //Publish the event so it can be called from other view parts.
            ApplicationEventBroker.Instance.RegisterPublisher("SliderControlToggle", this, "SliderControlToggle");

            //Set the initial focus
            base.InitialFocus = treeMenu;
            BuildTree();
        }


        #region REGISTER REGIONS

        protected override void Register_Regions()
        {
            // The tree's split panel becomes the Navigation region and the page panel becomes
            // Main, and the selection handler fetches Main by this same name.
            RegionManager.Instance.RegisterRegion(RegionNames.AdminRegions.Navigation, splitContainer1.Panel1);
            RegionManager.Instance.RegisterRegion(RegionNames.AdminRegions.Main, panelAdminPages);
        }

        protected override void Unregister_Regions()
        {
            // Unregisters exactly the two names registered in Register_Regions.
            RegionManager.Instance.UnregisterRegion(RegionNames.AdminRegions.Navigation);
            RegionManager.Instance.UnregisterRegion(RegionNames.AdminRegions.Main);
        }
        #endregion

        #region VIEWPART EVENTS
        protected override void ViewPart_Closing()
        {
        }

        protected override void ViewPart_Showing()
        {
        }
        #endregion

        #region Process Parent Events

        public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e)
        {
            // Only Ctrl+Right toggles the slider, so every other key, and Right without Ctrl, is
            // ignored.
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

        #region TREEMENU

        /// <summary>
        /// Builds a fixed menu under a single System root. Image keys such as Folder and Jobs must
        /// match the names given to imageList1 in InitializeComponent. Children of Configuration,
        /// Security and Policy are added by looking those parents up by key, so each parent must be
        /// added first. Likewise Services must exist before Scheduled Jobs is added beneath it.
        /// </summary>
        private void BuildTree()
        {
            TreeNode t, childNode;
            t = treeMenu.Nodes.Add(SYSTEM, "System", "System", "System");

            childNode = t.Nodes.Add(DATABASE, "Database", "Database", "Database");
            childNode.Tag = DATABASE;
            childNode = t.Nodes.Add(CONFIGURATION, "Configuration", "Folder", "Folder");
            childNode.Tag = CONFIGURATION;
            childNode = t.Nodes.Add(SECURITY, "Security", "Folder", "Folder");
            childNode.Tag = SECURITY;
            childNode = t.Nodes.Add(POLICY, "Policy", "Folder", "Folder");
            childNode.Tag = POLICY;
            childNode = t.Nodes.Add(TERMINALS, "POS Terminals", "Terminals", "Terminals");
            childNode.Tag = TERMINALS;

            childNode = t.Nodes.Add(DATAEXCHANGEDASHBOARD, "Data Exchange", "Folder", "Folder");
            childNode.Tag = DATAEXCHANGEDASHBOARD;
            childNode = t.Nodes[CONFIGURATION].Nodes.Add(SETTINGS, "Settings", "Settings", "Settings");
            childNode.Tag = SETTINGS;
            childNode = t.Nodes[CONFIGURATION].Nodes.Add(LISTS, "Lists", "Lists", "Lists");
            childNode.Tag = LISTS;
            childNode = t.Nodes[CONFIGURATION].Nodes.Add(SERVICES, "Services", "Folder", "Folder");
            childNode.Tag = SERVICES;
            childNode = t.Nodes[CONFIGURATION].Nodes.Add(VFDSETTINGS, "VFDSettings", "VFDSettings", "VFDSettings");
            childNode.Tag = VFDSETTINGS;

            childNode = t.Nodes[SECURITY].Nodes.Add(USERS, "Users", "Users", "Users");
            childNode.Tag = USERS;
            childNode = t.Nodes[SECURITY].Nodes.Add(ROLES, "Roles", "Roles", "Roles");
            childNode.Tag = ROLES;

            childNode = t.Nodes[POLICY].Nodes.Add(MASTERPOLICY, "Master Policy", "Policies", "Policies");
            childNode.Tag = MASTERPOLICY;
            childNode = t.Nodes[POLICY].Nodes.Add(ROLEPOLICY, "Role Policies", "Policies", "Policies");
            childNode.Tag = ROLEPOLICY;

            childNode = t.Nodes[CONFIGURATION].Nodes[SERVICES].Nodes.Add(WINJOBS, "Scheduled Jobs", "Jobs", "Jobs");
            childNode.Tag = WINJOBS;

            // The selection handler is attached only after every node has been added and expanded.
            treeMenu.ExpandAll();
            treeMenu.AfterSelect += new TreeViewEventHandler(treeMenu_AfterSelect);
        }

        /// <summary>
        /// Turns the selected node's tag into a view key and swaps that view into the Main region.
        /// The System root has no tag, so the handler returns at once. The folder nodes
        /// Configuration, Security, Policy and Services fall into the default case with an empty
        /// key, so selecting them leaves the current page as it is.
        /// </summary>
        void treeMenu_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                if (e.Node.Tag == null) return;
                string tag = e.Node.Tag.ToString();
                string strViewKey = "";

                switch (tag)
                {   
                    case SETTINGS:
                        strViewKey = "AppSettings";
                        break;

                    case LISTS:
                        strViewKey = "Lists";
                        break;

                    case VFDSETTINGS:
                        strViewKey = "VFDSettings";
                        break;

                    case WINJOBS:
                        strViewKey = "ServiceConfig";
                        break;
                    
                    case TERMINALS:
                        strViewKey = "Terminal";
                        break;

                    case DATABASE:
                        strViewKey = "NPOSDatabaseInfo";
                        break;

                    case USERS:
                        strViewKey = "AppUserList";
                        break;
                    
                    case ROLES:
                        strViewKey = "SecurityRoleList";
                        break;

                    case MASTERPOLICY:
                        strViewKey = "MasterPolicy";
                        break;

                    case ROLEPOLICY:
                        strViewKey = "LocalPolicyList";
                        break;

                    case DATAEXCHANGEDASHBOARD:
                        strViewKey = "DataExchange";
                        break;

                    default:
                        strViewKey = "";
                        break;
                }

                if (string.IsNullOrEmpty(strViewKey)) return;

                // Removes the currently active page, if there is one, before the newly selected
                // view is loaded.
                ViewPart vp = RegionManager.Instance.GetRegion(RegionNames.AdminRegions.Main).GetActiveView();
                if (vp != null)
                    RegionManager.Instance.GetRegion(RegionNames.AdminRegions.Main).RemoveView(vp.RegisteredName);

                // The view is resolved from the container by its key and added only when Main does
                // not already hold one under that key. ShowView then runs in either case.
                if (!RegionManager.Instance.GetRegion(RegionNames.AdminRegions.Main).ContainsView(strViewKey))
                {
                    ViewPart svp;
                    // AppSettings is the only view resolved with a constructor parameter override,
                    // supplied for the parameter named jobName.
                    if (strViewKey == "AppSettings")
                        svp = VeldeBex.Unity.Instance.Resolve<ViewPart>(strViewKey, new Microsoft.Practices.Unity.ParameterOverride("jobName", ""));
                    else
                        svp = VeldeBex.Unity.Instance.Resolve<ViewPart>(strViewKey);
                    RegionManager.Instance.GetRegion(RegionNames.AdminRegions.Main).AddView(svp, strViewKey);
                }
                RegionManager.Instance.GetRegion(RegionNames.AdminRegions.Main).ShowView(strViewKey);
            }
            catch (Exception ex)
            {
                // Any error goes to the WinFormUIPolicy exception policy. When that policy asks
                // for a rethrow, the bare throw keeps the original stack trace.
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        #endregion

        private void btnSliderControl_Click(object sender, EventArgs e)
        {
            // Raises the same toggle as Ctrl+Right, passing a GlobalEventArgs that carries null.
            OnSliderControlToggle(this, new GlobalEventArgs(null));
        }


        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components owns imageList1, which was created with it as its container, so disposing
            // it releases the image list.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout places the tree in the left split panel and panelAdminPages in the right
        /// one, with a 25-pixel header panel docked on top. The image key names set here are the
        /// ones BuildTree refers to when it adds nodes.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NPOSAdministration));
            System.Drawing.Drawing2D.Blend blend1 = new System.Drawing.Drawing2D.Blend();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.c1MenuCommands = new C1.Win.C1Command.C1CommandHolder();
            this.c1CommandMenu1 = new C1.Win.C1Command.C1CommandMenu();
            this.c1CommandLink5 = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandLink2 = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandLink4 = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandLink6 = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandLink8 = new C1.Win.C1Command.C1CommandLink();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.treeMenu = new System.Windows.Forms.TreeView();
            this.panelAdminPages = new System.Windows.Forms.Panel();
            this.panelAdminTop = new System.Windows.Forms.Panel();
            this.c1Sizer2 = new C1.Win.C1Sizer.C1Sizer();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.c1MenuCommands)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panelAdminTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1Sizer2)).BeginInit();
            this.c1Sizer2.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "System");
            this.imageList1.Images.SetKeyName(1, "Settings");
            this.imageList1.Images.SetKeyName(2, "Users");
            this.imageList1.Images.SetKeyName(3, "Policies");
            this.imageList1.Images.SetKeyName(4, "Services");
            this.imageList1.Images.SetKeyName(5, "Lists");
            this.imageList1.Images.SetKeyName(6, "Security");
            this.imageList1.Images.SetKeyName(7, "Folder");
            this.imageList1.Images.SetKeyName(8, "Terminals");
            this.imageList1.Images.SetKeyName(9, "Roles");
            this.imageList1.Images.SetKeyName(10, "Database");
            this.imageList1.Images.SetKeyName(11, "Jobs");
            this.imageList1.Images.SetKeyName(12, "VFDSettings");
            // 
            // c1MenuCommands
            // 
            this.c1MenuCommands.Commands.AddRange(new C1.Win.C1Command.C1Command[] {
            this.c1CommandMenu1});
            this.c1MenuCommands.Owner = this;
            // 
            // c1CommandMenu1
            // 
            this.c1CommandMenu1.CommandLinks.AddRange(new C1.Win.C1Command.C1CommandLink[] {
            this.c1CommandLink5});
            this.c1CommandMenu1.HideNonRecentLinks = false;
            this.c1CommandMenu1.Name = "c1CommandMenu1";
            this.c1CommandMenu1.Text = "New Command";
            this.c1CommandMenu1.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2010Blue;
            // 
            // c1CommandLink5
            // 
            this.c1CommandLink5.Text = "New Command";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 25);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.treeMenu);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.panelAdminPages);
            this.splitContainer1.Size = new System.Drawing.Size(905, 514);
            this.splitContainer1.SplitterDistance = 172;
            this.splitContainer1.TabIndex = 15;
            // 
            // treeMenu
            // 
            this.treeMenu.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeMenu.ImageIndex = 0;
            this.treeMenu.ImageList = this.imageList1;
            this.treeMenu.ItemHeight = 19;
            this.treeMenu.Location = new System.Drawing.Point(0, 0);
            this.treeMenu.Name = "treeMenu";
            this.treeMenu.SelectedImageIndex = 0;
            this.treeMenu.Size = new System.Drawing.Size(172, 514);
            this.treeMenu.TabIndex = 0;
            // 
            // panelAdminPages
            // 
            this.panelAdminPages.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelAdminPages.Location = new System.Drawing.Point(0, 0);
            this.panelAdminPages.Name = "panelAdminPages";
            this.panelAdminPages.Padding = new System.Windows.Forms.Padding(0, 6, 0, 0);
            this.panelAdminPages.Size = new System.Drawing.Size(729, 514);
            this.panelAdminPages.TabIndex = 2;
            // 
            // panelAdminTop
            // 
            this.panelAdminTop.Controls.Add(this.c1Sizer2);
            this.panelAdminTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelAdminTop.Location = new System.Drawing.Point(0, 0);
            this.panelAdminTop.Name = "panelAdminTop";
            this.panelAdminTop.Size = new System.Drawing.Size(905, 25);
            this.panelAdminTop.TabIndex = 1;
            // 
            // c1Sizer2
            // 
            this.c1Sizer2.BackColor = System.Drawing.Color.SkyBlue;
            this.c1Sizer2.Controls.Add(this.label1);
            this.c1Sizer2.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // c1Sizer2.Gradient.Blend
            // 
            blend1.Factors = new float[] {
        0F,
        1F};
            blend1.Positions = new float[] {
        0F,
        1F};
            this.c1Sizer2.Gradient.Blend = blend1;
            this.c1Sizer2.Gradient.BackColor2 = System.Drawing.Color.WhiteSmoke;
            this.c1Sizer2.Gradient.Mode = C1.Win.C1Sizer.GradientMode.Horizontal;
            this.c1Sizer2.GridDefinition = "68:False:False;\t99.1160220994475:False:False;";
            this.c1Sizer2.Location = new System.Drawing.Point(0, 0);
            this.c1Sizer2.Margin = new System.Windows.Forms.Padding(0);
            this.c1Sizer2.Name = "c1Sizer2";
            this.c1Sizer2.Size = new System.Drawing.Size(905, 25);
            this.c1Sizer2.TabIndex = 0;
            this.c1Sizer2.Text = "c1Sizer2";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(0, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(207, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "TORDARIX POS Server Administration";
            // 
            // NPOSAdministration
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.panelAdminTop);
            this.Name = "NPOSAdministration";
            this.Size = new System.Drawing.Size(905, 539);
            ((System.ComponentModel.ISupportInitialize)(this.c1MenuCommands)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.panelAdminTop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1Sizer2)).EndInit();
            this.c1Sizer2.ResumeLayout(false);
            this.c1Sizer2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion Component Designer generated code
    }
}
