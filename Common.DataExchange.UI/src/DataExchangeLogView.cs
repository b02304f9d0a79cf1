/*
 * Shows one session's log text in a read-only text box that does not wrap lines and scrolls both
 * ways. On Showing, the view resolves the dashboard model registered under a name. It takes the
 * received or sent packages by dxType, finds the package row by its id and reads the session id
 * from the column named after sessionType. It then fetches that session's LogFile value and passes
 * it to the presentation's ViewLog. The presentation's binding change copies LogFileText into the
 * box. Any failure goes to the UI exception policy, which may rethrow it. Closing unsubscribes and
 * disposes the presentation.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.Practices.Unity;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms.Controls;
using Common.DataExchange.UI.Presentation;
using Common.DataSync.DataAccess.SQL;
using Common.Types.DataExchangeDashboard;

namespace Common.DataExchange.UI
{
    /// <summary>
    /// The log of one session of a sent or received package: the package's row names its session
    /// of the kind asked for (receive, process, send or collection), the session's log row names
    /// the file.
    /// </summary>
    public class DataExchangeLogView : ViewPart
    {
        private DataExchangeLogViewPresentation _pmodel;
        private readonly string _dxType;
        private readonly string _sessionType;
        private readonly int _dxId;
        private TextBox txtLog;
        private VeldeBexC1Button btnClose;

        public DataExchangeLogView(DataExchangeLogViewPresentation pmodel, string dxType, string sessionType, int dxId)
        {
            _pmodel = pmodel;
            _dxType = dxType;
            _sessionType = sessionType;
            _dxId = dxId;
            txtLog = new TextBox { Name = "txtLog", Multiline = true, ReadOnly = true, WordWrap = false, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill };
            btnClose = new VeldeBexC1Button { Name = "btnClose", Text = "Close", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
            CancelButton = btnClose;
            Controls.Add(txtLog);
            Controls.Add(btnClose);
            Size = new Size(720, 420);
            SupportsSizing = true;
            Name = _pmodel.DisplayName;
            _pmodel.DataBindingChanged += _pmodel_DataBindingChanged;
        }

        private void _pmodel_DataBindingChanged(object sender, DataBindingChangedEventArgs e)
        {
            txtLog.Text = _pmodel.LogFileText;
            // Clears any selection and puts the caret at the start of the text once it has been
            // replaced.
            txtLog.Select(0, 0);
        }

        protected override void ViewPart_Showing()
        {
            // A package or log that cannot be read is told in a message; the window opens empty.
            try
            {
                IDataExchangeDashboardModel model = Unity.Instance.Resolve<IDataExchangeDashboardModel>("CurrentDataExchangeDashboardModel");
                // Any dxType other than "DxReceive" reads the sent packages; all three arguments
                // are null, and the package is then looked up in the returned table.
                DataTable packages = _dxType == "DxReceive" ? (DataTable)model.GetReceiveData(null, null, null) : model.GetSendData(null, null, null);
                // "receivesession" is read from DxReceiveSessionId, "collectionsession" from DxCollectionSessionId.
                string sessionColumn = "Dx" + Char.ToUpper(_sessionType[0]) + _sessionType.Substring(1, _sessionType.Length - 8) + "SessionId";
                // For example, dxType "DxSend" and id 42 give the filter "DxSendId = 42".
                DataRow[] package = packages.Select(_dxType + "Id = " + _dxId);
                // When no package row matches, the session id falls back to 0.
                int sessionId = package.Length == 0 ? 0 : DBValueToCLRConverter.ToInt(package[0][sessionColumn], 0);
                // Only the LogFile column is requested, for the session log rows whose
                // DXSessionLogId equals that session id.
                DataTable session = new SessionManagerDataAccess().GetSessionInfo(new ColumnList("LogFile"), new FilterCriteria("DXSessionLogId = " + sessionId), null).Tables[0];
                // With no session row, ViewLog gets null; otherwise it gets the first row's
                // LogFile value, with null as the conversion fallback.
                _pmodel.ViewLog(session.Rows.Count == 0 ? null : DBValueToCLRConverter.ToString(session.Rows[0]["LogFile"], null));
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy")) throw;
            }
        }

        protected override void ViewPart_Closing()
        {
            // The null guard lets a second close return at once, since the first close sets the
            // presentation to null.
            if (_pmodel == null)
                return;
            _pmodel.DataBindingChanged -= _pmodel_DataBindingChanged;
            _pmodel.Dispose();
            _pmodel = null;
        }
    }
}
