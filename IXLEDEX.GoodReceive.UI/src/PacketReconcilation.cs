/*
 * Shows the advice packets not yet reconciled for the goods receive model taken from the Unity
 * container under a named registration, and adds the ones the user ticks. When the view is
 * showing, LoadPackets fetches the packet table, adds a boolean "Selected" column and binds it to
 * a grid where only that column can be edited. The Add button collects the ticked rows and stops
 * if the model reports stock counting in progress for them. Otherwise it adds each packet the
 * model accepts and then reloads. Closing detaches the grid and drops the model reference.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.Unity;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using VeldeBex;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using NPOS.Types.GoodReceive;
using static NPOS.Types.GoodReceive.GRCDocumentCollection;

namespace IXLEDEX.GoodReceive.UI
{
    /// <summary>
    /// Packet reconciliation of the goods receive being edited (the model registered as
    /// "CurrentGoodReceiveModelInstance"): lists the advice's packets not yet received; the
    /// checked ones are added to the goods receive.
    /// </summary>
    public class PacketReconcilation : ViewPart
    {
        private IGoodReceive _GRC;
        private GRCAdvicePacketsDataTable _packets;
        private readonly DataGridView grdPackets;
        private readonly Button btnAdd;
        private readonly Button btnClose;

        public PacketReconcilation()
        {
            // The lookup is by name, so this view works on whichever instance is registered under
            // that name when it is constructed.
            _GRC = Unity.Instance.Resolve<IGoodReceive>("CurrentGoodReceiveModelInstance");
            DisplayName = "Packet Reconciliation";
            Size = new Size(600, 380);

            grdPackets = new DataGridView
            {
                Dock = DockStyle.Fill,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect
            };
            btnAdd = new Button { Text = "&Add Checked", Width = 110 };
            btnClose = new Button { Text = "&Close", Width = 90 };
            btnAdd.Click += new EventHandler(btnAdd_Click);
            btnClose.Click += (s, e) => HostRegion.RemoveView(RegisteredName);

            // With right-to-left flow, Close, which is added first, sits at the far right and Add
            // sits to its left.
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.Add(btnClose);
            buttons.Controls.Add(btnAdd);
            Controls.Add(grdPackets);
            Controls.Add(buttons);
            CancelButton = btnClose;
            InitialFocus = grdPackets;
        }

        protected override void ViewPart_Showing()
        {
            LoadPackets();
        }

        private void LoadPackets()
        {
            _packets = _GRC.GetUnreconciledPacketsFromAdvice();
            // The tick column is added only when the returned table lacks it. Its default of false
            // covers rows added later, while rows that already exist get DBNull, which the loop
            // below replaces with false.
            if (!_packets.Columns.Contains("Selected"))
                _packets.Columns.Add("Selected", typeof(bool)).DefaultValue = false;
            foreach (System.Data.DataRow row in _packets.Rows)
                if (row["Selected"] == DBNull.Value)
                    row["Selected"] = false;
            grdPackets.DataSource = _packets;
            // Every column except Selected is read-only, so the tick box is the only editable
            // cell.
            foreach (DataGridViewColumn column in grdPackets.Columns)
                column.ReadOnly = column.Name != "Selected";
            // The tick column is the last one in the table, so it is moved to the first displayed
            // position.
            if (grdPackets.Columns.Contains("Selected"))
                grdPackets.Columns["Selected"].DisplayIndex = 0;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                // Commits a tick still being edited; without this, the last click might not reach
                // its row.
                grdPackets.EndEdit();
                List<GRCAdvicePacketsRow> selected = new List<GRCAdvicePacketsRow>();
                foreach (GRCAdvicePacketsRow row in _packets.Rows)
                    if (DBValueToCLRConverter.ToBoolean(row["Selected"], false))
                        selected.Add(row);
                if (selected.Count == 0)
                    return;

                string message;
                // The stock counting check covers the whole selection at once. If it reports
                // counting in progress, nothing is added and its message is shown.
                if (_GRC.IsStockCountingInProgress(selected.ToArray(), out message))
                {
                    WindowsHelper.ShowMessage(message, MessageBoxIcon.Stop);
                    return;
                }

                foreach (GRCAdvicePacketsRow row in selected)
                {
                    string advicePacketId = DBValueToCLRConverter.ToString(row["GRCAdvicePacketId"], "");
                    string reason;
                    // A refused packet shows its reason and is skipped while the others are still
                    // added. For example, with three packets ticked and the second refused, the
                    // first and third are added.
                    if (!_GRC.CanAddPacket(advicePacketId, out reason))
                    {
                        WindowsHelper.ShowMessage(reason, MessageBoxIcon.Stop);
                        continue;
                    }
                    _GRC.AddPacket(advicePacketId);
                }
                // Fetches the table again, so the grid shows the model's current unreconciled
                // packets with all ticks cleared.
                LoadPackets();
            }
            catch (Exception ex)
            {
                // The exception goes to the "WinFormUIPolicy" handling policy and is rethrown only
                // when that policy asks for it.
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        protected override void ViewPart_Closing()
        {
            // Unbinds the grid from the packet table and releases the model reference when the
            // view closes.
            grdPackets.DataSource = null;
            _GRC = null;
        }
    }
}
