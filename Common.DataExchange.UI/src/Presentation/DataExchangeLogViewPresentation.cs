/*
 * Resolves the current dashboard model from the Unity container and holds the text of one session
 * log for display. ViewLog asks the model for a named log's text, stores it and raises a binding
 * change so views re-read LogFileText. LogFileText stays null until ViewLog runs, and construction
 * throws UIException if resolution yields null.
 */
using Common.Types.DataExchangeDashboard;
using VeldeBex;
using VeldeBex.Core;
using Microsoft.Practices.Unity;

namespace Common.DataExchange.UI.Presentation

{
    /// <summary>Presentation model for viewing the text of a data exchange session log</summary>

    public class DataExchangeLogViewPresentation : PresentationModelBase
    {
        private IDataExchangeDashboardModel _dataExchangeDashBoardModel;
        private string _logFileText;

        public DataExchangeLogViewPresentation()
        {
            // Uses the general registration, not the detail-view one.
            _dataExchangeDashBoardModel = Unity.Instance.Resolve<IDataExchangeDashboardModel>("CurrentDataExchangeDashboardModel");
            if (_dataExchangeDashBoardModel == null)
            {
                throw new UIException("Business model instance not found");
            }

            DisplayName = "DataExchange Logs";
        }

        protected override void OnDispose()
        {
            UnbindFromDomainModels();
            base.OnDispose();
        }

        public string LogFileText
        {
            get { return _logFileText; }
        }

        #region public miscellaneous

        public void ViewLog(string logFileName)
        {
            // Overwrites any previously viewed log; nothing is cached between calls.
            _logFileText  = _dataExchangeDashBoardModel.GetSessionLogText(logFileName);

            // Raised only after the field is set so bound views read the new text.
            base.OnDataBindingChanged();
        }

        #endregion public miscellaneous

        #region binding

        protected override void BindToDomainModels()
        {
        }

        /// <summary>
        /// Empty, as the constructor subscribes to nothing; OnDispose still calls it.
        /// </summary>
        protected override void UnbindFromDomainModels()
        {
        }

        #endregion binding
    }
}
