/*
 * Holds supporting types for bill handling: two exceptions raised around saving, event argument
 * classes for cancelling a held bill, resequencing items and splitting promotion items, and
 * CardInfo, a read-only snapshot of a loyalty card. CardInfo can only be built through its static
 * Get. Get asks the customer data access service, resolved from the Unity container, for the card
 * and fills its fields from the first matching row. It then attaches the card's current discount
 * and point benefits. Callers check HasValue to tell a found card from an empty one.
 */
using System;
using System.Data;

using VeldeBex;
using VeldeBex.Core;
using Microsoft.Practices.Unity;

namespace IXLEDEX.POS.Invoice.Business
{
    public class BeforeSaveException : Exception
    {
        #region local variable

        /// <summary>
        /// Holds the text passed to the message constructor and stays null when the parameterless
        /// constructor is used.
        /// </summary>
        private string _message;

        #endregion local variable

        #region constructor

        public BeforeSaveException()
        {

        }
        public BeforeSaveException(string message) : base(message)
        {
            _message = message;
        }


        #endregion constructor

        /// <summary>
        /// Declared without override, so it hides Exception.Message, and this stored text is seen
        /// only through a BeforeSaveException reference; base(message) still sets the inherited
        /// message as well.
        /// </summary>
        public string Message
        {
            get { return _message; }
        }
    }

    /// <summary>
    /// Call when cancel a holdbill
    /// </summary>
    public class CancelHoldBillEventArgs : EventArgs
    {
        /// <summary>
        /// Identifier of the held bill being cancelled, fixed when the event arguments are created.
        /// </summary>
        private int _heldBillId;

        public CancelHoldBillEventArgs(int heldBillId)
        {
            _heldBillId = heldBillId;
        }

        public int HeldBillId
        {
            get { return _heldBillId; }
        }
    }
   
    public class CardInfo : InfoObjectBase
    {
        #region state variables

        private int _code;
        private string _cardNo;
        private int _seq;
        private CardStatus _status;
        private int? _issueSiteCode;
        private DateTime? _validUpto;
        private int? _validityInMonths;

        private LPCardDiscountInfo _discountBenifitInfo;
        private LPCardPointInfo _pointBenifitInfo;
        private long _dataVersion;
        private bool _isExpired;

        #endregion state variables

        #region public properties

        public string CardNo { get { return _cardNo; } }
        public CardStatus CardStatus { get { return _status; } }
        public int Seq { get { return _seq; } }

        public LPCardDiscountInfo DiscountBenefit { get { return _discountBenifitInfo; } }
        public LPCardPointInfo PointBenefit { get { return _pointBenifitInfo; } }

        public int? IssueSiteCode { get { return _issueSiteCode; } }
        public int? ValidityInMonths { get { return _validityInMonths; } }
        public DateTime? ValidUpto { get { return _validUpto; } }
        public long Dataversion { get { return _dataVersion; } }
        public Boolean IsExpired { get { return _isExpired; } }

        #endregion public posProperties

        #region overrides

        /// <summary>
        /// Called from the private constructor, so a new instance starts as an allocated card with
        /// an empty number and zeroed counters; _isExpired and the two benefit objects keep their
        /// default values.
        /// </summary>
        protected override void Reset_Values()
        {
            _cardNo = String.Empty;
            _status = CardStatus.Allocated;
            _issueSiteCode = 0;
            _validityInMonths = 0;
            _validUpto = null;
            _dataVersion = 0;
            _seq = 0;

        }

        #endregion overrides

        #region static methods
        /// <summary>
        /// Returns an instance in every case: a null or empty number, or a query with no rows,
        /// gives the reset instance with HasValue left unset.
        /// </summary>
        public static CardInfo Get(string cardNo)
        {
            CardInfo rtnValue = new CardInfo();

            if (String.IsNullOrEmpty(cardNo))
                return rtnValue;

            Invoice.DataAccess.IPOSCustomerDataAccess customerService 
                = VeldeBex.Unity.Instance.Resolve<Invoice.DataAccess.IPOSCustomerDataAccess>();
            // Single quotes are doubled before the number is embedded in the filter text, so a
            // number such as O'1 is compared as 'O''1'.
            DataSet ds = customerService.GetCards(null, new FilterCriteria("CARDNO = '" + cardNo.Replace("'", "''") + "'"), null);
            if (ds.Tables[0].Rows.Count > 0)
            {
                rtnValue._cardNo = DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["CardNo"], "");
                // A missing Status is read as "A"; any other stored value maps to Cancelled.
                rtnValue._status = (DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["Status"], "A") == "A" ? CardStatus.Allocated : CardStatus.Cancelled);
                rtnValue._seq = DBValueToCLRConverter.ToInt(ds.Tables[0].Rows[0]["Seq"], 0);
                rtnValue._validityInMonths = DBValueToCLRConverter.ToNullableInt(ds.Tables[0].Rows[0]["VALIDITYINMONTHS"]);
                rtnValue._dataVersion = DBValueToCLRConverter.ToInt64(ds.Tables[0].Rows[0]["Dataversion"], 0);
                rtnValue._validUpto = DBValueToCLRConverter.ToNullableDateTime(ds.Tables[0].Rows[0]["ValidUpto"]);
                if (rtnValue._validUpto.HasValue)
                {
                    // Only the date parts are compared, so a card is still valid on its ValidUpto
                    // day and is expired from the following day; a null ValidUpto never sets the
                    // flag.
                    if (rtnValue._validUpto.Value.Date < VeldeBex.AppContext.CurrentDate.Date)
                        rtnValue._isExpired = true;
                }
                    
                // Benefits are looked up by the card number read from the row, not by the
                // argument, and only after a row was found.
                rtnValue._discountBenifitInfo = LPCardDiscountInfo.GetCurrentBenefit(rtnValue._cardNo);
                rtnValue._pointBenifitInfo = LPCardPointInfo.GetCurrentBenefit(rtnValue._cardNo);
                rtnValue.HasValue = true;
            }
            return rtnValue;
        }

        #endregion static methods

        #region constructors
        /// <summary>
        /// Private, so every instance comes from Get.
        /// </summary>
        private CardInfo()
        {
            Reset_Values();
        }
        #endregion constructors

    }

    /// <summary>
    /// Call when event is raised
    /// </summary>
    public class BillItemsResequencedEventArgs : EventArgs
    {
        public BillItemsResequencedEventArgs()
        {
        }

    }

    public class AfterPromoItemSpliitingEventArgs : EventArgs
    {
        public AfterPromoItemSpliitingEventArgs() 
        { 
        }
    }

    public class AfterSaveException : Exception
    {
        #region local variable

        private string _message;

        #endregion local variable

        #region constructor

        public AfterSaveException()
        {

        }
        #endregion constructor

    }
}
