using System;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms.Controls;
using IXLEDEX.POSOrder.UI.Presentation;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

namespace IXLEDEX.POSOrder.UI
{
    /// <summary>
    /// The Back Office list of POS orders (the Transactions menu's "POS Order", view name
    /// POSOrderList). No part of the first commit holds the view; written from what its
    /// presentation (POSOrderListPresentation) offers, in the form of the other Back Office lists
    /// (the deposit / refund list of part 121).
    /// </summary>
    public partial class POSOrderList : ViewPart
    {
        private POSOrderListPresentation _pmodel;
        private BindingSource _list;

        private Panel pnlButtons;
        private Panel pnlFilter;
        private VeldeBexFlexGrid flexList;
        private VeldeBexC1Button btnAdd;
        private VeldeBexC1Button btnModify;
        private VeldeBexC1Button btnPrint;
        private C1.Win.C1Input.C1Button btnExportReportData;
        private VeldeBexC1Button btnCancel;

        public POSOrderList(POSOrderListPresentation pmodel)
        {
            InitializeComponent();
            _pmodel = pmodel;
            flexList.DoubleClickActionButton = btnModify;
            BindToPresentationModel();
            _pmodel.NewFilterCriteria(pnlFilter);
        }

        private void InitializeComponent()
        {
            pnlButtons = new Panel { Dock = DockStyle.Bottom, Height = 56 };
            pnlFilter = new Panel { Dock = DockStyle.Top, Height = 40, Name = "pnlFilter" };
            flexList = new VeldeBexFlexGrid { Dock = DockStyle.Fill, Name = "flexList" };
            btnAdd = new VeldeBexC1Button { Name = "btnAdd", Text = "&Add", Location = new System.Drawing.Point(8, 13), Size = new System.Drawing.Size(100, 30) };
            btnModify = new VeldeBexC1Button { Name = "btnModify", Text = "&Edit", Location = new System.Drawing.Point(114, 13), Size = new System.Drawing.Size(100, 30) };
            btnPrint = new VeldeBexC1Button { Name = "btnPrint", Text = "&Print", Location = new System.Drawing.Point(220, 13), Size = new System.Drawing.Size(100, 30) };
            btnExportReportData = new C1.Win.C1Input.C1Button { Name = "btnExportReportData", Text = "E&xport Data for Report Design", Location = new System.Drawing.Point(326, 13), Size = new System.Drawing.Size(180, 30) };
            btnCancel = new VeldeBexC1Button { Name = "btnCancel", Text = "&Cancel", Location = new System.Drawing.Point(512, 13), Size = new System.Drawing.Size(100, 30) };
            btnAdd.Click += new EventHandler(btnAdd_Click);
            btnModify.Click += new EventHandler(btnEdit_Click);
            btnPrint.Click += new EventHandler(btnPrint_Click);
            btnExportReportData.Click += new EventHandler(btnExportReportData_Click);
            btnCancel.Click += new EventHandler(btnCancel_Click);
            pnlButtons.Controls.AddRange(new Control[] { btnAdd, btnModify, btnPrint, btnExportReportData, btnCancel });
            Controls.Add(flexList);
            Controls.Add(pnlFilter);
            Controls.Add(pnlButtons);
            Name = "POSOrderList";
            Size = new System.Drawing.Size(840, 480);
        }

        private void BindToPresentationModel()
        {
            if (_pmodel == null) return;
            Name = _pmodel.DisplayName;
            _pmodel.DataBindingChanged += new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
        }

        private void UnbindFromPresentationModel()
        {
            if (_pmodel == null) return;
            _pmodel.DataBindingChanged -= new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
            WindowsHelper.ClearDataBinding(this);
            _pmodel.Dispose();
            _pmodel = null;
        }

        private void SetDataBinding()
        {
            WindowsHelper.ClearDataBinding(this);
            flexList.SetDataBinding(_pmodel.List, "");
            WindowsHelper.AddDataBinding(btnModify, _pmodel, "Text", "EditButtonText");
            WindowsHelper.AddDataBinding(btnAdd, _pmodel, "Enabled", "AddEnabled");
            WindowsHelper.AddDataBinding(btnPrint, _pmodel, "Enabled", "PrintEnabled");
            DataBindings.Add("DisplayName", _pmodel, "DisplayName");
        }

        protected override void ViewPart_Closing()
        {
            UnbindFromPresentationModel();
        }

        protected override void ViewPart_Showing()
        {
            _list = _pmodel.List;
        }

        protected override void Register_Regions()
        {
        }

        protected override void Unregister_Regions()
        {
        }

        protected override void Register_Actions()
        {
        }

        private void _pmodel_DataBindingChanged(object sender, DataBindingChangedEventArgs e)
        {
            SetDataBinding();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            HostRegion.RemoveView(RegisteredName);
        }

        private void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            Run(_pmodel.Add);
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            Run(_pmodel.Edit);
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            Run(_pmodel.ShowPOSOrderReport);
        }

        private void btnExportReportData_Click(object sender, EventArgs e)
        {
            Run(_pmodel.ExportReportDesignData);
        }
    }
}
