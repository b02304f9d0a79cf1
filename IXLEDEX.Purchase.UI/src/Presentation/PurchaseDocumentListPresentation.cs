/*
 * Supplies a read-only, filterable grid of purchase documents to a list view. The constructor
 * loads the "PurchaseList" configuration through BindToDomainModels, watches the binding source's
 * current row and subscribes to the application-wide "FilterCriteriaChanged" event. The first read
 * of List fills a DataSet from the view model using the configured columns, criteria and sort
 * order, tags each column with display properties, and raises the data-binding notification.
 * Filter events for "PurchaseList" rebuild the table with the new criteria, row changes update
 * SelectedId, and View opens the selected document in a modal dialog. OnDispose removes the
 * subscriptions and disposes the filter presenter and the view model.
 */
using System;
using System.Collections.Generic;
using NPOS.Types.Purchase;
using System.Windows.Forms;
using VeldeBex.Core;
using VeldeBex.Types.Lists;
using System.Data;
using VeldeBex.Lists.Business;
using VeldeBex.Lists.UI.WinForm.Presenter;
using VeldeBex.Windows.Forms;
using VeldeBex;
using IXLEDEX.Purchase.Business;
using IXLEDEX.Purchase.UI.Presenter;
using IXLEDEX.Purchase.UI.Presentation;
using VeldeBex.Security;

namespace IXLEDEX.Purchase.UI.Presentation
{
    public class PurchaseDocumentListPresentation : PresentationModelBase
    {
        #region Class Variable and Property
        /// <summary>
        /// Owned by this presentation: UnbindFromDomainModels disposes it and sets it to null.
        /// </summary>
        private IPurchaseDocumentViewModel _purchaseDocumentViewModel;
        /// <summary>
        /// Stays null until List is first read; PrepareList replaces it on each filter change, and
        /// Refresh merges new rows into it.
        /// </summary>
        private DataSet _purchaseDocumentList;
        private BindingSource _purchaseDocumentListBindingSource;
        /// <summary>
        /// Stays 0 until a row becomes current; View treats any value of 0 or less as no selection.
        /// </summary>
        private int _selectedId;
        /// <summary>
        /// Set only when the view model is non-null; List, Refresh and PrepareList dereference it
        /// without a check.
        /// </summary>
        private ConfiguredList listConfig;
        private FilterCriteriaBuilderManagerPresenter _listFilterCriteriaBuilderManagerPresenter;
        #endregion

        #region Class Constructor and Disposal Method

        public PurchaseDocumentListPresentation(IPurchaseDocumentViewModel purchaseDocumentViewModel)
        {
            this._purchaseDocumentViewModel = purchaseDocumentViewModel;

            this.DisplayName = "Purchase Documents";

            this._purchaseDocumentListBindingSource = new BindingSource();
            this._purchaseDocumentListBindingSource.CurrentChanged += new EventHandler(_purchaseDocumentListBindingSource_CurrentChanged);

            // Every list presentation receives this event, so HandleFilterCriteriaChanged acts
            // only on its own short code.
            VeldeBex.ApplicationEventBroker.Instance.RegisterSubscriber("FilterCriteriaChanged", new EventHandler<VeldeBex.EventBroker.GlobalEventArgs>(HandleFilterCriteriaChanged));
            this._listFilterCriteriaBuilderManagerPresenter = new FilterCriteriaBuilderManagerPresenter("PurchaseList");

            // Loads listConfig, which must be in place before List is first read.
            this.BindToDomainModels();
        }

        protected override void OnDispose()
        {
            // A new delegate unsubscribes the original handler because delegate equality compares
            // target and method.
            _purchaseDocumentListBindingSource.CurrentChanged -= new EventHandler(_purchaseDocumentListBindingSource_CurrentChanged);
            this._purchaseDocumentListBindingSource = null;
            VeldeBex.ApplicationEventBroker.Instance.UnregisterSubscriber("FilterCriteriaChanged", new EventHandler<VeldeBex.EventBroker.GlobalEventArgs>(HandleFilterCriteriaChanged));
            // The filter UI was placed in the view's panel by NewFilterCriteria, so it is disposed
            // here together with its presenter.
            this._listFilterCriteriaBuilderManagerPresenter.UI.Dispose();
            this._listFilterCriteriaBuilderManagerPresenter.Dispose();

            // Disposes and clears the view model; Refresh and a first read of List cannot run
            // after this.
            this.UnbindFromDomainModels();
            base.OnDispose();
        }
        #endregion

        #region List and Selected Id
        public BindingSource List
        {
            get
            {
                // First read only: PrepareList assigns the DataSet before OnDataBindingChanged
                // runs, so a handler that reads List again gets the binding source without
                // reloading.
                if (_purchaseDocumentList == null)
                {
                    this.PrepareList(listConfig.Criteria);
                    this.OnDataBindingChanged();
                }

                return this._purchaseDocumentListBindingSource;
            }
        }

        public int SelectedId
        {
            get
            {
                return this._selectedId;
            }
        }
        #endregion

        #region Method View
        public void View()
        {
            // Nothing is selected yet, or the current row's PurDocId converted to the fallback 0.
            if (_selectedId <= 0)
                return;

            PurchaseDocumentPresenter p = new PurchaseDocumentPresenter();
            p.LoadPurchaseDocument(this._selectedId);
            Form f = WindowsHelper.LoadControlInForm(p.UI, "Purchase Document", true);

            f.MaximizeBox = false;
            f.MinimizeBox = false;
            f.FormBorderStyle = FormBorderStyle.FixedSingle;

            // ShowDialog blocks until the dialog closes, then the control is detached so the form
            // and the presenter are disposed separately.
            f.ShowDialog();

            WindowsHelper.UnloadControlFromForm(f, p.UI);

            f.Dispose();
            p.Dispose();
        }
        #endregion

        #region Method Refresh
        public void Refresh()
        {
            // preserveChanges false lets the new rows overwrite rows with the same PurDocId key;
            // MissingSchemaAction.Ignore drops columns not in the current table. The query uses
            // listConfig.Criteria rather than the last criteria from a filter event, and Merge
            // does not remove rows absent from the new result.
            this._purchaseDocumentList.Merge(
                this._purchaseDocumentViewModel.GetList(this.listConfig.Columns, this.listConfig.Criteria, this.listConfig.SortOrder),
                false, MissingSchemaAction.Ignore);
        }
        #endregion

        #region Method NewFilterCriteria
        public void NewFilterCriteria(Panel panel)
        {
            // Loads the filter presenter, then docks its UI at the left of the panel the view
            // supplies.
            _listFilterCriteriaBuilderManagerPresenter.Load();
            _listFilterCriteriaBuilderManagerPresenter.UI.Dock = DockStyle.Left;
            panel.Controls.Add(_listFilterCriteriaBuilderManagerPresenter.UI);
        }
        #endregion

        #region Property PurchaseDocumentListEditingAllowed

        public bool PurchaseDocumentListEditingAllowed
        {
            get
            {
                // Always false, whatever the user's rights.
                return false;
            }
        }

        public string EditButtonText
        {
            get
            {
                // The button label depends on edit rights; "&" marks the Alt-key mnemonic.
                return AuthorizationRules.CanEditObject(typeof(PurchaseDocumentViewModel)) ? "&Edit" : "&View";
            }
        }
        #endregion

        #region Helper Method
        protected override void BindToDomainModels()
        {
            // With no view model, listConfig stays null.
            if (this._purchaseDocumentViewModel == null)
                return;

            this.listConfig = BusinessListConfigReader.GetListConfiguration("PurchaseList");
        }

        protected override void UnbindFromDomainModels()
        {
            if (this._purchaseDocumentViewModel == null)
                return;

            ((IDisposable)this._purchaseDocumentViewModel).Dispose();
            this._purchaseDocumentViewModel = null;
        }

        private void _purchaseDocumentListBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            // Current is null when the table has no rows, and the previous selection is kept.
            if (this._purchaseDocumentListBindingSource.Current != null)
            {
                DataRow d;
                d = ((DataRowView)this._purchaseDocumentListBindingSource.Current).Row;

                // The row's PurDocId is converted with a fallback of 0, which View treats as no
                // selection.
                this._selectedId = DBValueToCLRConverter.ToInt(d["PurDocId"], 0);
                // Raises the change notification so bindings on SelectedId refresh.
                this.OnPropertyChanged("SelectedId");
            }
        }


        private void PrepareList(FilterCriteria criteria)
        {
            // A null argument falls back to the configured criteria; List passes
            // listConfig.Criteria, so both paths end at the same query.
            if (criteria == null)
            {
                criteria = listConfig.Criteria;
                this._purchaseDocumentList = this._purchaseDocumentViewModel.GetList(listConfig.Columns, listConfig.Criteria, listConfig.SortOrder);
            }
            else
                this._purchaseDocumentList = this._purchaseDocumentViewModel.GetList(listConfig.Columns, criteria, listConfig.SortOrder);

            // Only the first table of the returned DataSet is decorated and bound.
            foreach (DataColumn d in _purchaseDocumentList.Tables[0].Columns)
            {
                Utilities.AddColumnProperty(d, ExtendedColumnProperties.Caption, listConfig.GetCaption(d.ColumnName));
                Utilities.AddColumnProperty(d, ExtendedColumnProperties.Format, listConfig.GetFormat(d.ColumnName));
                if (listConfig.IsCheckboxFormat(d.ColumnName))
                    Utilities.AddColumnProperty(d, ExtendedColumnProperties.ForceBoolean, true);
                Utilities.AddColumnProperty(d, ExtendedColumnProperties.Visible, listConfig.IsColumnVisible(d.ColumnName));

                // After the configured visibility is set, the three amount columns are set again
                // from CanReadPrice, matched case-insensitively through ToUpper; for example
                // "NetAmt" with CanReadPrice false is hidden even if the configuration shows it.
                if ((d.ColumnName.ToUpper() == "GROSSAMT") || (d.ColumnName.ToUpper() == "CHARGEAMT") || (d.ColumnName.ToUpper() == "NETAMT"))
                    Utilities.AddColumnProperty(d, ExtendedColumnProperties.Visible, this._purchaseDocumentViewModel.CanReadPrice);

                Utilities.AddColumnProperty(d, ExtendedColumnProperties.WidthInPercentage, listConfig.GetWidth(d.ColumnName));
            }

            Utilities.AddTableProperty(_purchaseDocumentList.Tables[0], ExtendedTableProperties.FilterStyle, 'D');

            Utilities.AddTableProperty(_purchaseDocumentList.Tables[0], ExtendedTableProperties.ReadOnly, true);
            // The key on PurDocId is what lets Merge in Refresh match incoming rows to existing
            // ones.
            Utilities.SetPrimaryKey(_purchaseDocumentList.Tables[0], "PurDocId");

            // The binding source object stays the same and only its DataSource is swapped, so the
            // grid bound to List picks up the new rows.
            this._purchaseDocumentListBindingSource.DataSource = this._purchaseDocumentList.Tables[0];
        }


        private void HandleFilterCriteriaChanged(object sender, VeldeBex.EventBroker.GlobalEventArgs e)
        {
            // The event data is cast to ListFilterInfo; other payloads would throw here.
            ListFilterInfo d = (ListFilterInfo) e.EventData;

            if (d.ListShortCode == "PurchaseList")
            {
                this.PrepareList(new FilterCriteria(d.FilterCriteria));
                // The row count is written back into the shared event data, where the code raising
                // the event can read it after subscribers run.
                d.RecordCount = this._purchaseDocumentList.Tables[0].Rows.Count;
            }
        }

        #endregion
    }
}
