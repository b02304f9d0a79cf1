/*
 * Business object for one stock audit plan, built on RootBusinessObjectBase. Initialize resolves
 * the plan data access and creates an empty typed assortment table. The framework overrides then
 * load the plan's header row and assortment rows through that access and pass them to Load.
 * Properties route through GetProperty and SetProperty with a default value. Read and edit roles
 * come from module rights for the StockAuditPlan code, and Get_LockDetail describes how the plan
 * is locked for modification.
 */
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.Text;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security;
using VeldeBex.Reporting;

using NPOS.Types.StockAudit;
using System.Data;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.StockAudit.Business {
	public class StockAuditPlanModel : RootBusinessObjectBase, IStockAuditPlan {

		#region Variables
		private int _stockAuditPlanCode;
		private string _stockAuditPlanName;
		private bool _isExtinct;
		/// <summary>
		/// Holds the DataVersion value read by Load; no property here exposes it.
		/// </summary>
		private long _timestamp;

		private int _creatorId;
		private string _creatorName;
		private DateTime _createdOn;
		private int _modifierId;
		private string _modifierName;
		private DateTime _modifiedOn;

		private IStockAuditPlanDataAccess _DAL;
		/// <summary>
		/// Created once in Initialize and filled in place by Load, so Assortments always hands out
		/// this same table instance.
		/// </summary>
		private StockAuditPlanCollection.StockAuditPlanAssortmentDataTable _assortments;
		#endregion

		#region Constants
		/// <summary>
		/// Module key used to look up the roles allowed to read and to edit plans.
		/// </summary>
		private const string ModuleShortCode = "StockAuditPlan";
		#endregion

		#region Initialization
		protected override void Initialize() {
			//Data Source objects 
			_DAL = Unity.Instance.Resolve<IStockAuditPlanDataAccess>();

			_assortments = new StockAuditPlanCollection.StockAuditPlanAssortmentDataTable();
		}
		#endregion

		#region Property Access
		public int StockAuditPlanCode {
			get { return this.GetProperty<int>("StockAuditPlanCode", this._stockAuditPlanCode, 0); }
			// The setter is private; in this class only Load assigns the code, from AuditPlanId.
			private set { this.SetProperty<int>("StockAuditPlanCode", ref _stockAuditPlanCode, value); }
		}
		public string StockAuditPlanName {
			get { return this.GetProperty<string>("StockAuditPlanName", this._stockAuditPlanName, ""); }
			set { this.SetProperty<string>("StockAuditPlanName", ref _stockAuditPlanName, value); }
		}
		public bool IsExtinct {
			// Read-only here, and Load never assigns _isExtinct.
			get { return this.GetProperty<bool>("IsExtinct", this._isExtinct, false); }
		}
		public StockAuditPlanCollection.StockAuditPlanAssortmentDataTable Assortments {
			get { return this.GetProperty<StockAuditPlanCollection.StockAuditPlanAssortmentDataTable>("Assortments", this._assortments, null); }
		}

		public int CreatorId {
			get { return this.GetProperty<int>("CreatorId", this._creatorId, 0); }
			set { this.SetProperty<int>("CreatorId", ref _creatorId, value); }
		}
		public string CreatorName {
			get { return this.GetProperty<string>("CreatorName", this._creatorName, ""); }
			set { this.SetProperty<string>("CreatorName", ref _creatorName, value); }
		}
		public DateTime CreatedOn {
			get { return this.GetProperty<DateTime>("CreatedOn", this._createdOn, DateTime.Now); }
			set { this.SetProperty<DateTime>("CreatedOn", ref _createdOn, value); }
		}
		public int ModifierId {
			get { return this.GetProperty<int>("ModifierId", this._modifierId, 0); }
			set { this.SetProperty<int>("ModifierId", ref _modifierId, value); }
		}
		public string ModifierName {
			get { return this.GetProperty<string>("ModifierName", this._modifierName, ""); }
			set { this.SetProperty<string>("ModifierName", ref _modifierName, value); }
		}
		public DateTime ModifiedOn {
			get { return this.GetProperty<DateTime>("ModifiedOn", this._modifiedOn, DateTime.Now); }
			set { this.SetProperty<DateTime>("ModifiedOn", ref _modifiedOn, value); }
		}
		#endregion

		#region Business and Validations
		protected override void AddMemberAuthorizationRulesForType() {
		}
		protected override void AddMemberAuthorizationRulesForInstance() {
		}
		/// <summary>
		/// The role lists from the rights reader are applied per type, not per instance: readers
		/// get AllowGet and writers get AllowEdit.
		/// </summary>
		protected static void AddObjectAuthorizationRules() {
			//Type Authorization
			IModuleRightsReader _rightsReader = Unity.Instance.Resolve<IModuleRightsReader>();
			System.Collections.Generic.List<string> Readers = _rightsReader.GetGetAllowedRoles(ModuleShortCode);
			AuthorizationRules.AllowGet(typeof(StockAuditPlanModel), Readers.ToArray());

			System.Collections.Generic.List<string> Writers = _rightsReader.GetEditAllowedRoles(ModuleShortCode);
			AuthorizationRules.AllowEdit(typeof(StockAuditPlanModel), Writers.ToArray());
		}
		#endregion
		
		#region Framework Overrides
		protected override void New_Data() {
			// The filter "1 = 2" is never true, so the query returns the plan view's column layout
			// with no rows, and Get_Data adds one blank row for the new object.
			this.Get_Data(new FilterCriteria("1 = 2"));
		}

		protected override void Get_Data(FilterCriteria criteria) {
			int planId = 0;

			DataSet dstPlan = _DAL.GetStockAuditPlans(null, criteria, null);
			// A new object gets a blank row so Load has a row to read, and its values fall back to
			// the converter defaults.
			if (IsNew) {
				DataRow row = dstPlan.Tables[0].NewRow();
				dstPlan.Tables[0].Rows.Add(row);
			}
			else {
				// An existing plan must be found, otherwise a BLLException carries the localized
				// StockAuditPlan_NotAvailable message.
				if (dstPlan.Tables[0].Rows.Count == 0)
					throw new BLLException(string.Format(AppContext.ResourceManager.GetString("StockAuditPlan_NotAvailable")));
				planId = DBValueToCLRConverter.ToInt(dstPlan.Tables[0].Rows[0]["AuditPlanId"], 0);
			}

			// For a new plan, planId stays 0, so assortments are queried with AuditPlanId = 0.
			DataSet dstAssortments = _DAL.GetStockAuditPlanAssortments(null, new FilterCriteria("AuditPlanId = " + planId), null);

			// Load reads Rows[0], which both branches above make sure exists.
			Load(dstPlan, dstAssortments);
		}

		/// <summary>
		/// List queries go straight to the data access and do not load anything into this object.
		/// </summary>
		protected override DataSet Get_List(ColumnList columns, FilterCriteria criteria, SortOrder sortOrder) {
			return _DAL.GetStockAuditPlans(columns, criteria, sortOrder);
		}

		protected override void Get_LockDetail(out LockedDocumentTypes documentType,
		out string documentNo, out string lockSignature, out LockReason lockReason, out string lockMessage) {

			// The lock is identified by the plan code as the document number, with reason Modify
			// and no message.
			documentType = LockedDocumentTypes.StockAuditPlan;
			documentNo = DBValueToCLRConverter.ToString(StockAuditPlanCode, "");
			lockSignature = LockedDocumentTypes.StockAuditJournal + "_" + this.StockAuditPlanCode;
			lockReason = LockReason.Modify;
			lockMessage = "";
		}

		private void Load(DataSet dstStockPlan, DataSet dstAssortments) {
			DataRow row = dstStockPlan.Tables[0].Rows[0];
			// Each column goes through DBValueToCLRConverter with a fallback, so a DBNull id
			// becomes 0 and a DBNull name becomes an empty string.
			StockAuditPlanCode = DBValueToCLRConverter.ToInt(row["AuditPlanId"], 0);
			StockAuditPlanName = DBValueToCLRConverter.ToString(row["AuditPlanName"], "");
			_timestamp = DBValueToCLRConverter.ToInt64(row["DataVersion"], 0);

			// Fills the table created in Initialize rather than replacing it.
			Utilities.BuildTypedDataTable(_assortments, dstAssortments.Tables[0]);
		}
		#endregion
	}
}
