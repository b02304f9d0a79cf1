/*
 * Builds the data set that a lookup form shows for the packets not yet reconciled on the advice of
 * the current good receive. The rows come from the good receive model passed to the constructor,
 * not from a query run here. Each GetData call copies that table into a new data set and then sets
 * captions, widths and visibility on its columns. GetData() is the same as GetData(false).
 */
using System.Linq;
using System.Data;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Types.Lookup;
using Microsoft.Practices.Unity;
using NPOS.Types.GoodReceive;

namespace IXLEDEX.GoodReceive.Business
{
    public class UnreconciledAdvicePacketLookupReader : ILookupReader
    {
        private IGoodReceiveDataAccess _DAL;

        IGoodReceive _goodReceiveModel;
        private string _adviceId;
        private DataTable _availablePackets;

        /// <summary>
        /// The model instance is held by reference, so each GetData call reflects whatever
        /// unreconciled packets the model reports at that moment.
        /// </summary>
        public UnreconciledAdvicePacketLookupReader(IGoodReceive CurrentGoodReceiveModelInstance)
        {
            _DAL = Unity.Instance.Resolve<IGoodReceiveDataAccess>();
            _goodReceiveModel = CurrentGoodReceiveModelInstance;
        }

        #region ILookupReader Members

        public int LookupFormHeight
        {
            get { return 400; }
        }

        public int LookupFormWidth
        {
            get { return 400; }
        }

        public string DisplayName
        {
            get { return "Unreconciled Packet Lookup"; }
        }

        #endregion


        public DataSet GetData()
        {
            return GetData(false);
        }

        public DataSet GetData(bool withSelection)
        {
            // The model's result is cast to DataTable and copied before it is added, because a
            // DataTable can belong to only one DataSet. The copy also keeps the column properties
            // set below off the model's own table.
            DataSet dstLookupData = new DataSet();
            
            //used for showing all the packets that are unreconciled on the same advice that we
            //have in our GR
            dstLookupData.Tables.Add(((DataTable)_goodReceiveModel.GetUnreconciledPacketsFromAdvice()).Copy());

            //add display info to the data set columns
            Utilities.AddColumnProperty(dstLookupData.Tables[0], "GRCAdviceDocNo", ExtendedColumnProperties.Caption, "GR Advice Doc No.");
            Utilities.AddColumnProperty(dstLookupData.Tables[0], "GRCAdvicePacketId", ExtendedColumnProperties.Caption, "Advice Packet Id");
            Utilities.AddColumnProperty(dstLookupData.Tables[0], "GRCAdviceDocId", ExtendedColumnProperties.Caption, "Advice Document Id");
            Utilities.AddColumnProperty(dstLookupData.Tables[0], "PacketNo", ExtendedColumnProperties.Caption, "Packet Number");
            Utilities.AddColumnProperty(dstLookupData.Tables[0], "StatusDisplay", ExtendedColumnProperties.Caption, "Status");

        
            Utilities.AddColumnProperty(dstLookupData.Tables[0], "GRCAdviceDocNo", ExtendedColumnProperties.WidthInPercentage, 30);
            Utilities.AddColumnProperty(dstLookupData.Tables[0], "PacketNo", ExtendedColumnProperties.WidthInPercentage, 30);
            Utilities.AddColumnProperty(dstLookupData.Tables[0], "StatusDisplay", ExtendedColumnProperties.WidthInPercentage, 30);


            // The id columns and the raw Status column are hidden, while StatusDisplay carries the
            // Status caption. Selected is also given Visible false.
            Utilities.AddColumnProperty(dstLookupData.Tables[0], "GRCAdvicePacketId", ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(dstLookupData.Tables[0], "GRCAdviceDocId", ExtendedColumnProperties.Visible, false);
        
            Utilities.AddColumnProperty(dstLookupData.Tables[0], "PacketNo", ExtendedColumnProperties.Visible, true);

            Utilities.AddColumnProperty(dstLookupData.Tables[0], "Selected", ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(dstLookupData.Tables[0], "Status", ExtendedColumnProperties.Visible, false);
      
            return dstLookupData;
        }
    }
}
