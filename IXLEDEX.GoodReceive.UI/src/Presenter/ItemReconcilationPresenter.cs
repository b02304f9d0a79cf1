using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using NPOS.Types;
using NPOS.Types.GoodReceive;
using NPOS.Types.ItemMaster;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.CompositeUI;
#if Using_License
using NPOS.Types.License;
#endif
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Common.Types.ItemScan;
using VeldeBex.Windows.Forms.Lookup;
using VeldeBex.Types.Lookup;
using System.Drawing;
using VeldeBex.EventBroker;
using IXLEDEX.SharedUI.Presenter;

using System.Data;
using Common.ItemScan.UI;
using NPOS.Types.StockAudit;

namespace IXLEDEX.GoodReceive.UI.Presenter
{
    public class ItemReconcilationPresenter : PresenterBase
    {
        xctlItemReconcilation _ui;
        IGoodReceive _GRC;
        string _lineRemarks;
        string _advicePacketId;
        string _scannedPacketNo;
        string _scannedBarcode;
        AutoRoundOffColumns _autoRoundOffColumns;
        private GRCDocumentCollection.GRCItemsDataTable _unreconciledItems;
        private bool _updating = false;
        private bool _colUpdating = false;
        PauseEntry pauseEntry;
        private bool _isPacketCodeValid;
        private bool _isBarcodeValid;
        private string _packetNo;

        #region Constructor
        public ItemReconcilationPresenter(string packetNo)
        {
            // Setup the UI.
            this.UI = new xctlItemReconcilation();
            _ui = (xctlItemReconcilation)this.UI;

            _GRC = Unity.Instance.Resolve<IGoodReceive>("CurrentGoodReceiveModelInstance");

            ApplicationEventBroker.Instance.RegisterSubscriber(ApplicationEvents.BarcodeImported, HandledBarcodeImport);

            _unreconciledItems = new GRCDocumentCollection.GRCItemsDataTable();
            _unreconciledItems.ColumnChanged += new DataColumnChangeEventHandler(_unreconciledItems_ColumnChanged);
            _unreconciledItems.RowChanging += new DataRowChangeEventHandler(_unreconciledItems_RowChanging);


            _ui.flexItems.DataSource = _unreconciledItems;
            _ui.lblBarcode.DataBindings.Add("Text", _unreconciledItems, "Barcode");
            _ui.lblItem.DataBindings.Add("Text", _unreconciledItems, "ItemName");
            _ui.lblDivision.DataBindings.Add("Text", _unreconciledItems, "Division");
            _ui.lblSection.DataBindings.Add("Text", _unreconciledItems, "Section");
            _ui.lblDepartment.DataBindings.Add("Text", _unreconciledItems, "Department");
            _ui.txtLineRemarks.DataBindings.Add("Text", _unreconciledItems, "LRemarks");

            _ui.radReceiveQty.Checked = true;
            _ui.rbtnAutomatic.Checked = true;
            this._ui.txtScanQty.Enabled = false;
            this._ui.txtScanQty.ForeColor = Color.DarkGray;
            this._ui.txtScanQty.BackColor = Color.WhiteSmoke;

            if (!Convert.ToBoolean(VeldeBex.Security.Business.PolicySettingReader.Read(PolicyOptionKeys.AllowDamagedGoodsReceive)))
            {
                _ui.radDamageQty.Checked = false;
                _ui.radDamageQty.Enabled = false;
                _ui.gridView1.Columns["DamageQty"].OptionsColumn.AllowEdit = false;
            }

            if (_GRC.CanReadPrice==true)
            {
                _ui.gridView1.Columns["Rate"].Visible = true;
                _ui.gridView1.Columns["ReceiveAmt"].Visible = true;
                _ui.gridView1.Columns["DamageAmt"].Visible = true;
                _ui.gridView1.Columns["ShortExcessAmt"].Visible = true;
            }
            else
            {
                _ui.gridView1.Columns["Rate"].Visible = false;
                _ui.gridView1.Columns["ReceiveAmt"].Visible = false;
                _ui.gridView1.Columns["DamageAmt"].Visible = false;
                _ui.gridView1.Columns["ShortExcessAmt"].Visible = false;
            }

            _ui.btnOK.Click += new EventHandler(btnOK_Click);
            _ui.btnCancel.Click += new EventHandler(btnCancel_Click);
            _ui.btnSelectUnreconciledPacket.Click += new EventHandler(btnSelectUnreconciledPacket_Click);
            _ui.btnSelectUnreconciledItem.Click += new EventHandler(btnSelectUnreconciledItem_Click);
            _ui.btnReconcileAll.Click += new EventHandler(btnReconcileAll_Click);
            _ui.txtItemBarcode.KeyDown += new KeyEventHandler(txtItemBarcode_KeyDown);
            _ui.txtPacketNo.KeyDown += new KeyEventHandler(txtPacketNo_KeyDown);
            _ui.rbtnAutomatic.CheckedChanged += new EventHandler(rbtnAutomatic_CheckedChanged);
            _ui.rbtnManual.CheckedChanged += new EventHandler(rbtnManual_CheckedChanged);
            _ui.txtScanQty.KeyDown += new KeyEventHandler(txtScanQty_KeyDown);
            _ui.btnBarcodeImport.Click += new EventHandler(btnBarcodeImport_Click);
            pauseEntry = new PauseEntry("Scanned Barcode does not exist in the selected packet. All further entries are rejected until you click the 'Acknowledge' button.");
            pauseEntry.StartPosition = FormStartPosition.CenterScreen;
            _packetNo = packetNo;
            if (!string.IsNullOrEmpty(_packetNo))
            {
                _GRC.SetPacketEditMode(true);
                this.LoadPacketItems(packetNo);
                this._ui.txtPacketNo.Enabled = false;
                this._ui.btnSelectUnreconciledPacket.Enabled = false;
            }
            else
            {
                _GRC.SetPacketEditMode(false);
                this._ui.txtPacketNo.Enabled = true;
                this._ui.btnSelectUnreconciledPacket.Enabled = true;
            }
            this._ui.txtPacketNo.Text = packetNo;

            if (_GRC.IsManualEntryAllowed())
            {
                _ui.txtScanQty.Enabled = true;
                _ui.rbtnManual.Enabled = true;

                _ui.gridView1.Columns["DamageQty"].OptionsColumn.AllowEdit = Convert.ToBoolean(VeldeBex.Security.Business.PolicySettingReader.Read(PolicyOptionKeys.AllowDamagedGoodsReceive));
                _ui.gridView1.Columns["ReceiveQty"].OptionsColumn.AllowEdit = true;
            }
            else
            {
                _ui.txtScanQty.Enabled = false;
                _ui.rbtnManual.Enabled = false;

                _ui.gridView1.Columns["DamageQty"].OptionsColumn.AllowEdit = false;
                _ui.gridView1.Columns["ReceiveQty"].OptionsColumn.AllowEdit = false;
            }

        }
        #endregion

        protected override void OnDispose()
        {
            ApplicationEventBroker.Instance.UnregisterSubscriber(ApplicationEvents.BarcodeImported, HandledBarcodeImport);

            base.OnDispose();
        }

        #region ApplicationEvent handling
        void HandledBarcodeImport(object sender, GlobalEventArgs e)
        {
            BarcodeImportedEventArgs args = (BarcodeImportedEventArgs)e.EventData;
            if (!args.IsBarcodeColumnMapped)
            {
                WindowsHelper.ShowMessage("Barcode column is not specified. Items can not be loaded.", MessageBoxIcon.Error, MessageBoxButtons.OK);
            }
            else
            {

                foreach (DataRow barcodeRow in args.ImportedBarcodes.Rows)
                {
                    try
                    {
                        string srcBarcode = DBValueToCLRConverter.ToString(barcodeRow["Barcode"], "");

                        barcodeRow["Remarks"] = null;
                        decimal? qty = null;
                        decimal tempQty = 0;

                        if (!_GRC.IsManualEntryAllowed()) args.IsQuantityColumnMapped = false;

                        if (args.IsQuantityColumnMapped)
                        {
                            if (!decimal.TryParse(DBValueToCLRConverter.ToString(barcodeRow["Quantity"], ""), out tempQty))
                            {
                                barcodeRow["Remarks"] += " Invalid quantity.";
                                continue;
                            }
                            else
                                qty = tempQty;
                        }
                        else
                        {
                            ItemInfo itemInfo = ItemInfo.Get(srcBarcode);
                            decimal itemQty = itemInfo.SaleFactor;
                            if ((itemQty % 1) == 0) itemQty = DBValueToCLRConverter.ToInt(itemQty);
                            qty = tempQty = itemQty;
                        }

                        if (_unreconciledItems.Select("BarCode = '" + srcBarcode + "'").Length == 0)
                        {
                            if (_unreconciledItems.Select("ItemId = '" + srcBarcode + "'").Length == 0)
                            {
                                throw new Exception("Doesn't exist in the selected packet");
                            }
                            else
                            {
                                var row = _unreconciledItems.Select("ItemId = '" + srcBarcode + "'");
                                if (row.Length > 0)
                                    this.ScannedItemQty(DBValueToCLRConverter.ToString(row[0]["Barcode"],""), tempQty);
                            }
                        }
                        else
                        {
                            this.ScannedItemQty(srcBarcode, tempQty);
                        }
                    }
                    catch (Exception ex)
                    {
                        barcodeRow["Remarks"] = barcodeRow["Remarks"] + " " + ex.Message + ".";
                    }
                }
            }
        }
        #endregion


        private void btnBarcodeImport_Click(object sender, EventArgs e)
        {
            try
            {
                this.ImportBarcode();

                _ui.txtItemBarcode.Focus();
            }
            catch (Exception ex)
            {
                bool reThrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (reThrow)
                    throw;
            }
        }


        private void ImportBarcode()
        {
            if (!_isPacketCodeValid)
            {
                WindowsHelper.ShowMessage(string.Format("Please select a packet to proceed."), MessageBoxIcon.Error);
                return;
            }
            ImportBarcodeFromTextPresenter presenter;


                if (!_GRC.IsManualEntryAllowed())
                    presenter =  new ImportBarcodeFromTextPresenter(true);
                else
                    presenter =  new ImportBarcodeFromTextPresenter(false);

               Form _form = WindowsHelper.LoadControlInForm(presenter.UI, "Import Barcode From File",false);
               _form.FormBorderStyle = FormBorderStyle.FixedSingle;
               _form.ShowDialog();
               WindowsHelper.UnloadControlFromForm(_form, presenter.UI);
               _form.Dispose();
               presenter.Dispose();
        }


        void btnReconcileAll_Click(object sender, EventArgs e)
        {
            if (_unreconciledItems.Rows.Count > 0)
            {
                if (WindowsHelper.ShowMessage(string.Format("Are you sure you want to receive the entire package as short?"), MessageBoxIcon.Question, MessageBoxButtons.YesNo) == DialogResult.No) return;

                foreach (DataRow unreconciledItemsRow in _unreconciledItems.Rows)
                {
                    unreconciledItemsRow["ReceiveQty"] = 0.0;
                    unreconciledItemsRow["DamageQty"] = 0.0;
                    unreconciledItemsRow.EndEdit();
                    _unreconciledItems.AcceptChanges();
                }
            }
            else WindowsHelper.ShowMessage("No item has been selected.Can not Proceed.", MessageBoxIcon.Error);

        }

        bool Reconcile()
        {
            if (_unreconciledItems.Rows.Count == 0)
            {
                WindowsHelper.ShowMessage("No item has been selected.Can not Proceed.", MessageBoxIcon.Error);

                return false;
            }
            else
            {

                if (!ValidateReconciliation())
                    if (WindowsHelper.ShowMessage(string.Format("Reconciliation not done for some of the items in this packet. So the items are being received as short. Do you want to proceed?"), MessageBoxIcon.Question, MessageBoxButtons.YesNo,MessageBoxDefaultButton.Button2) == DialogResult.Yes) { }
                    else
                    {
                        WindowsHelper.ShowMessage("Reconciliation not done for this item. Scan item barcode to receive it as Received qty or Damaged qty", MessageBoxIcon.Error);
                        return false;
                    }


                decimal shorts = DBValueToCLRConverter.ToDecimal(_unreconciledItems.Compute("SUM(ShortExcessAmt)", "ShortExcessAmt IS NOT NULL"), 0);
                if (shorts != 0)
                {
                    if (WindowsHelper.ShowMessage(string.Format("WARNING:Items are being received as short or excess in this packet." + Environment.NewLine + "Do you want to proceed?"), MessageBoxIcon.Question, MessageBoxButtons.YesNo) == DialogResult.No) return false;
                }

                if (_unreconciledItems.Rows.Count > 0)
                {
                    _GRC.AddItems(_unreconciledItems);
                }

                _unreconciledItems.Clear();
                _ui.txtPacketNo.Text = "";
                _ui.txtItemBarcode.Text = "";

                WindowsHelper.ShowMessage(VeldeBex.AppContext.ResourceManager.GetString("GRC_ItemReconcileSuccessful"), MessageBoxIcon.Information);
                return true;
            }

        }

        bool ValidateReconciliation()
        {
            bool validRow = true;
            string errorMessage = String.Empty;
            

            foreach (DataRow dr in _unreconciledItems.Rows)
            {
                dr.RowError = "";
                if (_GRC.IsGRCItemValid(DBValueToCLRConverter.ToNullableDecimal(dr["SendQty"]), DBValueToCLRConverter.ToNullableDecimal(dr["ReceiveQty"]), DBValueToCLRConverter.ToNullableDecimal(dr["DamageQty"]), DBValueToCLRConverter.ToDecimal(dr["SaleFactor"], 0), false, out errorMessage) != RowValidationResults.Valid)
                {
                    dr.RowError = errorMessage;
                    validRow = false;
                }
            }

            return validRow;
        }



        /// <summary>
        /// Loads items reconiled and unreconciled
        /// </summary>
        int LoadPacketItems(string packetNo)
        {
            int retVal = 0;
            _isPacketCodeValid = false;
            GRCDocumentCollection.GRCItemsDataTable lstUReconcileItems = null;

            lstUReconcileItems = _GRC.GetPacketItemsFromAdvice(packetNo);
            if (lstUReconcileItems.Rows.Count == 0)
                return 0;

            IOpenJournalAssortments _Assortment = Unity.Instance.Resolve<IOpenJournalAssortments>();
            foreach (GRCDocumentCollection.GRCItem item in lstUReconcileItems)
            {
                if (_Assortment.IsStockCountingInProgress(item["Division"].ToString(), item["Section"].ToString(), item["Department"].ToString(), item["Article"].ToString(), item["Cat1"].ToString(), item["Cat2"].ToString(), item["Cat3"].ToString(), item["Cat4"].ToString(), item["Cat5"].ToString(), item["Cat6"].ToString(), item["ItemId"].ToString(), _GRC.DocDate))
                {
                    WindowsHelper.ShowMessage(string.Format("Stock counting of one or more items in packet '{0}' is in progress. Can not reconcile packet.", packetNo), MessageBoxIcon.Warning, MessageBoxButtons.OK);
                    return 0;
                }
            }
            _GRC.LockPacket(packetNo);
            _advicePacketId = ((GRCDocumentCollection.GRCItem)lstUReconcileItems.Rows[0]).GRCAdvicePacketId;

            _isPacketCodeValid = true;


            _unreconciledItems.Clear();
            Utilities.BuildTypedDataTable(_unreconciledItems, lstUReconcileItems);
            if (!string.IsNullOrEmpty(packetNo))
                _GRC.UnlockPacket(packetNo);


            retVal = 1;

            return retVal;

        }



        public void LookupUnreconciledPacket()
        {
            if (!_GRC.RefAdvice.HasValue)
            {
                WindowsHelper.ShowMessage(string.Format(VeldeBex.AppContext.ResourceManager.GetString("GRC_SelectAdviceToAddPackets")), MessageBoxIcon.Error);
                return;
            }


            ILookupReader reader = Unity.Instance.Resolve<ILookupReader>(ApplicationLookups.UnreconciledAdvicePacketLookup, new ParameterOverride("CurrentGoodReceiveModelInstance", _GRC));
            LookupManager lkup = new LookupManager();

            lkup.Show(reader, LookupSelectionModes.Single);

            if (lkup.GetSelection().Length == 0) return;
            DataRow packet = lkup.GetSelection()[0];

            string packetNo = DBValueToCLRConverter.ToString(packet["PacketNo"], "");

            _ui.txtPacketNo.Text = packetNo;
            if (!string.IsNullOrEmpty(packetNo))
            {
                int ret = LoadPacketItems(packetNo);
                if (ret == 0) packetNo = "";
            }

            if (!string.IsNullOrEmpty(packetNo)) _GRC.UnlockPacket(packetNo);
        }


        public void LookupUnreconciledItem()
        {
            if (!_isPacketCodeValid)
            {
                WindowsHelper.ShowMessage(string.Format(VeldeBex.AppContext.ResourceManager.GetString("GRC_SelectPacketToAddItem")), MessageBoxIcon.Error);
                return;
            }

           ILookupReader reader = Unity.Instance.Resolve<ILookupReader>(ApplicationLookups.UnreconciledAdviceItemLookup, new ParameterOverride("packetId", _advicePacketId));
            LookupManager lkup = new LookupManager();

           lkup.Show(reader, LookupSelectionModes.Single);

            if (lkup.GetSelection().Length == 0) return;

            DataRow selectedItem = lkup.GetSelection()[0];

            string barcode = DBValueToCLRConverter.ToString(selectedItem["BarCode"], "");
            if (!string.IsNullOrEmpty(barcode))
            {
                if (_ui.rbtnManual.Checked)
                {
                    ItemInfo itemInfo = ItemInfo.Get(barcode);
                    decimal itemQty = itemInfo.SaleFactor;
                    if ((itemQty % 1) == 0) itemQty = DBValueToCLRConverter.ToInt(itemQty);
                    _ui.txtScanQty.Text = DBValueToCLRConverter.ToString(itemQty,"");
                    _ui.txtScanQty.Enabled = true;

                    _ui.txtScanQty.ForeColor = Color.Black;
                    _ui.txtScanQty.BackColor = Color.White;

                    _ui.txtItemBarcode.Focus();

                    int itemFound = _ui.gridView1.LocateByDisplayText(0, _ui.gridView1.Columns["BarCode"], barcode);
                    if (itemFound != int.MinValue) _ui.gridView1.FocusedRowHandle = itemFound;
                }
                else if (_ui.rbtnAutomatic.Checked)
                {
                    this.IncreaseItemQty(barcode);
                    _ui.txtItemBarcode.Focus();
                }
            }
            _ui.txtItemBarcode.Text = barcode;
        }

        private void IncreaseItemQty(string barcode)
        {
            barcode = barcode.TrimStart(new char[] { '0' });
            _isBarcodeValid = false;
            if (string.IsNullOrEmpty(barcode)) return;

            if (_unreconciledItems.Rows.Count == 0) throw new BLLException(VeldeBex.AppContext.ResourceManager.GetString("GRC_NoItemLoaded"));

            GRCDocumentCollection.GRCItem[] consignmentItems = (GRCDocumentCollection.GRCItem[])_unreconciledItems.Select("BarCode = '" + barcode + "'");

            if (consignmentItems.Length == 0)
                consignmentItems = (GRCDocumentCollection.GRCItem[])_unreconciledItems.Select("ItemId = '" + barcode + "'");

            if (consignmentItems.Length == 0)
                throw new InvalidBarcodeException(barcode, VeldeBex.AppContext.ResourceManager.GetString("GRC_InvalidItem"));

            _isBarcodeValid = true;

            GRCDocumentCollection.GRCItem lastItem = consignmentItems[consignmentItems.Length - 1];

            foreach (GRCDocumentCollection.GRCItem consignmentItem in consignmentItems)
            {
                ItemInfo itemInfo = ItemInfo.Get(consignmentItem.BarCode);
                decimal itemQty = itemInfo.SaleFactor;
                decimal itemQty1 = consignmentItem.SendQty;
                decimal prevQty = consignmentItem.IsReceiveQtyNull() ? 0 : consignmentItem.ReceiveQty;
                decimal prevDmgQty = consignmentItem.IsDamageQtyNull() ? 0 : consignmentItem.DamageQty;

                if (consignmentItem != lastItem)
                {
                    if (itemQty1 < prevQty + prevDmgQty + itemQty)
                    {
                        continue;
                    }
                }
                if (this._ui.rbtnAutomatic.Checked)
                {
                    if (_ui.radReceiveQty.Checked)
                        consignmentItem.ReceiveQty = prevQty + itemQty;
                    else
                        consignmentItem.DamageQty = prevDmgQty + itemQty;
                }

                if (this._ui.rbtnManual.Checked)
                {
                    if (_ui.radReceiveQty.Checked)
                    {
                        consignmentItem.ReceiveQty = prevQty + itemQty;
                        string r = Convert.ToString(consignmentItem.ReceiveQty);
                        this._ui.txtScanQty.Text = r;
                    }
                    else if (_ui.radDamageQty.Checked)
                    {
                        consignmentItem.DamageQty = prevDmgQty + itemQty;
                        string d = Convert.ToString(consignmentItem.DamageQty);
                        this._ui.txtScanQty.Text = d;
                    }
                }

                int itemFound = _ui.gridView1.LocateByDisplayText(0, _ui.gridView1.Columns["BarCode"], consignmentItem.BarCode);
                if (itemFound != int.MinValue) _ui.gridView1.FocusedRowHandle = itemFound;
                break;
            }
        }
        
        private void ScannedItemQty(string barcode, decimal qty)
        {
            _isBarcodeValid = false;
            if (string.IsNullOrEmpty(barcode)) return;

            if (_unreconciledItems.Rows.Count == 0) throw new BLLException(VeldeBex.AppContext.ResourceManager.GetString("GRC_NoItemLoaded"));

            GRCDocumentCollection.GRCItem[] consignmentItems = (GRCDocumentCollection.GRCItem[])_unreconciledItems.Select("BarCode = '" + barcode + "'");

            if (consignmentItems.Length == 0)
                consignmentItems = (GRCDocumentCollection.GRCItem[])_unreconciledItems.Select("ItemId = '" + barcode + "'");

            if (consignmentItems.Length == 0)
                throw new InvalidBarcodeException(barcode, VeldeBex.AppContext.ResourceManager.GetString("GRC_InvalidItem"));

            _isBarcodeValid = true;

            GRCDocumentCollection.GRCItem lastItem = consignmentItems[consignmentItems.Length - 1];

            foreach (GRCDocumentCollection.GRCItem consignmentItem in consignmentItems)
            {
                decimal itemQty = consignmentItem.SendQty;
                decimal prevQty = consignmentItem.IsReceiveQtyNull() ? 0 : consignmentItem.ReceiveQty;
                decimal prevDmgQty = consignmentItem.IsDamageQtyNull() ? 0 : consignmentItem.DamageQty;
                

                if (consignmentItem != lastItem)
                {
                    if (itemQty < prevQty + prevDmgQty + qty)
                    {
                        continue;
                    }
                }
                if (_ui.radReceiveQty.Checked)
                    consignmentItem.ReceiveQty = prevQty + qty;
                else
                    consignmentItem.DamageQty = prevDmgQty + qty;

  

                int itemFound = _ui.gridView1.LocateByDisplayText(0, _ui.gridView1.Columns["BarCode"], consignmentItem.BarCode);
                if (itemFound != int.MinValue) _ui.gridView1.FocusedRowHandle = itemFound;
                break;
            }
        }

        void btnSelectUnreconciledItem_Click(object sender, EventArgs e)
        {
            try
            {
                this.LookupUnreconciledItem();

                _ui.txtItemBarcode.Focus();
            }
            catch (Exception ex)
            {
                bool reThrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (reThrow)
                    throw;
            }
        }
        void btnSelectUnreconciledPacket_Click(object sender, EventArgs e)
        {
            try
            {
                if (!_GRC.RefAdvice.HasValue)
                {
                    WindowsHelper.ShowMessage(string.Format(VeldeBex.AppContext.ResourceManager.GetString("GRC_SelectAdviceToAddPackets")), MessageBoxIcon.Error);
                    return;
                }


                ILookupReader reader =  Unity.Instance.Resolve<ILookupReader>(ApplicationLookups.UnreconciledAdvicePacketLookup, new ParameterOverride("CurrentGoodReceiveModelInstance", _GRC));
                LookupManager lkup = new LookupManager();

                lkup.Show(reader, LookupSelectionModes.Single);

                if (lkup.GetSelection().Length == 0) return;
                DataRow packet = lkup.GetSelection()[0];

                string packetNo = DBValueToCLRConverter.ToString(packet["PacketNo"], "");

                if (!string.IsNullOrEmpty(packetNo))
                {
                    int ret = LoadPacketItems(packetNo);
                    if (ret == 0) _ui.txtPacketNo.Text = "";
                }
            }
            catch (Exception ex)
            {
                bool reThrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (reThrow)
                    throw;
            }
        }

        void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                this._ui.FindForm().DialogResult = DialogResult.Cancel;
                this._ui.FindForm().Close();
            }
            catch (Exception ex)
            {
                bool reThrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (reThrow)
                    throw;
            }
        }

        void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                bool err = Reconcile();
                _ui.txtPacketNo.Focus();
                if (!string.IsNullOrEmpty(_packetNo) & err)
                    this._ui.FindForm().Close();

            }
            catch (Exception ex)
            {
                bool reThrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (reThrow)
                    throw;
            }
        }

        void _unreconciledItems_ColumnChanged(object sender, System.Data.DataColumnChangeEventArgs e)
        {
            if (_updating) return;
            try
            {
                _updating = true;
                if (e.Column.ColumnName != "ReceiveQty" && e.Column.ColumnName != "DamageQty") return;

                if ((e.Row["ReceiveQty"]) == DBNull.Value && (e.Row["DamageQty"]) == DBNull.Value)
                    e.Row["ShortExcessQty"] = DBNull.Value;


                e.Row["ShortExcessQty"] = DBValueToCLRConverter.ToDecimal(e.Row["SendQty"],0) - (DBValueToCLRConverter.ToDecimal(e.Row["ReceiveQty"],0) + DBValueToCLRConverter.ToDecimal(e.Row["DamageQty"],0));

                if ((e.Row["ReceiveQty"]) == DBNull.Value)
                    e.Row["ReceiveAmt"] = DBNull.Value;
                else
                    e.Row["ReceiveAmt"] = Math.Round((decimal)e.Row["ReceiveQty"] * (decimal)e.Row["Rate"], 3);

                if ( e.Row["DamageQty"]==DBNull.Value)
                    e.Row["DamageAmt"] =DBNull.Value;
                else
                    e.Row["DamageAmt"] = Math.Round((decimal)e.Row["DamageQty"] * (decimal)e.Row["Rate"], 3);

                if ((e.Row["ShortExcessQty"])==DBNull.Value)
                    e.Row["ShortExcessAmt"] = DBNull.Value;
                else
                    e.Row["ShortExcessAmt"] = Math.Round((decimal)e.Row["ShortExcessQty"] * (decimal)e.Row["Rate"], 3);

            }
            finally
            {
                _updating = false;
            }
        }
        void _unreconciledItems_RowChanging(object sender, DataRowChangeEventArgs e)
        {
            string colName = "";

            RowValidationResults result1 = _GRC.ItemRowValidator(e.Row, out colName);

            if (result1 != RowValidationResults.Valid)
                e.Row.RowError = colName;
            else
                e.Row.ClearErrors();
        }

        void txtPacketNo_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode != Keys.Enter) return;

                if (!string.IsNullOrEmpty(_ui.txtPacketNo.Text))
                {
                    int ret = LoadPacketItems(_ui.txtPacketNo.Text);
                    if (ret == 0) _ui.txtPacketNo.Text = "";
                }
            }
            catch (Exception ex)
            {
                bool reThrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (reThrow)
                    throw;
            }
        }

        void txtItemBarcode_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (_unreconciledItems.Rows.Count == 0) return;
                if (e.KeyCode == Keys.Enter)
                {
                    if (_ui.rbtnAutomatic.Checked)
                        {
                            if (!string.IsNullOrEmpty(_ui.txtItemBarcode.Text))
                            {
                                _ui.txtItemBarcode.SelectAll();
                                this.IncreaseItemQty(_ui.txtItemBarcode.Text);
                                _ui.txtItemBarcode.Text = "";
                            }
                        }
                    else if(_ui.rbtnManual.Checked)
                        {
                            string barcodeText = _ui.txtItemBarcode.Text.ToUpper();
                            ItemInfo itemInfo = ItemInfo.Get(barcodeText);
                            decimal itemQty = itemInfo.SaleFactor;

                            DataRow[] noOfConsignments = _unreconciledItems.Select("BarCode = '" + barcodeText + "'");

                            if (noOfConsignments.Length == 0)
                            {
                                WindowsHelper.ShowMessage("Invalid item selected ", MessageBoxIcon.Warning);
                                _ui.txtItemBarcode.SelectAll();
                                return;
                            }

                            _ui.txtScanQty.Enabled = true;
                            _ui.txtScanQty.ForeColor = Color.Black;
                            _ui.txtScanQty.BackColor = Color.White;

                            if ((itemQty % 1) == 0) itemQty = DBValueToCLRConverter.ToInt(itemQty);
                            _ui.txtScanQty.Text = DBValueToCLRConverter.ToString(itemQty, "");

                            _ui.txtScanQty.Focus();
                            _ui.txtScanQty.SelectAll();

                            int itemFound = _ui.gridView1.LocateByDisplayText(0, _ui.gridView1.Columns["BarCode"], barcodeText);
                            if (itemFound != int.MinValue) _ui.gridView1.FocusedRowHandle = itemFound;
                        }
                }
                else
                    return;
            }
            catch (Exception ex)
            {
                bool reThrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (reThrow)
                    throw;
            }
        }

        void txtScanQty_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
            if (this._ui.rbtnAutomatic.Checked) return;

            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Tab)
            {
                if (!string.IsNullOrEmpty(_ui.txtScanQty.Text))
                {
                    decimal qty = (System.Convert.ToDecimal(_ui.txtScanQty.Text));
                    if (qty <= 0)
                    {
                        WindowsHelper.ShowMessage("0 or negative value is not allowed.", MessageBoxIcon.Warning);
                        _ui.txtScanQty.SelectAll();
                        return;
                    }

                    string barcode = _ui.txtItemBarcode.Text.ToUpper();
                    DataRow[] noOfConsignments = _unreconciledItems.Select("BarCode = '" + barcode + "'");

                    if (noOfConsignments.Length == 0)
                    {
                        WindowsHelper.ShowMessage("Invalid item selected ", MessageBoxIcon.Warning);
                        return;
                    }

                    if (!string.IsNullOrEmpty(barcode))
                    {
                        this.ScannedItemQty(barcode, qty);

                        _ui.txtScanQty.Text = "";
                        _ui.txtItemBarcode.Focus();
                        _ui.txtItemBarcode.Text = "";
                    }
                    else
                        WindowsHelper.ShowMessage("Please select an item. ", MessageBoxIcon.Error);

                }
                else
                    WindowsHelper.ShowMessage("Please enter the quantity. ", MessageBoxIcon.Error);
            }
            if (e.Shift)
            {
                _ui.txtItemBarcode.SelectAll();
            }
            }
            catch (Exception ex)
            {
                bool reThrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (reThrow)
                    throw;
            }
        }

        void rbtnManual_CheckedChanged(object sender, EventArgs e)
        {
            this._ui.txtScanQty.Enabled = true;
            this._ui.txtScanQty.ForeColor = Color.Black;
            this._ui.txtScanQty.BackColor = Color.White;
        }
        void rbtnAutomatic_CheckedChanged(object sender, EventArgs e)
        {
            if (_ui.rbtnAutomatic.Checked)
            {
                this._ui.txtScanQty.Enabled = false;
                this._ui.txtScanQty.ForeColor = Color.DarkGray;
                this._ui.txtScanQty.BackColor = Color.WhiteSmoke;
                this._ui.txtScanQty.Text = string.Empty;
            }
        }
    }
}
