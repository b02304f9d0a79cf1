// Stand-in for Infragistics WinForms (not served): Infragistics.Win (Appearance, FontData,
// GradientStyle) and Infragistics.Win.Misc (UltraGroupBox on GroupBox, GroupBoxViewStyle,
// ContentPadding, UltraPopupControlContainer on a ToolStripDropDown). The group box shows its caption and children; the content area's back colour
// and the header font come from the appearances.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
    public enum GradientStyle { None, Vertical, Horizontal, ForwardDiagonal, BackwardDiagonal, Elliptical, Circular, Rectangular, Default }

    /// <summary>The font settings of an appearance; unset parts keep the control's font.</summary>
    public class FontData
    {
        public string Name { get; set; }

        public float SizeInPoints { get; set; }
    }

    /// <summary>Colours and font of a part of a control.</summary>
    public class Appearance
    {
        public Appearance()
        {
            BackColor = Color.Empty;
            BackColor2 = Color.Empty;
            BorderColor = Color.Empty;
            ForeColor = Color.Empty;
            FontData = new FontData();
        }

        public Color BackColor { get; set; }

        public Color BackColor2 { get; set; }

        public GradientStyle BackGradientStyle { get; set; }

        public Color BorderColor { get; set; }

        public Color ForeColor { get; set; }

        public FontData FontData { get; private set; }
    }
}

namespace Infragistics.Win.Misc
{
    public enum GroupBoxViewStyle { Default, Office2000, Office2003, Office2007, XP, Rectangular, VisualStudio2005, Office }

    /// <summary>The space between the group box's border and its children.</summary>
    public class ContentPadding
    {
        private readonly UltraGroupBox _owner;
        private Padding _padding;

        internal ContentPadding(UltraGroupBox owner)
        {
            _owner = owner;
        }

        public int Left
        {
            get { return _padding.Left; }
            set { _padding.Left = value; Apply(); }
        }

        public int Right
        {
            get { return _padding.Right; }
            set { _padding.Right = value; Apply(); }
        }

        public int Top
        {
            get { return _padding.Top; }
            set { _padding.Top = value; Apply(); }
        }

        public int Bottom
        {
            get { return _padding.Bottom; }
            set { _padding.Bottom = value; Apply(); }
        }

        private void Apply()
        {
            _owner.Padding = _padding;
        }
    }

    /// <summary>A group box with a caption; its appearances colour the content area and the header.</summary>
    public class UltraGroupBox : GroupBox, ISupportInitialize
    {
        private Appearance _contentAreaAppearance;
        private Appearance _headerAppearance;

        public UltraGroupBox()
        {
            ContentPadding = new ContentPadding(this);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ContentPadding ContentPadding { get; private set; }

        public GroupBoxViewStyle ViewStyle { get; set; }

        public Appearance ContentAreaAppearance
        {
            get { return _contentAreaAppearance; }
            set
            {
                _contentAreaAppearance = value;
                if (value != null && !value.BackColor.IsEmpty)
                    BackColor = value.BackColor;
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public Appearance HeaderAppearance
        {
            get { return _headerAppearance; }
            set
            {
                _headerAppearance = value;
                if (value != null && !value.ForeColor.IsEmpty)
                    ForeColor = value.ForeColor;
            }
        }
    }

    /// <summary>Shows a control as a drop-down popup at a screen point until closed.</summary>
    public class UltraPopupControlContainer : Component
    {
        private ToolStripDropDown _dropDown;

        public UltraPopupControlContainer()
        {
        }

        public UltraPopupControlContainer(IContainer container)
        {
            if (container != null)
                container.Add(this);
        }

        public event System.EventHandler Opened;

        public Control PopupControl { get; set; }

        public Size PreferredDropDownSize { get; set; }

        public bool IsDisplayed
        {
            get { return _dropDown != null && _dropDown.Visible; }
        }

        public void Show(Control owner, Point location)
        {
            Close();
            _dropDown = new ToolStripDropDown();
            _dropDown.Padding = Padding.Empty;
            // The control keeps its own font (a drop-down's larger default font rescaled it after
            // its caller had placed the popup by its height).
            _dropDown.Font = PopupControl.Font;
            _dropDown.Items.Add(new ToolStripControlHost(PopupControl) { Margin = Padding.Empty, Padding = Padding.Empty });
            _dropDown.Opened += (s, e) => { if (Opened != null) Opened(this, e); };
            _dropDown.Show(owner, owner != null ? owner.PointToClient(location) : location);
        }

        public void Close()
        {
            if (_dropDown != null)
                _dropDown.Close();
        }
    }
}
