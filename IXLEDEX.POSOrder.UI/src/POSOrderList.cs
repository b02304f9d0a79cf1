using System.Drawing;
using System.Windows.Forms;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms.Controls;
using IXLEDEX.POSOrder.UI.Presentation;

namespace IXLEDEX.POSOrder.UI
{
    /// <summary>
    /// The Back Office list of POS orders (the Transactions menu's "POS Order", view name
    /// POSOrderList). No part of the first commit holds the view; written from what its
    /// presentation (POSOrderListPresentation) offers, in the form of the other Back Office lists.
    /// </summary>
    public class POSOrderList : ListViewPart<POSOrderListPresentation>
    {
        private readonly VeldeBexC1Button btnAdd;
        private readonly VeldeBexC1Button btnModify;
        private readonly VeldeBexC1Button btnPrint;

        public POSOrderList(POSOrderListPresentation pmodel)
            : base(pmodel, "POSOrderList", DockStyle.Top, false)
        {
            Size = new Size(840, 480);
            btnAdd = AddButton<VeldeBexC1Button>("btnAdd", "&Add", pmodel.Add);
            btnModify = AddButton<VeldeBexC1Button>("btnModify", "&Edit", pmodel.Edit);
            btnPrint = AddButton<VeldeBexC1Button>("btnPrint", "&Print", pmodel.ShowPOSOrderReport);
            AddButton<VeldeBexC1Button>("btnExportReportData", "E&xport Data for Report Design", pmodel.ExportReportDesignData).Width = 180;
            CancelButton = AddCloseButton<VeldeBexC1Button>();
            ListGrid.DoubleClickActionButton = btnModify;
            pmodel.NewFilterCriteria(FilterPanel);
        }

        protected override BindingSource ModelList
        {
            get { return Model.List; }
        }

        protected override void BindControls()
        {
            WindowsHelper.AddDataBinding(btnModify, Model, "Text", "EditButtonText");
            WindowsHelper.AddDataBinding(btnAdd, Model, "Enabled", "AddEnabled");
            WindowsHelper.AddDataBinding(btnPrint, Model, "Enabled", "PrintEnabled");
        }
    }
}
