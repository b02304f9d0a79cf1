/*
 * Checks whether the current user and terminal may perform invoice operations, and keeps payment
 * rows consistent while they are edited. Most permission checks go through IsExecuteAllowed to
 * AuthorizationRules, often picking the operation name from the terminal's POSMode. Many checks
 * then look up a document lock by a "Type_Id" key through GetLockState, and treat a lock held by
 * another terminal as a refusal with a formatted message. The row hooks
 * AllowColumnValueChangeExtended and Collection_RowChanged decide which POSBillMOPs and
 * POSBillMOPDenos edits are accepted, then recompute tender, commission and Detail text; the
 * _insideComputeMOP and _insideComputeDenominations flags stop these hooks from running again on
 * their own writes. The remaining members read policy settings and call _DAL for settlement,
 * audit, PAN and wallet checks.
 */
namespace IXLEDEX.POS.Invoice.Business
{
    #region Using directives.

    using NPOS.Types.Discount;
    using NPOS.Types.Customer;
    using VeldeBex.Security.Business;
    using System;
    using System.Data;
    using System.Text;
    using System.Transactions;
    using System.IO;
    using System.Windows.Forms;
    using System.Diagnostics;
    using System.Linq;
    using Microsoft.Practices.Unity;
    using IXLEDEX.POS.Invoice.DataAccess;
    using IXLEDEX.POS.Invoice.Business.Validators;
    using IXLEDEX.SharedBusiness.Business;
    using NPOS.Types;
    using NPOS.Types.ItemMaster;
    using VeldeBex;
    using VeldeBex.Core;
    using IXLEDEX.POS.Terminal.Business;
    using IXLEDEX.POS.Terminal.DataAccess;
    using NPOS.Types.Terminal;
    using IXLEDEX.Security.Business;
    using VeldeBex.Security;
    using IXLEDEX.SharedBusiness;
    using IXLEDEX.DocNumbering;
    using IXLEDEX.ItemMaster.Business;
    using IXLEDEX.Security;
    using NPOS.Types.MyStore;
    using IXLEDEX.Globalization;
    using IXLEDEX.Common;
    using Newtonsoft.Json;
    using global::Common.Types;
    using global::Common.DataSync.Business;
    using System.Data.SqlTypes;
    using AppContext = VeldeBex.AppContext;

    #endregion

    public partial class InvoiceModel : RootBusinessObjectBase, IInvoice
    {
        #region User Permission Related Operations
         
        /// <summary>
        /// Returns the total PayDrop amount created against the given Customer code and bill date.
        /// </summary>
        /// <param name="customerId">The Customer against which PayDrop amounts are to be totaled.</param>        
        /// <param name="billDate">The Date for which PayDrop amounts are to be totaled.</param>        
        /// <returns>The total amount.</returns>
        private decimal GetTotalAmount(string customerId, DateTime billDate)
        {
            // Hands the customer and date to the data layer unchanged; nothing in this class adds
            // to or adjusts the total it returns.
            return _DAL.GetBelroZaAmtDay(customerId, billDate);
        }

        /// <summary>
        /// Determines if the current user has the permission (at execution rights) to perform the given ops.
        /// reads the current user from the process context.
        /// </summary>
        /// <param name="appOperations">The operations name as registered in the application context's SecurityHierarchy.AppOperation column.</param>
        /// <returns>True when current user has the permission, otherwise false.</returns>
        public bool IsExecuteAllowed(string appOperations)
        {
            // Most permission methods in this file funnel through here, so changing the
            // authorization source here changes them together; CanModifyCustomer and the
            // parameterless CanCreatePayDrop call AuthorizationRules directly and do not pass
            // through this method.
            return AuthorizationRules.IsExecuteAllowed(appOperations);
        }

        /// <summary>
        /// Returns true if the invoice hold process can be cancelled.
        /// </summary>
        /// <param name="posBillHoldId">Pos bill hold Id to be cancelled.</param>        
        /// <param name="reason">out param, contains plain text message with reason for not cancelling.</param>                
        /// <returns></returns>
        public bool CanCancelHoldBill(int posBillHoldId, out string reason)
        {
            // Cleared first so a successful return hands back an empty reason rather than whatever
            // the caller's variable held.
            reason = string.Empty;

            // Stays empty when the terminal is in neither POS nor OutTax mode, in which case the
            // permission check below is made against an empty operation name.
            string operationName = string.Empty;

            // POS and OutTax terminals use different operation names for the same cancel action,
            // so a role needs the right that matches the terminal's mode.
            if (_currentTerminal.POSMode == POSMode.POS)
                operationName = "POSHoldBillCancel";

            if (_currentTerminal.POSMode == POSMode.OutTax)
                operationName = "HoldBillCancel";

            // Permission is checked before the lock, so a user without the right gets the
            // permission message even if the bill is also locked elsewhere.
            if (!(IsExecuteAllowed(operationName)))
            {
                reason = string.Format(AppContext.ResourceManager.GetString("Invoice_HoldBillCancellationNotAllowed"));
                return false;
            }

            // check lock
            string lockId = LockedDocumentTypes.HoldBill.ToString() + "_" + posBillHoldId.ToString();

            // The key built just above is the type name, an underscore and the id, e.g.
            // "HoldBill_42" for hold id 42; CanRecallHeldBill builds the same key, so both checks
            // read the same lock record.
            LockInfo lockState = GetLockState(lockId);

            // is this document is not locked at the moment
            bool isLocked = lockState.IsLocked && lockState.Terminal != _currentTerminal.TerminalName;
            // A lock placed by this same terminal does not block; only a lock from a different
            // terminal name counts. This comparison is case-sensitive, unlike CanReturnBill and
            // LockReturnBill, which upper-case both names.
            if (isLocked)
            {
                // Placeholders are filled out of order: {5} is the document number shown after the
                // type name, {1} the lock reason, {2} and {3} the holder, and {4} the lock time in
                // the short date-time format.
                reason = string.Format("{0} '{5}' is locked for '{1}' by user {2} from terminal {3}." +
                    Environment.NewLine + Environment.NewLine + "The lock was placed at {4}.",
                    lockState.LockedDocumentTypeDisplay, lockState.LockReason, lockState.User,
                    lockState.Terminal, lockState.LockTime.Value.ToString(AppContext.ShortDateTimeFormat), lockState.LockedDocumentNo);

                return false;
            }
            // Reaching here means the user holds the right and the hold is unlocked or locked by
            // this terminal; this check does not place a lock itself.
            return true;
        }

        /// <summary>
        /// Returns true if the held delivery slip can be cancelled.
        /// </summary>
        /// <param name="heldDeliverySlipId">Held delivery slip id to be cancelled.</param>        
        /// <param name="reason">out param, contains plain text message with reason for not cancelling.</param>                
        /// <returns></returns>
        public bool CanCancelHeldDeliverySlip(int heldDeliverySlipId, out string reason)
        {
            reason = string.Empty;

            // Unlike held invoices, one operation name is used whatever the terminal's POSMode.
            string operationName = "DeliverySlipHoldCancel";

            if (!(IsExecuteAllowed(operationName)))
            {
                reason = string.Format(AppContext.ResourceManager.GetString("Invoice_HeldDeliverySlipCancelNotAllowed"));
                return false;
            }

            // check lock
            string lockId = LockedDocumentTypes.DeliverySlipHoldBill.ToString() + "_" + heldDeliverySlipId.ToString();

            // The key uses DeliverySlipHoldBill, e.g. "DeliverySlipHoldBill_7", so held slips and
            // held invoices never share a lock even when their ids are equal.
            LockInfo lockState = GetLockState(lockId);

            // is this document is not locked at the moment
            bool isLocked = lockState.IsLocked && lockState.Terminal != _currentTerminal.TerminalName;
            // Same-terminal locks are ignored here too, again with a case-sensitive name
            // comparison.
            if (isLocked)
            {
                reason = string.Format("{0} '{5}' is locked for '{1}' by user {2} from terminal {3}." +
                    Environment.NewLine + Environment.NewLine + "The lock was placed at {4}.",
                    lockState.LockedDocumentTypeDisplay, lockState.LockReason, lockState.User,
                    lockState.Terminal, lockState.LockTime.Value.ToString(AppContext.ShortDateTimeFormat), lockState.LockedDocumentNo);

                return false;
            }
            // True only when the right is held and no other terminal holds the lock.
            return true;
        }

        /// <summary>
        /// Returns true if the current user has the permission to create new Customer everywhere.
        /// Also returns the name of the user.
        /// </summary>
        /// <param name="userName">Name of the user needs authorisation, plain text, no formatting.</param>        
        /// <returns>True if the operation is permitted, other wise false.</returns>                
        public bool CanCreateCustomer(out string userName)
        {
            // userName is filled before the permission check, so it is returned whether or not
            // permission is granted, and a caller can name the user in a refusal message.
            userName = _loginUser.UserFullName;
            return IsExecuteAllowed("AddCustomer");
        }

        /// <summary>
        /// Returns true if the current user has the permission to modify Customer everywhere.
        /// </summary>
        /// <returns>True if the operation is permitted, other wise false.</returns>                
        public bool CanModifyCustomer()
        {
            // Calls AuthorizationRules directly instead of IsExecuteAllowed, and so ends in the
            // same call.
            return AuthorizationRules.IsExecuteAllowed("ModifyCustomer");
        }

        /// <summary>
        /// Returns true if altering the price of the given item is allowed.
        /// Also returns a plain text message explaining the reason for disallowing, if not allowed.
        /// </summary>
        /// <param name="item">Item info to be used to check.</param>        
        /// <param name="itemSerial">Serial no of the invoice item to be used to check.</param>                
        /// <param name="RSP">RSP of the invoice item to be used to check.</param>                        
        /// <param name="isInEditMode">Is the item in edit mode?</param>                                
        /// <param name="failureReason">out param, contains plain text message with reason for not allowing price change.</param>                      
        /// <returns>True if the operation is permitted, other wise false.</returns>                
        public bool CanEditPrice(ItemInfo item, int itemSerial, decimal RSP, bool isInEditMode, out string failureReason)
        {
            // failureReason stays empty on some false returns, namely a null item or, in edit
            // mode, a serial number with no matching row, so callers cannot count on a message
            // with every refusal.
            failureReason = string.Empty;
            POSBillItemCollection.POSBillItem[] _posBillItemRows = null;

            // A null item is refused with no reason text.
            if (item == null) return false;

            // The store-wide policy is checked before anything item-specific, so when it disables
            // price overwrite no item setting can re-enable it; the policy value must be something
            // Convert.ToBoolean accepts.
            if (!Convert.ToBoolean(PolicySettingReader.Read("AllowPriceOverwrite")))
            {
                failureReason = string.Format(AppContext.ResourceManager.GetString("Invoice_PriceOverwriteNotPossible"));
                return false;
            }

            // item level settings
            if (!Convert.ToBoolean(item.AllowPriceChangeInPOS))
            {
                // The item's barcode fills the placeholder of the resource message.
                failureReason = string.Format(AppContext.ResourceManager.GetString("Invoice_PriceChangeInPOSNotAllowed"), item.Barcode);
                return false;
            }

            // Outside edit mode only the policy and item flags apply, because the checks below
            // need an existing bill row for the serial number.
            if (isInEditMode)
            {
                // Rows are looked up by SerialNo in the in-memory POSBillItems table, and only the
                // first match is examined below.
                _posBillItemRows = (POSBillItemCollection.POSBillItem[])POSBillItems.Select("SerialNo =" + itemSerial);
                if (_posBillItemRows.Length == 0) return false;

                // A row that carries a DeliverySlipId is refused a price change.
                if (!_posBillItemRows[0].IsDeliverySlipIdNull())
                {
                    failureReason = "Price of delivery slip item cannot be edited.";
                    return false;
                }

                // A row with RefPOSBillItemId set is a return against an earlier bill line, and
                // its price is refused here.
                if (!_posBillItemRows[0].IsRefPOSBillItemIdNull())
                {
                    failureReason = string.Format("Item having barcode '{0}' is a return-against-bill item. Cannot edit item price.", _posBillItemRows[0].BarCode);
                    return false;
                }

                // Any non-empty PromoCode blocks the edit, whichever promotion it names.
                if (!string.IsNullOrEmpty(_posBillItemRows[0].PromoCode))
                {
                    failureReason = string.Format("Item having barcode '{0}' is under promotion. Cannot edit item price.", _posBillItemRows[0].BarCode);
                    return false;
                }
            }

            // In edit mode this is reached only when the row exists and has no delivery slip,
            // return reference or promotion.
            return true;
        }


        /// <summary>
        /// Returns true if redemption of points is allowed.
        /// Also returns a plain text message explaining the reason for disallowing, if not allowed.
        /// </summary>
        /// <param name="failureReason">out param, contains plain text message with reason for not allowing <br/>
        /// point redemption.</param>                      
        /// <returns>True if the operation is permitted, other wise false.</returns>                
        public bool CanRedeemPoints(bool pointCheckNeeded, decimal points, out string failureReason)
        {
            // Cleared first; ValidateWebDBConnection below may overwrite it with its own message.
            failureReason = string.Empty;

            // The web connection is checked first because the balance check below loads points
            // from the web.
            if (!SessionManager.ValidateWebDBConnection(out failureReason))
                return false;
            
            // The card checks run in order: card present, not expired, point benefit attached.
            // Each later check reads deeper into Customer.Card and relies on the one before having
            // passed.
            if (!Customer.Card.HasValue)
            {
                failureReason = "No card has been assigned to this customer.";
                return false;
            }

            if (Customer.Card.IsExpired)
            {
                failureReason = "Card assigned to this customer is expired.";
                return false;
            }

            if (!Customer.Card.PointBenefit.HasValue)
            {
                failureReason = "Card assigned to this customer has no point benefit attached to it.";
                return false;
            }

            // When pointCheckNeeded is false, only the connection and card checks apply and the
            // points argument is not looked at.
            if (pointCheckNeeded)
            {
                // Points must be an exact multiple of PointRedeem; with PointRedeem 50, 150 passes
                // (remainder 0) and 120 fails (remainder 20).
                if ((points % Convert.ToDecimal(Customer.Card.PointBenefit.PointRedeem) != 0))
                {
                    failureReason = string.Format("Please enter points in multiples of {0}.", Customer.Card.PointBenefit.PointRedeem);
                    return false;
                }

                // LoadPointsFromWeb refreshes the benefit immediately before Closing is read, so
                // the comparison uses the balance just fetched.
                Customer.Card.PointBenefit.LoadPointsFromWeb();
                if (points > Customer.Card.PointBenefit.AccumulationInfo.Closing)
                {
                    failureReason = string.Format("Current available point balance is {0}. Please enter lesser points to redeem.", Customer.Card.PointBenefit.AccumulationInfo.Closing);
                    return false;
                }
                // This check comes last, so 0 passes the multiple test (0 % n is 0) and the
                // balance test and is caught only here; negative values are caught here as well.
                if (points <= 0)
                {
                    failureReason = string.Format("You have entered '{0}' points for redemption. Points to be redeemed should be a non- zero positive value.", points);
                    return false;
                }
            }

            return true;
        }
        #endregion

        public bool CanCreatePayDrop()
        {
            // This overload is a bare permission check with no message; the overload with
            // failureReason below supplies one.
            return AuthorizationRules.IsExecuteAllowed("PayDrop");
        }

        /// <summary>
        /// Re-authenticate to login user for a approve/deapprove action.
        /// </summary>        
        public void SwitchToLoginUser()
        {
            string strPassword = string.Empty;

            // get password from DB
            DataSet dstADB = _DAL.GetUserInfo(null, new FilterCriteria("UserId = " + _loginUser.UserId), null);

            // Reads the stored password of the login user; Rows[0] requires the UserId lookup to
            // find that user, and an empty result throws.
            strPassword = DBValueToCLRConverter.ToString(dstADB.Tables[0].Rows[0]["Password"], "");

            // decrypt the password
            IEncryptionProvider encryptionProvider = VeldeBex.Unity.Instance.Resolve<IEncryptionProvider>();
            // The value is decrypted by whichever IEncryptionProvider the Unity container
            // resolves, so it must match the provider that encrypted the stored password.
            strPassword = encryptionProvider.Decrypt(strPassword);

            // convert decrypted string to string and add to the property.
            NPOSUser nposUser = new NPOSUser();
            try
            {
                // Signs in again as the login user, ending any switch to another user made for an
                // approve/deapprove action.
                nposUser.Login(_loginUser.Name, strPassword);
            }
            catch (BLLException)
            {
                // If that login fails and nposUser is not authenticated, the previous user's
                // stored credentials are used to sign back in, and the exception is then rethrown
                // so the caller still sees the failure.
                if (!nposUser.IsAuthenticated)
                    nposUser.Login(_previousUserName, _previousUserPassword);
                throw;
            }

            // Raised only after a successful login; listeners receive the login user's id and
            // name.
            OnUserSwitched(this, _loginUser.UserId.Value, _loginUser.Name);

            // ComputeItemRow runs again for every bill line, by serial number, once the user has
            // switched.
            foreach (POSBillItemCollection.POSBillItem row in _posBillItems)
                ComputeItemRow(row.SerialNo);
        }

        /// <summary>
        /// returns tru if difference between store operation start date and current date is greater 
        /// than pending settlement threshold.
        /// </summary>
        /// <param name="reason"></param>
        /// <returns></returns>
        public bool IsSettlementThresholdCrossed(out string reason)
        {
            // Empty unless the threshold is crossed.
            reason = "";

            TimeSpan tmpDtDiff = new TimeSpan();

            DateTime curDate = AppContext.CurrentDate;

            // The threshold is a number of days from policy; Convert.ToInt32 requires the setting
            // to hold an integer value.
            int allowedDays = Convert.ToInt32(PolicySettingReader.Read("PendingSettlementThreshold"));

            // Only rows with status 'S' count; MAX(StlmFor) over them gives the latest settled
            // date.
            string filterString = "Status = 'S'";

            DataSet dstSTDate = _DAL.GetSettlementData(new ColumnList(new string[] { "MAX(StlmFor) as StlmFor" }), new FilterCriteria(filterString), null);
            // When no settled row exists, MAX returns NULL and the days are counted from the
            // store's operation start date instead.
            if (dstSTDate.Tables[0].Rows[0]["StlmFor"] == DBNull.Value)
                tmpDtDiff = curDate - _storeInfo.OperationStartDate;
            else
                tmpDtDiff = curDate - DBValueToCLRConverter.ToDateTime(dstSTDate.Tables[0].Rows[0]["StlmFor"], curDate);

            // to compare last settlement date with current bill date 
            if (tmpDtDiff.Days > allowedDays)
            {
                // Reached only when whole days strictly exceed the threshold. With a threshold of
                // 3 and a last settlement on the 1st, a current date of the 5th gives 4 days and
                // blocks, while the 4th gives 3 and passes; TimeSpan.Days drops part days. A true
                // result means restricted, the opposite of the Can* methods.
                reason = string.Format(String.Format(AppContext.ResourceManager.GetString("Generic_RestrictedBySettlementThreshold"),
                   allowedDays), new string[] { });
                return true;
            }
            return false;
        }

        /// <summary>
        /// returns true if atleast one mop row has been added with type as DNI
        /// and current user has execute rights on CreateDN
        /// </summary>
        /// <returns></returns>
        public bool CanIssueDebitNoteInPOSBill()
        {
            bool blnInvaliDN = false;

            // Selects in-memory payment rows whose MOPType is exactly 'DNI'.
            POSBillItemCollection.POSBillMOP[] rows = ((POSBillItemCollection.POSBillMOP[])_posBillMOPs.Select("MOPType = 'DNI'"));
            // Both conditions are needed: at least one DNI row and the CreateDN right; when there
            // are no such rows, the permission is never asked for.
            if (rows.Length != 0 && IsExecuteAllowed("CreateDN"))
                blnInvaliDN = true;
            else
                blnInvaliDN = false;

            return blnInvaliDN;
        }

        /// <summary>
        /// if pos mode is others then true else 
        /// if current user has execute rights on AllowAdhocSale then true else false
        /// </summary>        
        public bool CanSaleAdhoc()
        {
            // Only OutTax terminals need the AllowAdhocSale right; every other mode allows ad hoc
            // sales without a check.
            if (_currentTerminal.POSMode == POSMode.OutTax)
                return IsExecuteAllowed("AllowAdhocSale");
            else
                return true;
        }

        public bool CanAssignCustomer(out string failureReason)
        {
            failureReason = string.Empty;
            // POS terminals check POSAssignCustomer and every other mode checks AssignCustomer;
            // both use the same "Customer Assign/Clear" message.
            if (_currentTerminal.POSMode == POSMode.POS)
            {
                if (!IsExecuteAllowed("POSAssignCustomer"))
                {
                    failureReason = string.Format(AppContext.ResourceManager.GetString("Generic_AuthorizedOperationExceptions"), "Customer Assign/Clear");
                    return false;
                }
            }
            else
            {
                if (!IsExecuteAllowed("AssignCustomer"))
                {
                    failureReason = string.Format(AppContext.ResourceManager.GetString("Generic_AuthorizedOperationExceptions"), "Customer Assign/Clear");
                    return false;
                }
            }
            return true;
        }

        public bool CanCreatePayDrop(out string failureReason)
        {
            failureReason = string.Empty;
            // Both branches check the PayDrop right with the same message, so the outcome does not
            // depend on POSMode.
            if (_currentTerminal.POSMode == POSMode.POS)
            {
                if (!IsExecuteAllowed("PayDrop"))
                {
                    failureReason = string.Format(AppContext.ResourceManager.GetString("Generic_AuthorizedOperationExceptions"), "Payment Drop");
                    return false;
                }
            }
            else
            {
                if (!IsExecuteAllowed("PayDrop"))
                {
                    failureReason = string.Format(AppContext.ResourceManager.GetString("Generic_AuthorizedOperationExceptions"), "Payment Drop");
                    return false;
                }
            }
            return true;
        }

        public int GetPOSBillHoldId()
        {
            // Plain accessor over _posBillHoldId; no lookup is made.
            return _posBillHoldId;
        }

        public int GetDeliverySlipHoldId()
        {
            // Plain accessor over _deliverySlipHoldId.
            return _deliverySlipHoldId;
        }

        public bool IsOTPVerified()
        {
            // Returns the _OTPVerified flag as it stands; no verification is run here.
            return _OTPVerified;
        }
        /// <summary>
        /// Check lock status of this bill, return false if already locked by another terminal.
        /// 
        /// </summary>
        /// <param name="billId">Id of the bill to check.</param>
        /// <param name="lockMessage">Locking message, if already locked by another terminal else empty.</param>
        /// <returns>if the return bill can be locked of not.</returns>
        public bool CanReturnBill(int billId, out string lockMessage)
        {
            // check lock
            string lockId = LockedDocumentTypes.BillReturn.ToString() + "_" + billId.ToString();

            // Uses the key "BillReturn_<billId>", the same key LockReturnBill checks and places,
            // so the check and the lock refer to one record.
            LockInfo lockState = GetLockState(lockId);

            lockMessage = string.Empty;

            // is this document is not locked at the moment
            bool isLocked = lockState.IsLocked && lockState.Terminal.ToUpper() != _currentTerminal.TerminalName.ToUpper();
            // Terminal names are upper-cased before comparing, so "till1" and "TILL1" count as the
            // same terminal and that lock does not block.
            if (isLocked)
            {
                lockMessage = string.Format("{0} '{5}' is locked for '{1}' by user {2} from terminal {3}." +
                    Environment.NewLine + Environment.NewLine + "The lock was placed at {4}.",
                    lockState.LockedDocumentTypeDisplay, lockState.LockReason, lockState.User,
                    lockState.Terminal, lockState.LockTime.Value.ToString(AppContext.ShortDateTimeFormat), lockState.LockedDocumentNo);
            }

            // True when the bill is unlocked or locked by this terminal; this method only reports
            // and never places the lock.
            return !isLocked;
        }

        /// <summary>
        /// locks a bill for return, throws exception if cannot lock.
        /// </summary>
        /// <param name="billId"></param>
        /// <param name="billno"></param>
        /// <param name="lockMessage"></param>
        public void LockReturnBill(int billId,string billno,out string lockMessage)
        {
#region performance trace
            // Verbose begin trace; its end counterpart below is not in a finally block, so it is
            // skipped when the lock check throws.
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Begin LockReturnBill billId {0}"), billId);
#endregion
            // check lock
            string lockId = LockedDocumentTypes.BillReturn.ToString() + "_" + billId.ToString();

            // Same key as CanReturnBill, so a bill that method reported as free is the one locked
            // here.
            LockInfo lockState = GetLockState(lockId);

            lockMessage = string.Empty;

            // is this document is not locked at the moment
            bool isLocked = lockState.IsLocked && lockState.Terminal.ToUpper() != _currentTerminal.TerminalName.ToUpper();
            if (isLocked)
            {
                lockMessage = string.Format("{0} '{5}' is locked for '{1}' by user {2} from terminal {3}." +
                    Environment.NewLine + Environment.NewLine + "The lock was placed at {4}.",
                    lockState.LockedDocumentTypeDisplay, lockState.LockReason, lockState.User,
                    lockState.Terminal, lockState.LockTime.Value.ToString(AppContext.ShortDateTimeFormat), lockState.LockedDocumentNo);
                // Unlike CanReturnBill, a foreign lock throws; the message is set in lockMessage
                // and also carried by the exception.
                throw new BLLException(lockMessage);
            }
            // When this terminal already holds the lock, nothing is done, so repeated calls from
            // one terminal do not place a second lock.
            if (lockState.IsLocked && lockState.Terminal.ToUpper() == _currentTerminal.TerminalName.ToUpper())
            { /* do nothing */ }
            else
            {
                // Locks under the bill number as the displayed document number, with BillReturn as
                // the reason; lockMessage is still empty at this point.
                Lock(LockedDocumentTypes.BillReturn, billno, lockId, LockReason.BillReturn,lockMessage); // lock the Bill Id
            }

#region performance trace
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "End LockReturnBill"));
#endregion
        }

        public bool CanRecallHeldBill(int heldBillId, out string reason)
        {
#region performance trace
            // Verbose begin trace; the matching end trace is in the finally block, so it is
            // written on every exit, including the throws below.
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Begin CanRecallHeldBill heldBillId {0}"), heldBillId);
#endregion
            try
            {
                // POS terminals need POSBillHold and OutTax terminals need Hold; any other mode
                // skips the permission check.
                if (_currentTerminal.POSMode == POSMode.POS)
                {
                    // A missing right throws BLLException rather than returning false, unlike the
                    // missing, date and lock cases below, which set reason.
                    if (!IsExecuteAllowed("POSBillHold"))
                        throw new BLLException(String.Format(AppContext.ResourceManager.GetString("Generic_AuthorizedOperationExceptions"), "Hold bill"));
                }
                else if (_currentTerminal.POSMode == POSMode.OutTax)
                {
                    if (!IsExecuteAllowed("Hold"))
                        throw new BLLException(String.Format(AppContext.ResourceManager.GetString("Generic_AuthorizedOperationExceptions"), "Hold bill"));
                }

                // Fetches the held bill by id; the integer id is concatenated into the filter.
                DataSet dstRecall = _DAL.RecallHeldInvoice(null, new FilterCriteria("POSBillHoldId = " + heldBillId), null);

                // No row means the hold id does not exist; the id fills the message placeholder.
                if (dstRecall.Tables[0].Rows.Count == 0)
                {
                    reason = string.Format(AppContext.ResourceManager.GetString("Invoice_SelectedHoldBillDoesNotExist"), heldBillId);
                    return false;
                }

                // A null HeldBillDate falls back to now, which then passes the same-day check
                // below.
                DateTime heldDate = DBValueToCLRConverter.ToDateTime(dstRecall.Tables[0].Rows[0]["HeldBillDate"], DateTime.Now);

                // Only the date parts are compared, using local DateTime.Now rather than
                // AppContext.CurrentDate; a bill held at 23:50 yesterday is refused at 00:10
                // today.
                if (DateTime.Compare(heldDate.Date, DateTime.Now.Date) != 0)
                {
                    reason = "Only current date held bills can be recalled.";
                    return false;
                }
                // check lock
                string lockId = LockedDocumentTypes.HoldBill.ToString() + "_" + heldBillId.ToString();

                // Key "HoldBill_<id>", the same one CanCancelHoldBill checks.
                LockInfo lockState = GetLockState(lockId);

                reason = string.Empty;

                // is this document is not locked at the moment
                bool isLocked = lockState.IsLocked && lockState.Terminal != _currentTerminal.TerminalName;
                // Same-terminal locks are ignored, with a case-sensitive name comparison.
                if (isLocked)
                {
                    reason = string.Format("{0} '{5}' is locked for '{1}' by user {2} from terminal {3}." +
                        Environment.NewLine + Environment.NewLine + "The lock was placed at {4}.",
                        lockState.LockedDocumentTypeDisplay, lockState.LockReason, lockState.User,
                        lockState.Terminal, lockState.LockTime.Value.ToString(AppContext.ShortDateTimeFormat), lockState.LockedDocumentNo);
                }

                // True when the bill exists, was held today and is not locked by another terminal.
                return !isLocked;
            }
            finally
            {
#region performance trace
                _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "End CanRecallHeldBill"));
#endregion
            }
        }

        public bool CanRecallHeldDeliverySlip(int heldDeliverySlipId, out DataSet dstRecall, out string reason)
        {
            // dstRecall stays null when the permission check fails, before any query runs.
            dstRecall = null;

#region performance trace
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Begin CanRecallHeldDeliverySlip heldDeliverySlipId {0}"), heldDeliverySlipId);
#endregion

            try
            {
                // The DeliverySlipHold right is only checked on DeliverySlip terminals; other
                // modes go straight to the lookup.
                if (_currentTerminal.POSMode == POSMode.DeliverySlip)
                {
                    if (!IsExecuteAllowed("DeliverySlipHold"))
                    {
                        reason = string.Format(AppContext.ResourceManager.GetString("Generic_AuthorizedOperationExceptions"), "Held Delivery slip");
                        return false;
                    }
                }

                // The fetched dataset is returned through dstRecall even when false is returned
                // for date or lock reasons, so callers get whatever was loaded.
                dstRecall = _DAL.GetHeldDeliverySlips(null, new FilterCriteria("DeliverySlipHoldId = " + heldDeliverySlipId), null);

                if (dstRecall.Tables[0].Rows.Count == 0)
                {
                    reason = string.Format(AppContext.ResourceManager.GetString("Invoice_SelectedDeliverySlipNotExist"), heldDeliverySlipId);
                    return false;
                }

                // A null SlipDate falls back to now and so passes the same-day check.
                DateTime slipDate = DBValueToCLRConverter.ToDateTime(dstRecall.Tables[0].Rows[0]["SlipDate"], DateTime.Now);

                // Only slips dated today by the local clock can be recalled; the time of day is
                // ignored.
                if (DateTime.Compare(slipDate.Date, DateTime.Now.Date) != 0)
                {
                    reason = "Only current date held delivery slips can be recalled.";
                    return false;
                }
                // check lock
                string lockId = LockedDocumentTypes.DeliverySlipHoldBill.ToString() + "_" + heldDeliverySlipId.ToString();

                // Key "DeliverySlipHoldBill_<id>", shared with CanCancelHeldDeliverySlip.
                LockInfo lockState = GetLockState(lockId);

                reason = string.Empty;

                // is this document is not locked at the moment
                bool isLocked = lockState.IsLocked && lockState.Terminal != _currentTerminal.TerminalName;
                if (isLocked)
                {
                    reason = string.Format("{0} '{5}' is locked for '{1}' by user {2} from terminal {3}." +
                        Environment.NewLine + Environment.NewLine + "The lock was placed at {4}.",
                        lockState.LockedDocumentTypeDisplay, lockState.LockReason, lockState.User,
                        lockState.Terminal, lockState.LockTime.Value.ToString(AppContext.ShortDateTimeFormat), lockState.LockedDocumentNo);
                }

                // True when the slip exists, is dated today and no other terminal holds its lock.
                return !isLocked;
            }
            finally
            {
#region performance trace
                _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "End CanRecallHeldDeliverySlip"));
#endregion
            }
        }

        #region Creation tracking

        public int CreatorId
        {
            // The third argument is evaluated on every get: the current user's UserId converted to
            // int, with 0 as fallback. The cast throws if AppContext.User is not an NPOSUser.
            get { return GetProperty<int>("CreatorId", _creatorId, DBValueToCLRConverter.ToInt(((NPOSUser)AppContext.User).UserId, 0)); }
            set { SetProperty<int>("CreatorId", ref _creatorId, value); }
        }

        public string CreatorName
        {
            // An empty string is passed as the third argument.
            get { return GetProperty<string>("CreatorName", _creatorName, ""); }
            set { SetProperty<string>("CreatorName", ref _creatorName, value); }
        }

        public DateTime CreatedOn
        {
            // AppContext.CurrentDate is passed as the third argument, evaluated on each get.
            get { return GetProperty<DateTime>("CreatedOn", _createdOn, AppContext.CurrentDate); }
            set { SetProperty<DateTime>("CreatedOn", ref _createdOn, value); }
        }

        #endregion

        #region Row validation

        /// <summary>
        /// Validates a mode of payment row.
        /// </summary>
        public RowValidationResults MOPRowValidator(DataRow drow, out string reason)
        {
            // Wraps the boolean IsMOPRowValid into the two-valued result; reason is passed through
            // from IsMOPRowValid unchanged.
            if (IsMOPRowValid(drow, out reason))
                return RowValidationResults.Valid;
            else
                return RowValidationResults.Invalid;
        }

        /// <summary>
        /// Validates a mode of payment denomination row.
        /// </summary>
        public RowValidationResults MOPDenoRowValidator(DataRow drow, out string reason)
        {
            // Same wrapping for denomination rows, using IsMOPDenoRowValid.
            if (IsMOPDenoRowValid(drow, out reason))
                return RowValidationResults.Valid;
            else
                return RowValidationResults.Invalid;
        }

        /// <summary>
        /// Decides whether a column of a payment or denomination row may take the proposed value.
        /// </summary>
        protected override bool AllowColumnValueChangeExtended(DataRow drow, string columnName, object proposedValue)
        {
            // Rules for payment rows; the table name decides which rule set applies.
            if (drow.Table.TableName == "POSBillMOPs")
            {
                // An EDC row with TpEDC equal to 1 refuses every column change, whatever the
                // column.
                if (DBValueToCLRConverter.ToString(drow["MOPType"], "").ToUpper() == "EDC")
                {
                    if (DBValueToCLRConverter.ToInt(drow["TpEDC"], 0) == 1)
                        return false;
                }

                // A wallet row refuses changes once its own Detail is non-empty.
                if (DBValueToCLRConverter.ToString(drow["MOPType"], "").ToUpper() == "WLT")
                {
                    if (DBValueToCLRConverter.ToString(drow["Detail"], "") != string.Empty)
                        return false;

                    // Once any wallet row in the bill has a non-null Detail, every wallet row
                    // refuses changes, so a second WLT row cannot be edited after the first is
                    // filled in.
                    if (POSBillMOPs.Select("Detail IS NOT NULL AND MOPType = 'WLT'").Length != 0)
                        return false;
                }

                // card details can only be entered for EDC tenders
                if (columnName == POSBillMOPs.CCNoColumn.ColumnName || columnName == POSBillMOPs.CCValidUptoColumn.ColumnName)
                {
                    // Card number and validity are refused for any MOPType other than exactly
                    // "EDC"; this comparison is case-sensitive, unlike the upper-cased checks
                    // above.
                    if (DBValueToCLRConverter.ToString(drow["MOPType"], "") != "EDC")
                        return false;
                }

                // Tender edits depend on the row's lock reason and type.
                if (columnName == POSBillMOPs.TenderColumn.ColumnName)
                {
                    // The lock reason comes from IsMOPLocked for this payment row.
                    MOPEntryLockedReasons lockedReason = IsMOPLocked((POSBillItemCollection.POSBillMOP)drow);
                    decimal proposedTender = DBValueToCLRConverter.ToDecimal(proposedValue, 0);

                    // One exception applies: in a negative bill where all MOPs are blocked, tender
                    // may still be set to zero. For example, 0 is accepted but 100 is refused.
                    if (lockedReason == MOPEntryLockedReasons.AllMOPsBlockedInNegativeBill && proposedTender == 0)
                        return true;

                    // Any other lock reason refuses the tender edit.
                    if (lockedReason != MOPEntryLockedReasons.NotLocked)
                        return false;

                    // RED tenders cannot be typed in directly.
                    if (DBValueToCLRConverter.ToString(drow["MOPType"], "") == "RED")
                        return false;

                    // GVH tenders cannot be typed in directly either.
                    if (DBValueToCLRConverter.ToString(drow["MOPType"], "") == "GVH")
                        return false;
                }
            }

            // Rules for denomination rows.
            if (drow.Table.TableName == "POSBillMOPDenos")
            {
                // negative denominations are not allowed
                if (columnName == POSBillMOPDenos.NoOfUnitsColumn.ColumnName || columnName == POSBillMOPDenos.PerUnitValueColumn.ColumnName)
                {
                    // Null and DBNull are accepted, so a denomination can be cleared.
                    if (proposedValue != null && proposedValue != DBNull.Value)
                    {
                        // The direct cast requires proposedValue to be a boxed decimal; any other
                        // boxed numeric type throws InvalidCastException.
                        decimal proposedAmount = (decimal)proposedValue;
                        if (proposedAmount < 0)
                            return false;
                    }
                }
            }
            // Tables and columns not matched above accept any value.
            return true;
        }

        /// <summary>
        /// Keeps payment rows and their denominations in sync when a row changes.
        /// </summary>
        protected override void Collection_RowChanged(string collectionName, object sender, DataRowChangeEventArgs e)
        {
            if (collectionName == "POSBillMOPs")
            {
                // Handling for payment rows.
                POSBillItemCollection.POSBillMOP mopRow = (POSBillItemCollection.POSBillMOP)e.Row;

                // vouchers allowing negative tender are stored as negative amounts
                if (mopRow.MOPType == "VCH" && mopRow.AllowNegativeTender > 0 && mopRow.Tender > 0)
                {
                    // The write runs inside BypassAuthorizationChecks, as do the other row writes
                    // below, and the bypass ends when the scope is disposed.
                    using (BypassAuthorizationChecks)
                    {
                        // Flips the sign, so a voucher tender of 200 becomes -200; when this write
                        // raises the event again, that pass sees a negative tender and does not
                        // flip it back.
                        mopRow.Tender = -1 * mopRow.Tender;
                    }
                }

                // ComputeMOP is skipped while _insideComputeMOP is set.
                if (!_insideComputeMOP)
                    ComputeMOP();

                // An EDC row with no plugin assembly is a built-in card tender; the branch below
                // handles plugin gateways.
                if (mopRow.MOPType == "EDC" && mopRow.PluginAssemblyName == string.Empty)
                {
                    using (BypassAuthorizationChecks)
                    {
                        // Commission is the tender times the percent over 100; a tender of 1000 at
                        // 2 percent gives 20.
                        mopRow.CCCommAmt = mopRow.Tender * (mopRow.CCCommPercent / 100);

                        if (mopRow.Tender != 0)
                        {
                            // A card number is required only when _cardNoDigitsToCapture has a
                            // positive value; otherwise Detail is left as it is.
                            if (_cardNoDigitsToCapture.HasValue && _cardNoDigitsToCapture.Value > 0)
                            {
                                // && binds tighter than ||, so this reads as null CCNo, or a
                                // present but empty CCNo; both count as missing.
                                if (mopRow.IsCCNoNull() || !mopRow.IsCCNoNull() && string.IsNullOrEmpty(mopRow.CCNo))
                                {
                                    mopRow.Detail = "Credit Card number is required.";
                                }
                                else
                                {
                                    // Detail shows the card number, plus the validity only when
                                    // CCValidUpto is set.
                                    if (mopRow.IsCCValidUptoNull())
                                        mopRow.Detail = "Card no.: " + mopRow.CCNo;
                                    else
                                        mopRow.Detail = "Card no.: " + mopRow.CCNo + ", Valid upto: " + mopRow.CCValidUpto;
                                }
                            }
                        }
                        else
                        {
                            // A zero tender clears card number, validity and Detail, so a removed
                            // payment keeps no card data.
                            mopRow.SetCCNoNull();
                            mopRow.SetCCValidUptoNull();
                            mopRow.SetDetailNull();
                        }
                    }
                }
                else if (mopRow.MOPType == "EDC" && mopRow.PluginAssemblyName != string.Empty)
                {
                    // third party payment gateway
                    using (BypassAuthorizationChecks)
                    {
                        // A plugin needs both class and method names; when either is empty, Detail
                        // holds a configuration message whatever the tender.
                        if (mopRow.PluginClassName != string.Empty && mopRow.PluginMethodName != string.Empty)
                        {
                            if (mopRow.Tender != 0)
                            {
                                // Detail marks the payment as not validated until TpBillRefNumber
                                // holds a non-empty value, then shows that reference.
                                if (mopRow.IsTpBillRefNumberNull() || !mopRow.IsTpBillRefNumberNull() && string.IsNullOrEmpty(mopRow.TpBillRefNumber))
                                    mopRow.Detail = string.Format("Payment for MOP {0} is not validated.", mopRow.MOPName);
                                else
                                    mopRow.Detail = string.Format("Ref. No.: {0}", mopRow.TpBillRefNumber);
                            }
                            else
                            {
                                // Zero tender clears Detail.
                                mopRow.SetDetailNull();
                            }
                        }
                        else
                        {
                            // Written even when tender is zero.
                            mopRow.Detail = "Third party payment gateway not properly configured (either PluginClassName or PluginMethodName is empty).";
                        }
                    }
                }
            }

            if (collectionName == "POSBillMOPDenos")
            {
                bool isCapillaryDeno = false;
                POSBillItemCollection.POSBillMOPDenoRow denoRow = (POSBillItemCollection.POSBillMOPDenoRow)e.Row;

                // Capillary handling is switched on only when Capillary.config exists in the
                // application path and the row's Description is "CAPILLARY" in any letter case.
                string capillaryConfigPath = Path.Combine(AppContext.ApplicationPath, "Capillary.config");
                if (File.Exists(capillaryConfigPath))
                {
                    if (!denoRow.IsDescriptionNull())
                    {
                        if (denoRow.Description.ToUpper() == "CAPILLARY")
                            isCapillaryDeno = true;
                    }
                }

                // While _insideComputeDenominations is set, the writes below raise this event
                // again for deno rows and return here; the Capillary detection above still runs on
                // those calls.
                if (_insideComputeDenominations) return;

                try
                {
                    // Set inside the try, so the finally resets it even if an exception escapes.
                    _insideComputeDenominations = true;

                    using (BypassAuthorizationChecks)
                    {
                        // The parent payment row is found by POSBillMOPId; mopRows[0] requires
                        // that such a row exists.
                        POSBillItemCollection.POSBillMOP[] mopRows = (POSBillItemCollection.POSBillMOP[])POSBillMOPs.Select("POSBillMOPId = " + denoRow.POSBillMOPId);
                        MOPEntryLockedReasons lockedReason = IsMOPLocked(mopRows[0]);

                        // Under the promotions-applied lock nothing is recomputed, and both
                        // denomination and tender keep their values.
                        if (lockedReason != MOPEntryLockedReasons.LockedPromotionsApplied)
                        {
                            // Amount and tender are reset before recomputing, so a partial entry
                            // (value or units missing) leaves the amount null and it is not
                            // counted in the sum.
                            denoRow.SetDenominationAmountNull();
                            mopRows[0].Tender = 0.00m;

                            if (!denoRow.IsPerUnitValueNull() && !denoRow.IsNoOfUnitsNull())
                            {
                                // For Capillary the amount is the per-unit value alone and units
                                // are ignored; otherwise it is value times units, e.g. 500 × 3 =
                                // 1500.
                                if (isCapillaryDeno)
                                    denoRow.DenominationAmount = denoRow.PerUnitValue;
                                else
                                    denoRow.DenominationAmount = denoRow.PerUnitValue * denoRow.NoOfUnits;
                            }

                            // total of all denominations becomes the tender
                            decimal totalDenominationAmount = 0.00m;
                            // Sums every non-null amount for this payment, so amounts of 1500 and
                            // 200 give a tender of 1700; with none, Compute returns DBNull and the
                            // total stays 0.
                            object sumValue = POSBillMOPDenos.Compute("SUM(DenominationAmount)", "POSBillMOPId = " + denoRow.POSBillMOPId + " AND DenominationAmount IS NOT NULL");
                            if (sumValue != DBNull.Value)
                                totalDenominationAmount = (decimal)sumValue;

                            // IsMOPLocked is asked again, after tender was zeroed, before the sum
                            // is written.
                            if (IsMOPLocked(mopRows[0]) != MOPEntryLockedReasons.LockedPromotionsApplied)
                                mopRows[0].Tender = totalDenominationAmount;

                            if (isCapillaryDeno)
                            {
                                string capillaryDetail = "";
                                // Capillary Detail lists each counted row as number(value), e.g.
                                // "V1(500), V2(200)"; a row without a number shows only "(value)".
                                POSBillItemCollection.POSBillMOPDenoRow[] capillaryDenoRows = (POSBillItemCollection.POSBillMOPDenoRow[])_posBillMOPDenos.Select("POSBillMOPId = " + denoRow.POSBillMOPId + " AND DenominationAmount IS NOT NULL");
                                foreach (POSBillItemCollection.POSBillMOPDenoRow row in capillaryDenoRows)
                                {
                                    if (!row.IsDenominationNoNull())
                                        capillaryDetail = capillaryDetail + row.DenominationNo + "(" + row.PerUnitValue + "), ";
                                    else
                                        capillaryDetail = capillaryDetail + "(" + row.PerUnitValue + "), ";
                                }
                                // Trim drops the trailing space, then TrimEnd removes the comma
                                // left by the last entry.
                                capillaryDetail = capillaryDetail.Trim().TrimEnd(',');
                                mopRows[0].Detail = capillaryDetail;
                            }
                            else
                            {
                                string denoDetail = "";
                                // Standard Detail lists each counted row as number(value x units),
                                // e.g. "(500x3), (100x2)" when there are no denomination numbers.
                                POSBillItemCollection.POSBillMOPDenoRow[] denoRows = (POSBillItemCollection.POSBillMOPDenoRow[])_posBillMOPDenos.Select("POSBillMOPId = " + denoRow.POSBillMOPId + " AND DenominationAmount IS NOT NULL");
                                foreach (POSBillItemCollection.POSBillMOPDenoRow row in denoRows)
                                {
                                    if (!row.IsDenominationNoNull())
                                        denoDetail = denoDetail + row.DenominationNo + "(" + row.PerUnitValue + "x" + row.NoOfUnits + "), ";
                                    else
                                        denoDetail = denoDetail + "(" + row.PerUnitValue + "x" + row.NoOfUnits + "), ";
                                }
                                // Same trailing-separator cleanup as the Capillary branch.
                                denoDetail = denoDetail.Trim().TrimEnd(',');
                                mopRows[0].Detail = denoDetail;
                            }
                        }
                    }
                }
                finally
                {
                    // Always reset, so later deno edits are processed again.
                    _insideComputeDenominations = false;
                }
            }
        }

        #endregion

        /// <summary>
        /// Checks if there are any audit count in progress.
        /// </summary>
        /// <returns></returns>
        internal bool CheckIfAuditCountIsInProgress()
        {
            // The bill date becomes a SQL date literal through Utilities, for use inside the
            // filter text.
            string sBillDate = Utilities.CreateSQLDateString(BillDate, false);
            // Matches open audits (status 'O') with AssortmentType 'A' whose start-to-end range
            // contains the bill date; formatting with an empty array returns the joined text as
            // is.
            string filterString = string.Format(sBillDate + " between AuditStartDate AND AuditEndDate " +
"AND status = 'O' AND AssortmentType = 'A'", new string[] { });

            DataSet dstAudit = _DAL.GetAuditJournal(null, new FilterCriteria(filterString), null);
            // One matching journal row is enough to report an audit in progress.
            if (dstAudit.Tables[0].Rows.Count > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Is the Bill date of the invoice already settled?
        /// </summary>
        /// <returns></returns>
        internal bool IsBillDateSettled()
        {
            // Delegates to the data layer for this invoice's BillDate.
            return _DAL.IsDateSettled(BillDate);
        }
        /// <summary>
        /// Check the customer linked with pos bill is already present in DB or not.
        /// </summary>
        /// <param name="failureReason"></param>
        /// <returns></returns>
        public bool IsPANNotProvidedToTaggedCustomer(out string failureReason)
        {
            failureReason = string.Empty;
            decimal? policyValue = null;
            // When the policy is not set, PAN is never required.
            if (PolicySettingReader.Read("PANNoMandatoryFromPOSBillValue") == null)
                return false;

            // Read a second time and converted to a nullable decimal.
            policyValue = DBValueToCLRConverter.ToNullableDecimal(PolicySettingReader.Read("PANNoMandatoryFromPOSBillValue"));

            // The threshold is inclusive: at 50000, a NetPayable of exactly 50000 requires a PAN.
            // If the conversion gave null, the lifted comparison is false and no PAN is required.
            if(NetPayable >= policyValue)
            {
                // Fails when no customer is tagged or the tagged customer's PAN is empty.
                if (!Customer.HasValue || String.IsNullOrEmpty(Customer.PAN))
                {
                    failureReason = "As per the current policy setting, customer (with PAN No.) should be selected in the bill to proceed.";

                    // True means the bill is blocked for a missing PAN, the opposite of the Can*
                    // convention.
                    return true;

                }
            }
            return false;
        }
        /// <summary>
        /// Add the PAN No. in the bill.
        /// </summary>
        /// <param name="PAN"></param>
        public void AddCustomerPAN(string PAN)
        {
            // Stores the PAN against the tagged customer; Customer must have a value here.
            _DAL.AddCustomerPAN(Customer.CustomerId, PAN);
            // Reloads the customer from the database so the in-memory Customer carries the stored
            // PAN.
            Customer = CustomerInfo.Get(Customer.CustomerId);

            // Raises the change for "Customer" so bound views read the reloaded customer.
            OnPropertyChanged("Customer"); // refresh the GUI
        }

        /// <summary>
        /// 1 when the tagged customer holds a customer GUID for the wallet to debit by, else 0.
        /// </summary>
        public int GetCustomerDebitStatus()
        {
            // Returns 1 only with a tagged customer whose CustomerGUID is non-empty; no customer
            // gives 0.
            return Customer.HasValue && !string.IsNullOrEmpty(Customer.CustomerGUID) ? 1 : 0;
        }

        /// <summary>
        /// Check for wallet payments while bill editing.
        /// </summary>
        /// <param name="walletShortCode"></param>
        /// <param name="POSBillId"></param>
        /// <returns></returns>
        public bool IsWalletPaymentDone(string walletShortCode, int POSBillId)
        {
            // A null code is treated as empty, and single quotes are doubled so the code stays
            // inside the filter's string literal; O'X becomes O''X.
            string filterString = string.Format("MOPShortCode = '{0}' AND POSBILLID = {1}", (walletShortCode ?? string.Empty).Replace("'", "''"), POSBillId);
            DataSet POSBillMOPData = _DAL.GetPOSBillMOP(null, new FilterCriteria(filterString), null);
            // Any stored MOP row with that short code for this bill counts as a completed wallet
            // payment.
            if (POSBillMOPData.Tables[0].Rows.Count > 0)
                return true;
            else
                return false;
        }
    }
}
