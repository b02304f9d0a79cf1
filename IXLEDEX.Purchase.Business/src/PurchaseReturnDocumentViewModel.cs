/*
 * Exposes one stored purchase-return document as read-only properties, and lists purchase-return
 * documents as a DataSet. Initialize resolves data access and reads the price-display policy.
 * Get_Data fetches a PurchaseReturnViewData, and Load moves its first header row into fields and
 * keeps its item table. Load checks CanReadPrice, so the policy must be read before any fetch.
 * Creating and saving both throw. Roles with get rights on the PurchaseReturn module may get the
 * object and edit one item column.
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
    public class PurchaseReturnDocumentViewModel : RootBusinessObjectBase, IPurchaseReturnDocumentViewModel 
    {
        #region attribute

        private int _docId;
        private string _docNo;
        private VendorInfo _vendor;
        /// <summary>
        /// Stored as text already formatted with the application's short date format.
        /// </summary>
        private string _docDate;
        private StockPointInfo _stockPoint;
        private decimal _qty;
        private decimal? _grossAmt;
        private decimal? _chargeAmt;
        private decimal? _netAmt;
        private string _remarks;
        /// <summary>
        /// Set from the DisplayTransactionRate policy; when false, Load skips the gross, net and
        /// charge amounts.
        /// </summary>
        private bool _canReadPrice;

        /// <summary>
        /// Empty table from Initialize until Load swaps in the fetched item rows, so
        /// PurchaseReturnItems is not null before a load.
        /// </summary>
        private PurchaseReturnViewData.v_PurRTDocItemDataTable _purReturnItems;

        private IMasterDataAccess _masterDAL;
        private ITransactionDataAccess _transactionDAL;

        /// <summary>
        /// Module code used by both authorization methods to look up allowed roles.
        /// </summary>
        private const string ModuleShortCode = "PurchaseReturn";

        #endregion

        #region Property

        public int DocId
        {
            get
            {
                return GetProperty<int>("DocId", _docId,0);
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
        public PurchaseReturnViewData.v_PurRTDocItemDataTable PurchaseReturnItems
        {
            get
            {
                return GetProperty<PurchaseReturnViewData.v_PurRTDocItemDataTable>("PurchaseReturnItems", _purReturnItems, null);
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
            _masterDAL = Unity.Instance.Resolve<IMasterDataAccess>();
            // Get_Data and Get_List call through this field, so it must be resolved before either
            // runs.
            _transactionDAL = Unity.Instance.Resolve<ITransactionDataAccess>();

            _purReturnItems = new PurchaseReturnViewData.v_PurRTDocItemDataTable();
            _canReadPrice = PolicySettingReader.Read("DisplayTransactionRate").ToBoolean();
        }

        /// <summary>
        /// The roles that may get the object are the roles allowed to edit QtyDisplayColumn in
        /// PurchaseReturnItems; this method adds no other member rule.
        /// </summary>
        protected override void AddMemberAuthorizationRulesForType()
        {
            IModuleRightsReader moduleRights = Unity.Instance.Resolve<IModuleRightsReader>();
            List<string> allowedRoles = moduleRights.GetGetAllowedRoles(ModuleShortCode);

            AuthorizationRules.AllowEditColumn("PurchaseReturnItems", "QtyDisplayColumn", allowedRoles.ToArray());
        }

        protected override void AddMemberAuthorizationRulesForInstance()
        {

        }

        /// <summary>
        /// Grants Get on this type to the roles listed for the PurchaseReturn module.
        /// </summary>
        protected static void AddObjectAuthorizationRules()
        {
            IModuleRightsReader moduleRights = Unity.Instance.Resolve<IModuleRightsReader>();
            List<string> allowedRoles = moduleRights.GetGetAllowedRoles(ModuleShortCode);

            AuthorizationRules.AllowGet(typeof(PurchaseReturnDocumentViewModel), allowedRoles.ToArray());
        }
        #endregion

        #region Child Methods

        /// <summary>
        /// Always throws; a purchase return cannot be created through this object.
        /// </summary>
        protected override void New_Data()
        {
            throw new NotImplementedException("New Mode is not Allowed");
        }

        protected override void Get_Data(FilterCriteria criteria)
        {
            // Only the criteria reach the data access, with null for the other two arguments; Load
            // needs the result to hold at least one header row.
            PurchaseReturnViewData purchaseReturn = _transactionDAL.GetPurchaseReturnDocument(null, criteria, null);
            Load(purchaseReturn);
        }

        protected override DataSet Get_List(ColumnList columns, FilterCriteria criteria, SortOrder sortOrder)
        {
            // Returns the data access's DataSet unchanged; this object's fields are not touched.
            DataSet ds = this._transactionDAL.GetPurchaseReturnDocs(columns, criteria, sortOrder);

            return ds;
        }

        protected override void Save_Data()
        {
            throw new NotImplementedException("Save is not allowed.");

        }
        #endregion

        #region Private Methods
        private void Load(PurchaseReturnViewData purchaseReturn)
        {
            // Reads only the first header row; an empty v_PurRTDoc table makes Rows[0] throw.
            PurchaseReturnViewData.v_PurRTDocRow d = (PurchaseReturnViewData.v_PurRTDocRow)purchaseReturn.v_PurRTDoc.Rows[0];
            _docId = d.PurRTDocId.ToInt();
            _docNo = d.DocNo.ToString("");
            // A null or empty vendor id leaves _vendor null instead of looking one up.
            if (!string.IsNullOrEmpty(d.VendorId))
                _vendor = VendorInfo.Get(d.VendorId.ToString(""));
            _docDate = d.DocDate.ToString(VeldeBex.AppContext.ShortDateFormat);
            // Zero means no stock point, so _stockPoint stays null.
            if (d.StockPointId != 0)
                _stockPoint = StockPointInfo.Get(d.StockPointId.ToInt());

            _qty = d.TotalQty.ToDecimal();

            // With the policy off, for example, GrossAmt, NetAmt and ChargeAmt keep their initial
            // null because these assignments are skipped.
            if (CanReadPrice)
            {
                _grossAmt = d.GrossAmt.ToNullableDecimal();
                _netAmt = d.NetAmt.ToNullableDecimal();
                _chargeAmt = d.ChargeAmt.ToNullableDecimal();
            }

            // Typed-row accessors throw on a database null, so Remarks is read only when present;
            // otherwise _remarks stays null.
            if (!d.IsRemarksNull())
                _remarks = d.Remarks.ToString("");


            // The property then refers to the dataset's own item table, not a copy.
            _purReturnItems = purchaseReturn.v_PurRTDocItem;

        }
        #endregion
    }
}
