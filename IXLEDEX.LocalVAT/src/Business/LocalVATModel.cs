/*
 * Loads the VAT ranges of one VAT entry into a typed table and answers whether ranges apply to a
 * VAT entry, with every database read going through a resolved data-access object. Initialize must
 * run first, since it resolves that object and creates the table that Load fills. Get_Data reads
 * ranges sorted by RangeFrom, and a new object gets one blank row instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VeldeBex.Core;
using VeldeBex;
using NPOS.Types.LocalVAT;
using System.Data;
using VeldeBex.Security;
using Microsoft.Practices.Unity;

namespace IXLEDEX.LocalVAT.Business
{
    public class LocalVATModel : RootBusinessObjectBase, ILocalVAT
    {
        #region Fields

        private ILocalVATDataAccess _DAL;
        const string ModuleShortCode = "VAT";
        private VATCollection.VATRangeDataTable _localVATRange;

        #endregion

        #region Construction & Disposal

        protected override void Initialize()
		{
			_DAL = Unity.Instance.Resolve<ILocalVATDataAccess>();
			_localVATRange = new VATCollection.VATRangeDataTable();
		}

		protected override void OnDispose()
		{
			// Free any native resources here

			base.OnDispose();
		}

        #endregion

        #region Public Methods
        /// <summary>
        /// Gets the VAT ranges loaded for this VAT entry.
        /// </summary>
        public VATCollection.VATRangeDataTable LocalVATRange
        {
            get
            {
                return GetProperty("LocalVATRange", _localVATRange, (VATCollection.VATRangeDataTable)null);
            }
        }
        /// <summary>
        /// returns true if range is applicable for the local VAT
        /// </summary>
        /// <param name="VATId"></param>
        /// <returns></returns>
        public bool isRangeApplicable(string VATId)
        {
            int? locVATTypeId = null;
            // Single quotes are doubled because the id is pasted into the filter text, and a null
            // id becomes an empty one.
            string safeVATId = (VATId ?? string.Empty).Replace("'", "''");
            DataSet ds = _DAL.GetLocalVATs(null, new FilterCriteria("VATId = '" + safeVATId + "'"), null);
            // Only the first matching row is read, and with no match the value stays null.
            if (ds.Tables[0].Rows.Count > 0) locVATTypeId = ds.Tables[0].Rows[0]["RangeAppl"].ToNullableInt();

            // Only a RangeAppl of exactly 1 gives true, while null, 0 or any other number gives
            // false.
            if (locVATTypeId == 1) return true;
            else return false;
        }
        #endregion

		#region Private Methods

		protected override void AddMemberAuthorizationRulesForType()
		{
		}

		protected override void AddMemberAuthorizationRulesForInstance()
		{
		}

		protected static void AddObjectAuthorizationRules()
		{
			var moduleRightsReader = Unity.Instance.Resolve<IModuleRightsReader>();
			// Get is allowed only to the roles the rights reader returns for the VAT module code.
			List<string> allowedROleList =moduleRightsReader.GetGetAllowedRoles(ModuleShortCode);

			AuthorizationRules.AllowGet(typeof(LocalVATModel), allowedROleList.ToArray());
		}

        protected override System.Data.DataSet Get_List(ColumnList columns, FilterCriteria criteria, SortOrder sortOrder)
		{
            return _DAL.GetLocalVATs(columns, criteria, sortOrder);
        }
		protected override void New_Data()
		{
            // The filter 1 = 2 is never true, so this fetches the range columns with no rows.
            this.Get_Data(new FilterCriteria("1 = 2"));
		}

		protected override void Get_Data(FilterCriteria criteria)
		{
			DataSet vatSet = _DAL.GetVATRange(null,criteria, new SortOrder("RangeFrom ASC"));
			if (this.IsNew)
			{
				// The blank row keeps a new entry from being skipped by Load, which returns early
				// on an empty result.
				DataRow newRow = vatSet.Tables[0].NewRow();
				vatSet.Tables[0].Rows.Add(newRow);
			}
			
           
			Load(vatSet);
		}

		private void Load(DataSet datVAT)
		{
			// With no rows, the existing table is left as it was.
			if (datVAT != null && datVAT.Tables[0].Rows.Count == 0) return;
			
			VeldeBex.Utilities.BuildTypedDataTable(_localVATRange, datVAT.Tables[0],true);
		}

		#endregion
	}
}
