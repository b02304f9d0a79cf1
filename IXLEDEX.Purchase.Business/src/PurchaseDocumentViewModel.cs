/*
 * Exposes one stored purchase document as read-only properties, and lists purchase documents as a
 * DataSet. Initialize resolves the data-access services and reads the price-display policy.
 * Get_Data then fetches a dataset, and Load copies its first header row into fields and keeps its
 * item table. Load checks CanReadPrice before filling amounts, so the policy must be read first.
 * New_Data and Save_Data throw, so documents can be read but never created or saved.
 */
using VeldeBex.Security;
using NPOS.Types.Purchase;
using NPOS.Types.StockPoint;
using NPOS.Types.DataAccess;
using System;
using System.Collections.Generic;
using NPOS.Types.DataAccess.DataSets;
using VeldeBex;
using VeldeBex.Security.Business;
using VeldeBex.Core;
using System.Data;
using Microsoft.Practices.Unity;

namespace IXLEDEX.Purchase.Business
{
    public class PurchaseDocumentViewModel : RootBusinessObjectBase, IPurchaseDocumentViewModel
    {
        #region attribute

        private int _docId;
        private string _docNo;
        private VendorInfo _vendor;
        /// <summary>
        /// Holds the date already formatted as text with the application's short date format, not a
        /// date value.
        /// </summary>
        private string _docDate;
        private string _refNo;
        private StockPointInfo _stockPoint;
        private decimal _qty;
        private decimal? _grossAmt;
        private decimal? _chargeAmt;
        private decimal? _netAmt;
        private string _remarks;
        /// <summary>
        /// Initialize sets this to an empty table so it is not null before a load; Load then
        /// replaces it with the fetched item table.
        /// </summary>
        private PurchaseViewData.v_PurDocItemDataTable _purItems;
        /// <summary>
        /// Comes from the DisplayTransactionRate policy; when false, Load leaves the three amount
        /// fields null.
        /// </summary>
        private bool _canReadPrice;

        private IMasterDataAccess _masterDAL;
        private ITransactionDataAccess _transactionDAL;

        /// <summary>
        /// Module code whose roles decide who may get this object.
        /// </summary>
        private const string ModuleShortCode = "Purchase";

        #endregion

        #region Property

        public int DocId
        {
            get
            {
                return GetProperty<int>("DocId", _docId, 0);
            }
        }

        public string DocNo
        {
            get
            {
                return GetProperty<string>("DocNo", _docNo, "");
            }
        }

        public VendorInfo Vendor
        {
            get
            {
                return GetProperty<VendorInfo>("Vendor", _vendor, null);
            }
        }

        public string DocDate
        {
            get
            {
                return GetProperty<string>("DocDate", _docDate, "");
            }
        }

        public string ReferenceNo
        {
            get
            {
                return GetProperty<string>("ReferenceNo", _refNo, "");
            }
        }

        public StockPointInfo StockPoint
        {
            get
            {
                return GetProperty<StockPointInfo>("StockPoint", _stockPoint, null);
            }
        }

        public decimal Qty
        {
            get
            {
                return GetProperty<decimal>("Qty", _qty, 0);
            }
        }

        public decimal? GrossAmt
        {
            get
            {
                return GetProperty<decimal?>("GrossAmt", _grossAmt, null);
            }
        }

        public decimal? ChargeAmt
        {
            get
            {
                return GetProperty<decimal?>("ChargeAmt", _chargeAmt, null);
            }
        }

        public decimal? NetAmt
        {
            get
            {
                return GetProperty<decimal?>("NetAmt", _netAmt, null);
            }
        }

        public string  Remarks
        {
            get
            {
                return GetProperty<string>("Remarks", _remarks, "");
            }
        }
        public PurchaseViewData.v_PurDocItemDataTable PurchaseItems
        {
            get
            {
                return GetProperty<PurchaseViewData.v_PurDocItemDataTable>("PurchaseItems", _purItems,null);
            }
        }
        public bool CanReadPrice
        {
            get
            {
                return GetProperty<bool>("CanReadPrice", _canReadPrice, true);
            }
        }
        #endregion

        #region Common Methods
        protected override void Initialize()
        {
            // Get_Data and Get_List depend on _transactionDAL being resolved here from the shared
            // Unity container.
            _masterDAL = Unity.Instance.Resolve<IMasterDataAccess>();
            _transactionDAL = Unity.Instance.Resolve<ITransactionDataAccess>();
            
            _purItems = new PurchaseViewData.v_PurDocItemDataTable();
            _canReadPrice = PolicySettingReader.Read("DisplayTransactionRate").ToBoolean();
        }

        protected override void AddMemberAuthorizationRulesForType()
        {
        }

        protected override void AddMemberAuthorizationRulesForInstance()
        {

        }

        /// <summary>
        /// Grants Get on this type to the roles that the rights reader returns for the Purchase
        /// module.
        /// </summary>
        protected static void AddObjectAuthorizationRules()
        {
            IModuleRightsReader moduleRights = Unity.Instance.Resolve<IModuleRightsReader>();
            List<string> allowedRoles = moduleRights.GetGetAllowedRoles(ModuleShortCode);

            AuthorizationRules.AllowGet(typeof(PurchaseDocumentViewModel), allowedRoles.ToArray());
        }
        #endregion

        #region Child Methods

        /// <summary>
        /// Always throws, so this object cannot enter new mode.
        /// </summary>
        protected override void New_Data()
        {
            throw new NotImplementedException("New Mode is not Allowed");
        }

        protected override void Get_Data(FilterCriteria criteria)
        {
            // Only the filter criteria are passed, with null for the other two arguments; Load
            // then needs at least one matching header row.
            PurchaseViewData purchase = _transactionDAL.GetPurchaseDocument(null, criteria,null);
                Load(purchase);
        }

         protected override DataSet Get_List(ColumnList columns, FilterCriteria criteria, SortOrder sortOrder)
        {
            // Passes columns, filter and sort straight to the data access and returns its DataSet;
            // no fields of this object change.
            DataSet ds = this._transactionDAL.GetPurchaseDocs(columns, criteria, sortOrder);

            return ds;
        }

        protected override void Save_Data()
        {
            throw new NotImplementedException("Save is not allowed.");

        }
        #endregion

        #region Private Methods

        private void Load(PurchaseViewData purchase)
        {
            // Only the first header row is used; Rows[0] on an empty v_PurDoc table throws, so the
            // criteria must match a document.
            PurchaseViewData.v_PurDocRow d = (PurchaseViewData.v_PurDocRow)purchase.v_PurDoc.Rows[0];

            _docId = d.PurDocId.ToInt();
            _docNo = d.DocNo.ToString("");
            // A null or empty vendor id skips the lookup and leaves _vendor null.
            if (!string.IsNullOrEmpty(d.VendorId))
                _vendor = VendorInfo.Get(d.VendorId.ToString(""));
            _docDate = d.DocDate.ToString(VeldeBex.AppContext.ShortDateFormat);
            // Typed-row accessors throw on a database null, so RefDocNo is read only after this
            // check; otherwise _refNo stays null.
            if (!d.IsRefDocNoNull())
                _refNo = d.RefDocNo.ToString("");
            // A stock point id of 0 is treated as none and leaves _stockPoint null.
            if (d.StockPointId != 0)
                _stockPoint = StockPointInfo.Get(d.StockPointId.ToInt());
            
            _qty = d.TotalQty.ToDecimal();

            // When CanReadPrice is false the three amounts are never assigned and keep their
            // initial null.
            if(CanReadPrice) 
            {
            _grossAmt = d.GrossAmt.ToNullableDecimal();
            _netAmt = d.NetAmt.ToNullableDecimal();
            _chargeAmt = d.ChargeAmt.ToNullableDecimal();
            }

            // Same null guard as RefDocNo; a null remark leaves _remarks null.
            if (!d.IsRemarksNull())
                _remarks = d.Remarks.ToString("");


            // PurchaseItems then refers to the dataset's own table object, not a copy, so edits to
            // one show in the other.
            _purItems = purchase.v_PurDocItem;
        }

        #endregion

      
    }
}
