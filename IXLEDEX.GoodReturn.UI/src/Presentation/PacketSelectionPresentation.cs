/*
 * Backs a packet-selection screen for a good return. It resolves the current good-return model
 * from the Unity container, loads that model's available packets into a typed table, sets grid
 * display metadata on the table's columns and exposes the table through a BindingSource.
 * ToggleSelection and SelectPacket mark rows by setting their "Selected" field. AddPacket then
 * walks the table and asks the model to add each row marked 1 that the model accepts.
 * Property-change events from the model are re-raised as this presentation's own until dispose
 * removes the subscription.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Windows.Forms;

using Microsoft.Practices.Unity;

using NPOS.Types;
using NPOS.Types.GoodReturn;
using AppContext = VeldeBex.AppContext;


namespace IXLEDEX.GoodReturn.UI.Presentation
{
    public class PacketSelectionPresentation : PresentationModelBase
    {
        /// <summary>
        /// Shared model instance registered under a name in the container; the bind and unbind
        /// methods do nothing when it is null.
        /// </summary>
        private IGoodReturn _goodReturn;
        private BindingSource _availablePackets;

        private string _packetBarCode;

        /// <summary>
        /// The same table that _availablePackets wraps, so a selection made through the binding
        /// source is seen when AddPacket reads the rows here.
        /// </summary>
        private GRTCollection.GRTPacketsDataTable _packets;

        public PacketSelectionPresentation()
	    {
            _goodReturn = VeldeBex.Unity.Instance.Resolve<IGoodReturn>("CurrentGoodReturnModelInstance");
            _availablePackets = new BindingSource();
            
            DisplayName = "Select Packets";

            // Subscribes to the model and fills the packet table, so Packets is populated as soon
            // as construction ends.
            BindToDomainModels();
	    }

        protected override void OnDispose()
        {
            UnbindFromDomainModels();

            base.OnDispose();
        }

        public string PacketBarcode
        {
            get { return _packetBarCode; }
            set
            {
                _packetBarCode = value;
                OnPropertyChanged("PacketBarcode");
            }
        }

        public BindingSource Packets
        {
            get
            {
                return _availablePackets;
            }
        }
        
        //Method to toggle select/unselect packets

        public void ToggleSelection()
        {
            // Flips the current row: a value read as 0 becomes 1, and any other value becomes 0,
            // so an unexpected 2 is cleared rather than kept.
            DataRow drCurrent= ((DataRowView)_availablePackets.Current).Row;
            if (DBValueToCLRConverter.ToInt(drCurrent["Selected"], 0) == 0)
                drCurrent["Selected"] = 1;
            else
                drCurrent["Selected"] = 0;

        }

        public void SelectPacket(string packetNo)
        {
            // An empty number gets the same error as an unknown one; a null number is not caught
            // here but becomes an empty filter value below.
            if (packetNo == "")
                throw new BLLException(AppContext.ResourceManager.GetString("GRT_InvalidPacketCode"));

            // Single quotes are doubled so the value stays one string literal in the Select
            // filter, e.g. O'Neil becomes 'O''Neil'. Only the first matching row is marked.
            DataRow[] dr = ((DataView)_availablePackets.List).Table.Select("PacketNo = '" + (packetNo ?? "").Replace("'", "''") + "'");
            if (dr.Length > 0)
            {
                dr[0]["Selected"] = 1;
                _availablePackets.EndEdit();
            }
            else
                throw new BLLException(AppContext.ResourceManager.GetString("GRT_InvalidPacketCode"));
            
        }

        public void AddPacket()
        {
            int iPacketDocId = 0;
            string sStoreReplnSourceId = "";
            string toolTipText = string.Empty;
            DataSet _dataSetWithReturnValue = null;
            // A refused packet shows one message for its row, and the loop goes on to the
            // remaining selected rows.
            foreach (DataRow dr in _packets.Rows)
            {
                if (DBValueToCLRConverter.ToInt(dr["Selected"], 0) == 1)
                {
                    iPacketDocId = DBValueToCLRConverter.ToInt(dr["PacketDocId"], 0);
                    sStoreReplnSourceId = DBValueToCLRConverter.ToString(dr["StoreReplnSourceId"], "");
                    // The model decides eligibility from the packet's document id and
                    // replenishment source, and it supplies the message text shown on refusal.
                    if (_goodReturn.CanAddPacket(iPacketDocId, sStoreReplnSourceId, out toolTipText, out _dataSetWithReturnValue))
                        _goodReturn.AddPacket(iPacketDocId, sStoreReplnSourceId);
                    else
                        WindowsHelper.ShowMessage(toolTipText, MessageBoxIcon.Error);
                }
            }
        }
        
        #region PresentationModelBase Members

        protected override void BindToDomainModels()
		{
            if (_goodReturn == null)
                return;
            
            _goodReturn.PropertyChanged += new PropertyChangedEventHandler(_goodReturn_PropertyChanged);

            LoadAvailablePackets();
		}

        protected override void UnbindFromDomainModels()
		{
            if (_goodReturn == null)
                return;
            
            // Removing a newly built delegate works because delegates compare equal by target and
            // method.
            _goodReturn.PropertyChanged -= new PropertyChangedEventHandler(_goodReturn_PropertyChanged);

		}

        #endregion

        private void _goodReturn_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e.PropertyName);
        }
       
        private void LoadAvailablePackets()
        {
            // Each load replaces the table, and the binding source is repointed to the new
            // instance.
            _packets = _goodReturn.GetAvailablePackets();

            _availablePackets.DataSource = _packets;


            // Only "Selected" is left editable; the source id column is hidden but stays in the
            // table because AddPacket reads it.
            _packets.PacketDocIdColumn.AddColumnProperty(ExtendedColumnProperties.ReadOnly, true);
            _packets.PacketNoColumn.AddColumnProperty(ExtendedColumnProperties.ReadOnly, true);
            _packets.PacketDateColumn.AddColumnProperty(ExtendedColumnProperties.ReadOnly, true);
            _packets.StoreReplnSourceNameColumn.AddColumnProperty(ExtendedColumnProperties.ReadOnly, true);
            _packets.StoreReplnSourceIdColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);

            _packets.AddColumnProperty("Selected", ExtendedColumnProperties.ReadOnly, false);


            _packets.PacketDocIdColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 10);
            _packets.PacketNoColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 30);
            _packets.PacketDateColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 20);
            _packets.StoreReplnSourceNameColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 26);
            _packets.AddColumnProperty("Selected", ExtendedColumnProperties.WidthInPercentage, 15);

            // Moves the four display columns to the front in this order; the other columns follow
            // them.
            _packets.PacketDocIdColumn.SetOrdinal(0);
            _packets.PacketNoColumn.SetOrdinal(1);
            _packets.PacketDateColumn.SetOrdinal(2);
            _packets.StoreReplnSourceNameColumn.SetOrdinal(3);



            _packets.PacketDocIdColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Id");
            _packets.PacketNoColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Packet No.");
            _packets.PacketDateColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Packet Date");
            _packets.StoreReplnSourceNameColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Replenishment Source");

         
            // "Selected" holds 1 or 0 integers, and this property marks it for boolean display in
            // the grid.
            _packets.Columns["Selected"].AddColumnProperty(ExtendedColumnProperties.ForceBoolean, true);

            return;
        }

    }


}
