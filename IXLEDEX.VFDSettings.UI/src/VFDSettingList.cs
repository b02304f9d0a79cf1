/*
 * Hosts the display setups list: a grid that fills the control and a right-to-left strip of Add,
 * Edit, Delete and Close buttons. The grid is bound to the presentation model's List when the view
 * is shown. Whenever the model raises DataBindingChanged, the grid is bound again and the button
 * states are set from the model's permissions. Closing the view unhooks and disposes the model.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms.Controls;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using IXLEDEX.VFDSettings.UI.Presentation;

namespace IXLEDEX.VFDSettings.UI
{
    /// <summary>
    /// The display setups list of the Administration tree: a list grid over
    /// VFDSettingListPresentation.List with Add, Edit, Delete and Close.
    /// </summary>
    public class VFDSettingList : ViewPart
    {
        private VFDSettingListPresentation _pmodel;
        private VeldeBexFlexGrid gridList;
        private Button btnAdd;
        private Button btnEdit;
        private Button btnDelete;
        private Button btnClose;

        public VFDSettingList(VFDSettingListPresentation pmodel)
        {
            InitializeComponent();
            _pmodel = pmodel;
            BindToPresentationModel();
        }

        private void BindToPresentationModel()
        {
            if (_pmodel == null) return;
            Name = _pmodel.DisplayName;
            _pmodel.DataBindingChanged += _pmodel_DataBindingChanged;
        }

        private void UnbindFromPresentationModel()
        {
            if (_pmodel == null) return;
            _pmodel.DataBindingChanged -= _pmodel_DataBindingChanged;
            // The grid is detached before the model is disposed, so it stops reading a binding
            // source the model holds.
            gridList.SetDataBinding(null, "");
            _pmodel.Dispose();
            _pmodel = null;
        }

        private void SetDataBinding()
        {
            gridList.SetDataBinding(_pmodel.List, "");
            btnAdd.Enabled = _pmodel.AddEnabled;
            btnEdit.Text = _pmodel.EditButtonText;
            btnDelete.Enabled = _pmodel.DeleteEnabled;
        }

        protected override void ViewPart_Showing()
        {
            // Reading List loads the list on first access, which raises DataBindingChanged and so
            // also runs SetDataBinding.
            gridList.SetDataBinding(_pmodel.List, "");
        }

        protected override void ViewPart_Closing()
        {
            UnbindFromPresentationModel();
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
                // The named policy decides whether an exception from Add, Edit or Delete is only
                // handled or also passed on. A bare throw keeps the original stack trace.
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        private void InitializeComponent()
        {
            gridList = new VeldeBexFlexGrid();
            btnAdd = new Button();
            btnEdit = new Button();
            btnDelete = new Button();
            btnClose = new Button();
            FlowLayoutPanel buttons = new FlowLayoutPanel();
            SuspendLayout();

            gridList.Dock = DockStyle.Fill;
            gridList.Name = "gridList";
            gridList.DoubleClickActionButton = btnEdit;

            btnAdd.Text = "&Add";
            btnAdd.Click += delegate { Run(delegate { _pmodel.Add(); }); };
            btnEdit.Text = "&Edit";
            btnEdit.Click += delegate { Run(delegate { _pmodel.Edit(); }); };
            btnDelete.Text = "&Delete";
            btnDelete.Click += delegate { Run(delegate { _pmodel.Delete(); }); };
            btnClose.Text = "&Close";
            btnClose.Click += delegate { HostRegion.RemoveView(RegisteredName); };

            buttons.Dock = DockStyle.Bottom;
            buttons.FlowDirection = FlowDirection.RightToLeft;
            buttons.Height = 34;
            buttons.Controls.AddRange(new Control[] { btnClose, btnDelete, btnEdit, btnAdd });

            Controls.Add(gridList);
            Controls.Add(buttons);
            Name = "VFDSettingList";
            Size = new Size(640, 420);
            ResumeLayout(false);
        }
    }
}
