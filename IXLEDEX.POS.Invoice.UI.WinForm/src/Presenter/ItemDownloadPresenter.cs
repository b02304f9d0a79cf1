/*
 * Drives a dialog that looks up an item by barcode and, if the item is not already stored locally,
 * fetches its master data from the item web service and saves it to the local database. A typed or
 * scanned barcode triggers DownloadItem. If the item is found locally, DownloadItem fills the
 * fields from that record and disables Save. Otherwise it starts a BackgroundWorker that calls the
 * service off the UI thread while a wait form is shown. The fetched ItemMaster is held in a field
 * shared between the worker and the completion handler, which fills the fields and enables Save;
 * SaveItem then writes that field and closes the dialog.
 */
using System;
using System.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using VeldeBex.Windows.Forms;

using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Invoice.UI.WinForm;
using NPOS.Types.Reason;
using NPOS.Types.ItemMaster;
using NPOS.ServiceClient;
using ALMEREL.Services.Types.ItemServices;

namespace IXLEDEX.POS.Invoice.UI.WinForm.Presenter
{
    public class ItemDownloadPresenter : VeldeBex.Windows.Forms.CompositeUI.PresenterBase
    {
        #region private variables

        private xctlDownloadItem _ui;
        private ItemServiceClient _itemServiceClient;
        /// <summary>
        /// Proxy obtained from _itemServiceClient; replaced with a fresh one after a failed fetch.
        /// </summary>
        private IItemService _itemServiceProxy;
        private ItemDownloadModel _itemDownloadModel;
        /// <summary>
        /// Set by the background worker and read on the UI thread by the completion handler and
        /// SaveItem; null until the first fetch completes.
        /// </summary>
        private ItemMaster _itemMaster;
        private System.ComponentModel.BackgroundWorker _backgroundWorker1;
        private WaitForm1 _waitForm;
        private NPOS.Types.MyStore.MyStoreInfo _myStore;
        /// <summary>
        /// Barcode with leading zeros removed, kept in a field for the worker to read because
        /// RunWorkerAsync is called without an argument.
        /// </summary>
        private string _barcode;

        #endregion

        #region Public Methods

        public ItemDownloadPresenter()
        {
            base.UI = new xctlDownloadItem();
            _ui = (xctlDownloadItem)base.UI;

            _ui.btnDownload.Click += new EventHandler(btnDownload_Click);
            _ui.btnSave.Click += new EventHandler(btnSave_Click);
            _ui.btnCancel.Click += new EventHandler(btnCancel_Click);
            _ui.txtBarcode.KeyDown += new KeyEventHandler(txtBarcode_KeyDown);
            _ui.KeyDown+=new KeyEventHandler(_ui_KeyDown);

            _itemDownloadModel = new ItemDownloadModel();
            _itemServiceClient = new ItemServiceClient();
            _myStore = NPOS.Types.MyStore.MyStoreInfo.Get();
            _itemServiceProxy = _itemServiceClient.GetItemServiceProxy();

            // The worker events are wired once here, and each download reuses this worker.
            _backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            _backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(backgroundWorker1_DoWork);
            _backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(backgroundWorker1_RunWorkerCompleted);
        }
        #endregion
        #region PublicMethods

        
        public void DownloadItem(string barcode)
        {
            // Leading zeros are stripped only for the online request; for example, "000123"
            // becomes "123". The local lookup below uses the barcode as entered. A barcode of only
            // zeros becomes an empty string.
            _barcode = barcode.TrimStart(new char[] { '0' });

            ItemInfo localItem = ItemInfo.Get(barcode);
            // When the item is found locally, the fields are filled from the stored record and
            // Save is disabled, since there is nothing new to store.
            if (localItem.HasValue)
            {
                ShowItemDetailFromLocal(localItem);
                VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("This item already exists in the local system. You do not need to download this item.",
                    MessageBoxIcon.Warning);
                _ui.btnSave.Enabled = false;
            }
            else
                BackgroundFetch();
        }

        public void SaveItem()
        {
            // Guards against saving before any fetch, or after a fetch that returned no item rows.
            if (_itemMaster == null || (_itemMaster != null && _itemMaster.V_NPOS_ITEM_MASTER.Rows.Count <= 0))
            {
                VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("No item to save.",
                    MessageBoxIcon.Information);
                return;
            }

            _itemDownloadModel.SaveItemToLocalDatabase(_itemMaster);
            VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("Item successfully saved to local database.",
                MessageBoxIcon.Information);
            // Reached only when the save did not throw; an exception from the save goes to the
            // policy handler in btnSave_Click instead.
            _ui.FindForm().Close();
        }
        #endregion

        private void ShowItemDetailFromLocal(ItemInfo localItem)
        {
            _ui.txtDivision.EditValue = localItem.Division;
            _ui.txtSection.EditValue = localItem.Section;
            _ui.txtDepartment.EditValue = localItem.Department;
            _ui.txtArticle.EditValue = localItem.Article;
            _ui.txtName.EditValue = localItem.Name;
            _ui.txtCat1.EditValue = localItem.Cat1;
            _ui.txtCat2.EditValue = localItem.Cat2;
            _ui.txtCat3.EditValue = localItem.Cat3;
            _ui.txtCat4.EditValue = localItem.Cat4;
            _ui.txtCat5.EditValue = localItem.Cat5;
            _ui.txtCat6.EditValue = localItem.Cat6;
            _ui.txtMRP.EditValue = localItem.MRP;
            _ui.txtRSP.EditValue = localItem.RSP;
        }
        private void ShowItemDetailFromOnline(ItemMaster itemMaster)
        {
            // Hierarchy tables may come back empty, which gives null fields. The item row itself
            // is read without a check, because the completion handler calls this only when at
            // least one item row exists.
            _ui.txtDivision.EditValue = itemMaster.V_NPOS_DIVISION_MASTER.Rows.Count > 0 ? itemMaster.V_NPOS_DIVISION_MASTER.Rows[0]["Name"] : null;
            _ui.txtSection.EditValue = itemMaster.V_NPOS_SECTION_MASTER.Rows.Count > 0 ? itemMaster.V_NPOS_SECTION_MASTER.Rows[0]["Name"] : null;
            _ui.txtDepartment.EditValue = itemMaster.V_NPOS_DEPARTMENT_MASTER.Rows.Count > 0 ? itemMaster.V_NPOS_DEPARTMENT_MASTER.Rows[0]["Name"] : null;
            _ui.txtArticle.EditValue = itemMaster.V_NPOS_ARTICLE_MASTER.Rows.Count > 0 ? itemMaster.V_NPOS_ARTICLE_MASTER.Rows[0]["Name"] : null;
            _ui.txtName.EditValue = itemMaster.V_NPOS_ITEM_MASTER.Rows[0]["Name"];
            _ui.txtCat1.EditValue = itemMaster.V_NPOS_ITEM_MASTER.Rows[0]["Cat1"];
            _ui.txtCat2.EditValue = itemMaster.V_NPOS_ITEM_MASTER.Rows[0]["Cat2"];
            _ui.txtCat3.EditValue = itemMaster.V_NPOS_ITEM_MASTER.Rows[0]["Cat3"];
            _ui.txtCat4.EditValue = itemMaster.V_NPOS_ITEM_MASTER.Rows[0]["Cat4"];
            _ui.txtCat5.EditValue = itemMaster.V_NPOS_ITEM_MASTER.Rows[0]["Cat5"];
            _ui.txtCat6.EditValue = itemMaster.V_NPOS_ITEM_MASTER.Rows[0]["Cat6"];
            _ui.txtMRP.EditValue = itemMaster.V_NPOS_ITEM_MASTER.Rows[0]["MRP"];
            _ui.txtRSP.EditValue = itemMaster.V_NPOS_ITEM_MASTER.Rows[0]["RSP"];
        }
        private void BackgroundFetch()
        {
            // The worker starts before the wait form is created. RunWorkerCompleted is posted back
            // to this UI thread, so it cannot run until this method returns and _waitForm is
            // assigned.
            _backgroundWorker1.RunWorkerAsync();
            _waitForm = new WaitForm1();
            _waitForm.StartPosition = FormStartPosition.CenterScreen;
            _waitForm.Show();
        }
        /// <summary>
        /// Returns the characters in reverse order, e.g. "abc" gives "cba"; used only to build the
        /// third argument of the service call.
        /// </summary>
        private string ReverseString(string source)
        {
            char[] rev = source.ToCharArray();
            Array.Reverse(rev);
            return new string(rev);
        }

        #region Private Methods & Event Handlers

        #region btnSave_Click
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                SaveItem();
            }
            catch (Exception ex)
            {
                // The named Enterprise Library policy decides how the exception is handled; a true
                // result means the policy asks for a rethrow.
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }
        #endregion

        #region btnDownload_Click
        private void btnDownload_Click(object sender, EventArgs e)
        {
            try
            {
                DownloadItem(_ui.txtBarcode.Text);
            }
            catch (Exception ex)
            {

                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }
        #endregion

        #region btnCancel_Click

        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                _ui.FindForm().Close();
            }
            catch (Exception ex)
            {

                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }
        #endregion

        #region txtBarcode_key down eventHandler

        void txtBarcode_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the barcode box acts as the Download button, so the click handler's
            // exception handling applies too.
            if (e.KeyCode == Keys.Return)
                _ui.btnDownload.PerformClick();
        }
        #endregion

        private void _ui_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                _ui.FindForm().Close();
        }

        #region backgroundWorker1_RunWorkerCompleted
        private void backgroundWorker1_RunWorkerCompleted(Object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Runs on the UI thread; e.Error holds any exception thrown by GetItemMaster in
            // DoWork.
            if (e.Error == null)
            {
                _waitForm.Close();
                // A successful call with no item rows is reported as not found and leaves Save
                // disabled.
                if (_itemMaster.V_NPOS_ITEM_MASTER.Rows.Count > 0)
                {
                    ShowItemDetailFromOnline(_itemMaster);
                    _ui.btnSave.Enabled = true;
                    _ui.btnSave.Focus();
                }
                else
                {
                    VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("Item information not found for specified barcode.", MessageBoxIcon.Warning);
                    _ui.btnSave.Enabled = false;
                }
            }
            else
            {
                _waitForm.Close();
                string MessageString = "An error has occured while fetching the data.\n\n" + e.Error.Message + "";
                VeldeBex.Windows.Forms.WindowsHelper.ShowMessage(MessageString, MessageBoxIcon.Error, MessageBoxButtons.OK);
                VeldeBex.Logger.LogError(e.Error);
                // A new proxy is obtained so the next attempt does not reuse the one whose call
                // failed.
                _itemServiceProxy = _itemServiceClient.GetItemServiceProxy();
            }
        }
        #endregion

        private void backgroundWorker1_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Reverses a fixed string literal and passes the result along with the trimmed barcode
            // and the store's CUID.
            string revSalt = ReverseString("SERVICE_SALT_PLACEHOLDER");
            // Runs on a pool thread; the result reaches the UI thread through the _itemMaster
            // field rather than e.Result.
            _itemMaster = _itemServiceProxy.GetItemMaster(_barcode, _myStore.CUID, revSalt);
        }
        #endregion
    }
}
