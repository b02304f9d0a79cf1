/*
 * Holds a read-only snapshot of one promotion: code, number, name, start and end dates and times,
 * advertising media, slab range and benefit. The fields have no setters here. Reset_Values gives
 * them their defaults: empty strings, zero slab bounds, and the current application date for all
 * four date and time fields.
 */
using System;
using IXLEDEX.POS.Invoice.DataAccess;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Core;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.POS.Invoice.Business
{
    public class InvoicePromoInfo : InfoObjectBase
    {
        #region Constructors

        /// <summary>
        /// Private, so instances can only be created from inside this class.
        /// </summary>
        private InvoicePromoInfo()
        {
        }

        #endregion

        #region private Properties
        private string _promoCode;
        private string _promoNo;
        private string _promoName;
        private DateTime _promoStartDate;
        private DateTime _promoEndDate;
        /// <summary>
        /// Start and end times are held as full DateTime values, just like the dates.
        /// </summary>
        private DateTime _promoStartTime;
        private DateTime _promoEndTime;
        private string _promoAdvtMedia;
        /// <summary>
        /// Lower and upper bounds of the promotion slab; both are zero after a reset.
        /// </summary>
        private decimal _promoSlabRangeFrom;
        private decimal _promoSlabRangeTo;
        private string _promoBenefit;
        #endregion

        #region public Properties
        public string PromoCode
        {
            get
            {
                return _promoCode;
            }
        }
        public string PromoNo
        {
            get
            {
                return _promoNo;
            }
        }
        public string PromoName
        {
            get
            {
                return _promoName;
            }
        }
        public DateTime PromoStartDate
        {
            get
            {
                return _promoStartDate;
            }
        }
        public DateTime PromoEndDate
        {
            get
            {
                return _promoEndDate;
            }
        }
        public DateTime PromoStartTime
        {
            get
            {
                return _promoStartTime;
            }
        }
        public DateTime PromoEndTime
        {
            get
            {
                return _promoEndTime;
            }
        }
        public string PromoAdvtMedia
        {
            get
            {
                return _promoAdvtMedia;
            }
        }
        public decimal PromoSlabRangeFrom
        {
            get
            {
                return _promoSlabRangeFrom;
            }
        }
        public decimal PromoSlabRangeTo
        {
            get
            {
                return _promoSlabRangeTo;
            }
        }
        public string PromoBenefit
        {
            get
            {
                return _promoBenefit;
            }
        }
        #endregion

        #region Table Mappings - Data Source
        /// <summary>
        /// Override of the base reset hook. Unset dates and times read as the current application
        /// date rather than DateTime.MinValue, so code that compares against them sees today, not
        /// an empty date.
        /// </summary>
        protected override void Reset_Values()
        {
            _promoCode = "";
            _promoNo = "";
            _promoName = "";
            _promoStartDate = AppContext.CurrentDate;
            _promoEndDate  = AppContext.CurrentDate;
            _promoStartTime  = AppContext.CurrentDate;
            _promoEndTime  = AppContext.CurrentDate;
            _promoAdvtMedia = "";
            _promoSlabRangeFrom = 0;
            _promoSlabRangeTo = 0;
            _promoBenefit = "";
        }
        #endregion
    }
}
