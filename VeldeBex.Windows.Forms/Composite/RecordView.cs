using System;
using System.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using VeldeBex.Core;

namespace VeldeBex.Windows.Forms.Composite
{
    /// <summary>
    /// A view of one record over its presentation model: it takes the model's display name, binds
    /// its controls again whenever the model says so, and unbinds and disposes the model when it
    /// closes. Record screens lay out their fields as caption + control rows over an OK/Cancel bar
    /// (or a Close button) docked at the bottom.
    /// </summary>
    public abstract class RecordView<TModel> : ViewPart where TModel : PresentationModelBase
    {
        private TModel _model;
        private readonly UserAction _userAction;
        private TableLayoutPanel _fields;

        protected RecordView(TModel model, UserAction userAction)
        {
            _model = model;
            _userAction = userAction;
            if (_model == null)
                return;

            DisplayName = _model.DisplayName;
            _model.DataBindingChanged += new EventHandler<DataBindingChangedEventArgs>(Model_DataBindingChanged);
        }

        /// <summary>The presentation model; null once the view has closed.</summary>
        protected TModel Model
        {
            get { return _model; }
        }

        /// <summary>What the view was opened for.</summary>
        protected UserAction UserAction
        {
            get { return _userAction; }
        }

        /// <summary>The record the action names, or null when it names none (a new record).</summary>
        protected FilterCriteria Criteria
        {
            get { return _userAction == null ? null : _userAction.ActionData as FilterCriteria; }
        }

        public override bool IsDirty
        {
            get { return _model != null && _model.IsDirty; }
        }

        /// <summary>Binds the view's controls to <see cref="Model"/>.</summary>
        protected abstract void BindControls();

        /// <summary>Clears the view's bindings and binds its controls again.</summary>
        protected void SetDataBinding()
        {
            ClearDataBinding();
            BindControls();
        }

        protected override void ViewPart_Closing()
        {
            if (_model == null)
                return;

            _model.DataBindingChanged -= new EventHandler<DataBindingChangedEventArgs>(Model_DataBindingChanged);
            ClearDataBinding();
            _model.Dispose();
            _model = null;
        }

        private void Model_DataBindingChanged(object sender, DataBindingChangedEventArgs e)
        {
            SetDataBinding();
        }

        /// <summary>Removes the view from its region.</summary>
        protected void CloseView()
        {
            HostRegion.RemoveView(RegisteredName);
        }

        /// <summary>Runs a user's step; what it throws goes to the "WinFormUIPolicy" exception policy.</summary>
        protected static void RunWithPolicy(Action step)
        {
            try
            {
                step();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        #region Layout
        /// <summary>The two-column table of caption + control rows, filling the view (made on first use).</summary>
        protected TableLayoutPanel Fields
        {
            get
            {
                if (_fields == null)
                {
                    _fields = new TableLayoutPanel();
                    _fields.Name = "tlpFields";
                    _fields.ColumnCount = 2;
                    _fields.Dock = DockStyle.Fill;
                    Controls.Add(_fields);
                }
                return _fields;
            }
        }

        /// <summary>Adds a row of the caption and the control (which fills its cell) to <see cref="Fields"/>.</summary>
        protected void AddRow(string caption, Control control)
        {
            TableLayoutPanel fields = Fields;
            Label label = new Label();
            label.Text = caption;
            label.AutoSize = true;
            control.Dock = DockStyle.Fill;
            fields.Controls.Add(label, 0, fields.RowCount);
            fields.Controls.Add(control, 1, fields.RowCount);
            fields.RowCount++;
        }

        /// <summary>The controls side by side in one row's cell (option buttons, a box and its buttons).</summary>
        protected static FlowLayoutPanel Group(params Control[] controls)
        {
            FlowLayoutPanel panel = new FlowLayoutPanel();
            panel.Height = 26;
            panel.Controls.AddRange(controls);
            return panel;
        }

        /// <summary>
        /// Docks the OK and Cancel buttons at the bottom right; OK runs <paramref name="okClick"/>,
        /// Cancel (also the view's cancel button) closes the view.
        /// </summary>
        protected void AddOKCancel(Button ok, Button cancel, EventHandler okClick)
        {
            Panel buttons = new Panel();
            buttons.Dock = DockStyle.Bottom;
            buttons.Height = 36;
            cancel.Text = "&Cancel";
            cancel.Dock = DockStyle.Right;
            cancel.Click += delegate { CloseView(); };
            ok.Text = "&OK";
            ok.Dock = DockStyle.Right;
            ok.Click += okClick;
            buttons.Controls.Add(ok);
            buttons.Controls.Add(cancel);
            Controls.Add(buttons);
            CancelButton = cancel;
        }

        /// <summary>Docks the Close button (also the view's cancel button) at the bottom; it closes the view.</summary>
        protected void AddCloseButton(Button close)
        {
            close.Text = "&Close";
            close.Dock = DockStyle.Bottom;
            close.Click += delegate { CloseView(); };
            Controls.Add(close);
            CancelButton = close;
        }
        #endregion
    }
}
