using System;
using System.Drawing;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms.Controls;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using IXLEDEX.GoodReceiveAdvice.UI.Presentation;

namespace IXLEDEX.GoodReceiveAdvice.UI
{
    /// <summary>
    /// The list of goods receive advices with its filter: view and revert.
    /// </summary>
    public class GoodReceiveAdviceList : ViewPart
    {
        private GoodReceiveAdviceListPresentation _pmodel;
        private readonly Panel pnlFilter = new Panel { Dock = DockStyle.Top, Height = 34 };
        private readonly VeldeBexFlexGrid flexList = new VeldeBexFlexGrid { Dock = DockStyle.Fill };
        private readonly VeldeBexC1Button btnView = new VeldeBexC1Button { Text = "&View" };
        private readonly VeldeBexC1Button btnRevert = new VeldeBexC1Button { Text = "&Revert" };
        private readonly VeldeBexC1Button btnRefresh = new VeldeBexC1Button { Text = "Re&fresh" };
        private readonly VeldeBexC1Button btnClose = new VeldeBexC1Button { Text = "&Close" };

        public GoodReceiveAdviceList(GoodReceiveAdviceListPresentation pmodel)
        {
            _pmodel = pmodel;
            Size = new Size(760, 480);
            SupportsSizing = true;

            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36 };
            buttons.Controls.AddRange(new Control[] { btnView, btnRevert, btnRefresh, btnClose });
            Controls.Add(flexList);
            Controls.Add(pnlFilter);
            Controls.Add(buttons);

            btnView.Click += (s, e) => Run(_pmodel.View);
            btnRevert.Click += (s, e) => Run(_pmodel.Revert);
            btnRefresh.Click += (s, e) => Run(_pmodel.Refresh);
            btnClose.Click += (s, e) => HostRegion.RemoveView(RegisteredName);
            flexList.DoubleClickActionButton = btnView;
            flexList.ShowContextMenu("GoodsReceiveAdviceList", true);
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
            btnRevert.DataBindings.Add("Enabled", _pmodel, "RevertEnabled");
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
