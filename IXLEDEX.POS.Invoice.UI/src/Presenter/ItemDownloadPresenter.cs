/*
 * Lets the user look up an item by barcode, fetch its master data from a remote source when it is
 * not already stored locally, preview it in the download control and save it to the local
 * database. The constructor wires the control's buttons and keys. A BackgroundWorker carries the
 * fetch: DownloadItem checks the local store, BackgroundFetch starts the worker and shows a wait
 * form, DoWork fills _itemMaster, and RunWorkerCompleted closes the wait form and shows either the
 * fields or a message. Whether APIConfigSettings exist picks the route: the item service proxy, or
 * an HTTP GET whose JSON result is copied into the typed ItemMaster tables. SaveItem writes only
 * once _itemMaster holds at least one item row.
 */
using DevExpress.XtraEditors;
using VeldeBex;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.CompositeUI;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using Newtonsoft.Json;
using IXLEDEX.SharedBusiness.Business;
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Invoice.UI;
using NPOS.Types.ItemMaster;
using NPOS.Types.MyStore;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Windows.Forms;

using IXLEDEX.ServiceClient;
using IXLEDEX.SharedUI;
namespace IXLEDEX.POS.Invoice.UI.Presenter
{
    public class ItemDownloadPresenter : PresenterBase
    {
        xctlDownloadItem _ui;
        ItemServiceClient _itemServiceClient;
        IItemService _itemServiceProxy;
        ItemDownloadModel _itemDownloadModel;
        /// <summary>
        /// Written by DoWork on the worker thread, then read by RunWorkerCompleted and SaveItem on
        /// the UI thread; each new fetch replaces it.
        /// </summary>
        ItemMaster _itemMaster;
        BackgroundWorker _backgroundWorker1;
        WaitForm1 _waitForm;
        MyStoreInfo _myStore;
        /// <summary>
        /// Barcode with leading zeros removed, set by DownloadItem before the worker starts and
        /// read by DoWork.
        /// </summary>
        string _barcode;

        public ItemDownloadPresenter()
        {
            UI = new xctlDownloadItem();
            _ui = (xctlDownloadItem)UI;
            _ui.btnDownload.Click += new EventHandler(btnDownload_Click);
            _ui.btnSave.Click += new EventHandler(btnSave_Click);
            _ui.btnCancel.Click += new EventHandler(btnCancel_Click);
            _ui.txtBarcode.KeyDown += new KeyEventHandler(txtBarcode_KeyDown);
            _ui.KeyDown += new KeyEventHandler(_ui_KeyDown);
            _itemDownloadModel = new ItemDownloadModel();
            _itemServiceClient = new ItemServiceClient();
            _myStore = MyStoreInfo.Get();

            //to avoid proxy connection for merchant API config flow
            bool HasAPIConfig = VeldeBex.AppContext.HasSettings<APIConfigSettings>("APIConfigSettings");  
            // DoWork repeats this settings check, so the proxy branch there runs only when the
            // proxy was created here.
            if(!HasAPIConfig)
            { 
            _itemServiceProxy = _itemServiceClient.GetItemServiceProxy();
            }

            #region BackgroundWorker
            // One worker is created and reused for every fetch; calling RunWorkerAsync while it is
            // still busy throws InvalidOperationException.
            _backgroundWorker1 = new BackgroundWorker();
            _backgroundWorker1.DoWork += new DoWorkEventHandler(backgroundWorker1_DoWork);
            _backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker1_RunWorkerCompleted);
            #endregion
        }

        public void DownloadItem(string barcode)
        {
            // Only the online fetch uses the trimmed value; the local lookup below gets the
            // barcode as typed, e.g. "00012345" is looked up locally as "00012345" but fetched
            // online as "12345".
            _barcode = barcode.TrimStart(new Char[] { '0' });
            ItemInfo localItem = ItemInfo.Get(barcode);
            // A local hit shows the stored values, warns, disables Save and starts no fetch.
            if (localItem.HasValue) //If item is available in local system
            {
                ShowItemDetailFromLocal(localItem);
                WindowsHelper.ShowMessage("This item already exists in the local system. You do not need to download this item.", MessageBoxIcon.Warning);
                _ui.btnSave.Enabled = false;
            }
            else
            {
                BackgroundFetch();
            }
        }

        public void SaveItem()
        {
            // _itemMaster is null before any fetch has completed, and its item table is empty when
            // the last fetch found nothing.
            if (_itemMaster == null || (_itemMaster != null && _itemMaster.V_NPOS_ITEM_MASTER.Rows.Count <= 0))
            {
                WindowsHelper.ShowMessage("No item to save.", MessageBoxIcon.Information);
                return;
            }

            _itemDownloadModel.SaveItemToLocalDatabase(_itemMaster);
            WindowsHelper.ShowMessage("Item successfully saved to local database.", MessageBoxIcon.Information);
            // Closing the host form ends the dialog right after a successful save.
            _ui.FindForm().Close();
        }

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
            // Assumes the item table holds at least a first row; an empty master table leaves its field blank.
            _ui.txtDivision.EditValue = itemMaster.V_NPOS_DIVISION_MASTER.Rows.Count > 0 ? itemMaster.V_NPOS_DIVISION_MASTER.Rows[0]["Name"] : null;
            _ui.txtSection.EditValue = itemMaster.V_NPOS_SECTION_MASTER.Rows.Count > 0 ? itemMaster.V_NPOS_SECTION_MASTER.Rows[0]["Name"] : null;
            _ui.txtDepartment.EditValue = itemMaster.V_NPOS_DEPARTMENT_MASTER.Rows.Count > 0 ? itemMaster.V_NPOS_DEPARTMENT_MASTER.Rows[0]["Name"] : null;
            _ui.txtArticle.EditValue = itemMaster.V_NPOS_ARTICLE_MASTER.Rows.Count > 0 ? itemMaster.V_NPOS_ARTICLE_MASTER.Rows[0]["Name"] : null;
            // The item table's first row is read without a count check; RunWorkerCompleted calls
            // this only after confirming that table has at least one row.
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
            // The worker starts before the wait form is shown; RunWorkerCompleted closes _waitForm
            // on both the error path and the success path.
            _backgroundWorker1.RunWorkerAsync();
            _waitForm = new WaitForm1();
            _waitForm.StartPosition = FormStartPosition.CenterScreen;
            _waitForm.Show();
        }

        /// <summary>
        /// Returns the characters in reverse order, e.g. "abc" becomes "cba".
        /// </summary>
        private string ReverseString(string source)
        {
            Char[] arr = source.ToCharArray();
            Array.Reverse(arr);
            return new string(arr);
        }

        #region UIEvents
        void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                SaveItem();
            }
            catch (Exception ex)
            {
                // The named exception policy decides whether the exception is swallowed or
                // rethrown.
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        void btnDownload_Click(object sender, EventArgs e)
        {
            try
            {
                DownloadItem(_ui.txtBarcode.Text);
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                _ui.FindForm().Close();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        void txtBarcode_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the barcode box goes through the Download button, so it gets the same
            // exception handling as a click.
            if (e.KeyCode == Keys.Return)
                _ui.btnDownload.PerformClick();
        }

        void _ui_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                _ui.FindForm().Close();
        }
        #endregion
        
        #region BackgroundWorkerDelegates
        /// <summary>
        /// Runs on the UI thread once DoWork ends; e.Error carries any exception DoWork threw.
        /// </summary>
        void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                _waitForm.Close();
                string msg = "An error has occured while fetching the data.\n\n" + e.Error.Message;
                WindowsHelper.ShowMessage(msg, MessageBoxIcon.Error, MessageBoxButtons.OK);
                VeldeBex.Logger.LogError(e.Error);
                // A new proxy is taken after a failure, so the next fetch does not reuse the one
                // that failed.
                _itemServiceProxy = _itemServiceClient.GetItemServiceProxy();
                return;
            }

            _waitForm.Close();

            // In the API route, DoWork's early return leaves a new empty ItemMaster, so a failed
            // download ends here with the not-found warning.
            if (_itemMaster.V_NPOS_ITEM_MASTER.Rows.Count <= 0)
            {
                WindowsHelper.ShowMessage("Item information not found for specified barcode.", MessageBoxIcon.Warning);
                _ui.btnSave.Enabled = false;
                return;
            }

            ShowItemDetailFromOnline(_itemMaster);
            _ui.btnSave.Enabled = true;
            // Focus on Save lets the user confirm with Enter.
            _ui.btnSave.Focus();
        }

        void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            //to avoid proxy connection for merchant API config flow
            bool HasAPIConfig = false;

            // Settings are read again on every run rather than taken from the constructor.
            bool hasSettings = VeldeBex.AppContext.HasSettings<APIConfigSettings>("APIConfigSettings");
            if (hasSettings)
            {
                HasAPIConfig = true;
            }
            if (!HasAPIConfig)
            {             
            // The literal is reversed before being passed as the third argument of GetItemMaster.
            string x = ReverseString("<ITEM_SERVICE_KEY>");
            this._itemMaster = _itemServiceProxy.GetItemMaster(_barcode, _myStore.CUID, x);
            }
            else
            {
                 // A fresh ItemMaster replaces any earlier one, so rows from a previous barcode
                 // cannot carry over and RunWorkerCompleted never sees null on this route.
                 this._itemMaster = new ItemMaster();

                string Url = VeldeBex.AppContext.GetSetting<APIConfigSettings>("APIConfigSettings").URL;
                // The API key is passed where GetItemDetails expects a token and is sent as the
                // AuthKey header.
                string APIKey = VeldeBex.AppContext.GetSetting<APIConfigSettings>("APIConfigSettings").APIKey;             
                var dt = BuildItemServiceData(Url, APIKey, _barcode, _myStore.CUID);

                // Null means the download or parse failed, and BuildItemServiceData has already
                // shown why.
                if (dt == null)
                    return ;
                // Each JSON table found by name is copied into its typed table; a name that is
                // absent leaves that typed table empty.
                if (dt.Tables.Contains("article"))
                    Utilities.BuildTypedDataTable(this._itemMaster.V_NPOS_ARTICLE_MASTER, dt.Tables["article"], true);
                if (dt.Tables.Contains("department"))
                    Utilities.BuildTypedDataTable(this._itemMaster.V_NPOS_DEPARTMENT_MASTER, dt.Tables["department"], true);
                if (dt.Tables.Contains("section"))
                    Utilities.BuildTypedDataTable(this._itemMaster.V_NPOS_SECTION_MASTER, dt.Tables["section"], true);
                if (dt.Tables.Contains("division"))
                    Utilities.BuildTypedDataTable(this._itemMaster.V_NPOS_DIVISION_MASTER, dt.Tables["division"], true);
                if (dt.Tables.Contains("item"))
                    Utilities.BuildTypedDataTable(this._itemMaster.V_NPOS_ITEM_MASTER, dt.Tables["item"], true);
                if (dt.Tables.Contains("ItemPrice"))
                    Utilities.BuildTypedDataTable(this._itemMaster.V_NPOS_ITEMPRICE_MASTER, dt.Tables["ItemPrice"], true);
                if (dt.Tables.Contains("HSNSACMaster"))
                    Utilities.BuildTypedDataTable(this._itemMaster.V_NPOS_INVHSNSACMAIN, dt.Tables["HSNSACMaster"], true);
                if (dt.Tables.Contains("HSNSACDetail"))
                    Utilities.BuildTypedDataTable(this._itemMaster.V_NPOS_INVHSNSACDET, dt.Tables["HSNSACDetail"], true);
                if (dt.Tables.Contains("HSNSACSlab"))
                    Utilities.BuildTypedDataTable(this._itemMaster.V_NPOS_INVHSNSACSLAB, dt.Tables["HSNSACSlab"], true);
            }
        }

        private DataSet BuildItemServiceData(string url, string APIKey, string barcode, string CUID)
        {
            try
            {
                // Call GetItem method to download item information by Barcode
                string itemDetails = this.GetItemDetails(url, APIKey, barcode, CUID);

                // The body must be a JSON object whose "result" value is itself a serialized
                // DataSet, with table names mapping to arrays of rows.
                var response = JsonConvert.DeserializeObject<Dictionary<object, object>>(itemDetails);
                object ListResponse = null;

                // A missing "result" leaves ListResponse null, so the ToString call throws and
                // lands in the catch below.
                response.TryGetValue("result", out ListResponse);

                return JsonConvert.DeserializeObject<DataSet>(ListResponse.ToString());
            }
            catch (Exception ex)
            {
                // Any failure here, in the request or in the parsing, is shown to the user and
                // turned into a null result.
                WindowsHelper.ShowMessage("Item download is failed. Reason :" + ex.Message, MessageBoxIcon.Error, MessageBoxButtons.OK);
                return null;
            }
        }

        /// <summary>
        /// Posts credentials to the URL plus "/token" and returns the "access_token" value from the
        /// JSON reply, or an empty string when the reply is empty, lacks that key or the call
        /// fails.
        /// </summary>
        private string GetToken(string url, string userName, string password)
        {
            try
            {
                System.Net.WebRequest req = System.Net.WebRequest.Create(url + @"/token");

                req.Method = "POST";

                string APIstring = "UserName=" + userName + "&Password=" + password + "&grant_type=password";

                byte[] data = System.Text.Encoding.UTF8.GetBytes(APIstring);

                req.ContentType = "application/json";

                // The system default proxy and the current Windows user's default credentials are
                // used for both the request and the proxy.
                req.Proxy = WebRequest.DefaultWebProxy;

                req.Credentials = CredentialCache.DefaultCredentials;
                req.Proxy.Credentials = CredentialCache.DefaultCredentials;

                // HttpWebRequest needs ContentLength set before the request stream is obtained.
                req.ContentLength = data.Length;

                using (Stream stream = req.GetRequestStream())
                {
                    stream.Write(data, 0, data.Length);
                }

                WebResponse resp = req.GetResponse();

                Stream dataStream = resp.GetResponseStream();

                StreamReader a = new StreamReader(dataStream);

                String myRes = a.ReadToEnd();

                object objAuthKey = null;

                // An empty reply skips parsing, so objAuthKey stays null and the method returns
                // "".
                if (myRes != "")
                {
                    var response = JsonConvert.DeserializeObject<Dictionary<object, object>>(myRes);
                    response.TryGetValue("access_token", out objAuthKey);
                }

                return DBValueToCLRConverter.ToString(objAuthKey, "");
            }
            catch (Exception ex)
            {
                WindowsHelper.ShowMessage(ex.Message, MessageBoxIcon.Error, MessageBoxButtons.OK);
                return string.Empty;
            }
        }

        private string GetItemDetails(string url, string token, string barcode, string CUID)
        {
            string result = string.Empty;

            using (var client = new HttpClient())
            {
                 // With barcode "12345" and CUID "7", the final address is the configured URL
                 // followed by "/API/Item/GetItem?BARCODE=12345&CUID=7".
                 url = url + "/API/Item/GetItem?BARCODE=";

                Uri path = new Uri(url + barcode + "&CUID=" + CUID);
                client.DefaultRequestHeaders.Accept.Clear();

                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                client.DefaultRequestHeaders.Add("AuthKey", token);

                // ServicePointManager is static, so this turns off Expect: 100-continue for the
                // whole process, not just this client.
                ServicePointManager.Expect100Continue = false;

                VeldeBex.Logger.LogToFile(string.Format("Item download parameters: URL={0}", url + barcode + "&CUID=" + CUID));
                
                // Blocking on Result is acceptable here because this method runs on the worker
                // thread, not the UI thread.
                HttpResponseMessage response = client.GetAsync(path).Result;

                if (response.IsSuccessStatusCode)
                {
                    result = response.Content.ReadAsStringAsync().Result;
                }
                else
                {
                    WindowsHelper.ShowMessage("Item download is failed.", MessageBoxIcon.Error, MessageBoxButtons.OK);
                    // A non-success status shows a message and returns null instead of a body.
                    return null;
                }
            }
            
            // The full response body is written to the log file on success.
            VeldeBex.Logger.LogToFile("Item download response:" + result);
       
            return result;
        }

        #endregion
    }
}
