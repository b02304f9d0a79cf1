using System.Data;
using Microsoft.Practices.Unity;
using VeldeBex.Core;

namespace Common.Types.DataSync
{
    /// <summary>
    /// The local send record (DXSend) an event was published in.
    /// </summary>
    public class DXSendInfo
    {
        private int _dxSendId;

        private DXSendInfo(int dxSendId)
        {
            _dxSendId = dxSendId;
        }

        public int DxSendId
        {
            get { return _dxSendId; }
        }

        /// <summary>
        /// Reads the send record with the given id; null when there is none.
        /// </summary>
        public static DXSendInfo GetDxSendInfo(int dxSendId)
        {
            IDataSyncDataAccess dal = VeldeBex.Unity.Instance.Resolve<IDataSyncDataAccess>();
            DataSet ds = dal.GetDXSendInfo(null, new FilterCriteria("DXSendId = " + dxSendId.ToString()), null);
            if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                return null;
            return new DXSendInfo(dxSendId);
        }
    }
}
