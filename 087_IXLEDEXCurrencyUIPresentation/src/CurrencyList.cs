using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using VeldeBex;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms.Controls;
using IXLEDEX.Currency.UI.Presentation;

namespace IXLEDEX.Currency.UI
{
    /// <summary>
    /// The currency list (CurrencyListPresentation): the filter criteria on the left, the grid, and
    /// Edit and Close. The view owns the presentation model and disposes it when it closes.
    /// </summary>
    public class CurrencyList : ViewPart
    {
        private CurrencyListPresentation _pmodel;
        private Panel pnlFilter;
        private VeldeBexFlexGrid flexList;
        private Panel pnlButtons;
        private Button btnEdit;
        private Button btnClose;

        public CurrencyList(CurrencyListPresentation pmodel)
        {
            InitializeComponent();
            _pmodel = pmodel;
            flexList.DoubleClickActionButton = btnEdit;
            flexList.ShowContextMenu("CurrencyList", true);
            _pmodel.DataBindingChanged += new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
            Name = _pmodel.DisplayName;
            DisplayName = _pmodel.DisplayName;
        }

        private void InitializeComponent()
        {
            pnlFilter = new Panel();
            flexList = new VeldeBexFlexGrid();
            pnlButtons = new Panel();
            btnEdit = new Button();
            btnClose = new Button();
            flexList.Name = "flexList";
            btnEdit.Name = "btnEdit";
            btnClose.Name = "btnClose";

            pnlFilter.Dock = DockStyle.Left;
            pnlFilter.Width = 220;
            flexList.Dock = DockStyle.Fill;
            pnlButtons.Dock = DockStyle.Bottom;
            pnlButtons.Height = 36;

            btnClose.Text = "&Close";
            btnClose.Dock = DockStyle.Right;
            btnClose.Click += new EventHandler(btnClose_Click);
            btnEdit.Text = "&Edit";
            btnEdit.Dock = DockStyle.Right;
            btnEdit.Click += new EventHandler(btnEdit_Click);
            pnlButtons.Controls.Add(btnEdit);
            pnlButtons.Controls.Add(btnClose);

            Controls.Add(flexList);
            Controls.Add(pnlFilter);
            Controls.Add(pnlButtons);
            Size = new Size(800, 500);
        }

        private void SetDataBinding()
        {
            WindowsHelper.ClearDataBinding(this);
            flexList.SetDataBinding(_pmodel.List, "");
            btnEdit.DataBindings.Add("Text", _pmodel, "EditButtonText");
        }

        protected override void ViewPart_Showing()
        {
            // The first read of List loads the rows and binds the grid through DataBindingChanged.
            BindingSource list = _pmodel.List;
            _pmodel.NewFilterCriteria(pnlFilter);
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

        private void btnEdit_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.Edit();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            HostRegion.RemoveView(RegisteredName);
        }
    }
}
