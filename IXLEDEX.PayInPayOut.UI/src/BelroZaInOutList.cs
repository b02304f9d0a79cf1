using System.Drawing;
using System.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms.Controls;
using IXLEDEX.PayInPayOut.UI.Presentation;

namespace IXLEDEX.PayInPayOut.UI
{
    /// <summary>
    /// The list of pay-in and pay-out entries of the current session with its filter; Pay In and
    /// Pay Out open the entry dialog for a new entry, Edit opens the selected one, Print previews
    /// it and Export Data writes its report data for a report designer.
    /// </summary>
    public class BelroZaInOutList : ListViewPart<BelroZaInOutListPresentation>
    {
        private readonly VeldeBexC1Button btnPayIn;
        private readonly VeldeBexC1Button btnPayOut;
        private readonly VeldeBexC1Button btnEdit;
        private readonly VeldeBexC1Button btnPrint;

        public BelroZaInOutList(BelroZaInOutListPresentation pmodel)
            : base(pmodel, "BelroZaInOutList", DockStyle.Top, false)
        {
            Size = new Size(760, 480);
            SupportsSizing = true;
            btnPayIn = AddButton<VeldeBexC1Button>("btnPayIn", "Pay &In", () => Model.Add("I"));
            btnPayOut = AddButton<VeldeBexC1Button>("btnPayOut", "Pay &Out", () => Model.Add("O"));
            btnEdit = AddButton<VeldeBexC1Button>("btnEdit", "&Edit", pmodel.Edit);
            btnPrint = AddButton<VeldeBexC1Button>("btnPrint", "&Print", pmodel.ShowBelroZaInOutReport);
            AddButton<VeldeBexC1Button>("btnExportReportData", "E&xport Data", pmodel.ExportReportDesignData);
            CancelButton = AddCloseButton<VeldeBexC1Button>();
            ListGrid.DoubleClickActionButton = btnEdit;
            pmodel.NewFilterCriteria(FilterPanel);
        }

        protected override BindingSource ModelList
        {
            get { return Model.List; }
        }

        protected override void BindControls()
        {
            btnPayIn.DataBindings.Add("Enabled", Model, "AddEnabled");
            btnPayOut.DataBindings.Add("Enabled", Model, "AddEnabled");
            btnEdit.DataBindings.Add("Text", Model, "EditButtonText");
            btnPrint.DataBindings.Add("Enabled", Model, "PrintEnabled");
        }
    }
}
