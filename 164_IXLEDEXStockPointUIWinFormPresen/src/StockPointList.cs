using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using VeldeBex;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms.Controls;
using IXLEDEX.StockPoint.UI.WinForm.Presentation;

namespace IXLEDEX.StockPoint.UI.WinForm
{
    /// <summary>
    /// The stock point list (StockPointListPresentation) with Add, Edit, Delete and Close. The view
    /// owns the presentation model and disposes it when it closes.
    /// </summary>
    public class StockPointList : ViewPart
    {
        private StockPointListPresentation _pmodel;
        private VeldeBexFlexGrid flexList;
        private Button btnAdd;
        private Button btnEdit;
        private Button btnDelete;
        private Button btnClose;

        public StockPointList(StockPointListPresentation pmodel)
        {
            InitializeComponent();
            _pmodel = pmodel;
            flexList.DoubleClickActionButton = btnEdit;
            flexList.ShowContextMenu("StockPointList", true);
            _pmodel.DataBindingChanged += new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
            Name = _pmodel.DisplayName;
            DisplayName = _pmodel.DisplayName;
        }

        private void InitializeComponent()
        {
            flexList = new VeldeBexFlexGrid();
            btnAdd = new Button();
            btnEdit = new Button();
            btnDelete = new Button();
            btnClose = new Button();

            Panel buttons = new Panel();
            buttons.Dock = DockStyle.Bottom;
            buttons.Height = 36;
            btnClose.Text = "&Close";
            btnDelete.Text = "&Delete";
            btnEdit.Text = "&Edit";
            btnAdd.Text = "&Add";
            foreach (Button button in new Button[] { btnAdd, btnEdit, btnDelete, btnClose })
            {
                button.Dock = DockStyle.Right;
                buttons.Controls.Add(button);
            }
            btnAdd.Click += new EventHandler(btnAdd_Click);
            btnEdit.Click += new EventHandler(btnEdit_Click);
            btnDelete.Click += new EventHandler(btnDelete_Click);
            btnClose.Click += new EventHandler(btnClose_Click);

            flexList.Dock = DockStyle.Fill;
            Controls.Add(flexList);
            Controls.Add(buttons);
            Size = new Size(700, 450);
        }

        private void SetDataBinding()
        {
            WindowsHelper.ClearDataBinding(this);
            flexList.SetDataBinding(_pmodel.List, "");
            btnAdd.DataBindings.Add("Enabled", _pmodel, "AddEnabled");
            btnEdit.DataBindings.Add("Text", _pmodel, "EditButtonText");
            btnDelete.DataBindings.Add("Enabled", _pmodel, "DeleteEnabled");
        }

        protected override void ViewPart_Showing()
        {
            // The first read of List loads the rows and binds the grid through DataBindingChanged.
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

        private void _pmodel_DataBindingChanged(object sender, DataBindingChangedEventArgs e)
        {
            SetDataBinding();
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

        private void btnDelete_Click(object sender, EventArgs e)
        {
            Run(_pmodel.Delete);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            HostRegion.RemoveView(RegisteredName);
        }
    }
}
