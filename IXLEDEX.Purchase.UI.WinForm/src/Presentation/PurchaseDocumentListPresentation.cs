/*
 * Shows a read-only, configurable grid of purchase documents and opens the selected one in a modal
 * dialog. The constructor reads the "PurchaseList" list configuration. The first read of List
 * loads the data set from the view model, tags each column with display settings from that
 * configuration, and binds the first table to a BindingSource. Moving the current row updates
 * SelectedId, which View uses to open the document. Refresh reloads the data in place and needs
 * List to have been read first. Disposal detaches the row handler and disposes the view model.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Lists.Business;
using VeldeBex.Security;
using VeldeBex.Types.Lists;
using VeldeBex.Windows.Forms;
using IXLEDEX.Purchase.Business;
using IXLEDEX.Purchase.UI.WinForm.Presenter;
using NPOS.Types.Purchase;
using DBNull = System.DBNull;
using Utilities=VeldeBex.Utilities;

namespace IXLEDEX.Purchase.UI.WinForm.Presentation
{
    public class PurchaseDocumentListPresentation : PresentationModelBase
    {
        IPurchaseDocumentViewModel _purchaseDocumentViewModel;
        /// <summary>
        /// Stays null until List is first read, so a null value is what triggers the one-time load.
        /// </summary>
        DataSet _purchaseDocumentList;
        BindingSource      _purchaseDocumentListBindingSource;

        /// <summary>
        /// Taken from the current row's PurDocId. It keeps its last value when Current becomes
        /// null.
        /// </summary>
        int    _selectedId;

        /// <summary>
        /// Read once in BindToDomainModels and reused by both the first load and Refresh, so both
        /// apply the same columns, criteria and sort order.
        /// </summary>
        ConfiguredList listConfig;


        public PurchaseDocumentListPresentation(IPurchaseDocumentViewModel purchaseDocumentViewModel)
        {
            _purchaseDocumentViewModel = purchaseDocumentViewModel;
            DisplayName = "Purchase Documents";

            _purchaseDocumentListBindingSource = new BindingSource();

            // The handler is attached before PrepareList assigns the data source, so the first
            // current row already sets the selected id.
            _purchaseDocumentListBindingSource.CurrentChanged += _purchaseDocumentListBindingSource_CurrentChanged;

            BindToDomainModels();
        }


        protected override void OnDispose()
        {
            // The handler is detached before the field is cleared so the source no longer calls
            // into this instance.
            _purchaseDocumentListBindingSource.CurrentChanged -= _purchaseDocumentListBindingSource_CurrentChanged;
            _purchaseDocumentListBindingSource = null;

            UnbindFromDomainModels();

            base.OnDispose();
        }


        public BindingSource List
        {
            get
            {
                if (_purchaseDocumentList == null)
                {
                    PrepareList();

                    // Raised only on the first load; later reads return the same bound source
                    // without notifying.
                    OnDataBindingChanged();
                }
                return _purchaseDocumentListBindingSource;
            }
        }


        public int SelectedId
        {
            get { return _selectedId; }
        }


        public void View()
        {
            // Zero or a negative id means no usable row is selected (0 is the fallback from the
            // row handler), so no dialog opens.
            if (_selectedId <= 0) return;

            PurchaseDocumentPresenter presenter = new PurchaseDocumentPresenter();
            presenter.LoadPurchaseDocument(_selectedId);

            Form form = WindowsHelper.LoadControlInForm(presenter.UI,"Purchase Document", true);
            form.MaximizeBox = false;
            form.MinimizeBox = false;
            form.FormBorderStyle = FormBorderStyle.FixedSingle;

            // ShowDialog blocks until the dialog closes. After that the control is unloaded from
            // the form, then the form and the presenter are disposed.
            form.ShowDialog();

            WindowsHelper.UnloadControlFromForm(form, presenter.UI);
            form.Dispose();
            presenter.Dispose();
        }


        public void Refresh()
        {
            // Clearing and merging keeps the same DataSet and table that the BindingSource and
            // column properties are attached to. With MissingSchemaAction.Ignore, columns missing
            // from the existing schema are dropped.
            _purchaseDocumentList.Clear();
            _purchaseDocumentList.Merge(_purchaseDocumentViewModel.GetList(listConfig.Columns, listConfig.Criteria, listConfig.SortOrder), false, MissingSchemaAction.Ignore);
        }


        public bool PurchaseDocumentListEditingAllowed
        {
            get { return false; }
        }


        public string EditButtonText
        {
            // The button caption follows the edit permission on the view model type, but the list
            // itself stays read-only.
            get { return AuthorizationRules.CanEditObject(typeof(PurchaseDocumentViewModel)) ? "&Edit" : "&View"; }
        }


        protected override void BindToDomainModels()
        {
            if (_purchaseDocumentViewModel == null) return;

            listConfig = BusinessListConfigReader.GetListConfiguration("PurchaseList");

        }


        protected override void UnbindFromDomainModels()
        {
            if (_purchaseDocumentViewModel == null) return;

            _purchaseDocumentViewModel.Dispose();
            _purchaseDocumentViewModel = null;
        }


        void _purchaseDocumentListBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            // Current is null when the list is empty, and then the selected id is left unchanged.
            if (_purchaseDocumentListBindingSource.Current != null)
            {
                DataRow dr = ((DataRowView) _purchaseDocumentListBindingSource.Current).Row;
                // A value that cannot be read as an integer gives the passed fallback of 0, which
                // View then ignores.
                _selectedId = DBValueToCLRConverter.ToInt(dr["PurDocId"], 0);
                OnPropertyChanged("SelectedId");
            }

        }

        #region Private Methods

        void PrepareList()
        {
            _purchaseDocumentList = _purchaseDocumentViewModel.GetList(listConfig.Columns, listConfig.Criteria, listConfig.SortOrder);
            // Only the first table is decorated and bound.
            foreach (DataColumn dataColumn in _purchaseDocumentList.Tables[0].Columns)
            {
                Utilities.AddColumnProperty(dataColumn, ExtendedColumnProperties.Caption, listConfig.GetCaption(dataColumn.ColumnName) );
                Utilities.AddColumnProperty(dataColumn, ExtendedColumnProperties.Format, listConfig.GetFormat(dataColumn.ColumnName));
                if (listConfig.IsCheckboxFormat(dataColumn.ColumnName))
                    Utilities.AddColumnProperty(dataColumn, ExtendedColumnProperties.ForceBoolean, true);
                Utilities.AddColumnProperty(dataColumn, ExtendedColumnProperties.Visible, listConfig.IsColumnVisible(dataColumn.ColumnName));
                Utilities.AddColumnProperty(dataColumn, ExtendedColumnProperties.WidthInPercentage, listConfig.GetWidth(dataColumn.ColumnName) );
            }
            Utilities.AddTableProperty(_purchaseDocumentList.Tables[0], ExtendedTableProperties.FilterStyle, 'D');
            Utilities.AddTableProperty(_purchaseDocumentList.Tables[0], ExtendedTableProperties.ReadOnly, true);

            // PurDocId is set as the primary key before the table is bound as the grid's data
            // source.
            Utilities.SetPrimaryKey(_purchaseDocumentList.Tables[0], "PurDocId");
            _purchaseDocumentListBindingSource.DataSource = _purchaseDocumentList.Tables[0];
        }

        #endregion
    }
}
