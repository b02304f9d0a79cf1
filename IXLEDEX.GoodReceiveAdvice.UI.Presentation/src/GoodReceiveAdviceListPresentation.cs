/*
 * Keeps a read-only, filterable list of good receive advices for a WinForms screen. It fetches a
 * DataSet through the business model using the configured list's columns, criteria and sort order,
 * and exposes the first table through a BindingSource. It also remembers the id, number and date
 * of the current row. Broker events keep the data current: an update event merges one refetched
 * row, and a filter event for this list rebuilds the whole list. Refresh, Revert and the update
 * handler expect the List getter to have run first, because only PrepareList creates the data set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;

namespace IXLEDEX.GoodReceiveAdvice.UI.Presentation
{    
    using VeldeBex;
    using VeldeBex.EventBroker;
    using VeldeBex.Core;

    using VeldeBex.Lists.UI.WinForm.Presenter;

    using VeldeBex.Types.Lists;

    using VeldeBex.Windows.Forms;
    using VeldeBex.Windows.Forms.Composite;
    using Microsoft.Practices.Unity;
    using NPOS.Types.GoodReceiveAdvice;

    public class GoodReceiveAdviceListPresentation : PresentationModelBase
    {               
        /// <summary>
        /// Used for fetching, reverting and permission checks; UnbindFromDomainModels disposes it
        /// and sets it to null.
        /// </summary>
        private IGoodReceiveAdviceBusinessModel _adviceModel;

        /// <summary>
        /// Null until List is first read; PrepareList replaces it on every filter change for this
        /// list.
        /// </summary>
        private DataSet _adviceList;
        private System.Windows.Forms.BindingSource _adviceListBindingSource;
        /// <summary>
        /// These three are copied from the current row by the CurrentChanged handler and keep their
        /// old values when Current becomes null.
        /// </summary>
        private string _selectedAdviceId;
        private string _selectedDocNo;
        private DateTime _selectedDocDate;

        /// <summary>
        /// For Filtering List
        /// </summary>
        private ConfiguredList listConfig;
        /// <summary>
        /// Criteria of the last PrepareList call; Refresh reuses it so a refresh keeps the active
        /// filter.
        /// </summary>
        private FilterCriteria _currentCriteria;
        /// <summary>
        /// Its short code matches the one HandleFilterCriteriaChanged checks before rebuilding the
        /// list.
        /// </summary>
        private FilterCriteriaBuilderManagerPresenter _listFilterCriteriaBuilderManagerPresenter;

        public GoodReceiveAdviceListPresentation(IGoodReceiveAdviceBusinessModel adviceModel)
        {
            _adviceModel = adviceModel;
            DisplayName = "Good Receive Advices";

            _adviceListBindingSource = new System.Windows.Forms.BindingSource();
            _adviceListBindingSource.CurrentChanged += new EventHandler(_adviceListBindingSource_CurrentChanged);
            // OnDispose unregisters these two with new delegates pointing at the same methods.
            ApplicationEventBroker.Instance.RegisterSubscriber("GoodReceiveAdviceUpdated", new EventHandler<GlobalEventArgs>(HandleGoodReceiveAdviceUpdated));
            ApplicationEventBroker.Instance.RegisterSubscriber("FilterCriteriaChanged", new EventHandler<GlobalEventArgs>(HandleFilterCriteriaChanged));

            _listFilterCriteriaBuilderManagerPresenter = new FilterCriteriaBuilderManagerPresenter("GoodsReceiveAdviceList");
            // Loads listConfig, which the List getter and PrepareList read, so it must run before
            // List is bound.
            BindToDomainModels();
        }

        protected override void OnDispose()
        {
            _listFilterCriteriaBuilderManagerPresenter.UI.Dispose();
            _listFilterCriteriaBuilderManagerPresenter.Dispose();

            _adviceListBindingSource.CurrentChanged -= new EventHandler(_adviceListBindingSource_CurrentChanged);
            _adviceListBindingSource = null;
            ApplicationEventBroker.Instance.UnregisterSubscriber("GoodReceiveAdviceUpdated", new EventHandler<GlobalEventArgs>(HandleGoodReceiveAdviceUpdated));
            ApplicationEventBroker.Instance.UnregisterSubscriber("FilterCriteriaChanged", new EventHandler<GlobalEventArgs>(HandleFilterCriteriaChanged));

            // Disposes the model, so no member that uses _adviceModel may be called after this.
            UnbindFromDomainModels();
            base.OnDispose();
        }
        #region Public Interface

        public System.Windows.Forms.BindingSource List
        {
            get 
            {
                // The first read builds the list with the configured default criteria and raises
                // the data binding change.
                if (_adviceList == null)
                {
                    PrepareList(this.listConfig.Criteria);
                    OnDataBindingChanged();
                }
                return _adviceListBindingSource; 
            }
        }

        public string SelectedAdviceId
        {
            get { return _selectedAdviceId; }
        }

        public void View()
        {
            if (string.IsNullOrEmpty(_selectedAdviceId)) return;

            // Single quotes are doubled so the id can sit inside the quoted filter literal.
            FilterCriteria criteria = new FilterCriteria("GRCAdviceDocId = '" + _selectedAdviceId.Replace("'", "''") + "'");
            UserAction action = new UserAction(VeldeBex.UserActions.Read, criteria);
            // Resolves the view through Unity, overriding its "action" constructor argument with a
            // Read action limited to the selected advice.
            ViewPart view = VeldeBex.Unity.Instance.Resolve<GoodReceiveAdvice>(new Microsoft.Practices.Unity.ParameterOverride("action", action));

            // The view is registered under "GRCAdviceView" and then shown by that same name.
            RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).AddView(view, "GRCAdviceView");
            RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ShowView("GRCAdviceView");
        }

        public void Refresh()
        {
            // Clearing keeps the table and the extended column properties set in PrepareList.
            // Merging with MissingSchemaAction.Ignore then adds the rows without adding any new
            // columns.
            _adviceList.Clear();
            _adviceList.Merge(((IRootBusinessObject)_adviceModel).GetList(this.listConfig.Columns, _currentCriteria, this.listConfig.SortOrder),
                false, MissingSchemaAction.Ignore);
        }

        public void Revert()
        {
            if (string.IsNullOrEmpty(_selectedAdviceId)) return;

            string receiveFrom = string.Empty;
            // The model fills receiveFrom for the confirmation text; when a revert is not
            // possible, the method returns without showing a message.
            if(_adviceModel.IsRevertGRCAdvicePossible(_selectedAdviceId, out receiveFrom))
            {
                string message = "Following Good Receive Advice will be reverted." + Environment.NewLine +
                    "Advice No: " + _selectedDocNo + Environment.NewLine +
                    "Dated: " + _selectedDocDate.ToString("dd/MMM/yyyy") + Environment.NewLine +
                    "Received from: " + receiveFrom + Environment.NewLine +
                    Environment.NewLine + "Do you want to continue?";
                // Button2 (No) is the default button, so pressing Enter does not revert.
                if (System.Windows.Forms.MessageBox.Show(message, AppContext.WinFormDefaultMessageCaption,
                    System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2)
                        == System.Windows.Forms.DialogResult.No)
                    return;

                _adviceModel.RevertGRCAdvice(_selectedAdviceId);
                WindowsHelper.ShowMessage("Good Receive Advice reverted successfully", System.Windows.Forms.MessageBoxIcon.Asterisk);

                // The row is removed locally instead of refetching; the primary key on
                // GRCAdviceDocId means at most one row can match.
                DataRow[] rows = _adviceList.Tables[0].Select("GRCAdviceDocId = '" + _selectedAdviceId.Replace("'", "''") + "'");
                if (rows.Length > 0)
                    _adviceList.Tables[0].Rows.Remove(rows[0]);
            }
        }                           
        
        public void NewFilterCriteria(System.Windows.Forms.Panel panel)
        {            
            // The presenter is loaded before its UI is docked and added to the caller's panel.
            _listFilterCriteriaBuilderManagerPresenter.Load();

            _listFilterCriteriaBuilderManagerPresenter.UI.Dock = System.Windows.Forms.DockStyle.Left;
            panel.Controls.Add(_listFilterCriteriaBuilderManagerPresenter.UI);              
        }

        public bool AdviceListEditingAllowed 
        { 
            get { return false; } 
        }

        public bool RevertEnabled 
        {
            // The model decides the permission; the view can use it to enable its revert command.
            get { return _adviceModel.CanGRCAdviceRevert(); } 
        }

        #endregion

        #region Private Methods

        protected override void BindToDomainModels()
        {
            if (_adviceModel == null) return;

            // Read by the list's short code; skipped when there is no model, which leaves
            // listConfig null.
            listConfig = VeldeBex.Lists.Business.BusinessListConfigReader.GetListConfiguration("GoodsReceiveAdviceList");
        }

        protected override void UnbindFromDomainModels()
        {
            if (_adviceModel == null) return;
            _adviceModel.Dispose();
            _adviceModel = null;
        }
        
        void _adviceListBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            // Current is null for an empty list, and the previous selection then stays in place.
            if (_adviceListBindingSource.Current != null)
            {
                DataRow selectedRow = ((DataRowView)_adviceListBindingSource.Current).Row;

                _selectedAdviceId = DBValueToCLRConverter.ToString(selectedRow["GRCAdviceDocId"], "");
                _selectedDocNo = DBValueToCLRConverter.ToString(selectedRow["DocNo"], "");
                // A missing DocDate falls back to the current time; the value is used only in the
                // revert confirmation.
                _selectedDocDate = DBValueToCLRConverter.ToDateTime(selectedRow["DocDate"], DateTime.Now);

                OnPropertyChanged("SelectedAdviceId");
            }
        }

        private void PrepareList(FilterCriteria criteria)
        {
            // Both branches below fetch with the same criteria that is stored here: a null
            // argument falls back to the configured criteria.
            _currentCriteria = criteria ?? listConfig.Criteria;
            if (criteria == null)
            {                
                _adviceList = ((IRootBusinessObject)_adviceModel).GetList(listConfig.Columns, listConfig.Criteria, listConfig.SortOrder);
            }
            else
                _adviceList = ((IRootBusinessObject)_adviceModel).GetList(listConfig.Columns, criteria, listConfig.SortOrder);                              
            
            foreach (DataColumn col in _adviceList.Tables[0].Columns)
            {
                Utilities.AddColumnProperty(col, ExtendedColumnProperties.Caption, listConfig.GetCaption(col.ColumnName));
                Utilities.AddColumnProperty(col, ExtendedColumnProperties.Format, listConfig.GetFormat(col.ColumnName));
                if (listConfig.IsCheckboxFormat(col.ColumnName))
                    Utilities.AddColumnProperty(col, ExtendedColumnProperties.ForceBoolean, true);
                Utilities.AddColumnProperty(col, ExtendedColumnProperties.WidthInPercentage, listConfig.GetWidth(col.ColumnName));
                                
                // The comparison ignores case; the net amount column is shown only when the model
                // reports CanReadPrice.
                if (col.ColumnName.ToUpper() == "NETAMT")
                    Utilities.AddColumnProperty(col, ExtendedColumnProperties.Visible, _adviceModel.CanReadPrice);

            }

            Utilities.AddTableProperty(_adviceList.Tables[0], ExtendedTableProperties.ReadOnly, true);
            Utilities.AddTableProperty(_adviceList.Tables[0], ExtendedTableProperties.FilterStyle, 'D');
            // The key lets the Merge in HandleGoodReceiveAdviceUpdated replace an existing row
            // with the same id instead of adding a duplicate.
            Utilities.SetPrimaryKey(_adviceList.Tables[0], "GRCAdviceDocId");
            // Pointing the binding source at the new table rebinds the grid and resets the current
            // row.
            _adviceListBindingSource.DataSource = _adviceList.Tables[0];
        }

        private void HandleGoodReceiveAdviceUpdated(object sender, GlobalEventArgs e)
        {
            // The event data carries the advice id; an empty id is ignored.
            if (!string.IsNullOrEmpty(e.EventData.ToString()))
            {                
                FilterCriteria criteria = new FilterCriteria("GRCAdviceDocId = '" + e.EventData.ToString().Replace("'", "''") + "'");
                // No sort order is passed because the query returns at most the one advice.
                DataSet ds = ((IRootBusinessObject)_adviceModel).GetList(this.listConfig.Columns, criteria, (SortOrder)null);
                // An id already in the table updates that row; a new id is added as a new row.
                _adviceList.Tables[0].Merge(ds.Tables[0]);
            }            
        }

        private void HandleFilterCriteriaChanged(object sender, GlobalEventArgs e)
        {
            //Catching for this document type only.
            ListFilterInfo filterInfo = (ListFilterInfo)e.EventData;
            // The filter event is shared by other lists, so only this list's short code triggers a
            // rebuild.
            if (filterInfo.ListShortCode == "GoodsReceiveAdviceList")
            {
                PrepareList(new FilterCriteria(filterInfo.FilterCriteria));
                // The row count is written back into the event data for the publisher to read.
                filterInfo.RecordCount = _adviceList.Tables[0].Rows.Count;
            }
        }


        #endregion
    }
}
