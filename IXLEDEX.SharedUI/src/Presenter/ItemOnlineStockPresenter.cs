/*
 * Fetches an item's stock from the remote item service on a BackgroundWorker and binds the result,
 * showing a wait form in the meantime. ShowStock queries the current city, and toggling the
 * all-cities check box requeries the same barcode for either scope. Both paths go through
 * BackgroundFetch, which records the city option for DoWork, starts the worker and shows the wait
 * form. The completion handler closes the wait form and either binds the stock or reports and logs
 * the error. A request made while the worker is busy is refused with a message.
 */
using DevExpress.XtraSplashForm;
using VeldeBex;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.CompositeUI;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using IXLEDEX.ServiceClient;
using NPOS.Types.MyStore;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace IXLEDEX.SharedUI.Presenter
{
    public class ItemOnlineStockPresenter : PresenterBase
    {
        private xctlItemOnlineStock _ui;
        private ItemServiceClient _itemServiceClient;
        private IItemService _itemServiceProxy;
        private ItemStock _itemStock;
        private MyStoreInfo _myStore;
        private string _barcode;
        private BackgroundWorker _backgroundWorker1;
        private WaitForm1 _waitForm;
        private CityOption _cityOption;

        public ItemOnlineStockPresenter()
        {
            base.UI = new xctlItemOnlineStock();
            _ui = (xctlItemOnlineStock)this.UI;
            _itemServiceClient = new ItemServiceClient();
            _itemStock = new ItemStock();
            // Store info and the proxy are obtained once; every fetch reuses the store's CUID and
            // the same proxy.
            _myStore = MyStoreInfo.Get();
            _cityOption = CityOption.CurrentCity;
            _itemServiceProxy = _itemServiceClient.GetItemServiceProxy();
            _ui.chkShowAllCityStock.CheckedChanged += new EventHandler(chkShowAllCityStock_CheckedChanged);

            _backgroundWorker1 = new BackgroundWorker();
            _backgroundWorker1.DoWork += new DoWorkEventHandler(backgroundWorker1_DoWork);
            _backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker1_RunWorkerCompleted);  
        }

        public void ShowStock(string barcode)
        {
            _barcode = barcode;
            // RunWorkerAsync throws if the worker is already running, so overlapping requests are
            // refused instead. _barcode is still updated first.
            if (_backgroundWorker1.IsBusy)
            {
                WindowsHelper.ShowMessage("Data fetching is in process. Please try again later.", MessageBoxIcon.Exclamation, MessageBoxButtons.OK);
            }
            else
                BackgroundFetch(CityOption.CurrentCity);
        }

        private void Bind()
        {
            _ui.vSTOCKONHANDBindingSource.DataSource = _itemStock.V_STOCK_ONHAND;
        }

        private void Unbind()
        {

        }

        private void BackgroundFetch(CityOption cityOption)
        {
            // DoWork reads _cityOption on the worker thread, so it must be set before the worker
            // starts.
            _cityOption = cityOption;
            _backgroundWorker1.RunWorkerAsync();

            // Completion is raised through the UI thread that started the worker, so it cannot run
            // before this Show returns and the wait form exists.
            _waitForm = new WaitForm1();
            _waitForm.StartPosition = FormStartPosition.CenterScreen;
            _waitForm.Show();
        }

        private string ReverseString(string source)
        {
            // Reverses the characters; for example, "abc" becomes "cba".
            char[] charList = source.ToCharArray();
            Array.Reverse(charList);
            return new string(charList);
        }

        private void chkShowAllCityStock_CheckedChanged(object sender, EventArgs e)
        {
            if (_backgroundWorker1.IsBusy)
            {
                WindowsHelper.ShowMessage("Data fetching is in process. Please try again later.", MessageBoxIcon.Exclamation, MessageBoxButtons.OK);
            }
            else
                BackgroundFetch((_ui.chkShowAllCityStock.Checked) ? CityOption.AllCities : CityOption.CurrentCity);
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // On success, the new stock is bound before the wait form closes; on failure, the
            // previously bound stock stays shown.
            if (e.Error == null)
            {
                this.Bind();
                _waitForm.Close();
            }
            else
            {
                _waitForm.Close();
                string errorInfo = "An error has occured while fetching the data.\n\n" + e.Error.Message;
                WindowsHelper.ShowMessage(errorInfo, MessageBoxIcon.Hand, MessageBoxButtons.OK);
                Logger.LogError(e.Error);
            }
        }

        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            // The key sent to the service is the reversed literal. CurrentCity uses the same-city
            // query, and AllCities uses the unrestricted one; the result replaces _itemStock,
            // which Bind reads after completion.
            string accessKey = ReverseString("ACCESS_KEY_PLACEHOLDER");
            if (this._cityOption == CityOption.CurrentCity)
                _itemStock = _itemServiceProxy.GetItemStockInSameCity(_barcode, _myStore.CUID, accessKey);
            else
                _itemStock = _itemServiceProxy.GetItemStock(_barcode, _myStore.CUID, accessKey);
        }

        /// <summary>
        /// Selects which service query DoWork runs.
        /// </summary>
        enum CityOption { CurrentCity, AllCities}
    }
}
