/*
 * Backs a list screen of goods return advices. It reads the list layout for the "GRTADVICEList"
 * code and fetches rows from the injected transfer order model the first time List is read. Each
 * column is then tagged with the caption, format, visibility and width from that layout. The
 * binding source's current row drives SelectedId, which ShowDetails uses to open a modal detail
 * form. Filter changes arrive through the application event broker; they reload the rows with the
 * new criteria and report the row count back on the event data. The layout is read in the
 * constructor, before anything can read List.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using VeldeBex.Core;
using VeldeBex.Types.Lists;
using VeldeBex;
using VeldeBex.EventBroker;
using System.ComponentModel;
using WindowsHelper = VeldeBex.Windows.Forms.WindowsHelper;

namespace IXLEDEX.TransferOrder.UI.Presentation
{
    public class TransferOrderListPresentation : PresentationModelBase
    {
        /// <summary>
        /// Source of the list rows; supplied by the caller and queried again on each reload.
        /// </summary>
        private NPOS.Types.TransferOrder.ITransferOrder _transferOrderModel;
        /// <summary>
        /// Last loaded result; it stays null until the first read of List, and that null is what
        /// triggers the lazy load.
        /// </summary>
        private DataSet _transferOrderList;
        private BindingSource _transferOrderListBindingSource;
        /// <summary>
        /// Document id of the current row, kept in step with the binding source; null or empty
        /// means there is nothing to open.
        /// </summary>
        private string _selectedId;
        /// <summary>
        /// List layout for the list code (columns, criteria, sort order, captions, formats,
        /// widths), loaded once in BindToDomainModels.
        /// </summary>
        private ConfiguredList listConfig;
        private VeldeBex.Lists.UI.WinForm.Presenter.FilterCriteriaBuilderManagerPresenter _listFilterCriteriaBuilderManagerPresenter;

        #region Constructor
        public TransferOrderListPresentation(NPOS.Types.TransferOrder.ITransferOrder transferOrderModel)
        {
            _transferOrderModel = transferOrderModel;
            DisplayName = "Goods Return Advices";
            _transferOrderListBindingSource = new BindingSource();
            // Subscribed before any data is bound, so the first row that becomes current already
            // fills SelectedId.
            _transferOrderListBindingSource.CurrentChanged += new EventHandler(_transferOrderListBindingSource_CurrentChanged);
            // The broker is application wide and carries filter changes for every list, so
            // HandleFilterCriteriaChanged checks the list code before reloading.
            ApplicationEventBroker.Instance.RegisterSubscriber("FilterCriteriaChanged", HandleFilterCriteriaChanged);
            _listFilterCriteriaBuilderManagerPresenter = new VeldeBex.Lists.UI.WinForm.Presenter.FilterCriteriaBuilderManagerPresenter("GRTADVICEList");
            // Loads listConfig, which List and PrepareList dereference, so this has to run before
            // either of them is used.
            BindToDomainModels();
        }
        #endregion

        protected override void OnDispose()
        {
            // Removing a newly created delegate works because delegates to the same method on the
            // same instance compare equal.
            _transferOrderListBindingSource.CurrentChanged -= new EventHandler(_transferOrderListBindingSource_CurrentChanged);
            _transferOrderListBindingSource = null;
            ApplicationEventBroker.Instance.UnregisterSubscriber("FilterCriteriaChanged", HandleFilterCriteriaChanged);
            UnbindFromDomainModels();
            base.OnDispose();
        }

        #region Public Properties
        /// <summary>
        /// The first read loads rows with the layout's default criteria and raises the data binding
        /// notice once. Later reads return the same binding source, whose data source PrepareList
        /// replaces on each filter change.
        /// </summary>
        public BindingSource List
        {
            get
            {
                if (_transferOrderList == null)
                {
                    PrepareList(listConfig.Criteria);
                    OnDataBindingChanged();
                }
                return _transferOrderListBindingSource;
            }
        }

        public string SelectedId
        {
            get { return _selectedId; }
        }
        #endregion

        #region Public Methods
        public void ShowDetails()
        {
            // No row is current yet, or the row had no id, so there is no document to open.
            if (string.IsNullOrEmpty(_selectedId))
                return;
            Presenter.TransferOrderPresenter tranOrderPresenter = new Presenter.TransferOrderPresenter();
            tranOrderPresenter.LoadTransferOrderDocument(_selectedId);
            Form modalForm = WindowsHelper.LoadControlInForm(tranOrderPresenter.UI, "Goods Return Advice", true);
            modalForm.MaximizeBox = false;
            modalForm.MinimizeBox = false;
            // With the control box hidden, the dialog can only be closed by the detail presenter's
            // own buttons or keys.
            modalForm.ControlBox = false;
            modalForm.FormBorderStyle = FormBorderStyle.FixedSingle;
            // Blocks until the detail form closes. The unload and the two disposals below then run
            // in that order, detaching the hosted control before its form and presenter are
            // released.
            modalForm.ShowDialog();
            WindowsHelper.UnloadControlFromForm(modalForm, tranOrderPresenter.UI);
            modalForm.Dispose();
            tranOrderPresenter.Dispose();
        }

        public void Refresh()
        {
        }
        #region FilterCriteria
        public void NewFilterCriteria(Panel panel)
        {
            _listFilterCriteriaBuilderManagerPresenter.Load();
            _listFilterCriteriaBuilderManagerPresenter.UI.Dock = DockStyle.Left;
            panel.Controls.Add(_listFilterCriteriaBuilderManagerPresenter.UI);
        }

        public bool PurchaseDocumentListEditingAllowed
        {
            get { return false; }
        }
        #endregion
        #endregion

        #region Private Methods
        protected override void BindToDomainModels()
        {
            listConfig = VeldeBex.Lists.Business.BusinessListConfigReader.GetListConfiguration("GRTADVICEList");
        }

        protected override void UnbindFromDomainModels()
        {
        }

        private void _transferOrderListBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            if (_transferOrderListBindingSource.Current != null)
            {
                DataRow dr = ((DataRowView)_transferOrderListBindingSource.Current).Row;
                // The second argument is the fallback, so a DBNull id yields an empty string,
                // which ShowDetails treats as no selection.
                _selectedId = DBValueToCLRConverter.ToString(dr["GRTAdviceDocId"], "");
                OnPropertyChanged("SelectedId");
            }
        }

        /// <summary>
        /// Re-queries with the given criteria, or with the layout's defaults when criteria is null.
        /// It then annotates every column of the first table and rebinds the shared binding source
        /// to it.
        /// </summary>
        private void PrepareList(FilterCriteria criteria)
        {
            if (criteria == null)
            {
                criteria = listConfig.Criteria;
                _transferOrderList = _transferOrderModel.GetList(listConfig.Columns, listConfig.Criteria, listConfig.SortOrder);
            }
            else
                _transferOrderList = _transferOrderModel.GetList(listConfig.Columns, criteria, listConfig.SortOrder);
            //Add Column Properties
            foreach (DataColumn dc in _transferOrderList.Tables[0].Columns)
            {
                // Extended column properties carry the layout to the grid: caption, display
                // format, checkbox rendering, visibility and width as a percentage.
                Utilities.AddColumnProperty(dc, ExtendedColumnProperties.Caption, listConfig.GetCaption(dc.ColumnName));
                Utilities.AddColumnProperty(dc, ExtendedColumnProperties.Format, listConfig.GetFormat(dc.ColumnName));
                if (listConfig.IsCheckboxFormat(dc.ColumnName))
                    Utilities.AddColumnProperty(dc, ExtendedColumnProperties.ForceBoolean, true);
                Utilities.AddColumnProperty(dc, ExtendedColumnProperties.Visible, listConfig.IsColumnVisible(dc.ColumnName));
                Utilities.AddColumnProperty(dc, ExtendedColumnProperties.WidthInPercentage, listConfig.GetWidth(dc.ColumnName));
            }
            _transferOrderListBindingSource.DataSource = _transferOrderList.Tables[0];
        }

        private void HandleFilterCriteriaChanged(object sender, GlobalEventArgs e)
        {
            // The event data is cast without a check, so publishers of this event must supply a
            // ListFilterInfo.
            ListFilterInfo filterInfo = (ListFilterInfo)e.EventData;
            if (filterInfo.ListShortCode == "GRTADVICEList")
            {
                PrepareList(new FilterCriteria(filterInfo.FilterCriteria));
                // The count is written back onto the shared event data so the publisher can show
                // how many rows the new filter returned.
                filterInfo.RecordCount = _transferOrderList.Tables[0].Rows.Count;
            }
        }

        #endregion
    }
}
