/*
 * Looks up a barcode's on-hand stock at other stores on a BackgroundWorker and binds the result
 * into the control's stock grid. ShowStock stores the barcode and starts a current-city fetch, and
 * the all-cities checkbox starts another with the chosen scope. DoWork picks the source: without
 * registered APIConfigSettings it calls the service proxy, otherwise it sends an HTTP GET to the
 * configured URL and fills the typed table from the JSON "result" element. RunWorkerCompleted then
 * binds a copy of V_STOCK_ONHAND and closes the wait form, or reports and logs the error.
 * _barcode, _cityOption and _itemStock pass data between the UI thread and the worker.
 */
using VeldeBex;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.CompositeUI;
using IXLEDEX.SharedBusiness.Business;
using NPOS.Types.MyStore;
using System;
using System.ComponentModel;
using System.Data;
using System.Net.Http;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using IXLEDEX.SharedUI;
using IXLEDEX.ServiceClient;
namespace IXLEDEX.POS.Invoice.UI.Presenter
{
    public class ItemOnlineStockPresenter : PresenterBase
    {
        #region Data Members
        /// <summary>
        /// Same instance as the base UI property, kept as the concrete type so its grid binding
        /// source and checkbox can be reached.
        /// </summary>
        private xctlItemOnlineStock _ui;
        private ItemServiceClient _itemServiceClient;
        /// <summary>
        /// Created only when no APIConfigSettings are registered at construction, and used only on
        /// DoWork's proxy branch.
        /// </summary>
        private IItemService _itemServiceProxy;
        /// <summary>
        /// On the proxy branch the whole object is replaced; on the HTTP branch its V_STOCK_ONHAND
        /// table is cleared and refilled in place.
        /// </summary>
        private ItemStock _itemStock;
        private MyStoreInfo _myStore;
        private string _barcode;
        private BackgroundWorker _backgroundWorker1;
        private WaitForm1 _waitForm;

        /// <summary>
        /// Written on the UI thread before the worker starts and read by DoWork to choose the
        /// same-city or all-cities query.
        /// </summary>
        private CityOption _cityOption;

        private enum CityOption
        {
            CurrentCity,
            AllCities
        }
        #endregion

        #region Constructor
        public ItemOnlineStockPresenter()
        {
            UI = new xctlItemOnlineStock();
            _ui = (xctlItemOnlineStock)this.UI;

            _itemServiceClient = new ItemServiceClient();
            _itemStock = new ItemStock();
            _myStore = NPOS.Types.MyStore.MyStoreInfo.Get();

            _cityOption = CityOption.CurrentCity;

            // The same settings check runs again in DoWork, so the proxy is only needed when
            // DoWork will also take the proxy branch.
            if (!VeldeBex.AppContext.HasSettings<APIConfigSettings>("APIConfigSettings"))
            {
                _itemServiceProxy = _itemServiceClient.GetItemServiceProxy();
            }

            _ui.chkShowAllCityStock.CheckedChanged += chkShowAllCityStock_CheckedChanged;

            // Completion is handled in backgroundWorker1_RunWorkerCompleted, which binds or
            // reports errors and closes the wait form.
            _backgroundWorker1 = new BackgroundWorker();
            _backgroundWorker1.DoWork += backgroundWorker1_DoWork;
            _backgroundWorker1.RunWorkerCompleted += backgroundWorker1_RunWorkerCompleted;
        }
        #endregion

        #region Methods
        public void ShowStock(string barcode)
        {
            // Kept in a field because the worker reads it, and a later checkbox toggle refetches
            // the same barcode.
            _barcode = barcode;
            BackgroundFetch(CityOption.CurrentCity);
        }

        private void Bind()
        {
            // Binds a copy, so the grid holds its own snapshot, separate from the table the next
            // fetch clears and refills.
            _ui.vSTOCKONHANDBindingSource.DataSource = _itemStock.V_STOCK_ONHAND.Copy();
        }

        private void Unbind()
        {

        }

        /// <summary>
        /// The scope is stored before the IsBusy check; while a fetch is running, no second one
        /// starts and no second wait form opens.
        /// </summary>
        private void BackgroundFetch(CityOption cityOption)
        {
            _cityOption = cityOption;
            if (!_backgroundWorker1.IsBusy)
            {
                _backgroundWorker1.RunWorkerAsync();

                _waitForm = new WaitForm1();
                _waitForm.StartPosition = FormStartPosition.CenterScreen;
                _waitForm.Show();
            }
        }

        /// <summary>
        /// Returns the characters in reverse order, for example "abc" becomes "cba".
        /// </summary>
        private string ReverseString(string source)
        {
            char[] arr = source.ToCharArray();
            Array.Reverse(arr);
            return new string(arr);
        }
        #endregion

        #region Event handlers
        private void chkShowAllCityStock_CheckedChanged(object sender, EventArgs e)
        {
            // Checked selects AllCities and unchecked selects CurrentCity, so each toggle triggers
            // a new fetch for the stored barcode.
            BackgroundFetch((_ui.chkShowAllCityStock.Checked ? CityOption.AllCities : CityOption.CurrentCity));
        }

        void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // On success the grid is rebound before the wait form closes.
            if (e.Error == null)
            {
                Bind();
                _waitForm.Close();
            }
            else
            {
                if (_waitForm != null)
                    _waitForm.Close();
                // The error text is appended to a fixed prefix, and the full exception also goes
                // to the log.
                string strMessage = "An error has occured while fetching the data.\n\n" + e.Error.Message;
                WindowsHelper.ShowMessage(strMessage, MessageBoxIcon.Error, MessageBoxButtons.OK);
                Logger.LogError(e.Error);
            }
        }

        void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            bool switchCloudServiceURLExist = false;

            // Rechecked on each fetch: the presence of these settings selects the HTTP path over
            // the service proxy.
            bool orginalSettings = VeldeBex.AppContext.HasSettings<APIConfigSettings>("APIConfigSettings");
            if (orginalSettings)
            {
                switchCloudServiceURLExist = true;
            }
            if (switchCloudServiceURLExist == false)
            {
                // The reversed string is passed as the final argument to both proxy calls.
                string str = ReverseString("SERVICE_KEY_PLACEHOLDER");
                if (_cityOption == CityOption.CurrentCity)
                    _itemStock = _itemServiceProxy.GetItemStockInSameCity(_barcode, _myStore.CUID, str);
                else
                    _itemStock = _itemServiceProxy.GetItemStock(_barcode, _myStore.CUID, str);
            }
            else
            {
                #region Get Switch cloud url and api key
                // URL and APIKey come from the registered settings and feed the request path and
                // the AuthKey header.
                string strCurrentCloudUrl = VeldeBex.AppContext.GetSetting<APIConfigSettings>("APIConfigSettings").URL;
                string strAPIKey = VeldeBex.AppContext.GetSetting<APIConfigSettings>("APIConfigSettings").APIKey;
                #endregion


                if (_cityOption == CityOption.CurrentCity)
                {
                    #region Build Item Stock In Same City Data
                    DataSet ds = BuildItemStockInSameCityData(strCurrentCloudUrl, strAPIKey, _barcode, _myStore.CUID);
                    // Cleared before filling, so when the HTTP helper returns null the table stays
                    // empty and the grid shows no rows.
                    _itemStock.V_STOCK_ONHAND.Clear();
                    if (ds != null)
                        Utilities.BuildTypedDataTable(_itemStock.V_STOCK_ONHAND, ds.Tables[0], true);
                    #endregion
                }
                else
                {
                    #region Build Item Stock Data
                    DataSet ds = BuildItemStockData(strCurrentCloudUrl, strAPIKey, _barcode, _myStore.CUID);
                    _itemStock.V_STOCK_ONHAND.Clear();
                    if (ds != null)
                        Utilities.BuildTypedDataTable(_itemStock.V_STOCK_ONHAND, ds.Tables[0], true);
                    #endregion
                }

            }
        }

        /// <summary>
        /// Builds the request by concatenation; for example url "U", barcode "123" and CUID "7"
        /// give "U/API/Item/GetItemStock?BARCODE=123&amp;callerCUID=7". Blocks on .Result, so it is
        /// run from the worker thread. Returns the body text, or null when the status is not a
        /// success.
        /// </summary>
        private string GetItemStock(string url, string token, string barcode, string CUID)
        {
            string returnString = string.Empty;
            using (HttpClient httpclient = new HttpClient())
            {
                string currentUrl = url + "/API/Item/GetItemStock?BARCODE=";
                Uri requestUri = new Uri(currentUrl + barcode + "&callerCUID=" + CUID);
                httpclient.DefaultRequestHeaders.Accept.Clear();
                httpclient.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                // The API key travels in a custom AuthKey header, not in the query string.
                httpclient.DefaultRequestHeaders.Add("AuthKey", token);

                // ServicePointManager.Expect100Continue is a process-wide setting, so this affects
                // other HTTP requests in the application too.
                System.Net.ServicePointManager.Expect100Continue = false;

                // The key is written as "***" here so it does not appear in the log file.
                Logger.LogToFile("Item stock download parameters: URL=" + currentUrl + barcode + "&callerCUID=" + CUID + ", AuthKey=***");

                //GET Method  
                System.Net.Http.HttpResponseMessage response = httpclient.GetAsync(requestUri).Result;
                // A non-success status returns null before the response body is logged.
                if (response.IsSuccessStatusCode)
                {
                    returnString = response.Content.ReadAsStringAsync().Result;
                }
                else
                {
                    return null;
                }
            }

            Logger.LogToFile("Item download response:" + returnString);

            return returnString;
        }

        /// <summary>
        /// Same request flow as GetItemStock, but it calls the GetItemStockInSameCity endpoint to
        /// limit results to the caller's city.
        /// </summary>
        private string GetItemStockInSameCity(string url, string token, string barcode, string CUID)
        {
            string returnString = string.Empty;
            using (HttpClient httpclient = new HttpClient())
            {
                string currentUrl = url + "/API/Item/GetItemStockInSameCity?BARCODE=";
                Uri requestUri = new Uri(currentUrl + barcode + "&callerCUID=" + CUID);
                httpclient.DefaultRequestHeaders.Accept.Clear();
                httpclient.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                httpclient.DefaultRequestHeaders.Add("AuthKey", token);

                System.Net.ServicePointManager.Expect100Continue = false;

                Logger.LogToFile("'Item stock in same city' download parameters: URL=" + currentUrl + barcode + "&callerCUID=" + CUID + ", AuthKey=***");

                //GET Method  
                System.Net.Http.HttpResponseMessage response = httpclient.GetAsync(requestUri).Result;
                if (response.IsSuccessStatusCode)
                {
                    returnString = response.Content.ReadAsStringAsync().Result;
                }
                else
                {
                    return null;
                }
            }

            Logger.LogToFile("Item download response:" + returnString);

            return returnString;
        }

        /// <summary>
        /// Expects a JSON object whose "result" property holds a serialized DataSet. A null body
        /// from a failed request makes the deserialization throw, so it lands in the catch block.
        /// </summary>
        private DataSet BuildItemStockData(string url, string APIKey, string barcode, string CUID)
        {
            try
            {
                string responseValue = GetItemStock(url, APIKey, barcode, CUID);
                Newtonsoft.Json.Linq.JObject result = Newtonsoft.Json.JsonConvert.DeserializeObject<Newtonsoft.Json.Linq.JObject>(responseValue);
                return Newtonsoft.Json.JsonConvert.DeserializeObject<DataSet>(result["result"].ToString());
            }
            catch (Exception)
            {
                // Any exception, including malformed JSON or a missing "result" key, shows the
                // same connectivity message and returns null.
                WindowsHelper.ShowMessage("Tordarix - \n\nURL is not reachable. \n\rProbable reason:\n1. Your internet connection is down.\n2. Antivrus/firewall rules might be  blocking internet connectivity.\n3. The server is un-reachable.\n4. Provided URL is incorrect.",
                        MessageBoxIcon.Error,
                        MessageBoxButtons.OK);
                return null;
            }
        }


        /// <summary>
        /// Same-city counterpart of BuildItemStockData, with the same JSON shape and the same
        /// null-on-failure behavior.
        /// </summary>
        private DataSet BuildItemStockInSameCityData(string url, string APIKey, string barcode, string CUID)
        {
            try
            {
                string responseValue = GetItemStockInSameCity(url, APIKey, barcode, CUID);
                Newtonsoft.Json.Linq.JObject result = Newtonsoft.Json.JsonConvert.DeserializeObject<Newtonsoft.Json.Linq.JObject>(responseValue);
                return Newtonsoft.Json.JsonConvert.DeserializeObject<DataSet>(result["result"].ToString());
            }
            catch (Exception)
            {
                WindowsHelper.ShowMessage("Tordarix - \n\nURL is not reachable. \n\rProbable reason:\n1. Your internet connection is down.\n2. Antivrus/firewall rules might be  blocking internet connectivity.\n3. The server is un-reachable.\n4. Provided URL is incorrect.",
                        MessageBoxIcon.Error,
                        MessageBoxButtons.OK);
                return null;
            }
        }
        #endregion
    }
}
