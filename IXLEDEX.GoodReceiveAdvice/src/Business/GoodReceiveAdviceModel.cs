/*
 * Business object for a single goods receive advice: it loads the header, packet, value and item
 * rows from views through the data access layer and exposes them as read-only properties.
 * Initialize must run first, because it resolves the data access object, creates the typed tables
 * that Load fills and reads the price-visibility policy. ReceiveInFull turns the whole advice into
 * a new goods receive document while the advice is locked. RevertGRCAdvice locks every packet,
 * runs the revert procedure and releases the locks afterwards. Rights for Get and for the Revert
 * action are granted from role lists looked up under the module code.
 */
using System;
using System.Data;
using System.Collections.Generic;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security;
using VeldeBex.Security.Business;
using NPOS.Types.GoodReceive;
using NPOS.Types.GoodReceiveAdvice;
using Microsoft.Practices.Unity;
using NPOS.Types.Security;
using IXLEDEX.GoodReceive.Business;

namespace IXLEDEX.GoodReceiveAdvice.Business
{
	[PessimisticEdit]
	public class GoodReceiveAdviceModel : RootBusinessObjectBase, IGoodReceiveAdviceBusinessModel
	{
		#region Private Member Variables

		private string _id;
		private string _docNumber;
		private DateTime _docDate;
		private string _senderName;
		private string _status;
		private int _transitDays;
		private DateTime _dueDate;
		private decimal _netAmount;
		private int _packetCount;
		private string _remarks;

		/// <summary>
		/// These three typed tables are created in Initialize and filled by Load from the matching
		/// view results.
		/// </summary>
		private AdvicePacketCollection.AdvicePacketDataTable _advicePackets;
        private AdvicePacketCollection.AdviceValueDataTable _adviceValue;
        private AdvicePacketCollection.AdviceItemDataTable _adviceItems;

		private IGoodReceiveAdviceDataAccess _DAL;
		/// <summary>
		/// Key passed to both rights readers when the allowed roles for Get and Revert are looked
		/// up.
		/// </summary>
		private const string ModuleShortCode = "GRAdvice";
		/// <summary>
		/// Set from the DisplayTransactionRate policy; when false, Load leaves the advice value
		/// table empty.
		/// </summary>
		private bool _canReadPrice;

		#endregion

		#region Initialization

		#endregion

		#region IRootBusinessObject Initialization
		protected override void Initialize()
		{
			base.Initialize();

			_DAL = Unity.Instance.Resolve<IGoodReceiveAdviceDataAccess>();
			_advicePackets = new AdvicePacketCollection.AdvicePacketDataTable();
            _adviceValue = new AdvicePacketCollection.AdviceValueDataTable();
            _adviceItems = new AdvicePacketCollection.AdviceItemDataTable();
			// The policy is read once per initialization, so a later change to it has no effect on
			// an object that is already loaded.
			_canReadPrice = DBValueToCLRConverter.ToBoolean(PolicySettingReader.Read("DisplayTransactionRate"));
		}
		#endregion

		#region Public Properties

		public string ID
		{
			get
			{
				return GetProperty<string>("ID", _id, string.Empty);
			}
		}

		public string DocNumber
		{
			get
			{
				return GetProperty<string>("DocNumber", _docNumber, string.Empty);
			}
		}

		public DateTime DocDate
		{
			get
			{
				return GetProperty<DateTime>("DocDate", _docDate, DateTime.Now);
			}
		}

		public string SenderName
		{
			get
			{
				return GetProperty<string>("SenderName", _senderName, string.Empty);
			}
		}

		/// <summary>
		/// Holds the display text loaded from StatusDisplay, not the raw status code. That is why
		/// ReceiveInFull compares it with "Total Received", while the revert check tests the raw
		/// code "N".
		/// </summary>
		public string Status
		{
			get
			{
				return GetProperty<string>("Status", _status, string.Empty);
			}
			private set
			{
				SetProperty<string>("Status", ref _status, value);
			}
		}

		public int TransitDays
		{
			get
			{
				return GetProperty<int>("TransitDays", _transitDays, 0);
			}
		}

		public DateTime DueDate
		{
			get
			{
				return GetProperty<DateTime>("DueDate", _dueDate, DateTime.Now);
			}
		}

		public decimal NetAmount
		{
			get
			{
				return GetProperty<decimal>("NetAmount", _netAmount, 0M);
			}
		}

		public int PacketCount
		{
			get
			{
				return GetProperty<int>("PacketCount", _packetCount, 0);
			}
		}

		public string Remarks
		{
			get
			{
				return GetProperty<string>("Remarks", _remarks, string.Empty);
			}
		}

		public AdvicePacketCollection.AdvicePacketDataTable AdvicePackets
		{
			get
			{
				return GetProperty<AdvicePacketCollection.AdvicePacketDataTable>("AdvicePackets", _advicePackets);
			}
		}

		public AdvicePacketCollection.AdviceValueDataTable AdviceValue
		{
			get
			{
				return GetProperty<AdvicePacketCollection.AdviceValueDataTable>("AdviceValue", _adviceValue);
			}
		}

        public AdvicePacketCollection.AdviceItemDataTable AdviceItems
		{
			get
			{
				return GetProperty<AdvicePacketCollection.AdviceItemDataTable>("AdviceItems", _adviceItems);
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

		#region Public Methods

		#region IGoodReceiveAdvice Members

		#region Receive Entire Advice

        /// <summary>
        /// Takes the advice lock, builds a new goods receive for every unreconciled packet and
        /// saves it. On success it marks this advice as "Total Received". The model returned
        /// through goodReceiveModel has already been disposed by the inner finally before the
        /// method returns.
        /// </summary>
        public bool ReceiveInFull(int receiveStockpointId, string docScheme, out IGoodReceive goodReceiveModel)
        {
            bool isSaved = false;
            string stockCountingMessage = string.Empty;

            // The rights check runs before the lock is taken, so a user without rights to create a
            // goods receive never locks the advice.
            if (!AuthorizationRules.CanCreateObject(typeof(IXLEDEX.GoodReceive.Business.GoodReceiveModel)))
                throw new BLLException(VeldeBex.AppContext.ResourceManager.GetString("GRC_AdviceCannotReceiveForNoRightsInGRC"));

            //Advice lock validation
            string adviceDocumentLockSignature = string.Concat(LockedDocumentTypes.GRAdvice, "_", ID);
            // This signature matches the one Get_LockDetail reports. Lock is called outside the
            // try, so if it throws, Unlock is never called.
            Lock(LockedDocumentTypes.GRAdvice, DocNumber, adviceDocumentLockSignature, LockReason.Modification, string.Empty);

            try
            {
                if (Status == "Total Received")
                    throw new BLLException(VeldeBex.AppContext.ResourceManager.GetString("GRC_AdviceCannotReceiveForFullyReconciled"));

                goodReceiveModel = Unity.Instance.Resolve<IGoodReceive>();
                goodReceiveModel.New();

                //Assign General Information
                string prefix = docScheme;
                // The receive stock point is also used as the damaged stock point.
                goodReceiveModel.AssignDocNumberingScheme(docScheme);
                goodReceiveModel.AssignAdvice(ID, true);
                goodReceiveModel.AssignReceiveStockPoint(receiveStockpointId);
                goodReceiveModel.AssignDamagedStockPoint(receiveStockpointId);

                //Get Unreconciled Packets from an Advice
                GRCDocumentCollection.GRCAdvicePacketsDataTable unreconciledPacketsDataTable = goodReceiveModel.GetUnreconciledPacketsFromAdvice();

                GRCDocumentCollection.GRCAdvicePacketsRow[] unreconciledPacketsArray;
                // Select() with no filter returns every row, cast to the typed row array that the
                // stock counting check expects.
                unreconciledPacketsArray = (GRCDocumentCollection.GRCAdvicePacketsRow[])unreconciledPacketsDataTable.Select();

                //Stock Couting Check
                if (goodReceiveModel.IsStockCountingInProgress(unreconciledPacketsArray, out stockCountingMessage))
                    throw new BLLException(stockCountingMessage);

                foreach (GRCDocumentCollection.GRCAdvicePacketsRow grcAdvicePacketRow in unreconciledPacketsDataTable)
                {
                    //Add Goods Receive Packets
                    goodReceiveModel.AddPacket(grcAdvicePacketRow.GRCAdvicePacketId);
                }

                try
                {
                    // Status changes only if Save returns normally. If Save throws, isSaved stays
                    // false and the exception propagates after disposal and unlock.
                    goodReceiveModel.Save(true);
                    isSaved = true;

                    if(isSaved)
                        Status = "Total Received";
                }
                finally
                {
                    goodReceiveModel.Dispose();
                }
            }
            finally
            {
                // Runs on every path once the lock has been taken, including when the status check
                // or the save fails.
                Unlock(adviceDocumentLockSignature);
            }
            return isSaved;
        }
        #endregion

		#region Reconcile(Receive) Advice

		#region Reconcile and Post GRC

		/// <summary>
		/// Posts the given goods receive and then clears this advice's dirty state, whether Post
		/// returned true or false. A null model is rejected by Guard before Post is called.
		/// </summary>
		public bool PostGRC(IGoodReceive goodReceiveModel, out DataTable errorItems, out DataTable nonInventoryItems)
		{
			bool returnValue = false;

			Guard.ArgumentNotNull(goodReceiveModel, "goodReceiveModel");

			returnValue = goodReceiveModel.Post(out errorItems, out nonInventoryItems);

			ClearDirty();

			return returnValue;
		}
		#endregion

		#endregion

		#region Revert GRCAdvice
		/// <summary>
		/// Either returns true or throws a BLLException with the reason; it never returns false.
		/// The advice must exist, its raw status must be exactly "N", and its source site type must
		/// be non-empty. On success it outputs the replenishment source site name.
		/// </summary>
		public bool IsRevertGRCAdvicePossible(String GRCAdviceDocId, out string replnSourceSiteName)
		{
			bool returnValue = false;
			DataTable dtGRCAdviceDocStatus = new DataTable();

			dtGRCAdviceDocStatus = _DAL.GetGRCAdviceDocStatus(GRCAdviceDocId);
			// No row means no advice matched the id, or it had no matching replenishment source
			// because of the inner join.
			if(dtGRCAdviceDocStatus.Rows.Count == 0)
				throw new BLLException("No advice selected.");

			string status = DBValueToCLRConverter.ToString(dtGRCAdviceDocStatus.Rows[0]["Status"], string.Empty);
			if(string.IsNullOrEmpty(status) || status != "N")
				throw new BLLException("Goods Receive is already done against this advice." + Environment.NewLine + "Advice cannot be reverted.");

			string siteType = DBValueToCLRConverter.ToString(dtGRCAdviceDocStatus.Rows[0]["SiteType"], string.Empty);
			if(string.IsNullOrEmpty(siteType))
				throw new BLLException("Synchronization is not done properly after updating the software." + Environment.NewLine + "Please try again after synchronization.");

			replnSourceSiteName = DBValueToCLRConverter.ToString(dtGRCAdviceDocStatus.Rows[0]["SiteName"], string.Empty);
			returnValue = true;

			return returnValue;
		}

		/// <summary>
		/// Fails if the advice has no packets, or if any packet is already locked, before anything
		/// is reverted. Otherwise it locks each packet for Void and calls the revert procedure. The
		/// finally block releases every packet lock it took, whether or not the revert succeeds.
		/// </summary>
		public void RevertGRCAdvice(String GRCAdviceDocId)
		{
			List<string> lockedPacketSignatures = new List<string>();

			try
			{
				// A null id becomes an empty string, and single quotes are doubled so the id stays
				// one string literal in the filter.
				DataSet dsAdvicePackets = _DAL.GetAdvicePackets(null, new FilterCriteria("GRCAdviceDocId = '" + (GRCAdviceDocId ?? string.Empty).Replace("'", "''") + "'"), null);
				if(dsAdvicePackets.Tables[0].Rows.Count == 0)
					throw new BLLException("Advice Packet is not available.");

				bool isLocked = false;
				foreach(DataRow dr in dsAdvicePackets.Tables[0].Rows)
				{
					string packetSignature = string.Concat(LockedDocumentTypes.GRAdvicePacket, "_", DBValueToCLRConverter.ToString(dr["GRCAdvicePacketId"], string.Empty));
					LockInfo lockInfo = this.GetLockState(packetSignature);

					isLocked = lockInfo.IsLocked;
					if(isLocked)
					{
						// Reports the lock holder's reason, user, terminal and lock time, then
						// throws. Packets locked in earlier iterations are released by the finally
						// block.
						String formattedMessage = string.Format("{0} is locked for '{1}' by user '{2}' from terminal {3}."
																+ Environment.NewLine + Environment.NewLine
																+ "The lock was placed at {4}."
															, lockInfo.LockedDocumentTypeDisplay, lockInfo.LockReason, lockInfo.User, lockInfo.Terminal
															, lockInfo.LockTime.Value.ToString(VeldeBex.AppContext.ShortDateTimeFormat), lockInfo.LockedDocumentNo);
						throw new BLLException(formattedMessage);
					}

					// The signature is recorded before Lock is called, so the finally block also
					// calls Unlock for it if Lock throws.
					lockedPacketSignatures.Add(packetSignature);
					Lock(LockedDocumentTypes.GRAdvicePacket, DBValueToCLRConverter.ToString(dr["PacketNo"], string.Empty), packetSignature, LockReason.Void, string.Empty);
				}
				if(!isLocked)
					_DAL.RevertGRCAdvice(GRCAdviceDocId);

			}
			finally
			{
				foreach(String packetSignature in lockedPacketSignatures)
				{
					Unlock(packetSignature);
				}
			}

		}

		/// <summary>
		/// Checks the Revert rule that AddMemberAuthorizationRulesForType grants to the roles from
		/// INPOSModuleRightsReader.
		/// </summary>
		public bool CanGRCAdviceRevert()
		{
			return AuthorizationRules.IsExecuteAllowed("Revert");
		}
		#endregion

		/// <summary>
		/// Returns true only when the ReconciliationModeGRC policy text equals "Both Packet and
		/// Item reconciliation" exactly; any other value, including an empty one, gives the failure
		/// reason.
		/// </summary>
		public bool IsFullReconcillationAllowed(out string failureReason)
		{
			failureReason = string.Empty;

			if (Convert.ToString(PolicySettingReader.Read("ReconciliationModeGRC")) == "Both Packet and Item reconciliation")
				return true;
			else{
				failureReason = "Packet reconciliation is disallowed as per your policy setting.";
				return false;
			}
		}
		#endregion

		#endregion

		#region AuthorizationRules
		protected override void AddMemberAuthorizationRulesForType()
		{
			IModuleRightsReader moduleRightsReader = Unity.Instance.Resolve<IModuleRightsReader>();
			List<string> getAllowedRoles = moduleRightsReader.GetGetAllowedRoles(ModuleShortCode);

			INPOSModuleRightsReader moduleRightsReaderIXLEDEX = Unity.Instance.Resolve<INPOSModuleRightsReader>();
			List<string> revertAllowedRoles = moduleRightsReaderIXLEDEX.GetGRCAdviceRevertAllowedRoles(ModuleShortCode);
			
			// Only roles returned for the revert right may execute "Revert".
			AuthorizationRules.AllowExecute("Revert", revertAllowedRoles.ToArray());
		}

		protected override void AddMemberAuthorizationRulesForInstance()
		{

		}

		/// <summary>
		/// Static: grants Get on the whole GoodReceiveAdviceModel type to the roles listed for this
		/// module.
		/// </summary>
		protected static void AddObjectAuthorizationRules()
		{
			IModuleRightsReader moduleRightsReader = Unity.Instance.Resolve<IModuleRightsReader>();
			List<string> getAllowedRoles = moduleRightsReader.GetGetAllowedRoles(ModuleShortCode);

			VeldeBex.Security.AuthorizationRules.AllowGet(typeof(GoodReceiveAdviceModel), getAllowedRoles.ToArray());
		}
		#endregion

		#region SavableBusinessObject Abstract Methods

		/// <summary>
		/// The filter "1 = 2" matches no rows, so Get_Data fetches empty result sets with the right
		/// columns and then adds one blank header row because IsNew is true.
		/// </summary>
		protected override void New_Data()
		{
			Get_Data(new FilterCriteria("1 = 2"));
		}

		/// <summary>
		/// Reads the header using the criteria and takes GRCAdviceDocId from its first row. It then
		/// loads the packets, values and items filtered by that id. With no header row the id stays
		/// empty, so the child queries filter on ''.
		/// </summary>
		protected override void Get_Data(FilterCriteria criteria)
		{
			DataSet dsAdvice = _DAL.GetAdvices(null, criteria, null);
			String adviceDocID = string.Empty;
			if(dsAdvice.Tables[0].Rows.Count > 0)
				adviceDocID = DBValueToCLRConverter.ToString(dsAdvice.Tables[0].Rows[0]["GRCAdviceDocId"], string.Empty);

			// GRCAdviceDOCId is aliased to GRCAdviceId in each child query so the fetched column
			// carries that name.
			DataSet dstAdvicePacket = _DAL.GetAdvicePackets(new ColumnList("GRCAdvicePacketId",
																					 "GRCAdviceDOCId as GRCAdviceId",
																					 "PacketNo", "PacketDocNo", "StatusDisplay")
															  , new FilterCriteria("GRCAdviceDocId= '" + adviceDocID + "'")
															  , null);

			DataSet dstAdviceValue = _DAL.GetAdviceValue(new ColumnList("GRCAdviceDOCId as GRCAdviceId", "DisplayOrder", "Particulars", "Value", "IsTotal"),
														  new FilterCriteria("GRCAdviceDocId= '" + adviceDocID + "'"),
														  null);

			DataSet dstAdviceItem = _DAL.GetAdviceItems(new ColumnList("GRCAdviceItemId",
																			 "GRCAdviceDOCId as GRCAdviceId",
																			 "GRCAdvicePacketId", "BarCode", "ItemName", "SendQty", "ReceiveQty", "DamageQty",
																			 "AdviceRate",
																			 "AdviceAmt", "AdviceChgAmt", "AdviceTaxAmt", "AdviceEffAmt",
																			 "Division",
																			 "Section",
																			 "Department",
																			 "Article", "LRemarks")
														 , new FilterCriteria("GRCAdviceDocId= '" + adviceDocID + "'")
														 , null);

			if(IsNew)
			{
				// Load always reads Rows[0], so a new object needs this blank row to get default
				// field values.
				DataRow nr = dsAdvice.Tables[0].NewRow();
				dsAdvice.Tables[0].Rows.Add(nr);
			}
			this.Load(dsAdvice, dstAdvicePacket, dstAdviceValue, dstAdviceItem);
		}

        /// <summary>
        /// Passes the caller's columns, filter and sort straight to the advice view query.
        /// </summary>
        protected override DataSet Get_List(ColumnList columns, FilterCriteria criteria, SortOrder sortOrder)
		{
			DataSet ds = _DAL.GetAdvices(columns, criteria
										 , sortOrder);
			return ds;
		}
		#endregion

		#region Private Methods

		/// <summary>
		/// Copies the first header row into the backing fields, replacing DBNull with a default.
		/// Both dates fall back to the application's current date, and numbers fall back to 0. It
		/// then rebuilds the typed child tables from the fetched result sets.
		/// </summary>
		private void Load(DataSet dsAdvice, DataSet dstAdvicePacket, DataSet dstAdviceValue, DataSet dstAdviceItem)
		{
			DataRow dr = dsAdvice.Tables[0].Rows[0];
			DateTime serverDateTime = VeldeBex.AppContext.CurrentDate;

			_id = DBValueToCLRConverter.ToString(dr["GRCAdviceDocId"], string.Empty);
			_docNumber = DBValueToCLRConverter.ToString(dr["DocNo"], string.Empty);
			_docDate = DBValueToCLRConverter.ToDateTime(dr["DocDate"], serverDateTime);
			_senderName = DBValueToCLRConverter.ToString(dr["StoreReplnSourceName"], string.Empty);
			_status = DBValueToCLRConverter.ToString(dr["StatusDisplay"], string.Empty);
			_transitDays = DBValueToCLRConverter.ToInt(dr["TransitDays"], 0);
			_dueDate = DBValueToCLRConverter.ToDateTime(dr["DueDate"], serverDateTime);
			_netAmount = DBValueToCLRConverter.ToDecimal(dr["NetAmt"], 0);
			_packetCount = DBValueToCLRConverter.ToInt(dr["NoOfPackets"], 0);
			_remarks = DBValueToCLRConverter.ToString(dr["Remarks"], string.Empty);

            Utilities.BuildTypedDataTable(_adviceItems, dstAdviceItem.Tables[0], true);
            Utilities.BuildTypedDataTable(_advicePackets, dstAdvicePacket.Tables[0]);

			// When prices may not be shown, the value table is built from a new empty table, so no
			// value rows are exposed even though they were fetched.
			if(CanReadPrice)
			{
				Utilities.BuildTypedDataTable(_adviceValue, dstAdviceValue.Tables[0]);
			}
			else
			{
				Utilities.BuildTypedDataTable(_adviceValue, new AdvicePacketCollection.AdviceValueDataTable());
			}
		}
		#endregion

		#region Lock Related Methods
		/// <summary>
		/// Reports the same type, number, signature and reason that ReceiveInFull uses when it
		/// locks the advice.
		/// </summary>
		protected override void Get_LockDetail(out LockedDocumentTypes documentType, out string documentNo
													, out string lockSignature, out LockReason lockReason, out string lockMessage)
		{
			documentType = LockedDocumentTypes.GRAdvice;
			documentNo = DocNumber;
			lockSignature = string.Concat(LockedDocumentTypes.GRAdvice, "_", ID);
			lockReason = LockReason.Modification;
			lockMessage = string.Empty;
		}

		#endregion
	}
}
