using System;
using System.Data;
using VeldeBex;
using VeldeBex.FieldTypes;
using VeldeBex.Core;
using VeldeBex.Validation;

using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.PolicyInjection;
using Microsoft.Practices.EnterpriseLibrary.Validation.Integration;
using Microsoft.Practices.EnterpriseLibrary.Validation.Integration.WinForms;
using Microsoft.Practices.Unity;

using FrameworkValidationResults = Microsoft.Practices.EnterpriseLibrary.Validation;
using System.Windows.Forms;

using Publisher = VeldeBex.EventBroker;

using NPOS.Types.StockAudit;
using System.Windows;
using IXLEDEX.StockAudit.Business;

namespace IXLEDEX.StockAudit.UI.Presentation
{
    /// <summary>
    /// Provides a <see cref="NPOS.Types.StockAudit.IStockAuditPlan">StockAuditPlan</see>
    /// object for the UI to work with.
    /// </summary>
    /// <remarks>
    /// The <see cref="NPOS.Types.StockAudit.IStockAuditPlan">IStockAuditPlan</see>
    /// business object is used directly as a <i>model</i> and is bound to
    /// many UI controls.  The property must be defined in <b>IStockAuditPlan</b>
    /// and the corresponding presentation element in the presenter <b>StockAuditPlanPresentation</b>
    /// </remarks>
    public class StockAuditPlanPresentation : PresentationModelBase
    {
        #region Private Fields

        // Domain model is a stock audit plan
        private IStockAuditPlan _stockAuditPlan = null;


        private BindingSource _assortmentBindingSource;

        private string _cat1 = null;
        private string _barcode = null;
        private string _cat2 = null;
        private string _cat3 = null;
        private string _cat4 = null;
        private string _cat5 = null;
        private string _cat6 = null;

        private string _assortmentCriteria = null;

        private UserAction _lastAction = null;

        private int _currentAssortmentId = 0;

        private string _benefitName = string.Empty;
        private string _benefitDescription = string.Empty;

        private int? _divisionId = null;
        private int? _sectionId = null;
        private int? _departmentId = null;
        private int? _articleId = null;
        private int? _articleCode = null;

        private string _divisionName = string.Empty;
        private string _sectionName = string.Empty;
        private string _departmentName = string.Empty;
        private string _articleName = string.Empty;

        private int? _CCode1 = null;
        private int? _CCode2 = null;
        private int? _CCode3 = null;
        private int? _CCode4 = null;
        private int? _CCode5 = null;
        private int? _CCode6 = null;

        private string  _lastSelectedDivision = null;
        private string  _lastSelectedSection = null;
        private string  _lastSelectedDepartment = null;
        private string  _lastSelectedArticle = null;
        private string  _lastSelectedCat1 = null;
        private string  _lastSelectedCat2 = null;
        private string  _lastSelectedCat3 = null;
        private string  _lastSelectedCat4 = null;
        private string  _lastSelectedCat5 = null;
        private string  _lastSelectedCat6 = null;

        private StockAuditPlanCollection.AssortmentListRow  _selectedRow;

        #endregion

        #region Lifetime Methods

        /// <summary>
        /// Initializes a new instance of the <see cref="StockAuditPlanPresentation">StockAuditPlanPresentation</see> class.
        /// </summary>
        /// <param name="stockAuditPlan">
        ///         This is a StockAuditPlan object that is bound directly to controls
        ///         on the user interface in most cases.  It serves as the <i>model</i>
        ///         of the model-view-presenter (MVP) pattern.
        /// </param>
        public StockAuditPlanPresentation(IStockAuditPlan stockAuditPlan)
        {
            _stockAuditPlan = stockAuditPlan;
            this.DisplayName = "Stock Audit Plan";

            //
            // Setup the binding source that the user will manipulate to select filter choices
            //
            _assortmentBindingSource = new BindingSource();
            // The handler is attached before BindToDomainModels sets DataSource. Setting the
            // source moves Current, so the first row's fields and criteria are filled in during
            // construction.
            _assortmentBindingSource.CurrentChanged += new EventHandler(_assortmentBindingSource_CurrentChanged);

            // This must come after the binding source exists, because BindToDomainModels assigns
            // its DataSource.
            BindToDomainModels();
        }

        /// <summary>
        /// Perform actions during the <see cref="Dispose">Dispose</see> method.
        /// </summary>
        protected override void OnDispose()
        {
            // Unbinding runs before base disposal so the plan's PropertyChanged no longer calls
            // into a disposed presenter.
            UnbindFromDomainModels();
            base.OnDispose();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets Stock Audit Plan Code.
        /// </summary>
        public int Id
        {
            // Reads straight through to the plan, so it throws NullReferenceException if no plan
            // was given or the presenter has been unbound.
            get { return _stockAuditPlan.StockAuditPlanCode; }
        }

        /// <summary>
        /// Gets Stock Audit Plan Name.
        /// </summary>
        [VABPropertyValidationRouter(typeof(StockAuditPlanModel), "StockAuditPlanName")]
        public string StockAuditPlanName
        {
            get { return _stockAuditPlan.StockAuditPlanName; }
        }

        /// <summary>
        /// Gets <see cref="System.Windows.Forms.BindingSource">BindingSource</see> object to be used for
        /// binding to the assortments data.
        /// </summary>
        public BindingSource AssortmentsBindingSource
        {
            get { return _assortmentBindingSource; }
        }

        /// <summary>
        /// Selected assortment division name
        /// </summary>
        public string DivisionName
        {
            get
            {
                return _divisionName;
            }
            private set
            {
                _divisionName = value;
                OnPropertyChanged("DivisionName");
            }
        }

        /// <summary>
        /// Selected assortment section name
        /// </summary>
        public string SectionName
        {
            get
            {
                return _sectionName;
            }
            private set
            {
                _sectionName = value;
                OnPropertyChanged("SectionName");
            }
        }

        /// <summary>
        /// Selected assortment department name
        /// </summary>
        public string DepartmentName
        {
            get
            {
                return _departmentName;
            }
            private set
            {
                _departmentName = value;
                OnPropertyChanged("DepartmentName");
            }
        }

        /// <summary>
        /// Selected assortment article
        /// </summary>
        public string ArticleName
        {
            get
            {
                return _articleName;
            }
            private set
            {
                _articleName = value;
                OnPropertyChanged("ArticleName");
            }
        }

        /// <summary>
        /// Selected assortment cat1 value
        /// </summary>
        public string Cat1
        {
            get
            {
                return _cat1;
            }
            private set
            {
                _cat1 = value;
                OnPropertyChanged("Cat1");
            }
        }

        /// <summary>
        /// Selected assortment cat2 value
        /// </summary>
        public string Cat2
        {
            get
            {
                return _cat2;
            }
            private set
            {
                _cat2 = value;
                OnPropertyChanged("Cat2");
            }
        }

        /// <summary>
        /// Selected assortment cat3 value
        /// </summary>
        public string Cat3
        {
            get
            {
                return _cat3;
            }
            private set
            {
                _cat3 = value;
                OnPropertyChanged("Cat3");
            }
        }

        /// <summary>
        /// Selected assortment cat4 value
        /// </summary>
        public string Cat4
        {
            get
            {
                return _cat4;
            }
            private set
            {
                _cat4 = value;
                OnPropertyChanged("Cat4");
            }
        }

        /// <summary>
        /// Selected assortment cat5 value
        /// </summary>
        public string Cat5
        {
            get
            {
                return _cat5;
            }
            private set
            {
                _cat5 = value;
                OnPropertyChanged("Cat5");
            }
        }

        /// <summary>
        /// Selected assortment cat6 value
        /// </summary>
        public string Cat6
        {
            get
            {
                return _cat6;
            }
            private set
            {
                _cat6 = value;
                OnPropertyChanged("Cat6");
            }
        }

        /// <summary>
        /// Gets whether or not the business object has been deleted
        ///</summary>
        public bool IsExtinct
        {
            get { return _stockAuditPlan.IsExtinct; }
        }

        /// <summary>
        /// Gets/Sets a <see cref="System.Boolean">Boolean</see> value indicating whether or not this presentation model is dirty.
        /// </summary>
        public override bool IsDirty
        {
            get
            {
                // Dirty state is read from the domain object. Setting IsDirty only writes the base
                // value and does not change what this getter returns.
                return _stockAuditPlan.IsDirty;
            }
            protected set
            {
               base.IsDirty = value;
            }
        }

        /// <summary>
        /// Gets or sets the assortment criteria.
        /// </summary>
        public string AssortmentCriteria
        {
            get
            {
                return  _assortmentCriteria;
            }
            set
            {
               _assortmentCriteria = value;
               OnPropertyChanged("AssortmentCriteria");
            }
        }

        /// <summary>
        /// Selected assortment barcode
        /// </summary>
        public string Barcode
        {
            get
            {
                return _barcode;
            }
            private set
            {
                _barcode = value;
                OnPropertyChanged("Barcode");
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Gets the stock audit plan matching the criteria.
        /// </summary>
        /// <param name="criteria">
        /// </param>
        public void Get(FilterCriteria criteria)
        {
            // Track what the last data access action was
            _lastAction = new UserAction(UserActions.Read);

            // Loading goes through the shared plan instance, so the same object stays bound and
            // registered.
            _stockAuditPlan.Get(criteria);

			// Raised after the load so bound controls refresh from the newly loaded plan.
			base.OnDataBindingChanged();
        }

        #region Domain Methods

        /// <summary>
        /// Called when the presentation model has been constructed and needs to bind to its corresponding domain model.
        /// </summary>
        protected override void BindToDomainModels()
        {
            // With a null plan, nothing is bound or registered, and the binding source stays
            // empty. The Id and StockAuditPlanName getters would then throw
            // NullReferenceException.
            if (_stockAuditPlan == null)
                return;
            _stockAuditPlan.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(_stockAuditPlan_PropertyChanged);

            // The binding source shows the plan's own Assortments list, so changes the plan makes
            // to it appear in the list without rebinding.
            _assortmentBindingSource.DataSource = _stockAuditPlan.Assortments;

            // Register this Stock Audit Plan as a singleton for use in dependency injection.
            VeldeBex.Unity.Instance.RegisterInstance<IStockAuditPlan>("CurrentStockAuditPlanModelInstance", _stockAuditPlan, new Microsoft.Practices.Unity.ExternallyControlledLifetimeManager());
        }

        /// <summary>
        /// Called when the presentation model is being disposed and it's time to release its binding to the domain model.
        /// </summary>
        protected override void UnbindFromDomainModels()
        {
            if (_stockAuditPlan == null)
                return;

            // Removing a new delegate instance works because delegates compare equal when they
            // wrap the same method on the same target.
            _stockAuditPlan.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(_stockAuditPlan_PropertyChanged);

            // The presenter owns the plan. It disposes it and clears the field, so any later
            // access through the properties throws.
            _stockAuditPlan.Dispose();
            _stockAuditPlan = null;
        }

        /// <summary>
        /// Event handler that forwards property changes of the stock audit plan
        /// to the presentation model.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _stockAuditPlan_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Plan property names are forwarded unchanged. Bound controls only update if the
            // plan's names match properties declared on this presenter.
            OnPropertyChanged(e.PropertyName);
        }

        #endregion

        #endregion

        /// <summary>
        /// Runs whenever the selected assortment row changes. It copies the row's values into the
        /// bound properties and rebuilds the criteria sentence, so the screen always describes the
        /// current row.
        /// </summary>
        private void _assortmentBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            if (_assortmentBindingSource.Current != null)
            {
                // The cast assumes every item in the binding source is a DataRowView over a
                // StockAuditPlanAssortmentRow. Any other list bound as DataSource throws
                // InvalidCastException here.
                StockAuditPlanCollection.StockAuditPlanAssortmentRow assortment = (StockAuditPlanCollection.StockAuditPlanAssortmentRow)((DataRowView)_assortmentBindingSource.Current).Row;

                //
                // Set current field values.
                //

                this.DivisionName = assortment.IsDivisionNull() ? "" : assortment.Division;
                this.SectionName = assortment.IsSectionNull() ? "" : assortment.Section;
                this.DepartmentName = assortment.IsDepartmentNull() ? "" : assortment.Department;
                this.ArticleName = assortment.IsArticleNull() ? "" : assortment.Article;
                this.Barcode = assortment.IsBarCodeNull() ? "" : assortment.BarCode;
                string itemId = assortment.IsItemIdNull() ? "" : assortment.ItemId;
                this.Cat1 = assortment.IsCAT1Null() ? "" : assortment.CAT1;
                this.Cat2 = assortment.IsCAT2Null() ? "" : assortment.CAT2;
                this.Cat3 = assortment.IsCAT3Null() ? "" : assortment.CAT3;
                this.Cat4 = assortment.IsCAT4Null() ? "" : assortment.CAT4;
                this.Cat5 = assortment.IsCAT5Null() ? "" : assortment.CAT5;
                this.Cat6 = assortment.IsCAT6Null() ? "" : assortment.CAT6;

                // Passes the just-assigned property values rather than re-reading the row, so the
                // sentence and the displayed fields match.
                BuildAssortmentCriteria(this.DivisionName, this.SectionName, this.DepartmentName, this.ArticleName,
                                        this.Cat1, this.Cat2, this.Cat3, this.Cat4, this.Cat5, this.Cat6, this.Barcode, itemId);
            }
            else
            {
                // With no current row, such as an empty list, the id, names, category values,
                // barcode and criteria sentence are cleared.
                _currentAssortmentId = 0;
                this.DivisionName = this.SectionName = this.DepartmentName = this.ArticleName = "";
                this.Barcode = this.Cat1 = this.Cat2 = this.Cat3 = this.Cat4 = this.Cat5 = this.Cat6 = "";
                this.AssortmentCriteria = string.Empty;
            }
        }

        /// <summary>
        /// Builds a readable sentence from the non-empty values, in a fixed order ending with
        /// ItemId and BarCode. For example, Division "Food" and Cat1 "Dry" alone give "Stock Audit
        /// plan will be for items having Division = 'Food' and Cat1 = 'Dry'". If every value is
        /// empty, the sentence is just the prefix, which is trimmed and does not end in "and".
        /// </summary>
        private void BuildAssortmentCriteria(string division, string section, string department, string article,
                                                            string cat1, string cat2, string cat3, string cat4, string cat5, string cat6,
                                                                    string barcode, string itemId)
        {
            string crit = "Stock Audit plan will be for items having ";

            if (!String.IsNullOrEmpty(division))
                crit += "Division = '" + division + "' and ";

            if (!string.IsNullOrEmpty(section))
                crit += "Section = '" + section + "' and ";

            if (!string.IsNullOrEmpty(department))
                crit += "Department = '" + department + "' and ";

            if (!string.IsNullOrEmpty(article))
                crit += "Article = '" + article + "' and ";

            if (!string.IsNullOrEmpty(cat1))
                crit += "Cat1 = '" + cat1 + "' and ";

            if (!string.IsNullOrEmpty(cat2))
                crit += "Cat2 = '" + cat2 + "' and ";

            if (!string.IsNullOrEmpty(cat3))
                crit += "Cat3 = '" + cat3 + "' and ";

            if (!string.IsNullOrEmpty(cat4))
                crit += "Cat4 = '" + cat4 + "' and ";

            if (!string.IsNullOrEmpty(cat5))
                crit += "Cat5 = '" + cat5 + "' and ";

            if (!string.IsNullOrEmpty(cat6))
                crit += "Cat6 = '" + cat6 + "' and ";

            if (!string.IsNullOrEmpty(itemId))
                crit += "ItemId = '" + itemId + "' and ";

            // BarCode is the last clause, so it gets no trailing "and". When a barcode is present,
            // the suffix removal below does nothing.
            if (!string.IsNullOrEmpty(barcode))
                crit += "BarCode = '" + barcode + "'";

            // Trim removes the space after a trailing "and" so EndsWith can see it. Substring then
            // drops exactly its three letters.
            crit = crit.Trim();

            if (crit.EndsWith("and"))
                this.AssortmentCriteria = crit.Substring(0, crit.Length - 3);
            else
                this.AssortmentCriteria = crit;

            OnPropertyChanged("AssortmentCriteria");
        }
    }   
}
