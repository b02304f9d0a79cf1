using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VeldeBex.EventBroker;

namespace VeldeBex.Windows.Forms.Composite
{
    /// <summary>Runs a lookup and puts the chosen value in place (see ViewPart.RegisterLookupButton).</summary>
    public delegate void LookupValueAssignDelegate();

    /// <summary>Clears the value a lookup put in place.</summary>
    public delegate void LookupValueRemoveDelegate();

    /// <summary>
    /// A screen part that a <see cref="Region"/> hosts under a registered name. The region calls
    /// the lifecycle hooks: regions and actions are registered when the view is added,
    /// ViewPart_Showing runs when it is first shown, ViewPart_Closing when it is removed.
    /// </summary>
    public class ViewPart : UserControl
    {
        private string _displayName = string.Empty;
        private bool _shown;

        public ViewPart()
        {
            WindowsHelper.FollowPropertyChanges(this);
        }

        /// <summary>Raised when <see cref="DisplayName"/> changes (also lets bindings follow it).</summary>
        public event EventHandler DisplayNameChanged;

        /// <summary>The caption of the view; a tab or window hosting the view shows it.</summary>
        [Bindable(true)]
        public string DisplayName
        {
            get { return _displayName; }
            set
            {
                string newValue = value ?? string.Empty;
                if (newValue == _displayName) return;
                _displayName = newValue;
                if (DisplayNameChanged != null) DisplayNameChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>The name under which the view was added to its region.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string RegisteredName { get; internal set; }

        /// <summary>The region that hosts the view, or null when it is in none.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Region HostRegion { get; internal set; }

        /// <summary>The control that gets the focus when the view is shown.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Control InitialFocus { get; set; }

        /// <summary>The width the view asks of a region that sizes itself to its views; 0 for none.</summary>
        [DefaultValue(0)]
        public int PreferredWidth { get; set; }

        /// <summary>The window hosting the view may be resized (and maximized) by the user.</summary>
        [DefaultValue(false)]
        public bool SupportsSizing { get; set; }

        /// <summary>The button a window hosting the view clicks on Escape.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IButtonControl CancelButton { get; set; }

        /// <summary>Raised after the view has been removed from its region.</summary>
        public event EventHandler<GlobalEventArgs> ViewPartClosed;

        /// <summary>True while the view holds changes not yet saved; the region then asks before closing it.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool IsDirty
        {
            get { return false; }
        }

        /// <summary>
        /// The focused control, looked up through nested containers; the grid stand-in's own
        /// DataGridView, which takes the grid's focus, stands for the grid.
        /// </summary>
        public Control GetActiveControl()
        {
            Control control = ActiveControl;
            while (control is ContainerControl && ((ContainerControl)control).ActiveControl != null)
                control = ((ContainerControl)control).ActiveControl;
            return control != null && control.Parent is C1.Win.C1FlexGrid.C1FlexGrid ? control.Parent : control;
        }

        #region Data binding
        /// <summary>Binds the control's property to the data member of the data source.</summary>
        protected Binding AddDataBinding(Control control, object dataSource, string propertyName, string dataMember,
            bool formattingEnabled = false, DataSourceUpdateMode updateMode = DataSourceUpdateMode.OnValidation)
        {
            return WindowsHelper.AddDataBinding(control, dataSource, propertyName, dataMember, formattingEnabled, updateMode);
        }

        /// <summary>Removes the bindings of the view and of every control in it.</summary>
        protected void ClearDataBinding()
        {
            WindowsHelper.ClearDataBinding(this);
        }
        #endregion

        #region Lookup buttons
        private int _lookupTabIndex;

        /// <summary>
        /// Wires a text box and its lookup button: the button, F2 or Enter in the box run
        /// <paramref name="assign"/>. Unless <paramref name="allowTyping"/>, the box is read-only
        /// and Delete or Backspace run <paramref name="remove"/>. Boxes take the tab order in
        /// which they are registered; the buttons are skipped by Tab.
        /// </summary>
        protected void RegisterLookupButton(TextBox textBox, Control button, bool allowTyping,
            LookupValueAssignDelegate assign, LookupValueRemoveDelegate remove = null)
        {
            if (assign == null) throw new ArgumentNullException("assign");
            textBox.TabIndex = _lookupTabIndex++;
            if (!allowTyping)
            {
                Color back = textBox.BackColor;
                textBox.ReadOnly = true;
                textBox.BackColor = back;
            }
            if (button != null)
            {
                button.TabStop = false;
                button.Click += (s, e) => assign();
            }
            textBox.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.F2 || (e.KeyCode == Keys.Enter && !allowTyping))
                {
                    e.Handled = true;
                    assign();
                }
                else if (!allowTyping && remove != null && (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back))
                {
                    e.Handled = true;
                    remove();
                }
            };
        }
        #endregion

        #region Lifecycle hooks
        protected virtual void ViewPart_Showing()
        {
        }

        protected virtual void ViewPart_Closing()
        {
        }

        protected virtual void Register_Regions()
        {
        }

        protected virtual void Unregister_Regions()
        {
        }

        protected virtual void Register_Actions()
        {
        }
        #endregion

        #region Events forwarded from the hosting form
        public virtual void ProcessParentKeyDownEvent(object sender, KeyEventArgs e)
        {
        }

        public virtual void ProcessParentKeyUpEvent(object sender, KeyEventArgs e)
        {
        }

        public virtual void ProcessParentKeyPressEvent(object sender, KeyPressEventArgs e)
        {
        }

        public virtual void ProcessParentFormLoad(object sender, EventArgs e)
        {
        }

        public virtual void ProcessParentFormClosingEvent(object sender, FormClosingEventArgs e)
        {
        }
        #endregion

        #region Called by the region
        internal void OnAdded(Region region, string name)
        {
            HostRegion = region;
            RegisteredName = name;
            Register_Regions();
            Register_Actions();
        }

        /// <summary>Runs ViewPart_Showing on the first show only and moves the focus to InitialFocus.</summary>
        internal void OnShowing()
        {
            if (!_shown)
            {
                _shown = true;
                KeepPanelSizes(this);
                ViewPart_Showing();
            }
        }

        /// <summary>
        /// Mono's Panel shrinks below its size though its AutoSizeMode is GrowOnly (a button bar
        /// collapses to a line); such a panel keeps the size it was given, and one shrunk already
        /// (in a split container's panel) grows back to hold its buttons where they stood.
        /// </summary>
        private static void KeepPanelSizes(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                if ((child.GetType() == typeof(Panel) || child is Controls.VeldeBexPanel) && child.AutoSize
                    && ((Panel)child).AutoSizeMode == AutoSizeMode.GrowOnly)
                {
                    child.AutoSize = false;
                    int[] tops = new int[child.Controls.Count];
                    int bottom = 0;
                    for (int i = 0; i < tops.Length; i++)
                    {
                        tops[i] = child.Controls[i].Top;
                        bottom = Math.Max(bottom, child.Controls[i].Bottom + child.Controls[i].Margin.Bottom);
                    }
                    if (child.Height < bottom)
                    {
                        child.Height = bottom;
                        for (int i = 0; i < tops.Length; i++)
                            child.Controls[i].Top = tops[i];
                    }
                }
                KeepPanelSizes(child);
            }
        }

        internal void OnShown()
        {
            if (InitialFocus != null && InitialFocus.CanFocus)
                InitialFocus.Focus();
        }

        internal void OnRemoved()
        {
            ViewPart_Closing();
            Unregister_Regions();
            HostRegion = null;
            if (ViewPartClosed != null) ViewPartClosed(this, new GlobalEventArgs(this));
        }
        #endregion
    }
}
