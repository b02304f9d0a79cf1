/*
 * Supplies a read-only, filterable grid of purchase return documents to a list view, in the same
 * way as the purchase document list but keyed on PurRTDocId and configured under
 * "PurchaseReturnList". The constructor reads the configuration, watches the binding source's
 * current row and subscribes to the global "FilterCriteriaChanged" event. The first read of List
 * queries the view model with the configured columns, criteria and sort order, decorates the
 * columns and raises the data-binding notification. Matching filter events rebuild the table, row
 * changes update SelectedId, and View shows the selected return in a modal dialog. OnDispose
 * undoes the subscriptions and disposes the filter presenter and view model.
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
    public class PurchaseReturnDocumentListPresentation : PresentationModelBase
    {
        #region Class Variable and Property
        /// <summary>
        /// Owned here: UnbindFromDomainModels disposes it and clears the reference.
        /// </summary>
        private IPurchaseReturnDocumentViewModel _purchaseReturnDocumentViewModel;
        /// <summary>
        /// Null until List is first read; replaced by each matching filter event and merged into by
        /// Refresh.
        /// </summary>
        private DataSet _purchaseReturnDocumentList;
        private BindingSource _purchaseRTDocumentListBindingSource;
        /// <summary>
        /// Holds the current row's PurRTDocId, or 0 before any row is current.
        /// </summary>
        private int _selectedId;
        /// <summary>
        /// Assigned in BindToDomainModels only when a view model was supplied; later members use it
        /// unchecked.
        /// </summary>
        private ConfiguredList listConfig;
        private FilterCriteriaBuilderManagerPresenter _listFilterCriteriaBuilderManagerPresenter;
        #endregion

        #region Class Constructor and Disposal Method

        public PurchaseReturnDocumentListPresentation(IPurchaseReturnDocumentViewModel purchaseReturnDocumentViewModel)
        {
            this._purchaseReturnDocumentViewModel = purchaseReturnDocumentViewModel;

            this.DisplayName = "Purchase Return Documents";

            this._purchaseRTDocumentListBindingSource = new BindingSource();
            this._purchaseRTDocumentListBindingSource.CurrentChanged += new EventHandler(_purchaseRTDocumentListBindingSource_CurrentChanged);

            // The subscription is application-wide, so HandleFilterCriteriaChanged filters on
            // "PurchaseReturnList".
            VeldeBex.ApplicationEventBroker.Instance.RegisterSubscriber("FilterCriteriaChanged", new EventHandler<VeldeBex.EventBroker.GlobalEventArgs>(HandleFilterCriteriaChanged));
            this._listFilterCriteriaBuilderManagerPresenter = new FilterCriteriaBuilderManagerPresenter("PurchaseReturnList");

            // Must run before List is read, because PrepareList reads columns, criteria and sort
            // order from listConfig.
            this.BindToDomainModels();
        }

        protected override void OnDispose()
        {
            // Removing a newly built delegate works because delegates compare equal by target and
            // method.
            _purchaseRTDocumentListBindingSource.CurrentChanged -= new EventHandler(_purchaseRTDocumentListBindingSource_CurrentChanged);

            this._purchaseRTDocumentListBindingSource = null;
            VeldeBex.ApplicationEventBroker.Instance.UnregisterSubscriber("FilterCriteriaChanged", new EventHandler<VeldeBex.EventBroker.GlobalEventArgs>(HandleFilterCriteriaChanged));
            // The filter UI sits in the view's panel after NewFilterCriteria, so it is disposed
            // here with its presenter.
            this._listFilterCriteriaBuilderManagerPresenter.UI.Dispose();
            this._listFilterCriteriaBuilderManagerPresenter.Dispose();

            // Disposes the view model; after this Refresh and a first List read cannot run.
            this.UnbindFromDomainModels();
            base.OnDispose();
        }
        #endregion

        #region List and Selected Id
        public BindingSource List
        {
            get
            {
                // Lazy load: PrepareList sets the DataSet before OnDataBindingChanged fires, so a
                // handler that reads List again returns the binding source without another query.
                if (_purchaseReturnDocumentList == null)
                {
                    this.PrepareList(listConfig.Criteria);
                    this.OnDataBindingChanged();
                }

                return this._purchaseRTDocumentListBindingSource;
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
            // Skips when no row is current or its PurRTDocId converted to the fallback 0.
            if (_selectedId <= 0)
                return;

            PurchaseReturnDocumentPresenter p = new PurchaseReturnDocumentPresenter();
            p.LoadPurchaseReturnDocument(this._selectedId);
            Form f = WindowsHelper.LoadControlInForm(p.UI, "Purchase Return Document", true);

            f.MaximizeBox = false;
            f.MinimizeBox = false;
            f.FormBorderStyle = FormBorderStyle.FixedSingle;

            // Blocks until the dialog closes; the control is then detached so the form and
            // presenter are disposed separately.
            f.ShowDialog();

            WindowsHelper.UnloadControlFromForm(f, p.UI);

            f.Dispose();
            p.Dispose();
        }
        #endregion

        #region Method Refresh
        public void Refresh()
        {
            // Rows are matched on the PurRTDocId primary key and overwritten (preserveChanges
            // false); extra columns are ignored. The query uses the configured criteria, not the
            // last applied filter, and Merge does not remove rows missing from the new result.
            this._purchaseReturnDocumentList.Merge(
                this._purchaseReturnDocumentViewModel.GetList(this.listConfig.Columns, this.listConfig.Criteria, this.listConfig.SortOrder),
                false, MissingSchemaAction.Ignore);
        }
        #endregion

        #region Method NewFilterCriteria
        public void NewFilterCriteria(Panel panel)
        {
            // Loads the filter presenter and docks its UI at the left of the panel passed in by
            // the view.
            _listFilterCriteriaBuilderManagerPresenter.Load();
            _listFilterCriteriaBuilderManagerPresenter.UI.Dock = DockStyle.Left;
            panel.Controls.Add(_listFilterCriteriaBuilderManagerPresenter.UI);
        }
        #endregion

        #region Property PurchaseReturnDocumentListEditingAllowed

        public bool PurchaseReturnDocumentListEditingAllowed
        {
            get
            {
                // Always false.
                return false;
            }
        }

        public string EditButtonText
        {
            get
            {
                // The edit rights checked are those for PurchaseDocumentViewModel; "&" sets the
                // Alt-key mnemonic.
                return AuthorizationRules.CanEditObject(typeof(PurchaseDocumentViewModel)) ? "&Edit" : "&View";
            }
        }
        #endregion

        #region Helper Method
        protected override void BindToDomainModels()
        {
            // Without a view model, listConfig is left null.
            if (this._purchaseReturnDocumentViewModel == null)
                return;

            this.listConfig = BusinessListConfigReader.GetListConfiguration("PurchaseReturnList");
        }

        protected override void UnbindFromDomainModels()
        {
            if (this._purchaseReturnDocumentViewModel == null)
                return;

            ((IDisposable)this._purchaseReturnDocumentViewModel).Dispose();
            this._purchaseReturnDocumentViewModel = null;
        }

        private void _purchaseRTDocumentListBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            // Current is null for an empty table; the previous SelectedId then stays.
            if (this._purchaseRTDocumentListBindingSource.Current != null)
            {
                DataRow d;
                d = ((DataRowView)this._purchaseRTDocumentListBindingSource.Current).Row;

                // DBValueToCLRConverter falls back to 0, which View reads as no selection.
                this._selectedId = DBValueToCLRConverter.ToInt(d["PurRTDocId"], 0);
                this.OnPropertyChanged("SelectedId");
            }
        }


        private void PrepareList(FilterCriteria criteria)
        {
            // A null argument means the configured criteria; List passes listConfig.Criteria, so
            // both branches run the same query.
            if (criteria == null)
            {
                criteria = listConfig.Criteria;
                this._purchaseReturnDocumentList = this._purchaseReturnDocumentViewModel.GetList(listConfig.Columns, listConfig.Criteria, listConfig.SortOrder);
            }
            else
                this._purchaseReturnDocumentList = this._purchaseReturnDocumentViewModel.GetList(listConfig.Columns, criteria, listConfig.SortOrder);

            // Only Tables[0] is decorated and bound.
            foreach (DataColumn d in _purchaseReturnDocumentList.Tables[0].Columns)
            {
                Utilities.AddColumnProperty(d, ExtendedColumnProperties.Caption, listConfig.GetCaption(d.ColumnName));
                Utilities.AddColumnProperty(d, ExtendedColumnProperties.Format, listConfig.GetFormat(d.ColumnName));
                if (listConfig.IsCheckboxFormat(d.ColumnName))
                    Utilities.AddColumnProperty(d, ExtendedColumnProperties.ForceBoolean, true);
                Utilities.AddColumnProperty(d, ExtendedColumnProperties.Visible, listConfig.IsColumnVisible(d.ColumnName));

                // Only NETAMT is tied to CanReadPrice here, set again after the configured
                // visibility; for example "NetAmt" with CanReadPrice false ends up hidden.
                if (d.ColumnName.ToUpper() == "NETAMT")
                    Utilities.AddColumnProperty(d, ExtendedColumnProperties.Visible, this._purchaseReturnDocumentViewModel.CanReadPrice);

                Utilities.AddColumnProperty(d, ExtendedColumnProperties.WidthInPercentage, listConfig.GetWidth(d.ColumnName));
            }

            Utilities.AddTableProperty(_purchaseReturnDocumentList.Tables[0], ExtendedTableProperties.FilterStyle, 'D');

            Utilities.AddTableProperty(_purchaseReturnDocumentList.Tables[0], ExtendedTableProperties.ReadOnly, true);
            // Refresh relies on this key to match merged rows to existing ones.
            Utilities.SetPrimaryKey(_purchaseReturnDocumentList.Tables[0], "PurRTDocId");

            // Keeps the same binding source object and swaps its DataSource, so existing grid
            // bindings see the new rows.
            this._purchaseRTDocumentListBindingSource.DataSource = this._purchaseReturnDocumentList.Tables[0];
        }


        private void HandleFilterCriteriaChanged(object sender, VeldeBex.EventBroker.GlobalEventArgs e)
        {
            // Assumes the event data is a ListFilterInfo; a different payload throws on the cast.
            ListFilterInfo d = (ListFilterInfo)e.EventData;

            if (d.ListShortCode == "PurchaseReturnList")
            {
                this.PrepareList(new FilterCriteria(d.FilterCriteria));
                // Writes the row count back into the shared event data for the publisher to read
                // after dispatch.
                d.RecordCount = this._purchaseReturnDocumentList.Tables[0].Rows.Count;
            }
        }

        #endregion
    }
}
