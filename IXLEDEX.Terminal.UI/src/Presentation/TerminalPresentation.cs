/*
 * Presentation model behind the terminal edit screen. It wraps an ITerminalModel, exposes its
 * fields as bindable properties, and turns lookups, clear buttons and radio pairs into model
 * writes, each followed by OnPropertyChanged with the name of the affected property. New, Get and
 * Save reset, load or persist the model, and Save also publishes TerminalUpdated with the till's
 * id. Print settings are kept per ReportCategory. The current row of ReportCategoryList picks the
 * category, and each edit reads that category's TerminalReportInfo, replaces one value and writes
 * all five back through SetReportSettings, which then re-raises the print-setting notifications.
 * The model is owned here: disposal unhooks the category event and disposes the model.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.EventBroker;
using VeldeBex.Security;
using VeldeBex.Types.Lookup;
using VeldeBex.Windows.Forms.Lookup;
using NPOS.Types;
using NPOS.Types.DocNumberingScheme;
using NPOS.Types.StockPoint;
using NPOS.Types.Terminal;
using IXLEDEX.Terminal.Business;

namespace IXLEDEX.Terminal.UI.Presentation
{
    /// <summary>
    /// The terminal screen: one till's settings, document schemes and its print settings per
    /// document category (the category chosen in ReportCategoryList).
    /// </summary>
    public class TerminalPresentation : PresentationModelBase
    {
        /// <summary>
        /// Owned by this instance. UnbindFromDomainModels disposes it and sets it to null, and
        /// after that only IsDirty still checks for null.
        /// </summary>
        private ITerminalModel _terminalModel;
        private bool _isBackoffice;
        /// <summary>
        /// Rows hold a ReportCategory in Category and its display text in CategoryDisplay. The
        /// Current row decides which category every print-settings member reads and writes.
        /// </summary>
        private BindingSource _reportCategoryList;
        /// <summary>
        /// These three tables are built on first read and then kept for the life of this instance,
        /// so New and Get do not rebuild them.
        /// </summary>
        private DataTable _posModes;
        private DataTable _vfdSettings;
        private DataTable _cashDrawers;

        public TerminalPresentation(ITerminalModel terminalModel, bool isBackoffice)
        {
            _terminalModel = terminalModel;
            _isBackoffice = isBackoffice;
            this.DisplayName = "Terminal";

            // Holds one row per entry of the static TerminalModel.ReportCategories, in that order.
            // The enum value itself is stored in Category, so CurrentCategory can cast it back
            // without parsing the display text.
            DataTable categories = new DataTable("ReportCategory");
            categories.Columns.Add("Category", typeof(ReportCategory));
            categories.Columns.Add("CategoryDisplay", typeof(string));
            foreach (ReportCategory category in TerminalModel.ReportCategories)
                categories.Rows.Add(category, TerminalReportInfo.CategoryName(category));
            _reportCategoryList = new BindingSource();
            _reportCategoryList.DataSource = categories;
            // Selecting another category re-raises the print-setting notifications, so the
            // settings and radio buttons follow the new category.
            _reportCategoryList.CurrentChanged += new EventHandler(_reportCategoryList_CurrentChanged);

            BindToDomainModels();
        }

        protected override void OnDispose()
        {
            // A new delegate over the same instance method compares equal to the one added in the
            // constructor, so this removes that handler.
            _reportCategoryList.CurrentChanged -= new EventHandler(_reportCategoryList_CurrentChanged);
            UnbindFromDomainModels();
            base.OnDispose();
        }

        #region Operations

        public override bool IsDirty
        {
            // The null check covers a disposed instance, which then reports no unsaved changes
            // instead of throwing.
            get { return _terminalModel != null && _terminalModel.IsDirty; }
        }

        public void New()
        {
            _terminalModel.New();
            DisplayName = "New Terminal";
            OnDataBindingChanged();
        }

        public void Get(FilterCriteria criteria)
        {
            _terminalModel.Get(criteria);
            // The caption is built from the loaded name; for example, a till named T01 shows
            // "Terminal - T01".
            DisplayName = "Terminal - " + _terminalModel.Name;
            OnDataBindingChanged();
        }

        /// <summary>
        /// Saves the till and tells the open lists (event "TerminalUpdated", data the id).
        /// </summary>
        public void Save()
        {
            // If the model's Save throws, no event is published and the caption stays as it was.
            // The id is read after saving, so a new till is announced with whatever id the model
            // holds once saved.
            _terminalModel.Save();
            ApplicationEventBroker.Instance.Publish("TerminalUpdated", this, new GlobalEventArgs(_terminalModel.Id));
            DisplayName = "Terminal - " + _terminalModel.Name;
            OnDataBindingChanged();
        }

        #endregion

        #region Terminal

        public int Id
        {
            get { return _terminalModel.Id; }
        }

        public string Name
        {
            get { return _terminalModel.Name; }
            set { _terminalModel.Name = value; }
        }

        /// <summary>The name is the till's machine name, so it is given only for a new till.</summary>
        public bool TerminalNameEnabled
        {
            get { return _terminalModel.IsNew; }
        }

        public string Initial
        {
            get { return _terminalModel.Initial; }
            set { _terminalModel.Initial = value; }
        }

        public bool TerminalAccessAllowedChecked
        {
            get { return _terminalModel.IsActive; }
            // Only a true write changes the model. A false write, such as the other button of the
            // pair being cleared, is ignored, so the two setters of a pair cannot undo each other.
            set { if (value) _terminalModel.IsActive = true; }
        }

        public bool TerminalAccessBlockedChecked
        {
            get { return !_terminalModel.IsActive; }
            set { if (value) _terminalModel.IsActive = false; }
        }

        public StockPointInfo OutStockPoint
        {
            // A till with no stock point passes 0 to StockPointInfo.Get instead of null.
            get { return StockPointInfo.Get(_terminalModel.StockPointId ?? 0); }
        }

        public bool IsBackoffice
        {
            get { return _isBackoffice; }
        }

        public bool SaveEnabled
        {
            get
            {
                // A new till needs create rights and an existing one needs edit rights. Both
                // checks use the concrete TerminalModel type, not the injected interface.
                return _terminalModel.IsNew ? AuthorizationRules.CanCreateObject(typeof(TerminalModel))
                    : AuthorizationRules.CanEditObject(typeof(TerminalModel));
            }
        }

        public DataTable POSModes
        {
            get
            {
                // The codes P, D and C are what POSMode stores; the second column is only display
                // text.
                if (_posModes == null)
                {
                    _posModes = new DataTable("POSMode");
                    _posModes.Columns.Add("mode", typeof(string));
                    _posModes.Columns.Add("modeDisplay", typeof(string));
                    _posModes.Rows.Add("P", "Billing");
                    _posModes.Rows.Add("D", "Delivery Slip");
                    _posModes.Rows.Add("C", "Collection Centre");
                }
                return _posModes;
            }
        }

        public string POSMode
        {
            get { return _terminalModel.POSMode; }
            set { _terminalModel.POSMode = value; }
        }

        #endregion

        #region Document schemes

        public DocSchemeInfo POSDocScheme
        {
            // Each scheme getter passes the same menu name string that its Lookup method below
            // passes to LookupDocScheme.
            get { return GetDocScheme(_terminalModel.POSDocSchemeId, "POS Bill"); }
        }

        public DocSchemeInfo GVDocScheme
        {
            get { return GetDocScheme(_terminalModel.GVDocSchemeId, "GV Bill"); }
        }

        public DocSchemeInfo DepositBillDocScheme
        {
            get { return GetDocScheme(_terminalModel.DepositBillDocSchemeId, "Deposit Bill"); }
        }

        public DocSchemeInfo RefundBillDocScheme
        {
            get { return GetDocScheme(_terminalModel.RefundBillDocSchemeId, "Refund Bill"); }
        }

        public DocSchemeInfo PTCBillDocScheme
        {
            get { return GetDocScheme(_terminalModel.PTCBillDocSchemeId, "Petty Cash Bill"); }
        }

        public DocSchemeInfo DeliverySlipDocScheme
        {
            get { return GetDocScheme(_terminalModel.DeliverySlipDocSchemeId, "Delivery Slip"); }
        }

        public DocSchemeInfo POSOrderDocScheme
        {
            get { return GetDocScheme(_terminalModel.POSOrderDocSchemeId, "POS Order"); }
        }

        public DocSchemeInfo BelroZaInOutDocScheme
        {
            get { return GetDocScheme(_terminalModel.PayInOutDocSchemeId, "Pay In Pay Out"); }
        }

        public DocSchemeInfo PaymentDropDocScheme
        {
            get { return GetDocScheme(_terminalModel.PayDropDocSchemeId, "Payment Drop"); }
        }

        /// <summary>
        /// Uses the same true-only pattern as the access pair. Each Yes/No pair below writes one
        /// model flag, and a false write is ignored.
        /// </summary>
        public bool PopupDocSchemeYesChecked
        {
            get { return _terminalModel.PopupDocScheme; }
            set { if (value) _terminalModel.PopupDocScheme = true; }
        }

        public bool PopupDocSchemeNoChecked
        {
            get { return !_terminalModel.PopupDocScheme; }
            set { if (value) _terminalModel.PopupDocScheme = false; }
        }

        public bool PopupRptTemplateYesChecked
        {
            get { return _terminalModel.PopupReportTemplate; }
            set { if (value) _terminalModel.PopupReportTemplate = true; }
        }

        public bool PopupRptTemplateNoChecked
        {
            get { return !_terminalModel.PopupReportTemplate; }
            set { if (value) _terminalModel.PopupReportTemplate = false; }
        }

        public bool PopupPOSOrderDocSchemeYesChecked
        {
            get { return _terminalModel.PopupPOSOrderDocScheme; }
            set { if (value) _terminalModel.PopupPOSOrderDocScheme = true; }
        }

        public bool PopupPOSOrderDocSchemeNoChecked
        {
            get { return !_terminalModel.PopupPOSOrderDocScheme; }
            set { if (value) _terminalModel.PopupPOSOrderDocScheme = false; }
        }

        public bool PopupPOSOrderRptTemplateYesChecked
        {
            get { return _terminalModel.PopupPOSOrderReportTemplate; }
            set { if (value) _terminalModel.PopupPOSOrderReportTemplate = true; }
        }

        public bool PopupPOSOrderRptTemplateNoChecked
        {
            get { return !_terminalModel.PopupPOSOrderReportTemplate; }
            set { if (value) _terminalModel.PopupPOSOrderReportTemplate = false; }
        }

        public void LookupStockPoint()
        {
            LookupManager manager = new LookupManager();
            manager.Show(ApplicationLookups.StockPointLookup, LookupSelectionModes.Single);
            // An empty selection means the lookup was closed without a choice. The stock point is
            // left as it was and nothing is raised.
            if (manager.GetSelection().Length == 0)
                return;
            // Only the first selected row is read, matching the single-selection mode requested
            // above.
            _terminalModel.StockPointId = DBValueToCLRConverter.ToNullableInt(manager.GetSelection()[0]["StockPointId"]);
            // OutStockPoint is computed from StockPointId, so the view learns of the change only
            // through this notification.
            OnPropertyChanged("OutStockPoint");
        }

        public void RemoveOutStockPoint()
        {
            _terminalModel.StockPointId = null;
            OnPropertyChanged("OutStockPoint");
        }

        public void LookupPOSDocScheme()
        {
            string id = LookupDocScheme("POS Bill");
            // A null id means the lookup was cancelled, so the current scheme is kept and no
            // notification is raised.
            if (id != null) { _terminalModel.POSDocSchemeId = id; OnPropertyChanged("POSDocScheme"); }
        }

        public void RemovePOSDocScheme()
        {
            _terminalModel.POSDocSchemeId = null;
            OnPropertyChanged("POSDocScheme");
        }

        public void LookupGVDocScheme()
        {
            string id = LookupDocScheme("GV Bill");
            if (id != null) { _terminalModel.GVDocSchemeId = id; OnPropertyChanged("GVDocScheme"); }
        }

        public void RemoveGVDocScheme()
        {
            _terminalModel.GVDocSchemeId = null;
            OnPropertyChanged("GVDocScheme");
        }

        public void LookupDepositBillDocScheme()
        {
            string id = LookupDocScheme("Deposit Bill");
            if (id != null) { _terminalModel.DepositBillDocSchemeId = id; OnPropertyChanged("DepositBillDocScheme"); }
        }

        public void RemoveDepositBillDocScheme()
        {
            _terminalModel.DepositBillDocSchemeId = null;
            OnPropertyChanged("DepositBillDocScheme");
        }

        public void LookupRefundBillDocScheme()
        {
            string id = LookupDocScheme("Refund Bill");
            if (id != null) { _terminalModel.RefundBillDocSchemeId = id; OnPropertyChanged("RefundBillDocScheme"); }
        }

        public void RemoveRefundBillDocScheme()
        {
            _terminalModel.RefundBillDocSchemeId = null;
            OnPropertyChanged("RefundBillDocScheme");
        }

        public void LookupPettyCashBillDocScheme()
        {
            string id = LookupDocScheme("Petty Cash Bill");
            if (id != null) { _terminalModel.PTCBillDocSchemeId = id; OnPropertyChanged("PTCBillDocScheme"); }
        }

        public void RemovePettyCashDocScheme()
        {
            _terminalModel.PTCBillDocSchemeId = null;
            OnPropertyChanged("PTCBillDocScheme");
        }

        public void LookupDeliverySlipDocScheme()
        {
            string id = LookupDocScheme("Delivery Slip");
            if (id != null) { _terminalModel.DeliverySlipDocSchemeId = id; OnPropertyChanged("DeliverySlipDocScheme"); }
        }

        public void RemoveDeliverySlipDocScheme()
        {
            _terminalModel.DeliverySlipDocSchemeId = null;
            OnPropertyChanged("DeliverySlipDocScheme");
        }

        public void LookupPOSOrderDocScheme()
        {
            string id = LookupDocScheme("POS Order");
            if (id != null) { _terminalModel.POSOrderDocSchemeId = id; OnPropertyChanged("POSOrderDocScheme"); }
        }

        public void RemovePOSOrderDocScheme()
        {
            _terminalModel.POSOrderDocSchemeId = null;
            OnPropertyChanged("POSOrderDocScheme");
        }

        public void LookupPayInPayOutDocScheme()
        {
            string id = LookupDocScheme("Pay In Pay Out");
            // The notification uses the property name BelroZaInOutDocScheme, which is what
            // bindings see, not the PayInPayOut wording of this method.
            if (id != null) { _terminalModel.PayInOutDocSchemeId = id; OnPropertyChanged("BelroZaInOutDocScheme"); }
        }

        public void RemovePayInPayOutDocScheme()
        {
            _terminalModel.PayInOutDocSchemeId = null;
            OnPropertyChanged("BelroZaInOutDocScheme");
        }

        public void LookupPaymentDropDocScheme()
        {
            string id = LookupDocScheme("Payment Drop");
            if (id != null) { _terminalModel.PayDropDocSchemeId = id; OnPropertyChanged("PaymentDropDocScheme"); }
        }

        public void RemovePaymentDropDocScheme()
        {
            _terminalModel.PayDropDocSchemeId = null;
            OnPropertyChanged("PaymentDropDocScheme");
        }

        #endregion

        #region Print settings

        /// <summary>The document categories; the current one is the one the print settings show.</summary>
        public BindingSource ReportCategoryList
        {
            get { return _reportCategoryList; }
        }

        public TerminalReportInfo TerminalReportSettings
        {
            // This is read fresh from the model for CurrentCategory on every access. Nothing is
            // cached here, so each setter below starts from the model's current values.
            get { return _terminalModel.GetReportSettings(CurrentCategory); }
        }

        public bool PrintModeSelectionEnabled
        {
            get { return _isBackoffice; }
        }

        public bool GraphicsChecked
        {
            // Only G counts as graphics and only T counts as text, so any other stored mode leaves
            // both buttons unchecked.
            get { return TerminalReportSettings.PrintingMode == "G"; }
            set { if (value) SetPrintingMode("G"); }
        }

        public bool TextChecked
        {
            get { return TerminalReportSettings.PrintingMode == "T"; }
            set { if (value) SetPrintingMode("T"); }
        }

        public bool PortraitChecked
        {
            // Anything but L counts as portrait, so an empty or null orientation shows Portrait
            // checked. Choosing Portrait then stores P explicitly.
            get { return TerminalReportSettings.PaperOrientation != "L"; }
            set { if (value) SetOrientation("P"); }
        }

        public bool LandscapeChecked
        {
            get { return TerminalReportSettings.PaperOrientation == "L"; }
            set { if (value) SetOrientation("L"); }
        }

        public void LookupPrinters()
        {
            LookupManager manager = new LookupManager();
            manager.Show("PrinterLookup", LookupSelectionModes.Single);
            if (manager.GetSelection().Length == 0)
                return;
            TerminalReportInfo info = TerminalReportSettings;
            // A DBNull PrinterName maps to the empty string, the same value RemoveGraphicsPrinter
            // stores. The other four settings are copied unchanged from the current category.
            SetReportSettings(info.PrintingMode, DBValueToCLRConverter.ToString(manager.GetSelection()[0]["PrinterName"], string.Empty),
                info.PaperSize, info.PaperOrientation, LayoutId(info));
        }

        public void RemoveGraphicsPrinter()
        {
            TerminalReportInfo info = TerminalReportSettings;
            SetReportSettings(info.PrintingMode, string.Empty, info.PaperSize, info.PaperOrientation, LayoutId(info));
        }

        public void LookupPrinterPaperSizes()
        {
            LookupManager manager = new LookupManager();
            manager.Show("PaperSizeLookup", LookupSelectionModes.Single);
            if (manager.GetSelection().Length == 0)
                return;
            TerminalReportInfo info = TerminalReportSettings;
            SetReportSettings(info.PrintingMode, info.PrinterName,
                DBValueToCLRConverter.ToString(manager.GetSelection()[0]["PaperName"], string.Empty), info.PaperOrientation, LayoutId(info));
        }

        /// <summary>Clears the paper size of the category shown (the argument names the button's group).</summary>
        public void RemoveGraphicsPaperSize(ReportCategory category)
        {
            TerminalReportInfo info = TerminalReportSettings;
            // Clears only the paper size; the mode, printer, orientation and layout are written
            // back as they were.
            SetReportSettings(info.PrintingMode, info.PrinterName, string.Empty, info.PaperOrientation, LayoutId(info));
        }

        public void LookupReportLayouts()
        {
            // The layout list is fetched for the category that is current when the button is
            // pressed. The reader copies it, so the lookup does not change this DataSet.
            DataSet layouts = _terminalModel.GetReportLayoutList(CurrentCategory);
            LookupManager manager = new LookupManager();
            manager.Show(new ReportLayoutListReader(layouts), LookupSelectionModes.Single);
            if (manager.GetSelection().Length == 0)
                return;
            TerminalReportInfo info = TerminalReportSettings;
            SetReportSettings(info.PrintingMode, info.PrinterName, info.PaperSize, info.PaperOrientation,
                DBValueToCLRConverter.ToNullableInt(manager.GetSelection()[0]["LayoutId"]));
        }

        public void RemoveReportLayout()
        {
            TerminalReportInfo info = TerminalReportSettings;
            // Passing null for the layout clears it while the other four settings are kept.
            SetReportSettings(info.PrintingMode, info.PrinterName, info.PaperSize, info.PaperOrientation, null);
        }

        #endregion

        #region Devices and integrations

        public bool PlutusIntegratedYesChecked
        {
            get { return _terminalModel.IsPlutusIntegrated; }
            // Unlike the radio pairs, both true and false are stored here. PlutusVersionEnabled
            // derives from the same flag, so it is re-raised.
            set { _terminalModel.IsPlutusIntegrated = value; OnPropertyChanged("PlutusVersionEnabled"); }
        }

        public string PlutusVersion
        {
            get { return _terminalModel.PlutusVersion; }
            set { _terminalModel.PlutusVersion = value; }
        }

        public bool PlutusVersionEnabled
        {
            get { return _terminalModel.IsPlutusIntegrated; }
        }

        public bool CRMIntegratedYesChecked
        {
            get { return _terminalModel.IsCRMIntegrated; }
            // CRMEnabled derives from this flag, so it is re-raised on every write.
            set { _terminalModel.IsCRMIntegrated = value; OnPropertyChanged("CRMEnabled"); }
        }

        public string CRMShortCode
        {
            get { return _terminalModel.CRMIntegrationShortCode; }
            set { _terminalModel.CRMIntegrationShortCode = value; }
        }

        public bool CRMEnabled
        {
            get { return _terminalModel.IsCRMIntegrated; }
        }

        /// <summary>The CRM programs the till can work with (ShortCode, SoftwareName, ...).</summary>
        public DataTable GetCRMList()
        {
            // The list is queried from the model on every call and is not cached, unlike
            // VFDSettings. Only the first table of the returned DataSet is used.
            return _terminalModel.GetThirdPartyCRMList().Tables[0];
        }

        public bool WeighingMachineYesChecked
        {
            get { return _terminalModel.IsWeighingMachineIntegrated; }
            // BarcodeSeparatorEnabled follows the weighing-machine flag, so it is re-raised on
            // every write.
            set { _terminalModel.IsWeighingMachineIntegrated = value; OnPropertyChanged("BarcodeSeparatorEnabled"); }
        }

        public string BarcodeSeparator
        {
            get { return _terminalModel.BarcodeSeparator; }
            set { _terminalModel.BarcodeSeparator = value; }
        }

        public bool BarcodeSeparatorEnabled
        {
            get { return _terminalModel.IsWeighingMachineIntegrated; }
        }

        /// <summary>The customer display setups, with an empty first row for none.</summary>
        public DataTable VFDSettings
        {
            get
            {
                if (_vfdSettings == null)
                {
                    // Fetched once. The blank row is inserted at index 0, so the list starts with
                    // an entry whose VFDName is empty; its other columns keep their column
                    // defaults.
                    _vfdSettings = _terminalModel.GetVFDSettings().Tables[0];
                    DataRow none = _vfdSettings.NewRow();
                    none["VFDName"] = string.Empty;
                    _vfdSettings.Rows.InsertAt(none, 0);
                }
                return _vfdSettings;
            }
        }

        public object VFDMasterId
        {
            // Typed as object for value binding. A missing id is given as DBNull.Value and an id
            // of 3 as a boxed 3. Writes come back through DBValueToCLRConverter.ToNullableInt.
            get { return _terminalModel.VFDMasterId.HasValue ? (object)_terminalModel.VFDMasterId.Value : DBNull.Value; }
            set { _terminalModel.VFDMasterId = DBValueToCLRConverter.ToNullableInt(value); }
        }

        public bool PrintLPPointsClosingBalanceInBill
        {
            get { return _terminalModel.PrintClosingPointInBill; }
            set { _terminalModel.PrintClosingPointInBill = value; }
        }

        public bool PrintClosingBalanceVisible
        {
            get { return true; }
        }

        public DataTable CashDrawers
        {
            get
            {
                if (_cashDrawers == null)
                {
                    _cashDrawers = new DataTable("CashDrawer");
                    _cashDrawers.Columns.Add("CashDrawerName", typeof(string));
                    // The first row is an empty name, so choosing it stores an empty
                    // CashDrawerIntegration. The second row is the one drawer name offered.
                    _cashDrawers.Rows.Add(string.Empty);
                    _cashDrawers.Rows.Add("Posiflex");
                }
                return _cashDrawers;
            }
        }

        public string CashDrawerIntegration
        {
            get { return _terminalModel.CashDrawerIntegration; }
            set { _terminalModel.CashDrawerIntegration = value; }
        }

        #endregion

        #region BindingMethods

        protected override void BindToDomainModels()
        {
        }

        protected override void UnbindFromDomainModels()
        {
            // A second call returns at once, because the field is already null after the first.
            if (_terminalModel == null)
                return;

            _terminalModel.Dispose();
            _terminalModel = null;
        }

        #endregion

        #region Private Methods

        private ReportCategory CurrentCategory
        {
            get
            {
                DataRowView row = _reportCategoryList.Current as DataRowView;
                // With no current row, for example when the category list is empty, POS is used.
                return row == null ? ReportCategory.POS : (ReportCategory)row["Category"];
            }
        }

        private void _reportCategoryList_CurrentChanged(object sender, EventArgs e)
        {
            RaiseReportSettingsChanged();
        }

        private void RaiseReportSettingsChanged()
        {
            // These five names are every member here whose value depends on the current category's
            // settings. PrintModeSelectionEnabled does not depend on them and is not raised.
            OnPropertyChanged("TerminalReportSettings");
            OnPropertyChanged("GraphicsChecked");
            OnPropertyChanged("TextChecked");
            OnPropertyChanged("PortraitChecked");
            OnPropertyChanged("LandscapeChecked");
        }

        private void SetPrintingMode(string mode)
        {
            TerminalReportInfo info = TerminalReportSettings;
            SetReportSettings(mode, info.PrinterName, info.PaperSize, info.PaperOrientation, LayoutId(info));
        }

        private void SetOrientation(string orientation)
        {
            TerminalReportInfo info = TerminalReportSettings;
            SetReportSettings(info.PrintingMode, info.PrinterName, info.PaperSize, orientation, LayoutId(info));
        }

        private void SetReportSettings(string printingMode, string printerName, string paperSize, string paperOrientation, int? layoutId)
        {
            // Writes all five values for the current category at once. Callers must therefore pass
            // the values they are not changing, read from TerminalReportSettings just before.
            _terminalModel.SetReportSettings(CurrentCategory, printingMode, printerName, paperSize, paperOrientation, layoutId);
            RaiseReportSettingsChanged();
        }

        private static int? LayoutId(TerminalReportInfo info)
        {
            // Returns the layout id only when a ReportLayout exists and reports HasValue.
            // Otherwise it returns null, the same value RemoveReportLayout passes.
            return info.ReportLayout != null && info.ReportLayout.HasValue ? (int?)info.ReportLayout.LayoutId : null;
        }

        private static DocSchemeInfo GetDocScheme(string schemeId, string menuName)
        {
            int id;
            // The TryParse result is not checked. A null, empty or non-numeric id leaves id at 0,
            // so Get receives 0 and the menu name; for example, "12" gives 12.
            int.TryParse(schemeId, out id);
            return DocSchemeInfo.Get(id, menuName);
        }

        /// <summary>
        /// The id of the scheme chosen among the schemes of the menu; null when cancelled.
        /// </summary>
        private static string LookupDocScheme(string menuName)
        {
            // The menu name reaches the resolved reader as the constructor argument named
            // menuName, through a Unity ParameterOverride on the named DocNumberingSchemeLookup
            // registration.
            ILookupReader reader = Unity.Instance.Resolve<ILookupReader>(ApplicationLookups.DocNumberingSchemeLookup,
                new ParameterOverride("menuName", menuName));
            LookupManager manager = new LookupManager();
            manager.Show(reader, LookupSelectionModes.Single);
            if (manager.GetSelection().Length == 0)
                return null;
            // A DBNull DocSchemeId gives null, which callers treat the same as a cancelled lookup.
            return DBValueToCLRConverter.ToString(manager.GetSelection()[0]["DocSchemeId"], null);
        }

        /// <summary>
        /// Pick-list over the report layouts of one category.
        /// </summary>
        private class ReportLayoutListReader : ILookupReader
        {
            /// <summary>
            /// Kept as the model returned it. GetData hands out copies, so the Selected column it
            /// may add never reaches this DataSet.
            /// </summary>
            private DataSet _layouts;

            public ReportLayoutListReader(DataSet layouts)
            {
                _layouts = layouts;
            }

            public int LookupFormWidth
            {
                // The lookup window has a fixed size of 550 by 400.
                get { return 550; }
            }

            public int LookupFormHeight
            {
                get { return 400; }
            }

            public string DisplayName
            {
                get { return "Report Layout Lookup"; }
            }

            public DataSet GetData()
            {
                return GetData(false);
            }

            public DataSet GetData(bool withSelection)
            {
                DataSet data = _layouts.Copy();
                if (withSelection)
                {
                    // SetOrdinal(0) puts the check column before the layout columns, and its
                    // default of false leaves every row unchecked at first.
                    DataColumn col = new DataColumn("Selected", typeof(bool));
                    col.DefaultValue = false;
                    data.Tables[0].Columns.Add(col);
                    col.SetOrdinal(0);
                }
                // LayoutId stays in the data, hidden, so LookupReportLayouts can still read it
                // from the selected row. LayoutName is shown under the caption Layout.
                Utilities.AddColumnProperty(data.Tables[0], "LayoutId", ExtendedColumnProperties.Visible, false);
                Utilities.AddColumnProperty(data.Tables[0], "LayoutName", ExtendedColumnProperties.Caption, "Layout");
                return data;
            }
        }

        #endregion
    }
}
