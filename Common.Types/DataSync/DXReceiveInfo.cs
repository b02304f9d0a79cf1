using System;
using System.Data;
using Microsoft.Practices.Unity;
using VeldeBex.Core;

namespace Common.Types.DataSync
{
    /// <summary>
    /// The local receive record (DXReceive) an event was received in.
    /// </summary>
    public class DXReceiveInfo
    {
        private int _dxReceiveId;
        private IPeer _sender;

        private DXReceiveInfo(int dxReceiveId, IPeer sender)
        {
            _dxReceiveId = dxReceiveId;
            _sender = sender;
        }

        public int DxReceiveId
        {
            get { return _dxReceiveId; }
        }

        /// <summary>
        /// The site that sent the data.
        /// </summary>
        public IPeer Sender
        {
            get { return _sender; }
        }

        /// <summary>
        /// Reads the receive record with the given id and its sender; null when there is none.
        /// </summary>
        public static DXReceiveInfo GetDxReceiveInfo(int dxReceiveId)
        {
            IDataSyncDataAccess dal = VeldeBex.Unity.Instance.Resolve<IDataSyncDataAccess>();
            DataSet ds = dal.GetDXReceiveInfo(null, new FilterCriteria("DXReceiveId = " + dxReceiveId.ToString()), null);
            if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                return null;
            object senderCUID = ds.Tables[0].Rows[0]["SenderCUID"];
            IPeer sender = null;
            if (senderCUID != DBNull.Value && senderCUID != null)
                sender = VeldeBex.Unity.Instance.Resolve<IPeerManager>().GetPeer(senderCUID.ToString());
            return new DXReceiveInfo(dxReceiveId, sender);
        }
    }
}
