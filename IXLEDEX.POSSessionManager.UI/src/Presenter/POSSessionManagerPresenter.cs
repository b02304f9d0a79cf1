/*
 * Runs the point-of-sale session screen for this machine's terminal. The constructor builds the
 * view, resolves the model, caches two policy flags, wires the handlers and loads model data for
 * the terminal. ReloadPOSSession reads the "SessionInfo" application setting to fill the labels
 * and pick which buttons are enabled. The create, opening-amount and closing-amount handlers call
 * it after they act. Close and blind close share one flow: confirm, call the model, disable the
 * buttons, then hand the captured session id to ViewDrawerSummaryAfterCloseSession, which closes
 * the screen and may show the drawer summary report. Failures go to the "WinFormUIPolicy"
 * exception policy.
 */
using System;
using System.IO;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.CompositeUI;
using VeldeBex.Core;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using Microsoft.Practices.Unity;
using VeldeBex.Security.Business;
using IXLEDEX.POSSessionManager.Business;
using IXLEDEX.POSSessionManager.UI;
using NPOS.Types.Report.BackOffice;
using IXLEDEX.CrystalReports;
using NPOS.Types.Report.POS;
using IXLEDEX.POS.Terminal.Business;
using System.Data;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.POSSessionManager.Presenter
{
    /// <summary>
    /// Presenter for one session-manager view; the view is created here and kept for the
    /// presenter's lifetime.
    /// </summary>
    public class POSSessionManagerPresenter : PresenterBase
    {
        #region private

        /// <summary>
        /// Typed reference to the same control assigned to the base UI property, so its buttons and
        /// labels can be reached without casting.
        /// </summary>
        private xctlPOSSessionManager _ui;
        IPOSSessionManagerModel _POSSessionManagerModel;
        frmOpeningClosingAmount _frmOpeningClosingAmount;
        /// <summary>
        /// Last session read by ReloadPOSSession, ViewDrawerSummary or a close handler;
        /// BtnOpeningAmt_Click uses it to look up the stored opening amount.
        /// </summary>
        POSSessionInfo _currentSession;
        /// <summary>
        /// Read once in the constructor; it gates the drawer summary button and both report paths.
        /// </summary>
        bool isDrawerSummaryAllowed;
        bool isBlindCloseAllowed; 
        bool isOpeningAmount = false;
        #endregion

        public POSSessionManagerPresenter() 
        {
            UI = new xctlPOSSessionManager();
            _ui = (xctlPOSSessionManager)UI;
            _POSSessionManagerModel = Unity.Instance.Resolve<IPOSSessionManagerModel>();
            // A null policy value converts to false, so a missing setting hides the related
            // buttons.
            isDrawerSummaryAllowed = Convert.ToBoolean(PolicySettingReader.Read("AllowDrawerSummaryView"));
            isBlindCloseAllowed = Convert.ToBoolean(PolicySettingReader.Read("AllowBlindSessionClosure"));

            _ui.Load += new EventHandler(_ui_Load);
            _ui.btnOpeningAmt.Click += new EventHandler(BtnOpeningAmt_Click);
            _ui.btnClosingAmt.Click += new EventHandler(BtnClosingAmt_Click);
            _ui.btnCreateSession.Click += new EventHandler(BtnCreateSession_Click);
            _ui.btnCloseSession.Click += new EventHandler(BtnCloseSession_Click);
            _ui.btnBlindCloseSession.Click += new EventHandler(BtnBlindCloseSession_Click);
            _ui.btnDrawerSummaryRpt.Click += new EventHandler(BtnDrawerSummaryRpt_Click);
            _ui.btnClose.Click += new EventHandler(BtnClose_Click);
            _ui.KeyDown += new KeyEventHandler(_ui_KeyDown);

            // Single quotes in the machine name are doubled so the name stays one string literal
            // in the filter, e.g. O'NEIL becomes TerminalName = 'O''NEIL'. The load runs here so
            // TerminalName and Initial are ready when the Load handler refreshes the view.
            _POSSessionManagerModel.LoadData(new FilterCriteria("TerminalName = '" + System.Environment.MachineName.Replace("'", "''") + "'"));
        }

        void _ui_KeyDown(object sender, KeyEventArgs e)
        {
            //Enables a user to close the screen by pressing escape key 
            if (e.KeyCode == Keys.Escape)
                _ui.FindForm().Close();
        }

        #region Private Methods

        /// <summary>
        /// The first refresh waits until the view loads, so labels and buttons are set before the
        /// user sees them.
        /// </summary>
        private void _ui_Load(object sender, EventArgs e)
        {
            ReloadPOSSession();
        }

        private void BtnClose_Click(object sender, EventArgs e)
        {
            _ui.FindForm().Close();
        }

        private void BtnDrawerSummaryRpt_Click(object sender, EventArgs e)
        {
            ViewDrawerSummary();
        }

        /// <summary>
        /// Differs from BtnCloseSession_Click only in calling CloseSessionBlind instead of
        /// CloseSession.
        /// </summary>
        private void BtnBlindCloseSession_Click(object sender, EventArgs e)
        {
            try
            {
                int sessionID = 0;
                // With no session setting there is nothing to close, so the user is warned and
                // nothing changes.
                if (!AppContext.HasSettings<POSSessionInfo>("SessionInfo"))
                {
                    WindowsHelper.ShowMessage(string.Format(AppContext.ResourceManager.GetString("Generic_Invoice_SessionClosed")),
                            MessageBoxIcon.Warning);
                    return;
                }
                _currentSession = AppContext.GetSetting<POSSessionInfo>("SessionInfo");
                // The id is captured before the close call so the report shown afterwards is for
                // the session that was just closed.
                sessionID = _currentSession.POSSessionId;

                // Answering No leaves the session open and the screen unchanged.
                if (WindowsHelper.ShowMessage(string.Format(AppContext.ResourceManager.GetString("Invoice_AskToCloseSessionOnZOut")), MessageBoxIcon.Question,
                    MessageBoxButtons.YesNo) == DialogResult.No) return;

                _POSSessionManagerModel.CloseSessionBlind();
                // Buttons are disabled rather than refreshed because the screen is about to close,
                // or to show only the report.
                DisableAllTheButtons();

                WindowsHelper.ShowMessage(string.Format(AppContext.ResourceManager.GetString("Invoice_ZOutOperationSuccessful")),
                                 MessageBoxIcon.Information);
                ViewDrawerSummaryAfterCloseSession(sessionID);
            }
            catch (Exception ex)
            {
                // The policy decides whether the error is only reported or rethrown; the bare
                // throw keeps the original stack trace.
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        private void BtnCloseSession_Click(object sender, EventArgs e)
        {
            try
            {
                int sessionID = 0;
                if (!AppContext.HasSettings<POSSessionInfo>("SessionInfo"))
                {
                    WindowsHelper.ShowMessage(string.Format(AppContext.ResourceManager.GetString("Generic_Invoice_SessionClosed")),
                            MessageBoxIcon.Warning);
                    return;
                }
                _currentSession = AppContext.GetSetting<POSSessionInfo>("SessionInfo");
                sessionID = _currentSession.POSSessionId;

                if (WindowsHelper.ShowMessage(string.Format(AppContext.ResourceManager.GetString("Invoice_AskToCloseSessionOnZOut")), MessageBoxIcon.Question,
                    MessageBoxButtons.YesNo) == DialogResult.No) return;

                // Same flow as the blind close above, but through the model's normal CloseSession.
                _POSSessionManagerModel.CloseSession();
                DisableAllTheButtons();              

                WindowsHelper.ShowMessage(string.Format(AppContext.ResourceManager.GetString("Invoice_ZOutOperationSuccessful")),
                                 MessageBoxIcon.Information);                
                ViewDrawerSummaryAfterCloseSession(sessionID);
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        /// <summary>
        /// btnClose is left enabled so the user can still dismiss the screen.
        /// </summary>
        private void DisableAllTheButtons()
        {
            _ui.btnCreateSession.Enabled = false;
            _ui.btnOpeningAmt.Enabled = false;
            _ui.btnClosingAmt.Enabled = false;
            _ui.btnDrawerSummaryRpt.Enabled = false;
            _ui.btnCloseSession.Enabled = false;
            _ui.btnBlindCloseSession.Enabled = false;
        }

        private void BtnCreateSession_Click(object sender, EventArgs e)
        {
            try
            {
                // After the model creates the session, the refresh rereads the session setting so
                // the labels and buttons match it before the success message appears.
                _POSSessionManagerModel.CreateSession();
                ReloadPOSSession();
                WindowsHelper.ShowMessage(string.Format(AppContext.ResourceManager.GetString("Invoice_SessionCreated")),
                                                             MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        /// <summary>
        /// The closing amount is edited through a separate presenter hosted in a modal window. The
        /// control is unloaded from the window before the window and the presenter are disposed.
        /// The refresh then shows the new closing amount.
        /// </summary>
        private void BtnClosingAmt_Click(object sender, EventArgs e)
        {
            CloseSessionPresenter theControl = new CloseSessionPresenter();

            Form theWindow = WindowsHelper.LoadControlInForm(theControl.UI, "Close Session Details", true);            
            theWindow.MaximizeBox = false;
            theWindow.MinimizeBox = false;
            theWindow.FormBorderStyle = FormBorderStyle.FixedSingle;
            theWindow.ShowDialog();

            WindowsHelper.UnloadControlFromForm(theWindow, theControl.UI);

            theWindow.Dispose();
            theControl.Dispose();
            ReloadPOSSession();
            

        }

        /// <summary>
        /// Holds the opening amount offered as the dialog's default. It keeps its previous value,
        /// null at first, when no session is known.
        /// </summary>
        decimal? amount = null;

        private void BtnOpeningAmt_Click(object sender, EventArgs e)
        {
            isOpeningAmount = true;
            decimal? temp = null;

            // The stored amount is looked up only when a session has been loaded; otherwise the
            // earlier value is offered.
            if (_currentSession != null)
                amount = _POSSessionManagerModel.GetOpeningAmount(_currentSession.POSSessionId);

            // true opens the dialog in opening-amount mode with the current amount pre-filled.
            _frmOpeningClosingAmount = new frmOpeningClosingAmount(true, amount);
            _frmOpeningClosingAmount.ShowDialog();

            // The dialog's Amount stays at the pre-filled value on Cancel or Escape, and holds the
            // entered value only after OK succeeds.
            temp = _frmOpeningClosingAmount.Amount.ToNullableDecimal();
            if (temp == null)
                _ui.lblOpeningAmt.Text = "";
            else
                _ui.lblOpeningAmt.Text = temp.ToString();

            _frmOpeningClosingAmount.Dispose();
            // Whenever a session setting exists, the refresh overwrites the label just set with
            // the amount the model now reports.
            ReloadPOSSession();
        }

        private void ReloadPOSSession()
        {
            decimal? temp = null;

            if (AppContext.HasSettings<POSSessionInfo>("SessionInfo"))
            {
                // The session is fetched again by id instead of using the cached setting object,
                // so the labels show the current stored values.
                _currentSession = POSSessionInfo.Get(AppContext.GetSetting<POSSessionInfo>("SessionInfo").POSSessionId);
                _ui.lblSessionID.Text = _currentSession.POSSessionId.ToString();
                _ui.lblOpenedOn.Text = _currentSession.OpenedOn.ToString();
                _ui.lblOpenedBy.Text = _currentSession.OpenedBy.FullName + " (" + _currentSession.OpenedBy.UserName + ")";
                
                temp = _POSSessionManagerModel.GetOpeningAmount(_currentSession.POSSessionId);

                // A null opening amount is shown as an empty label rather than a zero.
                if (temp == null)
                    _ui.lblOpeningAmt.Text = "";
                else
                    _ui.lblOpeningAmt.Text = _POSSessionManagerModel.GetOpeningAmount(_currentSession.POSSessionId).ToString();

                _ui.lblClosingAmt.Text = _POSSessionManagerModel.GetClosingAmount(_currentSession.POSSessionId).ToString();

                _ui.btnCreateSession.Enabled = false;
                // The drawer-summary and blind-close buttons follow the cached policy flags; the
                // other session actions are always enabled while a session exists.
                _ui.btnDrawerSummaryRpt.Enabled = isDrawerSummaryAllowed;
                _ui.btnOpeningAmt.Enabled = true;
                _ui.btnClosingAmt.Enabled = true;
                _ui.btnCloseSession.Enabled = true;
                _ui.btnBlindCloseSession.Enabled = isBlindCloseAllowed;
                _ui.lblPrompt.Text = "Active Session ID:";
            }
            else
            {
                // With no session, only Create Session stays available.
                _ui.btnDrawerSummaryRpt.Enabled = false;
                _ui.btnCloseSession.Enabled = false;
                _ui.btnBlindCloseSession.Enabled = false;
                _ui.btnOpeningAmt.Enabled = false;
                _ui.btnClosingAmt.Enabled = false;                
                _ui.btnCreateSession.Enabled = true;
                _ui.lblPrompt.Text = "No active session found! Please create a session.";
            }

            // Set in both branches so the terminal is always shown, e.g. "POS1 (P1)".
            _ui.lblTerminal.Text = _POSSessionManagerModel.TerminalName + " (" + _POSSessionManagerModel.Initial + ")";
        }

        /// <summary>
        /// Always ends by closing the screen. The report is shown only when both the cached flag
        /// and a fresh policy read allow it, and the screen closes before the report opens.
        /// </summary>
        public void ViewDrawerSummaryAfterCloseSession(int posSessionID)
        {
            if (!isDrawerSummaryAllowed)
            {
                _ui.FindForm().Close(); ;
                return;
            }

            try
            {
                string fileName = "DSMain.rpt";
                string filePath = Path.Combine(AppContext.SystemReportPath, fileName);

                // The policy is read again at call time, so if it now reads false the user is
                // warned instead of seeing the report.
                if (!Convert.ToBoolean(PolicySettingReader.Read("AllowDrawerSummaryView")))
                {
                    WindowsHelper.ShowMessage(string.Format(AppContext.ResourceManager.GetString("Invoice_DrawerSummaryViewingNotAllowed")),
                        MessageBoxIcon.Warning);                    
                    _ui.FindForm().Close();
                    return;
                }

                IBackOfficeReportModel posReportModel = Unity.Instance.Resolve<IBackOfficeReportModel>();

                int posSessionId = posSessionID;
                // Report data is fetched for the given id through the back-office model before the
                // screen closes.
                DataSet ds = posReportModel.GetDrawerSummaryReportDataForCloseSession(posSessionId);

                _ui.FindForm().Close();

                CrystalReportManager crMgr = Unity.Instance.Resolve<CrystalReportManager>();
                crMgr.ViewReport("DrawerSummary", filePath, ds, false);
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        /// <summary>
        /// Shows the drawer summary for the open session without closing the screen. It uses the
        /// cached setting and the POS report model rather than the back-office one.
        /// </summary>
        public void ViewDrawerSummary()
        {
            if (!AppContext.HasSettings<POSSessionInfo>("SessionInfo"))
            {
                WindowsHelper.ShowMessage(string.Format(AppContext.ResourceManager.GetString("Generic_Invoice_SessionClosed")),
                        MessageBoxIcon.Warning);               
                return;
            }
            _currentSession = AppContext.GetSetting<POSSessionInfo>("SessionInfo");
            // Unlike the post-close path, only the cached flag is checked here.
            if (!isDrawerSummaryAllowed)
            {
                WindowsHelper.ShowMessage(string.Format(AppContext.ResourceManager.GetString("Invoice_DrawerSummaryViewingNotAllowed")),
                        MessageBoxIcon.Warning);
                return;
            }

            try
            {
                string fileName = "DSMain.rpt";
                string filePath = Path.Combine(AppContext.SystemReportPath, fileName);

                IPOSReportModel posReportModel = Unity.Instance.Resolve<IPOSReportModel>();

                int posSessionId = _currentSession.POSSessionId;
                DataSet ds = posReportModel.GetDrawerSummaryReportData(posSessionId);

                CrystalReportManager crMgr = Unity.Instance.Resolve<CrystalReportManager>();
                crMgr.ViewReport("DrawerSummary", filePath, ds, false);

            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        } 
        #endregion
       
    }
}
