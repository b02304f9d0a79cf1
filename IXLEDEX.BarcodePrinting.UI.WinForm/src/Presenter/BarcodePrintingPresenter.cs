/*
 * Drives a barcode label printing screen. It connects the BarcodePrinting view's buttons, grids
 * and editors to an IBarcodePrintingModel that holds two item tables: SearchedItemsByDocument,
 * which a document search fills, and SearchedItems, which the item tab edits. Item tables
 * published on the SelectedItemPopulating broker event are loaded into the model; the constructor
 * subscribes to that event and OnDispose unsubscribes. Print quantities can be edited per grid row
 * or set for every row at once. Printing goes either through the shared print settings presenter
 * or through GenerateTextFile, which fills a control-file template with item fields and sends the
 * text to a printer. The constructor has to run first, because it binds the tables, registers the
 * two modal dialog regions and prepares the temp output folder that GenerateTextFile writes into.
 */
using System;
using System.Linq;
using System.Data;
using System.IO;
using System.Windows.Forms;
using NPOS.Types.BarcodePrinting;
using Common.Types.ItemSelection;
using Common.Types.ItemScan;
using DevExpress.XtraEditors.Repository;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.EventBroker;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms.CompositeUI;
using VeldeBex.Windows.Forms.Printing;
using VeldeBex.Types;
using VeldeBex.Types.Lookup;
using VeldeBex.Windows.Forms.Lookup;
using IXLEDEX.Common;
using System.Drawing.Printing;
using Common.ItemScan.UI.WinForm;
using Common.ItemSelection.UI.WinForm;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.BarcodePrinting.UI.WinForm.Presenter
{
    /// <summary>
    /// Presenter for the barcode printing view; it owns the view it creates and the print settings
    /// presenter it reuses.
    /// </summary>
    public class BarcodePrintingPresenter : PresenterBase
    {

        #region Variable declaration

        /// <summary>
        /// Typed reference to the same view object that the base UI property holds, so controls can
        /// be reached without casting each time.
        /// </summary>
        BarcodePrinting _ui;

        /// <summary>
        /// Model that owns the SearchedItems and SearchedItemsByDocument tables the grids bind to;
        /// every load, remove, clear and bulk quantity change goes through it.
        /// </summary>
        IBarcodePrintingModel _barcodePrintingModel;

        /// <summary>
        /// One settings presenter is kept for the screen's lifetime and reloaded with the current
        /// list on each print click; btnCancel_Click disposes it.
        /// </summary>
        BarcodePrintSettingPresenter _barcodePrintSettingPresenter;

        /// <summary>
        /// This flag and the five below are set in btnSelectItem_Click and passed by name as
        /// constructor parameter overrides when ItemSelectionUI is resolved.
        /// </summary>
        bool _qtyRequired;

        bool _rateRequired;

        bool _allowQtyAccess;

        bool _allowRateAccess;

        bool _populateAllAtOnce;

        bool _isAdvanceSearchApplicable;

        /// <summary>
        /// Control file chosen in btnBrowseCntrlFile_Click; it stays empty when that dialog is
        /// cancelled.
        /// </summary>
        string searchByItemfilePath = string.Empty;

        /// <summary>
        /// Control file chosen in btnCntlFileForDocSearchItems_Click;
        /// xtrabtnSearchByDocumentPrint_Click refuses to print while it is empty.
        /// </summary>
        string searchByDocumentfilePath = string.Empty;

        /// <summary>
        /// Temp folder for generated label text, set in the constructor under
        /// AppContext.ApplicationTempPath.
        /// </summary>
        string path = string.Empty;

        /// <summary>
        /// Display text of the last document type that lookUpDocType_EditValueChanged accepted,
        /// used to tell a real change from a repeated event.
        /// </summary>
        string _selectedDocumentType = string.Empty;

        /// <summary>
        /// Host forms for the modal item selection and item scan regions; both are created and
        /// registered in the constructor and unregistered in OnDispose.
        /// </summary>
        Form ItemSelection = null;

        Form ItemScan = null;

        /// <summary>
        /// Chooses GenerateTextFile's print mode: true sends each completed row on its own, false
        /// sends the whole text once after all rows are built.
        /// </summary>
        bool _printByRow = false;

        /// <summary>
        /// Document type rows for the lookUpDocType editor, filled by BuildItemDocumentDatatable.
        /// </summary>
        DataTable itemDocumentTable;

        BindingSource _itemDocumentBindingSource;

        /// <summary>
        /// Printer used by GenerateTextFile; the constructor creates it with new PrinterSettings,
        /// which points at the system default printer.
        /// </summary>
        PrinterSettings prnSettings;

        #endregion

        #region Constructor

        public BarcodePrintingPresenter()
        {
            // The view is created first because every later step binds to its controls or
            // subscribes to their events.
            UI = new BarcodePrinting();

            _ui = (BarcodePrinting)UI;

            _barcodePrintingModel = VeldeBex.Unity.Instance.Resolve<IBarcodePrintingModel>();

            // Registers this same model instance under a name, so anything that resolves
            // IBarcodePrintingModel by that name shares this screen's tables;
            // ExternallyControlledLifetimeManager leaves disposal outside the container.
            VeldeBex.Unity.Instance.RegisterInstance<IBarcodePrintingModel>("CurrentBarcodePrintingModelInstance", _barcodePrintingModel, new ExternallyControlledLifetimeManager());

            _barcodePrintSettingPresenter = new BarcodePrintSettingPresenter();

            // Both grids bind through the view's binding sources straight to the model's
            // DataTables, so rows the model adds or removes show up in the grids.
            _ui.bsSearchedItems.DataSource = _barcodePrintingModel.SearchedItems;

            _ui.bsSearchedItemsByDocument.DataSource = _barcodePrintingModel.SearchedItemsByDocument;

            // Has to run before the binding source below is set up, since it fills the
            // itemDocumentTable field that becomes that source's data.
            BuildItemDocumentDatatable();

            _itemDocumentBindingSource = new BindingSource();

            _itemDocumentBindingSource.DataSource = itemDocumentTable;

            _ui.lookUpDocType.Properties.DataSource = _itemDocumentBindingSource;

            // With DocumentType as ValueMember, EditValue holds the short code (for example PUR),
            // which the document search and document lookup receive; DisplayMember shows the long
            // name.
            _ui.lookUpDocType.Properties.ValueMember = "DocumentType";

            _ui.lookUpDocType.Properties.DisplayMember = "DocumentTypeDisplay";

            // The handlers attached below route every user action on the view back into this
            // presenter.
            _ui.btnCancel.Click += new System.EventHandler(btnCancel_Click);

            _ui.btnSelectItem.Click += new System.EventHandler(btnSelectItem_Click);

            _ui.btnScanItem.Click += new EventHandler(btnScanItem_Click);

            _ui.btnSearchItemByDocument.Click += new EventHandler(btnSearchItemByDocument_Click);

            _ui.KeyDown += new KeyEventHandler(_ui_KeyDown);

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

            // Both date editors use the application's short date format for editing and for
            // display.
            _ui.dtDocDateFrom.Properties.Mask.EditMask = AppContext.ShortDateFormat;
        
            _ui.dtDocDateFrom.Properties.Mask.UseMaskAsDisplayFormat = true;

            _ui.dtDocDateTo.Properties.Mask.EditMask = AppContext.ShortDateFormat;

            _ui.dtDocDateTo.Properties.Mask.UseMaskAsDisplayFormat = true;

            // Each dialog region needs its own host form, centred on screen; the region name
            // registered here is the one btnSelectItem_Click later adds its view to.
            ItemSelection = new Form();

            ItemSelection.StartPosition = FormStartPosition.CenterScreen;

            RegionManager.Instance.RegisterRegion("ItemSelection", ItemSelection);

            RegionManager.Instance.GetRegion("ItemSelection").AddBehavior(RegionBehaviorFactory.CreateWindowModalBehavior(true));

            // Same setup for the scan dialog, under the region name that btnScanItem_Click uses.
            ItemScan = new Form();

            ItemScan.StartPosition = FormStartPosition.CenterScreen;

            RegionManager.Instance.RegisterRegion("ItemScan", ItemScan);

            RegionManager.Instance.GetRegion("ItemScan").AddBehavior(RegionBehaviorFactory.CreateWindowModalBehavior(true));

            // Both date bounds start at the application's current date, so a first document search
            // covers a single day.
            _ui.dtDocDateFrom.EditValue = AppContext.CurrentDate;

            _ui.dtDocDateTo.EditValue = AppContext.CurrentDate;

            prnSettings = new PrinterSettings();

            // The broker holds this method as a subscriber until OnDispose removes the same
            // handler, so the two calls must name the same event and method.
            ApplicationEventBroker.Instance.RegisterSubscriber("SelectedItemPopulating", HandleSelectedItemPopulating);

            // Generated label text goes into this folder, and any files already in it are deleted
            // when a presenter is created.
            path = Path.Combine(AppContext.ApplicationTempPath, "BarcodePrint");

            if (Directory.Exists(path) == false)
            {
                Directory.CreateDirectory(path); 
            }
            else
            {
                Logger.LogToFile(string.Format("Cleaning up directory {0}...", path));

                // Directory.GetFiles lists only top-level files, so subfolders and their contents
                // are left in place.
                Directory.GetFiles(path).ToList().ForEach(File.Delete);
            }
        }

        #endregion

        #region Base class methods

        /// <summary>
        /// Reverses the constructor's region and broker registrations; each view is removed only
        /// when its region still contains it, and the regions are unregistered either way.
        /// </summary>
        protected override void OnDispose()
        {
            if (RegionManager.Instance.GetRegion("ItemSelection").ContainsView("ItemSelection"))
                RegionManager.Instance.GetRegion("ItemSelection").RemoveView("ItemSelection");

            RegionManager.Instance.UnregisterRegion("ItemSelection");

            if (RegionManager.Instance.GetRegion("ItemScan").ContainsView("ItemScan"))
                RegionManager.Instance.GetRegion("ItemScan").RemoveView("ItemScan");

            RegionManager.Instance.UnregisterRegion("ItemScan");

            // Unsubscribing with the same method reference used in the constructor stops the
            // broker from calling into this presenter after disposal.
            VeldeBex.ApplicationEventBroker.Instance.UnregisterSubscriber("SelectedItemPopulating", HandleSelectedItemPopulating);
        }
        #endregion
        #region UI event handlers

        #region  Control button events

        /// <summary>
        /// Marks the host form's result as Cancel before closing it, then disposes the shared
        /// settings presenter.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                _ui.FindForm().DialogResult = System.Windows.Forms.DialogResult.Cancel;

                _ui.FindForm().Close();

                _barcodePrintSettingPresenter.Dispose();
            }
            catch (Exception ex)
            {
                // As in every handler here, the error goes to the WinFormUIPolicy exception policy
                // and is rethrown only when the policy asks for it.
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        /// <summary>
        /// Escape closes the host form directly; no DialogResult is set here.
        /// </summary>
        private void _ui_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Escape)
                    _ui.FindForm().Close();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        /// <summary>
        /// Opens the item selection dialog in the ItemSelection region with fixed options.
        /// </summary>
        private void btnSelectItem_Click(object sender, EventArgs e)
        {
            try
            {
                 _qtyRequired = false;

                 _rateRequired = true;

                _allowQtyAccess = false;

                _allowRateAccess = false;

                _populateAllAtOnce = true;

                _isAdvanceSearchApplicable = false;

               // Unity applies a ParameterOverride only to a constructor parameter with exactly
               // that name, so these names must match ItemSelectionUI's constructor.
               ViewPart view = VeldeBex.Unity.Instance.Resolve<ItemSelectionUI>(new ParameterOverride("populateAllAtOnce", _populateAllAtOnce), new ParameterOverride("qtyRequired", _qtyRequired), new ParameterOverride("rateRequired", _rateRequired), new ParameterOverride("allowQtyAccess", _allowQtyAccess), new ParameterOverride("allowRateAccess", _allowRateAccess),new ParameterOverride("isAdvanceSearchApplicable", _isAdvanceSearchApplicable));

               // The view is added under the name ItemSelectionView and then shown by that same
               // name.
               RegionManager.Instance.GetRegion("ItemSelection").AddView(view, "ItemSelectionView");

               RegionManager.Instance.GetRegion("ItemSelection").ShowView("ItemSelectionView");
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        /// <summary>
        /// Builds the scanner's presentation model first, hands it to ItemScannerUI through its
        /// pmodel constructor parameter, then shows the view in the ItemScan region.
        /// </summary>
        private void btnScanItem_Click(object sender, EventArgs e)
        {
            try
            {
                BarcodePrintingItemScannerPresentation pmodel = VeldeBex.Unity.Instance.Resolve<BarcodePrintingItemScannerPresentation>();

                ViewPart view = VeldeBex.Unity.Instance.Resolve<ItemScannerUI>(new ParameterOverride("pmodel", pmodel));

                RegionManager.Instance.GetRegion("ItemScan").AddView(view, "ItemScanView");
                
                RegionManager.Instance.GetRegion("ItemScan").ShowView("ItemScanView");
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        /// <summary>
        /// Checks the search inputs, then passes document type code, document number and date range
        /// to the model's LoadItemsByBarcode.
        /// </summary>
        private void btnSearchItemByDocument_Click(object sender, EventArgs e)
        {
            try
            {
                // With no type chosen the search stops with a message and the model is not called.
                if (_ui.lookUpDocType.EditValue == null)
                {
                    WindowsHelper.ShowMessage("Document type selection is mandatory.", MessageBoxIcon.Hand, MessageBoxButtons.OK);
                    return;
                }

                DateTime? docDateFrom = (DateTime?)_ui.dtDocDateFrom.EditValue;

                DateTime? docDateTo = (DateTime?)_ui.dtDocDateTo.EditValue;

                // Equal dates pass this check, so a range whose from and to dates are both the
                // same day is allowed.
                if (docDateFrom > docDateTo)
                {
                    WindowsHelper.ShowMessage("From date should be less than to date.", MessageBoxIcon.Hand, MessageBoxButtons.OK);
                    return;
                }

                // The document number is passed as typed and may be empty.
                string txtDocumentNo = _ui.txtDocNumber.Text;

                // EditValue holds the code from the ValueMember column, for example GRC, not the
                // display name.
                string documentType = _ui.lookUpDocType.EditValue.ToString();

                _barcodePrintingModel.LoadItemsByBarcode(documentType, txtDocumentNo, docDateFrom.Value, docDateTo.Value, null, false);
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        /// <summary>
        /// Clearing the path first means a cancelled dialog leaves no earlier file selected.
        /// </summary>
        private void btnBrowseCntrlFile_Click(object sender, EventArgs e)
        {
            try
            {
                searchByItemfilePath = string.Empty;
                
                OpenFileDialog f = new OpenFileDialog();
                
                f.Title = "Select Control File";
                
                f.InitialDirectory = "c:\\";
                
                f.Filter = "Control files(*.ctl)|*.ctl";
                
                f.RestoreDirectory = true;
                
                if (f.ShowDialog() == DialogResult.OK)
                {
                    searchByItemfilePath = f.FileName;
                }
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        /// <summary>
        /// Same pattern as btnBrowseCntrlFile_Click, but the chosen path is the one
        /// xtrabtnSearchByDocumentPrint_Click prints with.
        /// </summary>
        private void btnCntlFileForDocSearchItems_Click(object sender, EventArgs e)
        {
            try
            {
                searchByDocumentfilePath = string.Empty;
                
                OpenFileDialog f = new OpenFileDialog();
                
                f.Title = "Select Control File";
             
                f.InitialDirectory = "c:\\";
             
                f.Filter = "Control files(*.ctl)|*.ctl";
                
                f.RestoreDirectory = true;
                
                if (f.ShowDialog() == DialogResult.OK)
                {
                    searchByDocumentfilePath = f.FileName; 
                }
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        #endregion

        #region Print barcode
        
        /// <summary>
        /// Fills a label template once per label and collects rows of labels into one text. The
        /// control file's first line gives the number of labels per row and the rest is the
        /// template, where label slot n uses placeholders of the form #nFIELD#. Consecutive items
        /// share rows, so slot numbering carries over from one item to the next, and after the last
        /// label the remaining slots of that row are blanked. The rows are written to
        /// POSBarcodeTextFile.txt and printed row by row or as one job, depending on _printByRow.
        /// </summary>
        private void GenerateTextFile(string controlFile, DataTable itemTable)
        {
            string originalText = "";
            
            string modifiedText = "";
            
            string finalPrint = "";
            
            int noOfPrintInSingleRow = 0;

            // Total number of labels to print; the loops use it to recognise the last label. Rows
            // with a null PrintQty are left out of the sum.
            int printCountForItems = DBValueToCLRConverter.ToInt(itemTable.Compute("Sum(PrintQty)", "PrintQty Is not null"), 0);
            
            using (StreamReader sr = new StreamReader(controlFile))
            {
                // The first line is trimmed, and everything after its first three characters must
                // parse as an integer, or Convert.ToInt32 throws before any output is written; on
                // an empty file ReadLine returns null and Trim throws.
                string r = sr.ReadLine().Trim();
               
                noOfPrintInSingleRow = Convert.ToInt32(r.Substring(3));

                // The rest of the file, line breaks included, is the template for one row.
                // originalText keeps it unchanged so every row starts from a fresh copy.
                originalText = sr.ReadToEnd();
            
                sr.Close();
            }
            
            modifiedText = originalText;
            
            // Slot within the row being built, from 1 to noOfPrintInSingleRow; 0 means a fresh
            // row.
            int rowCountOfCurrentInstance = 0;
            
            // Labels placed so far across all items, compared with printCountForItems to detect
            // the last label.
            int itemCountOverall = 0;

            // Set when any row send fails in row mode, so the user gets a single message after the
            // loop instead of one per row.
            bool rowPrintFailed = false;

            foreach (DataRow itemRow in itemTable.Rows)
            {
                int itemCounter = 0;
                
                int printCountForCurrentItem = DBValueToCLRConverter.ToInt(itemRow["PrintQty"], 0);

                // Items with a zero, negative or null quantity produce no labels and do not move
                // the slot counter.
                if (printCountForCurrentItem <= 0)
                    continue;

                // Example with 3 labels per row, item A quantity 2 and item B quantity 2: A fills
                // slots 1 and 2, and the outer loop ends because A is done; B fills slot 3, the
                // row is full and is flushed; B then fills slot 1 of a new row, the total of 4 is
                // reached, slots 2 and 3 are blanked and that row is flushed, giving rows A,A,B
                // and B,blank,blank.
                do
                {
                    // Places labels of the current item until that item is finished or the row is
                    // full.
                    do
                    {
                        rowCountOfCurrentInstance++;

                        // Each placeholder for the current slot takes the matching column value,
                        // with an empty string as the converter default; the DOCDT placeholder
                        // takes the DOCDATE column. A column missing from itemTable makes the
                        // DataRow indexer throw.
                        modifiedText = modifiedText.Replace("#" + (rowCountOfCurrentInstance) + "DIVISION#", DBValueToCLRConverter.ToString(itemRow["DIVISION"], ""))
                                                 .Replace("#" + (rowCountOfCurrentInstance) + "SECTION#", DBValueToCLRConverter.ToString(itemRow["SECTION"], ""))
                                                 .Replace("#" + (rowCountOfCurrentInstance) + "DEPARTMENT#", DBValueToCLRConverter.ToString(itemRow["DEPARTMENT"], ""))
                                                 .Replace("#" + (rowCountOfCurrentInstance) + "ARTICLECODE#", DBValueToCLRConverter.ToString(itemRow["ARTICLECODE"], ""))
                                                 .Replace("#" + (rowCountOfCurrentInstance) + "ARTICLE#", DBValueToCLRConverter.ToString(itemRow["ARTICLE"], ""))
                                                 .Replace("#" + (rowCountOfCurrentInstance) + "VENDOR#", DBValueToCLRConverter.ToString(itemRow["VENDOR"], ""))
                                                 .Replace("#" + (rowCountOfCurrentInstance) + "DOCNO#", DBValueToCLRConverter.ToString(itemRow["DOCNO"], ""))
                                                 .Replace("#" + (rowCountOfCurrentInstance) + "DOCDT#", DBValueToCLRConverter.ToString(itemRow["DOCDATE"], ""))
                                                 .Replace("#" + (rowCountOfCurrentInstance) + "CAT1#", DBValueToCLRConverter.ToString(itemRow["CAT1"], ""))
                                                 .Replace("#" + (rowCountOfCurrentInstance) + "CAT2#", DBValueToCLRConverter.ToString(itemRow["CAT2"], ""))
                                                 .Replace("#" + (rowCountOfCurrentInstance) + "CAT3#", DBValueToCLRConverter.ToString(itemRow["CAT3"], ""))
                                                 .Replace("#" + (rowCountOfCurrentInstance) + "CAT4#", DBValueToCLRConverter.ToString(itemRow["CAT4"], ""))
                                                 .Replace("#" + (rowCountOfCurrentInstance) + "CAT5#", DBValueToCLRConverter.ToString(itemRow["CAT5"], ""))
                                                 .Replace("#" + (rowCountOfCurrentInstance) + "CAT6#", DBValueToCLRConverter.ToString(itemRow["CAT6"], ""))
                                                 .Replace("#" + (rowCountOfCurrentInstance) + "ITEMSHORTNAME#", DBValueToCLRConverter.ToString(itemRow["ITEMSHORTNAME"], ""))
                                                 .Replace("#" + (rowCountOfCurrentInstance) + "UOM#", DBValueToCLRConverter.ToString(itemRow["UOM"], ""))
                                                 .Replace("#" + (rowCountOfCurrentInstance) + "SALEFACTOR#", DBValueToCLRConverter.ToString(itemRow["SALEFACTOR"], ""))
                                                 .Replace("#" + (rowCountOfCurrentInstance) + "BARCODE#", DBValueToCLRConverter.ToString(itemRow["BARCODE"], ""))
                                                 .Replace("#" + (rowCountOfCurrentInstance) + "ITEMCODE#", DBValueToCLRConverter.ToString(itemRow["ITEMCODE"], ""))
                                                 .Replace("#" + (rowCountOfCurrentInstance) + "MRP#", DBValueToCLRConverter.ToString(itemRow["MRP"], ""))
                                                 .Replace("#" + (rowCountOfCurrentInstance) + "RSP#", DBValueToCLRConverter.ToString(itemRow["RSP"], ""))
                                                 .Replace("#" + (rowCountOfCurrentInstance) + "RATE#", DBValueToCLRConverter.ToString(itemRow["RATE"], "")); 
                        
                        itemCountOverall++;

                        itemCounter++;
                    }
                    while (itemCounter < printCountForCurrentItem && rowCountOfCurrentInstance < noOfPrintInSingleRow);

                    // An item can hold the last label only once it is finished; the overall total
                    // then decides whether the rest of the row must be blanked.
                    if (itemCounter == printCountForCurrentItem)
                    {
                        if (printCountForItems == itemCountOverall)
                        {
                            // Slots after the last used one are emptied; for example, with 3 per
                            // row and the last label in slot 1, slots 2 and 3 lose their
                            // placeholders.
                            int noToBeInserted = rowCountOfCurrentInstance + 1;
                            
                            while (noToBeInserted <= noOfPrintInSingleRow)
                            {
                                modifiedText = modifiedText.Replace("#" + (noToBeInserted) + "DIVISION#", "")
                                                         .Replace("#" + (noToBeInserted) + "SECTION#", "")
                                                         .Replace("#" + (noToBeInserted) + "DEPARTMENT#", "")
                                                         .Replace("#" + (noToBeInserted) + "ARTICLECODE#", "")
                                                         .Replace("#" + (noToBeInserted) + "ARTICLE#", "")
                                                         .Replace("#" + (noToBeInserted) + "VENDOR#", "")
                                                         .Replace("#" + (noToBeInserted) + "DOCNO#", "")
                                                         .Replace("#" + (noToBeInserted) + "DOCDT#", "")
                                                         .Replace("#" + (noToBeInserted) + "CAT1#", "")
                                                         .Replace("#" + (noToBeInserted) + "CAT2#", "")
                                                         .Replace("#" + (noToBeInserted) + "CAT3#", "")
                                                         .Replace("#" + (noToBeInserted) + "CAT4#", "")
                                                         .Replace("#" + (noToBeInserted) + "CAT5#", "")
                                                         .Replace("#" + (noToBeInserted) + "CAT6#", "")
                                                         .Replace("#" + (noToBeInserted) + "ITEMSHORTNAME#", "")
                                                         .Replace("#" + (noToBeInserted) + "UOM#", "")
                                                         .Replace("#" + (noToBeInserted) + "SALEFACTOR#", "")
                                                         .Replace("#" + (noToBeInserted) + "BARCODE#", "")
                                                         .Replace("#" + (noToBeInserted) + "ITEMCODE#", "")
                                                         .Replace("#" + (noToBeInserted) + "MRP#", "")
                                                         .Replace("#" + (noToBeInserted) + "RSP#", "")
                                                         .Replace("#" + (noToBeInserted) + "RATE#", "");

                                                         noToBeInserted++; 
                            }

                            // Setting the counter to the row size makes the check below flush this
                            // partly filled last row.
                            rowCountOfCurrentInstance = noOfPrintInSingleRow;
                        }
                    }

                    // Runs for a full row and for the forced last row.
                    if (rowCountOfCurrentInstance == noOfPrintInSingleRow)
                    {
                        // In row mode each row goes to the printer as soon as it is complete. A
                        // failure is logged together with the row text, the remaining rows are
                        // still attempted, and the user is told once all rows are done.
                        if (_printByRow)
                        {
                            try
                            {
                                if (!TextPrinter.SendStringToPrinter(prnSettings.PrinterName, modifiedText))
                                    rowPrintFailed = true;
                            }
                            catch (Exception ex)
                            {
                                Logger.LogToFile("Error while printing row output text.\n" + modifiedText);

                                Logger.LogSeparator();

                                Logger.LogError(ex);

                                rowPrintFailed = true;
                            }

                        }
                        
                        // Rows are joined with CRLF, and the output file and the whole-job print
                        // both receive this combined text.
                        finalPrint += (modifiedText + "\r\n");

                        // Going back to the untouched template and slot 0 lets the same numbered
                        // placeholders be filled again for the next row.
                        modifiedText = originalText;

                        rowCountOfCurrentInstance = 0;

                    }
                }
                while (itemCounter != printCountForCurrentItem && printCountForItems != itemCountOverall);
            }

            if (rowPrintFailed)
                WindowsHelper.ShowMessage("Some barcode rows could not be printed. Please check the printer and the log.", MessageBoxIcon.Hand);

            // The combined text is written before the whole-job send, replacing any earlier file
            // of that name, so it exists even when printing fails; with no labels to print, the
            // file is written empty.
            using (System.IO.StreamWriter outPutWriter = new System.IO.StreamWriter(System.IO.Path.Combine(path, "POSBarcodeTextFile.txt")))
            {
                outPutWriter.Write(finalPrint);
            }

            // In whole-job mode the success message is shown only if the printer took the job. On
            // failure the user is told, and a thrown error is logged with the full text.
            if (_printByRow == false)
            {
                try
                {
                    if (TextPrinter.SendStringToPrinter(prnSettings.PrinterName, finalPrint))
                        WindowsHelper.ShowMessage("Print job sent to the printer successfully.", MessageBoxIcon.Information);
                    else
                        WindowsHelper.ShowMessage("Barcodes could not be printed. Please check the printer and the log.", MessageBoxIcon.Hand);
                }
                catch (Exception ex)
                {
                    Logger.LogToFile("Error while printing row output text.\n" + finalPrint);

                    Logger.LogSeparator();

                    Logger.LogError(ex);

                    WindowsHelper.ShowMessage("Barcodes could not be printed. Please check the printer and the log.", MessageBoxIcon.Hand);
                }
            }
        }

        #endregion

        #region Event broker methods

        /// <summary>
        /// Loads item tables published on SelectedItemPopulating into the model. The event data
        /// must be a PopulateAllItemEventArgs, and the cast sits outside the try, so any other type
        /// throws back to the broker.
        /// </summary>
        private void HandleSelectedItemPopulating(object sender, GlobalEventArgs e)
        {
            PopulateAllItemEventArgs eventArgs = (PopulateAllItemEventArgs)e.EventData;

            try
            {
                // A table without EntryQty is copied and the column is added to the copy, so the
                // publisher's own table stays unchanged; Add with only a name gives the default
                // string column type.
                if (!eventArgs.ItemTable.Columns.Contains("EntryQty"))
                {
                    DataColumn column = new DataColumn("EntryQty", typeof(System.Int32));

                    column.DefaultValue = 0;

                    DataTable itemTable = eventArgs.ItemTable.Copy();

                    itemTable.Columns.Add("EntryQty");

                    _barcodePrintingModel.LoadItems(itemTable, false, false, null);

                }
                else
                    _barcodePrintingModel.LoadItems(eventArgs.ItemTable, false, false, null);

                // IsPopulationSuccessful is set only after LoadItems returns; an exception is
                // caught here and leaves the flag as it was.
                eventArgs.IsPopulationSuccessful = true;

            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region Helper methods

        /// <summary>
        /// Builds the four fixed document types as code and display name pairs, stores them in
        /// itemDocumentTable and returns that same table; the constructor reads the field, not the
        /// return value.
        /// </summary>
        private DataTable BuildItemDocumentDatatable()
        {
            itemDocumentTable = new DataTable();

            itemDocumentTable.Columns.Add("DocumentType");

            itemDocumentTable.Columns.Add("DocumentTypeDisplay");

            DataRow row1 = itemDocumentTable.NewRow();

            DataRow row2 = itemDocumentTable.NewRow();

            DataRow row3 = itemDocumentTable.NewRow();

            DataRow row4 = itemDocumentTable.NewRow();

            row1["DocumentType"] = "GRC";

            row2["DocumentType"] = "GRT";

            row3["DocumentType"] = "PUR";

            row4["DocumentType"] = "PURRT";

            row1["DocumentTypeDisplay"] = "Goods Receive";

            row2["DocumentTypeDisplay"] = "Goods Return";

            row3["DocumentTypeDisplay"] = "Purchase";

            row4["DocumentTypeDisplay"] = "Purchase Return";

            itemDocumentTable.Rows.Add(row1);

            itemDocumentTable.Rows.Add(row2);

            itemDocumentTable.Rows.Add(row3);

            itemDocumentTable.Rows.Add(row4);

            return itemDocumentTable;

        }

        /// <summary>
        /// Empties the placeholders of every slot after currentColumn up to columnsInRow in
        /// rowOutput, changing the caller's string through the ref parameter. Example:
        /// currentColumn 1 with columnsInRow 4 clears slots 2, 3 and 4; currentColumn equal to
        /// columnsInRow changes nothing.
        /// </summary>
        private void ReplaceWithDefaultValue(int currentColumn, int columnsInRow, ref string rowOutput)
        {
            try
            {
                for (int i = (currentColumn + 1); i <= columnsInRow; i++)
                {
                    rowOutput = rowOutput.Replace("#" + (i) + "DIVISION#", "")
                                                 .Replace("#" + (i) + "SECTION#", "")
                                                 .Replace("#" + (i) + "DEPARTMENT#", "")
                                                 .Replace("#" + (i) + "ARTICLECODE#", "")
                                                 .Replace("#" + (i) + "ARTICLE#", "")
                                                 .Replace("#" + (i) + "VENDOR#", "")
                                                 .Replace("#" + (i) + "DOCNO#", "")
                                                 .Replace("#" + (i) + "DOCDT#", "")
                                                 .Replace("#" + (i) + "CAT1#", "")
                                                 .Replace("#" + (i) + "CAT2#", "")
                                                 .Replace("#" + (i) + "CAT3#", "")
                                                 .Replace("#" + (i) + "CAT4#", "")
                                                 .Replace("#" + (i) + "CAT5#", "")
                                                 .Replace("#" + (i) + "CAT6#", "")
                                                 .Replace("#" + (i) + "ITEMSHORTNAME#", "")
                                                 .Replace("#" + (i) + "UOM#", "")
                                                 .Replace("#" + (i) + "SALEFACTOR#", "")
                                                 .Replace("#" + (i) + "BARCODE#", "")
                                                 .Replace("#" + (i) + "ITEMCODE#", "")
                                                 .Replace("#" + (i) + "MRP#", "")
                                                 .Replace("#" + (i) + "RSP#", "");
                }
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        /// <summary>
        /// Works only on lines that begin with &lt;F&gt;. For each slot number from 1 to
        /// noOfPrintInSingleRow it makes a copy of the original line with that slot's placeholders
        /// wrapped in single quotes, so #1BARCODE# becomes '#1BARCODE#', and replaces every
        /// occurrence of the original line's text in stringToParse with that copy. Other lines are
        /// left as they are.
        /// </summary>
        private void FormatStringWithQuote(ref string stringToParse, int noOfPrintInSingleRow)
        {
            try
            {
                String originalLine = string.Empty;
                
                String modifiedLine = string.Empty;
                
                using (StringReader sr = new StringReader(stringToParse))
                {
                    // The StringReader keeps the string it was created with, so replacements
                    // assigned to stringToParse inside the loop do not change the lines being
                    // read.
                    while ((originalLine = sr.ReadLine()) != null)
                    {

                        {
                            if (originalLine.StartsWith("<F>"))
                            {
                                for (int i = 1; i <= noOfPrintInSingleRow; i++)
                                {
                                    modifiedLine = originalLine;

                                    modifiedLine = modifiedLine.Replace("#" + (i) + "DIVISION#", "'#" + (i) + "DIVISION#'")
                                                     .Replace("#" + (i) + "SECTION#", "'#" + (i) + "SECTION#'")
                                                     .Replace("#" + (i) + "DEPARTMENT#", "'#" + (i) + "DEPARTMENT#'")
                                                     .Replace("#" + (i) + "ARTICLECODE#", "'#" + (i) + "ARTICLECODE#'")
                                                     .Replace("#" + (i) + "ARTICLE#", "'#" + (i) + "ARTICLE#'")
                                                     .Replace("#" + (i) + "VENDOR#", "'#" + (i) + "VENDOR#'")
                                                     .Replace("#" + (i) + "DOCNO#", "'#" + (i) + "DOCNO#'")
                                                     .Replace("#" + (i) + "DOCDT#", "'#" + (i) + "DOCDT#'")
                                                     .Replace("#" + (i) + "CAT1#", "'#" + (i) + "CAT1#'")
                                                     .Replace("#" + (i) + "CAT2#", "'#" + (i) + "CAT2#'")
                                                     .Replace("#" + (i) + "CAT3#", "'#" + (i) + "CAT3#'")
                                                     .Replace("#" + (i) + "CAT4#", "'#" + (i) + "CAT4#'")
                                                     .Replace("#" + (i) + "CAT5#", "'#" + (i) + "CAT5#'")
                                                     .Replace("#" + (i) + "CAT6#", "'#" + (i) + "CAT6#'")
                                                     .Replace("#" + (i) + "ITEMSHORTNAME#", "'#" + (i) + "ITEMSHORTNAME#'")
                                                     .Replace("#" + (i) + "UOM#", "'#" + (i) + "UOM#'")
                                                     .Replace("#" + (i) + "SALEFACTOR#", "'#" + (i) + "SALEFACTOR#'")
                                                     .Replace("#" + (i) + "BARCODE#", "'#" + (i) + "BARCODE#'")
                                                     .Replace("#" + (i) + "ITEMCODE#", "'#" + (i) + "ITEMCODE#'")
                                                     .Replace("#" + (i) + "MRP#", "'#" + (i) + "MRP#'")
                                                    .Replace("#" + (i) + "RSP#", "'#" + (i) + "RSP#'")
                                                    .Replace("#" + (i) + "RATE#", "'#" + (i) + "RATE#'");

                                    stringToParse = stringToParse.Replace(originalLine, modifiedLine);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        #endregion

        #region  Other Event handlers

        /// <summary>
        /// Validates cells of the document-search grid. Any non-null value must parse as an Int32,
        /// and in the PRINTQTY column a null or negative value is rejected as well; the field name
        /// comparison is case-sensitive.
        /// </summary>
        private void gridView2_ValidatingEditor(object sender, DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs e)
        {
            try
            {
                e.Valid = true;

                e.ErrorText = "";

                DevExpress.XtraGrid.Views.Grid.GridView gridView = sender as DevExpress.XtraGrid.Views.Grid.GridView;

                int validatedValue;

                // A null cell value skips the parse here, so the null check below can reject it.
                bool parseSucess = e.Value == null || Int32.TryParse(e.Value.ToString(), out validatedValue);

                // Examples: abc fails here with the integer message, -2 parses and is then
                // rejected as negative, and 0 is accepted.
                if (!parseSucess)
                {
                    e.Valid = false;

                    e.ErrorText = "Enter a integer value.";

                    return;
                }
                if (gridView.FocusedColumn.FieldName == "PRINTQTY")
                {
                    if (DBValueToCLRConverter.ToInt(e.Value, 0) < 0)
                    {
                        e.Valid = false;

                        e.ErrorText = "Enter a positive value.";
                    }

                    // This check runs after the negative check, so for a null value its message is
                    // the one shown.
                    if (e.Value == null)
                    {
                        e.Valid = false;

                        e.ErrorText = "Enter a not null value.";
                    }
                }
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        /// <summary>
        /// Same rules as gridView2_ValidatingEditor, for the item grid, whose quantity column is
        /// named PrintQty.
        /// </summary>
        private void gridView1_ValidatingEditor(object sender, DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs e)
        {
            try
            {
                e.Valid = true;

                e.ErrorText = "";

                DevExpress.XtraGrid.Views.Grid.GridView gridView = sender as DevExpress.XtraGrid.Views.Grid.GridView;

                int validatedValue;

                // A null value counts as parsed here, so the PrintQty null check below can give
                // its own message.
                bool parseSucess = e.Value == null || Int32.TryParse(e.Value.ToString(), out validatedValue);

                if (!parseSucess)
                {
                    e.Valid = false;

                    e.ErrorText = "Enter a integer value.";

                    return;
                }
                if (gridView.FocusedColumn.FieldName == "PrintQty")
                {
                    if (DBValueToCLRConverter.ToInt(e.Value, 0) < 0)
                    {
                        e.Valid = false;

                        e.ErrorText = "Enter a positive value.";
                    }

                    if (e.Value == null)
                    {
                        e.Valid = false;

                        e.ErrorText = "Enter a not null value.";
                    }
                }
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        /// <summary>
        /// Prints the document-search list straight from a control file through GenerateTextFile,
        /// then clears that list.
        /// </summary>
        private void xtrabtnSearchByDocumentPrint_Click(object sender, EventArgs e)
        {
            try
            {
                // A control file must be chosen first with btnCntlFileForDocSearchItems_Click.
                if (string.IsNullOrEmpty(searchByDocumentfilePath))
                {
                    WindowsHelper.ShowMessage("Select control file to print barcode.", MessageBoxIcon.Hand);
                    
                    return;
                }

                // When no printer settings are held, the user picks a printer, and its settings
                // are kept for later prints.
                if (prnSettings == null)
                {
                    // Printer selection dialog box.
                    PrintDialog prndlg = new PrintDialog();

                    prndlg.AllowSelection = true;

                    prndlg.AllowSomePages = true;

                    //Show dialog box.
                    if (prndlg.ShowDialog() == DialogResult.OK)
                    {
                        prnSettings = prndlg.PrinterSettings;
                    }
                }

                GenerateTextFile(searchByDocumentfilePath, _barcodePrintingModel.SearchedItemsByDocument);

                // The list is cleared after GenerateTextFile returns, also when it has reported a
                // print failure; an exception from reading the control file or writing the output
                // skips the clear.
                _barcodePrintingModel.ClearSearchedItemByDocument();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        /// <summary>
        /// Lets the user pick one document of the selected type and puts its number in
        /// txtDocNumber.
        /// </summary>
        private void txtDocNumber_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            try
            {
                if (_ui.lookUpDocType.EditValue == null)
                    return;

                string documentType = _ui.lookUpDocType.EditValue.ToString();

                // The named DocumentLookup reader is resolved with the type code as its
                // DocumentType parameter.
                ILookupReader lookupReader = VeldeBex.Unity.Instance.Resolve<ILookupReader>("DocumentLookup", new ParameterOverride("DocumentType",documentType));

                LookupManager lookupManager = new LookupManager();

                lookupManager.Show(lookupReader, VeldeBex.Windows.Forms.Lookup.LookupSelectionModes.SingleMode);

                // Closing the lookup without a choice leaves the current number and list
                // unchanged.
                if (lookupManager.GetSelection().Length == 0)
                    return;

                // Single() throws if the selection ever holds more than one row.
                DataRow docRow = lookupManager.GetSelection().Single();

                // Choosing a document discards items already loaded from an earlier search before
                // the new number is shown.
                if (_barcodePrintingModel.SearchedItemsByDocument.Rows.Count > 0)
                    _barcodePrintingModel.ClearSearchedItemByDocument();

                _ui.txtDocNumber.Text = DBValueToCLRConverter.ToString(docRow["DocNo"], "");
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        /// <summary>
        /// Removes the row under the binding source's cursor, identified to the model by its
        /// Barcode value, with an empty string as the converter default.
        /// </summary>
        private void lnkRemoveDocumentSearchItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (_ui.bsSearchedItemsByDocument.Current != null)
                {
                    DataRow row = ((DataRowView)_ui.bsSearchedItemsByDocument.Current).Row;

                    string sBarcode = DBValueToCLRConverter.ToString(row["Barcode"], "");

                    _barcodePrintingModel.RemoveFromSearchedItemByDocument(sBarcode);
                }
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        /// <summary>
        /// Asks for confirmation with No as the default button before clearing, and does nothing
        /// when the list is already empty.
        /// </summary>
        private void lnkRemoveAllDocumentSearchItem_Click(object sender, EventArgs e)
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
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        /// <summary>
        /// Item-tab counterpart of lnkRemoveDocumentSearchItem_Click, acting on SearchedItems.
        /// </summary>
        private void lnkRemoveSearchItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (_ui.bsSearchedItems.Current != null)
                {
                    DataRow row = ((DataRowView)_ui.bsSearchedItems.Current).Row;

                    string sBarcode = DBValueToCLRConverter.ToString(row["Barcode"], "");

                    _barcodePrintingModel.RemoveFromSearchedItem(sBarcode);
                }
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        /// <summary>
        /// Item-tab counterpart of lnkRemoveAllDocumentSearchItem_Click, with the same
        /// confirmation.
        /// </summary>
        private void lnkRemoveAllSearchItem_Click(object sender, EventArgs e)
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
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        /// <summary>
        /// Opens the barcode print settings dialog for the list on the selected tab: page 0 is the
        /// document search and page 1 the item list. An empty list stops with a message before the
        /// dialog opens.
        /// </summary>
        private void xtrabtnPrintBarcode_Click(object sender, EventArgs e)
        {
            if (_ui.xtraTabSearchByDocument.SelectedTabPageIndex == 0)
            {
                if (_barcodePrintingModel.SearchedItemsByDocument.Rows.Count == 0)
                {
                    WindowsHelper.ShowMessage("There is no item to print barcode", MessageBoxIcon.Error);
                    return;
                }

                _barcodePrintSettingPresenter.LoadData(_barcodePrintingModel.SearchedItemsByDocument);
            }

            if (_ui.xtraTabSearchByDocument.SelectedTabPageIndex == 1)
            {
                if (_barcodePrintingModel.SearchedItems.Rows.Count == 0)
                {
                    WindowsHelper.ShowMessage("There is no item to print barcode", MessageBoxIcon.Error);
                    return;
                }
                _barcodePrintSettingPresenter.LoadData(_barcodePrintingModel.SearchedItems);
            }
            
            // The settings presenter's view goes into a new modal form on each click; unloading it
            // afterwards takes the view out of that form so the same view can be hosted again, and
            // only the form is disposed.
            Form frmBarcodeSetting = WindowsHelper.LoadControlInForm(_barcodePrintSettingPresenter.UI, "Barcode printer settings", true);

            frmBarcodeSetting.MaximizeBox = false;

            frmBarcodeSetting.MinimizeBox = false;

            frmBarcodeSetting.FormBorderStyle = FormBorderStyle.FixedSingle;

            frmBarcodeSetting.ShowDialog();

            WindowsHelper.UnloadControlFromForm(frmBarcodeSetting, _barcodePrintSettingPresenter.UI);

            frmBarcodeSetting.Dispose();
        }

        /// <summary>
        /// Sets the same print quantity on every item-tab row after confirmation. Nothing happens
        /// when the list or the box is empty, a negative value is refused and zero is allowed; the
        /// box is cleared after the update.
        /// </summary>
        private void txtSearchedItemQty_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            try
            {
                if (_barcodePrintingModel.SearchedItems.Rows.Count == 0)
                    return;

                if (_ui.txtSearchedItemQty.EditValue == null)
                    return;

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
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        /// <summary>
        /// Document-tab counterpart of txtSearchedItemQty_ButtonClick, updating
        /// SearchedItemsByDocument.
        /// </summary>
        private void txtDocumentSearchedItemQty_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            try
            {
                if (_barcodePrintingModel.SearchedItemsByDocument.Rows.Count == 0)
                    return;

                if (_ui.txtDocumentSearchedItemQty.EditValue == null)
                    return;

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
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        /// <summary>
        /// Compares the new display text with the last accepted one, ignoring case and surrounding
        /// spaces, so Purchase and " purchase " count as the same. A real change clears the
        /// document number and, after confirmation, the loaded document items. If the user
        /// declines, _selectedDocumentType keeps the old text, so the next change is still compared
        /// against it.
        /// </summary>
        private void lookUpDocType_EditValueChanged(object sender, EventArgs e)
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

            // Reached only when the change was accepted or no document items were loaded.
            _selectedDocumentType = _ui.lookUpDocType.Text;
        }
        #endregion

        #endregion
    }

}
