/*
 * Builds the data set that a lookup form shows for the advice items of one packet. The packet id
 * is fixed at construction. Each GetData call runs a fresh query through the data access service
 * resolved from the Unity container. It then tags the first table's columns with captions, widths
 * and visibility for the form. GetData() is the same as GetData(false); passing true also adds a
 * leading Selected check column.
 */
using System;
using System.Data;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Types.Lookup;
using Microsoft.Practices.Unity;
using NPOS.Types.GoodReceive;


namespace IXLEDEX.GoodReceive.Business
{
    public class UnreconciledAdviceItemLookupReader : ILookupReader
    {
        private IGoodReceiveDataAccess _DAL;
        private DataSet dstLookup;

        //we need to know which packet we are looking at
        private string _packetId;

        /// <summary>
        /// The packet id given here is the only filter applied later. It is stored as passed, and a
        /// null id is treated as empty at query time.
        /// </summary>
        public UnreconciledAdviceItemLookupReader(string packetId)
        {
            _DAL = Unity.Instance.Resolve<IGoodReceiveDataAccess>();
            _packetId = packetId;
        }

        #region ILookupReader Members

        public int LookupFormHeight
        {
            get { return 400; }
        }

        public int LookupFormWidth
        {
            get { return 550; }
        }

        public string DisplayName
        {
            get { return "Unreconciled Item Lookup"; }
        }

        #endregion

        public DataSet GetData()
        {
            return GetData(false);
        }

        public DataSet GetData(bool withSelection)
        {
            DataSet dstLookupData = new DataSet();
        
            // The filter is built as text, so single quotes in the id are doubled: an id of A'1
            // gives GRCAdvicePacketId ='A''1'. A null id gives GRCAdvicePacketId ='', so only rows
            // with an empty id match. Every later step reads Tables[0], so this call must return a
            // data set with at least one table.
            dstLookupData = _DAL.GetAdviceItems(
                new ColumnList("GRCAdvicePacketId", "GRCAdviceDocId", "ItemId", "BarCode", "ItemName", "Division", "Section", "Department",
                "Article"),
                new FilterCriteria("GRCAdvicePacketId ='" + (_packetId ?? string.Empty).Replace("'", "''") + "'"),
                new SortOrder(new string[]{"GRCAdvicePacketId"}));

            
            // Moving the new column to ordinal 0 shifts every other column one place right. This
            // is harmless because all the calls below address columns by name, not by position.
            if (withSelection)
            {
                //create the selected column in the data table for array data set.
                DataColumn dcSelected = new DataColumn("Selected", typeof(Boolean));

                //default value should be zero (= false)
                dcSelected.DefaultValue = 0;

                //add the new column
                dstLookupData.Tables[0].Columns.Add(dcSelected);

                //put the selected column to the first colum (this is to make the selected column  
                //visible in the ui at the start part
                dstLookupData.Tables[0].Columns["Selected"].SetOrdinal(0);
     
            }

            //add display info to the data set columns
            Utilities.AddColumnProperty(dstLookupData.Tables[0], "GRCAdvicePacketId", ExtendedColumnProperties.Caption, "Advice Packet Id");
            Utilities.AddColumnProperty(dstLookupData.Tables[0], "GRCAdviceDocId", ExtendedColumnProperties.Caption, "Advice Document Id");
            Utilities.AddColumnProperty(dstLookupData.Tables[0], "ItemId", ExtendedColumnProperties.Caption, "Item Id");
            Utilities.AddColumnProperty(dstLookupData.Tables[0], "BarCode", ExtendedColumnProperties.Caption, "Barcode");
            Utilities.AddColumnProperty(dstLookupData.Tables[0], "ItemName", ExtendedColumnProperties.Caption, "Item Name");
       
            Utilities.AddColumnProperty(dstLookupData.Tables[0], "BarCode", ExtendedColumnProperties.WidthInPercentage, 40);
            Utilities.AddColumnProperty(dstLookupData.Tables[0], "ItemName", ExtendedColumnProperties.WidthInPercentage, 60);
            Utilities.AddColumnProperty(dstLookupData.Tables[0], "Division", ExtendedColumnProperties.WidthInPercentage, 30);
            Utilities.AddColumnProperty(dstLookupData.Tables[0], "Section", ExtendedColumnProperties.WidthInPercentage, 30);
            Utilities.AddColumnProperty(dstLookupData.Tables[0], "Department", ExtendedColumnProperties.WidthInPercentage, 30);
            Utilities.AddColumnProperty(dstLookupData.Tables[0], "Article", ExtendedColumnProperties.WidthInPercentage, 50);

            
            // Only the three id columns are hidden, and BarCode and ItemName are made visible.
            // Division, Section, Department and Article get widths here but no caption or
            // visibility entry.
            Utilities.AddColumnProperty(dstLookupData.Tables[0], "GRCAdvicePacketId", ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(dstLookupData.Tables[0], "GRCAdviceDocId", ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(dstLookupData.Tables[0], "ItemId", ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(dstLookupData.Tables[0], "BarCode", ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(dstLookupData.Tables[0], "ItemName", ExtendedColumnProperties.Visible, true);
            
            return dstLookupData;
        }

    }
}
