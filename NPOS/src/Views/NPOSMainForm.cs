/*
 * Runs the main shell window of the point-of-sale application. The constructor registers the
 * form's panels and docking tab as named UI regions and fills the status bar. Load then opens the
 * administration, back-office or terminal screen that the user's rights and the terminal's mode
 * allow. Every Show method runs a once-only Perform...Checks gate that throws BLLException to
 * block entry, and the load and click handlers pass such exceptions to the WinFormUIPolicy
 * exception policy. The terminal gates also compare backup locations, verify the last sync backup
 * and publish CRM integration settings into AppContext for later screens. Exiting or closing the
 * form removes the hosted views and logs the user out through POSLicenseHelper.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Xml;
using Microsoft.Win32;

using VeldeBex;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Controls;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Core;
using VeldeBex.Security;
using VeldeBex.Security.Business;
using VeldeBex.Security.UI.WinForm;
using VeldeBex.EventBroker;

using Common.Alerts.UI;
using Common.Types.ReportLayout;
using Common.Types.DataSync;
using Common.DataSync.Business;
using Common.DataSync.DataAccess.SQL;

using NPOS.LicenseHelper;
using IXLEDEX.Common;
using NPOS.Types.Terminal;
using NPOS.Types.Settlement;
using NPOS.Types.MyStore;
using NPOS.Types.MOP;
using NPOS.Types.RegionNames;
using NPOS.Types.DocNumberingScheme;
using IXLEDEX.Terminal.Business;
using IXLEDEX.Security.Business;
using IXLEDEX.POS.Terminal.Business;

using Microsoft.Practices.Unity;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using C1.Win.C1Command;
using C1.Win.C1Ribbon;
using C1.Win.C1Input;
using DBBackupSQL = DBBackup.SQL;
using Quartz;
using AppContext = VeldeBex.AppContext;
using AlertManager = Common.Alerts.UI.WinForm.AlertManager;
using TerminalInfo = NPOS.Types.Terminal.TerminalInfo;
using NPOSDBBackupChecker = IXLEDEX.Common.NPOSDBBackupChecker;


namespace NPOSMain.Views
{
    public partial class NPOSMainForm : CompositeUIFormBase
    {
        #region Constants
        /// <summary>
        /// Region key for the POS view and also the Unity registration name that ShowPOS resolves,
        /// so both must stay in step with the container setup. It is also the text put on btnPOS in
        /// POS mode.
        /// </summary>
        private const string POSUI = "POS";
        /// <summary>
        /// Region key and Unity registration name for the delivery-slip view, used only when the
        /// terminal's POSMode is DS.
        /// </summary>
        private const string DELIVERYSLIPUI = "DELIVERYSLIP";
        /// <summary>
        /// The administration and back-office views are created with new rather than resolved, so
        /// these two names serve only as keys in the Main region.
        /// </summary>
        private const string ADMINUI = "ADMIN";
        private const string BACKOFFICEUI = "BACKOFFICE";
        private const string PASSWORDCHANGEUI = "PASSWORDCHANGEUI";
        #endregion

        #region Private members
        /// <summary>
        /// Lock dialog; btnLock_Click replaces this instance with a fresh one on every lock and
        /// disposes it and nulls the field once the dialog returns.
        /// </summary>
        LockScreen uiLock;

        /// <summary>
        /// Hidden form that backs the RootUIWindow region; it is centred on screen so views shown
        /// through that region start centred.
        /// </summary>
        private System.Windows.Forms.Form systemModalForm;

        /// <summary>
        /// Created on first open and reused afterwards, so the administration and back-office
        /// screens keep their state for the rest of the form's life.
        /// </summary>
        private NPOSAdministration _adminUI;
        private NPOSBackOffice _backOfficeUI;

        /// <summary>
        /// Shared by POS and collection-centre modes; resolved once from Unity under POSUI and then
        /// reused.
        /// </summary>
        private ViewPart _posUI;

        /// <summary>
        /// Resolved from Unity under DELIVERYSLIPUI, and only in delivery-slip mode.
        /// </summary>
        private ViewPart _deliverySlipUI;

        /// <summary>
        /// User captured when the form is built; ShowAdmin and ShowBackOffice compare it with the
        /// current AppContext.User and refuse entry when another user now holds the session.
        /// btnExit_Click and FormClosing read its UserId for license logout.
        /// </summary>
        private NPOSUser _loginUser;

        /// <summary>
        /// Each flag is set only after its Perform...Checks method returns without throwing. A
        /// check that fails therefore runs again on the next attempt, while one that passed is not
        /// repeated for this form's lifetime.
        /// </summary>
        bool _adminChecksPassed = false;
        bool _backOfficeChecksPassed = false;
        bool _posChecksPassed = false;
        bool _deliverySlipChecksPassed = false;
        bool _collectionCenterChecksPassed = false;

        /// <summary>
        /// Terminal record for this machine, loaded in NPOSMainForm_Load. Several check methods
        /// read IsServer from this field instead of their parameter, so they rely on Load having
        /// run first.
        /// </summary>
        private TerminalInfo _terminalInfo;

        /// <summary>
        /// Folder where full backups are expected: either ApplicationPath\Backup\ or the
        /// PrimaryBackupPath app setting. The check methods compare it with the folder of the last
        /// recorded full backup.
        /// </summary>
        private string _primaryBackupPath;
        /// <summary>
        /// Raw PrimaryBackupPath app setting; it stays null when that key is absent from the
        /// configuration.
        /// </summary>
        private string _alternatePrimaryBackupPathFromConfig;

        private ICurrentTerminal _currentTerminal;
        private IXLEDEX.POSSessionManager.Business.IPOSSessionManagerModel _posSessionManager;

        #endregion

        #region Constructor
        /// <summary>
        /// Requires AppContext.User to hold an NPOSUser and Program._myStoreInfo to be loaded
        /// before the form is built, because both are read here without checks. The order matters:
        /// the regions must exist before any Show method adds a view to them.
        /// </summary>
        public NPOSMainForm()
        {
            InitializeComponent();

            // The root window region needs a real Form to host its views; this one is not shown
            // here, only handed to the region manager.
            systemModalForm = new System.Windows.Forms.Form();
            systemModalForm.StartPosition = FormStartPosition.CenterScreen;

            // The main form is given to the region manager before any region is registered.
            RegionManager.Instance.SetMainForm(this);
            RegionManager.Instance.RegisterRegion(SystemRegions.RootUIWindow, systemModalForm);

            // Views added to the root region are given window-modal behavior by the factory.
            RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).AddBehavior(
                RegionBehaviorFactory.CreateWindowModalBehavior(true));
            
            // The left docking tab, the fill panel and the bottom status panel become the Left,
            // Main and Bottom regions. ShowViewPartInMainRegion and RemoveViewPartFromMainRegion
            // rely on Main being registered here.
            RegionManager.Instance.RegisterRegion(NPOS.Types.RegionNames.BaseRegions.Left, c1DockingTab1);
            RegionManager.Instance.RegisterRegion(NPOS.Types.RegionNames.BaseRegions.Main, panelMain);
            RegionManager.Instance.RegisterRegion(NPOS.Types.RegionNames.BaseRegions.Bottom, panelBottom);
            // F12 on the form reports the focused control through ShowActiveControlName.
            this.KeyUp += new KeyEventHandler(NPOSMainForm_KeyUp);

            //add slider  event subscribe portion
            ApplicationEventBroker.Instance.RegisterSubscriber("SliderControlToggle",
                new EventHandler<GlobalEventArgs>(HandleSliderControlToggle));

            // Created up front; btnLock_Click replaces it before each use.
            uiLock = new LockScreen();

            // Captured once, so later checks against AppContext.User compare with the user who was
            // logged in when the form was built.
            _loginUser = (NPOSUser)AppContext.User;

            ribbonLabel1.Text = "User:  " + _loginUser.UserFullName;
            // Login time is formatted with the application's long date-time format setting.
            ribbonLabel2.Text = "Logged in at :  " + AppContext.LoginDate.ToString(AppContext.LongDateTimeFormat);
            ribbonLabel3.Text = "TORDARIX POS version " + Program.SWVersion + ", HO compatibility: " + Program.CP;
            // Window title joins the application name and the store name with " - ".
            this.Text = AppContext.ApplicationName  + " - "+ Program._myStoreInfo.StoreName;


            // Every button on the strip except the hidden one gets the same KeyDown handler, so
            // Escape slides the page away from whichever button has focus.
            btnAdmin.KeyDown += new KeyEventHandler(ApplicationAreaButtons_KeyDown);
            btnBackOffice.KeyDown += new KeyEventHandler(ApplicationAreaButtons_KeyDown);
            btnChangePwd.KeyDown += new KeyEventHandler(ApplicationAreaButtons_KeyDown);
            btnExit.KeyDown += new KeyEventHandler(ApplicationAreaButtons_KeyDown);
            btnPOS.KeyDown += new KeyEventHandler(ApplicationAreaButtons_KeyDown);
            btnSlide.KeyDown += new KeyEventHandler(ApplicationAreaButtons_KeyDown);
            btnLock.KeyDown += new KeyEventHandler(ApplicationAreaButtons_KeyDown);

            // Default backup folder; for example, with ApplicationPath C:\Pos this gives
            // C:\Pos\Backup.
            _primaryBackupPath = Path.Combine(AppContext.ApplicationPath, @"Backup");

            // Reads the override only when the key exists, since reading a missing key from the
            // settings collection would return no element.
            if (AppContext.AppSettings.Settings.AllKeys.Contains("PrimaryBackupPath"))
                _alternatePrimaryBackupPathFromConfig = AppContext.AppSettings.Settings["PrimaryBackupPath"].Value;

            // A non-empty configured value replaces the default exactly as written; otherwise a
            // backslash is appended, giving C:\Pos\Backup\ in the example. The last-backup path
            // built in the check methods always ends in a backslash, so a configured value matches
            // it only when it also ends in one.
            if (!(String.IsNullOrEmpty(_alternatePrimaryBackupPathFromConfig)))
                _primaryBackupPath = _alternatePrimaryBackupPathFromConfig;
            else
                _primaryBackupPath += @"\";


        }
        #endregion

        #region Private methods
        /// <summary>
        /// When the form's active control is itself a container, descends to the innermost focused
        /// container and shows that container's active control. Example: form, then a user control,
        /// then a text box named txtQty gives "Current control: txtQty". Returns without a message
        /// when the deepest container has nothing focused.
        /// </summary>
        private void ShowActiveControlName()
        {
            ContainerControl ctl;
            Control ctlControl;

            if (typeof(ContainerControl).IsAssignableFrom(ActiveControl.GetType()))
            {
                ctl = GetDeepestContainerControl((ContainerControl)ActiveControl);
                ctlControl = ctl.ActiveControl;
            }
            else
            {
                ctlControl = ActiveControl;
            }

            if (ctlControl == null)
                return;

            MessageBox.Show("Current control: " + ctlControl.Name);
        }

        /// <summary>
        /// Recursive walk down ActiveControl. It stops and returns the current container when that
        /// container has no active control or when its active control is not a ContainerControl.
        /// Otherwise it recurses into the active child, so nested user controls are followed to any
        /// depth.
        /// </summary>
        private ContainerControl GetDeepestContainerControl(ContainerControl containerCtl)
        {
            bool isParentContainer = false;
            if (containerCtl.ActiveControl == null)
                return containerCtl;

            isParentContainer = typeof(ContainerControl).IsAssignableFrom(containerCtl.ActiveControl.GetType());
            if (isParentContainer)
                return GetDeepestContainerControl((ContainerControl)containerCtl.ActiveControl);
            else
                return containerCtl;

        }

        /// <summary>
        /// Adds the view to Main under viewName only the first time and then shows it. Later calls
        /// reuse the view already registered under that name, so the same instance stays on screen
        /// across repeated clicks.
        /// </summary>
        private void ShowViewPartInMainRegion(ViewPart view, string viewName)
        {
            if (!RegionManager.Instance.GetRegion(BaseRegions.Main).ContainsView(viewName))
            {
                RegionManager.Instance.GetRegion(BaseRegions.Main).AddView(view, viewName);
            }

            RegionManager.Instance.GetRegion(BaseRegions.Main).ShowView(viewName);
        }

        /// <summary>
        /// The ContainsView guard lets FormClosing call this for screens that were never opened.
        /// </summary>
        private void RemoveViewPartFromMainRegion(string viewName)
        {
            if (RegionManager.Instance.GetRegion(BaseRegions.Main).ContainsView(viewName))
            {
                RegionManager.Instance.GetRegion(BaseRegions.Main).RemoveView(viewName, true);
            }
        }

        private void ShowViewPartInSystemModalWindowsRegion(ViewPart view, string viewName)
        {
            if (!RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ContainsView(viewName))
            {
                RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).AddView(view, viewName);
            }

            RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ShowView(viewName);
        }

        /// <summary>
        /// Opens the administration screen after the switched-user check and the once-only admin
        /// gate. A BLLException from the gate propagates to the caller's exception policy, and the
        /// view is not shown.
        /// </summary>
        private void ShowAdmin()
        {


            // Compares the user captured at construction with the current session user. A mismatch
            // shows the switched-user warning and opens nothing.
            if (_loginUser.UserId != ((NPOSUser)AppContext.User).UserId)
            {
                WindowsHelper.ShowMessage(string.Format(AppContext.ResourceManager.GetString("NPOSMain_SwitchedUser")),
                    MessageBoxIcon.Warning);
                return;
            }

            // PerformAdminChecks throws to block. The flag is then left false and the view is not
            // created, so the gate runs again on the next attempt.
            if (!_adminChecksPassed)
            {
                PerformAdminChecks();
                _adminChecksPassed = true;
            }

            if (_adminUI == null)
                _adminUI = new NPOSAdministration();

            // Turns the back-office menu off while administration is in front; ShowBackOffice
            // turns it back on.
            if (_backOfficeUI != null)
                _backOfficeUI.SetMenuState(false);

            ShowViewPartInMainRegion(_adminUI, ADMINUI);
        }

        /// <summary>
        /// Opens the back-office screen after the backup-consistency, switched-user and once-only
        /// back-office checks, in that order. The shared view is created on first use and its menu
        /// is enabled before it is shown.
        /// </summary>
        private void ShowBackOffice()
        {


            // Outside a debugger, entry is refused whenever AppContext reports a bool setting
            // named IsBackupConsistent. The refusal shows an error message and returns without
            // throwing.
            if (!Debugger.IsAttached)
            {
                if (AppContext.HasSettings<bool>("IsBackupConsistent"))
                {
                    WindowsHelper.ShowMessage("Invalid backup detected.Can not open backoffice", MessageBoxIcon.Error);
                    return;
                }
            }


            if (_loginUser.UserId != ((NPOSUser)AppContext.User).UserId)
            {
                WindowsHelper.ShowMessage(string.Format(AppContext.ResourceManager.GetString("NPOSMain_SwitchedUser")),
                    MessageBoxIcon.Warning);
                return;
            }

            // Runs only until the first success; a throw leaves the flag false for a later retry.
            if (!_backOfficeChecksPassed)
            {
                PerformBackOfficeChecks();
                _backOfficeChecksPassed = true;
            }

            if (_backOfficeUI == null)
                _backOfficeUI = new NPOSBackOffice();

            // Re-enables the back-office menu that ShowAdmin and ShowPOS switch off.
            _backOfficeUI.SetMenuState(true);

            ShowViewPartInMainRegion(_backOfficeUI, BACKOFFICEUI);
        }

        /// <summary>
        /// Opens the screen for the terminal's POS mode. POS and collection-centre modes share the
        /// POSUI view, while delivery-slip mode has its own view. Each mode keeps its own once-only
        /// check flag, so gates passed in one mode say nothing about another.
        /// </summary>
        private void ShowPOS(TerminalInfo terminalInfo)
        {
            // Same backup-consistency refusal as back office, skipped under a debugger.
            if (!Debugger.IsAttached)
            {
                if (AppContext.HasSettings<bool>("IsBackupConsistent"))
                {
                    WindowsHelper.ShowMessage("Invalid backup detected.Can not open POS", MessageBoxIcon.Error);
                    return;
                }
            }

            // Re-reads the terminal record by machine name so that a mode change made after login
            // can be detected below.
            TerminalInfo latestTermainalInfo = TerminalInfo.Get(Environment.MachineName);
            POSSessionInfo posSessioninfo;
            if (AppContext.HasSettings<POSSessionInfo>("SessionInfo"))
                posSessioninfo = POSSessionInfo.Get(AppContext.GetSetting<POSSessionInfo>("SessionInfo").POSSessionId);
            else
                posSessioninfo = POSSessionInfo.Get(0);

            // Example: the terminal was in POS mode at load, but the stored record now says DS.
            // The user gets an error and must log in again, because the view choice and the button
            // text come from the mode read at load.
            if (terminalInfo.POSMode != latestTermainalInfo.POSMode)
            {
                WindowsHelper.ShowMessage(
                    "POS mode of the current terminal has been changed after login. Please re-login to enter the desired POS mode.",
                    MessageBoxIcon.Error);
                return;
            }

            // POS mode: the full POS gate, then the POS view is resolved from Unity on first use.
            if (terminalInfo.POSMode == POSMode.POS)
            {
                if (!_posChecksPassed)
                {
                    PerformPOSChecks(terminalInfo);
                    _posChecksPassed = true;
                }

                if (_posUI == null)
                    _posUI = VeldeBex.Unity.Instance.Resolve<ViewPart>(POSUI);
            }

            // Delivery-slip mode runs its own gate and resolves its separate view.
            if (terminalInfo.POSMode == POSMode.DS)
            {
                if (!_deliverySlipChecksPassed)
                {
                    PerformDeliverySlipChecks(terminalInfo);
                    _deliverySlipChecksPassed = true;
                }

                if (_deliverySlipUI == null)
                    _deliverySlipUI = VeldeBex.Unity.Instance.Resolve<ViewPart>(DELIVERYSLIPUI);
            }

            // Collection-centre mode runs its own gate but resolves the same POSUI view as POS
            // mode, sharing _posUI.
            if (terminalInfo.POSMode == POSMode.CC)
            {
                if (!_collectionCenterChecksPassed)
                {
                    PerformCollectionCenterChecks(terminalInfo);
                    _collectionCenterChecksPassed = true;
                }

                if (_posUI == null)
                    _posUI = VeldeBex.Unity.Instance.Resolve<ViewPart>(POSUI);
            }



            // The back-office menu is switched off whenever a terminal screen takes over Main.
            if (_backOfficeUI != null)
                _backOfficeUI.SetMenuState(false);


            // Delivery-slip mode shows its own view; every other mode shows the view registered as
            // POSUI.
            if (terminalInfo.POSMode == POSMode.DS)
                ShowViewPartInMainRegion(_deliverySlipUI, DELIVERYSLIPUI);
            else
                ShowViewPartInMainRegion(_posUI, POSUI);
        }

        /// <summary>
        /// Opens the password dialog modally for the name of the current thread principal and waits
        /// until it closes.
        /// </summary>
        private void ShowPasswordChange()
        {
            ChangePasswordUI pwdChangeUI = new ChangePasswordUI(Thread.CurrentPrincipal.Identity.Name);

            pwdChangeUI.ShowDialog();
        }

        /// <summary>
        /// Gate for POS mode, run in a fixed order. The first failing check logs and throws
        /// BLLException, so every later check and the CRM settings at the end are skipped. On
        /// server terminals it also inserts or deletes alert 1007 as a side effect. The blocking
        /// checks cover rights, service installation, pending settlements, backups, terminal setup,
        /// payment methods, report layouts, a store field and the numbering scheme; the CRM checks
        /// at the end only record settings.
        /// </summary>
        private void PerformPOSChecks(TerminalInfo terminalInfo)
        {
            Logger.LogToFile("Checking if current user has POS rights...");
            // The rights check comes first, so a user without POS rights never reaches the
            // database queries below.
            if (!((NPOSUser)(AppContext.User)).HasPOSRights())
            {
                Logger.LogToFile(string.Format(AppContext.ResourceManager.GetString("NPOSMain_NoRightsToPOS")));

                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("NPOSMain_NoRightsToPOS")));
            }

            // Skipped under a debugger. Entry is blocked when TerminalModel reports the service
            // installed on more than one terminal.
            if (!Debugger.IsAttached)
            {
                if (TerminalModel.IsServiceInstalledInMultipleTerminal())
                {
                    Logger.LogToFile(string.Format(AppContext.ResourceManager.GetString("NPOSMain_MultipleServiceInstalled")));

                    throw new BLLException(string.Format(AppContext.ResourceManager.GetString("NPOSMain_MultipleServiceInstalled")));
                }
            }

            DateTime CurDate = AppContext.CurrentDate;

            ISettlementDataAccess _settlementDataAccess = VeldeBex.Unity.Instance.Resolve<ISettlementDataAccess>();
            IMyStoreDataAccess _dataAccessobj = VeldeBex.Unity.Instance.Resolve<IMyStoreDataAccess>();
            TimeSpan datediff = new TimeSpan();
            // Threshold in days from the policy settings; Convert.ToInt32 requires the stored
            // setting to be numeric.
            int SettlementThreshold = Convert.ToInt32(PolicySettingReader.Read("PendingSettlementThreshold"));
            string Filter;
            Filter = "Status = 'S'";
            // Latest settlement date among rows with Status 'S'. Rows[0] is read without a count
            // check, relying on the MAX aggregate to return one row.
            DataSet _dataSet = _settlementDataAccess.GetSettlements(new ColumnList("MAX(StlmFor) as StlmFor"), new
                                                     FilterCriteria(Filter), null);
            // With no settled row the MAX is null, so the gap is measured from the store's
            // OperationStartDate instead. A null date there falls back to CurDate, which gives a
            // gap of zero.
            if (_dataSet.Tables[0].Rows[0]["StlmFor"] == System.DBNull.Value)
            {
                DataSet _myStore = _dataAccessobj.GetMyStore(new ColumnList("OperationStartDate"), null, null);
                datediff = (CurDate - DBValueToCLRConverter.ToDateTime(_myStore.Tables[0].Rows[0]["OperationStartDate"], CurDate));

            }
            else
                datediff = (CurDate - DBValueToCLRConverter.ToDateTime(_dataSet.Tables[0].Rows[0]["StlmFor"], CurDate));
            // Example: threshold 3 and last settlement 5 days before CurDate give Days = 5 > 3, so
            // entry is blocked. A gap of exactly 3 days passes. Days drops partial days, so 3 days
            // and 20 hours also passes.
            if (datediff.Days > SettlementThreshold)
            {
                Logger.LogToFile(string.Format(AppContext.ResourceManager.GetString("Generic_RestrictedBySettlementThreshold"), SettlementThreshold));

                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("Generic_RestrictedBySettlementThreshold"), SettlementThreshold), InformationType.Error);
            }

           
            // Reads the field loaded in NPOSMainForm_Load, not the terminalInfo parameter.
            bool _IsServer = _terminalInfo.IsServer;
            bool _isAlternateBackupRequiredForServer = AppContext.AppSettings.Settings.AllKeys.Contains("PrimaryBackupPath");


            if (!Debugger.IsAttached)
            {
                string errorMsg = string.Empty;
                // Equivalent to "PrimaryBackupPath key absent, or this terminal is a server". So
                // when an alternate backup path is configured, only server terminals run
                // NPOSDBBackupChecker. The checker's error text becomes the exception message.
                if ((!_isAlternateBackupRequiredForServer) || ((_isAlternateBackupRequiredForServer) && (_IsServer)))
                {
                    if (!NPOSDBBackupChecker.IsCorrectBackupFound(out errorMsg))
                        throw new BLLException(errorMsg);
                }



            }

            Logger.LogToFile("Checking if current terminal initial is not null...");
            // A terminal initial must be set; null and empty are both rejected.
            if (string.IsNullOrEmpty(terminalInfo.Initial))
            {
                Logger.LogToFile(string.Format(AppContext.ResourceManager.GetString("NPOSMain_TerminalInitialNotDefined")));

                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("NPOSMain_TerminalInitialNotDefined")));
            }

            Logger.LogToFile("Checking if default stock point is defined for current terminal...");
            // The default stock point id is nullable and must be set before sales can be posted to
            // a stock point.
            if (terminalInfo.POSStockPointId == null)
            {
                Logger.LogToFile(string.Format(AppContext.ResourceManager.GetString("NPOSMain_StockPointNotDefined")));

                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("NPOSMain_StockPointNotDefined")));
            }

            Logger.LogToFile("Checking if document numbering scheme is attached to the current for POS...");
            // POS mode needs the invoice numbering scheme; delivery-slip mode checks a separate
            // field.
            if (terminalInfo.DocNumberingSchemeId == null)
            {
                Logger.LogToFile(string.Format(AppContext.ResourceManager.GetString("NPOSMain_DocNumberingSchemeNotDefined")));

                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("NPOSMain_DocNumberingSchemeNotDefined")));
            }

            Logger.LogToFile("Checking if at least one MOP is present...");
            IMOPDataAccess _mopDataAccess = VeldeBex.Unity.Instance.Resolve<IMOPDataAccess>();
            // Any method-of-payment row is enough; no filter is applied.
            if (_mopDataAccess.GetMOPs(null, null, null).Tables[0].Rows.Count == 0)
            {
                Logger.LogToFile(string.Format(AppContext.ResourceManager.GetString("NPOSMain_MOPNotPresent")));

                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("NPOSMain_MOPNotPresent")));
            }

            Logger.LogToFile("Checking if report layout is assigned to this terminal...");
            // When no invoice layout is assigned, active (Extinct = 0) INVOICE layouts are
            // counted. If any exist, entry is blocked until one is assigned. If none exist, only a
            // warning is shown and entry continues, because there is nothing to assign.
            if (!terminalInfo.POSReportSettings.ReportLayout.HasValue)
            {
                IReportLayoutDataAccess _reportDataAccessObj = VeldeBex.Unity.Instance.Resolve<IReportLayoutDataAccess>();
                DataSet dsReportLayout = _reportDataAccessObj.GetLayout(null, new FilterCriteria("UPPER(Category) = 'INVOICE' AND Extinct = 0"), null);
                int layoutCount = dsReportLayout.Tables[0].Rows.Count;

                if (layoutCount > 0)
                    throw new BLLException(string.Format(AppContext.ResourceManager.GetString("NPOSMain_ReportLayoutNotAssignedBlock")));

                WindowsHelper.ShowMessage(string.Format(AppContext.ResourceManager.GetString("NPOSMain_ReportLayoutNotAssignedWarn")), MessageBoxIcon.Warning);

                Logger.LogToFile("No report layout is available. So we are not checking whether report layout is assigned to this terminal...");
            }


            bool isEasyRewardsSettingForStoreData = Convert.ToString(PolicySettingReader.Read("ThirdPartyLoyalty")) == "Easy Rewardz Direct" ? true : false;
            bool isEMRSettingForStoreData = Convert.ToString(PolicySettingReader.Read("ThirdPartyLoyalty")) == "Easemyretail (EMR)" ? true : false;

            if (isEasyRewardsSettingForStoreData && isEMRSettingForStoreData)
            {
                Logger.LogToFile(string.Format("EasyRewardz and EMR both can not be configured simultaneously"));
                throw new BLLException(string.Format("EasyRewardz and EMR both can not be configured simultaneously"));
            }


            // Folder of the last full backup with a trailing backslash, or empty when no full
            // backup is recorded.
            string lastFullBackupMediaPath = string.Empty;

            DBBackupSQL.BackupDataAccess _backupDataAccess = new DBBackupSQL.BackupDataAccess();
            // Takes the first row of the last full backup set, then the first media-family row of
            // that set's media set. The folder of that row's physical_device_name plus a backslash
            // becomes the path; for example, D:\Bkp\Full_01.bak gives D:\Bkp\.
            DBBackup.Business.BackupDBCollection.BackupSetDataTable dtLastFullBackupInfo = _backupDataAccess.GetLastFullBackupSetInfo();

            if (dtLastFullBackupInfo.Rows.Count == 0)
            {
                Logger.LogToFile("Last Full backup information NOT FOUND.");
                lastFullBackupMediaPath = "";
            }
            else
            {
                DBBackup.Business.BackupDBCollection.BackupSetRow drLastFullBackup = (DBBackup.Business.BackupDBCollection.BackupSetRow)dtLastFullBackupInfo.Rows[0];

                DBBackup.Business.BackupDBCollection.BackupMediaFamilyDataTable dtBackupMediafamily = new DBBackup.Business.BackupDBCollection.BackupMediaFamilyDataTable();

                dtBackupMediafamily = _backupDataAccess.GetBackupMediaFamilyInfo(new FilterCriteria("media_set_id = " + drLastFullBackup.media_set_id));
                if (dtBackupMediafamily.Rows.Count > 0)
                {
                    string lastFullBackupMediaFilePath = Path.GetDirectoryName(DBValueToCLRConverter.ToString(dtBackupMediafamily.Rows[0]["physical_device_name"], ""));
                    lastFullBackupMediaPath = lastFullBackupMediaFilePath + @"\";
                }
            }

            // GetFullPath resolves relative segments in the expected folder before the comparison
            // and keeps any trailing backslash.
            string currentMediaPath = Path.GetFullPath(_primaryBackupPath);

            if (!Debugger.IsAttached)
            {
                // Outside a debugger and only on server terminals, the two folders are compared
                // ignoring case through ToUpper. A mismatch, including the empty path when no full
                // backup is recorded, inserts alert 1007 and blocks entry. A match deletes that
                // alert, so the alert clears once a full backup is taken in the expected folder.
                if (!(string.IsNullOrEmpty(currentMediaPath)))
                {
                    if (terminalInfo.IsServer)
                    {
                        if (lastFullBackupMediaPath.ToUpper() != currentMediaPath.ToUpper())
                        {
                            string message = string.Format("Last full backup location and current full backup location are not same. \n\nLast backup location '{0}'.\nCurrent backup location '{1}'.\n\nTake a full backup to proceed.", lastFullBackupMediaPath, currentMediaPath);

                            Logger.LogToFile(message);

                            AlertManager.InsertAlert("1007", "SYSTEM", 10, message);



                            throw new BLLException(message);
                        }
                        else
                        {
                            AlertManager.DeleteAlert("1007");
                        }
                    }
                }

                // The sync-backup check runs only in POS mode and only outside a debugger.
                int lastSessionId = 0;
                string strUnsuccessfulSyncMessage = "";

                Logger.LogToFile("Check for last sync backup successful or not...");

                // Blocks when the last completed sync's stored backup status does not match its
                // own session id. The session id goes into both the log and the message so the
                // failing sync can be found.
                if (!IsBackupSuccessfulFromSync(out lastSessionId))
                {
                    Logger.LogToFile("Differential backup is not successful for the last sync, session id " + lastSessionId.ToString());
                    strUnsuccessfulSyncMessage = "Differential backup is not successful for the last sync." +
                        "\r\n(Session id = " + lastSessionId.ToString() + ")." +
                        "\r\nYou need to take a full backup " + ".";
                    throw new BLLException(strUnsuccessfulSyncMessage);
                }
            }


            Logger.LogToFile("Checking if Store.SiteDocIn is null and bill date is >= '1st July,2017'...");
            // Once today's date reaches the fixed cut-over date, the store's SiteDocIN must be
            // non-empty. When the store table returns no row the check is skipped. The comparison
            // uses DateTime.Today, the machine clock, not AppContext.CurrentDate.
            DataSet dsStoreData = _dataAccessobj.GetMyStore(new ColumnList("SiteDocIN"), null, null);
            string strGSTMessage = string.Empty;
            if (dsStoreData.Tables[0].Rows.Count > 0)
            {
                string storeSiteDocIN = DBValueToCLRConverter.ToString(dsStoreData.Tables[0].Rows[0]["SiteDocIN"], "");
                DateTime gstDefineDate = DateTime.ParseExact("20170701", "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture);
                if (DateTime.Today.Date >= gstDefineDate)
                {
                    if (string.IsNullOrEmpty(storeSiteDocIN))
                    {
                        Logger.LogToFile("'SiteDocIN' can not be null from 1st July, 2017 for GST implementation.");
                        strGSTMessage = "'SiteDocIN' can not be null from 1st July, 2017 for GST implementation.";
                        throw new BLLException(strGSTMessage);
                    }
                }
            }
            

            Logger.LogToFile("Checking if DocSchemeId '1000000' is present at store...");
            IDocNumberingSchemeDataAccess _docNumberingSchemeDataAccessObj = VeldeBex.Unity.Instance.Resolve<IDocNumberingSchemeDataAccess>();
            // When any numbering scheme exists, one with DocSchemeId '1000000' must be among them.
            // An empty scheme table passes, and DataTable.Select matches the value as text.
            DataSet dsDocumentNumberingSchemes = _docNumberingSchemeDataAccessObj.GetDocSchemes(new ColumnList("DocSchemeId"), null, null);
            if (dsDocumentNumberingSchemes.Tables[0].Rows.Count > 0)
            {
                if (dsDocumentNumberingSchemes.Tables[0].Select("DocSchemeId = '1000000'").Length == 0)
                {
                    Logger.LogToFile("DocSchemeId '1000000' is mandatory from 1st July, 2017 for GST implementation.");
                    strGSTMessage = "DocSchemeId '1000000' is mandatory from 1st July, 2017 for GST implementation.";
                    throw new BLLException(strGSTMessage);
                }
            }

            // Both integration flags start true and are cleared by the short-code and registry
            // tests below. Whatever they end as, together with the four paths, is stored in
            // AppContext for the screens that follow.
            bool hasNovaCRM = true;
            bool hasCapillaryCRM = true;
            string xmlPath = string.Empty;
            string xmlExePath = string.Empty;
            string capPointXml = string.Empty;
            string capCouponXml = string.Empty;
            string capPointPath = string.Empty;
            string capCouponPath = string.Empty;

            ITerminalDataAccess terDataAccessObj = VeldeBex.Unity.Instance.Resolve<ITerminalDataAccess>();
            // The terminal's CRM short code is matched after trimming and upper-casing, so spacing
            // and letter case in the stored value do not matter.
            string crmShortCode = terDataAccessObj.GetCRMIntegrationShortCode(terminalInfo.TerminalId);

            Logger.LogToFile("Checking for Capillary CRM integration...");

            // A missing short code or any other value switches this integration off without
            // reading the registry.
            if (string.IsNullOrEmpty(crmShortCode) || crmShortCode.Trim().ToUpper() != "CAPILLARY1")
            {
                hasCapillaryCRM = false;
                Logger.LogToFile("Terminal - '" + terminalInfo.TerminalName + "' is not mapped with CAPILLARY CRM software...");
            }
            else
            {
                Logger.LogToFile("Searching for capillary integrationXml file path.");
                // Registry errors are logged and swallowed, so reading the registry never blocks
                // entry to POS.
                try
                {
                    RegistryKey registryKey=null;
                    // On a 64-bit system the key is read under Wow6432Node, where HKLM settings of
                    // 32-bit software are kept.
                    if (SystemInfoGatherer.Is64BitOperatingSystem())
                         registryKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node\Capillary\Intouch");
                    else
                         registryKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Capillary\Intouch");
                    // RegistryKey.ToString returns the full key name beginning with
                    // HKEY_LOCAL_MACHINE, which is the form Registry.GetValue needs below.
                    string registryKeyName = registryKey == null ? "" : registryKey.ToString();

                    if (string.IsNullOrEmpty(registryKeyName))
                    {
                        Logger.LogToFile("Caplilary CRM software is mapped with the terminal " + terminalInfo.TerminalName + ", but no registry key found for Capillary.");
                    }
                    else
                    {
                        xmlPath = (string)Registry.GetValue(registryKeyName, "IntegrationXml", null);
                        xmlExePath = (string)Registry.GetValue(registryKeyName, "InvocationScriptPath", null);

                        Logger.LogToFile("Capillary integration EXE fiie path : " + xmlExePath);
                        Logger.LogToFile("Capillary integration XML fiie path : " + xmlPath);

                        // A missing XML path or a missing script path switches the integration off
                        // and tells the user. The branches are ordered so that when both are
                        // missing, only the combined message is shown.
                        if (string.IsNullOrEmpty(xmlPath) && string.IsNullOrEmpty(xmlExePath))
                        {
                            hasCapillaryCRM = false;
                            Logger.LogToFile("Capillary integration XML file path and EXE file path not found in registry.");
                            WindowsHelper.ShowMessage("Capillary integration XML file path and EXE file path not found in registry, hence Capillary CRM will not work.", MessageBoxIcon.Information, MessageBoxButtons.OK);
                        }
                        else if (string.IsNullOrEmpty(xmlPath))
                        {
                            hasCapillaryCRM = false;
                            Logger.LogToFile("Capillary integration XML file path not found in registry.");
                            WindowsHelper.ShowMessage("Capillary integration XML file path not found in registry, hence Capillary CRM will not work.", MessageBoxIcon.Information, MessageBoxButtons.OK);
                        }
                        else if (string.IsNullOrEmpty(xmlExePath))
                        {
                            hasCapillaryCRM = false;
                            Logger.LogToFile("Capillary integration EXE file path not found in registry.");
                            WindowsHelper.ShowMessage("Capillary integration EXE file path not found in registry, hence Capillary CRM will not work.", MessageBoxIcon.Information, MessageBoxButtons.OK);
                        }


                        // The point and coupon paths use only the folder of their registry values
                        // plus a fixed file name. For example, a Pointxml value of
                        // D:\Crm\In\pts.xml gives D:\Crm\In\Point.xml. A missing value leaves the
                        // path empty.
                        capPointXml = (string)Registry.GetValue(registryKeyName, "Pointxml", null);
                        capCouponXml = (string)Registry.GetValue(registryKeyName, "Couponxml", null);
                        if (!(string.IsNullOrEmpty(capPointXml)))
                            capPointPath = Path.Combine(Path.GetDirectoryName(capPointXml), "Point.xml");
                        if (!(string.IsNullOrEmpty(capCouponXml)))
                            capCouponPath = Path.Combine(Path.GetDirectoryName(capCouponXml), "Coupon.xml");

                        Logger.LogToFile("Capillary integration Points-XML fiie path : " + capPointPath);
                        Logger.LogToFile("Capillary integration Coupon-XML fiie path : " + capCouponPath);
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogError(ex);
                }
            }

            Logger.LogToFile("Checking for NOVA CRM integration...");
            // The second integration is on only when the short code matches its own value. A
            // terminal has one short code, so the two flags cannot both stay true.
            if (string.IsNullOrEmpty(crmShortCode) || crmShortCode.Trim().ToUpper() != "PINELNOVA1")
            {
                hasNovaCRM = false;
                Logger.LogToFile("Terminal - '" + terminalInfo.TerminalName + "' is not mapped with NOVA CRM software...");
            }

            // Results are published as AppContext settings under these keys for later screens to
            // read.
            AppContext.AddSetting<bool>("NOVACRMIntegrated", hasNovaCRM);
            AppContext.AddSetting<bool>("CapillaryCRMIntegrated", hasCapillaryCRM);
            AppContext.AddSetting<string>("CapillaryXmlPath", xmlPath);
            AppContext.AddSetting<string>("CapillaryExeFilePath", xmlExePath);
            AppContext.AddSetting<string>("CapillaryPointsXmlPath", capPointPath);
            AppContext.AddSetting<string>("CapillaryCouponXmlPath", capCouponPath);

            Logger.LogToFile("Checking done for NOVA and Capillary CRM integration...");
        }

        /// <summary>
        /// Delivery-slip gate. It applies the same rights, service, settlement, backup-checker,
        /// terminal and layout checks as POS, but uses the delivery-slip numbering scheme and
        /// DELIVERYSLIP layouts. It has no payment-method, store-field, scheme-id or sync-backup
        /// check. On server terminals it inserts or deletes alert 1007 like POS, and it publishes
        /// only the flag and two paths for the registry-based integration.
        /// </summary>
        private void PerformDeliverySlipChecks(TerminalInfo terminalInfo)
        {
            Logger.LogToFile("Checking if current user has POS as delivery slip rights...");
            // Delivery-slip mode needs its own right, separate from POS rights.
            if (!((NPOSUser)(AppContext.User)).HasDeliverySlipRights())
            {
                Logger.LogToFile(string.Format(AppContext.ResourceManager.GetString("NPOSMain_NoRightsToDeliverySlip")));

                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("NPOSMain_NoRightsToDeliverySlip")));
            }

            if (!Debugger.IsAttached)
            {
                // Same service-installation guard as POS, skipped under a debugger.
                if (TerminalModel.IsServiceInstalledInMultipleTerminal())
                {
                    Logger.LogToFile(string.Format(AppContext.ResourceManager.GetString("NPOSMain_MultipleServiceInstalled")));

                    throw new BLLException(string.Format(AppContext.ResourceManager.GetString("NPOSMain_MultipleServiceInstalled")));
                }
            }
            DateTime CurDate = AppContext.CurrentDate;

            ISettlementDataAccess _settlementDataAccess = VeldeBex.Unity.Instance.Resolve<ISettlementDataAccess>();
            IMyStoreDataAccess _dataAccessobj = VeldeBex.Unity.Instance.Resolve<IMyStoreDataAccess>();
            TimeSpan datediff = new TimeSpan();
            // Pending-settlement threshold in days, read the same way as in the POS gate.
            int SettlementThreshold = Convert.ToInt32(PolicySettingReader.Read("PendingSettlementThreshold"));
            string Filter;
            Filter = "Status = 'S'";
            DataSet _dataSet = _settlementDataAccess.GetSettlements(new ColumnList("MAX(StlmFor) as StlmFor"), new
                                                     FilterCriteria(Filter), null);
            // Falls back to the store's operation start date when nothing is settled, with CurDate
            // as the default giving a zero gap.
            if (_dataSet.Tables[0].Rows[0]["StlmFor"] == System.DBNull.Value)
            {
                DataSet _myStore = _dataAccessobj.GetMyStore(new ColumnList("OperationStartDate"), null, null);
                datediff = (CurDate - DBValueToCLRConverter.ToDateTime(_myStore.Tables[0].Rows[0]["OperationStartDate"], CurDate));

            }
            else
                datediff = (CurDate - DBValueToCLRConverter.ToDateTime(_dataSet.Tables[0].Rows[0]["StlmFor"], CurDate));
            // Blocks once the whole days since the last settlement exceed the threshold.
            if (datediff.Days > SettlementThreshold)
            {
                Logger.LogToFile(string.Format(AppContext.ResourceManager.GetString("Generic_RestrictedBySettlementThreshold"), SettlementThreshold));

                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("Generic_RestrictedBySettlementThreshold"), SettlementThreshold), InformationType.Error);
            }

            // Server status comes from the field loaded in Load.
            bool _IsServer = _terminalInfo.IsServer;
            bool _isAlternateBackupRequiredForServer = AppContext.AppSettings.Settings.AllKeys.Contains("PrimaryBackupPath");


            if (!Debugger.IsAttached)
            {
                string errorMsg = string.Empty;
                // Runs the backup checker unless an alternate backup path is configured on a
                // non-server terminal.
                if ((!_isAlternateBackupRequiredForServer) || ((_isAlternateBackupRequiredForServer) && (_IsServer)))
                {
                    if (!NPOSDBBackupChecker.IsCorrectBackupFound(out errorMsg))
                        throw new BLLException(errorMsg);
                }
            }

            Logger.LogToFile("Checking if current terminal initial is not null...");
            // Initial and stock point are required exactly as in POS mode.
            if (string.IsNullOrEmpty(terminalInfo.Initial))
            {
                Logger.LogToFile(string.Format(AppContext.ResourceManager.GetString("NPOSMain_TerminalInitialNotDefined")));

                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("NPOSMain_TerminalInitialNotDefined")));
            }

            Logger.LogToFile("Checking if default stock point is defined for current terminal...");
            if (terminalInfo.POSStockPointId == null)
            {
                Logger.LogToFile(string.Format(AppContext.ResourceManager.GetString("NPOSMain_StockPointNotDefined")));

                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("NPOSMain_StockPointNotDefined")));
            }

            Logger.LogToFile("Checking if document numbering scheme is attached to the current for POS as delivery slip...");
            // Delivery slips need a numbering scheme of their own, so this field is checked
            // instead of DocNumberingSchemeId.
            if (terminalInfo.DeliverySlipDocNumberingSchemeId == null)
            {
                Logger.LogToFile(string.Format(AppContext.ResourceManager.GetString("NPOSMain_DocNumberingSchemeNotDefined")));

                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("NPOSMain_DocNumberingSchemeNotDefined")));
            }

            bool isEasyRewardsSettingForStoreData = Convert.ToString(PolicySettingReader.Read("ThirdPartyLoyalty")) == "Easy Rewardz Direct" ? true : false;
            bool isEMRSettingForStoreData = Convert.ToString(PolicySettingReader.Read("ThirdPartyLoyalty")) == "Easemyretail (EMR)" ? true : false;

            if (isEasyRewardsSettingForStoreData && isEMRSettingForStoreData)
            {
                Logger.LogToFile(string.Format("EasyRewardz and EMR both can not be configured simultaneously"));
                throw new BLLException(string.Format("EasyRewardz and EMR both can not be configured simultaneously"));
            }

            Logger.LogToFile("Checking if report layout is assigned to this terminal...");
            // Same rule as the invoice layout, applied to active DELIVERYSLIP layouts and the
            // delivery-slip report settings, with delivery-slip specific messages.
            if (!terminalInfo.DeliverySlipReportSettings.ReportLayout.HasValue)
            {
                IReportLayoutDataAccess _reportDataAccessObj = VeldeBex.Unity.Instance.Resolve<IReportLayoutDataAccess>();
                DataSet dsReportLayout = _reportDataAccessObj.GetLayout(null, new FilterCriteria("UPPER(Category) = 'DELIVERYSLIP' AND Extinct = 0"), null);
                int layoutCount = dsReportLayout.Tables[0].Rows.Count;

                if (layoutCount > 0)
                    throw new BLLException(string.Format(AppContext.ResourceManager.GetString("NPOSMain_ReportLayoutForDSNotAssignedBlock")));

                WindowsHelper.ShowMessage(string.Format(AppContext.ResourceManager.GetString("NPOSMain_ReportLayoutForDSNotAssignedWarn")), MessageBoxIcon.Warning);

                Logger.LogToFile("No report layout is available. So we are not checking whether report layout is assigned to this terminal...");
            }

            string lastFullBackupMediaPath = string.Empty;

            DBBackupSQL.BackupDataAccess _backupDataAccess = new DBBackupSQL.BackupDataAccess();
            // Same derivation of the last full backup folder as in the POS gate: first backup set,
            // first media family, folder of the device name plus a backslash.
            DBBackup.Business.BackupDBCollection.BackupSetDataTable dtLastFullBackupInfo = _backupDataAccess.GetLastFullBackupSetInfo();

            if (dtLastFullBackupInfo.Rows.Count == 0)
            {
                Logger.LogToFile("Last Full backup information NOT FOUND.");
                lastFullBackupMediaPath = "";
            }
            else
            {
                DBBackup.Business.BackupDBCollection.BackupSetRow drLastFullBackup = (DBBackup.Business.BackupDBCollection.BackupSetRow)dtLastFullBackupInfo.Rows[0];

                DBBackup.Business.BackupDBCollection.BackupMediaFamilyDataTable dtBackupMediafamily = new DBBackup.Business.BackupDBCollection.BackupMediaFamilyDataTable();

                dtBackupMediafamily = _backupDataAccess.GetBackupMediaFamilyInfo(new FilterCriteria("media_set_id = " + drLastFullBackup.media_set_id));
                if (dtBackupMediafamily.Rows.Count > 0)
                {
                    string lastFullBackupMediaFilePath = Path.GetDirectoryName(DBValueToCLRConverter.ToString(dtBackupMediafamily.Rows[0]["physical_device_name"], ""));
                    lastFullBackupMediaPath = lastFullBackupMediaFilePath + @"\";
                }
            }


            // Normalised expected folder compared below for server terminals.
            string currentMediaPath = Path.GetFullPath(_primaryBackupPath);

            if (!Debugger.IsAttached)
            {
                if (!(string.IsNullOrEmpty(currentMediaPath)))
                {
                    if (terminalInfo.IsServer)
                    {
                        // A case-insensitive mismatch raises alert 1007 and blocks; a match clears
                        // the alert. This message puts the instruction before the two locations.
                        if (lastFullBackupMediaPath.ToUpper() != currentMediaPath.ToUpper())
                        {
                            string message = string.Format("Last full backup location and current full backup location are not same. Take a full backup to proceed.\nLast backup location '{0}'.\nCurrent backup location '{1}'.", lastFullBackupMediaPath, currentMediaPath);
                            Logger.LogToFile(message);

                            AlertManager.InsertAlert("1007", "SYSTEM", 10, message);



                            throw new BLLException(message);
                        }
                        else
                        {
                            AlertManager.DeleteAlert("1007");
                        }
                    }

                }
            }

            Logger.LogToFile("Checking for Capillary CRM integration...");

            // Only the registry-based integration is evaluated in this mode; the point and coupon
            // files are not read.
            bool hasCapillaryCRM = true;
            string xmlPath = string.Empty;
            string xmlExePath = string.Empty;

            ITerminalDataAccess terDataAccessObj = VeldeBex.Unity.Instance.Resolve<ITerminalDataAccess>();
            string crmShortCode = terDataAccessObj.GetCRMIntegrationShortCode(terminalInfo.TerminalId);

            // Without the matching short code the integration is switched off and the registry is
            // not read.
            if (string.IsNullOrEmpty(crmShortCode) || crmShortCode.Trim().ToUpper() != "CAPILLARY1")
            {
                hasCapillaryCRM = false;
                Logger.LogToFile("Terminal - '" + terminalInfo.TerminalName + "' is not mapped with any CRM software...");
            }
            else
            {
                Logger.LogToFile("Searching for capillary integrationXml file path.");
                try
                {
                    RegistryKey registryKey=null;
                    if (SystemInfoGatherer.Is64BitOperatingSystem())
                        registryKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node\Capillary\Intouch");
                    else
                        registryKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Capillary\Intouch");
                    // Full key name for Registry.GetValue, or empty when the key could not be
                    // opened.
                    string registryKeyName = registryKey == null ? "" : registryKey.ToString();

                    if (string.IsNullOrEmpty(registryKeyName))
                    {
                        Logger.LogToFile("Caplilary CRM software is mapped with the terminal " + terminalInfo.TerminalName + ", but no registry key found for Capillary.");
                    }
                    else
                    {
                        xmlPath = (string)Registry.GetValue(registryKeyName, "IntegrationXml", null);
                        xmlExePath = (string)Registry.GetValue(registryKeyName, "InvocationScriptPath", null);

                        Logger.LogToFile("Capillary integration EXE fiie path : " + xmlExePath);
                        Logger.LogToFile("Capillary integration XML fiie path : " + xmlPath);

                        // Either missing registry value disables the integration and informs the
                        // user once.
                        if (string.IsNullOrEmpty(xmlPath) && string.IsNullOrEmpty(xmlExePath))
                        {
                            hasCapillaryCRM = false;
                            Logger.LogToFile("Capillary integration XML file path and EXE file path not found in registry.");
                            WindowsHelper.ShowMessage("Capillary integration XML file path and EXE file path not found in registry, hence Capillary CRM will not work.", MessageBoxIcon.Information, MessageBoxButtons.OK);
                        }
                        else if (string.IsNullOrEmpty(xmlPath))
                        {
                            hasCapillaryCRM = false;
                            Logger.LogToFile("Capillary integration XML file path not found in registry.");
                            WindowsHelper.ShowMessage("Capillary integration XML file path not found in registry, hence Capillary CRM will not work.", MessageBoxIcon.Information, MessageBoxButtons.OK);
                        }
                        else if (string.IsNullOrEmpty(xmlExePath))
                        {
                            hasCapillaryCRM = false;
                            Logger.LogToFile("Capillary integration EXE file path not found in registry.");
                            WindowsHelper.ShowMessage("Capillary integration EXE file path not found in registry, hence Capillary CRM will not work.", MessageBoxIcon.Information, MessageBoxButtons.OK);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogError(ex);
                }
            }

            // Publishes only the flag and the two registry paths; no point, coupon or
            // second-integration keys are written in this mode.
            AppContext.AddSetting<bool>("CapillaryCRMIntegrated", hasCapillaryCRM);
            AppContext.AddSetting<string>("CapillaryXmlPath", xmlPath);
            AppContext.AddSetting<string>("CapillaryExeFilePath", xmlExePath);
            Logger.LogToFile("Checking done for Capillary CRM integration...");
        }

        /// <summary>
        /// Collection-centre gate. It applies the POS checks for payment methods, invoice layout,
        /// the store field and the scheme id, but has no sync-backup check. Its store-field and
        /// scheme-id checks run before the backup-folder comparison rather than after. It publishes
        /// the same six CRM settings as the POS gate.
        /// </summary>
        private void PerformCollectionCenterChecks(TerminalInfo terminalInfo)
        {
            Logger.LogToFile("Checking if current user has POS as collection center rights...");
            // Collection-centre mode needs its own right.
            if (!((NPOSUser)(AppContext.User)).HasCollectionCentreRights())
            {
                Logger.LogToFile(string.Format(AppContext.ResourceManager.GetString("NPOSMain_NoRightsToCollectionCenter")));

                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("NPOSMain_NoRightsToCollectionCenter")));
            }

            if (!Debugger.IsAttached)
            {
                if (TerminalModel.IsServiceInstalledInMultipleTerminal())
                {
                    Logger.LogToFile(string.Format(AppContext.ResourceManager.GetString("NPOSMain_MultipleServiceInstalled")));

                    throw new BLLException(string.Format(AppContext.ResourceManager.GetString("NPOSMain_MultipleServiceInstalled")));
                }
            }

            DateTime CurDate = AppContext.CurrentDate;

            ISettlementDataAccess _settlementDataAccess = VeldeBex.Unity.Instance.Resolve<ISettlementDataAccess>();
            IMyStoreDataAccess _dataAccessobj = VeldeBex.Unity.Instance.Resolve<IMyStoreDataAccess>();
            TimeSpan datediff = new TimeSpan();
            // Threshold and fallback are the same as in the other gates: with nothing settled, the
            // store's operation start date is used.
            int SettlementThreshold = Convert.ToInt32(PolicySettingReader.Read("PendingSettlementThreshold"));
            string Filter;
            Filter = "Status = 'S'";
            DataSet _dataSet = _settlementDataAccess.GetSettlements(new ColumnList("MAX(StlmFor) as StlmFor"), new
                                                     FilterCriteria(Filter), null);
            if (_dataSet.Tables[0].Rows[0]["StlmFor"] == System.DBNull.Value)
            {
                DataSet _myStore = _dataAccessobj.GetMyStore(new ColumnList("OperationStartDate"), null, null);
                datediff = (CurDate - DBValueToCLRConverter.ToDateTime(_myStore.Tables[0].Rows[0]["OperationStartDate"], CurDate));

            }
            else
                datediff = (CurDate - DBValueToCLRConverter.ToDateTime(_dataSet.Tables[0].Rows[0]["StlmFor"], CurDate));
            // Example: threshold 7 and a gap of 8 whole days block entry.
            if (datediff.Days > SettlementThreshold)
            {
                Logger.LogToFile(string.Format(AppContext.ResourceManager.GetString("Generic_RestrictedBySettlementThreshold"), SettlementThreshold));

                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("Generic_RestrictedBySettlementThreshold"), SettlementThreshold), InformationType.Error);
            }

          
            // Server status again comes from the field loaded in Load.
            bool _IsServer = _terminalInfo.IsServer;
            bool _isAlternateBackupRequiredForServer = AppContext.AppSettings.Settings.AllKeys.Contains("PrimaryBackupPath");


            if (!Debugger.IsAttached)
            {
                string errorMsg = string.Empty;
                // Backup checker condition identical to the POS gate.
                if ((!_isAlternateBackupRequiredForServer) || ((_isAlternateBackupRequiredForServer) && (_IsServer)))
                {
                    if (!NPOSDBBackupChecker.IsCorrectBackupFound(out errorMsg))
                        throw new BLLException(errorMsg);
                }
            }

            Logger.LogToFile("Checking if current terminal initial is not null...");
            if (string.IsNullOrEmpty(terminalInfo.Initial))
            {
                Logger.LogToFile(string.Format(AppContext.ResourceManager.GetString("NPOSMain_TerminalInitialNotDefined")));

                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("NPOSMain_TerminalInitialNotDefined")));
            }

            Logger.LogToFile("Checking if default stock point is defined for current terminal...");
            if (terminalInfo.POSStockPointId == null)
            {
                Logger.LogToFile(string.Format(AppContext.ResourceManager.GetString("NPOSMain_StockPointNotDefined")));

                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("NPOSMain_StockPointNotDefined")));
            }

            Logger.LogToFile("Checking if document numbering scheme is attached to the current terminal for POS...");
            // Collection-centre mode uses the POS numbering scheme, not the delivery-slip one.
            if (terminalInfo.DocNumberingSchemeId == null)
            {
                Logger.LogToFile(string.Format(AppContext.ResourceManager.GetString("NPOSMain_DocNumberingSchemeNotDefined")));

                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("NPOSMain_DocNumberingSchemeNotDefined")));
            }

            Logger.LogToFile("Checking if at least one MOP is present...");
            IMOPDataAccess _mopDataAccess = VeldeBex.Unity.Instance.Resolve<IMOPDataAccess>();
            // At least one method of payment must exist, as in POS mode.
            if (_mopDataAccess.GetMOPs(null, null, null).Tables[0].Rows.Count == 0)
            {
                Logger.LogToFile(string.Format(AppContext.ResourceManager.GetString("NPOSMain_MOPNotPresent")));

                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("NPOSMain_MOPNotPresent")));
            }

            bool isEasyRewardsSettingForStoreData = Convert.ToString(PolicySettingReader.Read("ThirdPartyLoyalty")) == "Easy Rewardz Direct" ? true : false;
            bool isEMRSettingForStoreData = Convert.ToString(PolicySettingReader.Read("ThirdPartyLoyalty")) == "Easemyretail (EMR)" ? true : false;

            if (isEasyRewardsSettingForStoreData && isEMRSettingForStoreData)
            {
                Logger.LogToFile(string.Format("EasyRewardz and EMR both can not be configured simultaneously"));
                throw new BLLException(string.Format("EasyRewardz and EMR both can not be configured simultaneously"));
            }


            Logger.LogToFile("Checking if report layout is assigned to this terminal...");
            // Checks the POS report settings against active INVOICE layouts, blocking only when
            // such layouts exist.
            if (!terminalInfo.POSReportSettings.ReportLayout.HasValue)
            {
                IReportLayoutDataAccess _reportDataAccessObj = VeldeBex.Unity.Instance.Resolve<IReportLayoutDataAccess>();
                DataSet dsReportLayout = _reportDataAccessObj.GetLayout(null, new FilterCriteria("UPPER(Category) = 'INVOICE' AND Extinct = 0"), null);
                int layoutCount = dsReportLayout.Tables[0].Rows.Count;

                if (layoutCount > 0)
                    throw new BLLException(string.Format(AppContext.ResourceManager.GetString("NPOSMain_ReportLayoutNotAssignedBlock")));

                WindowsHelper.ShowMessage(string.Format(AppContext.ResourceManager.GetString("NPOSMain_ReportLayoutNotAssignedWarn")), MessageBoxIcon.Warning);

                Logger.LogToFile("No report layout is available. So we are not checking whether report layout is assigned to this terminal...");
            }


            string lastFullBackupMediaPath = string.Empty;

            DBBackupSQL.BackupDataAccess _backupDataAccess = new DBBackupSQL.BackupDataAccess();
            // Folder of the last full backup with a trailing backslash, or empty when none is
            // recorded.
            DBBackup.Business.BackupDBCollection.BackupSetDataTable dtLastFullBackupInfo = _backupDataAccess.GetLastFullBackupSetInfo();

            if (dtLastFullBackupInfo.Rows.Count == 0)
            {
                Logger.LogToFile("Last Full backup information NOT FOUND.");
                lastFullBackupMediaPath = "";
            }
            else
            {
                DBBackup.Business.BackupDBCollection.BackupSetRow drLastFullBackup = (DBBackup.Business.BackupDBCollection.BackupSetRow)dtLastFullBackupInfo.Rows[0];

                DBBackup.Business.BackupDBCollection.BackupMediaFamilyDataTable dtBackupMediafamily = new DBBackup.Business.BackupDBCollection.BackupMediaFamilyDataTable();

                dtBackupMediafamily = _backupDataAccess.GetBackupMediaFamilyInfo(new FilterCriteria("media_set_id = " + drLastFullBackup.media_set_id));
                if (dtBackupMediafamily.Rows.Count > 0)
                {
                    string lastFullBackupMediaFilePath = Path.GetDirectoryName(DBValueToCLRConverter.ToString(dtBackupMediafamily.Rows[0]["physical_device_name"], ""));
                    lastFullBackupMediaPath = lastFullBackupMediaFilePath + @"\";
                }
            }

            Logger.LogToFile("Checking if Store.SiteDonIn is null and bill date is >= '1st July,2017'...");
            // Same SiteDocIN rule as POS, checked here before the backup-folder comparison.
            DataSet dsStoreData = _dataAccessobj.GetMyStore(new ColumnList("SiteDocIN"), null, null);
            string strGSTMessage = string.Empty;
            if (dsStoreData.Tables[0].Rows.Count > 0)
            {
                string storeSiteDocIN = DBValueToCLRConverter.ToString(dsStoreData.Tables[0].Rows[0]["SiteDocIN"], "");
                DateTime gstDefineDate = DateTime.ParseExact("20170701", "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture);
                if (DateTime.Today.Date >= gstDefineDate)
                {
                    if (string.IsNullOrEmpty(storeSiteDocIN))
                    {
                        Logger.LogToFile("'SiteDocIN' can not be null from 1st July, 2017 for GST implementation.");
                        strGSTMessage = "'SiteDocIN' can not be null from 1st July, 2017 for GST implementation.";
                        throw new BLLException(strGSTMessage);
                    }
                }
            }

            Logger.LogToFile("Checking if DocSchemeId '1000000' is present at store...");
            IDocNumberingSchemeDataAccess _docNumberingSchemeDataAccessObj = VeldeBex.Unity.Instance.Resolve<IDocNumberingSchemeDataAccess>();
            // The scheme id rule applies only when at least one numbering scheme exists.
            DataSet dsDocumentNumberingSchemes = _docNumberingSchemeDataAccessObj.GetDocSchemes(new ColumnList("DocSchemeId"), null, null);
            if (dsDocumentNumberingSchemes.Tables[0].Rows.Count > 0)
            {
                if (dsDocumentNumberingSchemes.Tables[0].Select("DocSchemeId = '1000000'").Length == 0)
                {
                    Logger.LogToFile("DocSchemeId '1000000' is mandatory from 1st July, 2017 for GST implementation.");
                    strGSTMessage = "DocSchemeId '1000000' is mandatory from 1st July, 2017 for GST implementation.";
                    throw new BLLException(strGSTMessage);
                }
            }

            // The expected folder is normalised after the store checks; the comparison logic
            // itself is unchanged.
            string currentMediaPath = Path.GetFullPath(_primaryBackupPath);

            if (!Debugger.IsAttached)
            {
                if (!(string.IsNullOrEmpty(currentMediaPath)))
                {
                    if (terminalInfo.IsServer)
                    {
                        // A mismatch on a server terminal raises alert 1007 and blocks; a match
                        // deletes it.
                        if (lastFullBackupMediaPath.ToUpper() != currentMediaPath.ToUpper())
                        {
                            string message = string.Format("Last full backup location and current full backup location are not same. Take a full backup to proceed.\nLast backup location '{0}'.\nCurrent backup location '{1}'.", lastFullBackupMediaPath, currentMediaPath);
                            Logger.LogToFile(message);

                            AlertManager.InsertAlert("1007", "SYSTEM", 10, message);



                            throw new BLLException(message);
                        }
                        else
                        {
                            AlertManager.DeleteAlert("1007");
                        }
                    }
                }
            }

            #region Register CRM

            Logger.LogToFile("Checking for CRM integration...");

            bool hasNovaCRM = true;
            bool hasCapillaryCRM = true;
            string xmlPath = string.Empty;
            string xmlExePath = string.Empty;
            string capPointXml = string.Empty;
            string capCouponXml = string.Empty;
            string capPointPath = string.Empty;
            string capCouponPath = string.Empty;

            ITerminalDataAccess terDataAccessObj = VeldeBex.Unity.Instance.Resolve<ITerminalDataAccess>();
            // The same short code decides both integrations, and at most one of them can remain
            // on.
            string crmShortCode = terDataAccessObj.GetCRMIntegrationShortCode(terminalInfo.TerminalId);

            if (string.IsNullOrEmpty(crmShortCode) || crmShortCode.Trim().ToUpper() != "CAPILLARY1")
            {
                hasCapillaryCRM = false;
                Logger.LogToFile("Terminal - '" + terminalInfo.TerminalName + "' is not mapped with any CRM software...");
            }
            else
            {
                Logger.LogToFile("Searching for capillary integrationXml file path.");
                try
                {
                    RegistryKey registryKey=null;
                    // Selects the 64-bit or 32-bit view of the HKLM key before reading its values.
                    if (SystemInfoGatherer.Is64BitOperatingSystem())
                         registryKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node\Capillary\Intouch");
                    else
                         registryKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Capillary\Intouch");
                    string registryKeyName = registryKey == null ? "" : registryKey.ToString();

                    if (string.IsNullOrEmpty(registryKeyName))
                    {
                        Logger.LogToFile("Caplilary CRM software is mapped with the terminal " + terminalInfo.TerminalName + ", but no registry key found for Capillary.");
                    }
                    else
                    {
                        xmlPath = (string)Registry.GetValue(registryKeyName, "IntegrationXml", null);
                        xmlExePath = (string)Registry.GetValue(registryKeyName, "InvocationScriptPath", null);

                        Logger.LogToFile("Capillary integration EXE fiie path : " + xmlExePath);
                        Logger.LogToFile("Capillary integration XML fiie path : " + xmlPath);

                        // Any missing required path switches the integration off, with one message
                        // per case.
                        if (string.IsNullOrEmpty(xmlPath) && string.IsNullOrEmpty(xmlExePath))
                        {
                            hasCapillaryCRM = false;
                            Logger.LogToFile("Capillary integration XML file path and EXE file path not found in registry.");
                            WindowsHelper.ShowMessage("Capillary integration XML file path and EXE file path not found in registry, hence Capillary CRM will not work.", MessageBoxIcon.Information, MessageBoxButtons.OK);
                        }
                        else if (string.IsNullOrEmpty(xmlPath))
                        {
                            hasCapillaryCRM = false;
                            Logger.LogToFile("Capillary integration XML file path not found in registry.");
                            WindowsHelper.ShowMessage("Capillary integration XML file path not found in registry, hence Capillary CRM will not work.", MessageBoxIcon.Information, MessageBoxButtons.OK);
                        }
                        else if (string.IsNullOrEmpty(xmlExePath))
                        {
                            hasCapillaryCRM = false;
                            Logger.LogToFile("Capillary integration EXE file path not found in registry.");
                            WindowsHelper.ShowMessage("Capillary integration EXE file path not found in registry, hence Capillary CRM will not work.", MessageBoxIcon.Information, MessageBoxButtons.OK);
                        }


                        // Point and coupon files are expected beside the folders named in the
                        // registry.
                        capPointXml = (string)Registry.GetValue(registryKeyName, "Pointxml", null);
                        capCouponXml = (string)Registry.GetValue(registryKeyName, "Couponxml", null);
                        if (!(string.IsNullOrEmpty(capPointXml)))
                            capPointPath = Path.Combine(Path.GetDirectoryName(capPointXml), "Point.xml");
                        if (!(string.IsNullOrEmpty(capCouponXml)))
                            capCouponPath = Path.Combine(Path.GetDirectoryName(capCouponXml), "Coupon.xml");

                        Logger.LogToFile("Capillary integration Points-XML fiie path : " + capPointPath);
                        Logger.LogToFile("Capillary integration Coupon-XML fiie path : " + capCouponPath);
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogError(ex);
                }
            }

            Logger.LogToFile("Checking for NOVA CRM integration...");
            // The second integration depends only on the short code, with no registry lookup.
            if (string.IsNullOrEmpty(crmShortCode) || crmShortCode.Trim().ToUpper() != "PINELNOVA1")
            {
                hasNovaCRM = false;
                Logger.LogToFile("Terminal - '" + terminalInfo.TerminalName + "' is not mapped with NOVA CRM software...");
            }

            // Writes the same six settings as the POS gate, so later screens see a consistent set
            // of keys.
            AppContext.AddSetting<bool>("NOVACRMIntegrated", hasNovaCRM);
            AppContext.AddSetting<bool>("CapillaryCRMIntegrated", hasCapillaryCRM);
            AppContext.AddSetting<string>("CapillaryXmlPath", xmlPath);
            AppContext.AddSetting<string>("CapillaryExeFilePath", xmlExePath);
            AppContext.AddSetting<string>("CapillaryPointsXmlPath", capPointPath);
            AppContext.AddSetting<string>("CapillaryCouponXmlPath", capCouponPath);

            Logger.LogToFile("Checking done for Capillary CRM integration...");

            #endregion
        }

        /// <summary>
        /// Back-office gate: rights, the service-installation guard and the backup checker, then
        /// the server backup-folder comparison. It has no settlement, terminal setup or CRM checks.
        /// It loads its own terminal record for the server comparison, while the backup-checker
        /// condition reads IsServer from the _terminalInfo field.
        /// </summary>
        private void PerformBackOfficeChecks()
        {
            // Fresh terminal record for this machine, used only for the IsServer test before the
            // folder comparison.
            TerminalInfo terminalInfo = TerminalInfo.Get(Environment.MachineName);

            Logger.LogToFile("Checking if current user has Back Office rights...");
            // The rights check runs first, so nothing else is queried for users without
            // back-office rights.
            if (!((NPOSUser)(AppContext.User)).HasBackOfficeRights())
            {
                Logger.LogToFile(string.Format(AppContext.ResourceManager.GetString("NPOSMain_NoRightsToBackOffice")));

                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("NPOSMain_NoRightsToBackOffice")));
            }

            if (!Debugger.IsAttached)
            {
                if (TerminalModel.IsServiceInstalledInMultipleTerminal())
                {
                    Logger.LogToFile(string.Format(AppContext.ResourceManager.GetString("NPOSMain_MultipleServiceInstalled")));

                    throw new BLLException(string.Format(AppContext.ResourceManager.GetString("NPOSMain_MultipleServiceInstalled")));
                }
            }

            bool _IsServer = _terminalInfo.IsServer;
            bool _isAlternateBackupRequiredForServer = AppContext.AppSettings.Settings.AllKeys.Contains("PrimaryBackupPath");


            if (!Debugger.IsAttached)
            {
                string errorMsg = string.Empty;
                // Runs NPOSDBBackupChecker unless an alternate backup path is configured and this
                // terminal is not a server.
                if ((!_isAlternateBackupRequiredForServer) || ((_isAlternateBackupRequiredForServer) && (_IsServer)))
                {
                    if (!NPOSDBBackupChecker.IsCorrectBackupFound(out errorMsg))
                        throw new BLLException(errorMsg);
                }
            }

            string lastFullBackupMediaPath = string.Empty;

            DBBackupSQL.BackupDataAccess _backupDataAccess = new DBBackupSQL.BackupDataAccess();
            // Derives the last full backup folder the same way as the terminal gates.
            DBBackup.Business.BackupDBCollection.BackupSetDataTable dtLastFullBackupInfo = _backupDataAccess.GetLastFullBackupSetInfo();

            if (dtLastFullBackupInfo.Rows.Count == 0)
            {
                Logger.LogToFile("Last Full backup information NOT FOUND.");
                lastFullBackupMediaPath = "";
            }
            else
            {
                DBBackup.Business.BackupDBCollection.BackupSetRow drLastFullBackup = (DBBackup.Business.BackupDBCollection.BackupSetRow)dtLastFullBackupInfo.Rows[0];

                DBBackup.Business.BackupDBCollection.BackupMediaFamilyDataTable dtBackupMediafamily = new DBBackup.Business.BackupDBCollection.BackupMediaFamilyDataTable();

                dtBackupMediafamily = _backupDataAccess.GetBackupMediaFamilyInfo(new FilterCriteria("media_set_id = " + drLastFullBackup.media_set_id));
                if (dtBackupMediafamily.Rows.Count > 0)
                {
                    string lastFullBackupMediaFilePath = Path.GetDirectoryName(DBValueToCLRConverter.ToString(dtBackupMediafamily.Rows[0]["physical_device_name"], ""));
                    lastFullBackupMediaPath = lastFullBackupMediaFilePath + @"\";
                }
            }

            string currentMediaPath = Path.GetFullPath(_primaryBackupPath);
            if (!Debugger.IsAttached)
            {
                if (!(string.IsNullOrEmpty(currentMediaPath)))
                {
                    if (terminalInfo.IsServer)
                    {
                        // A case-insensitive mismatch inserts alert 1007 and blocks back office; a
                        // match deletes the alert.
                        if (lastFullBackupMediaPath.ToUpper() != currentMediaPath.ToUpper())
                        {
                            string message = string.Format("Last full backup location and current full backup location are not same. Take a full backup to proceed.\nLast backup location '{0}'.\nCurrent backup location '{1}'.", lastFullBackupMediaPath, currentMediaPath);
                            Logger.LogToFile(message);

                            AlertManager.InsertAlert("1007", "SYSTEM", 10, message);



                            throw new BLLException(message);
                        }
                        else
                        {
                            AlertManager.DeleteAlert("1007");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Administration may only be opened on the machine that the detection service identifies
        /// as the server, and only by users with admin rights. The server test runs first, so a
        /// wrong machine is reported even for users without admin rights.
        /// </summary>
        private void PerformAdminChecks()
        {
            Logger.LogToFile("Checking if current terminal is the application server...");
            IServerMachineDetectionService _serverMachineDetectionService = VeldeBex.Unity.Instance.Resolve<IServerMachineDetectionService>();
            if (!_serverMachineDetectionService.IsServerMachine())
            {
                Logger.LogToFile(string.Format(AppContext.ResourceManager.GetString("NPOSMain_AdminNotOpenFromServer")));

                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("NPOSMain_AdminNotOpenFromServer")));
            }

            Logger.LogToFile("Checking if current user has Administration rights...");
            if (!((NPOSUser)(AppContext.User)).HasAdminRights())
            {
                Logger.LogToFile(string.Format(AppContext.ResourceManager.GetString("NPOSMain_NoRightsToAdmin")));

                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("NPOSMain_NoRightsToAdmin")));
            }
        }

        private void PerformPasswordChangeChecks()
        {
        }

        /// <summary>
        /// Slides the left page back into view, then moves focus to the first enabled button among
        /// POS, Back Office and Administration so the keyboard can drive the strip. Raised by the
        /// SliderControlToggle broker event and by clicking the docking tab.
        /// </summary>
        private void HandleSliderControlToggle(object sender, GlobalEventArgs e)
        {
            c1DockingTab1.SlideShowPage(1);
            if (btnPOS.Enabled)
                btnPOS.Focus();
            else if (btnBackOffice.Enabled)
                btnBackOffice.Focus();
            else if (btnAdmin.Enabled)
                btnAdmin.Focus();
        }


        string GetLICSData()
        {
            string strsecret = string.Empty;
            DataSet _dsResult = new DataSet();

            SqlConnection sqlConn = new SqlConnection(AppContext.ConnectionString);

            sqlConn.Open();

            SqlDataAdapter sqlAdapter = new SqlDataAdapter("Select * from STORE", sqlConn);

            sqlAdapter.Fill(_dsResult);

            if (_dsResult.Tables[0].Rows.Count == 0)
                return null;

            if (_dsResult.Tables[0].Rows[0]["TI"] == DBNull.Value)
                return null;

            strsecret = DBValueToCLRConverter.ToString(_dsResult.Tables[0].Rows[0]["TI"], "");

            return strsecret;
        }

        private void GetXMLFromString(string data, string filePath)
        {
            XmlDocument MyXmlDocument = new XmlDocument();
            MyXmlDocument.XmlResolver = null;
            MyXmlDocument.LoadXml(data);
            XmlWriterSettings _settings = new XmlWriterSettings();
            _settings.Indent = true;

            XmlWriter xmlw = XmlWriter.Create(filePath, _settings);
            MyXmlDocument.Save(xmlw);

            xmlw.Close();
        }

        private void DeleteFolderRecursive(DirectoryInfo baseDir)
        {
            baseDir.Attributes = FileAttributes.Normal;
            foreach (DirectoryInfo childDir in baseDir.GetDirectories()) DeleteFolderRecursive(childDir);

            foreach (FileInfo fileItem in baseDir.GetFiles()) fileItem.IsReadOnly = false;

            baseDir.Delete(true);
        }


        /// <summary>
        /// Decides whether the last completed sync left a valid backup stamp. A stamp is valid when
        /// the session's BackupStatus decrypts to that session's own id. lastSessionId returns the
        /// session that was checked, or 0 when no completed session exists. The special version
        /// path can also write a stamp.
        /// </summary>
        private bool IsBackupSuccessfulFromSync(out int lastSessionId)
        {
            bool blnSuccess = false;
            lastSessionId = 0;

            string strLastStatus = "";
            string strCurrentId = "";

            int intSessionIdLastSync = 0;
            string strDBversion = "";


            int intCountOld = 0;

            // Throws BLLException through GetDBVersion when the version view is empty, which
            // PerformPOSChecks lets propagate.
            strDBversion = GetDBVersion();


            ISessionManagerDataAccess _sessionDataAccessObj = new SessionManagerDataAccess();

            IEncryptionProvider _encryptionProvider = VeldeBex.Unity.Instance.Resolve<IEncryptionProvider>();
            // The grouped query returns, for each BackupStatus, the highest id among sessions with
            // an EndTime, ordered so that row 0 holds the latest completed session overall.
            // Example: rows (42,'X') and (40,'Y') give lastSessionId 42 and status 'X'.
            DataSet dsLastSuccessSync = _sessionDataAccessObj.GetSessionInfo(new ColumnList("MAX(DXSessionLogId) AS LastSessionID", "BackupStatus"), new FilterCriteria("EndTime is not null group by BackupStatus order by LastSessionID desc"), null);
            if (dsLastSuccessSync.Tables[0].Rows.Count > 0)
            {
                strLastStatus = DBValueToCLRConverter.ToString(dsLastSuccessSync.Tables[0].Rows[0]["BackupStatus"], "");
                intSessionIdLastSync = DBValueToCLRConverter.ToInt(dsLastSuccessSync.Tables[0].Rows[0]["LastSessionID"],0);
                lastSessionId = intSessionIdLastSync;
            }

            // Counts sessions that already carry a backup status.
            DataSet dsLastSuccessSyncCount = _sessionDataAccessObj.GetSessionInfo(new ColumnList("Count(DXSessionLogId) AS Count"), new FilterCriteria("BackupStatus is not null"), null);
            if (dsLastSuccessSyncCount.Tables[0].Rows.Count > 0)
            {
                intCountOld = DBValueToCLRConverter.ToInt(dsLastSuccessSyncCount.Tables[0].Rows[0]["Count"], 0);
            }

            if (strDBversion == "001102000" && intCountOld == 0) //for update from 1102000 to lower version, session id value is null in last sync column.
            {
                // In that case the latest completed session is stamped with its own encrypted id
                // and counted as successful. When there are no completed sessions at all, the
                // method returns false.
                if (dsLastSuccessSync.Tables[0].Rows.Count > 0)
                {
                    string strEncrpLastSessionId = _encryptionProvider.Encrypt(lastSessionId.ToString());
                    SessionManager.UpdateBackupStatus(strEncrpLastSessionId, lastSessionId);
                    return true;
                }
            }
            else
            {
                // Otherwise success requires the stored status to decrypt to exactly the session
                // id as text. Example: session 42 passes only when the status decrypts to "42".
                strCurrentId = _encryptionProvider.Decrypt(strLastStatus);
                if (strCurrentId == intSessionIdLastSync.ToString())
                {
                    blnSuccess = true;
                }
                else
                {
                    blnSuccess = false;
                }
            }
            return blnSuccess;
        }

        /// <summary>
        /// Reads Version from the first row of v_SysInfo. It throws BLLException when the view has
        /// no rows and returns "" when the value is null.
        /// </summary>
        private string GetDBVersion()
        {
            DataAccessBaseSQL ctx = new DataAccessBaseSQL();

            DataSet _dataset = ctx.GetDataSet(@"SELECT * FROM v_SysInfo");
            if (_dataset.Tables[0].Rows.Count == 0)
                throw new BLLException("Local database version information not found.");

            return DBValueToCLRConverter.ToString(_dataset.Tables[0].Rows[0]["Version"], "");

        }
        #endregion

        #region Event handlers
        /// <summary>
        /// Loads the terminal record, sets the POS button's label and the enabled state of the
        /// right-based buttons, then opens the first screen. Any exception from a Show method goes
        /// to WinFormUIPolicy and is rethrown only when the policy asks for it.
        /// </summary>
        private void NPOSMainForm_Load(object sender, EventArgs e)
        {
            Logger.LogToFile("Loading current terminal information...");
            // Must run before any Perform...Checks, which read _terminalInfo.IsServer.
            _terminalInfo = TerminalInfo.Get(Environment.MachineName);

            bool isAdmin = ((NPOSUser)AppContext.User).HasAdminRights();
            bool isBackOffice = ((NPOSUser)AppContext.User).HasBackOfficeRights();
            bool isPOS = ((NPOSUser)AppContext.User).HasPOSRights();

            bool isDeliverySlip = ((NPOSUser)AppContext.User).HasDeliverySlipRights();
            bool isCollectionCenter = ((NPOSUser)AppContext.User).HasCollectionCentreRights();

            // The POS button's label follows the terminal mode: POS, Delivery Slip or Collection
            // Centre.
            if (_terminalInfo.POSMode == POSMode.POS)
                btnPOS.Text = POSUI;
            if (_terminalInfo.POSMode == POSMode.DS)
                btnPOS.Text = "Delivery Slip";
            if (_terminalInfo.POSMode == POSMode.CC)
                btnPOS.Text = "Collection Centre";

            // Buttons start enabled from the designer, so missing rights only ever disable them
            // here.
            if (!isAdmin)
                btnAdmin.Enabled = false;

            if (!isBackOffice)
                btnBackOffice.Enabled = false;

            // The POS button needs the right that matches the terminal's current mode. Example: a
            // user with POS rights on a DS terminal gets the button disabled.
            if (isPOS && _terminalInfo.POSMode == POSMode.POS)
                btnPOS.Enabled = true;
            else if (isDeliverySlip && _terminalInfo.POSMode == POSMode.DS)
                btnPOS.Enabled = true;
            else if (isCollectionCenter && _terminalInfo.POSMode == POSMode.CC)
                btnPOS.Enabled = true;
            else
                btnPOS.Enabled = false;

            IServerMachineDetectionService _serverMachineDetectionService = VeldeBex.Unity.Instance.Resolve<IServerMachineDetectionService>();

            try
            {
            // The inner else belongs to the server test. Admins open administration on the server.
            // Elsewhere they fall back to back office, then POS, and an admin with neither right
            // is warned and the application exits. Non-admins open back office or POS, in that
            // order, or nothing when they have neither.
            if (isAdmin)
                if (_serverMachineDetectionService.IsServerMachine())
                    ShowAdmin();
                else
                {
                    if (((NPOSUser)AppContext.User).HasBackOfficeRights())
                        ShowBackOffice();
                    else if (((NPOSUser)AppContext.User).HasPOSRights())
                        ShowPOS(_terminalInfo);
                    else
                    {
                        WindowsHelper.ShowMessage("You have only Administration rights but this machine has not been detected as the Application Server. Please login from the Application Server for performing administrative operations.", MessageBoxIcon.Warning);
                        Application.Exit();
                    }
                }
            else
                if (((NPOSUser)AppContext.User).HasBackOfficeRights())
                    ShowBackOffice();
                else if (((NPOSUser)AppContext.User).HasPOSRights())
                    ShowPOS(_terminalInfo);
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        /// <summary>
        /// Errors go through the policy, and the page slides away whether or not the screen opened.
        /// </summary>
        private void btnPOS_Click(object sender, EventArgs e)
        {
            try
            {
                ShowPOS(_terminalInfo);
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
            c1DockingTab1.SlideHidePage();
        }

        /// <summary>
        /// Same pattern for back office: the policy handles a blocked entry, then the page hides.
        /// </summary>
        private void btnBackOffice_Click(object sender, EventArgs e)
        {
            try
            {
                ShowBackOffice();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
            c1DockingTab1.SlideHidePage();
        }

        /// <summary>
        /// Same pattern for administration.
        /// </summary>
        private void btnAdmin_Click(object sender, EventArgs e)
        {

            try
            {
                ShowAdmin();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
            c1DockingTab1.SlideHidePage();
        }

        /// <summary>
        /// Dims the form, shows a fresh lock dialog modally and restores full opacity on OK; any
        /// other result exits the application. The dialog is disposed in both cases.
        /// </summary>
        private void btnLock_Click(object sender, EventArgs e)
        {
            c1DockingTab1.SlideHidePage();
            // Slight transparency plus Refresh makes the dimming paint before the modal dialog
            // takes over the UI thread.
            Opacity = 0.95;

            Refresh();
            uiLock = new LockScreen();

            uiLock.StartPosition = FormStartPosition.CenterScreen;
            DialogResult retValue = uiLock.ShowDialog();

            if (retValue == DialogResult.OK)
            {
                uiLock.Dispose();
                uiLock = null;
                Opacity = 1;
            }
            else
            {
                uiLock.Dispose();
                uiLock = null;
                Application.Exit();
            }
        }

        /// <summary>
        /// For any user whose id is not 1, logs out from the license server and then exits, using
        /// server, port and domain values held in AppContext settings. A missing setting is passed
        /// as an empty string.
        /// </summary>
        private void btnExit_Click(object sender, EventArgs e)
        {
            string strsecret = string.Empty;
            string machineName = string.Empty;
            string strport = string.Empty;
            string strdomain = string.Empty;
            string strdomainusername = string.Empty;
            string strdomainpassword = string.Empty;

            if (_loginUser.UserId != 1)
            {
                if (AppContext.HasSettings<string>("TOKEN")) strsecret = AppContext.GetSetting<string>("TOKEN");
                if (AppContext.HasSettings<string>("SERVERMACHINENAME")) machineName = AppContext.GetSetting<string>("SERVERMACHINENAME");
                if (AppContext.HasSettings<string>("SERVERPORT")) strport = AppContext.GetSetting<string>("SERVERPORT");
                if (AppContext.HasSettings<string>("DOMAIN")) strdomain = AppContext.GetSetting<string>("DOMAIN");
                if (AppContext.HasSettings<string>("DOMAINUSERNAME")) strdomainusername = AppContext.GetSetting<string>("DOMAINUSERNAME");
                if (AppContext.HasSettings<string>("DOMAINPASSWORD")) strdomainpassword = AppContext.GetSetting<string>("DOMAINPASSWORD");

                string strIPAddress = string.Empty;
                var host = Dns.GetHostName();
                var hostEntry = Dns.GetHostEntry(host);
                var allIPv4 = hostEntry.AddressList
                    .Where(ip => ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                    .Select(ip => ip.ToString()).ToList();
                if (allIPv4.Count > 0) strIPAddress = allIPv4[0];

                if (AppContext.HasSettings<string>("TOKEN")) strsecret = AppContext.GetSetting<string>("TOKEN");
                // A result other than SUCCESS is only logged; the application exits anyway. The
                // first three characters of the code are parsed as the error number for
                // GetErrorDetails, so an answer like "105..." gives 105 and the code must start
                // with three digits.
                string strErrCode = POSLicenseHelper.Instance.Logout(_loginUser.UserId.Value, strsecret, machineName, strport, strdomain, strdomainusername, strdomainpassword);
                if (strErrCode != "SUCCESS")
                {
                    string strErr = POSLicenseHelper.Instance.GetErrorDetails(Convert.ToInt32(strErrCode.Substring(0, 3)));
                    Logger.LogToFile("Logout failed.Reason : " + strErr);
                }
            }
            // Application.Exit raises FormClosing on open forms, which runs
            // NPOSMainForm_FormClosing.
            Application.Exit();
        }

        /// <summary>
        /// Opens the password dialog under the exception policy and then hides the sliding page.
        /// </summary>
        private void btnChangePwd_Click(object sender, EventArgs e)
        {

            try
            {
                ShowPasswordChange();

            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
            c1DockingTab1.SlideHidePage();

        }

        /// <summary>
        /// Hides the sliding page without changing the screen shown in Main.
        /// </summary>
        private void btnSlide_Click(object sender, EventArgs e)
        {
            c1DockingTab1.SlideHidePage();
        }
        #endregion

        #region Slide Button Hide
        /// <summary>
        /// Clicking the tab reuses the toggle handler with empty event data.
        /// </summary>
        private void c1DockingTab1_Click(object sender, EventArgs e)
        {
            HandleSliderControlToggle(this, new GlobalEventArgs(null));
        }

        #endregion

        #region Global Button Click Event
        /// <summary>
        /// F12 shows the name of the deepest focused control.
        /// </summary>
        private void NPOSMainForm_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F12)
                ShowActiveControlName();
        }
        /// <summary>
        /// Escape on any strip button hides the sliding page.
        /// </summary>
        private void ApplicationAreaButtons_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                c1DockingTab1.SlideHidePage();
        }

        /// <summary>
        /// Forces a full garbage collection; the button is hidden in the designer.
        /// </summary>
        private void veldeBexC1Button1_Click(object sender, EventArgs e)
        {
            GC.Collect();
        }
        #endregion

        /// <summary>
        /// Removes the POS, admin and back-office views from Main. Then, for users other than id 1,
        /// logs out using the license settings that POSLicenseHelper supplies rather than
        /// AppContext. With no settings row it logs and returns, and closing is never cancelled.
        /// </summary>
        private void NPOSMainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            RemoveViewPartFromMainRegion(POSUI);
            RemoveViewPartFromMainRegion(ADMINUI);
            RemoveViewPartFromMainRegion(BACKOFFICEUI);

            if (_loginUser.UserId != 1)
            {
                DataSet dsDetails = POSLicenseHelper.Instance.GetLICSSettings();
                // An empty settings table ends the handler after logging, so no logout is
                // attempted.
                if (dsDetails.Tables[0].Rows.Count == 0)
                {
                    Logger.LogToFile("No license settings found.Logout failed.");
                    return;
                }


                // Convert.ToString turns a DBNull column into an empty string, so missing values
                // are passed on as "".
                string machineName = Convert.ToString(dsDetails.Tables[0].Rows[0]["MACHINENAME"]);
                string strport = Convert.ToString(dsDetails.Tables[0].Rows[0]["PORT"]);
                string strdomain = Convert.ToString(dsDetails.Tables[0].Rows[0]["DOMAIN"]);
                string strdomainusername = Convert.ToString(dsDetails.Tables[0].Rows[0]["DOMAINUSERNAME"]);
                string strdomainpassword = Convert.ToString(dsDetails.Tables[0].Rows[0]["DOMAINPASSWORD"]);

                string strIPAddress = string.Empty;
                var host = Dns.GetHostName();
                var hostEntry = Dns.GetHostEntry(host);
                var allIPv4 = hostEntry.AddressList
                    .Where(ip => ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                    .Select(ip => ip.ToString()).ToList();
                if (allIPv4.Count > 0) 
                    strIPAddress = allIPv4[0];

                string strsecret = string.Empty;
                if (AppContext.HasSettings<string>("TOKEN")) strsecret = AppContext.GetSetting<string>("TOKEN");
                // The session token still comes from AppContext. A result other than SUCCESS is
                // only logged, and its first three characters must parse as the error number.
                string strErrCode = POSLicenseHelper.Instance.Logout(_loginUser.UserId.Value, strsecret, machineName, strport, strdomain, strdomainusername, strdomainpassword);
                if (strErrCode != "SUCCESS")
                {
                    string strErr = POSLicenseHelper.Instance.GetErrorDetails(Convert.ToInt32(strErrCode.Substring(0, 3)));
                    Logger.LogToFile("Logout failed.Reason : " + strErr);
                }

            }

        }

        private static bool IsDBAccessible()
        {
            bool blnSuccess = false;
            string _connString = AppContext.ConnectionString;
            SqlConnection _sqlcon = new SqlConnection(_connString);

            try
            {
                _sqlcon.Open();
                blnSuccess = true;
            }
            catch (Exception)
            {
                blnSuccess = false;
            }
            finally
            {
                if (_sqlcon.State == ConnectionState.Open)
                    _sqlcon.Close();
                _sqlcon.Dispose();
            }

            return blnSuccess;
        }
    }
}
