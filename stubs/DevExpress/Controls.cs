// Stand-in for DevExpress WinForms (not served): the plain controls of DevExpress.XtraEditors on WinForms
// controls: XtraForm (Form), XtraUserControl (UserControl), LabelControl (Label), SimpleButton (Button),
// PanelControl (Panel), GroupControl (GroupBox), SplitContainerControl (SplitContainer); and
// DevExpress.XtraEditors.DXErrorProvider (DXErrorProvider on ErrorProvider, ErrorType).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    /// <summary>A form.</summary>
    public class XtraForm : Form
    {
        public XtraForm()
        {
            LookAndFeel = new UserLookAndFeel();
            Appearance = new AppearanceObject();
            Appearance.Changed += (s, e) => Appearance.ApplyTo(this);
        }

        public UserLookAndFeel LookAndFeel { get; private set; }

        public AppearanceObject Appearance { get; private set; }
    }

    /// <summary>A user control.</summary>
    public class XtraUserControl : UserControl
    {
        public XtraUserControl()
        {
            LookAndFeel = new UserLookAndFeel();
            Appearance = new AppearanceObject();
            Appearance.Changed += (s, e) => Appearance.ApplyTo(this);
        }

        public UserLookAndFeel LookAndFeel { get; private set; }

        public AppearanceObject Appearance { get; private set; }
    }

    /// <summary>A label.</summary>
    public class LabelControl : Label
    {
        private LabelAutoSizeMode _autoSizeMode;
        private string _toolTip = "";
        private string _rawText = "";
        private bool _allowHtmlString;
        private bool _measuring;

        public LabelControl()
        {
            Appearance = new AppearanceObject();
            Appearance.Changed += (s, e) => ApplyAppearance();
            LookAndFeel = new UserLookAndFeel();
            AutoSize = true;
        }

        public AppearanceObject Appearance { get; private set; }

        public UserLookAndFeel LookAndFeel { get; private set; }

        public LabelAutoSizeMode AutoSizeMode
        {
            get { return _autoSizeMode; }
            set
            {
                _autoSizeMode = value;
                AutoSize = value == LabelAutoSizeMode.Default || value == LabelAutoSizeMode.Horizontal;
                FitHeight();
            }
        }

        public new BorderStyles BorderStyle
        {
            get { return base.BorderStyle == System.Windows.Forms.BorderStyle.None ? BorderStyles.NoBorder : BorderStyles.Simple; }
            // Every style other than NoBorder and Default is drawn as one single line and then
            // reads back as Simple, and Default reads back as NoBorder. In DevExpress, BorderStyle
            // returns the value that was set.
            set { base.BorderStyle = value == BorderStyles.NoBorder || value == BorderStyles.Default ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle; }
        }

        /// <summary>When set, the text may hold simple HTML tags (shown without them).</summary>
        public bool AllowHtmlString
        {
            get { return _allowHtmlString; }
            set { _allowHtmlString = value; Text = _rawText; }
        }

        public string ToolTip
        {
            get { return _toolTip; }
            set { _toolTip = value ?? ""; EditorHelper.SetToolTip(this, _toolTip); }
        }

        public override string Text
        {
            get { return _allowHtmlString && !_measuring ? _rawText : base.Text; }
            set
            {
                _rawText = value ?? "";
                base.Text = _allowHtmlString ? Regex.Replace(_rawText, "<[^>]*>", "") : _rawText;
                FitHeight();
                Invalidate();
            }
        }

        /// <summary>An auto-sized label measures the text it shows (without its tags).</summary>
        public override Size GetPreferredSize(Size proposedSize)
        {
            _measuring = true;
            try { return base.GetPreferredSize(proposedSize); }
            finally { _measuring = false; }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (!_allowHtmlString)
            {
                base.OnPaint(e);
                return;
            }
            // The text without its tags is drawn here: painting through Text would show the tags.
            ContentAlignment a = TextAlign;
            TextFormatFlags flags = TextFormatFlags.WordBreak
                | ((a & (ContentAlignment.TopCenter | ContentAlignment.MiddleCenter | ContentAlignment.BottomCenter)) != 0 ? TextFormatFlags.HorizontalCenter
                : (a & (ContentAlignment.TopRight | ContentAlignment.MiddleRight | ContentAlignment.BottomRight)) != 0 ? TextFormatFlags.Right : TextFormatFlags.Left)
                | ((a & (ContentAlignment.MiddleLeft | ContentAlignment.MiddleCenter | ContentAlignment.MiddleRight)) != 0 ? TextFormatFlags.VerticalCenter
                : (a & (ContentAlignment.BottomLeft | ContentAlignment.BottomCenter | ContentAlignment.BottomRight)) != 0 ? TextFormatFlags.Bottom : TextFormatFlags.Top);
            TextRenderer.DrawText(e.Graphics, base.Text, Font, ClientRectangle, Enabled ? ForeColor : SystemColors.GrayText, flags);
        }

        private void ApplyAppearance()
        {
            Appearance.ApplyTo(this);
            TextAlign = Appearance.TextOptions.ToContentAlignment(TextAlign);
            FitHeight();
        }

        private void FitHeight()
        {
            if (_autoSizeMode == LabelAutoSizeMode.Vertical && Width > 0)
            {
                Size needed = TextRenderer.MeasureText(base.Text, Font, new Size(Width, int.MaxValue), TextFormatFlags.WordBreak);
                Height = Math.Max(needed.Height, Font.Height) + Padding.Vertical;
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (_autoSizeMode == LabelAutoSizeMode.Vertical)
            {
                FitHeight();
            }
        }
    }

    /// <summary>A push button.</summary>
    public class SimpleButton : Button
    {
        private string _toolTip = "";

        public SimpleButton()
        {
            Appearance = new AppearanceObject();
            Appearance.Changed += (s, e) => Appearance.ApplyTo(this);
            LookAndFeel = new UserLookAndFeel();
            UseVisualStyleBackColor = true;
        }

        public AppearanceObject Appearance { get; private set; }

        public UserLookAndFeel LookAndFeel { get; private set; }

        /// <summary>
        /// This stub only stores the value and never uses it to place an image. In DevExpress, the
        /// button lays out its image by this value.
        /// </summary>
        public ImageLocation ImageLocation { get; set; }

        public bool AllowFocus
        {
            get { return TabStop; }
            set { TabStop = value; SetStyle(ControlStyles.Selectable, value); }
        }

        public string ToolTip
        {
            get { return _toolTip; }
            set { _toolTip = value ?? ""; EditorHelper.SetToolTip(this, _toolTip); }
        }
    }

    /// <summary>A panel.</summary>
    public class PanelControl : Panel, ISupportInitialize
    {
        private BorderStyles _borderStyle;

        public PanelControl()
        {
            Appearance = new AppearanceObject();
            Appearance.Changed += (s, e) => Appearance.ApplyTo(this);
            LookAndFeel = new UserLookAndFeel();
            base.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        }

        public AppearanceObject Appearance { get; private set; }

        public UserLookAndFeel LookAndFeel { get; private set; }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        public new BorderStyles BorderStyle
        {
            get { return _borderStyle; }
            set
            {
                _borderStyle = value;
                base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
            }
        }
    }

    /// <summary>A panel with a caption, on a GroupBox.</summary>
    public class GroupControl : GroupBox, ISupportInitialize
    {
        public GroupControl()
        {
            Appearance = new AppearanceObject();
            Appearance.Changed += (s, e) => Appearance.ApplyTo(this);
            // The caption's font and colour are kept, not applied: on a GroupBox they would pass to every child.
            AppearanceCaption = new AppearanceObject();
            LookAndFeel = new UserLookAndFeel();
        }

        public AppearanceObject Appearance { get; private set; }

        public AppearanceObject AppearanceCaption { get; private set; }

        public UserLookAndFeel LookAndFeel { get; private set; }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        /// <summary>
        /// This stub keeps the value without applying it, so the GroupBox frame stays as it is. In
        /// DevExpress, the group's border is drawn by this style.
        /// </summary>
        public BorderStyles BorderStyle { get; set; }

    }

    /// <summary>Two panels with a splitter, on a SplitContainer; Horizontal puts them side by side.</summary>
    public class SplitContainerControl : SplitContainer, ISupportInitialize
    {
        private int _splitterPosition = -1;

        public SplitContainerControl()
        {
            LookAndFeel = new UserLookAndFeel();
            Appearance = new AppearanceObject();
            Orientation = Orientation.Vertical;
        }

        public UserLookAndFeel LookAndFeel { get; private set; }

        public AppearanceObject Appearance { get; private set; }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        /// <summary>True (the default) when Panel1 is left of Panel2, false when above it.</summary>
        public bool Horizontal
        {
            get { return Orientation == Orientation.Vertical; }
            set
            {
                Orientation = value ? Orientation.Vertical : Orientation.Horizontal;
                ApplyPosition();
            }
        }

        public int SplitterPosition
        {
            get { return SplitterDistance; }
            set
            {
                _splitterPosition = value;
                ApplyPosition();
            }
        }

        private void ApplyPosition()
        {
            if (_splitterPosition < 0)
            {
                return;
            }
            int size = Orientation == Orientation.Vertical ? Width : Height;
            int max = size - Panel2MinSize - SplitterWidth;
            if (_splitterPosition >= Panel1MinSize && _splitterPosition <= max)
            {
                try
                {
                    SplitterDistance = _splitterPosition;
                }
                catch (ArgumentException)
                {
                }
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            ApplyPosition();
        }
    }
}

namespace DevExpress.XtraEditors.DXErrorProvider
{
    public enum ErrorType { None, Default, Information, Warning, Critical, User1, User2, User3, User4, User5, User6, User7, User8, User9 }

    /// <summary>Error marks beside controls, on an ErrorProvider.</summary>
    public class DXErrorProvider : ErrorProvider
    {
        private int _errorCount;

        public DXErrorProvider()
        {
        }

        public DXErrorProvider(IContainer container)
            : base(container)
        {
        }

        public DXErrorProvider(ContainerControl parentControl)
            : base(parentControl)
        {
        }

        public bool HasErrors
        {
            get { return _errorCount > 0; }
        }

        /// <summary>
        /// This stub ignores errorType, so every type shows the one icon of the ErrorProvider.
        /// DevExpress shows a different icon for each error type, such as Critical, Warning or
        /// Information.
        /// </summary>
        public void SetError(Control control, string errorText, ErrorType errorType)
        {
            string old = GetError(control);
            if (string.IsNullOrEmpty(old) && !string.IsNullOrEmpty(errorText))
            {
                _errorCount++;
            }
            else if (!string.IsNullOrEmpty(old) && string.IsNullOrEmpty(errorText))
            {
                _errorCount--;
            }
            base.SetError(control, errorText);
        }

        public new void SetError(Control control, string errorText)
        {
            SetError(control, errorText, ErrorType.Default);
        }

        public void ClearErrors()
        {
            Clear();
            _errorCount = 0;
        }
    }
}
