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

        public int POSOrderId { get { return _posOrderId; } }

        public string OrderNo { get { return _orderNo; } }

        public POSOrderStatus Status { get { return _status; } }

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
            info._status = ToStatus(DBValueToCLRConverter.ToString(row["Status"], string.Empty));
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
        }
    }
}
