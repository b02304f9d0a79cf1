/*
 * Backs a popup where the cashier confirms or edits the quantity and price of one bill item. The
 * UserAction passed in chooses either an add flow or an edit flow. The constructor resolves the
 * invoice, snapshots price, quantity and stock, and registers AutoQtyPopUpClosed with the
 * application event broker; OnDispose unregisters it. The view binds to the UI properties, may
 * fill Qty from a serial weighing scale, then calls Accept or CancelOperation. In the add flow the
 * result leaves through the event as a comma-separated string; in the edit flow Accept writes the
 * new quantity and price into the invoice itself.
 */
using System;  
using System.Windows.Forms;
using VeldeBex;  
using VeldeBex.Core; 
using VeldeBex.EventBroker;  
using VeldeBex.Types;
using VeldeBex.Windows.Forms; 
using VeldeBex.Security.Business;
using Microsoft.Practices.Unity;
using IXLEDEX.POS.Invoice.Business;
using NPOSTask = IXLEDEX.POS.Task.Business;
using NPOSTerminal = IXLEDEX.POS.Terminal.Business;
using IXLEDEX.POS.Invoice.UI.Presenter;
using System.IO.Ports;
using System.Linq;
using IXLEDEX.POS.Invoice.UI.Presentation;

namespace IXLEDEX.POS.Invoice.UI.Presentation
{
    public class AutoQtyPopupPresentation : PresentationModelBase
    {
        #region Ctor 
        /// <summary>
        /// RSP seeds both the shown RSP and SelectedPrice, so the two are equal until the user
        /// picks another price; itemSerial identifies the bill line for the edit flow and for the
        /// QtyEnabled and PriceEnabled checks.
        /// </summary>
        public AutoQtyPopupPresentation(NPOS.Types.ItemMaster.ItemInfo itemInfo, decimal RSP, decimal qtyToShow, int itemSerial, UserAction action)
        {
            _invoice = Unity.Instance.Resolve<IInvoice>();//Unity
            _task = Unity.Instance.Resolve<NPOSTask.ITask>();
            _terminal = Unity.Instance.Resolve<NPOSTerminal.ICurrentTerminal>();
            _itemInfo = itemInfo;
            _itemName = itemInfo.Name;
            _RSP = RSP;
            _qtyToShow = qtyToShow;
            _userAction = action;
            _itemSerial = itemSerial;
            _selectedPrice = RSP;
            // IsStockQtyAvailable reports the stock on hand for the barcode through _availableQty,
            // which StockQty exposes.
            _isStockQtyAvailable = _invoice.IsStockQtyAvailable(_itemInfo.Barcode, out _availableQty);

            // In the edit flow the line's current quantity is added back so it counts as
            // available: stock 3 with a line quantity of 2 shows StockQty 5.
            if (_userAction.Action == UserActions.Void)
                _availableQty += _qtyToShow;

            // Registers this object's AutoQtyPopUpClosed event as a publisher with the application
            // event broker; OnDispose unregisters it with the same three arguments.
            ApplicationEventBroker.Instance.RegisterPublisher("AutoQtyPopUpClosed", this, "AutoQtyPopUpClosed");

            BindToDomainModels();
        }
        #endregion
        #region Events
        /// <summary>
        /// Raised by Accept in the add flow and by CancelOperation; the event data is a
        /// "flag,qty,price" string whose flag is "1" for accept and "0" for cancel.
        /// </summary>
        public event EventHandler<GlobalEventArgs> AutoQtyPopUpClosed;

        private void OnAutoQtyPopUpClosed(object sender, GlobalEventArgs e)
        {
            if (AutoQtyPopUpClosed != null)
                AutoQtyPopUpClosed(sender, e);
        }
        #endregion

        #region IDIsposable implementation

        protected override void OnDispose()
        {
            UnbindFromDomainModels();
            ApplicationEventBroker.Instance.UnregisterPublisher("AutoQtyPopUpClosed", this, "AutoQtyPopUpClosed");
            base.OnDispose();
        }

        #endregion


        #region Instance Members

        #region UI properties - properties that are shown on the UI - default to control HtmlValue property name
        public string Barcode
        {
            get
            {
                return _itemInfo.Barcode;
            }
        }

        public string ItemName
        {
            get
            {
                return _itemName;
            }
        }

        public decimal RSP
        {
            get
            {
                return _RSP;
            }
            set
            {
                _RSP = value;
                OnPropertyChanged("RSP");
            }
        }

        /// <summary>
        /// SelectedPrice is the price the user picks, while RSP keeps the original so Accept can
        /// compare the two and CancelOperation can report the original.
        /// </summary>
        public decimal SelectedPrice
        {
            get
            {
                return _selectedPrice;
            }
            set
            {
                _selectedPrice = value;
                OnPropertyChanged("SelectedPrice");
            }
        }
        /// <summary>
        /// Setting Qty raises PropertyChanged, which is how a value read by ReadWeighingScale
        /// reaches the bound quantity control.
        /// </summary>
        public decimal Qty
        {
            get
            {
                return _qtyToShow;
            }
            set
            {
                _qtyToShow = value;
                OnPropertyChanged("Qty");
            }
        }

        public decimal StockQty
        {
            get
            {
                return _availableQty;
            }
        }
        #endregion

        /// <summary>
        /// Returns true when the popup may close. Zero or negative quantities are rejected first in
        /// both flows, and an action other than AddItem or Void goes straight to true with nothing
        /// applied.
        /// </summary>
        public bool Accept()
        {
            // validate qty entered
            if (Qty <= 0)
            {
                WindowsHelper.ShowMessage("Quantity entered is invalid. Please enter positive quantity value.", MessageBoxIcon.Stop);
                return false;
            }

            //if add item
            if (_userAction.Action == UserActions.AddItem)
            {
                //Check modification of Sale Factor Policy
                string message = string.Empty;
                // The sale-factor policy and then the price-change limit are checked; the first
                // failing check shows the message it returned and keeps the popup open.
                if (!_invoice.CanChangeSaleFactor(_itemInfo.Barcode, Qty, out message))
                {
                    WindowsHelper.ShowMessage(message, MessageBoxIcon.Stop);
                    return false;
                }

                _popupRSP = RSP;
                _inputRSP = SelectedPrice;
                if (!_invoice.IsPriceChangeLimitExceed(_itemInfo, _popupRSP, _inputRSP, out message))
                {
                    WindowsHelper.ShowMessage(message, MessageBoxIcon.Stop);
                    return false;
                }

                // The add flow hands its result to the listener instead of changing the invoice:
                // quantity 2.5 at price 10 goes out as "1,2.5,10", subject to
                // DBValueToCLRConverter's formatting.
                OnAutoQtyPopUpClosed(this,
                    new GlobalEventArgs("1" + ","
                        + DBValueToCLRConverter.ToString(Qty, "") + ","
                        + DBValueToCLRConverter.ToString(SelectedPrice, "")));
            }
            else if (_userAction.Action == UserActions.Void)
            {
                //Edit flow
                POSBillItemCollection.POSBillItem[] item = (POSBillItemCollection.POSBillItem[])_invoice.POSBillItems.Select("SerialNo = " + _itemSerial);

                // Select filters the bill's item table on SerialNo; with no match the line being
                // edited is gone, so a message is shown and the popup stays open.
                if (item.Length == 0)
                {
                    WindowsHelper.ShowMessage(string.Format(VeldeBex.AppContext.ResourceManager.GetString("Invoice_ItemNotAdded")), System.Windows.Forms.MessageBoxIcon.Stop);
                    return false;
                }

                decimal itemStockQuantity;
                // Stock is re-read for the line's ItemId; only the quantity output is used below.
                bool isItemStockQtyAvailable = _invoice.IsStockQtyAvailable(item[0].ItemId, out itemStockQuantity);

                // Stock is checked only outside return mode, for inventory items whose current
                // line quantity is positive; any other line is updated without a check.
                if ((!_invoice.ReturnMode) && (DBValueToCLRConverter.ToBoolean(item[0].IsInventoryItem)) && (item[0].Qty > 0))
                {
                    // Stock plus what the line already holds is the most it may take: stock 4 and
                    // line quantity 2 allow up to 6, so a new quantity of 7 goes to negative-stock
                    // handling.
                    if ((itemStockQuantity + item[0].Qty) < Qty)
                    {
                        // Warn asks the user and updates only on Yes, Ignore updates without
                        // asking, and any other mode blocks and keeps the popup open.
                        if (DeriveNegativeStockMode(item[0]) == "Warn")
                        {
                            if (WindowsHelper.ShowMessage(
                                    string.Format(VeldeBex.AppContext.ResourceManager.GetString("Generic_NegativeStockAlert_ItemInsufficientStockWarn"), itemStockQuantity),
                                    System.Windows.Forms.MessageBoxIcon.Question,
                                    System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                            {
                                _invoice.UpdateItemQtyAndPrice(_itemSerial, Qty, SelectedPrice);
                            }
                        }
                        else if(DeriveNegativeStockMode(item[0]) == "Ignore")
                        {
                            _invoice.UpdateItemQtyAndPrice(_itemSerial, Qty, SelectedPrice);
                        }
                        else
                        {
                            WindowsHelper.ShowMessage(string.Format(VeldeBex.AppContext.ResourceManager.GetString("Generic_NegativeStockAlert_ItemInsufficientStockBlock")), System.Windows.Forms.MessageBoxIcon.Exclamation);
                            return false;
                        }
                    }
                    else if ((itemStockQuantity + item[0].Qty) >= Qty)
                    {
                        _invoice.UpdateItemQtyAndPrice(_itemSerial, Qty, SelectedPrice);
                    }
                }
                else
                {
                    _invoice.UpdateItemQtyAndPrice(_itemSerial, Qty, SelectedPrice);
                }
            }
            return true;
        }

        /// <summary>
        /// Reads one line from the port named by the WeighingScalePort setting and puts the parsed
        /// number into Qty. Returns false without opening a port when that setting is absent, and
        /// false with a message when the line yields no digits or the port fails.
        /// </summary>
        public bool ReadWeighingScale()
        {
            try
            {
                bool result = false;
                if (VeldeBex.AppContext.CurrentConfiguration.AppSettings.Settings.AllKeys.Contains("WeighingScalePort"))
                {
                    selectedPort = VeldeBex.AppContext.CurrentConfiguration.AppSettings.Settings["WeighingScalePort"].Value;
                    _serialPort = new SerialPort(selectedPort);

                    // 9600 baud unless a baud-rate setting is configured; the frame is fixed at 8
                    // data bits, no parity, one stop bit and no handshake.
                    int baudRate = 9600;
                    if (VeldeBex.AppContext.AppSettings.Settings.AllKeys.Contains(VeldeBex.AppContext.CustomConfigSettings.POSSettings.WeighingMachineBaudRate))
                    {

                        baudRate = Convert.ToInt32(VeldeBex.AppContext.AppSettings.Settings["WeighingMachineBaudRate"].Value);
                    }
                    _serialPort.BaudRate = baudRate;
                    _serialPort.Parity = System.IO.Ports.Parity.None;
                    _serialPort.StopBits = System.IO.Ports.StopBits.One;
                    _serialPort.DataBits = 8;
                    _serialPort.Handshake = System.IO.Ports.Handshake.None;
                    // ReadLine waits up to 5000 ms for a line; a timeout throws and lands in the
                    // catch below.
                    _serialPort.ReadTimeout = 5000;

                    _serialPort.Open();

                    serialPortData = this._serialPort.ReadLine();
                    // Keeps only digits and dots, so "ST 01.250kg" becomes "01.250" and parses to
                    // 1.250; a leftover string with two dots makes decimal.Parse throw into the
                    // catch.
                    serialPortData = parsePortString(serialPortData);

                    if (!string.IsNullOrEmpty(serialPortData))
                        Qty = decimal.Parse(serialPortData);
                    else
                    {
                        WindowsHelper.ShowMessage("Could not read the value from the weighing scale. Please try agian!", MessageBoxIcon.Stop);
                        return result;
                    }
                    if (Qty >= 0)
                        result = true;
                    else
                        WindowsHelper.ShowMessage("Weighing Machine Port cannot be accessed. Please try again.", MessageBoxIcon.Stop);
                }
                return result;
            }
            catch (Exception ex)
            {
                // Any failure from opening the port through parsing is shown, logged and reported
                // as false.
                WindowsHelper.ShowMessage("Weighing Machine Port cannot be accessed. Please try again. " + ex.Message, MessageBoxIcon.Stop);
                Logger.LogError(ex);
                return false;
            }
            finally
            {
                // Runs on every path, including the early return and the exception, closing the
                // port and then pausing the thread for one second.
                if (_serialPort != null)
                    _serialPort.Close();
                System.Threading.Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// Concatenates, in order, each character that is a digit 0-9 or a dot; an empty input
        /// gives an empty string.
        /// </summary>
        private string parsePortString(string serialPortData)
        {
            string formattedPorts = "";

            int i=0,len = serialPortData.Length;

            while(i<len)
            {
                if (serialPortData[i] >= '0' && serialPortData[i] <= '9')
                    formattedPorts += serialPortData[i].ToString();
                if (serialPortData[i] == '.')
                    formattedPorts += serialPortData[i].ToString();
                i++;
            }

            return formattedPorts;
        }

        /// <summary>
        /// Reports the quantity now shown with the original RSP rather than SelectedPrice, led by
        /// "0" to mark a cancel.
        /// </summary>
        public void CancelOperation()
        {
            OnAutoQtyPopUpClosed(this,
                new GlobalEventArgs("0" + ","
                    + DBValueToCLRConverter.ToString(Qty, "") + ","
                    + DBValueToCLRConverter.ToString(RSP, "")));
        }

        /// <summary>
        /// Passes isEdit true only in the Void flow; the reason returned in message is dropped, so
        /// the view gets just the bool.
        /// </summary>
        public bool QtyEnabled
        {
            get
            {
                string message = string.Empty;
                bool isEdit = false;
                if (_userAction.Action == UserActions.Void)
                    isEdit = true;
                else
                    isEdit = false;

                if (!_invoice.CanEditItemQty(_itemSerial, isEdit, out message))
                    return false;

                return true;
            }
        }

        /// <summary>
        /// Same pattern as QtyEnabled, but CanEditPrice also receives the item and the original
        /// RSP.
        /// </summary>
        public bool PriceEnabled
        {
            get
            {
                string message = string.Empty;
                bool isEdit = false;
                if (_userAction.Action == UserActions.Void)
                    isEdit = true;
                else
                    isEdit = false;
                if (!_invoice.CanEditPrice(_itemInfo, _itemSerial, _RSP, isEdit, out message))
                    return false;
                return true;
            }
        }
        #endregion

        protected override void BindToDomainModels()
        {
        }

        protected override void UnbindFromDomainModels()
        {
        }

        /// <summary>
        /// A NegativeStockAlert of "Policy" defers to the NegativeStockCheckMode policy setting;
        /// any other value is itself the mode.
        /// </summary>
        private string DeriveNegativeStockMode(POSBillItemCollection.POSBillItem item)
        {
            if (item.NegativeStockAlert == "Policy")
                return PolicySettingReader.Read("NegativeStockCheckMode").ToString();

            return item.NegativeStockAlert;
        }

        #region Instance data

        // Domain
        private IInvoice _invoice;
        private NPOSTask.ITask _task;
        private NPOSTerminal.ICurrentTerminal _terminal;

        // Display field
        private string _itemName;
        private decimal _RSP = 0;
        private decimal _MRP = 0;
        private decimal _qtyToShow = 0;
        private decimal _selectedPrice = 0;

        // local field
        private decimal _availableQty;
        private decimal _popupRSP;
        private decimal _inputRSP;
        private UserAction _userAction;
        private int _itemSerial;
        private bool _isStockQtyAvailable;
        private NPOS.Types.ItemMaster.ItemInfo _itemInfo;
        private SerialPort _serialPort;
        private string serialPortData = "";
        private string selectedPort = "";
        #endregion

    }
}
