using System;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

using VeldeBex.Core;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms.Controls;

namespace VeldeBex.Security.UI.WinForm
{
    /// <summary>
    /// A list screen of the Administration area: a grid over the presentation model's List with
    /// Add, Edit (or View) and Delete buttons, which forward to the model, and Close. The derived
    /// views give the model's list and actions.
    /// </summary>
    public abstract class SecurityListView : ViewPart
    {
        private PresentationModelBase _pmodel;
        private BindingSource _list;

        private VeldeBexFlexGrid flexList;
        private VeldeBexC1Button btnAdd;
        private VeldeBexC1Button btnEdit;
        private VeldeBexC1Button btnDelete;
        private VeldeBexC1Button btnClose;
        private Panel panelButtons;
        private Panel panelList;

        /// <summary>
        /// The grid's context menu saves the rows under <paramref name="listName"/>.
        /// </summary>
        protected SecurityListView(PresentationModelBase pmodel, string listName)
        {
            InitializeComponent();
            _pmodel = pmodel;
            // Double-clicking a grid row acts like clicking Edit.
            flexList.DoubleClickActionButton = btnEdit;
            flexList.ShowContextMenu(listName, true);
            BindToPresentationModel();
        }

        /// <summary>The model's list; reading it the first time loads it.</summary>
        protected abstract BindingSource ModelList { get; }

        protected abstract void ModelAdd();

        protected abstract void ModelEdit();

        protected abstract void ModelDelete();

        private void BindToPresentationModel()
        {
            if (_pmodel == null) return;
            this.DisplayName = _pmodel.DisplayName;
            _pmodel.DataBindingChanged += new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
        }

        /// <summary>
        /// The view owns the presentation model and disposes it when it closes.
        /// </summary>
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
            flexList.SetDataBinding(ModelList, "");
            btnAdd.DataBindings.Add("Enabled", _pmodel, "AddEnabled");
            btnEdit.DataBindings.Add("Text", _pmodel, "EditButtonText");
            btnDelete.DataBindings.Add("Enabled", _pmodel, "DeleteEnabled");
            this.DataBindings.Add("DisplayName", _pmodel, "DisplayName");
        }

        #region Overridden members
        public override bool IsDirty
        {
            get { return _pmodel != null && _pmodel.IsDirty; }
        }

        protected override void ViewPart_Showing()
        {
            // Reading the list here loads it; the model's DataBindingChanged then binds the grid.
            _list = ModelList;
        }

        protected override void ViewPart_Closing()
        {
            UnbindFromPresentationModel();
        }
        #endregion

        #region Event handlers
        private void _pmodel_DataBindingChanged(object sender, DataBindingChangedEventArgs e)
        {
            SetDataBinding();
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                ModelAdd();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            try
            {
                ModelEdit();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                ModelDelete();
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
        #endregion

        private void InitializeComponent()
        {
            flexList = new VeldeBexFlexGrid();
            btnAdd = new VeldeBexC1Button();
            btnEdit = new VeldeBexC1Button();
            btnDelete = new VeldeBexC1Button();
            btnClose = new VeldeBexC1Button();
            panelButtons = new Panel();
            panelList = new Panel();
            panelButtons.SuspendLayout();
            panelList.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(flexList)).BeginInit();
            SuspendLayout();

            btnAdd.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnAdd.Location = new Point(8, 8);
            btnAdd.Name = "btnAdd";
            btnAdd.Size = new Size(100, 30);
            btnAdd.TabIndex = 1;
            btnAdd.Text = "&Add";
            btnAdd.Click += new EventHandler(btnAdd_Click);

            btnEdit.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnEdit.Location = new Point(114, 8);
            btnEdit.Name = "btnEdit";
            btnEdit.Size = new Size(100, 30);
            btnEdit.TabIndex = 2;
            btnEdit.Text = "&Edit";
            btnEdit.Click += new EventHandler(btnEdit_Click);

            btnDelete.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnDelete.Location = new Point(220, 8);
            btnDelete.Name = "btnDelete";
            btnDelete.Size = new Size(100, 30);
            btnDelete.TabIndex = 3;
            btnDelete.Text = "&Delete";
            btnDelete.Click += new EventHandler(btnDelete_Click);

            btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnClose.Location = new Point(470, 8);
            btnClose.Name = "btnClose";
            btnClose.Size = new Size(100, 30);
            btnClose.TabIndex = 4;
            btnClose.Text = "&Close";
            btnClose.Click += new EventHandler(btnClose_Click);

            panelButtons.Controls.Add(btnAdd);
            panelButtons.Controls.Add(btnEdit);
            panelButtons.Controls.Add(btnDelete);
            panelButtons.Controls.Add(btnClose);
            panelButtons.Dock = DockStyle.Bottom;
            panelButtons.Name = "panelButtons";
            panelButtons.Padding = new Padding(5);
            panelButtons.Size = new Size(578, 46);
            panelButtons.TabIndex = 2;

            flexList.AllowEditing = false;
            flexList.Dock = DockStyle.Fill;
            flexList.Name = "flexList";
            flexList.TabIndex = 0;

            panelList.Controls.Add(flexList);
            panelList.Dock = DockStyle.Fill;
            panelList.Name = "panelList";
            panelList.Padding = new Padding(8);
            panelList.TabIndex = 1;

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(panelList);
            Controls.Add(panelButtons);
            Size = new Size(578, 406);
            ((System.ComponentModel.ISupportInitialize)(flexList)).EndInit();
            panelList.ResumeLayout(false);
            panelButtons.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
