using System;
using System.Data;
using System.Windows.Forms;

using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security;
using VeldeBex.Windows.Forms.Composite;
using Common.Types.DataExchangeDashboard;

namespace Common.DataExchangeDashboard.UI.WinForm.Presentation
{
    /// <summary>
    /// Presentation model of the data exchange dashboard: the received and sent packages and the
    /// open sessions, and the views opened from them.
    /// </summary>
    public class DataExchangeDashboardPresentation : PresentationModelBase
    {
        private const string RegionName = "DataExchange";

        private IDataExchangeDashboardModel _model;
        private readonly BindingSource _receiveList = new BindingSource();
        private readonly BindingSource _sendList = new BindingSource();
        private readonly BindingSource _openSessionList = new BindingSource();
        private readonly bool _isServerMachine;

        public DataExchangeDashboardPresentation(IDataExchangeDashboardModel model)
        {
            _model = model;
            DisplayName = "Data Exchange";
            if (Unity.Instance.IsRegistered<IServerMachineDetectionService>())
                _isServerMachine = Unity.Instance.Resolve<IServerMachineDetectionService>().IsServerMachine();
            // The views opened from the dashboard show in a modal window of their own region.
            if (!RegionManager.Instance.ContainsRegion(RegionName))
            {
                Form window = new Form();
                window.StartPosition = FormStartPosition.CenterScreen;
                RegionManager.Instance.RegisterRegion(RegionName, window);
                RegionManager.Instance.GetRegion(RegionName).AddBehavior(RegionBehaviorFactory.CreateWindowModalBehavior(true));
            }
            BindToDomainModels();
            RefreshStatus();
        }

        public BindingSource ReceiveList
        {
            get { return _receiveList; }
        }

        public BindingSource SendList
        {
            get { return _sendList; }
        }

        public BindingSource OpenSessionList
        {
            get { return _openSessionList; }
        }

        public string ReceiveDescription
        {
            get { return String.Format("{0} package(s) received", _receiveList.Count); }
        }

        public string SendDescription
        {
            get { return String.Format("{0} package(s) sent", _sendList.Count); }
        }

        /// <summary>True on the store server (the machine where the scheduler service is installed).</summary>
        public bool IsServerMachine
        {
            get { return _isServerMachine; }
        }

        /// <summary>Reloads the received and sent packages and the open sessions.</summary>
        public void RefreshStatus()
        {
            _receiveList.DataSource = _model.GetReceiveData(null, null, null);
            _sendList.DataSource = _model.GetSendData(null, null, null);
            _openSessionList.DataSource = _model.GetOpenSessions().Tables[0];
            OnPropertyChanged("ReceiveDescription");
            OnPropertyChanged("SendDescription");
            OnDataBindingChanged();
        }

        /// <summary>Closes the session selected in the open sessions list.</summary>
        public void CloseSession()
        {
            DataRowView row = _openSessionList.Current as DataRowView;
            if (row == null)
                return;
            _model.CloseSession(DBValueToCLRConverter.ToInt(row["DxSessionLogId"], 0));
            RefreshStatus();
        }

        /// <summary>Opens the events and tables of the package selected in the list of dxType ("DxReceive" or "DxSend").</summary>
        public void ShowDataExchangeDetailViewUI(string dxType)
        {
            DataRowView row = (dxType == "DxReceive" ? _receiveList : _sendList).Current as DataRowView;
            if (row == null)
                return;
            ShowView("DataExchangeDetailView", new ParameterOverride("dxId", DBValueToCLRConverter.ToInt(row[dxType + "Id"], 0)),
                new ParameterOverride("dxType", dxType));
        }

        /// <summary>Opens the session log of the selected package.</summary>
        public void ShowDataExchangeLogView(string dxType, string sessionType)
        {
            DataRowView row = (dxType == "DxReceive" ? _receiveList : _sendList).Current as DataRowView;
            if (row == null)
                return;
            ShowView("DataExchangeLogView", new ParameterOverride("dxType", dxType), new ParameterOverride("sessionType", sessionType),
                new ParameterOverride("dxId", DBValueToCLRConverter.ToInt(row[dxType + "Id"], 0)));
        }

        public void ShowDataSyncStatus()
        {
            ShowView("DataSyncStatus");
        }

        public void ShowLogCleanerUI()
        {
            ShowView("DataExchangeLogCleaner");
        }

        public void ViewSendManageStatus()
        {
            ShowManageStatus("DxSend");
        }

        public void ViewReceiveMangeStatus()
        {
            ShowManageStatus("DxReceive");
        }

        /// <summary>Opens Manage Status on the package selected in the list of dxType; the lists then show its status.</summary>
        private void ShowManageStatus(string dxType)
        {
            DataRowView row = (dxType == "DxReceive" ? _receiveList : _sendList).Current as DataRowView;
            if (row == null)
                return;
            ShowView("DataExchangeManageStatus", new ParameterOverride("dxType", dxType), new ParameterOverride("dxId", DBValueToCLRConverter.ToInt(row[dxType + "Id"], 0)));
            RefreshStatus();
        }

        /// <summary>
        /// Shows the view registered under the name; the views read the dashboard model registered
        /// as "CurrentDataExchangeDashboardModel".
        /// </summary>
        private void ShowView(string name, params ResolverOverride[] overrides)
        {
            if (!Unity.Instance.IsRegistered<ViewPart>(name))
                throw new BLLException(String.Format("The view '{0}' is not available.", name));
            ViewPart view = Unity.Instance.Resolve<ViewPart>(name, overrides);
            Region region = RegionManager.Instance.GetRegion(RegionName);
            if (!region.ContainsView(name))
                region.AddView(view, name);
            region.ShowView(name);
        }

        protected override void BindToDomainModels()
        {
            if (_model == null)
                return;
            Unity.Instance.RegisterInstance<IDataExchangeDashboardModel>("CurrentDataExchangeDashboardModel", _model, new ExternallyControlledLifetimeManager());
        }

        protected override void UnbindFromDomainModels()
        {
            _model = null;
        }

        protected override void OnDispose()
        {
            UnbindFromDomainModels();
            RegionManager.Instance.UnregisterRegion(RegionName);
            base.OnDispose();
        }
    }
}
