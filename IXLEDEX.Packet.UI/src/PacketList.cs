/*
 * Builds the packet list screen on the generic list part: the constructor adds six buttons, each
 * wired to an action on the presentation model, plus a close button. It also hands the filter
 * panel to the model. BindControls then ties button state to model properties, and the grid reads
 * its rows from the model's List.
 */
using System.Drawing;
using System.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms.Controls;
using IXLEDEX.Packet.UI.Presentation;

namespace IXLEDEX.Packet.UI
{
    /// <summary>
    /// The list of packets with its filter: add, edit (or view), delete, print, void and export
    /// of the report's design data.
    /// </summary>
    public class PacketList : ListViewPart<PacketListPresentation>
    {
        /// <summary>
        /// Only the five buttons whose properties are bound in BindControls are kept as fields; the
        /// export button is created without one because nothing binds to it.
        /// </summary>
        private readonly VeldeBexC1Button btnAdd;
        private readonly VeldeBexC1Button btnEdit;
        private readonly VeldeBexC1Button btnDelete;
        private readonly VeldeBexC1Button btnPrintReport;
        private readonly VeldeBexC1Button btnVoid;

        public PacketList(PacketListPresentation pmodel)
            : base(pmodel, "PacketList", DockStyle.Top, false)
        {
            Size = new Size(760, 480);
            SupportsSizing = true;
            btnAdd = AddButton<VeldeBexC1Button>("btnAdd", "&Add", pmodel.Add);
            btnEdit = AddButton<VeldeBexC1Button>("btnEdit", "&Edit", pmodel.Edit);
            btnDelete = AddButton<VeldeBexC1Button>("btnDelete", "&Delete", pmodel.Delete);
            btnPrintReport = AddButton<VeldeBexC1Button>("btnPrintReport", "&Print", pmodel.ShowPacketReport);
            btnVoid = AddButton<VeldeBexC1Button>("btnVoid", "&Void", pmodel.VoidPacket);
            AddButton<VeldeBexC1Button>("btnExportReportData", "E&xport Data", pmodel.ExportReportDesignData);
            CancelButton = AddCloseButton<VeldeBexC1Button>();
            // Double-clicking a grid row acts as a press of the Edit button.
            ListGrid.DoubleClickActionButton = btnEdit;
            // The model builds its filter criteria on the base part's FilterPanel.
            pmodel.NewFilterCriteria(FilterPanel);
        }

        protected override BindingSource ModelList
        {
            get { return Model.List; }
        }

        protected override void BindControls()
        {
            btnAdd.DataBindings.Add("Enabled", Model, "AddEnabled");
            btnDelete.DataBindings.Add("Enabled", Model, "DeleteEnabled");
            // For Edit, the caption is bound rather than Enabled.
            btnEdit.DataBindings.Add("Text", Model, "EditButtonText");
            btnPrintReport.DataBindings.Add("Enabled", Model, "PrintEnabled");
            btnVoid.DataBindings.Add("Enabled", Model, "VoidEnabled");
        }
    }
}
