/*
 * Drives a barcode-printing screen that keeps two item lists in a shared model: items found by
 * document (document type, number and date range) and items found by properties (through the item
 * selection popup, the item scanner or the "SelectedItemPopulating" broker event). The constructor
 * binds the model's tables to the grids, hooks every control event and registers two modal region
 * windows; OnDispose removes those hooks and regions again. Each list has a price radio group:
 * index 0 keeps MRP and RSP read-only, while index 1 enables an as-on date that feeds multi-price
 * lookups and the popup in SelectItemMultiPrices. The print button validates the active tab's list
 * and shows it in the shared printer settings dialog. GenerateTextFile fills a control-file
 * template, one label slot per printed copy, then writes the result to a temp file and sends it to
 * the printer.
 */
using System;
using System.Linq;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using VeldeBex.Windows.Forms.CompositeUI;
using DevExpress.XtraEditors;
using IXLEDEX.BarcodePrinting.UI;
using NPOS.Types;
using NPOS.Types.BarcodePrinting;
using NPOS.Types.ItemSelection;
using IXLEDEX.Common;
using System.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using Microsoft.Practices.Unity;
using IXLEDEX.SharedUI;
using IXLEDEX.SharedBusiness.Business;

using VeldeBex;
using IXLEDEX.SharedUI.Presentation;
using Common.ItemScan.UI;
using DevExpress.XtraGrid.Columns;
using NPOS.Types.ItemMaster;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Grid;
using System.Data;
using System.IO;
using System.Drawing;
using System.Drawing.Printing;
using System.ComponentModel;
using VeldeBex.EventBroker;
using DevExpress.XtraEditors.Controls;
using VeldeBex.Windows.Forms;
using DevExpress.XtraGrid.Views.Base;
using VeldeBex.Windows.Forms.Printing;
using VeldeBex.Windows.Forms.Lookup;
using AppContext = VeldeBex.AppContext;





namespace IXLEDEX.BarcodePrinting.UI.Presenter
{
    /// <summary>
    /// Owns the screen's view through the UI property of PresenterBase and releases its hooks in
    /// the OnDispose override, so the constructor and OnDispose must stay in step whenever a
    /// handler is added.
    /// </summary>
    public class BarcodePrintingPresenter : PresenterBase
    {
        /// <summary>
        /// The same object as UI, cast once so the handlers can reach the designer's controls
        /// directly.
        /// </summary>
        BarcodePrinting _ui;
        /// <summary>
        /// Resolved from the Unity container and then registered again under a fixed name, so code
        /// that resolves that name gets this same model instance.
        /// </summary>
        private IBarcodePrintingModel _barcodePrintingModel;


        //To manage multiple setting popup created
        private BarcodePrintSettingPresenter _barcodePrintSettingPresenter;



        /// <summary>
        /// The next six flags are overwritten with fixed values on each Select Item click and
        /// passed by name as constructor overrides when ItemSelectionUI is resolved.
        /// </summary>
        private bool _qtyRequired;
        private bool _rateRequired;

        private bool _allowQtyAccess;
        private bool _allowRateAccess;

        private bool _populateAllAtOnce;

        private bool _isAdvanceSearchApplicable;

        /// <summary>
        /// Host windows for the item selection and item scan views; each is registered as a region
        /// with modal behaviour, and OnDispose unregisters both.
        /// </summary>
        private Form ItemSelection;
        private Form ItemScan;

        /// <summary>
        /// Filled by btnBrowseCntrlFile_Click; emptied first on every browse, so a cancelled dialog
        /// leaves it empty.
        /// </summary>
        private string searchByItemfilePath = string.Empty;
        /// <summary>
        /// Filled by btnCntlFileForDocSearchItems_Click and read by
        /// xtrabtnSearchByDocumentPrint_Click, which refuses to print while it is empty.
        /// </summary>
        private string searchByDocumentfilePath = string.Empty;
        
        /// <summary>
        /// Temp folder for printing output; the constructor creates or empties it, and
        /// GenerateTextFile writes POSBarcodeTextFile.txt into it.
        /// </summary>
        string path = string.Empty;

        /// <summary>
        /// When true, GenerateTextFile sends each finished row of labels to the printer as soon as
        /// it is built; when false, it sends the whole output once at the end.
        /// </summary>
        private bool _printByRow;


        /// <summary>
        /// Fixed list of document types used as the data source of the document type lookup; filled
        /// by BuildItemDocumentDatatable.
        /// </summary>
        private DataTable itemDocumentTable;
        BindingSource _itemDocumentBindingSource = null;

        /// <summary>
        /// Display text of the last accepted document type, compared in
        /// lookUpDocType_EditValueChanged to detect a real change.
        /// </summary>
        private string _selectedDocumentType = string.Empty;

        /// <summary>
        /// Its PrinterName is the target used by GenerateTextFile; the constructor creates it with
        /// the default PrinterSettings constructor.
        /// </summary>
        PrinterSettings prnSettings = null;

        public BarcodePrintingPresenter()
        {
            // UI must be assigned before anything else because every later step reaches controls
            // through _ui.
            UI = new BarcodePrinting();

            _ui = (BarcodePrinting)UI;

            _barcodePrintingModel = Unity.Instance.Resolve<IBarcodePrintingModel>();

            // ExternallyControlledLifetimeManager leaves ownership of the instance with this
            // presenter rather than with the container.
            Unity.Instance.RegisterInstance<IBarcodePrintingModel>("CurrentBarcodePrintingModelInstance", _barcodePrintingModel, new ExternallyControlledLifetimeManager());

            _barcodePrintSettingPresenter = new BarcodePrintSettingPresenter();

            // Both binding sources point at the model's live tables, so rows the model adds,
            // removes or clears appear in the grids without rebinding.
            _ui.bsSearchedItems.DataSource = _barcodePrintingModel.SearchedItems;
            _ui.bsSearchedItemsByDocument.DataSource = _barcodePrintingModel.SearchedItemsByDocument;

            // The document grid's RATE column is shown only when the model reports that prices may
            // be read.
            _ui.gridView2.Columns["RATE"].Visible = _barcodePrintingModel.CanReadPrice;

            // The lookup shows the readable name and stores the short code, such as "PUR", in
            // EditValue, which the search handlers pass to the model as docType.
            BuildItemDocumentDatatable();
            _itemDocumentBindingSource = new BindingSource();
            _itemDocumentBindingSource.DataSource = itemDocumentTable;
           

            _ui.lookUpDocType.Properties.DataSource = _itemDocumentBindingSource;
            _ui.lookUpDocType.Properties.ValueMember = "DocumentType";
            _ui.lookUpDocType.Properties.DisplayMember = "DocumentTypeDisplay";

            // Both price modes start at index 0. The matching as-on date editors start disabled
            // below, because the SelectedIndexChanged handlers are hooked later and do not run for
            // this initial value.
            _ui.radGrpPopulatePriceFromDocument.SelectedIndex = 0;
            _ui.radGrpPopulatePriceFromProperties.SelectedIndex = 0;


            // The as-on date editors use the application's short date format for both display and
            // editing.
            _ui.dtAsOnDateFromDocument.Enabled = false;
            _ui.dtAsOnDateFromDocument.Properties.DisplayFormat.FormatType = FormatType.DateTime;
            _ui.dtAsOnDateFromDocument.Properties.EditFormat.FormatType = FormatType.DateTime;
            _ui.dtAsOnDateFromDocument.Properties.Mask.EditMask = AppContext.ShortDateFormat;
            _ui.dtAsOnDateFromDocument.Properties.Mask.UseMaskAsDisplayFormat = true;

            _ui.dtAsOnDateFromProperties.Enabled = false;
            _ui.dtAsOnDateFromProperties.Properties.DisplayFormat.FormatType = FormatType.DateTime;
            _ui.dtAsOnDateFromProperties.Properties.EditFormat.FormatType = FormatType.DateTime;
            _ui.dtAsOnDateFromProperties.Properties.Mask.EditMask = AppContext.ShortDateFormat;
            _ui.dtAsOnDateFromProperties.Properties.Mask.UseMaskAsDisplayFormat = true;

            // The same date mask is applied to the in-grid document date editor.
            _ui.repositoryItemDateEditDocDt.DisplayFormat.FormatType = FormatType.DateTime;
            _ui.repositoryItemDateEditDocDt.EditFormat.FormatType = FormatType.DateTime;

            _ui.repositoryItemDateEditDocDt.Mask.EditMask = AppContext.ShortDateFormat;
            _ui.repositoryItemDateEditDocDt.Mask.UseMaskAsDisplayFormat = true;


            // Every hook made here is removed in OnDispose with a new delegate for the same
            // method; delegate equality compares target and method, so each removal matches its
            // hook.
            _ui.btnCancel.Click += new EventHandler(btnCancel_Click);
            _ui.btnSelectItem.Click += new EventHandler(btnSelectItem_Click);
            _ui.btnScanItem.Click += new EventHandler(btnScanItem_Click);
            _ui.btnRefreshProperties.Click += new EventHandler(btnRefreshProperties_Click);
            _ui.btnRefreshDoc.Click += new EventHandler(btnRefreshDoc_Click);

            _ui.btnSearchItemByDocument.Click += new EventHandler(btnSearchItemByDocument_Click);
            _ui.KeyDown += new KeyEventHandler(_ui_KeyDown);


            // Both handlers are empty, so in-grid edits are accepted without a check here.
            _ui.gridView2.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(gridView2_ValidatingEditor);
            _ui.gridView1.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(gridView1_ValidatingEditor);

            _ui.txtDocNumber.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(txtDocNumber_ButtonClick);
            _ui.lnkRemoveDocumentSearchItem.Click += new EventHandler(lnkRemoveDocumentSearchItem_Click);
            _ui.lnkRemoveAllDocumentSearchItem.Click += new EventHandler(lnkRemoveAllDocumentSearchItem_Click);
            _ui.lnkRemoveSearchItem.Click += new EventHandler(lnkRemoveSearchItem_Click);
            _ui.lnkRemoveAllSearchItem.Click += new EventHandler(lnkRemoveAllSearchItem_Click);

            _ui.txtDocumentSearchedItemQty.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(txtDocumentSearchedItemQty_ButtonClick);
            _ui.txtSearchedItemQty.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(txtSearchedItemQty_ButtonClick);
            _ui.xtrabtnPrintBarcode.Click += new EventHandler(xtrabtnPrintBarcode_Click);
            _ui.lookUpDocType.EditValueChanged += new EventHandler(lookUpDocType_EditValueChanged);
            // Custom drawing colours rows by multi-price action and outlines missing prices, while
            // ShowingEditor decides whether MRP and RSP can be edited.
            _ui.gridView1.CustomDrawCell +=new RowCellCustomDrawEventHandler(gridView1_CustomDrawCell);
            _ui.gridView1.ShowingEditor += new System.ComponentModel.CancelEventHandler(gridView1_ShowingEditor);
            _ui.repositoryItemButtonEditMRP.ButtonClick +=new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(repositoryItemButtonEditMRP_ButtonClick);
            _ui.repositoryItemButtonEditRSP.ButtonClick +=new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(repositoryItemButtonEditRSP_ButtonClick);
            _ui.repositoryItemSpinEditPrintQty.ButtonClick +=new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(repositoryItemSpinEditPrintQty_ButtonClick);

            _ui.gridView2.CustomDrawCell += new RowCellCustomDrawEventHandler(gridView2_CustomDrawCell);
            _ui.gridView2.ShowingEditor += new System.ComponentModel.CancelEventHandler(gridView2_ShowingEditor);
            _ui.repositoryItemButtonEditMRP1.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(repositoryItemButtonEditMRP1_ButtonClick);
            _ui.repositoryItemButtonEditRSP1.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(repositoryItemButtonEditRSP1_ButtonClick);
            _ui.repositoryItemSpinEditPRINTINGQTY.ButtonClick +=new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(repositoryItemSpinEditPRINTINGQTY_ButtonClick);

            // Switching price mode enables or disables the as-on date editor of the same tab.
            _ui.radGrpPopulatePriceFromDocument.SelectedIndexChanged +=new EventHandler(radGrpPopulatePriceFromDocument_SelectedIndexChanged);
            _ui.radGrpPopulatePriceFromProperties.SelectedIndexChanged +=new EventHandler(radGrpPopulatePriceFromProperties_SelectedIndexChanged);

            // The document date range uses the same short date mask as the other date editors.
            _ui.dtDocDateFrom.Properties.Mask.EditMask = AppContext.ShortDateFormat;
            _ui.dtDocDateFrom.Properties.DisplayFormat.FormatType = FormatType.DateTime;
            _ui.dtDocDateFrom.Properties.EditFormat.FormatType = FormatType.DateTime;
            _ui.dtDocDateFrom.Properties.Mask.UseMaskAsDisplayFormat = true;
            _ui.dtDocDateTo.Properties.Mask.EditMask = AppContext.ShortDateFormat;
            _ui.dtDocDateTo.Properties.DisplayFormat.FormatType = FormatType.DateTime;
            _ui.dtDocDateTo.Properties.EditFormat.FormatType = FormatType.DateTime;
            _ui.dtDocDateTo.Properties.Mask.UseMaskAsDisplayFormat = true;


            // A bare Form acts as the host window of the "ItemSelection" region; modal window
            // behaviour makes views shown there block the screen until they close.
            ItemSelection = new Form();
            //Center the item selection window
            ItemSelection.StartPosition = FormStartPosition.CenterScreen;
            RegionManager.Instance.RegisterRegion("ItemSelection", ItemSelection);
            RegionManager.Instance.GetRegion("ItemSelection").AddBehavior(
                RegionBehaviorFactory.CreateWindowModalBehavior(true));


            // The scanner gets its own region window, built the same way as the item selection
            // window.
            ItemScan = new Form();
            //Center the item scan window
            ItemScan.StartPosition = FormStartPosition.CenterScreen;
            RegionManager.Instance.RegisterRegion("ItemScan", ItemScan);
            RegionManager.Instance.GetRegion("ItemScan").AddBehavior(
                RegionBehaviorFactory.CreateWindowModalBehavior(true));

            // Both ends of the document date range default to the current application date, so a
            // same-day search passes validation without edits.
            _ui.dtDocDateFrom.EditValue = AppContext.CurrentDate;
            _ui.dtDocDateTo.EditValue = AppContext.CurrentDate;
            prnSettings = new PrinterSettings();

            // Items handed over through this broker event are loaded into the model by
            // HandleSelectedItemPopulating; OnDispose unregisters the subscription.
            ApplicationEventBroker.Instance.RegisterSubscriber("SelectedItemPopulating", HandleSelectedItemPopulating);

            // Files left in the temp folder are removed at startup. Directory.GetFiles lists only
            // top-level files, so subfolders are left in place.
            path = Path.Combine(AppContext.ApplicationTempPath, "BarcodePrint");
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);
            else
            {
                Logger.LogToFile(string.Format("Cleaning up directory {0}...", path));
                // Delete all old files if any
                Directory.GetFiles(path).ToList().ForEach(File.Delete);
            }

        }

        /// <summary>
        /// Undoes the constructor's wiring in reverse: control event hooks, then the two regions
        /// (any view is removed before unregistering), then the broker subscription.
        /// </summary>
        protected override void OnDispose()
        {
            _ui.btnCancel.Click -= new EventHandler(btnCancel_Click);
            _ui.btnSelectItem.Click -= new EventHandler(btnSelectItem_Click);
            _ui.btnScanItem.Click -= new EventHandler(btnScanItem_Click);
            _ui.btnSearchItemByDocument.Click -= new EventHandler(btnSearchItemByDocument_Click);
            _ui.btnRefreshProperties.Click -= new EventHandler(btnRefreshProperties_Click);
            _ui.btnRefreshDoc.Click -= new EventHandler(btnRefreshDoc_Click);

            _ui.KeyDown -= new KeyEventHandler(_ui_KeyDown);

            _ui.gridView2.ValidatingEditor -= new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(gridView2_ValidatingEditor);
            _ui.gridView1.ValidatingEditor -= new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(gridView1_ValidatingEditor);

            _ui.txtDocNumber.ButtonClick -= new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(txtDocNumber_ButtonClick);
            _ui.lnkRemoveDocumentSearchItem.Click -= new EventHandler(lnkRemoveDocumentSearchItem_Click);
            _ui.lnkRemoveAllDocumentSearchItem.Click -= new EventHandler(lnkRemoveAllDocumentSearchItem_Click);
            _ui.lnkRemoveSearchItem.Click -= new EventHandler(lnkRemoveSearchItem_Click);
            _ui.lnkRemoveAllSearchItem.Click -= new EventHandler(lnkRemoveAllSearchItem_Click);

            _ui.txtDocumentSearchedItemQty.ButtonClick -= new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(txtDocumentSearchedItemQty_ButtonClick);
            _ui.txtSearchedItemQty.ButtonClick -= new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(txtSearchedItemQty_ButtonClick);
            _ui.xtrabtnPrintBarcode.Click -= new EventHandler(xtrabtnPrintBarcode_Click);

            _ui.lookUpDocType.EditValueChanged -= new EventHandler(lookUpDocType_EditValueChanged);
            _ui.gridView1.CustomDrawCell -= new RowCellCustomDrawEventHandler(gridView1_CustomDrawCell);
            _ui.gridView1.ShowingEditor -= new System.ComponentModel.CancelEventHandler(gridView1_ShowingEditor);
            _ui.repositoryItemButtonEditMRP.ButtonClick -= new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(repositoryItemButtonEditMRP_ButtonClick);
            _ui.repositoryItemButtonEditRSP.ButtonClick -= new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(repositoryItemButtonEditRSP_ButtonClick);
            _ui.repositoryItemSpinEditPrintQty.ButtonClick -= new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(repositoryItemSpinEditPrintQty_ButtonClick);

            _ui.gridView2.CustomDrawCell -= new RowCellCustomDrawEventHandler(gridView2_CustomDrawCell);
            _ui.gridView2.ShowingEditor -= new System.ComponentModel.CancelEventHandler(gridView2_ShowingEditor);
            _ui.repositoryItemButtonEditMRP1.ButtonClick -= new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(repositoryItemButtonEditMRP1_ButtonClick);
            _ui.repositoryItemButtonEditRSP1.ButtonClick -= new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(repositoryItemButtonEditRSP1_ButtonClick);
            _ui.repositoryItemSpinEditPRINTINGQTY.ButtonClick -= new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(repositoryItemSpinEditPRINTINGQTY_ButtonClick);

            _ui.radGrpPopulatePriceFromDocument.SelectedIndexChanged -= new EventHandler(radGrpPopulatePriceFromDocument_SelectedIndexChanged);
            _ui.radGrpPopulatePriceFromProperties.SelectedIndexChanged -= new EventHandler(radGrpPopulatePriceFromProperties_SelectedIndexChanged);

            //Destroy the local item selection window
            if (RegionManager.Instance.GetRegion("ItemSelection").ContainsView("ItemSelection"))
                RegionManager.Instance.GetRegion("ItemSelection").RemoveView("ItemSelection");
            RegionManager.Instance.UnregisterRegion("ItemSelection");


            //Destroy the local item scan window
            if (RegionManager.Instance.GetRegion("ItemScan").ContainsView("ItemScan"))
                RegionManager.Instance.GetRegion("ItemScan").RemoveView("ItemScan");
            RegionManager.Instance.UnregisterRegion("ItemScan");

            ApplicationEventBroker.Instance.UnregisterSubscriber("SelectedItemPopulating", HandleSelectedItemPopulating);

        }

        /// <summary>
        /// Index 0 disables the as-on date; any other index enables it and resets it to
        /// DateTime.Now, including the time of day, which differs from the document tab's reset.
        /// </summary>
        void radGrpPopulatePriceFromProperties_SelectedIndexChanged(object sender, EventArgs e)
        {
            RadioGroup radGrp = sender as RadioGroup;
            
            if (radGrp.SelectedIndex == 0)
            {
                _ui.dtAsOnDateFromProperties.Enabled = false;
            }
            else
            {
                _ui.dtAsOnDateFromProperties.Enabled = true;
                _ui.dtAsOnDateFromProperties.EditValue = DateTime.Now;
            }
            
        }

        /// <summary>
        /// The document tab's version resets the as-on date to AppContext.CurrentDate rather than
        /// the clock time.
        /// </summary>
        void radGrpPopulatePriceFromDocument_SelectedIndexChanged(object sender, EventArgs e)
        {
            RadioGroup radGrp = sender as RadioGroup;

            if (radGrp.SelectedIndex == 0)
            {
                _ui.dtAsOnDateFromDocument.Enabled = false;
            }
            else
            {
                _ui.dtAsOnDateFromDocument.Enabled = true;
                _ui.dtAsOnDateFromDocument.EditValue = AppContext.CurrentDate;
                
            }

        }

        /// <summary>
        /// Refreshes the focused quantity cell, then sends an Enter keystroke to the active window
        /// so the grid commits the spin value as if the user had pressed Enter.
        /// </summary>
        void repositoryItemSpinEditPRINTINGQTY_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            _ui.gridView2.RefreshRowCell(_ui.gridView2.FocusedRowHandle, _ui.gridView2.FocusedColumn);
            SendKeys.Send("{ENTER}");
        }

        /// <summary>
        /// Same commit step for the properties grid's quantity spin editor.
        /// </summary>
        void repositoryItemSpinEditPrintQty_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            _ui.gridView1.RefreshRowCell(_ui.gridView1.FocusedRowHandle, _ui.gridView1.FocusedColumn);
            SendKeys.Send("{ENTER}");
        }

        /// <summary>
        /// In multi-price mode a missing as-on date blocks the lookup with a message; otherwise the
        /// properties tab's date is used as the price date for the focused row.
        /// </summary>
        void repositoryItemButtonEditRSP_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            if (_ui.radGrpPopulatePriceFromProperties.SelectedIndex == 1 && _ui.dtAsOnDateFromProperties.EditValue == null)
            {
                WindowsHelper.ShowMessage("Price as on date is mandatory after selecting multi price option.", MessageBoxIcon.Hand, MessageBoxButtons.OK);
            }
            else
                SelectItemMultiPrices(_ui.gridView1, (DateTime)_ui.dtAsOnDateFromProperties.EditValue);
        }

        /// <summary>
        /// The MRP button runs the same lookup as the RSP button; both update MRP, RSP and RATE
        /// together.
        /// </summary>
        void repositoryItemButtonEditMRP_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            if (_ui.radGrpPopulatePriceFromProperties.SelectedIndex == 1 && _ui.dtAsOnDateFromProperties.EditValue == null)
            {
                WindowsHelper.ShowMessage("Price as on date is mandatory after selecting multi price option.", MessageBoxIcon.Hand, MessageBoxButtons.OK);
            }
            else
                SelectItemMultiPrices(_ui.gridView1, (DateTime)_ui.dtAsOnDateFromProperties.EditValue);
        }

        /// <summary>
        /// Document grid counterpart, using the document tab's price mode and as-on date.
        /// </summary>
        void repositoryItemButtonEditRSP1_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            if (_ui.radGrpPopulatePriceFromDocument.SelectedIndex == 1 && _ui.dtAsOnDateFromDocument.EditValue == null)
            {
                WindowsHelper.ShowMessage("Price as on date is mandatory after selecting multi price option.", MessageBoxIcon.Hand, MessageBoxButtons.OK);
            }
            else
                SelectItemMultiPrices(_ui.gridView2, (DateTime)_ui.dtAsOnDateFromDocument.EditValue);
        }

        /// <summary>
        /// Document grid MRP button; the lookup is identical to the RSP button's.
        /// </summary>
        void repositoryItemButtonEditMRP1_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            if (_ui.radGrpPopulatePriceFromDocument.SelectedIndex == 1 && _ui.dtAsOnDateFromDocument.EditValue == null)
            {
                WindowsHelper.ShowMessage("Price as on date is mandatory after selecting multi price option.", MessageBoxIcon.Hand, MessageBoxButtons.OK);
            }
            else
                SelectItemMultiPrices(_ui.gridView2, (DateTime)_ui.dtAsOnDateFromDocument.EditValue);
        }

        /// <summary>
        /// Resolves the prices for the focused row of the given grid and writes MRP, RSP and RATE,
        /// with RATE always set from RSP. If no row has focus, nothing happens. Items whose action
        /// is "L" are looked up with GetApplicablePricesList and others with GetApplicablePrices,
        /// both as of pricesAsOnDate. No price rows means the item master prices are used; one row
        /// is applied directly; more rows open the popup. For example, three returned rows of which
        /// two share date, MRP and RSP give a popup with two choices.
        /// </summary>
        private void SelectItemMultiPrices(GridView currentGrid, DateTime pricesAsOnDate)
        {
            DataRow dr = currentGrid.GetFocusedDataRow();
            if (dr == null)
                return ;
            string barcode = DBValueToCLRConverter.ToString(dr["BARCODE"], "");
            string itemCode = DBValueToCLRConverter.ToString(dr["Item"], "");
            decimal defaultMRP = 0, defaultRSP = 0;
            decimal? itemTax, itemCess;
            DataTable EffectivePrices = new DataTable();
            // Item details are fetched by the row's barcode, not by its item code.
            ItemInfo itemInfo = ItemInfo.Get(barcode, true);
            if (itemInfo.MultiPriceActionInPOS.ToUpper() == "L")
            {
                EffectivePrices = _barcodePrintingModel.GetApplicablePricesList(itemInfo, out itemTax, out itemCess, pricesAsOnDate);
            }
            else
                EffectivePrices = _barcodePrintingModel.GetApplicablePrices(itemInfo, out itemTax, out itemCess, pricesAsOnDate);
            // A null result and an empty table are handled the same way: the item master MRP and
            // RSP are used.
            if (EffectivePrices == null)
            {
                dr["MRP"] = itemInfo.MRP;
                dr["RSP"] = itemInfo.RSP;
                dr["RATE"] = itemInfo.RSP;
            }
                
            else if (EffectivePrices.Rows.Count == 0)
            {
                dr["MRP"] = itemInfo.MRP;
                dr["RSP"] = itemInfo.RSP;
                dr["RATE"] = itemInfo.RSP;
            }
            else if (EffectivePrices.Rows.Count == 1)
            {
                // With exactly one applicable price, it is applied without asking the user.
                dr["MRP"] = EffectivePrices.Rows[0]["MRP"];
                dr["RSP"] = EffectivePrices.Rows[0]["RSP"];
                dr["RATE"] = EffectivePrices.Rows[0]["RSP"];
            }
            else if (itemInfo.MultiPriceActionInPOS.ToUpper() == "L")
            {
                // When there are several "L" prices, the popup list is fetched again for
                // pricesAsOnDate.
                DataTable rt = _barcodePrintingModel.GetApplicablePricesList(itemInfo, out itemTax, out itemCess, pricesAsOnDate);
                // ToTable(true, ...) keeps only distinct EffectiveDate/MRP/RSP combinations, so
                // duplicate price rows appear once in the popup.
                ShowMultiPricePopup(barcode, itemCode, rt.DefaultView.ToTable(true, "EffectiveDate", "MRP", "RSP"), out defaultMRP, out defaultRSP);
            }
            else
                ShowMultiPricePopup(barcode, itemCode, EffectivePrices.DefaultView.ToTable(true, "EffectiveDate", "MRP", "RSP"), out defaultMRP, out defaultRSP);


            // Popup choices are applied only when both values are non-zero; a cancelled popup
            // returns 0 and 0, and a choice with MRP 120 and RSP 0 is also ignored, leaving the
            // row's prices as they were.
            if (DBValueToCLRConverter.ToDecimal(defaultMRP, 0) != 0 && DBValueToCLRConverter.ToDecimal(defaultRSP, 0) != 0)
            {
                dr["MRP"] = defaultMRP;
                dr["RSP"] = defaultRSP;
                dr["RATE"] = defaultRSP;
            }

            // After the row changes, the cell is refreshed and Enter is sent so the in-place
            // editor closes with the new values.
            currentGrid.RefreshRowCell(currentGrid.FocusedRowHandle, currentGrid.FocusedColumn);
            SendKeys.Send("{ENTER}");
        }


        /// <summary>
        /// Shows the price choices in a fixed-size modal dialog. Both outputs start at 0 and are
        /// replaced only on DialogResult.OK, so closing or cancelling reports 0 and 0, which the
        /// caller treats as no choice.
        /// </summary>
        private void ShowMultiPricePopup(string barcode, string itemCode, DataTable EffectivePrices, out decimal selectedMRP, out decimal selectedRSP)
        {
            selectedMRP = 0;
            selectedRSP = 0;
            MultiPricePopupPresenter mItemPresenter = new MultiPricePopupPresenter(EffectivePrices);
            mItemPresenter.Barcode = barcode;
            mItemPresenter.ItemName = itemCode;
            mItemPresenter.LoadMultiPricePopup();
            Form formMessage = WindowsHelper.LoadControlInForm(mItemPresenter.UI, "Multi-Price Popup", true);
            formMessage.MaximizeBox = false;
            formMessage.MinimizeBox = false;
            formMessage.FormBorderStyle = FormBorderStyle.FixedSingle;
            formMessage.ShowDialog();
            if (formMessage.DialogResult == DialogResult.OK)
            {
                selectedMRP = mItemPresenter.ApplicableMRP;
                selectedRSP = mItemPresenter.ApplicableRSP;
            }
        }

        /// <summary>
        /// MRP and RSP cells stay read-only at price mode 0, and also at any mode for rows whose
        /// MultiPriceActionInPOS is "N"; other columns are never blocked here.
        /// </summary>
        void gridView1_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
        {
            GridView view = sender as GridView;
            if (view.FocusedColumn.FieldName == "MRP" || view.FocusedColumn.FieldName == "RSP")
            {
                if (_ui.radGrpPopulatePriceFromProperties.SelectedIndex == 0)
                {
                    e.Cancel = true;
                }
                else
                {
                    DataRow dr = view.GetFocusedDataRow();
                    if(DBValueToCLRConverter.ToString(dr["MultiPriceActionInPOS"], "") == "N" )
                        e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Outside price mode 0, text colour marks the row's multi-price action: "P" blue, "L"
        /// purple, anything else black; at mode 0 the default appearance is kept. Separately, a row
        /// with an empty MRP and a PrintQty above 0 gets a red outline on its MRP and RSP cells. A
        /// DBNull MRP turns into an empty string through ToString, so a row with no MRP and
        /// PrintQty 2 is outlined.
        /// </summary>
        void gridView1_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            GridView view = sender as GridView;

            string multiPriceAction = (string)view.GetRowCellValue(e.RowHandle, view.Columns["MultiPriceActionInPOS"]);
            if (_ui.radGrpPopulatePriceFromProperties.SelectedIndex != 0)
            {
                if (multiPriceAction == "P")
                    e.Appearance.ForeColor = Color.MediumBlue;
                else if (multiPriceAction == "L")
                    e.Appearance.ForeColor = Color.Purple;
                else
                    e.Appearance.ForeColor = Color.Black;
            }
            

            if (string.IsNullOrEmpty(view.GetRowCellValue(e.RowHandle, view.Columns["MRP"]).ToString()) && DBValueToCLRConverter.ToInt(view.GetRowCellValue(e.RowHandle, view.Columns["PrintQty"]), 0) > 0
                || string.IsNullOrEmpty(view.GetRowCellValue(e.RowHandle, view.Columns["MRP"]).ToString()) && DBValueToCLRConverter.ToInt(view.GetRowCellValue(e.RowHandle, view.Columns["PrintQty"]), 0) > 0)
            {
                if (e.Column.FieldName == "MRP" || e.Column.FieldName == "RSP")
                {
                    Rectangle bounds = e.Cell.Bounds;
                    DrawCellBorder(e.Graphics, System.Drawing.Brushes.Red, bounds, 1);
                }
                
            }
            
        }
        /// <summary>
        /// Draws a frame by excluding the inner rectangle from the clip and then filling the whole
        /// cell. For a 100×20 cell with thickness 1, the inner rectangle is 98×18, so only a
        /// 1-pixel ring is painted.
        /// </summary>
        private void DrawCellBorder(Graphics g, Brush borderBrush, Rectangle cellBounds, int borderThickness)
        {
            Rectangle innerBounds = Rectangle.Inflate(cellBounds, -borderThickness, -borderThickness);
            g.ExcludeClip(innerBounds);
            g.FillRectangle(borderBrush, cellBounds);
        }

        /// <summary>
        /// Same colouring and outline rules as the properties grid, but reading the document grid's
        /// quantity column "PRINTQTY" and its own price mode.
        /// </summary>
        void gridView2_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            GridView view = sender as GridView;

            string multiPriceAction = (string)view.GetRowCellValue(e.RowHandle, view.Columns["MultiPriceActionInPOS"]);

            if (_ui.radGrpPopulatePriceFromDocument.SelectedIndex != 0)
            {
                if (multiPriceAction == "P")
                    e.Appearance.ForeColor = Color.MediumBlue;
                else if (multiPriceAction == "L")
                    e.Appearance.ForeColor = Color.Purple;
                else
                    e.Appearance.ForeColor = Color.Black;
            }

            if (string.IsNullOrEmpty(view.GetRowCellValue(e.RowHandle, view.Columns["MRP"]).ToString()) && DBValueToCLRConverter.ToInt(view.GetRowCellValue(e.RowHandle, view.Columns["PRINTQTY"]), 0) > 0
                || string.IsNullOrEmpty(view.GetRowCellValue(e.RowHandle, view.Columns["MRP"]).ToString()) && DBValueToCLRConverter.ToInt(view.GetRowCellValue(e.RowHandle, view.Columns["PRINTQTY"]), 0) > 0)
            {
                if (e.Column.FieldName == "MRP" || e.Column.FieldName == "RSP")
                {
                    Rectangle bounds = e.Cell.Bounds;
                    DrawCellBorder(e.Graphics, System.Drawing.Brushes.Red, bounds, 1);
                }
            }
        }

        /// <summary>
        /// Same MRP/RSP edit rules as gridView1_ShowingEditor, tied to the document tab's price
        /// mode.
        /// </summary>
        void gridView2_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
        {
            GridView view = sender as GridView;
            if (view.FocusedColumn.FieldName == "MRP" || view.FocusedColumn.FieldName == "RSP")
            {
                if (_ui.radGrpPopulatePriceFromDocument.SelectedIndex == 0)
                {
                    e.Cancel = true;
                }
                else
                {
                    DataRow dr = view.GetFocusedDataRow();
                    if (DBValueToCLRConverter.ToString(dr["MultiPriceActionInPOS"], "") == "N")
                        e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Closes the hosting form with DialogResult.Cancel and disposes the shared settings
        /// presenter.
        /// </summary>
        void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                UI.FindForm().DialogResult = DialogResult.Cancel;
                UI.FindForm().Close();
                _barcodePrintSettingPresenter.Dispose();
            }
            catch (Exception ex)
            {
                // Every handler with this catch block passes errors to the "WinFormUIPolicy"
                // exception policy and rethrows only when the policy asks for it.
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        /// <summary>
        /// Escape closes the hosting form directly, without setting a DialogResult or disposing the
        /// settings presenter as Cancel does.
        /// </summary>
        void _ui_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Escape)
                    _ui.FindForm().Close();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        /// <summary>
        /// Opens the item selection view in its modal region. The as-on date check runs first so
        /// that items are not picked in multi-price mode without a price date.
        /// </summary>
        void btnSelectItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (_ui.radGrpPopulatePriceFromProperties.SelectedIndex == 1 && _ui.dtAsOnDateFromProperties.EditValue == null)
                {
                    WindowsHelper.ShowMessage("Price as on date is mandatory after selecting multi price option.", MessageBoxIcon.Hand, MessageBoxButtons.OK);
                    return;
                }
                // These values reach ItemSelectionUI's constructor through ParameterOverride,
                // which matches by parameter name, so the strings below must match that
                // constructor's parameter names.
                _qtyRequired = true;
                _rateRequired = true;
                _allowQtyAccess = true;
                _allowRateAccess = false;
                _populateAllAtOnce = true;
                _isAdvanceSearchApplicable = false;


                // For the sake of simplicity, We use a static region name here,
                // otherwise, we would need to keep a default region names
                // for each UsercontrolPresenter that needed a region to plug into.
                ViewPart itemSelectionViewPart = Unity.Instance.Resolve<ItemSelectionUI>
                    (new ParameterOverride("populateAllAtOnce", _populateAllAtOnce),
                     new ParameterOverride("qtyRequired", _qtyRequired),
                     new ParameterOverride("rateRequired", _rateRequired),
                     new ParameterOverride("allowQtyAccess", _allowQtyAccess),
                     new ParameterOverride("allowRateAccess", _allowRateAccess),
                     new ParameterOverride("isAdvanceSearchApplicable", _isAdvanceSearchApplicable));

                // Now, register the view with a region...
                RegionManager.Instance.GetRegion("ItemSelection").AddView(
                    itemSelectionViewPart, "ItemSelectionView");

                // Regions can contain multiple views, here we call ShowView(object),
                // which will look for the view.
                RegionManager.Instance.GetRegion("ItemSelection").ShowView(
                    "ItemSelectionView");
                

            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        /// <summary>
        /// Opens the scanner in its modal region, after the same as-on date check as item
        /// selection.
        /// </summary>
        void btnScanItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (_ui.radGrpPopulatePriceFromProperties.SelectedIndex == 1 && _ui.dtAsOnDateFromProperties.EditValue == null)
                {
                    WindowsHelper.ShowMessage("Price as on date is mandatory after selecting multi price option.", MessageBoxIcon.Hand, MessageBoxButtons.OK);
                    return;
                }

                bool isMultiPriceMode;
                DateTime? effectiveMultiPriceDate;
                // Mode 0 means no multi-price lookup, with the current clock time passed as the
                // date; otherwise the properties tab's as-on date is passed.
                if (_ui.radGrpPopulatePriceFromProperties.SelectedIndex == 0)
                {
                    isMultiPriceMode = false;
                    effectiveMultiPriceDate = DateTime.Now;
                }
                else
                {
                    isMultiPriceMode = true;
                    effectiveMultiPriceDate = (DateTime?)_ui.dtAsOnDateFromProperties.EditValue;

                }

                // The scanner's presentation model is resolved first with available quantity
                // hidden, then handed to ItemScannerUI as its "pmodel" argument.
                BarcodePrintingItemScannerPresentation itemScanPModel = 
                    Unity.Instance.Resolve<BarcodePrintingItemScannerPresentation>
                    (new ParameterOverride("showAvailableQty", false),
                     new ParameterOverride("isMultiPriceMode", isMultiPriceMode),
                     new ParameterOverride("effectiveMultiPriceDate", effectiveMultiPriceDate));

                ViewPart itemScannerViewPart = Unity.Instance.Resolve<ItemScannerUI>
                    (new ParameterOverride("pmodel", itemScanPModel));

                // Now, register the view with a region...
                RegionManager.Instance.GetRegion("ItemScan").AddView(itemScannerViewPart, "ItemScanView");

                // Regions can contain multiple views, here we call ShowView(object),
                // which will look for the view.
                RegionManager.Instance.GetRegion("ItemScan").ShowView("ItemScanView");


            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        /// <summary>
        /// Checks are run in this order: both dates present, from not after to, document type
        /// chosen, and as-on date present in multi-price mode. Equal dates pass, because only from
        /// &gt; to is rejected. The document number is passed as typed and may be empty.
        /// </summary>
        void btnSearchItemByDocument_Click(object sender, EventArgs e)
        {
            try
            {
                DateTime? dtFrom = (DateTime?)_ui.dtDocDateFrom.EditValue;
                DateTime? dtTo = (DateTime?)_ui.dtDocDateTo.EditValue;
                if (dtFrom == null || dtTo == null)
                {
                    WindowsHelper.ShowMessage("From date or To date should not be left blank.", MessageBoxIcon.Hand, MessageBoxButtons.OK);
                    return;
                }
                if (dtFrom > dtTo)
                {
                    WindowsHelper.ShowMessage("From date should be less than To date.", MessageBoxIcon.Hand, MessageBoxButtons.OK);
                    return;
                }
                if (_ui.lookUpDocType.EditValue == null)
                {
                    WindowsHelper.ShowMessage("Document type selection is mandatory.", MessageBoxIcon.Hand, MessageBoxButtons.OK);
                    return;
                }
                if (_ui.radGrpPopulatePriceFromDocument.SelectedIndex == 1 && _ui.dtAsOnDateFromDocument.EditValue == null)
                {
                    WindowsHelper.ShowMessage("Price as on date is mandatory after selecting multi price option.", MessageBoxIcon.Hand, MessageBoxButtons.OK);
                    return;
                }
                string docNo = _ui.txtDocNumber.Text;
                string docType = _ui.lookUpDocType.EditValue.ToString();

                // Mode 0 passes null as the price date; mode 1 passes the document tab's as-on
                // date. The last argument is false in both calls.
                if (_ui.radGrpPopulatePriceFromDocument.SelectedIndex == 0)
                {
                    _barcodePrintingModel.LoadItemsByBarcode(docType, docNo, dtFrom.Value, dtTo.Value, null,false);
                }
                else if (_ui.radGrpPopulatePriceFromDocument.SelectedIndex == 1)
                    _barcodePrintingModel.LoadItemsByBarcode(docType, docNo, dtFrom.Value, dtTo.Value, (DateTime?)_ui.dtAsOnDateFromDocument.EditValue, false);
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        /// <summary>
        /// Same validation and reload as the document search, but it does nothing until the
        /// document list already has rows, so it only reloads a list that exists.
        /// </summary>
        void btnRefreshDoc_Click(object sender, EventArgs e)
        {
            try
            {
                if (_barcodePrintingModel.SearchedItemsByDocument.Rows.Count == 0) return;
               
                DateTime? dtFrom = (DateTime?)_ui.dtDocDateFrom.EditValue;
                DateTime? dtTo = (DateTime?)_ui.dtDocDateTo.EditValue;
                if (dtFrom == null || dtTo == null)
                {
                    WindowsHelper.ShowMessage("From date or To date should not be left blank.", MessageBoxIcon.Hand, MessageBoxButtons.OK);
                    return;
                }
                if (dtFrom > dtTo)
                {
                    WindowsHelper.ShowMessage("From date should be less than To date.", MessageBoxIcon.Hand, MessageBoxButtons.OK);
                    return;
                }
                if (_ui.lookUpDocType.EditValue == null)
                {
                    WindowsHelper.ShowMessage("Document type selection is mandatory.", MessageBoxIcon.Hand, MessageBoxButtons.OK);
                    return;
                }
                if (_ui.radGrpPopulatePriceFromDocument.SelectedIndex == 1 && _ui.dtAsOnDateFromDocument.EditValue == null)
                {
                    WindowsHelper.ShowMessage("Price as on date is mandatory after selecting multi price option.", MessageBoxIcon.Hand, MessageBoxButtons.OK);
                    return;
                }
                string docNo = _ui.txtDocNumber.Text;
                string docType = _ui.lookUpDocType.EditValue.ToString();
                if (_ui.radGrpPopulatePriceFromDocument.SelectedIndex == 0)
                {
                    _barcodePrintingModel.LoadItemsByBarcode(docType, docNo, dtFrom.Value, dtTo.Value, null, false);
                }
                else if (_ui.radGrpPopulatePriceFromDocument.SelectedIndex == 1)
                    _barcodePrintingModel.LoadItemsByBarcode(docType, docNo, dtFrom.Value, dtTo.Value, (DateTime?)_ui.dtAsOnDateFromDocument.EditValue, false);
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

       

        /// <summary>
        /// Reloads the properties list only when it already has rows, using the same mode and date
        /// mapping as the scanner.
        /// </summary>
        void btnRefreshProperties_Click(object sender, EventArgs e)
        {
            try
            {
                if (_barcodePrintingModel.SearchedItems.Rows.Count == 0)
                    return;

                if (_ui.radGrpPopulatePriceFromProperties.SelectedIndex == 1 && _ui.dtAsOnDateFromProperties.EditValue == null)
                {
                    WindowsHelper.ShowMessage("Price as on date is mandatory after selecting multi price option.", MessageBoxIcon.Hand, MessageBoxButtons.OK);
                    return;
                }

                bool isMultiPriceMode;
                DateTime? effectiveMultiPriceDate;
                if (_ui.radGrpPopulatePriceFromProperties.SelectedIndex == 0)
                {
                    isMultiPriceMode = false;
                    effectiveMultiPriceDate = DateTime.Now;
                }
                else
                {
                    isMultiPriceMode = true;
                    effectiveMultiPriceDate = (DateTime?)_ui.dtAsOnDateFromProperties.EditValue;

                }

                // LoadItems receives an empty table with only BarCode and EntryQty (default 0)
                // columns, together with true as its third argument; the broker path passes false
                // instead.
                DataColumn barcodeColumn = new DataColumn("BarCode", typeof(int));
                DataColumn qtyColumn = new DataColumn("EntryQty", typeof(int));
                qtyColumn.DefaultValue = 0;


                DataTable dt = new DataTable();
                dt.Columns.Add(barcodeColumn);
                dt.Columns.Add(qtyColumn);
                _barcodePrintingModel.LoadItems(dt, isMultiPriceMode, true, effectiveMultiPriceDate);
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

       
        /// <summary>
        /// Clearing the path before showing the dialog ensures a cancelled dialog leaves no stale
        /// control file selected.
        /// </summary>
        void btnBrowseCntrlFile_Click(object sender, EventArgs e)
        {
            try
            {
                searchByItemfilePath = string.Empty;
                OpenFileDialog openFileDialog1 = new OpenFileDialog();

                openFileDialog1.Title = "Select Control File";
                openFileDialog1.InitialDirectory = @"c:\";
                openFileDialog1.Filter = "Control files(*.ctl)|*.ctl";
                openFileDialog1.RestoreDirectory = true;

                if (openFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    searchByItemfilePath = openFileDialog1.FileName;

                }
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }

        }

        /// <summary>
        /// Same browse step for the control file used when printing the document list.
        /// </summary>
        void btnCntlFileForDocSearchItems_Click(object sender, EventArgs e)
        {
            try
            {
                searchByDocumentfilePath = string.Empty;
                OpenFileDialog openFileDialog1 = new OpenFileDialog();

                openFileDialog1.Title = "Select Control File";
                openFileDialog1.InitialDirectory = @"c:\";
                openFileDialog1.Filter = "Control files(*.ctl)|*.ctl";
                openFileDialog1.RestoreDirectory = true;

                if (openFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    searchByDocumentfilePath = openFileDialog1.FileName;

                }
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }

        }

        /// <summary>
        /// Expands a control-file template into label rows. The template has slots 1..n, each with
        /// placeholders of the form "#&lt;slot&gt;FIELD#", and every unit of PrintQty fills one
        /// slot. Rows with PrintQty of 0 or less are skipped. When the last label is placed, the
        /// unused slots are blanked and the row is flushed. For example, with 3 slots and items A
        /// (qty 2) and B (qty 2), the output is row one A,A,B and row two B,blank,blank.
        /// </summary>
        private void GenerateTextFile(string controlFile, DataTable itemTable)
        {
            string controlFileContent = "";
            string rowOutput = "";
            string fileOutput = "";
            int columnsInRow = 0;
            // Total number of labels to place. Compute returns DBNull when no row has PrintQty >
            // 0, which becomes 0; in that case the loop does nothing and an empty output is
            // written and sent.
            int totalItems = DBValueToCLRConverter.ToInt(itemTable.Compute("Sum(PrintQty)", "PrintQty > 0"), 0);

            using (StreamReader streamReader = new StreamReader(controlFile))
            {
                // The first line is trimmed and everything after its third character is parsed as
                // the slot count per row; for example, a first line "ABC3" gives 3. The rest of
                // the file is the row template.
                string columnInfo = streamReader.ReadLine().Trim();
                columnsInRow = Convert.ToInt32(columnInfo.Substring(3));
                controlFileContent = streamReader.ReadToEnd();
                streamReader.Close();
            }
            // rowOutput always starts as a fresh copy of the template and is reset to it after
            // each flush.
            rowOutput = controlFileContent;
            int currentColumn = 0;
            int itemCount = 0;

            // Each item row must have every column named below, including DOCDATE for the DOCDT
            // placeholder; a missing column makes the DataRow indexer throw.
            foreach (DataRow item in itemTable.Rows)
            {
                int rowSpecificItemCount = 0;
                int qty = DBValueToCLRConverter.ToInt(item["PrintQty"], 0);
                if (qty <= 0)
                    continue;

                // The outer loop runs until this item's copies are placed; it may span several
                // output rows when one row has fewer free slots than the item's quantity.
                while (true)
                {
                    while (true)
                    {
                        currentColumn++;
                        // Fills every placeholder of the current slot with this item's values. The
                        // leading and trailing '#' keep slot 1 from matching "#11MRP#", and keep
                        // "#1ARTICLE#" from matching "#1ARTICLECODE#".
                        rowOutput = rowOutput.Replace("#" + currentColumn + "DIVISION#", DBValueToCLRConverter.ToString(item["DIVISION"], ""))
                               .Replace("#" + currentColumn + "SECTION#", DBValueToCLRConverter.ToString(item["SECTION"], ""))
                               .Replace("#" + currentColumn + "DEPARTMENT#", DBValueToCLRConverter.ToString(item["DEPARTMENT"], ""))
                               .Replace("#" + currentColumn + "ARTICLECODE#", DBValueToCLRConverter.ToString(item["ARTICLECODE"], ""))
                               .Replace("#" + currentColumn + "ARTICLE#", DBValueToCLRConverter.ToString(item["ARTICLE"], ""))
                               .Replace("#" + currentColumn + "VENDOR#", DBValueToCLRConverter.ToString(item["VENDOR"], ""))
                               .Replace("#" + currentColumn + "DOCNO#", DBValueToCLRConverter.ToString(item["DOCNO"], ""))
                               .Replace("#" + currentColumn + "DOCDT#", DBValueToCLRConverter.ToString(item["DOCDATE"], ""))
                               .Replace("#" + currentColumn + "CAT1#", DBValueToCLRConverter.ToString(item["CAT1"], ""))
                               .Replace("#" + currentColumn + "CAT2#", DBValueToCLRConverter.ToString(item["CAT2"], ""))
                               .Replace("#" + currentColumn + "CAT3#", DBValueToCLRConverter.ToString(item["CAT3"], ""))
                               .Replace("#" + currentColumn + "CAT4#", DBValueToCLRConverter.ToString(item["CAT4"], ""))
                               .Replace("#" + currentColumn + "CAT5#", DBValueToCLRConverter.ToString(item["CAT5"], ""))
                               .Replace("#" + currentColumn + "CAT6#", DBValueToCLRConverter.ToString(item["CAT6"], ""))
                               .Replace("#" + currentColumn + "ITEMSHORTNAME#", DBValueToCLRConverter.ToString(item["ITEMSHORTNAME"], ""))
                               .Replace("#" + currentColumn + "UOM#", DBValueToCLRConverter.ToString(item["UOM"], ""))
                               .Replace("#" + currentColumn + "SALEFACTOR#", DBValueToCLRConverter.ToString(item["SALEFACTOR"], ""))
                               .Replace("#" + currentColumn + "BARCODE#", DBValueToCLRConverter.ToString(item["BARCODE"], ""))
                               .Replace("#" + currentColumn + "ITEMCODE#", DBValueToCLRConverter.ToString(item["ITEMCODE"], ""))
                               .Replace("#" + currentColumn + "MRP#", DBValueToCLRConverter.ToString(item["MRP"], ""))
                               .Replace("#" + currentColumn + "RSP#", DBValueToCLRConverter.ToString(item["RSP"], ""))
                               .Replace("#" + currentColumn + "RATE#", DBValueToCLRConverter.ToString(item["RATE"], ""))
                                .Replace("#" + currentColumn + "DESC1#", DBValueToCLRConverter.ToString(item["DESC1"], ""))
                                .Replace("#" + currentColumn + "DESC2#", DBValueToCLRConverter.ToString(item["DESC2"], ""))
                                .Replace("#" + currentColumn + "DESC3#", DBValueToCLRConverter.ToString(item["DESC3"], ""))
                                .Replace("#" + currentColumn + "DESC4#", DBValueToCLRConverter.ToString(item["DESC4"], ""))
                                .Replace("#" + currentColumn + "DESC5#", DBValueToCLRConverter.ToString(item["DESC5"], ""))
                                .Replace("#" + currentColumn + "DESC6#", DBValueToCLRConverter.ToString(item["DESC6"], ""))
                                .Replace("#" + currentColumn + "NUM1#", DBValueToCLRConverter.ToString(item["NUM1"], ""))
                                .Replace("#" + currentColumn + "NUM2#", DBValueToCLRConverter.ToString(item["NUM2"], ""))
                                .Replace("#" + currentColumn + "NUM3#", DBValueToCLRConverter.ToString(item["NUM3"], ""))
								.Replace("#" + currentColumn + "DIVISIONALIAS#", DBValueToCLRConverter.ToString(item["DIVISIONALIAS"], ""))
                                .Replace("#" + currentColumn + "SECTIONALIAS#", DBValueToCLRConverter.ToString(item["SECTIONALIAS"], ""))
                                .Replace("#" + currentColumn + "DEPARTMENTALIAS#", DBValueToCLRConverter.ToString(item["DEPARTMENTALIAS"], ""))
							.Replace("#" + currentColumn + "LASTRECEIVEDATE#", DBValueToCLRConverter.ToString(item["LASTRECEIVEDATE"], ""))
                                .Replace("#" + currentColumn + "LASTRECEIVEPRICE#", DBValueToCLRConverter.ToString(item["LASTRECEIVEPRICE"], ""));

                        // itemCount counts labels placed overall and is compared with totalItems;
                        // rowSpecificItemCount counts copies of this item placed so far.
                        itemCount++;
                        rowSpecificItemCount++;
                        // The inner loop stops either when this item's quantity is used up or when
                        // the row's last slot is filled, whichever comes first.
                        if (rowSpecificItemCount >= qty)
                            break;

                        if (currentColumn >= columnsInRow)
                            break;
                    }
                    if (rowSpecificItemCount >= qty)
                    {
                        // Only after the very last label: the leftover slots are blanked and
                        // currentColumn is forced to the end, so the partly filled final row is
                        // flushed below.
                        if (totalItems == itemCount)
                        {
                            for (int rc = currentColumn + 1; rc <= columnsInRow; rc++)
                            {
                                rowOutput = rowOutput.Replace("#" + rc + "DIVISION#", "")
                                    .Replace("#" + rc + "SECTION#", "")
                                    .Replace("#" + rc + "DEPARTMENT#", "")
                                    .Replace("#" + rc + "ARTICLECODE#", "")
                                    .Replace("#" + rc + "ARTICLE#", "")
                                    .Replace("#" + rc + "VENDOR#", "")
                                    .Replace("#" + rc + "DOCNO#", "")
                                    .Replace("#" + rc + "DOCDT#", "")
                                    .Replace("#" + rc + "CAT1#", "")
                                    .Replace("#" + rc + "CAT2#", "")
                                    .Replace("#" + rc + "CAT3#", "")
                                    .Replace("#" + rc + "CAT4#", "")
                                    .Replace("#" + rc + "CAT5#", "")
                                    .Replace("#" + rc + "CAT6#", "")
                                    .Replace("#" + rc + "ITEMSHORTNAME#", "")
                                    .Replace("#" + rc + "UOM#", "")
                                    .Replace("#" + rc + "SALEFACTOR#", "")
                                    .Replace("#" + rc + "BARCODE#", "")
                                    .Replace("#" + rc + "ITEMCODE#", "")
                                    .Replace("#" + rc + "MRP#", "")
                                    .Replace("#" + rc + "RSP#", "")
                                    .Replace("#" + rc + "RATE#", "")
                                    .Replace("#" + rc + "DESC1#", "")
                                    .Replace("#" + rc + "DESC2#", "")
                                    .Replace("#" + rc + "DESC3#", "")
                                    .Replace("#" + rc + "DESC4#", "")
                                    .Replace("#" + rc + "DESC5#", "")
                                    .Replace("#" + rc + "DESC6#", "")
                                    .Replace("#" + rc + "NUM1#", "")
                                    .Replace("#" + rc + "NUM2#", "")
                                    .Replace("#" + rc + "NUM3#", "")
								.Replace("#" + rc + "DIVISIONALIAS#", "")
                            	.Replace("#" + rc + "SECTIONALIAS#", "")
								.Replace("#" + rc + "DEPARTMENTALIAS#", "")
                                    .Replace("#" + rc + "LASTRECEIVEDATE#", "")
                                    .Replace("#" + rc + "LASTRECEIVEPRICE#", "");
                            }
                            currentColumn = columnsInRow;
                        }
                    }

                    // A full row is printed at once when _printByRow is set, appended to the file
                    // output, and the template and slot counter are reset for the next row.
                    if (columnsInRow == currentColumn)
                    {
                        if (_printByRow)
                        {
                            try
                            {
                                // Print errors for a single row are logged, and building continues
                                // with the next row.
                                TextPrinter.SendStringToPrinter(prnSettings.PrinterName, rowOutput);
                            }
                            catch (Exception ex)
                            {
                                Logger.LogToFile("Error while printing row output text.\n" + rowOutput);
                                Logger.LogSeparator();
                                Logger.LogError(ex);
                            }
                        }
                        fileOutput += rowOutput + Environment.NewLine;
                        rowOutput = controlFileContent;
                        currentColumn = 0;
                    }

                    // Move on to the next item once all of its copies are placed; the totalItems
                    // check also ends the loop after the final label.
                    if (qty == rowSpecificItemCount)
                        break;

                    if (totalItems == itemCount)
                        break;
                }
            }

            // The file is rewritten on every run, so it holds only the most recent print output.
            using (StreamWriter streamWriter = new StreamWriter(Path.Combine(path, "POSBarcodeTextFile.txt")))
            {
                streamWriter.Write(fileOutput);
            }
            // In whole-file mode, the success message appears only if the send returns without an
            // exception; failures are logged and no message is shown.
            if (!_printByRow)
            {
                try
                {
                    TextPrinter.SendStringToPrinter(prnSettings.PrinterName, fileOutput);
                    WindowsHelper.ShowMessage("Print job sent to the printer successfully.", MessageBoxIcon.Information);
                }
                catch (Exception ex)
                {
                    Logger.LogToFile("Error while printing row output text.\n" + fileOutput);
                    Logger.LogSeparator();
                    Logger.LogError(ex);
                }
            }
        }

        /// <summary>
        /// Loads items handed over through the broker into the model, using the properties tab's
        /// price mode and date. IsPopulationSuccessful is set to true only if LoadItems returns;
        /// any exception is swallowed, so the flag keeps whatever value it had for the sender to
        /// see.
        /// </summary>
        private void HandleSelectedItemPopulating(object sender, GlobalEventArgs e)
        {
            PopulateAllItemEventArgs eventArgs = (PopulateAllItemEventArgs)e.EventData;
            try
            {
                bool isMultiPriceMode;
                DateTime? effectiveMultiPriceDate;
                if (_ui.radGrpPopulatePriceFromProperties.SelectedIndex == 0)
                {
                    isMultiPriceMode = false;
                    effectiveMultiPriceDate = DateTime.Now;
                }
                else
                {
                    isMultiPriceMode = true;
                    effectiveMultiPriceDate = (DateTime?)_ui.dtAsOnDateFromProperties.EditValue;

                }

                // A table without EntryQty is copied and given a column of that name, so the
                // sender's own table is left unchanged.
                if (!eventArgs.ItemTable.Columns.Contains("EntryQty"))
                {
                    DataColumn qtyColumn = new DataColumn("EntryQty", typeof(int));
                    qtyColumn.DefaultValue = 0;

                    DataTable dt = eventArgs.ItemTable.Copy();
                    dt.Columns.Add("EntryQty");
                    _barcodePrintingModel.LoadItems(dt, isMultiPriceMode, false, effectiveMultiPriceDate);
                }
                else
                    _barcodePrintingModel.LoadItems(eventArgs.ItemTable, isMultiPriceMode, false, effectiveMultiPriceDate);

                eventArgs.IsPopulationSuccessful = true;
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Builds the eight document types offered in the lookup, each with the short code stored
        /// as the value and a readable display name. It sets the itemDocumentTable field and also
        /// returns it.
        /// </summary>
        private DataTable BuildItemDocumentDatatable()
        {
            itemDocumentTable = new DataTable();
            itemDocumentTable.Columns.Add("DocumentType");
            itemDocumentTable.Columns.Add("DocumentTypeDisplay");

            DataRow grDR = itemDocumentTable.NewRow();
            DataRow grtDR = itemDocumentTable.NewRow();
            DataRow purDR = itemDocumentTable.NewRow();
            DataRow purRtDR = itemDocumentTable.NewRow();
            DataRow convInDR = itemDocumentTable.NewRow();
            DataRow convOutDR = itemDocumentTable.NewRow();
            DataRow miscInDR = itemDocumentTable.NewRow();
            DataRow miscOutDR = itemDocumentTable.NewRow();


            grDR["DocumentType"] = "GRC";
            grtDR["DocumentType"] = "GRT";
            purDR["DocumentType"] = "PUR";
            purRtDR["DocumentType"] = "PURRT";
            convInDR["DocumentType"] = "CONVI";
            convOutDR["DocumentType"] = "CONVR";
            miscInDR["DocumentType"] = "MISI";
            miscOutDR["DocumentType"] = "MISO";

            grDR["DocumentTypeDisplay"] = "Goods Receive";
            grtDR["DocumentTypeDisplay"] = "Goods Return";
            purDR["DocumentTypeDisplay"] = "Purchase";
            purRtDR["DocumentTypeDisplay"] = "Purchase Return";
            convInDR["DocumentTypeDisplay"] = "Conversion In";
            convOutDR["DocumentTypeDisplay"] = "Conversion Out";
            miscInDR["DocumentTypeDisplay"] = "Miscellaneous In";
            miscOutDR["DocumentTypeDisplay"] = "Miscellaneous Out";

            itemDocumentTable.Rows.Add(grDR);
            itemDocumentTable.Rows.Add(grtDR);
            itemDocumentTable.Rows.Add(purDR);
            itemDocumentTable.Rows.Add(purRtDR);
            itemDocumentTable.Rows.Add(convInDR);
            itemDocumentTable.Rows.Add(convOutDR);
            itemDocumentTable.Rows.Add(miscInDR);
            itemDocumentTable.Rows.Add(miscOutDR);
            return itemDocumentTable;
           
        }



        /// <summary>
        /// Blanks the placeholders of every slot after currentColumn up to columnsInRow; for
        /// example, currentColumn 1 with columnsInRow 3 clears slots 2 and 3. Only fields up to RSP
        /// are covered, so RATE, DESC, NUM, alias and last-receive placeholders are left in place.
        /// </summary>
        private void ReplaceWithDefaultValue(int currentColumn, int columnsInRow, ref string rowOutput)
        {
            try
            {
                for (int rc = currentColumn + 1; rc <= columnsInRow; rc++)
                {
                    rowOutput = rowOutput.Replace("#" + rc + "DIVISION#", "")
                        .Replace("#" + rc + "SECTION#", "")
                        .Replace("#" + rc + "DEPARTMENT#", "")
                        .Replace("#" + rc + "ARTICLECODE#", "")
                        .Replace("#" + rc + "ARTICLE#", "")
                        .Replace("#" + rc + "VENDOR#", "")
                        .Replace("#" + rc + "DOCNO#", "")
                        .Replace("#" + rc + "DOCDT#", "")
                        .Replace("#" + rc + "CAT1#", "")
                        .Replace("#" + rc + "CAT2#", "")
                        .Replace("#" + rc + "CAT3#", "")
                        .Replace("#" + rc + "CAT4#", "")
                        .Replace("#" + rc + "CAT5#", "")
                        .Replace("#" + rc + "CAT6#", "")
                        .Replace("#" + rc + "ITEMSHORTNAME#", "")
                        .Replace("#" + rc + "UOM#", "")
                        .Replace("#" + rc + "SALEFACTOR#", "")
                        .Replace("#" + rc + "BARCODE#", "")
                        .Replace("#" + rc + "ITEMCODE#", "")
                        .Replace("#" + rc + "MRP#", "")
                        .Replace("#" + rc + "RSP#", "");
                }
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        /// <summary>
        /// For each template line starting with "&lt;F&gt;", wraps the placeholders of slots
        /// 1..noOfPrintInSingleRow in single quotes, for example turning #1MRP# into '#1MRP#'. Each
        /// slot pass builds its quoted copy from the line as read, then replaces every occurrence
        /// of that line in stringToParse.
        /// </summary>
        private void FormatStringWithQuote(ref string stringToParse, int noOfPrintInSingleRow)
        {
            try
            {
                string strLine = string.Empty;
                string strOutput = string.Empty;
                using (StringReader reader = new StringReader(stringToParse))
                {
                    while ((strLine = reader.ReadLine()) != null)
                    {
                        if (strLine.StartsWith("<F>"))
                        {
                            //Append at current position
                            for (int ctr = 1; ctr <= noOfPrintInSingleRow; ctr++)
                            {
                                string newStrLine = strLine;
                                newStrLine = newStrLine.Replace("#" + ctr + "DIVISION#", "'#" + ctr + "DIVISION#'")
                                    .Replace("#" + ctr + "SECTION#", "'#" + ctr + "SECTION#'")
                                    .Replace("#" + ctr + "DEPARTMENT#", "'#" + ctr + "DEPARTMENT#'")
                                    .Replace("#" + ctr + "ARTICLECODE#", "'#" + ctr + "ARTICLECODE#'")
                                    .Replace("#" + ctr + "ARTICLE#", "'#" + ctr + "ARTICLE#'")
                                    .Replace("#" + ctr + "VENDOR#", "'#" + ctr + "VENDOR#'")
                                    .Replace("#" + ctr + "DOCNO#", "'#" + ctr + "DOCNO#'")
                                    .Replace("#" + ctr + "DOCDT#", "'#" + ctr + "DOCDT#'")
                                    .Replace("#" + ctr + "CAT1#", "'#" + ctr + "CAT1#'")
                                    .Replace("#" + ctr + "CAT2#", "'#" + ctr + "CAT2#'")
                                    .Replace("#" + ctr + "CAT3#", "'#" + ctr + "CAT3#'")
                                    .Replace("#" + ctr + "CAT4#", "'#" + ctr + "CAT4#'")
                                    .Replace("#" + ctr + "CAT5#", "'#" + ctr + "CAT5#'")
                                    .Replace("#" + ctr + "CAT6#", "'#" + ctr + "CAT6#'")
                                    .Replace("#" + ctr + "ITEMSHORTNAME#", "'#" + ctr + "ITEMSHORTNAME#'")
                                    .Replace("#" + ctr + "UOM#", "'#" + ctr + "UOM#'")
                                    .Replace("#" + ctr + "SALEFACTOR#", "'#" + ctr + "SALEFACTOR#'")
                                    .Replace("#" + ctr + "BARCODE#", "'#" + ctr + "BARCODE#'")
                                    .Replace("#" + ctr + "ITEMCODE#", "'#" + ctr + "ITEMCODE#'")
                                    .Replace("#" + ctr + "MRP#", "'#" + ctr + "MRP#'")
                                    .Replace("#" + ctr + "RSP#", "'#" + ctr + "RSP#'")
                                    .Replace("#" + ctr + "RATE#", "'#" + ctr + "RATE#'");
                                stringToParse = stringToParse.Replace(strLine, newStrLine);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        /// <summary>
        /// Empty validation hook: the document grid accepts edits without a check here.
        /// </summary>
        void gridView2_ValidatingEditor(object sender, DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs e)
        {
        }

        /// <summary>
        /// Empty validation hook: the properties grid accepts edits without a check here.
        /// </summary>
        void gridView1_ValidatingEditor(object sender, DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs e)
        {
        }

        /// <summary>
        /// Prints the document list with the chosen control file, asking for a printer only when
        /// prnSettings is null. The list is cleared afterwards even when sending failed, because
        /// GenerateTextFile logs print errors instead of throwing.
        /// </summary>
        void xtrabtnSearchByDocumentPrint_Click(object sender, EventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(searchByDocumentfilePath))
                {
                    WindowsHelper.ShowMessage("Select control file to print barcode.", MessageBoxIcon.Hand);
                    return;
                }
                if (prnSettings == null)
                {
                    PrintDialog p = new PrintDialog();
                    p.AllowSelection = true;
                    p.AllowSomePages = true;
                    if (p.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        prnSettings = p.PrinterSettings;
                }
                GenerateTextFile(searchByDocumentfilePath, _barcodePrintingModel.SearchedItemsByDocument);
                _barcodePrintingModel.ClearSearchedItemByDocument();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }


        }

        /// <summary>
        /// Opens a single-select lookup of documents of the chosen type within the date range. With
        /// no document type chosen it returns silently.
        /// </summary>
        void txtDocNumber_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            try
            {
                if (_ui.lookUpDocType.EditValue == null) return;
                string docType = _ui.lookUpDocType.EditValue.ToString();
                DateTime? dtFrom = (DateTime?)_ui.dtDocDateFrom.EditValue;
                DateTime? dtTo = (DateTime?)_ui.dtDocDateTo.EditValue;
                if (dtFrom == null || dtTo == null)
                {
                    WindowsHelper.ShowMessage("From date or To date should not be left blank.", MessageBoxIcon.Hand, MessageBoxButtons.OK);
                    return;
                }
                if (dtFrom > dtTo)
                {
                    WindowsHelper.ShowMessage("From date should be less than To date.", MessageBoxIcon.Hand, MessageBoxButtons.OK);
                    return;
                }
                DocumentLookupReaderForBarcodePrinting dlr = new DocumentLookupReaderForBarcodePrinting(docType, dtFrom, dtTo);
                LookupManager lkM = new LookupManager();
                lkM.Show(dlr, LookupSelectionModes.Single);
                // An empty selection keeps the current list and number. Otherwise the loaded items
                // are cleared before the new number is shown, so the grid never holds items from a
                // document other than the one in the box.
                if (lkM.GetSelection().Length == 0) return;
                DataRow dr = lkM.GetSelection()[0];
                if (_barcodePrintingModel.SearchedItemsByDocument.Rows.Count > 0)
                    _barcodePrintingModel.ClearSearchedItemByDocument();
                _ui.txtDocNumber.Text = DBValueToCLRConverter.ToString(dr["DocNo"], "");
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        /// <summary>
        /// Removes the current document-list row by asking the model to remove its barcode.
        /// </summary>
        void lnkRemoveDocumentSearchItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (_ui.bsSearchedItemsByDocument.Current != null)
                {
                    DataRow dr = ((DataRowView)_ui.bsSearchedItemsByDocument.Current).Row;
                    string barCode = DBValueToCLRConverter.ToString(dr["Barcode"], "");
                    _barcodePrintingModel.RemoveFromSearchedItemByDocument(barCode);
                }
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        /// <summary>
        /// Clearing the document list needs an explicit Yes; the dialog's default button is No.
        /// </summary>
        void lnkRemoveAllDocumentSearchItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (_barcodePrintingModel.SearchedItemsByDocument.Rows.Count > 0)
                {
                    if (WindowsHelper.ShowMessage("This will clear all the items present above. Do you want to continue?", MessageBoxIcon.Question, MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                        return;
                    _barcodePrintingModel.ClearSearchedItemByDocument();
                }
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        /// <summary>
        /// Properties-list counterpart of removing the current row by barcode.
        /// </summary>
        void lnkRemoveSearchItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (_ui.bsSearchedItems.Current != null)
                {
                    DataRow dr = ((DataRowView)_ui.bsSearchedItems.Current).Row;
                    string barCode = DBValueToCLRConverter.ToString(dr["Barcode"], "");
                    _barcodePrintingModel.RemoveFromSearchedItem(barCode);
                }
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        /// <summary>
        /// Clearing the properties list needs the same explicit Yes, with No as the default.
        /// </summary>
        void lnkRemoveAllSearchItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (_barcodePrintingModel.SearchedItems.Rows.Count > 0)
                {
                    if (WindowsHelper.ShowMessage("This will clear all the items present above. Do you want to continue?", MessageBoxIcon.Question, MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                        return;
                    _barcodePrintingModel.ClearSearchedItem();
                }
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        /// <summary>
        /// Tab 0 prints the document list and tab 1 the properties list. Each needs at least one
        /// row, and a true result from the model's check means an error, whose text is shown. Any
        /// other tab index skips both blocks and opens the dialog with the data it last received.
        /// After the modal dialog closes, the settings UI is unloaded before the form is disposed,
        /// so the same UI can be hosted again on the next click.
        /// </summary>
        void xtrabtnPrintBarcode_Click(object sender, EventArgs e)
        {
            Form frmPopUpMessage;
            if (_ui.xtraTabSearchByDocument.SelectedTabPageIndex == 0)
            {
                if (_barcodePrintingModel.SearchedItemsByDocument.Rows.Count == 0)
                {
                    WindowsHelper.ShowMessage("There is no item to print barcode", MessageBoxIcon.Hand);
                    return;
                }
                string strError;
                if (_barcodePrintingModel.CheckItemsSearchedByDocument(out strError))
                {
                    WindowsHelper.ShowMessage(strError, MessageBoxIcon.Hand);
                    return;
                }
                _barcodePrintSettingPresenter.LoadData(_barcodePrintingModel.SearchedItemsByDocument);
            }
            if (_ui.xtraTabSearchByDocument.SelectedTabPageIndex == 1)
            {
                if (_barcodePrintingModel.SearchedItems.Rows.Count == 0)
                {
                    WindowsHelper.ShowMessage("There is no item to print barcode", MessageBoxIcon.Hand);
                    return;
                }
                string strError;
                if (_barcodePrintingModel.CheckItemsSearchedByProperties(out strError))
                {
                    WindowsHelper.ShowMessage(strError, MessageBoxIcon.Hand);
                    return;
                }
                _barcodePrintSettingPresenter.LoadData(_barcodePrintingModel.SearchedItems);
            }

            frmPopUpMessage = WindowsHelper.LoadControlInForm(_barcodePrintSettingPresenter.UI, "Barcode printer settings", true);
            frmPopUpMessage.MaximizeBox = false;
            frmPopUpMessage.MinimizeBox = false;
            frmPopUpMessage.FormBorderStyle = FormBorderStyle.FixedSingle;
            frmPopUpMessage.ShowDialog();
            WindowsHelper.UnloadControlFromForm(frmPopUpMessage, _barcodePrintSettingPresenter.UI);
            frmPopUpMessage.Dispose();
        }

        /// <summary>
        /// Sets one print quantity on every properties-list row after a confirmation that defaults
        /// to No. Negative values are rejected, while 0 is allowed and makes GenerateTextFile skip
        /// those rows. The box is cleared after the update.
        /// </summary>
        void txtSearchedItemQty_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            try
            {
                if (_barcodePrintingModel.SearchedItems.Rows.Count == 0) return;
                if (_ui.txtSearchedItemQty.EditValue == null) return;
                if (DBValueToCLRConverter.ToInt(_ui.txtSearchedItemQty.EditValue, 0) < 0)
                {
                    WindowsHelper.ShowMessage("Print Quantity can not be negative", MessageBoxIcon.Hand);
                    return;
                }
                if (WindowsHelper.ShowMessage("The provided quantity will be populated to all the items above overwriting the existing quantity. Do you want to continue?", MessageBoxIcon.Question, MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                    return;
                if (_ui.txtSearchedItemQty.EditValue != null)
                    _barcodePrintingModel.UpdateQtyInSearchedItems(DBValueToCLRConverter.ToInt(_ui.txtSearchedItemQty.EditValue, 0));
                _ui.txtSearchedItemQty.Text = "";
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        /// <summary>
        /// Document-list counterpart: the same rules apply, with
        /// UpdateQtyInSearchedItemsByDocument.
        /// </summary>
        void txtDocumentSearchedItemQty_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            try
            {
                if (_barcodePrintingModel.SearchedItemsByDocument.Rows.Count == 0) return;
                if (_ui.txtDocumentSearchedItemQty.EditValue == null) return;
                if (DBValueToCLRConverter.ToInt(_ui.txtDocumentSearchedItemQty.EditValue, 0) < 0)
                {
                    WindowsHelper.ShowMessage("Print Quantity can not be negative", MessageBoxIcon.Hand);
                    return;
                }
                if (WindowsHelper.ShowMessage("The provided quantity will be populated to all the items above overwriting the existing quantity. Do you want to continue?", MessageBoxIcon.Question, MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                    return;
                if (_ui.txtDocumentSearchedItemQty.EditValue != null)
                    _barcodePrintingModel.UpdateQtyInSearchedItemsByDocument(DBValueToCLRConverter.ToInt(_ui.txtDocumentSearchedItemQty.EditValue, 0));
                _ui.txtDocumentSearchedItemQty.Text = "";
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        /// <summary>
        /// Compares the stored text with the new one, ignoring case and surrounding spaces. A real
        /// change with items loaded asks before clearing them; answering No returns early, leaving
        /// the new type displayed, the old items in place and the stored text unchanged. For
        /// example, switching from "Purchase" to "Goods Receive" with five items loaded asks first,
        /// and Yes clears the items and the document number.
        /// </summary>
        void lookUpDocType_EditValueChanged(object sender, EventArgs e)
        {
            if (_selectedDocumentType.ToUpper().Trim() != _ui.lookUpDocType.Text.ToUpper().Trim())
            {
                if (_barcodePrintingModel.SearchedItemsByDocument.Rows.Count > 0)
                {
                    if (WindowsHelper.ShowMessage("Changing document type will clear all selected items. Do you want to continue?", MessageBoxIcon.Question, MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                        return;
                    _barcodePrintingModel.ClearSearchedItemByDocument();
                }
                _ui.txtDocNumber.Text = string.Empty;
            }
            _selectedDocumentType = _ui.lookUpDocType.Text;

        }

    }
}
