/*
 * Builds and maintains the MOP rows and deno rows of a deposit or refund bill, and decides the
 * bill's totals and balance status from them. AddMOPFromMaster turns a master data row into a new
 * MOP row with zeroed amounts, a sign taken from GetMOPSign and an exchange rate looked up by
 * currency. ComputeMOP then derives base and forex figures from each row's Tender, sums them into
 * CollectionAmount and AdjustedAmount, and sets Amount or BalanceAmount and BillBalanceStatus. The
 * two renumbering methods reassign POSBillMOPId values 1..n and carry deno rows to the new ids.
 * The other helpers check rows and gift vouchers, clear loyalty and note entries, and read the doc
 * scheme or settlement state through _DAL; all of them work on the shared _depRefBillMOPs and
 * _depRefBillMOPDenos tables.
 */
using System ;
using System.Collections.Generic ;
using System.Data ;
using System.Linq ;
using System.Transactions ;

using Microsoft.Practices.Unity;

using VeldeBex ;
using VeldeBex.Core ;
using VeldeBex.Globalization ;

using IXLEDEX.SharedBusiness;
using NPOS.Types;
using NPOS.Types.DepRefBill;
using IXLEDEX.DocNumbering.Business;

using IXLEDEX.Globalization;
using IXLEDEX.Wallet;
using IXLEDEX.Security;
using NPOS.LicenseHelper;

namespace IXLEDEX.DepRefBill.Business
{
	public partial class DepRefBillBase : RootBusinessObjectBase , NPOS.Types.DepRefBill.IDepRefBillBase 
	{
		#region internal member declaration
		decimal _netAmount        = 0M ;
		/// <summary>
		/// Read by ComputeMOP as the Amount of a saved refund bill ('R'), in place of a figure
		/// recomputed from the tenders.
		/// </summary>
		decimal _targetAmount     = 0M ;
		internal bool _saveAsCreditNote  = false ;
		internal bool _saveAsDebitNote   = false ;
		#endregion internal member declaration
		#region private member declaration
		private bool _insideLoad = false;
		#endregion private member declaration


        #region public member declaration
        #endregion public member declaration

		#region ExternalDataMember
		#endregion ExternalDataMember

		#region ForeignKeyInitialization
		#endregion ForeignKeyInitialization



		public bool _redeemedButBillNotSaved = false ;
		#region Private Properties & Methods
		/// <summary>
		/// Adds a MOP row for deposit/refund bill built from the MOP master.
		/// </summary>
		/// <param name="mopMaster"></param>
		/// <returns></returns>
		private DepRefBillCollection.DepRefBillMOPsRow AddMOPFromMaster(DataRow mopMaster)
		{
            // Holds the currency lookup result; it is filled only when the master row names a
            // currency.
            DataSet ds = null;
            
			// GetMOPSign returns null for a type it does not list, and that null is stored below
			// as a DB null MOPSign rather than an empty string.
			string mopSignAndType = GetMOPSign(mopMaster);
			// Add default MOP row
			DepRefBillCollection.DepRefBillMOPsRow newMOPRow = DepRefBillMOPs.NewDepRefBillMOPsRow() ;
			
			newMOPRow.MOPId           = DBValueToCLRConverter.ToString(mopMaster["MOPId"], "");
			newMOPRow.MOPName         = DBValueToCLRConverter.ToString(mopMaster["MOPName"], "");
			// MOPDesc here and MOPStlmDesc further down both copy the master's MOPName, so all
			// three text columns start out equal.
			newMOPRow.MOPDesc         = DBValueToCLRConverter.ToString(mopMaster["MOPName"], "");
			newMOPRow.MOPShortCode    = DBValueToCLRConverter.ToString(mopMaster["Shortcode"], "");
			newMOPRow.MOPType         = DBValueToCLRConverter.ToString(mopMaster["Type"], ""); 
			if (!string.IsNullOrEmpty(mopSignAndType))
			    newMOPRow.MOPSign = mopSignAndType ;
			else
			    newMOPRow.SetMOPSignNull() ; 
			newMOPRow.CCCommPercent   = DBValueToCLRConverter.ToDecimal(mopMaster["MOPCCCommPercent"], 0.00M);
			newMOPRow.CCCommAmt       = 0M;
			newMOPRow.DisplayOrder    = DBValueToCLRConverter.ToInt(mopMaster["DisplayOrder"], 0);
			newMOPRow.CurrencyId      = DBValueToCLRConverter.ToString(mopMaster["CurrencyId"], "");
			newMOPRow.CurrencyName    = DBValueToCLRConverter.ToString(mopMaster["CurrencyName"], "");
			newMOPRow.CurrencySymbol  = DBValueToCLRConverter.ToString(mopMaster["CurrencySymbol"], "");
			newMOPRow.IsBaseCurrency  = DBValueToCLRConverter.ToInt(mopMaster["IsBaseCurrency"], 0);
			newMOPRow.MOPStlmDesc     = DBValueToCLRConverter.ToString(mopMaster["MOPName"], "");
            newMOPRow.BlockPromotionMode = DBValueToCLRConverter.ToString(mopMaster["BlockPromotionMode"], "");
            newMOPRow.IsDenoApplicable = DBValueToCLRConverter.ToInt(mopMaster["IsDenoApplicable"], 0);
            newMOPRow.AllowMultiLine = DBValueToCLRConverter.ToInt(mopMaster["AllowMultiLine"], 0);
            newMOPRow.AllowGlobalIssueReceive = DBValueToCLRConverter.ToInt(mopMaster["AllowGlobalIssueReceive"], 0);
            newMOPRow.AllowNegativeTender = DBValueToCLRConverter.ToInt(mopMaster["AllowNegativeTender"], 0);
            // The marker is appended after MOPDesc and MOPStlmDesc were copied, so only MOPName
            // shows it; for example a master name "Voucher" becomes "Voucher [-]".
            if (newMOPRow.AllowNegativeTender == 1)
                newMOPRow.MOPName += " [-]"; 

			// ClearAllLoyaltyBenefitsFromCurrentBill removes only rows with RecordType 'C', so
			// rows built here with 'O' are never removed there.
			newMOPRow.RecordType      = "O";
			newMOPRow.POSDepRefBillId = 0;
            // Pre-increments the shared counter, so each new row gets the next id in turn. The
            // renumbering methods assign 1..n from their own local count and leave this counter
            // unchanged.
            newMOPRow.POSBillMOPId    = ++_posBillMOPId;
			newMOPRow.POSStlmId       = 0;
            newMOPRow.AdjBaseAmt      = 0.00M;
			newMOPRow.BaseAmt         = 0.00M;
            newMOPRow.BaseBalance     = 0.00M;
            newMOPRow.BaseTender      = 0.00M;
			newMOPRow.CCCommAmt       = 0M;
			newMOPRow.CCHolderName    = "";
			newMOPRow.CCNo            = "";
			newMOPRow.CCType          = "";
			newMOPRow.CCValidUpto     = "";
            newMOPRow.ForexAmt        = 0.00M;
            newMOPRow.ForexBalance    = 0.00M;
            newMOPRow.ForexTender     = 0.00M;

            // The credit-note, debit-note and redemption-token link columns all start null, so a
            // new row carries no linked document until a later step fills it in.
            newMOPRow.SetPOSBillCNIdNull() ;
            newMOPRow.SetCreditNoteNumberNull();
            newMOPRow.SetCNDateNull();
            newMOPRow.SetPOSBillCNDataVersionNull();
            newMOPRow.SetDetailNull();

            newMOPRow.SetPOSBillDNIdNull();
            newMOPRow.SetDebitNoteCustomerIdNull();
            newMOPRow.SetDNDateNull();
            newMOPRow.SetPOSBillDNDataVersionNull();
            newMOPRow.SetDetailNull();

            newMOPRow.SetLPRedemptionTokenNoNull();
            newMOPRow.SetRedeemOnNull();
            newMOPRow.SetRedeemPointNull();
            newMOPRow.SetLPRedemptionTokenMemberCardNoNull();
            newMOPRow.SetPOSBillRedemptionTokenDataVersionNull();

			// With Tender at zero, ComputeMOP treats the row as untendered and sets its
			// ForexTender and BaseTender to zero.
			newMOPRow.Tender          = 0.00M;
            // An empty CurrencyId leaves ForexRate at 0, and ComputeMOP then copies Tender
            // straight into BaseTender with no conversion.
            if (newMOPRow.CurrencyId.Length > 0)
            {
                // Doubling each apostrophe keeps an id that contains one a valid quoted literal in
                // the filter. If no currency row matches, a BLLException is thrown before the row
                // is added; otherwise only the first row's ExchangeRate is used, and a DB null
                // there becomes 0.
                ds = _DAL.GetCurrencyInfo(null, new FilterCriteria("CurrencyId = '" + newMOPRow.CurrencyId.Replace("'", "''") + "'"), null);
                if (ds.Tables[0].Rows.Count == 0)
                    throw new BLLException(String.Format("Invalid currency id {0} specified for MOPId {1}", newMOPRow.CurrencyId, newMOPRow.MOPName));
                newMOPRow.ForexRate  = DBValueToCLRConverter.ToDecimal(ds.Tables[0].Rows[0]["ExchangeRate"], 0M);
            }
            else
            {
                newMOPRow.ForexRate  = 0.00M;
            }

			// The row joins the table only after every column is set, and it is returned so the
			// caller can fill in Tender and the other entry fields.
			DepRefBillMOPs.AddDepRefBillMOPsRow(newMOPRow);
			return newMOPRow;
		}

		/// <summary>
		/// Renumbers every MOP row 1, 2, 3… in row order. Outside a load, deno rows are also moved
		/// from their MOP's old id to its new one, for MOPs with IsDenoApplicable = 1 only. A
		/// repeated old id among those MOPs (a copied line) keeps the first line's new id.
		/// </summary>
		private void GeneratePseudoDepRefBillMOPIds(bool isInLoadMethod)
		{
			// Holds each row's id from before renumbering, so it can serve as the key that finds
			// that row's deno rows.
			int oldMOPId = 0;
			// Sorted in ascending order
			SortedDictionary<int, int> oldNewVouchers = new SortedDictionary<int, int>();

			// Both scopes are disposed at the end of the using blocks, even when an exception
			// leaves the method early.
			using (this.BypassChangeTracking)
			{
				using (this.BypassAuthorizationChecks)
				{
					int pseudoPosBillMOPId = 0;
					#region First if is called from the Load method and main check is performed here
					// Walks the rows in table order. For example, rows with ids 3, 7 and 9 become
					// 1, 2 and 3; if only the second is deno-applicable, the map holds the single
					// pair 7 to 2.
					foreach (DepRefBillCollection.DepRefBillMOPsRow mop in _depRefBillMOPs.Rows)
					{
						// During a load no map is built, so only the MOP rows are renumbered and
						// the deno rows keep their ids.
						if (!isInLoadMethod)
						{
							oldMOPId = mop.POSBillMOPId;
							mop.POSBillMOPId = ++pseudoPosBillMOPId;
							if (mop.IsDenoApplicable == 1 && !oldNewVouchers.ContainsKey(oldMOPId))
								oldNewVouchers.Add(oldMOPId, mop.POSBillMOPId); 
						}
						else
						    mop.POSBillMOPId = ++pseudoPosBillMOPId;
					#endregion
					#region Now Obtain the pair of values from SortedDictionary and Reverse the object and make a list
					}
					// Old ids are visited from highest to lowest. All deno rows are selected by
					// their old ids before any row is moved, so a row moved to a new id equal to a
					// still-pending old id is not selected and moved a second time.
					List<KeyValuePair<int, int>> newPOSBillMOP = oldNewVouchers.ToList();
					newPOSBillMOP.Reverse();

					List<DepRefBillCollection.DepRefBillMOPDenoRow[]> mopVoucherSets = new List<DepRefBillCollection.DepRefBillMOPDenoRow[]>();
					foreach (KeyValuePair<int, int> oldNewVoucherIds in newPOSBillMOP)
					{
						DepRefBillCollection.DepRefBillMOPDenoRow[] mopVouchers = (DepRefBillCollection.DepRefBillMOPDenoRow[])
														 _depRefBillMOPDenos.Select("POSBillMOPId = " + oldNewVoucherIds.Key);
						mopVoucherSets.Add(mopVouchers);
					}
					// Each selected set sits at the same index as its pair in newPOSBillMOP,
					// because both lists were built in the same order. For example, with pairs 3
					// to 2 and 2 to 1, the rows of old id 3 move to 2 and the rows of old id 2
					// move to 1; rows that were just moved to 2 were never in the second set, so
					// they stay at 2.
					for (int setIndex = 0; setIndex < mopVoucherSets.Count; setIndex++)
					{
						foreach (DepRefBillCollection.DepRefBillMOPDenoRow mopDenoRow in mopVoucherSets[setIndex])
						    mopDenoRow.POSBillMOPId =  newPOSBillMOP[setIndex].Value;
					}	
					#endregion
				}
			}
		}
		
        /// <summary>
        /// Computes MOP details for deposit/refund bill.
        /// </summary>
        private void ComputeMOP()
        {
            // Set when any CSH row has a positive tender. A positive balance then counts as
            // Refundable instead of NotBalanced.
            bool   isCSHMOPFound = false;
 
            // Stays true for the whole computation, so other members can tell that one is in
            // progress; the finally block clears it even if a step throws.
            _insideComputeMOP = true;
            try
			{
				using (this.BypassAuthorizationChecks)
				{
					#region Calculate Forex and Base Value From Tender
				   foreach (DepRefBillCollection.DepRefBillMOPsRow mop in _depRefBillMOPs.Rows)
				   {
					   // Upper-casing makes the type test case-insensitive here, unlike the exact
					   // string comparisons in IsMOPRowValid and
					   // ClearAllLoyaltyBenefitsFromCurrentBill.
					   if (mop.MOPType.ToUpper() == "CSH" && 
                           mop.Tender > 0M)
					   {
						   isCSHMOPFound = true;
					   }

					   // Math.Abs lets a negative tender, such as a DNA or CNI entry, be converted
					   // the same way as a positive one.
					   if (Math.Abs(mop.Tender) > 0M)
					   {
						   // A positive rate means Tender is in foreign currency; for example,
						   // Tender 10 at rate 82.5 gives ForexTender 10 and BaseTender 825.
						   // Without a rate, BaseTender equals Tender and ForexTender keeps its
						   // current value.
						   if (mop.ForexRate > 0M)
						   {
							   mop.ForexTender = mop.Tender;
							   mop.BaseTender = mop.ForexTender*mop.ForexRate;
						   }
						   else
						   {
							   mop.BaseTender = mop.Tender;
						   }
					   }
					   else
					   {
						   mop.ForexTender = 0.00M;
						   mop.BaseTender = 0.00M;
					   }
                       // BaseBalance starts at 0 in AddMOPFromMaster, so BaseAmt equals BaseTender
                       // unless a balance was recorded on the row.
                       mop.BaseAmt = (mop.BaseTender - mop.BaseBalance);
					   
					   // Only cash in a non-base currency is converted back. For example, BaseAmt
					   // 825 at rate 82.5 gives ForexAmt 10, and with ForexTender 10 the
					   // ForexBalance is 0.
					   if (mop.MOPType.ToUpper() == "CSH"  && !(mop.IsBaseCurrency == 1))
					   {
                           mop.ForexAmt = ( mop.BaseAmt / mop.ForexRate );
						   mop.ForexBalance = ( mop.ForexTender - mop.ForexAmt );
					   }
					   // The adjusted amount is reset on every pass and is not derived here.
					   mop.AdjBaseAmt = 0.00M;

                    }
					#endregion
					#region For Displaying CollectionAmount and AdjustedAmount
					// AND binds tighter than OR, so the sum covers positive BaseTender rows other
					// than DNI and CNI, plus any VCH row that allows negative tender, whatever its
					// sign. For example, CSH 500 and such a VCH at -100 give a CollectionAmount of
					// 400.
					object posTotalAmt = _depRefBillMOPs.Compute("SUM(BaseTender)", "BaseTender > 0 AND MOPType <> 'DNI' AND MOPType <> 'CNI' OR (MOPType = 'VCH' AND AllowNegativeTender = 1)");
					// Sums only negative DNA tenders, so AdjustedAmount is zero or negative.
					// Compute returns DBNull when no row matches, which is why both results are
					// mapped to 0 below.
					object adjustedAmt = _depRefBillMOPs.Compute("SUM(BaseTender)", "BaseTender < 0 AND MOPType = 'DNA'");
					this.CollectionAmount = (posTotalAmt == DBNull.Value) ? 0.00M : (decimal) posTotalAmt;
					this.AdjustedAmount = (adjustedAmt == DBNull.Value) ? 0.00M : (decimal) adjustedAmt;
					#endregion

                    #region Build Entire Bill Balance Status
                    // For a saved bill, the total is taken from the stored _balance or
                    // _targetAmount rather than recomputed from tenders. For a new deposit, for
                    // example, CollectionAmount 1000 and AdjustedAmount -200 give a BalanceAmount
                    // of 800.
                    if (!IsNew)
                    {
                        if (this.DepRefType.ToUpper() == "D")
                            this.BalanceAmount = this._balance;
                        else if (this.DepRefType.ToUpper() == "R")
                            this.Amount = this._targetAmount ;
                    }
                    else
                    { 
                        // Computation for New Bill
                        if (this.DepRefType.ToUpper() == "D")
                            this.BalanceAmount = this.CollectionAmount + this.AdjustedAmount;
                        else if (this.DepRefType.ToUpper() == "R")
                            this.Amount = this.CollectionAmount;
                    }
					// Any DepRefType other than 'D' is measured by Amount.
					decimal balanceExp = (this.DepRefType.ToUpper() == "D") ? this.BalanceAmount : this.Amount;

                        // On a saved bill, a CNI row with a negative tender, or failing that a DNI
                        // row with a positive tender, decides the status before the balance is
                        // looked at.
                        if(!IsNew) 
                        { 
					        if(this.IsCNIExists())
					        {
						        this.BillBalanceStatus = BalanceStatus.CNI ;
					        }
                            else if(this.IsDNIExists())
                            {
                                this.BillBalanceStatus = BalanceStatus.DNI;
                            }
					        else if(balanceExp > 0.00M) 
					        { 
						        // A positive balance counts as Refundable only when some cash was
						        // tendered; otherwise the bill stays NotBalanced.
						        if(isCSHMOPFound) 
							        this.BillBalanceStatus = BalanceStatus.Refundable ;
						        else
							        this.BillBalanceStatus = BalanceStatus.NotBalanced ;
					        }
					        else if(balanceExp < 0.00M)
					        {
						        this.BillBalanceStatus = BalanceStatus.InBalance ;
					        }
					        else if(balanceExp == 0.00M)
					        {
						        this.BillBalanceStatus = BalanceStatus.Balanced ;
					        }
                        }
                        else 
                        {
                            // New bills skip the CNI and DNI checks. The three comparisons cover
                            // every decimal value, so a status is always assigned in both
                            // branches.
                            if(balanceExp > 0.00M) 
					        { 
						        if(isCSHMOPFound) 
							        this.BillBalanceStatus = BalanceStatus.Refundable ;
						        else
							        this.BillBalanceStatus = BalanceStatus.NotBalanced ;
					        }
					        else if(balanceExp < 0.00M)
					        {
						        this.BillBalanceStatus = BalanceStatus.InBalance ;
					        }
					        else if(balanceExp == 0.00M)
					        {
						        this.BillBalanceStatus = BalanceStatus.Balanced ;
					        }
                        } 
				    // The four total changes are raised after every value is final, and they are
				    // raised even when a value did not change.
				    this.OnPropertyChanged("CollectionAmount");
				    this.OnPropertyChanged("Amount");    
				    this.OnPropertyChanged("AdjustedAmount");
				    this.OnPropertyChanged("BalanceAmount");

					#endregion

				}
			}
            finally
            {
                _insideComputeMOP = false;
            }
        }
		/// <summary>
		/// Obtains lock status and reason for locking the specified MOP row.
		/// </summary>
		/// <param name="mop"></param>
		/// <returns></returns>
        private MOPEntryLockedReasons IsMOPLocked(DepRefBillCollection.DepRefBillMOPsRow mop)
        {
			// The deno check comes first, so a deno-applicable row is never locked whatever its
			// type. Every other row reports some lock reason: CNR and CNI get their own reasons,
			// and any other type gets OtherReason.
			if (DBValueToCLRConverter.ToInt(mop.IsDenoApplicable, 0) == 1)
				return MOPEntryLockedReasons.NotLocked;
            else if (mop.MOPType.ToUpper() == "CNR")
                return MOPEntryLockedReasons.OriginalBill;
            else if (mop.MOPType.ToUpper() == "CNI")
                return MOPEntryLockedReasons.CreditNoteCustomer;
            else
            return MOPEntryLockedReasons.OtherReason;
        }

        /// <summary>
        /// Nulls the entered data columns but leaves POSBillMOPId and VCHType set, so the emptied
        /// row stays linked to its MOP and keeps its voucher type.
        /// </summary>
        private void ClearMOPDenominationRow(DepRefBillCollection.DepRefBillMOPDenoRow mopDenominationToClear)
        {
			using(this.BypassAuthorizationChecks)
			{
				mopDenominationToClear.SetDenoNoNull();
				mopDenominationToClear.SetNoOfUnitNull();
				mopDenominationToClear.SetPerUnitValueNull();
				mopDenominationToClear.SetDescriptionNull();
				mopDenominationToClear.SetExpiresOnNull();
				mopDenominationToClear.SetValidUptoNull();
				mopDenominationToClear.SetGVBookletNoNull();
				mopDenominationToClear.SetGVCategoryNameNull();
				mopDenominationToClear.SetDenoAmtNull();
			}
        }
        /// <summary>
        /// Checks for adjusted Records is Valid or not in the BillMop file
        /// </summary>
        /// <param name="drow"></param>
        /// <param name="reason"></param>
        /// <returns></returns>
        private bool IsMOPRowValid(DataRow drow, out string reason)
        {
            // A zero tender always passes. A negative one passes only for DNA, for CNI, or when
            // AllowNegativeTender is nonzero; for example, CSH at -50 with AllowNegativeTender 0
            // fails with a reason.
            bool isValid = true;
            reason = "";
            decimal tender           = DBValueToCLRConverter.ToDecimal(drow["Tender"], 0.00M);
            string  mopType          = DBValueToCLRConverter.ToString(drow["MOPType"], "");
            int allowNegativeTender =DBValueToCLRConverter.ToInt(drow["AllowNegativeTender"], 0);

            if (tender < 0M && mopType!="DNA" && mopType!= "CNI" && allowNegativeTender==0)
            {
                reason = "MOP value should be positive.";
                return isValid = false;
            }
            return isValid;

       
        }
        /// <summary>
        /// Checks for Valid Record in DenoData
        /// </summary>
        /// <param name="drow"></param>
        /// <param name="reason"></param>
        /// <returns></returns>
        private bool IsMOPDenoRowValid(DataRow drow, out string reason)
        {
            // Accepts every row, with an empty reason.
            reason = "";
            return true;
        }

        /// <summary>
        /// Remove Loyalty Entries for Current Bill.This is useful when we are rebuilding
        /// MOP collections.
        /// </summary>
        private void ClearAllLoyaltyBenefitsFromCurrentBill()
        {
            using (this.BypassAuthorizationChecks)
            {
                // The first pass resets every RED, CNR and DNA row: its tender becomes zero, its
                // Detail is cleared, and its type-specific link columns are nulled. The type
                // comparison is exact, so the case must match.
                foreach (DepRefBillCollection.DepRefBillMOPsRow mopRow in _depRefBillMOPs)
                {
                    if (mopRow.MOPType != "RED" && 
                        mopRow.MOPType != "CNR" &&
                        mopRow.MOPType != "DNA")
                        continue;

                    mopRow.Tender = 0M;
                    mopRow.SetDetailNull();
                    if (mopRow.MOPType == "RED")
                    {
                        mopRow.SetLPRedemptionTokenIdNull();
                        mopRow.SetLPRedemptionTokenMemberCardNoNull();
                        mopRow.SetLPRedemptionTokenNoNull();
                    }
                    if (mopRow.MOPType == "CNR")
                    {
                        mopRow.SetPOSBillCNIdNull();
                        mopRow.SetPOSBillCNDataVersionNull();
                        mopRow.SetCreditNoteNumberNull();
                        mopRow.SetCreditNoteCustomerIdNull(); 
                    }
                    if (mopRow.MOPType == "DNA")
                    {
                        mopRow.SetPOSBillDNIdNull();
                        mopRow.SetPOSBillDNDataVersionNull();
                        mopRow.SetDebitNoteNumberNull();
                        mopRow.SetDebitNoteCustomerIdNull(); 
                    }
                }

                // Only rows with RecordType 'C' are candidates for removal, and each of them, its
                // tender zeroed above, is removed; other rows stay in the collection.
                DepRefBillCollection.DepRefBillMOPsRow[] ltyMOPsToRemove = (DepRefBillCollection.DepRefBillMOPsRow[])
                                                                                _depRefBillMOPs.Select("MOPType ='RED' and RecordType = 'C'");
                // Select returns an array snapshot, so RemoveMOP can delete rows while this loop
                // walks it.
                foreach (DepRefBillCollection.DepRefBillMOPsRow mopToRemove in ltyMOPsToRemove)
                {
					if(mopToRemove.Tender == 0M)
                      RemoveMOP(mopToRemove.POSBillMOPId);
                }
				
                // Credit-note and debit-note rows are removed in the same way as the RED rows
                // above, each from its own snapshot.
                DepRefBillCollection.DepRefBillMOPsRow[] creditNotesMOPsToRemove = (DepRefBillCollection.DepRefBillMOPsRow[])
                                                                                _depRefBillMOPs.Select("MOPType ='CNR' and RecordType = 'C'");
                foreach (DepRefBillCollection.DepRefBillMOPsRow mopToRemove in creditNotesMOPsToRemove)
                {
					if(mopToRemove.Tender == 0M)
					  RemoveMOP(mopToRemove.POSBillMOPId);
                }
                DepRefBillCollection.DepRefBillMOPsRow[] debitNotesMOPsToRemove = (DepRefBillCollection.DepRefBillMOPsRow[])
                                                                                _depRefBillMOPs.Select("MOPType ='DNA' and RecordType = 'C'");
                foreach (DepRefBillCollection.DepRefBillMOPsRow mopToRemove in debitNotesMOPsToRemove)
                {
					if(mopToRemove.Tender == 0M)
						RemoveMOP(mopToRemove.POSBillMOPId);
                }
               
            }
        }
        /// <summary>
        /// Gets the deposit/refund bill doc scheme.
        /// </summary>
        /// <param name="billType">Deposit or refund bill type.</param>
        /// <returns>Deposit/refund bill document scheme.</returns>
        private int GetDocScheme(string billType)
        {
            // The terminal row is found by this machine's name, and only the column for the bill
            // type is fetched. Any billType other than "D" or "R" returns 0 without a lookup.
            int docScheme = 0;
            DataSet terminalDS = null;

            if (billType == "D")
            {
                terminalDS = _DAL.GetTerminalInfo(new ColumnList(new string[] { "DepositBillDocSchemeId" }),
                                            new FilterCriteria("TerminalName='" + Environment.MachineName.Replace("'", "''") + "'"), null);
                docScheme = DBValueToCLRConverter.ToInt(terminalDS.Tables[0].Rows[0]["DepositBillDocSchemeId"], 0);
            }
            else if (billType == "R")
            {
                terminalDS = _DAL.GetTerminalInfo(new ColumnList(new string[] { "RefundBillDocSchemeId" }),
                                                new FilterCriteria("TerminalName='" + Environment.MachineName.Replace("'", "''") + "'"), null);
                docScheme = DBValueToCLRConverter.ToInt(terminalDS.Tables[0].Rows[0]["RefundBillDocSchemeId"], 0);
            }
            return docScheme;
        }
        
        /// <summary>
        /// Renumbers the MOP rows 1..n in table order like GeneratePseudoDepRefBillMOPIds, but it
        /// updates each old id's deno rows straight after selecting them instead of selecting all
        /// sets first.
        /// </summary>
        private void GeneratePseudoPOSBillMOPIds(bool isInLoadMethod)
        {
            int oldMOPId = 0;
            // Sorted in ascending order
            SortedDictionary<int, int> oldNewVouchers = new SortedDictionary<int, int>();

            using (this.BypassChangeTracking)
            {
                using (this.BypassAuthorizationChecks)
                {
                    int pseudoPosBillMOPId = 0;
                    #region First if is called from the Load method and main check is performed here
                    foreach (DepRefBillCollection.DepRefBillMOPsRow mop in _depRefBillMOPs.Rows)
                    {
                        if (!isInLoadMethod)
                        {
                            oldMOPId = mop.POSBillMOPId;
                            mop.POSBillMOPId = ++pseudoPosBillMOPId;
                            // Add throws on a repeated key, so this path needs distinct old ids
                            // among deno-applicable rows.
                            if (mop.IsDenoApplicable == 1)
                                oldNewVouchers.Add(oldMOPId, mop.POSBillMOPId);
                        }
                        else
                            mop.POSBillMOPId = ++pseudoPosBillMOPId;
                        #endregion
                        #region Now Obtain the pair of values from SortedDictionary and Reverse the object and make a list
                    }
                    List<KeyValuePair<int, int>> newPOSBillMOP = oldNewVouchers.ToList();
                    newPOSBillMOP.Reverse();

                    foreach (KeyValuePair<int, int> oldNewVoucherIds in newPOSBillMOP)
                    {

                        DepRefBillCollection.DepRefBillMOPDenoRow[] mopVouchers = (DepRefBillCollection.DepRefBillMOPDenoRow[])
                                                                 _depRefBillMOPDenos.Select("POSBillMOPId = " + oldNewVoucherIds.Key);
                        foreach (DepRefBillCollection.DepRefBillMOPDenoRow mopDenoRow in mopVouchers)
                            mopDenoRow.POSBillMOPId = oldNewVouchers[oldNewVoucherIds.Key];
                    }
                    #endregion
                }
            }
        }
        
        bool _isSettledBill = false;

        /// <summary>
        /// Checks whether the bill date is settled or not 
        /// </summary>
        /// <returns></returns>
        internal bool IsBillDateSettled()
        {
            // The answer depends only on BillDate, not on this bill's settlement record;
            // IsSettledBill is the check by bill id.
            return _DAL.IsDateSettled(this.BillDate);
        }
		/// <summary>
		/// Obtain the sign of the MOP from mop master.
		/// </summary> 
		/// <param name="mop"></param>
		/// <returns></returns>
        private string GetMOPSign(DataRow mop)
        {
            // Maps the master row's Type to a sign: "-" for DNA and CNI, and "+" for every other
            // listed type. The match is exact, so "csh" or an unlisted type returns null.
            switch (DBValueToCLRConverter.ToString(mop["Type"], ""))
            {
                case "CSH":
                    return "+";
                case "EDC":
                    return "+";
                case "GVH":
                    return "+";
                case "VCH":
                    return "+";
					
				case "RED":
					return "+";
                case "CNR":
					return "+";
                   
				case "DNA":
					return "-";
                case "CNI":
                    return "-";
                   
                case "DNI":
					return "+";
				default:
					return null;
            }
        }
		
		/// <summary>
        /// This is used to get Gift voucher no to the server to validate against the 
        /// voucher no
        /// </summary>
        /// <param name="gvNo"></param>
        /// <returns></returns>
        private DataSet GetGiftVoucherDataFromWEB(string gvNo)
        {
            // An empty or null number is rejected before any lookup. Because an empty result also
            // throws, callers always receive at least one row.
            if (string.IsNullOrEmpty(gvNo))
                throw new BLLException("Invalid gift voucher number supplied.");

            DataSet giftVoucherData = _DAL.GetGiftVoucherDataFromWEB(gvNo);
            if (giftVoucherData.Tables[0].Rows.Count == 0)
                throw new BLLException(String.Format("No gift voucher data is found in web against the given gift voucher number '{0}'.", gvNo));

            return giftVoucherData;
        }


        /// <summary>
        /// Convert a fieldValue of a row to a decimal value
        /// </summary>
        /// <param name="fieldValue"></param>
        /// <returns></returns>
        private decimal ToDecimal(object fieldValue)
        {
            return DBValueToCLRConverter.ToDecimal(fieldValue, 0.00M);          
        }

        /// <summary>
        /// Checks for CNI Exists
        /// </summary>
        /// <returns></returns>
        private bool IsCNIExists()
        {
            DataRow[] drows = _depRefBillMOPs.Select("MOPType = 'CNI' and Tender < 0");
            return drows.Length > 0;
        }

        /// <summary>
        /// Checks for DNI Exists.
        /// </summary>
        /// <returns></returns>
        private bool IsDNIExists()
        {
            DataRow[] drows = _depRefBillMOPs.Select("MOPType = 'DNI' and Tender > 0");
            return drows.Length > 0;
        }

        /// <summary>
        /// Checks if the gift voucher can be redeemed; if not gives reason
        /// </summary>
        /// <param name="gvNo"></param>
        /// <param name="gvData"></param>
        /// <param name="failureReason"></param>
        /// <returns></returns>
        private bool CanRedeemGiftVoucher(string gvNo, out DataSet gvData, out string failureReason)
        {
            failureReason = string.Empty;
            gvData = null;
            // Defaults to now, so a voucher with neither date set passes the date check below.
            DateTime gvLastDate = System.DateTime.Now;
            string gvLastDateSource = string.Empty;
            // Missing authorization throws instead of returning false, and it is checked before
            // any voucher lookup.
            if (!IsGVRedemptionAllowed())
            {
                throw new BLLException("You are not authorized for GV redemption.");
            }
            DataSet giftVoucherData = GetGiftVoucherDataFromWEB(gvNo);

            if (giftVoucherData.Tables[0].Rows.Count == 0)
            {
                failureReason = string.Format("Gift voucher '{0}' does not exist.", gvNo);
                return false;
            }
            // Only the first returned row is read.
            bool isRedeemed = DBValueToCLRConverter.ToBoolean(giftVoucherData.Tables[0].Rows[0]["IsRedeemed"]);
            bool isLocked = DBValueToCLRConverter.ToBoolean(giftVoucherData.Tables[0].Rows[0]["IsLocked"]);
            DateTime? gvExpiryDate = DBValueToCLRConverter.ToNullableDateTime(giftVoucherData.Tables[0].Rows[0]["ExpiresOn"]);
            DateTime? gvValidUpto = DBValueToCLRConverter.ToNullableDateTime(giftVoucherData.Tables[0].Rows[0]["ValidUpto"]);
            string lockedCuID = DBValueToCLRConverter.ToString(giftVoucherData.Tables[0].Rows[0]["LockedCUID"], "");
            DateTime? lockedDate = DBValueToCLRConverter.ToNullableDateTime(giftVoucherData.Tables[0].Rows[0]["LockedOn"]);
            // The locked terminal is read from the part after the first ':'; for example, "S1:T05"
            // gives "T05", and a value without a colon leaves the name empty.
            string[] terminal = DBValueToCLRConverter.ToString(giftVoucherData.Tables[0].Rows[0]["LockedTerminal"], "").Split(':');
            string siteName = DBValueToCLRConverter.ToString(giftVoucherData.Tables[0].Rows[0]["LockedSiteName"], "");
            string terminalName = string.Empty;
            if (terminal.Length > 1)
                terminalName = terminal[1];
            // Lock is checked before redemption, so a voucher that is both locked and redeemed
            // reports the lock.
            if (isLocked)
            {
                failureReason = string.Format("Gift voucher no. '{0}' is locked for redemption.\n\nLocked by Site: {1}({2})\nLocked Terminal: {3}\nLocked Date: {4}",
                                                gvNo, siteName, lockedCuID, terminalName,
                                                lockedDate.Value.ToString("dd/MM/yyyy hh:mm:ss"));
                return false;
            }
            if (isRedeemed)
            {
                failureReason = string.Format("Gift voucher no. '{0}' is already redeemed. Can not redeem in current bill.", gvNo);
                return false;
            }
            // The earlier of the two dates is the last usable day, and a tie picks ValidUpto. For
            // example, ExpiresOn on the 10th and ValidUpto on the 15th give the 10th, with source
            // "E".
            if (gvExpiryDate != null && gvValidUpto != null)
            {
                if (gvExpiryDate.Value >= gvValidUpto.Value)
                {
                    gvLastDate = gvValidUpto.Value;
                    gvLastDateSource = "V";
                }
                else
                {
                    gvLastDate = gvExpiryDate.Value;
                    gvLastDateSource = "E";

                   
                }
            }
            if (gvExpiryDate == null && gvValidUpto != null)
            {
                gvLastDate = gvValidUpto.Value;
                gvLastDateSource = "V";
            }
            if (gvExpiryDate != null && gvValidUpto == null)
            {
                gvLastDate = gvExpiryDate.Value;
                gvLastDateSource = "E";
            }
                      
            // Only the date parts are compared, so a voucher stays redeemable through its whole
            // last day. With neither date set, gvLastDate is today and the check always passes.
            if(VeldeBex.AppContext.CurrentDate.Date > gvLastDate.Date)
            {
                if (gvLastDateSource == "E")
                {
                    failureReason = string.Format("Gift voucher no. '{0}' was expired on '{1}'. Can not redeem in current bill.", gvNo, gvLastDate.ToLongDateString());
                    return false;
                }
                if (gvLastDateSource == "V")
                {
                    failureReason = string.Format("Gift voucher no. '{0}' was valid upto '{1}'. Can not redeem in current bill.", gvNo, gvLastDate.ToLongDateString());
                    return false;
                }
            }
            
                // gvData is set only on success; on every false return it stays null.
                gvData = giftVoucherData;
                return true;
        }
        /// <summary>
        /// Checks if its settled bill or not
        /// </summary>
        /// <param name="posBillId"></param>
        /// <returns></returns>
        private bool IsSettledBill(int posBillId)
        {
            // A new bill is reported as not settled without any lookup. Otherwise it is settled
            // exactly when a settlement id is found for the given bill id.
            if (this.IsNew)
                return false;
            int? stlmId = _DAL.GetSettlementId(new ColumnList(new string[] { "POSStlmId" }),
                                               new FilterCriteria("POSDepRefBillId =" + posBillId), null);
            if (!stlmId.HasValue)
                return false;

            return true;
        }
		
		/// <summary>
		/// Appends vouchersToAdd empty deno rows carrying the MOP's type and current id; a count of
		/// zero or less adds none. Since the rows point at the current POSBillMOPId, a later
		/// renumber outside a load moves them only when the MOP has IsDenoApplicable = 1.
		/// </summary>
		private void AddMOPDenoVouchers(DepRefBillCollection.DepRefBillMOPsRow mop, int vouchersToAdd)
		{
			for (int mopVoucherNo = 1; mopVoucherNo <= vouchersToAdd; mopVoucherNo++)
			{
				DepRefBillCollection.DepRefBillMOPDenoRow mopVoucher = _depRefBillMOPDenos.NewDepRefBillMOPDenoRow();
				mopVoucher.VCHType = mop.MOPType;
				mopVoucher.POSBillMOPId = mop.POSBillMOPId;
                _depRefBillMOPDenos.AddDepRefBillMOPDenoRow(mopVoucher);
			}
		}

		#region Data Access Related
		/// <summary>
		/// Resolves the data access object from the Unity container on each call, then returns the
		/// data set that GetDepRefBills produces for the given columns, filter and order.
		/// </summary>
		protected override DataSet Get_List(ColumnList columns, FilterCriteria criteria, SortOrder sortOrder)
		{
            IDepRefBillDataAccess dataAccess = VeldeBex.Unity.Instance.Resolve<IDepRefBillDataAccess>();
            return dataAccess.GetDepRefBills(columns,criteria,sortOrder);
		}
		#endregion Data Access Related
				
		#endregion Private Properties & Methods
        /// <summary>
        /// Does no work; every field keeps its declared default.
        /// </summary>
        public DepRefBillBase()
		{
		}
		#region Workflow Trigger Handling

		string _GUID              = string.Empty ;
        string _walletMobileNumber = string.Empty;
        string _walletOTP          = string.Empty;
        string _walletRefNumber    = string.Empty;
        string _walletResponse     = string.Empty;

		string _walletRefundRefNumber = string.Empty;
        string _walletRefundResponse = string.Empty;
        bool oTPBasedCNI=false;
        string encryptedOTP = string.Empty;

		#endregion Workflow Trigger Handling
    }
}
