using System;
using System.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using VeldeBex.Core;
using VeldeBex.Windows.Forms.Controls;

namespace VeldeBex.Windows.Forms.Composite
{
    /// <summary>
    /// A list screen over a presentation model's list: the grid (flexList) fills the view, an
    /// optional filter panel (pnlFilter) at the left or top takes the model's filter criteria, and
    /// the buttons stand in a bar at the bottom. A button's action runs under the
    /// "WinFormUIPolicy" exception policy. The view binds the grid again whenever the model says
    /// so, and unbinds and disposes the model when it closes.
    /// </summary>
    public abstract class ListViewPart<TModel> : ViewPart where TModel : PresentationModelBase
    {
        private TModel _model;
        private readonly VeldeBexFlexGrid flexList;
        private readonly Panel pnlFilter;
        private readonly Panel pnlButtons;

        /// <summary>
        /// The grid's context menu saves the rows under <paramref name="listName"/>. A filter dock of
        /// Left or Top adds the filter panel (220 wide or 34 high), None leaves it out. The buttons
        /// stand at the right of their bar when <paramref name="buttonsRight"/>, else they flow from
        /// its left; either way in the order they are added.
        /// </summary>
        protected ListViewPart(TModel model, string listName, DockStyle filterDock, bool buttonsRight)
        {
            _model = model;
            flexList = new VeldeBexFlexGrid();
            flexList.Name = "flexList";
            flexList.Dock = DockStyle.Fill;
            pnlButtons = buttonsRight ? new Panel() : new FlowLayoutPanel();
            pnlButtons.Name = "pnlButtons";
            pnlButtons.Dock = DockStyle.Bottom;
            pnlButtons.Height = 36;

            Controls.Add(flexList);
            if (filterDock != DockStyle.None)
            {
                pnlFilter = new Panel();
                pnlFilter.Name = "pnlFilter";
                pnlFilter.Dock = filterDock;
                if (filterDock == DockStyle.Left)
                    pnlFilter.Width = 220;
                else
                    pnlFilter.Height = 34;
                Controls.Add(pnlFilter);
            }
            Controls.Add(pnlButtons);

            flexList.ShowContextMenu(listName, true);
            _model.DataBindingChanged += new EventHandler<DataBindingChangedEventArgs>(Model_DataBindingChanged);
            Name = _model.DisplayName;
            DisplayName = _model.DisplayName;
        }

        /// <summary>The presentation model; null once the view has closed.</summary>
        protected TModel Model
        {
            get { return _model; }
        }

        /// <summary>The grid over <see cref="ModelList"/>.</summary>
        protected VeldeBexFlexGrid ListGrid
        {
            get { return flexList; }
        }

        /// <summary>The panel the model fills with its filter criteria; null when the view has none.</summary>
        protected Panel FilterPanel
        {
            get { return pnlFilter; }
        }

        /// <summary>The model's list; reading it the first time loads it.</summary>
        protected abstract BindingSource ModelList { get; }

        /// <summary>Binds the view's own controls (after the grid) to the model; none by default.</summary>
        protected virtual void BindControls()
        {
        }

        /// <summary>Adds a button to the bar; a click runs <paramref name="action"/>.</summary>
        protected T AddButton<T>(string name, string text, Action action) where T : Button, new()
        {
            T button = NewButton<T>(name, text);
            button.Click += (s, e) => Run(action);
            return button;
        }

        /// <summary>Adds the Close button (btnClose), which removes the view from its region.</summary>
        protected T AddCloseButton<T>() where T : Button, new()
        {
            T button = NewButton<T>("btnClose", "&Close");
            button.Click += (s, e) => HostRegion.RemoveView(RegisteredName);
            return button;
        }

        private T NewButton<T>(string name, string text) where T : Button, new()
        {
            T button = new T();
            button.Name = name;
            button.Text = text;
            if (!(pnlButtons is FlowLayoutPanel))
                button.Dock = DockStyle.Right;
            pnlButtons.Controls.Add(button);
            return button;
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
            // The first read of the list loads the rows and binds the grid through DataBindingChanged.
            BindingSource list = ModelList;
        }

        protected override void ViewPart_Closing()
        {
            if (_model == null)
                return;

            _model.DataBindingChanged -= new EventHandler<DataBindingChangedEventArgs>(Model_DataBindingChanged);
            WindowsHelper.ClearDataBinding(this);
            _model.Dispose();
            _model = null;
        }

        /// <summary>Escape clicks the view's <see cref="ViewPart.CancelButton"/>, where it has one.</summary>
        public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape && CancelButton != null)
                CancelButton.PerformClick();
        }

        private void Model_DataBindingChanged(object sender, DataBindingChangedEventArgs e)
        {
            WindowsHelper.ClearDataBinding(this);
            flexList.SetDataBinding(ModelList, "");
            BindControls();
        }
    }
}
