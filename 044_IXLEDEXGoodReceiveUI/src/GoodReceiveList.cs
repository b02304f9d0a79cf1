using System;
using System.Drawing;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms.Controls;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using IXLEDEX.GoodReceive.UI.Presentation;

namespace IXLEDEX.GoodReceive.UI
{
    /// <summary>
    /// The list of goods receives with its filter: add, edit (or view), delete and print.
    /// </summary>
    public class GoodReceiveList : ViewPart
    {
        private GoodReceiveListPresentation _pmodel;
        private readonly Panel pnlFilter = new Panel { Dock = DockStyle.Top, Height = 34 };
        private readonly VeldeBexFlexGrid flexList = new VeldeBexFlexGrid { Dock = DockStyle.Fill };
        private readonly VeldeBexC1Button btnAdd = new VeldeBexC1Button { Text = "&Add" };
        private readonly VeldeBexC1Button btnEdit = new VeldeBexC1Button { Text = "&Edit" };
        private readonly VeldeBexC1Button btnDelete = new VeldeBexC1Button { Text = "&Delete" };
        private readonly VeldeBexC1Button btnPrintReport = new VeldeBexC1Button { Text = "&Print" };
        private readonly VeldeBexC1Button btnClose = new VeldeBexC1Button { Text = "&Close" };

        public GoodReceiveList(GoodReceiveListPresentation pmodel)
        {
            _pmodel = pmodel;
            Size = new Size(760, 480);
            SupportsSizing = true;

            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36 };
            buttons.Controls.AddRange(new Control[] { btnAdd, btnEdit, btnDelete, btnPrintReport, btnClose });
            Controls.Add(flexList);
            Controls.Add(pnlFilter);
            Controls.Add(buttons);

            btnAdd.Click += (s, e) => Run(_pmodel.Add);
            btnEdit.Click += (s, e) => Run(_pmodel.Edit);
            btnDelete.Click += (s, e) => Run(_pmodel.Delete);
            btnPrintReport.Click += (s, e) => Run(_pmodel.ShowGRCReport);
            btnClose.Click += (s, e) => HostRegion.RemoveView(RegisteredName);
            flexList.DoubleClickActionButton = btnEdit;
            flexList.ShowContextMenu("GoodsReceiveList", true);
            CancelButton = btnClose;

            Name = _pmodel.DisplayName;
            DisplayName = _pmodel.DisplayName;
            _pmodel.DataBindingChanged += new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
            _pmodel.NewFilterCriteria(pnlFilter);
        }

        private void _pmodel_DataBindingChanged(object sender, DataBindingChangedEventArgs e)
        {
            WindowsHelper.ClearDataBinding(this);
            flexList.SetDataBinding(_pmodel.List, "");
            btnAdd.DataBindings.Add("Enabled", _pmodel, "AddEnabled");
            btnDelete.DataBindings.Add("Enabled", _pmodel, "DeleteEnabled");
            btnEdit.DataBindings.Add("Text", _pmodel, "EditButtonText");
            btnPrintReport.DataBindings.Add("Enabled", _pmodel, "PrintEnabled");
        }

        private static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        protected override void ViewPart_Showing()
        {
            // The first read of List loads the data and raises DataBindingChanged.
            BindingSource list = _pmodel.List;
        }

        protected override void ViewPart_Closing()
        {
            if (_pmodel == null)
                return;
            _pmodel.DataBindingChanged -= new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
            WindowsHelper.ClearDataBinding(this);
            _pmodel.Dispose();
            _pmodel = null;
        }

        public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                btnClose.PerformClick();
        }
    }
}
