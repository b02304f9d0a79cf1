/*
 * Resolves a named dashboard model from the Unity container and exposes the rows of one event
 * table through a BindingSource for read-only viewing. Construction throws UIException if
 * resolution yields null. LoadData fetches the table for an event sequence and table name, tags it
 * with filter-style and read-only extended properties, makes it the binding source's data source
 * and raises a binding change. IsDirty always reports false.
 */
using Common.Types.DataExchangeDashboard;
using VeldeBex;
using VeldeBex.Core;
using Microsoft.Practices.Unity;
using System.Data;
using System.Windows.Forms;

namespace Common.DataExchange.UI.Presentation

{
    /// <summary>Presentation model for viewing contents of a data exchange event record. </summary>

    public class DataExchangeEventDataPresentation : PresentationModelBase
    {
        private IDataExchangeDashboardModel _dataExchangeDashBoardModel;
        private BindingSource _dataExchangeEventDataListBindingSource;

        public DataExchangeEventDataPresentation()
        {
            // Uses the detail-view registration, which differs from the one the log view
            // presentation resolves.
            _dataExchangeDashBoardModel = Unity.Instance.Resolve<IDataExchangeDashboardModel>("CurrentDataExchangeDashboardModelForDetailView");

            if (_dataExchangeDashBoardModel == null)
            {
                throw new UIException("Business model instance not found");
            }

            DisplayName = "Data Exchange Event Data";
            _dataExchangeEventDataListBindingSource = new BindingSource();
            BindToDomainModels();
        }

        protected override void OnDispose()
        {
            // Only the reference is cleared; the BindingSource is not disposed here.
            _dataExchangeEventDataListBindingSource = null;
            UnbindFromDomainModels();
            base.OnDispose();
        }

        public BindingSource EventDataList
        {
            get { return _dataExchangeEventDataListBindingSource; }
        }

        /// <summary>
        /// The getter ignores the stored value, so this presentation never reports unsaved changes
        /// even though the setter still forwards to the base.
        /// </summary>
        public override bool IsDirty
        {
            get
            {
                return false;
            }
            protected set
            {
                base.IsDirty = value;
            }
        }

        /// <summary>
        /// Get the contents of the given table for the given event for viewing (readonly) in the UI.
        /// </summary>
        public void LoadData(int eventSequence, string tableName)
        {

            DataTable tableData = _dataExchangeDashBoardModel.GetTableData(eventSequence, tableName);

            // Both properties are added before the table is assigned as DataSource, so the table
            // already carries them when it is bound.
            Utilities.AddTableProperty(tableData, ExtendedTableProperties.FilterStyle, 'D');
            Utilities.AddTableProperty(tableData, ExtendedTableProperties.ReadOnly, true);

            EventDataList.DataSource = tableData;

            // Raised after the data source swap so bound views refresh against the new table.
            base.OnDataBindingChanged();
        }

        /// <summary>
        /// Empty because the model is only queried on demand in LoadData.
        /// </summary>
        protected override void BindToDomainModels()
        {
        }

        protected override void UnbindFromDomainModels()
        {
        }
    }
}
