// Stand-in for ComponentOne C1Command (C1.Win.C1Command): C1NavBar, C1NavBarPanel,
// NavBarButton and C1NavBarSectionHeader, built on Control, Panel, Button and Label.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1Command
{
    /// <summary>
    /// A navigation bar: one button per visible panel stacked at the bottom; clicking a button
    /// shows that panel in the space above.
    /// </summary>
    public class C1NavBar : Control, ISupportInitialize
    {
        private const int ButtonHeight = 30;
        private readonly Dictionary<C1NavBarPanel, Button> _buttons = new Dictionary<C1NavBarPanel, Button>();
        private C1NavBarPanel _selected;

        public C1NavBar()
        {
            Panels = new NavBarPanelCollection(this);
        }

        public NavBarPanelCollection Panels { get; private set; }

        public Font PanelHeaderFont { get; set; }

        /// <summary>
        /// VisualStyle and VisualStyleBase are only stored in this stub and change nothing that is
        /// drawn, unlike C1NavBar, whose visual style sets the colors and look of the bar and its
        /// buttons.
        /// </summary>
        public VisualStyle VisualStyle { get; set; } = VisualStyle.Custom;

        public VisualStyle VisualStyleBase { get; set; } = VisualStyle.Custom;

        /// <summary>The panel shown.</summary>
        [Browsable(false)]
        public C1NavBarPanel SelectedPanel
        {
            get { return _selected; }
            set
            {
                _selected = value;
                PerformLayout();
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            C1NavBarPanel panel = e.Control as C1NavBarPanel;
            if (panel == null || _buttons.ContainsKey(panel)) return;
            Button button = new Button { Text = panel.Button.Text, TextAlign = ContentAlignment.MiddleLeft, ImageAlign = ContentAlignment.MiddleLeft, TextImageRelation = TextImageRelation.ImageBeforeText };
            button.Click += (s, a) => SelectedPanel = panel;
            panel.Button.Changed += (s, a) =>
            {
                button.Text = panel.Button.Text;
                button.Image = panel.Button.SmallImage ?? panel.Button.Image;
            };
            panel.EnabledChanged += (s, a) => button.Enabled = panel.Enabled;
            _buttons.Add(panel, button);
            Controls.Add(button);
            if (_selected == null) _selected = panel;
        }

        protected override void OnControlRemoved(ControlEventArgs e)
        {
            base.OnControlRemoved(e);
            C1NavBarPanel panel = e.Control as C1NavBarPanel;
            Button button;
            if (panel == null || !_buttons.TryGetValue(panel, out button)) return;
            _buttons.Remove(panel);
            Controls.Remove(button);
            button.Dispose();
            if (_selected == panel) _selected = null;
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            List<C1NavBarPanel> visible = new List<C1NavBarPanel>();
            foreach (C1NavBarPanel panel in Panels)
                if (panel.PanelVisible) visible.Add(panel);
            if (_selected == null || !_selected.PanelVisible) _selected = visible.Count > 0 ? visible[0] : null;

            Rectangle area = ClientRectangle;
            int bottom = area.Bottom;
            for (int i = visible.Count - 1; i >= 0; i--)
            {
                Button button = _buttons[visible[i]];
                bottom -= ButtonHeight;
                button.SetBounds(area.Left, bottom, area.Width, ButtonHeight);
                button.Font = visible[i] == _selected && PanelHeaderFont != null ? PanelHeaderFont : Font;
                button.Visible = true;
            }
            foreach (KeyValuePair<C1NavBarPanel, Button> pair in _buttons)
            {
                if (!pair.Key.PanelVisible) pair.Value.Visible = false;
                pair.Key.Visible = pair.Key == _selected;
            }
            if (_selected != null) _selected.SetBounds(area.Left, area.Top, area.Width, Math.Max(0, bottom - area.Top));
        }
    }

    /// <summary>The panels of a navigation bar, by index or by name.</summary>
    public class NavBarPanelCollection : IEnumerable<C1NavBarPanel>
    {
        private readonly C1NavBar _owner;

        internal NavBarPanelCollection(C1NavBar owner)
        {
            _owner = owner;
        }

        public int Count
        {
            get { return List().Count; }
        }

        public C1NavBarPanel this[int index]
        {
            get { return List()[index]; }
        }

        /// <summary>The panel of that name, or null.</summary>
        public C1NavBarPanel this[string name]
        {
            get
            {
                foreach (C1NavBarPanel panel in List())
                    if (panel.Name == name) return panel;
                return null;
            }
        }

        public IEnumerator<C1NavBarPanel> GetEnumerator()
        {
            return List().GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private List<C1NavBarPanel> List()
        {
            List<C1NavBarPanel> panels = new List<C1NavBarPanel>();
            foreach (Control control in _owner.Controls)
            {
                C1NavBarPanel panel = control as C1NavBarPanel;
                if (panel != null) panels.Add(panel);
            }
            return panels;
        }
    }

    /// <summary>A panel of a navigation bar.</summary>
    public class C1NavBarPanel : Panel
    {
        private bool _panelVisible = true;

        public C1NavBarPanel()
        {
            Button = new NavBarButton();
        }

        /// <summary>The button that opens this panel.</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public NavBarButton Button { get; private set; }

        public int ID { get; set; }

        /// <summary>Whether the panel and its button show in the bar.</summary>
        public bool PanelVisible
        {
            get { return _panelVisible; }
            set
            {
                _panelVisible = value;
                if (Parent != null) Parent.PerformLayout();
            }
        }
    }

    /// <summary>The caption and images of a navigation bar panel's button.</summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class NavBarButton
    {
        private string _text;
        private Image _image;
        private Image _smallImage;

        internal event EventHandler Changed;

        public string Text
        {
            get { return _text; }
            set
            {
                _text = value;
                Changed?.Invoke(this, EventArgs.Empty);
            }
        }

        public Image Image
        {
            get { return _image; }
            set
            {
                _image = value;
                Changed?.Invoke(this, EventArgs.Empty);
            }
        }

        public Image SmallImage
        {
            get { return _smallImage; }
            set
            {
                _smallImage = value;
                Changed?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// ImageTransparentColor is only stored in this stub, so button images are drawn as they
        /// are; C1Command draws pixels of this color in the button image as transparent.
        /// </summary>
        public Color ImageTransparentColor { get; set; } = Color.Transparent;
    }

    /// <summary>A caption line inside a navigation bar panel.</summary>
    public class C1NavBarSectionHeader : Label
    {
        public C1NavBarSectionHeader()
        {
            BackColor = SystemColors.ControlDark;
            ForeColor = SystemColors.ControlLightLight;
            TextAlign = ContentAlignment.MiddleLeft;
        }
    }
}
