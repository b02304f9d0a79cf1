namespace IXLEDEX.MyStore.UI.Presentation
{
    using System.Data;

    using VeldeBex;
    using VeldeBex.Core;
    using VeldeBex.Security;

    using IXLEDEX.MyStore.Business;
    using NPOS.Types.MyStore;

    /// <summary>
    /// Represents the Replnishment Presentation
    /// </summary>
    public class ReplenishmentPresentation : PresentationModelBase
    {
        /// <summary>
        /// These fields hold a snapshot copied from one replenishment row by LoadData. They change
        /// only when Get runs again.
        /// </summary>
        private string _sourceId;
        private string _sourceName;
        private string _sourceAddress;
        private string _sourceCity;
        private string _sourcePin;
        private string _sourcePhone1;
        private string _sourcePhone2;
        private string _sourcePhone3;
        private string _sourceResPhone;
        private string _sourceMobile;
        private string _sourceFax;
        private string _sourceEmail;
        private string _sourceTaxGroup;
        private bool _isExtinct;

        /// <summary>
        /// Owned by this presentation and disposed in UnbindFromDomainModels.
        /// </summary>
        private IMyStore _myStore;

        /// <summary>
        /// Creates an instance of <see cref="ReplenishmentPresentation"/>
        /// </summary>
        /// <param name="myStore"></param>
        public ReplenishmentPresentation(IMyStore myStore)
        {
            _myStore = myStore;
            DisplayName = "Replenishment Source";
            BindToDomainModels();
        }

        protected override void OnDispose()
        {
            UnbindFromDomainModels();
            base.OnDispose();
        }

        #region Accesor Properties

        /// <summary>
        /// Gets the source id
        /// </summary>
        public string SourceId
        {
            get { return _sourceId; }
        }

        /// <summary>
        /// Gets the source Name
        /// </summary>
        public string SourceName
        {
            get { return _sourceName; }
        }

        /// <summary>
        /// Gets the source Address
        /// </summary>
        public string SourceAddress
        {
            get { return _sourceAddress; }
        }

        /// <summary>
        /// Gets the source City
        /// </summary>
        public string SourceCity
        {
            get { return _sourceCity; }
        }

        /// <summary>
        /// Gets the source Pin
        /// </summary>
        public string SourcePin
        {
            get { return _sourcePin; }
        }

        /// <summary>
        /// Gets the source phone1
        /// </summary>
        public string SourceOfficePhone1
        {
            get { return _sourcePhone1; }
        }

        /// <summary>
        /// Gets the source phone2
        /// </summary>
        public string SourceOfficePhone2
        {
            get { return _sourcePhone2; }
        }

        /// <summary>
        /// Gets the source phone3
        /// </summary>
        public string SourceOfficePhone3
        {
            get { return _sourcePhone3; }
        }

        /// <summary>
        /// Gets the source residence phone
        /// </summary>
        public string ResidancePhone
        {
            get { return _sourceResPhone; }
        }
        /// <summary>
        /// Gets the source mobile
        /// </summary>
        public string SourceMobile
        {
            get { return _sourceMobile; }
        }

        /// <summary>
        /// Gets the source fax
        /// </summary>
        public string SourceFax
        {
            get { return _sourceFax; }
        }

        /// <summary>
        /// Gets the source email
        /// </summary>
        public string SourceEmail
        {
            get { return _sourceEmail; }
        }

        /// <summary>
        /// Gets replenishment isExtinct
        /// </summary>
        public bool IsExtinct
        {
            get { return _isExtinct; }
        }

        /// <summary>
        /// Gets the source TaxGroup
        /// </summary>
        public string ReplnSourceTaxGroup
        {
            get { return _sourceTaxGroup; }
        }


        /// <summary>
        /// Gets or sets a flag indicating whether the users has made 
        /// any changes that have not been saved.
        /// </summary>
        public override bool IsDirty
        {
            // Dirty state comes from the store model. The setter affects only the base.
            get { return _myStore.IsDirty; }
            protected set { base.IsDirty = value; }
        }

        #endregion

        /// <summary>
        /// Loads the whole store, then picks the source locally. The criteria text is used as a
        /// DataTable.Select filter expression, e.g. StoreReplnSourceId='42'.
        /// </summary>
        public void Get(FilterCriteria criteria)
        {
            _myStore.Get();
            // With no replenishment rows, the fields stay unset and only the binding notification
            // is raised.
            if (_myStore.ReplenishmentSource.Rows.Count > 0)
            {
                var dtab = _myStore.ReplenishmentSource.Select(criteria.ToString());
                // When nothing matches, the method returns before raising the binding
                // notification, so bound controls keep their previous values.
                if (dtab.Length == 0)
                    return;
                // Only the first matching row is used if several match.
                var drow = dtab[0];
                LoadData(drow);
            }
            base.OnDataBindingChanged();
        }


        /// <summary>
        /// Gets whether the save button on the toolbar ribbon should be enabled.
        /// </summary>
        public bool SaveEnabled
        {
            get
            {
                // Uses the same rule as MyStorePresentation.SaveEnabled: edit rights on
                // MyStoreModel.
                return AuthorizationRules.CanEditObject(typeof(MyStoreModel));
            }
        }

        #region IPresentationModel Implementation

        protected override void BindToDomainModels()
        {
            if (_myStore != null)
            {
                return;
            }
        }

        /// <summary>
        /// Releases resource.
        /// </summary>
        protected override void UnbindFromDomainModels()
        {
            // A second call returns early because the field is set to null after disposal.
            if (_myStore == null)
                return;
            _myStore.Dispose();
            _myStore = null;
        }

        /// <summary>
        /// Column names must match the replenishment table. A missing column throws. A DBNull value
        /// becomes an empty string, so the properties never return DBNull.
        /// </summary>
        private void LoadData(DataRow drow)
        {
            _sourceId = DBValueToCLRConverter.ToString(drow["StoreReplnSourceId"],"");
            _sourceName = DBValueToCLRConverter.ToString(drow["StoreReplnSourceName"], "");
            _sourceAddress = DBValueToCLRConverter.ToString(drow["Address"], "");
            _sourceCity = DBValueToCLRConverter.ToString(drow["City"], "");
            _sourcePin = DBValueToCLRConverter.ToString(drow["Pin"], "");
            _sourcePhone1 = DBValueToCLRConverter.ToString(drow["OfficePhone1"], "");
            _sourcePhone2 = DBValueToCLRConverter.ToString(drow["OfficePhone2"], "");
            _sourcePhone3 = DBValueToCLRConverter.ToString(drow["OfficePhone3"], "");
            _sourceResPhone = DBValueToCLRConverter.ToString(drow["ResidencePhone"], "");
            _sourceMobile = DBValueToCLRConverter.ToString(drow["Mobile"], "");
            _sourceFax = DBValueToCLRConverter.ToString(drow["Fax"], "");
            _sourceEmail = DBValueToCLRConverter.ToString(drow["Email1"], "");
            _sourceTaxGroup = DBValueToCLRConverter.ToString(drow["TaxGroup"], "");
            _isExtinct = DBValueToCLRConverter.ToBoolean(drow["IsExtinct"]);
        }

        #endregion

    }
}
