using System.Data;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Core;

namespace NPOS.Types.POSOrder
{
    /// <summary>
    /// Id, number and status of one POS order, read from v_POSOrder through IPOSOrderDataAccess.
    /// </summary>
    public class POSOrderInfo : InfoObjectBase
    {
        int _posOrderId;
        string _orderNo;
        POSOrderStatus _status;
        string _statusCode;
        string _customerId;
        decimal _minimumDeposit;
        decimal _maximumDepositAllowed;

        public int POSOrderId { get { return _posOrderId; } }

        public string OrderNo { get { return _orderNo; } }

        /// <summary>The stored status code: C processed, I issued, P confirmed.</summary>
        public string Status { get { return _statusCode; } }

        public POSOrderStatus OrderStatus { get { return _status; } }

        /// <summary>The order's customer (read when asked for).</summary>
        public NPOS.Types.Customer.CustomerInfo Customer { get { return NPOS.Types.Customer.CustomerInfo.Get(_customerId); } }

        /// <summary>The least deposit the order needs.</summary>
        public decimal MinimumDeposit { get { return _minimumDeposit; } }

        /// <summary>The most that may be deposited against the order: its value not yet delivered or cancelled.</summary>
        public decimal MaximumDepositAllowed { get { return _maximumDepositAllowed; } }

        /// <summary>
        /// The order with the id. HasValue is false for an id below 1 or an unknown id.
        /// </summary>
        public static POSOrderInfo Get(int posOrderId)
        {
            POSOrderInfo info = new POSOrderInfo();
            if (posOrderId <= 0)
                return info;

            IPOSOrderDataAccess dataAccess = VeldeBex.Unity.Instance.Resolve<IPOSOrderDataAccess>();
            DataSet ds = dataAccess.GetPOSOrders(null, new FilterCriteria("POSOrderId = " + posOrderId), null);
            if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                return info;

            DataRow row = ds.Tables[0].Rows[0];
            info._posOrderId = DBValueToCLRConverter.ToInt(row["POSOrderId"], 0);
            info._orderNo = DBValueToCLRConverter.ToString(row["OrderNo"], string.Empty);
            info._statusCode = DBValueToCLRConverter.ToString(row["Status"], string.Empty);
            info._status = ToStatus(info._statusCode);
            info._customerId = row.Table.Columns.Contains("CustomerId") ? DBValueToCLRConverter.ToString(row["CustomerId"], string.Empty) : string.Empty;
            info._minimumDeposit = row.Table.Columns.Contains("MinDeposit") ? DBValueToCLRConverter.ToDecimal(row["MinDeposit"], 0m) : 0m;
            info._maximumDepositAllowed = row.Table.Columns.Contains("NetOrderValue") ? DBValueToCLRConverter.ToDecimal(row["NetOrderValue"], 0m) : 0m;
            info.HasValue = true;
            return info;
        }

        /// <summary>
        /// The status of a stored code: C processed, I issued, P confirmed, else new.
        /// </summary>
        private static POSOrderStatus ToStatus(string code)
        {
            switch ((code ?? string.Empty).Trim().ToUpper())
            {
                case "C": return POSOrderStatus.Processed;
                case "I": return POSOrderStatus.Issued;
                case "P": return POSOrderStatus.Confirmed;
                default: return POSOrderStatus.New;
            }
        }

        private POSOrderInfo()
        { }

        protected override void Reset_Values()
        {
            _posOrderId = 0;
            _orderNo = string.Empty;
            _status = POSOrderStatus.New;
            _statusCode = string.Empty;
            _customerId = string.Empty;
            _minimumDeposit = 0m;
            _maximumDepositAllowed = 0m;
        }
    }
}
