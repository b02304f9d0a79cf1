/*
 * Drives an item search-and-pick screen. Criteria properties, set directly or through modal
 * lookups, feed SearchItems. SearchItems validates them, maps the combo choices to procedure
 * parameters and has ItemSelectionModel load a result table, which the grid reaches through Items.
 * The user then marks rows or types quantities, and PopulateItems passes the chosen rows to the
 * SelectedItemPopulating handlers, either as one table or row by row. Barcodes from a file arrive
 * through the broker's BarcodeImported event and load into the same model. The constructor builds
 * the model and binding sources before BindToDomainModels uses them, and OnDispose undoes the
 * bindings and the broker registrations.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Windows.Forms;
using VeldeBex.EventBroker;
using VeldeBex.Types.Lookup;
using VeldeBex.Windows.Forms.Lookup;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Windows.Forms;
using IXLEDEX.SharedBusiness.Business;
using NPOS.Types.ItemSelection;
using IXLEDEX.SharedUI.Presenter;

namespace IXLEDEX.SharedUI.Presentation
{
    /// <summary>
    /// Keeps all search criteria in its own fields. Only the result table and its column edit rules
    /// live in _itemSelection, and every search, clear, import and populate step goes through it.
    /// </summary>
    public class ItemSelectionPresentation : PresentationModelBase
    {
        /// <summary>
        /// qtyRequired, rateRequired and the two access flags are passed on to ItemSelectionModel,
        /// and this class also keeps the first two. populateAllAtOnce chooses bulk or per-row
        /// populating, and isAdvanceSearchApplicable only feeds IsDocumentTabEnabled.
        /// </summary>
        public ItemSelectionPresentation(bool qtyRequired, bool rateRequired,
            bool allowQtyAccess, bool allowRateAccess, 
            bool populateAllAtOnce, bool isAdvanceSearchApplicable)
        {
            _itemSelection = new ItemSelectionModel(qtyRequired, rateRequired,
                allowQtyAccess, allowRateAccess);
            _qtyRequired = qtyRequired;
            _rateRequired = rateRequired;
            DisplayName = "Select Item";
            
            // All four binding sources must exist before BindToDomainModels runs, because it
            // attaches handlers to _items and _documentType and gives each source a DataSource.
            _items = new BindingSource();
            _negativeStockMethod = new BindingSource();
            _isInventoryItem = new BindingSource();
            _documentType = new BindingSource();
            _populateAllAtOnce = populateAllAtOnce;
            _isAdvanceSearchApplicable = isAdvanceSearchApplicable;

            // The publisher registration ties the local SelectedItemPopulating event to the broker
            // under that name. The subscription routes BarcodeImported payloads to
            // HandleBarcodeImported. OnDispose undoes both with the same arguments.
            ApplicationEventBroker.Instance.RegisterPublisher("SelectedItemPopulating", this, "SelectedItemPopulating");
            ApplicationEventBroker.Instance.RegisterSubscriber("BarcodeImported", HandleBarcodeImported);

            // Runs last because it reads _itemSelection and the binding sources created above.
            BindToDomainModels();
        }

        protected override void OnDispose()
        {
            // Unbinding comes first because it disposes the model and sets _itemSelection to null.
            // After disposal, no member that reaches the model may be called.
            UnbindFromDomainModels();
            ApplicationEventBroker.Instance.UnregisterPublisher("SelectedItemPopulating", this, "SelectedItemPopulating");
            ApplicationEventBroker.Instance.UnregisterSubscriber("BarcodeImported", HandleBarcodeImported);
            base.OnDispose();
        }

        #region Constants & Members

        /// <summary>
        /// Owns the SelectedItems result table that the grid, search, import and populate steps all
        /// read and change.
        /// </summary>
        private ItemSelectionModel _itemSelection;
        /// <summary>
        /// Grid binding over the model's SelectedItems. Its CurrentChanged event drives the
        /// searched-name and selection-count properties.
        /// </summary>
        private BindingSource _items;

        /// <summary>
        /// Combo sources for the negative-stock, inventory and document-type filters. SearchItems
        /// and _documentType_CurrentChanged cast their Current rows, so each source is moved to its
        /// first row once filled.
        /// </summary>
        private BindingSource _negativeStockMethod;
        private BindingSource _isInventoryItem;
        private BindingSource _documentType;
        /// <summary>
        /// Tables filled by the Build methods at the end of the file and used as DataSource of the
        /// three combo binding sources.
        /// </summary>
        private DataTable dtblNegativeStockMethod;
        private DataTable dtblInventoryItem;
        private DataTable dtblDocumentType;
        /// <summary>
        /// The hierarchy ids and names start empty, while the category and range fields start null.
        /// SearchItems tests strings with IsNullOrEmpty, so empty and null count the same there.
        /// </summary>
        private string _divisionId = string.Empty;
        private string _sectionId = string.Empty;
        private string _departmentId = string.Empty;
        private string _articleId = string.Empty;
        private string _divisionName = string.Empty;
        private string _sectionName = string.Empty;
        private string _departmentName = string.Empty;
        private string _articleCode = string.Empty;
        private string _articleName = string.Empty;
        private string _cat1;
        private string _cat2;
        private string _cat3;
        private string _cat4;
        private string _cat5;
        private string _cat6;
        private string _cat7;
        private string _cat8;
        private decimal? _MRPRangeFrom;
        private decimal? _MRPRangeTo;
        private decimal? _RSPRangeFrom;
        private decimal? _RSPRangeTo;
        /// <summary>
        /// Holds the document type code taken from the DocumentType column, for example PUR, not
        /// its display text. SearchItems turns an empty value into null before loading.
        /// </summary>
        private string _documentTypeDisplay;
        private string _supplierName = string.Empty;
        private DateTime _creationDateFrom = DateTime.Now;
        private DateTime _creationDateTo = DateTime.Now;
        private DateTime _modificationFrom = DateTime.Now;
        private DateTime _modificationTo = DateTime.Now;
        private string _barCode;
        private string _document = string.Empty;
        private string _documentNumber = string.Empty;
        private string _unitOfMeasurement;
        private string _taxName;
        /// <summary>
        /// Stays null until a document is picked. SearchItems refuses to run while a type is chosen
        /// and this is still null.
        /// </summary>
        private int? _documentId;
        private int _successCount;
        private int _failedCount;
        private int _searchedItemCount;
        private int _selectedItemCount;
        private decimal _totalSelectedQty;
        private bool _isPopulateQTYFromSelectedDocument;
        private bool _isExactSearch;
        /// <summary>
        /// Each lookup copies its chosen value here as well as into the public property. The Remove
        /// and Clear methods leave these fields untouched.
        /// </summary>
        private string _lastSelectedDivision;
        private string _lastSelectedSection;
        private string _lastSelectedDepartment;
        private string _lastSelectedArticle;
        private string _lastSelectedCat1;
        private string _lastSelectedCat2;
        private string _lastSelectedCat3;
        private string _lastSelectedCat4;
        private string _lastSelectedCat5;
        private string _lastSelectedCat6;
        private string _lastSelectedCat7;
        private string _lastSelectedCat8;
        private string _lastSelectedDocument;
        private string _lastSelectedUOM;

        /// <summary>
        /// Describe the grid's current result row, not the search criteria. _items_CurrentChanged
        /// refreshes them and ClearItems empties them.
        /// </summary>
        private string _SearchedDivisionName = string.Empty;
        private string _SearchedSectionName = string.Empty;
        private string _SearchedDepartmentName = string.Empty;
        private string _SearchedArticleName = string.Empty;
        private string _SearchedArticleId = string.Empty;

        /// <summary>
        /// Set in BindToDomainModels when the result table has a Selected column. It drives the
        /// visibility of the Mark All and Unmark All buttons.
        /// </summary>
        private bool _selectionPresent;
        /// <summary>
        /// When true, all chosen rows go out in one event and the results are then cleared. When
        /// false, one event goes out per row, and failed rows stay with their error.
        /// </summary>
        private bool _populateAllAtOnce;
        private bool _isAdvanceSearchApplicable;

        private bool _qtyRequired;
        private bool _rateRequired;
        private string _selectedBarcode;

        #endregion

        #region Events

        #region Item Populating

        public event EventHandler<GlobalEventArgs> SelectedItemPopulating;

        /// <summary>
        /// Invokes the handlers of the event the constructor registered with the broker. With no
        /// handlers nothing happens, and per-row args keep whatever state PopulateItemEventArgs
        /// starts with.
        /// </summary>
        private void OnPopulatingSelectedItem(object sender, GlobalEventArgs e)
        {
            if (SelectedItemPopulating != null)
                SelectedItemPopulating(sender, e);
        }

        #endregion

        #endregion

        #region Public Properties

        public string DivisionId
        {
            get { return _divisionId; }
            set
            {
                _divisionId = value;
                OnPropertyChanged("DivisionId");
            }
        }

        public string DivisionName
        {
            get { return _divisionName; }
            set
            {
                _divisionName = value;
                OnPropertyChanged("DivisionName");
            }
        }

        public string SearchedDivisionName
        {
            get { return _SearchedDivisionName; }
            set
            {
                _SearchedDivisionName = value;
                OnPropertyChanged("SearchedDivisionName");
            }
        }

        public string SectionId
        {
            get { return _sectionId; }
            set
            {
                _sectionId = value;
                OnPropertyChanged("SectionId");
            }
        }

        public string SectionName
        {
            get { return _sectionName; }
            set
            {
                _sectionName = value;
                OnPropertyChanged("SectionName");
                MarkDirty();
            }
        }

        public string SearchedSectionName
        {
            get { return _SearchedSectionName; }
            set
            {
                _SearchedSectionName = value;
                OnPropertyChanged("SearchedSectionName");
            }
        }

        public string DepartmentId
        {
            get { return _departmentId; }
            set
            {
                _departmentId = value;
                OnPropertyChanged("DepartmentId");
            }
        }

        public string DepartmentName
        {
            get { return _departmentName; }
            set
            {
                _departmentName = value;
                OnPropertyChanged("DepartmentName");
            }
        }

        public string SearchedDepartmentName
        {
            get { return _SearchedDepartmentName; }
            set
            {
                _SearchedDepartmentName = value;
                OnPropertyChanged("SearchedDepartmentName");
            }
        }

        public string ArticleId
        {
            get { return _articleId; }
            set
            {
                _articleId = value;
                OnPropertyChanged("ArticleId");
            }
        }

        public string ArticleName
        {
            get { return _articleName; }
            set
            {
                _articleName = value;
                OnPropertyChanged("ArticleName");
            }
        }

        public string SearchedArticleName
        {
            get { return _SearchedArticleName; }
            set
            {
                _SearchedArticleName = value;
                OnPropertyChanged("SearchedArticleName");
            }
        }

        public string SearchedArticleId
        {
            get { return _SearchedArticleId; }
            set
            {
                _SearchedArticleId = value;
                OnPropertyChanged("SearchedArticleId");
            }
        }

        public string Cat1
        {
            get { return _cat1; }
            set
            {
                _cat1 = value;
                OnPropertyChanged("Cat1");
            }
        }

        public string Cat2
        {
            get { return _cat2; }
            set
            {
                _cat2 = value;
                OnPropertyChanged("Cat2");
                MarkDirty();
            }
        }

        public string Cat3
        {
            get { return _cat3; }
            set
            {
                _cat3 = value;
                OnPropertyChanged("Cat3");
            }
        }

        public string Cat4
        {
            get { return _cat4; }
            set
            {
                _cat4 = value;
                OnPropertyChanged("Cat4");
            }
        }

        public string Cat5
        {
            get { return _cat5; }
            set
            {
                _cat5 = value;
                OnPropertyChanged("Cat5");
            }
        }

        public string Cat6
        {
            get { return _cat6; }
            set
            {
                _cat6 = value;
                OnPropertyChanged("Cat6");
            }
        }

        public string Cat7
        {
            get { return _cat7; }
            set
            {
                _cat7 = value;
                OnPropertyChanged("Cat7");
            }
        }

        public string Cat8
        {
            get { return _cat8; }
            set
            {
                _cat8 = value;
                OnPropertyChanged("Cat8");
            }
        }

        /// <summary>
        /// Null means no bound. SearchItems compares these as nullable decimals, so an order check
        /// only fires when both ends of a pair are set.
        /// </summary>
        public decimal? MRPRangeFrom
        {
            get { return _MRPRangeFrom; }
            set
            {
                _MRPRangeFrom = value;
                OnPropertyChanged("MRPRangeFrom");
            }
        }

        public decimal? MRPRangeTo
        {
            get { return _MRPRangeTo; }
            set
            {
                _MRPRangeTo = value;
                OnPropertyChanged("MRPRangeTo");
            }
        }

        public decimal? RSPRangeFrom
        {
            get { return _RSPRangeFrom; }
            set
            {
                _RSPRangeFrom = value;
                OnPropertyChanged("RSPRangeFrom");
            }
        }

        public decimal? RSPRangeTo
        {
            get { return _RSPRangeTo; }
            set
            {
                _RSPRangeTo = value;
                OnPropertyChanged("RSPRangeTo");
            }
        }

        /// <summary>
        /// When true, SearchItems sends 1 as the load-quantity flag, and this alone counts as a
        /// search criterion.
        /// </summary>
        public bool IsPopulateItemQuantityFromSelectedDocument
        {
            get { return _isPopulateQTYFromSelectedDocument; }
            set
            {
                _isPopulateQTYFromSelectedDocument = value;
                OnPropertyChanged("IsPopulateItemQuantityFromSelectedDocument");
            }
        }

        public string BarCode
        {
            get { return _barCode; }
            set
            {
                // Strips leading zeros on every set, so 000123 is stored as 123 and 0000 becomes
                // empty. The value must not be null, because TrimStart is called on it.
                _barCode = value.TrimStart(new char[] {'0'});
                OnPropertyChanged("BarCode");
            }
        }

        public BindingSource NegativeStockMethod
        {
            get { return _negativeStockMethod; }
        }

        public BindingSource IsInventoryItem
        {
            get { return _isInventoryItem; }
        }

        public BindingSource DocumentType
        {
            get { return _documentType; }
            set
            {
                _documentType = value;
                OnPropertyChanged("DocumentType");
            }
        }

        public string DocumentTypeDisplay
        {
            get { return _documentTypeDisplay; }
            set
            {
                _documentTypeDisplay = value;
                OnPropertyChanged("DocumentTypeDisplay");
            }
        }

        public string DocumentNumber
        {
            get { return _documentNumber; }
            set
            {
                _documentNumber = value;
                OnPropertyChanged("DocumentNumber");
            }
        }

        public int? DocumentId
        {
            get { return _documentId; }
            set
            {
                _documentId = value;
                OnPropertyChanged("DocumentId");
            }
        }

        public string UnitOfMeasurement
        {
            get { return _unitOfMeasurement; }
            set
            {
                _unitOfMeasurement = value;
                OnPropertyChanged("UnitOfMeasurement");
            }
        }

        /// <summary>
        /// Stores the value without raising PropertyChanged, like the four date properties below,
        /// so bound controls are not told when code changes them.
        /// </summary>
        public string SupplierName
        {
            get { return _supplierName; }
            set { _supplierName = value; }
        }

        public string TaxName
        {
            get { return _taxName; }
            set
            {
                _taxName = value;
                OnPropertyChanged("TaxName");
            }
        }

        public DateTime CreationDateFrom
        {
            get { return _creationDateFrom; }
            set { _creationDateFrom = value; }
        }

        public DateTime CreationDateTo
        {
            get { return _creationDateTo; }
            set { _creationDateTo = value; }
        }

        public DateTime ModificationFrom
        {
            get { return _modificationFrom; }
            set { _modificationFrom = value; }
        }

        public DateTime ModificationTo
        {
            get { return _modificationTo; }
            set { _modificationTo = value; }
        }

        /// <summary>
        /// The grid's binding source. Its DataSource is the model's SelectedItems table, set at the
        /// end of BindToDomainModels.
        /// </summary>
        public BindingSource Items
        {
            get { return _items; }
        }
        public bool IsExactSearch
        {
            get { return _isExactSearch; }
            set
            {
                _isExactSearch = value;
                OnPropertyChanged("IsExactSearch");
            }
        }

        /// <summary>
        /// PopulateItems resets both counts to zero at the start of each run, and only per-row mode
        /// counts up. Bulk mode leaves both at zero.
        /// </summary>
        public int SuccessCount
        {
            get { return _successCount; }
            set
            {
                _successCount = value;
                OnPropertyChanged("SuccessCount");
            }
        }

        public int FailedCount
        {
            get { return _failedCount; }
            set
            {
                _failedCount = value;
                OnPropertyChanged("FailedCount");
            }
        }

        /// <summary>
        /// Set from the model's row count after each SearchItems load and zeroed by ClearItems.
        /// </summary>
        public int SearchedItemCount
        {
            get { return _searchedItemCount; }
            set
            {
                _searchedItemCount = value;
                OnPropertyChanged("SearchedItemCount");
            }
        }

        /// <summary>
        /// Recomputed by _items_CurrentChanged and MarkAll. UnMarkAll and ClearItems set it to zero
        /// directly.
        /// </summary>
        public int SelectedItemCount
        {
            get { return _selectedItemCount; }
            set
            {
                _selectedItemCount = value;
                OnPropertyChanged("SelectedItemCount");
            }
        }

        public decimal TotalSelectedQty
        {
            get { return _totalSelectedQty; }
            set
            {
                _totalSelectedQty = value;
                OnPropertyChanged("TotalSelectedQty");
            }
        }

        /// <summary>
        /// Reports the model's IsDirty rather than a flag kept by this class. The protected setter
        /// passes values to the base property.
        /// </summary>
        public override bool IsDirty
        {
            get { return _itemSelection.IsDirty; }
            protected set { base.IsDirty = value; }
        }

        /// <summary>
        /// Barcode of the grid's current row, or empty when there is none. Set by
        /// _items_CurrentChanged and cleared by ClearItems.
        /// </summary>
        public string SelectedBarcode
        {
            get { return _selectedBarcode; }
            protected set { _selectedBarcode = value; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Shows a modal single-select lookup. If the user picks nothing, the current division
        /// stays as it was. Otherwise the first selected row supplies the name and id, with
        /// database nulls becoming empty strings.
        /// </summary>
        public void LookupDivision()
        {
            LookupManager lookup = new LookupManager();
            lookup.Show(new DivisionLookupReader(), LookupSelectionModes.SingleSelection);
            if (lookup.GetSelection().Length == 0) return;
            DataRow selectedRow = lookup.GetSelection()[0];
            DivisionName = DBValueToCLRConverter.ToString(selectedRow["DivisionName"], "");
            DivisionId = DBValueToCLRConverter.ToString(selectedRow["DivisionId"], "");
            _lastSelectedDivision = DBValueToCLRConverter.ToString(selectedRow["DivisionName"], "");
        }

        public void LookupSection()
        {
            // Passes the current division name, not its id, to SectionLookupReader. The name is
            // empty if no division has been chosen or it was removed.
            SectionLookupReader sectionLookupReader = new SectionLookupReader(_divisionName);

            LookupManager lookup = new LookupManager();
            lookup.Show(sectionLookupReader, LookupSelectionModes.SingleSelection);
            if (lookup.GetSelection().Length == 0) return;
            DataRow selectedRow = lookup.GetSelection()[0];
            SectionId = DBValueToCLRConverter.ToString(selectedRow["SectionId"], "");
            SectionName = DBValueToCLRConverter.ToString(selectedRow["SectionName"], "");
            _lastSelectedSection = DBValueToCLRConverter.ToString(selectedRow["SectionName"], "");
        }

        public void LookupDepartment()
        {
            // Gives the reader the division and section names picked so far, in that order.
            DepartmentLookupReader departmentLookupReader = new DepartmentLookupReader(_divisionName, _sectionName);

            LookupManager lookup = new LookupManager();
            lookup.Show(departmentLookupReader, LookupSelectionModes.SingleSelection);
            if (lookup.GetSelection().Length == 0) return;
            DataRow selectedRow = lookup.GetSelection()[0];
            DepartmentId = DBValueToCLRConverter.ToString(selectedRow["DepartmentId"], "");
            DepartmentName = DBValueToCLRConverter.ToString(selectedRow["DepartmentName"], "");
            _lastSelectedDepartment = DBValueToCLRConverter.ToString(selectedRow["DepartmentName"], "");
        }

        public void LookupArticleName()
        {
            // The reader gets all three parent names. Any not yet chosen are empty strings,
            // because those fields start empty and the Remove methods reset them to empty.
            ArticleLookupReader articleCodeLookupReader = new ArticleLookupReader(_divisionName, _sectionName, _departmentName);

            LookupManager lookup = new LookupManager();
            lookup.Show(articleCodeLookupReader, LookupSelectionModes.SingleSelection);
            if (lookup.GetSelection().Length == 0) return;
            DataRow selectedRow = lookup.GetSelection()[0];
            ArticleId = DBValueToCLRConverter.ToString(selectedRow["ArticleId"], "");
            ArticleName = DBValueToCLRConverter.ToString(selectedRow["ArticleName"], "");
            _lastSelectedArticle = DBValueToCLRConverter.ToString(selectedRow["ArticleName"], "");
        }

        /// <summary>
        /// Category lookups take no parent filter. Each copies the value from its own Cat column
        /// into the property and the matching _lastSelected field.
        /// </summary>
        public void LookupCategory1()
        {
            LookupManager lookup = new LookupManager();
            lookup.Show(new Cat1LookupReader(), LookupSelectionModes.SingleSelection);
            if (lookup.GetSelection().Length == 0) return;
            DataRow selectedRow = lookup.GetSelection()[0];
            Cat1 = DBValueToCLRConverter.ToString(selectedRow["Cat1"], "");
            _lastSelectedCat1 = DBValueToCLRConverter.ToString(selectedRow["Cat1"], "");
        }

        public void LookupCategory2()
        {
            LookupManager lookup = new LookupManager();
            lookup.Show(new Cat2LookupReader(), LookupSelectionModes.SingleSelection);
            if (lookup.GetSelection().Length == 0) return;
            DataRow selectedRow = lookup.GetSelection()[0];
            Cat2 = DBValueToCLRConverter.ToString(selectedRow["Cat2"], "");
            _lastSelectedCat2 = DBValueToCLRConverter.ToString(selectedRow["Cat2"], "");
        }

        public void LookupCategory3()
        {
            LookupManager lookup = new LookupManager();
            lookup.Show(new Cat3LookupReader(), LookupSelectionModes.SingleSelection);
            if (lookup.GetSelection().Length == 0) return;
            DataRow selectedRow = lookup.GetSelection()[0];
            Cat3 = DBValueToCLRConverter.ToString(selectedRow["Cat3"], "");
            _lastSelectedCat3 = DBValueToCLRConverter.ToString(selectedRow["Cat3"], "");
        }

        public void LookupCategory4()
        {
            LookupManager lookup = new LookupManager();
            lookup.Show(new Cat4LookupReader(), LookupSelectionModes.SingleSelection);
            if (lookup.GetSelection().Length == 0) return;
            DataRow selectedRow = lookup.GetSelection()[0];
            Cat4 = DBValueToCLRConverter.ToString(selectedRow["Cat4"], "");
            _lastSelectedCat4 = DBValueToCLRConverter.ToString(selectedRow["Cat4"], "");
        }

        public void LookupCategory5()
        {
            LookupManager lookup = new LookupManager();
            lookup.Show(new Cat5LookupReader(), LookupSelectionModes.SingleSelection);
            if (lookup.GetSelection().Length == 0) return;
            DataRow selectedRow = lookup.GetSelection()[0];
            Cat5 = DBValueToCLRConverter.ToString(selectedRow["Cat5"], "");
            _lastSelectedCat5 = DBValueToCLRConverter.ToString(selectedRow["Cat5"], "");
        }

        public void LookupCategory6()
        {
            LookupManager lookup = new LookupManager();
            lookup.Show(new Cat6LookupReader(), LookupSelectionModes.SingleSelection);
            if (lookup.GetSelection().Length == 0) return;
            DataRow selectedRow = lookup.GetSelection()[0];
            Cat6 = DBValueToCLRConverter.ToString(selectedRow["Cat6"], "");
            _lastSelectedCat6 = DBValueToCLRConverter.ToString(selectedRow["Cat6"], "");
        }

        public void LookupCategory7()
        {
            LookupManager lookup = new LookupManager();
            lookup.Show(new Cat7LookupReader(), LookupSelectionModes.SingleSelection);
            if (lookup.GetSelection().Length == 0) return;
            DataRow selectedRow = lookup.GetSelection()[0];
            Cat7 = DBValueToCLRConverter.ToString(selectedRow["Cat7"], "");
            _lastSelectedCat7 = DBValueToCLRConverter.ToString(selectedRow["Cat7"], "");
        }

        public void LookupCategory8()
        {
            LookupManager lookup = new LookupManager();
            lookup.Show(new Cat8LookupReader(), LookupSelectionModes.SingleSelection);
            if (lookup.GetSelection().Length == 0) return;
            DataRow selectedRow = lookup.GetSelection()[0];
            Cat8 = DBValueToCLRConverter.ToString(selectedRow["Cat8"], "");
            _lastSelectedCat8 = DBValueToCLRConverter.ToString(selectedRow["Cat8"], "");
        }

        /// <summary>
        /// The UOM and tax lookups open a lookup by its registered name rather than by a reader
        /// object.
        /// </summary>
        public void LookupUnitOfMeasurement()
        {
            LookupManager lookup = new LookupManager();
            lookup.Show("UOMLookup", LookupSelectionModes.SingleSelection);
            if (lookup.GetSelection().Length == 0) return;
            DataRow selectedRow = lookup.GetSelection()[0];
            UnitOfMeasurement = DBValueToCLRConverter.ToString(selectedRow["UOM"], "");
            _lastSelectedUOM = DBValueToCLRConverter.ToString(selectedRow["UOM"], "");
        }

        public void LookupTaxName()
        {
            LookupManager lookup = new LookupManager();
            lookup.Show("TaxNameLookup", LookupSelectionModes.SingleSelection);
            if (lookup.GetSelection().Length == 0) return;
            DataRow selectedRow = lookup.GetSelection()[0];
            // Only the Description column is kept. This is the name SearchItems compares with Non
            // Taxable.
            TaxName = DBValueToCLRConverter.ToString(selectedRow["Description"], "");
        }
        
        public void LookupDocument()
        {
            // With no document type chosen there is nothing to look up, so the call returns
            // without showing anything.
            if (string.IsNullOrEmpty(_documentTypeDisplay))
                return;
            
            // Resolves the reader registered as DocumentLookup from the Unity container and
            // overrides its DocumentType parameter with the current code, for example PUR.
            ILookupReader documentLookupReader =
                 Unity.Instance.Resolve<ILookupReader>("DocumentLookup",
                new ParameterOverride("DocumentType", _documentTypeDisplay));

            LookupManager lookup = new LookupManager();
            lookup.Show(documentLookupReader, LookupSelectionModes.SingleSelection);
            if (lookup.GetSelection().Length == 0) return;
            DataRow selectedRow = lookup.GetSelection()[0];
            DocumentNumber = DBValueToCLRConverter.ToString(selectedRow["DocNo"], "");
            // A missing or null DocId becomes 0, not null, so DocumentId is then non-null and
            // SearchItems' document-required check passes.
            DocumentId = DBValueToCLRConverter.ToInt(selectedRow["DocId"], 0);
            // Keeps the document id as text, not the document number shown to the user.
            _lastSelectedDocument = DBValueToCLRConverter.ToString(selectedRow["DocId"], "");
        }

        public void RemoveDivision()
        {
            // The Remove methods clear both halves of a pair through the properties, so bound
            // controls refresh.
            DivisionId = string.Empty;
            DivisionName = string.Empty;
        }

        public void RemoveSection()
        {
            SectionId = string.Empty;
            SectionName = string.Empty;
        }

        public void RemoveDepartment()
        {
            DepartmentId = string.Empty;
            DepartmentName = string.Empty;
        }

        public void RemoveArticle()
        {
            ArticleId = string.Empty;
            ArticleName = string.Empty;
        }

        public void RemoveDocumentNumber()
        {
            DocumentNumber = null;
        }

        public void RemoveTaxName()
        {
            TaxName = null;
        }

        /// <summary>
        /// Validation runs first, and any failure shows a warning and returns before the model is
        /// touched. Only then are the parameters built and LoadItems called with the raw fields.
        /// </summary>
        public void SearchItems()
        {
            // Check if search criteria are valid
            if (this.MRPRangeFrom > this.MRPRangeTo)
            {
                // Nullable comparisons are false when either side is null. With MRPRangeFrom 50
                // and MRPRangeTo null the search goes on, while 50 and 20 reaches this warning.
                WindowsHelper.ShowMessage(
                    "MRP range from can not be greater than MRP range to.",
                    MessageBoxIcon.Warning
                );
                return;
            }

            if (this.RSPRangeFrom > this.RSPRangeTo)
            {
                WindowsHelper.ShowMessage(
                    "RSP range from can not be greater than RSP range to.",
                    MessageBoxIcon.Warning
                );
                return;
            }

            if (this.MRPRangeFrom < 0 || this.MRPRangeTo < 0)
            {
                // Each side is checked on its own: -5 with null reaches this warning, while null
                // with null passes.
                WindowsHelper.ShowMessage(
                    "MRP value can not be negative.",
                    MessageBoxIcon.Warning
                );
                return;
            }

            if (this.RSPRangeFrom < 0 || this.RSPRangeTo < 0)
            {
                WindowsHelper.ShowMessage(
                     "RSP value can not be negative.",
                    MessageBoxIcon.Warning
                );
                return;
            }
            // Search Items

            // Prepare Parameters for Procedure Call

            int isExactSearch; // = 0 Partial Search, = 1 Exact Search
            // The procedure expects 0 for a partial match and 1 for an exact match.
            if (_isExactSearch)
                isExactSearch = 1;
            else
                isExactSearch = 0;

            int LoadQtyFromDoc;
            if (_isPopulateQTYFromSelectedDocument)
                LoadQtyFromDoc = 1;
            else
                LoadQtyFromDoc = 0;

            // Writes the field directly, so an empty type becomes null for the procedure without
            // raising DocumentTypeDisplay.
            _documentTypeDisplay = _documentTypeDisplay == "" ? null : _documentTypeDisplay;
            // This local hides the binding-source field of the same name for the rest of the
            // method, which is why the combo is reached through the NegativeStockMethod property.
            // Any, in any letter case, becomes null, and other choices such as Warn pass through
            // as written.
            string _negativeStockMethod;
            if (DBValueToCLRConverter.ToString(((DataRowView)NegativeStockMethod.Current).Row["NegativeStockMethod"], "").ToUpper() == "ANY")
                _negativeStockMethod = null;
            else
                _negativeStockMethod = DBValueToCLRConverter.ToString(((DataRowView)NegativeStockMethod.Current).Row["NegativeStockMethod"], "");

            // Maps the combo code to a nullable flag: 1 (Any) gives null and 2 (Yes) gives 1. Any
            // other value gives 0, including 3 (No) and a conversion that falls back to 0. Current
            // is never null here because BindToDomainModels moves the source to its first row.
            int? _isInventoryItem;
            if (DBValueToCLRConverter.ToInt(((DataRowView)IsInventoryItem.Current).Row["IsInventoryItem"], 0) == 1)
                _isInventoryItem = null;
            else if (DBValueToCLRConverter.ToInt(((DataRowView)IsInventoryItem.Current).Row["IsInventoryItem"], 0) == 2)
                _isInventoryItem = 1;
            else
                _isInventoryItem = 0;

            // Equals 1 only when the tax name is exactly Non Taxable. Any other name, empty or
            // null, gives 0, and the name itself is passed as well.
            int _isTaxable;
            if (_taxName == "Non Taxable")
                _isTaxable = 1;
            else
                _isTaxable = 0;

            // If Search Critrea is not specified by User - Warn the User
            if (string.IsNullOrEmpty(DivisionId) && string.IsNullOrEmpty(SectionId)
                && string.IsNullOrEmpty(DepartmentId) && string.IsNullOrEmpty(ArticleId)
                && string.IsNullOrEmpty(Cat1) && string.IsNullOrEmpty(Cat2)
                && string.IsNullOrEmpty(Cat3) && string.IsNullOrEmpty(Cat4)
                && string.IsNullOrEmpty(Cat4) && string.IsNullOrEmpty(Cat5)
                && string.IsNullOrEmpty(Cat6) && string.IsNullOrEmpty(Cat7)
                && string.IsNullOrEmpty(Cat8) && string.IsNullOrEmpty(Cat3)
                && isExactSearch == 0 && MRPRangeFrom == null
                && MRPRangeTo == null && RSPRangeFrom == null
                && RSPRangeTo == null && string.IsNullOrEmpty(DocumentTypeDisplay)
                && DocumentId == null && LoadQtyFromDoc == 0 
                && string.IsNullOrEmpty(BarCode) && _isInventoryItem == null && 
                _negativeStockMethod == null && string.IsNullOrEmpty(UnitOfMeasurement) 
                && string.IsNullOrEmpty(TaxName))
            {
                // Reached only when every criterion is blank or at its Any default. The question
                // defaults to No and answering No stops the search, so loading every item needs an
                // explicit Yes.
                if (WindowsHelper.ShowMessage(
                    "You have not specified any Search Criteria.\n\r" +
                    "This will result in loading of all Items and might take some time.\n\r" +
                    "Do you want to proceed? ", MessageBoxIcon.Question,
                    MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button2) == DialogResult.No)
                    return;
            }

            // Check if atleast 1-documnet is selected

            if (!string.IsNullOrEmpty(_documentTypeDisplay) && DocumentId == null)
            {
                // Blocks a search where a document type is chosen but DocumentId is still null, as
                // happens right after a type change clears it.
                WindowsHelper.ShowMessage(
                    "Document type is selected but no document is selected. Search is not possible.",
                    MessageBoxIcon.Warning
                );
                return;
            }

            // Get Item List from Stored Procedure

            _itemSelection.LoadItems(_divisionId, _sectionId, _departmentId, _articleId, _cat1, _cat2, 
                _cat3, _cat4, _cat5, _cat6, _cat7, _cat8, isExactSearch, _MRPRangeFrom, _MRPRangeTo, 
                _RSPRangeFrom, _RSPRangeTo, _documentTypeDisplay, _documentId, LoadQtyFromDoc, 
                _barCode, _isInventoryItem, _negativeStockMethod, _unitOfMeasurement, 
                _taxName, _isTaxable);
                        
            // The count is read from the model's table after the load, and the grid sees the same
            // rows through Items.
            SearchedItemCount = _itemSelection.SelectedItems.Rows.Count;
        }

        /// <summary>
        /// Resets the hierarchy and category criteria through their properties so bound controls
        /// refresh. Advanced criteria, results and the _lastSelected fields are left alone.
        /// </summary>
        public void ClearBasicCriteria()
        {
            DivisionName = string.Empty;
            DivisionId = string.Empty;
            
            SectionName = string.Empty;
            SectionId = string.Empty;
            
            DepartmentName = string.Empty;
            DepartmentId = string.Empty;
            
            ArticleName = string.Empty;
            ArticleId = string.Empty;
            
            Cat1 = string.Empty;
            Cat2 = string.Empty;
            Cat3 = string.Empty;
            Cat4 = string.Empty;
            Cat5 = string.Empty;
            Cat6 = string.Empty;
            Cat7 = string.Empty;
            Cat8 = string.Empty;
        }

        /// <summary>
        /// Clears the ranges and text criteria, then moves each combo back to its first row: Any,
        /// Any and the empty document type.
        /// </summary>
        public void ClearAdvancedCriteria()
        {

            MRPRangeFrom = null;
            MRPRangeTo = null;
            RSPRangeFrom = null;
            RSPRangeTo = null;
            DocumentNumber = string.Empty;
            BarCode = string.Empty;
            UnitOfMeasurement = string.Empty;
            IsPopulateItemQuantityFromSelectedDocument = false;
            DocumentTypeDisplay = string.Empty;
            _negativeStockMethod.MoveFirst();
            _isInventoryItem.MoveFirst();
            // Whenever this move raises CurrentChanged, _documentType_CurrentChanged also clears
            // DocumentNumber and DocumentId.
            _documentType.MoveFirst();
        }

        /// <summary>
        /// Empties the model's results and every property that describes them. Criteria stay as
        /// they are for the next search.
        /// </summary>
        public void ClearItems()
        {
            _itemSelection.ClearItems();

            SearchedDivisionName = string.Empty;
            SearchedSectionName = string.Empty;
            SearchedDepartmentName = string.Empty;
            SearchedArticleId = string.Empty;
            SearchedArticleName = string.Empty;

            SearchedItemCount = 0;
            SelectedItemCount = 0;
            TotalSelectedQty = 0;
            SelectedBarcode = string.Empty;
        }

        /// <summary>
        /// Decides how a row counts as chosen, counts the chosen rows, then hands them on in bulk
        /// or one at a time. That count goes out as MaxLength on every event.
        /// </summary>
        public void PopulateItems()
        {
            string populateBy;
            int selectedRowCount = 0;
            string warningMessage = "";
            SuccessCount = 0;
            FailedCount = 0;
            
            // When an editable EntryQty column exists, a positive quantity marks a row as chosen;
            // otherwise the Selected flag does. For example, quantities 2, 0 and 3 give two chosen
            // rows.
            if (_itemSelection.SelectedItems.Columns.Contains("EntryQty"))
            {
                if (_itemSelection.CanEditColumn("SelectedItems", "EntryQty"))
                {
                    // The filter counts rows whose EntryQty is above zero, and rows with a null
                    // quantity do not match.
                    selectedRowCount = _itemSelection.SelectedItems.Select("EntryQty > 0").Length;
                    populateBy = "ENTRYQTY";
                    if (!(selectedRowCount > 0))
                    {
                        warningMessage = "Give quantity value to proceed.";
                    }
                }
                else
                {     
	                selectedRowCount = _itemSelection.SelectedItems.Select("Selected = 1").Length;
                    populateBy = "SELECTED";
                    if(!(selectedRowCount > 0))
                    {
                        warningMessage = "Select item row to proceed.";
                    }
                }
            }
            else
            {
                // Without an EntryQty column no warning text is set. When no row is selected the
                // method then continues: bulk mode sends an empty table, and row mode raises no
                // events.
                selectedRowCount = _itemSelection.SelectedItems.Select("Selected = 1").Length;
                populateBy = "SELECTED";
            }

            // Shows the warning and stops only when nothing is chosen and one of the branches
            // above set a message.
            if (!(selectedRowCount > 0))
            {
                if (!string.IsNullOrEmpty(warningMessage))
                {
                    WindowsHelper.ShowMessage(warningMessage, MessageBoxIcon.Warning);
                    return;
                }
            }

            // In bulk mode, one event carries a table of the chosen rows; the whole result is then
            // cleared whether or not the receiver took them. Rows with quantities are kept one for
            // one, while a barcode-only selection is made distinct.
            if (_populateAllAtOnce)
            {
                // Filters the table's DefaultView to the chosen rows so that ToTable copies only
                // those.
                DataView dv = _itemSelection.SelectedItems.DefaultView;
                if (populateBy == "SELECTED")
                    dv.RowFilter = "Selected = 1";
                if (populateBy == "ENTRYQTY")
                    dv.RowFilter = "EntryQty > 0";

                // Populate to BarcodeGrid
                PopulateAllItemEventArgs e = null;
                if (populateBy == "ENTRYQTY")
                {
                    // Keeps duplicates: barcodes A, A and B with quantities 2, 1 and 5 go out as
                    // three rows, and MaxLength is 3.
                    e = new PopulateAllItemEventArgs(dv.ToTable(false, new string[] { "Barcode", "EntryQty" }));
                    e.MaxLength = selectedRowCount;
                    GlobalEventArgs args = new GlobalEventArgs(e);
                    OnPopulatingSelectedItem(this, args);
                }
                if (populateBy == "SELECTED")
                {
                    // The true argument makes the copy distinct. Selected barcodes A, A and B go
                    // out as two rows, while MaxLength stays 3, the count before merging.
                    e = new PopulateAllItemEventArgs(dv.ToTable(true, new string[] { "Barcode" }));
                    e.MaxLength = selectedRowCount;
                    GlobalEventArgs args = new GlobalEventArgs(e);
                    OnPopulatingSelectedItem(this, args);
                }

                // Cleared in every case after the event, and nothing from the receiver is read
                // back.
                _itemSelection.ClearItems();
            }
            else
            {
                // Applies the same chosen test as the count above, raises one event per chosen row
                // and reads the outcome from the args the receiver filled in.
                foreach (DataRow selecteditem in _itemSelection.SelectedItems.Rows)
                {
                    // In SELECTED mode an unset or null flag converts to 0 and the row is skipped.
                    // In ENTRYQTY mode, zero, negative and empty quantities are skipped.
                    if(populateBy == "SELECTED")
                        if (DBValueToCLRConverter.ToInt(selecteditem["Selected"], 0) == 0)
                            continue;
                    if(populateBy == "ENTRYQTY")
                        if (DBValueToCLRConverter.ToDecimal(selecteditem["EntryQty"], 0) <= 0)
                            continue;

                    PopulateItemEventArgs e = new PopulateItemEventArgs(selecteditem);
                    // Every row's event carries the same total chosen count, not the row's
                    // position.
                    e.MaxLength = selectedRowCount;
                    GlobalEventArgs args = new GlobalEventArgs(e);

                    OnPopulatingSelectedItem(this, args);
                    // On success the row is counted and handed to the model's ClearItem. On
                    // failure it stays in the table with the receiver's ErrorReason as its
                    // RowError.
                    if (e.IsPopulationSuccessful)
                    {
                        SuccessCount = SuccessCount + 1;
                        _itemSelection.ClearItem(selecteditem);
                    }
                    else
                    {
                        selecteditem.RowError = e.ErrorReason;
                        FailedCount = FailedCount + 1;
                    }
                }
            }
            // Commits the edits made during this run in both modes, so the rows end with no
            // pending changes.
            _itemSelection.SelectedItems.AcceptChanges();
        }

        /// <summary>
        /// Needs a Selected column, which exists when MarkAllButtonVisible is true. The count is
        /// read back with a filter, so ten rows give 10.
        /// </summary>
        public void MarkAll()
        {
            foreach (DataRow selecteditem in _itemSelection.SelectedItems.Rows)
            {
                selecteditem["Selected"] = true;
            }
            SelectedItemCount = _itemSelection.SelectedItems.Select("Selected = 1").Length;
        }

        /// <summary>
        /// Sets the count to zero without querying, because every row has just been unmarked.
        /// </summary>
        public void UnMarkAll()
        {
            foreach (DataRow selecteditem in _itemSelection.SelectedItems.Rows)
            {
                selecteditem["Selected"] = false;
            }
            SelectedItemCount = 0;
        }

        /// <summary>
        /// Runs the import dialog modally, then tears down the form and the presenter. No result is
        /// read here; imported rows reach HandleBarcodeImported when the broker delivers
        /// BarcodeImported.
        /// </summary>
        public void ImportItemFromFile()
        {
            ImportBarcodeFromTextPresenter presenter = new ImportBarcodeFromTextPresenter(false);
            Form f = WindowsHelper.LoadControlInForm(presenter.UI, "Import Barcode From File", false);
            // The fixed border stops the dialog from being resized, and ShowDialog blocks until
            // the user closes it.
            f.FormBorderStyle = FormBorderStyle.FixedSingle;
            f.ShowDialog();

            // The control is unloaded from the form before the form is disposed, and the presenter
            // is disposed after that.
            WindowsHelper.UnloadControlFromForm(f, presenter.UI);
            f.Dispose(); f = null;
            presenter.Dispose(); presenter = null;
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Returns the chosen path, or an empty string if the dialog is cancelled. RestoreDirectory
        /// puts the working directory back after browsing.
        /// </summary>
        private string GetFileToFetchBarcode()
        {
            string filePath = string.Empty;
            OpenFileDialog fileSelector = new OpenFileDialog();
            fileSelector.Title = "Select File";
            fileSelector.InitialDirectory = @"c:\";
            fileSelector.RestoreDirectory = true;
            if (fileSelector.ShowDialog() == DialogResult.OK)
            {
                filePath = fileSelector.FileName;
            }

            return filePath;
        }

        /// <summary>
        /// Writes one barcode per line into the application log folder, naming the file after the
        /// source file plus _Error.txt, so stock.csv gives stock_Error.txt. An existing file of
        /// that name is overwritten, and every ArrayList element must be a string or the array
        /// conversion throws.
        /// </summary>
        private void CreateFileWithInvalidBarcodes(string filePath, ArrayList invalidBarcodes)
        {
            // Get File Name
            string fileNameWithoutExt = Path.GetFileNameWithoutExtension(filePath);
            // Get Directory path
            string directoryPath = Path.GetDirectoryName(filePath);
            // Build Array of Invalid Barcodes
            string[] barcodes = (string[])invalidBarcodes.ToArray(typeof(string));
            // Create Full Path with file name
            string errorFilePath = Path.Combine(VeldeBex.AppContext.ApplicationLogPath, fileNameWithoutExt + "_Error.txt");
            // Save Error File
            File.WriteAllLines(errorFilePath, barcodes);
            // Display message to user
            WindowsHelper.ShowMessage(string
                .Format("Some barcodes are not valid. Refer file '{0}' for details.", errorFilePath),
                MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Processes an imported table row by row and writes each outcome into that row's Remarks
        /// column instead of stopping at the first bad row.
        /// </summary>
        private void HandleBarcodeImported(object sender, GlobalEventArgs e)
        {
            BarcodeImportedEventArgs a = (BarcodeImportedEventArgs)e.EventData;

            // Without a mapped barcode column no row can be loaded, so the whole batch is refused
            // with one error.
            if (!a.IsBarcodeColumnMapped)
            {
                WindowsHelper.ShowMessage("Barcode column is not specified. Items can not be loaded.",
                                            MessageBoxIcon.Error, MessageBoxButtons.OK);
                return;
            }

            foreach (DataRow row in a.ImportedBarcodes.Rows)
            {
                try
                {
                    string barcode = DBValueToCLRConverter.ToString(row["Barcode"], "");

                    // Clears any earlier remark so each run starts fresh. The stored DBNull
                    // becomes an empty string when text is appended, giving for example Invalid
                    // quantity. with a leading space.
                    row["Remarks"] = null;

                    decimal? qty = null;
                    if (a.IsQuantityColumnMapped)
                    {
                        decimal temp;
                        // Parsing uses the current culture. An unparseable quantity, such as abc
                        // or an empty cell, marks the row and skips it without loading.
                        if (!decimal.TryParse(DBValueToCLRConverter.ToString(row["Quantity"], ""), out temp))
                        {
                            row["Remarks"] += " Invalid quantity.";
                            continue;
                        }
                        qty = temp;
                    }


                    // Rate follows the same rule as quantity. A row with a bad quantity never
                    // reaches this check, so at most one parse remark is written per row.
                    decimal? rate = null;
                    if (a.IsRateColumnMapped)
                    {
                        decimal temp;
                        if (!decimal.TryParse(DBValueToCLRConverter.ToString(row["Rate"], ""), out temp))
                        {
                            row["Remarks"] += " Invalid rate.";
                            continue;
                        }
                        rate = temp;
                    }

                    string errorCode = string.Empty;
                    // Loads one barcode, trimmed of spaces, with any mapped quantity and rate;
                    // unmapped ones pass null. A non-empty errorCode means the model rejected the
                    // barcode, and the row is only annotated.
                    _itemSelection.LoadItems(barcode.Trim(), a.IsQuantityColumnMapped ? qty : null, a.IsRateColumnMapped ? rate : null, out errorCode);

                    if (!string.IsNullOrEmpty(errorCode))
                        row["Remarks"] += " Invalid barcode.";
                }
                catch (Exception ex)
                {
                    // An exception from one row is recorded on that row, and the loop moves on to
                    // the next.
                    row["Remarks"] += " " + ex.Message + ".";
                }
            }
        }

        #endregion

        #region PresentationModelBase Overrides

        /// <summary>
        /// Both mark buttons depend on whether the result table has a Selected column, which
        /// BindToDomainModels fixes once.
        /// </summary>
        public bool MarkAllButtonVisible
        {
            get { return _selectionPresent; }
        }

        public bool UnMarkAllButtonVisible
        {
            get { return _selectionPresent; }
        }

        /// <summary>
        /// Comes straight from the constructor flag and never changes afterwards.
        /// </summary>
        public bool IsDocumentTabEnabled
        {
            get { return _isAdvanceSearchApplicable; }
        }

        /// <summary>
        /// Prepares the model's result table for the grid. It attaches handlers, tags display
        /// properties on the table and columns, sets the column order, fills the combo sources and
        /// finally binds the grid.
        /// </summary>
        protected override void BindToDomainModels()
        {
            if (_itemSelection == null)
                return;

            // Handlers are attached before any DataSource is set, so a CurrentChanged raised while
            // the sources are filled reaches them.
            _itemSelection.PropertyChanged += _itemSelection_PropertyChanged;
            _items.CurrentChanged += _items_CurrentChanged;
            _documentType.CurrentChanged += _documentType_CurrentChanged;

            Utilities.AddTableProperty(_itemSelection.SelectedItems,
                        ExtendedTableProperties.EditOnRequestOff, true);
            
            _selectionPresent = _itemSelection.SelectedItems.Columns.Contains("Selected");
            
            // The Selected column is tagged to be treated as a boolean, which is what MarkAll and
            // UnMarkAll write into it.
            if (_selectionPresent)
                Utilities.AddColumnProperty(_itemSelection.SelectedItems, "Selected",
                        ExtendedColumnProperties.ForceBoolean, true);

            // Each column the model does not allow editing in SelectedItems is tagged read-only
            // for the grid.
            foreach (DataColumn dc in _itemSelection.SelectedItems.Columns)
            {
                if (!_itemSelection.CanEditColumn("SelectedItems",dc.ColumnName))
                    Utilities.AddColumnProperty(dc,
                        ExtendedColumnProperties.ReadOnly, true);
            }

            // Sets the base column order. If a Selected column exists it moves to 0, shifting
            // these to 1 through 6, so EntryRate goes to 7 and EntryQty to 8; otherwise they go to
            // 6 and 7. These six columns must exist, because a missing name returns null and
            // SetOrdinal then throws.
            _itemSelection.SelectedItems.Columns["Barcode"].SetOrdinal(0);
            _itemSelection.SelectedItems.Columns["ItemName"].SetOrdinal(1);
            _itemSelection.SelectedItems.Columns["MRP"].SetOrdinal(2);
            _itemSelection.SelectedItems.Columns["RSP"].SetOrdinal(3);
            _itemSelection.SelectedItems.Columns["SaleFactor"].SetOrdinal(4);
            _itemSelection.SelectedItems.Columns["VatDesc"].SetOrdinal(5);

            if (_itemSelection.SelectedItems.Columns.Contains("Selected"))
            {
                _itemSelection.SelectedItems.Columns["Selected"].SetOrdinal(0);
                if (_itemSelection.SelectedItems.Columns.Contains("EntryRate"))
                    _itemSelection.SelectedItems.Columns["EntryRate"].SetOrdinal(7);
                if (_itemSelection.SelectedItems.Columns.Contains("EntryQty"))
                    _itemSelection.SelectedItems.Columns["EntryQty"].SetOrdinal(8);
            }
            else
            {
                if (_itemSelection.SelectedItems.Columns.Contains("EntryRate"))
                    _itemSelection.SelectedItems.Columns["EntryRate"].SetOrdinal(6);
                if (_itemSelection.SelectedItems.Columns.Contains("EntryQty"))
                    _itemSelection.SelectedItems.Columns["EntryQty"].SetOrdinal(7);
            }

            // Captions, widths and visibility are stored as extended column properties for the
            // grid to read, and widths are percentages.
            Utilities.AddColumnProperty(_itemSelection.SelectedItems, "ItemName",
                    ExtendedColumnProperties.Caption, "Item Name");

            Utilities.AddColumnProperty(_itemSelection.SelectedItems, "Barcode",
                    ExtendedColumnProperties.Caption, "Barcode");

            Utilities.AddColumnProperty(_itemSelection.SelectedItems, "IsInventoryItem",
                    ExtendedColumnProperties.Caption, "Inventory Item");

            Utilities.AddColumnProperty(_itemSelection.SelectedItems, "MRP",
                    ExtendedColumnProperties.Caption, "MRP");

            Utilities.AddColumnProperty(_itemSelection.SelectedItems, "VatDesc",
                    ExtendedColumnProperties.Caption, "VAT Description");

            Utilities.AddColumnProperty(_itemSelection.SelectedItems, "SaleFactor",
                    ExtendedColumnProperties.Caption, "Sale Factor");

            if (_itemSelection.SelectedItems.Columns.Contains("EntryQty"))
                Utilities.AddColumnProperty(_itemSelection.SelectedItems, "EntryQty",
                    ExtendedColumnProperties.Caption, "Qty.");

            if (_itemSelection.SelectedItems.Columns.Contains("EntryRate"))
                Utilities.AddColumnProperty(_itemSelection.SelectedItems, "EntryRate",
                    ExtendedColumnProperties.Caption, "Rate");

            if (_itemSelection.SelectedItems.Columns.Contains("Selected"))
                Utilities.AddColumnProperty(_itemSelection.SelectedItems, "Selected",
                    ExtendedColumnProperties.Caption, "Select");

            if (_itemSelection.SelectedItems.Columns.Contains("Selected"))
                Utilities.AddColumnProperty(_itemSelection.SelectedItems, "Selected",
                    ExtendedColumnProperties.WidthInPercentage, 7);

            if (_itemSelection.SelectedItems.Columns.Contains("EntryQty"))
                Utilities.AddColumnProperty(_itemSelection.SelectedItems, "EntryQty",
                    ExtendedColumnProperties.WidthInPercentage, 8);

            Utilities.AddColumnProperty(_itemSelection.SelectedItems, "ItemName",
                    ExtendedColumnProperties.WidthInPercentage, 25);

            Utilities.AddColumnProperty(_itemSelection.SelectedItems, "Barcode",
                    ExtendedColumnProperties.WidthInPercentage, 10);

            Utilities.AddColumnProperty(_itemSelection.SelectedItems, "MRP",
                    ExtendedColumnProperties.WidthInPercentage, 15);

            Utilities.AddColumnProperty(_itemSelection.SelectedItems, "RSP",
                    ExtendedColumnProperties.WidthInPercentage, 15);

            Utilities.AddColumnProperty(_itemSelection.SelectedItems, "VATDesc",
                    ExtendedColumnProperties.WidthInPercentage, 15);

            Utilities.AddColumnProperty(_itemSelection.SelectedItems, "SaleFactor",
                    ExtendedColumnProperties.WidthInPercentage, 12);
            

            // Hides the identifier, hierarchy, alias and spare description and number columns from
            // the grid. They stay in the rows that _items_CurrentChanged reads.
            Utilities.AddColumnProperty(_itemSelection.SelectedItems, "ItemId",
                    ExtendedColumnProperties.Visible, false);

            Utilities.AddColumnProperty(_itemSelection.SelectedItems, "Division",
                    ExtendedColumnProperties.Visible, false);

            Utilities.AddColumnProperty(_itemSelection.SelectedItems, "Section",
                    ExtendedColumnProperties.Visible, false);

            Utilities.AddColumnProperty(_itemSelection.SelectedItems, "Department",
                    ExtendedColumnProperties.Visible, false);

            Utilities.AddColumnProperty(_itemSelection.SelectedItems, "ArticleId",
                    ExtendedColumnProperties.Visible, false);

            Utilities.AddColumnProperty(_itemSelection.SelectedItems, "Article",
                    ExtendedColumnProperties.Visible, false);

            Utilities.AddColumnProperty(_itemSelection.SelectedItems, "IsInventoryItem",
                    ExtendedColumnProperties.Visible, false);

            Utilities.AddColumnProperty(_itemSelection.SelectedItems, "EntryRate",
                    ExtendedColumnProperties.Visible, false);

            Utilities.AddColumnProperty(_itemSelection.SelectedItems, "Desc1",
                    ExtendedColumnProperties.Visible, false);

            Utilities.AddColumnProperty(_itemSelection.SelectedItems, "Desc2",
                    ExtendedColumnProperties.Visible, false);

            Utilities.AddColumnProperty(_itemSelection.SelectedItems, "Desc3",
                    ExtendedColumnProperties.Visible, false);

            Utilities.AddColumnProperty(_itemSelection.SelectedItems, "Desc4",
                    ExtendedColumnProperties.Visible, false);

            Utilities.AddColumnProperty(_itemSelection.SelectedItems, "Desc5",
                    ExtendedColumnProperties.Visible, false);

            Utilities.AddColumnProperty(_itemSelection.SelectedItems, "Desc6",
                    ExtendedColumnProperties.Visible, false);

            Utilities.AddColumnProperty(_itemSelection.SelectedItems, "NUM1",
                    ExtendedColumnProperties.Visible, false);

            Utilities.AddColumnProperty(_itemSelection.SelectedItems, "NUM2",
                    ExtendedColumnProperties.Visible, false);

            Utilities.AddColumnProperty(_itemSelection.SelectedItems, "NUM3",
                    ExtendedColumnProperties.Visible, false);

            Utilities.AddColumnProperty(_itemSelection.SelectedItems, "DivisionAlias",
                    ExtendedColumnProperties.Visible, false);

            Utilities.AddColumnProperty(_itemSelection.SelectedItems, "SectionAlias",
                    ExtendedColumnProperties.Visible, false);

            Utilities.AddColumnProperty(_itemSelection.SelectedItems, "DepartmentAlias",
                    ExtendedColumnProperties.Visible, false);

            // Gives EntryQty the application's quantity number format.
            Utilities.AddColumnProperty(_itemSelection.SelectedItems, "EntryQty",
                    ExtendedColumnProperties.Format, VeldeBex.AppContext.NumberFormatQuantity);


            //DataGrid Current Row Pointer
            Utilities.AddTableProperty(_itemSelection.SelectedItems, 
                ExtendedTableProperties.CurrentRowPointer, true);
            
            // Each combo source gets its fixed table and moves to row 0, so Current is never null
            // when SearchItems casts it.
            _negativeStockMethod.DataSource = BuildNegativeStockMethodDatatable();
            _negativeStockMethod.MoveFirst();
            _isInventoryItem.DataSource = BuildInventoryItemDatatable();
            _isInventoryItem.MoveFirst();
            _documentType.DataSource = BuildDocumentTypeDatatable();
            _documentType.MoveFirst();

            // Bound last, after the table's properties and column order are final.
            _items.DataSource = _itemSelection.SelectedItems;
        }

        /// <summary>
        /// Detaches the handlers and disposes the model. The null guard makes a second call do
        /// nothing.
        /// </summary>
        protected override void UnbindFromDomainModels()
        {
            if (_itemSelection == null)
                return;

            _itemSelection.PropertyChanged -= _itemSelection_PropertyChanged;
            _items.CurrentChanged -= _items_CurrentChanged;
            _documentType.CurrentChanged -= _documentType_CurrentChanged;

            _itemSelection.Dispose();
            _itemSelection = null;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Relays each model property change under the same name, so a view bound to this
        /// presentation hears about model changes.
        /// </summary>
        private void _itemSelection_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e.PropertyName);
        }

        /// <summary>
        /// Refreshes the current row's details and the selection summary. The counts are recomputed
        /// only when the current row changes, not on each cell edit.
        /// </summary>
        private void _items_CurrentChanged(object sender, EventArgs e)
        {
            if (_items.Current != null)
            {
                DataRow dr = ((DataRowView)_items.Current).Row;
                SearchedDivisionName = DBValueToCLRConverter.ToString(dr["Division"], "");
                SearchedSectionName = DBValueToCLRConverter.ToString(dr["Section"], "");
                SearchedDepartmentName = DBValueToCLRConverter.ToString(dr["Department"], "");
                SearchedArticleName = DBValueToCLRConverter.ToString(dr["Article"], "");
                SearchedArticleId = DBValueToCLRConverter.ToString(dr["ArticleId"], "");
                SelectedBarcode = DBValueToCLRConverter.ToString(dr["Barcode"], "");

                if (_itemSelection.SelectedItems.Columns.Contains("EntryQty"))
                {
                    if (_itemSelection.CanEditColumn("SelectedItems", "EntryQty"))
                    {
                        // Counts rows with a positive quantity and sums EntryQty across all rows.
                        // An empty table or an all-null column sums to DBNull, which becomes 0,
                        // and quantities 2, 0 and 3 give 2 rows and 5 in total.
                        SelectedItemCount = _itemSelection.SelectedItems.Select("EntryQty > 0").Length;
                        TotalSelectedQty = DBValueToCLRConverter.ToDecimal(_itemSelection.SelectedItems.Compute("SUM(EntryQty)", ""),0);
                    }
                    else
                    {
                        SelectedItemCount = _itemSelection.SelectedItems.Select("Selected = 1").Length;
                    }
                }
                else
                {
                    SelectedItemCount = _itemSelection.SelectedItems.Select("Selected = 1").Length;
                }
            }
            else
            {
                // With no current row, only the barcode is cleared, and the searched names keep
                // their last values.
                SelectedBarcode = string.Empty;
            }

        }

        /// <summary>
        /// Copies the code from the DocumentType column, for example PUR rather than Purchase. It
        /// drops any picked document, because that document belonged to the previous type.
        /// </summary>
        private void _documentType_CurrentChanged(object sender, EventArgs e)
        {
            if (_documentType.Current != null)
            {
                DocumentTypeDisplay = DBValueToCLRConverter.ToString(((DataRowView)_documentType.Current).Row["DocumentType"],"");
                DocumentNumber = null;
                DocumentId = null;

            }
        }
        
        #endregion

        /// <summary>
        /// Fixed choices for the negative-stock filter. Any must stay first, because the combo is
        /// moved to row 0 as its default and SearchItems maps Any to null.
        /// </summary>
        private DataTable BuildNegativeStockMethodDatatable()
        {
            dtblNegativeStockMethod = new DataTable();
            dtblNegativeStockMethod.Columns.Add("NegativeStockMethod");
            DataRow r = dtblNegativeStockMethod.NewRow();
            r["NegativeStockMethod"] = "Any";
            dtblNegativeStockMethod.Rows.Add(r);
            r = dtblNegativeStockMethod.NewRow();
            r["NegativeStockMethod"] = "Ignore";
            dtblNegativeStockMethod.Rows.Add(r);
            r = dtblNegativeStockMethod.NewRow();
            r["NegativeStockMethod"] = "Warn";
            dtblNegativeStockMethod.Rows.Add(r);
            r = dtblNegativeStockMethod.NewRow();
            r["NegativeStockMethod"] = "Stop";
            dtblNegativeStockMethod.Rows.Add(r);
            r = dtblNegativeStockMethod.NewRow();
            r["NegativeStockMethod"] = "Policy";
            dtblNegativeStockMethod.Rows.Add(r);
            return dtblNegativeStockMethod;
        }

        /// <summary>
        /// Codes are stored as text in an untyped column and converted by SearchItems: 1 for Any, 2
        /// for Yes and 3 for No.
        /// </summary>
        private DataTable BuildInventoryItemDatatable()
        {
            dtblInventoryItem = new DataTable();
            dtblInventoryItem.Columns.Add("IsInventoryItem");
            dtblInventoryItem.Columns.Add("IsInventoryItemDisplay");
            DataRow r = dtblInventoryItem.NewRow();
            r["IsInventoryItem"] = "1";
            r["IsInventoryItemDisplay"] = "Any";
            dtblInventoryItem.Rows.Add(r);
            r = dtblInventoryItem.NewRow();
            r["IsInventoryItem"] = "2";
            r["IsInventoryItemDisplay"] = "Yes";
            dtblInventoryItem.Rows.Add(r);
            r = dtblInventoryItem.NewRow();
            r["IsInventoryItem"] = "3";
            r["IsInventoryItemDisplay"] = "No";
            dtblInventoryItem.Rows.Add(r);
            return dtblInventoryItem;
        }

        /// <summary>
        /// The first row is empty, so the default selection applies no document filter and
        /// LookupDocument does nothing. The other rows pair a code sent to the procedure with its
        /// display text.
        /// </summary>
        private DataTable BuildDocumentTypeDatatable()
        {
            dtblDocumentType = new DataTable();
            dtblDocumentType.Columns.Add("DocumentType");
            dtblDocumentType.Columns.Add("DocumentTypeDisplay");

            DataRow r = dtblDocumentType.NewRow();
            r["DocumentType"] = "";
            r["DocumentTypeDisplay"] = "";
            dtblDocumentType.Rows.Add(r);

            r = dtblDocumentType.NewRow();
            r["DocumentType"] = "GRT";
            r["DocumentTypeDisplay"] = "GRT";
            dtblDocumentType.Rows.Add(r);

            r = dtblDocumentType.NewRow();
            r["DocumentType"] = "GRC";
            r["DocumentTypeDisplay"] = "GRC";
            dtblDocumentType.Rows.Add(r);

            r = dtblDocumentType.NewRow();
            r["DocumentType"] = "PUR";
            r["DocumentTypeDisplay"] = "Purchase";
            dtblDocumentType.Rows.Add(r);

            r = dtblDocumentType.NewRow();
            r["DocumentType"] = "PURRT";
            r["DocumentTypeDisplay"] = "Purchase Return";
            dtblDocumentType.Rows.Add(r);

            r = dtblDocumentType.NewRow();
            r["DocumentType"] = "CONVI";
            r["DocumentTypeDisplay"] = "Conversion In";
            dtblDocumentType.Rows.Add(r);

            r = dtblDocumentType.NewRow();
            r["DocumentType"] = "CONVR";
            r["DocumentTypeDisplay"] = "Conversion Out";
            dtblDocumentType.Rows.Add(r);

            r = dtblDocumentType.NewRow();
            r["DocumentType"] = "MISI";
            r["DocumentTypeDisplay"] = "Miscellaneous In";
            dtblDocumentType.Rows.Add(r);

            r = dtblDocumentType.NewRow();
            r["DocumentType"] = "MISO";
            r["DocumentTypeDisplay"] = "Miscellaneous Out";
            dtblDocumentType.Rows.Add(r);

            r = dtblDocumentType.NewRow();
            r["DocumentType"] = "PKT";
            r["DocumentTypeDisplay"] = "Void Packet (Adhoc)";
            dtblDocumentType.Rows.Add(r);

            return dtblDocumentType;
        }
    }
}
