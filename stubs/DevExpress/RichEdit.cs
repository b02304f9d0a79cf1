// Stand-in for DevExpress WinForms (not served): DevExpress.XtraRichEdit (RichEditControl on RichTextBox,
// RichEditViewType, views, appearance), DevExpress.XtraRichEdit.API.Native (Document, DocumentPosition,
// DocumentRange, SubDocument, CharacterProperties, Section, LineNumbering, SearchOptions, SyntaxHighlightToken,
// SyntaxHighlightProperties) and DevExpress.XtraRichEdit.Services (ISyntaxHighlightService).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraRichEdit.Services;

namespace DevExpress.XtraRichEdit.Services
{
    /// <summary>Colours the text of a rich edit control.</summary>
    public interface ISyntaxHighlightService
    {
        void Execute();

        void ForceExecute();
    }
}

namespace DevExpress.XtraRichEdit.API.Native
{
    public enum LineNumberingRestart { NewPage, NewSection, Continuous }

    [Flags]
    public enum SearchOptions { None = 0, CaseSensitive = 1, WholeWord = 2 }

    public class DocumentPosition
    {
        internal DocumentPosition(int position)
        {
            ToInt = position;
        }

        public int ToInt { get; private set; }

        public override string ToString()
        {
            return ToInt.ToString();
        }
    }

    public class DocumentRange
    {
        internal DocumentRange(Document document, int start, int length)
        {
            Document = document;
            Start = new DocumentPosition(start);
            End = new DocumentPosition(start + length);
            Length = length;
        }

        internal Document Document { get; private set; }

        public DocumentPosition Start { get; private set; }

        public DocumentPosition End { get; private set; }

        public int Length { get; private set; }

        public SubDocument BeginUpdateDocument()
        {
            return Document;
        }

        /// <summary>
        /// The body is empty: edits made through the returned document reach the box at once, so
        /// there is nothing to finish here, whereas DevExpress ends the document update in this
        /// call.
        /// </summary>
        public void EndUpdateDocument(SubDocument document)
        {
        }
    }

    /// <summary>Character formatting applied to a range when the update ends.</summary>
    public class CharacterProperties
    {
        internal CharacterProperties(DocumentRange range)
        {
            Range = range;
        }

        internal DocumentRange Range { get; private set; }

        public Color? ForeColor { get; set; }

        public Color? BackColor { get; set; }

        public bool? Bold { get; set; }

    }

    public class CharacterStyle
    {
        public Color? ForeColor { get; set; }

        public bool? Bold { get; set; }
    }

    public class CharacterStyleCollection
    {
        private readonly Dictionary<string, CharacterStyle> _styles = new Dictionary<string, CharacterStyle>();

        /// <summary>
        /// A name that is not defined creates and stores an empty style in this stub, while
        /// DevExpress returns null for it.
        /// </summary>
        public CharacterStyle this[string name]
        {
            get
            {
                CharacterStyle s;
                if (!_styles.TryGetValue(name, out s))
                {
                    s = new CharacterStyle();
                    _styles[name] = s;
                }
                return s;
            }
        }
    }

    /// <summary>
    /// Nothing reads these settings in this stub, so no line numbers are drawn, unlike DevExpress.
    /// </summary>
    public class LineNumbering
    {
        public LineNumberingRestart RestartType { get; set; }

        public int Start { get; set; } = 1;

        public int CountBy { get; set; }

        public float Distance { get; set; }
    }

    public class Section
    {
        public Section()
        {
            LineNumbering = new LineNumbering();
        }

        public LineNumbering LineNumbering { get; private set; }
    }

    /// <summary>A part of a document that can be edited.</summary>
    public class SubDocument
    {
        private readonly RichTextBox _box;

        internal SubDocument(RichTextBox box)
        {
            _box = box;
        }

        internal RichTextBox Box
        {
            get { return _box; }
        }

        public DocumentRange Range
        {
            get { return new DocumentRange((Document)this, 0, _box.TextLength); }
        }

        public string GetText(DocumentRange range)
        {
            int start = Math.Max(0, Math.Min(range.Start.ToInt, _box.TextLength));
            return _box.Text.Substring(start, Math.Min(range.Length, _box.TextLength - start));
        }

        public DocumentRange CreateRange(int start, int length)
        {
            return new DocumentRange((Document)this, start, length);
        }

        public DocumentRange InsertText(DocumentPosition position, string text)
        {
            int at = Math.Max(0, Math.Min(position != null ? position.ToInt : _box.TextLength, _box.TextLength));
            _box.Select(at, 0);
            _box.SelectedText = text ?? "";
            return new DocumentRange((Document)this, at, (text ?? "").Length);
        }

        public DocumentRange AppendText(string text)
        {
            return InsertText(new DocumentPosition(_box.TextLength), text);
        }

        /// <summary>The ranges holding a text.</summary>
        public DocumentRange[] FindAll(string text, SearchOptions options)
        {
            List<DocumentRange> result = new List<DocumentRange>();
            if (string.IsNullOrEmpty(text))
            {
                return result.ToArray();
            }
            string pattern = Regex.Escape(text);
            if ((options & SearchOptions.WholeWord) != 0)
            {
                pattern = @"\b" + pattern + @"\b";
            }
            RegexOptions ro = (options & SearchOptions.CaseSensitive) != 0 ? RegexOptions.None : RegexOptions.IgnoreCase;
            foreach (Match m in Regex.Matches(_box.Text, pattern, ro))
            {
                result.Add(new DocumentRange((Document)this, m.Index, m.Length));
            }
            return result.ToArray();
        }

        public CharacterProperties BeginUpdateCharacters(DocumentRange range)
        {
            return new CharacterProperties(range);
        }

        /// <summary>Applies the formatting to the range's characters.</summary>
        public void EndUpdateCharacters(CharacterProperties properties)
        {
            int selStart = _box.SelectionStart;
            int selLength = _box.SelectionLength;
            _box.Select(properties.Range.Start.ToInt, properties.Range.Length);
            if (properties.ForeColor.HasValue)
            {
                _box.SelectionColor = properties.ForeColor.Value;
            }
            if (properties.BackColor.HasValue)
            {
                _box.SelectionBackColor = properties.BackColor.Value;
            }
            if (properties.Bold.HasValue)
            {
                Font f = _box.SelectionFont ?? _box.Font;
                _box.SelectionFont = new Font(f, properties.Bold.Value ? f.Style | FontStyle.Bold : f.Style & ~FontStyle.Bold);
            }
            _box.Select(selStart, selLength);
        }
    }

    /// <summary>The document of a rich edit control.</summary>
    public class Document : SubDocument
    {
        internal Document(RichTextBox box)
            : base(box)
        {
            Sections = new List<Section> { new Section() };
            CharacterStyles = new CharacterStyleCollection();
        }

        public DocumentPosition CaretPosition
        {
            get { return new DocumentPosition(Box.SelectionStart); }
        }

        public List<Section> Sections { get; private set; }

        public CharacterStyleCollection CharacterStyles { get; private set; }

        public string Text
        {
            get { return Box.Text; }
            set { Box.Text = value ?? ""; }
        }

        /// <summary>
        /// Empty in this stub, so each change between BeginUpdate and EndUpdate reaches the box at
        /// once, unlike DevExpress, which holds changes back until EndUpdate.
        /// </summary>
        public void BeginUpdate()
        {
        }

        public void EndUpdate()
        {
        }

        /// <summary>Applies colour tokens to the text.</summary>
        public void ApplySyntaxHighlight(List<SyntaxHighlightToken> tokens)
        {
            foreach (SyntaxHighlightToken t in tokens)
            {
                CharacterProperties cp = BeginUpdateCharacters(CreateRange(t.Start, t.Length));
                cp.ForeColor = t.Properties.ForeColor;
                cp.BackColor = t.Properties.BackColor;
                EndUpdateCharacters(cp);
            }
        }
    }

    public class SyntaxHighlightProperties
    {
        public Color? ForeColor { get; set; }

        public Color? BackColor { get; set; }
    }

    public class SyntaxHighlightToken
    {
        public SyntaxHighlightToken(int start, int length, SyntaxHighlightProperties properties)
        {
            Start = start;
            Length = length;
            Properties = properties;
        }

        public int Start { get; private set; }

        public int Length { get; private set; }

        public int End
        {
            get { return Start + Length; }
        }

        public SyntaxHighlightProperties Properties { get; private set; }
    }
}

namespace DevExpress.XtraRichEdit
{
    public enum RichEditViewType { Simple, Draft, PrintLayout }

    public class RichEditView
    {
        public bool AllowDisplayLineNumbers { get; set; }

        public Padding Padding { get; set; }
    }

    public class RichEditViewRepository
    {
        public RichEditViewRepository()
        {
            SimpleView = new RichEditView();
            DraftView = new RichEditView();
            PrintLayoutView = new RichEditView();
        }

        public RichEditView SimpleView { get; private set; }

        public RichEditView DraftView { get; private set; }

        public RichEditView PrintLayoutView { get; private set; }
    }

    public class RichEditAppearance
    {
        public RichEditAppearance()
        {
            Text = new AppearanceObject();
        }

        public AppearanceObject Text { get; private set; }
    }

    /// <summary>A rich text editor on RichTextBox; a replaced syntax highlight service runs on every change.</summary>
    public class RichEditControl : RichTextBox
    {
        private ISyntaxHighlightService _highlighter;
        private bool _highlighting;

        public RichEditControl()
        {
            Document = new Document(this);
            Views = new RichEditViewRepository();
            Appearance = new RichEditAppearance();
            Appearance.Text.Changed += (s, e) =>
            {
                if (Appearance.Text.Font != null)
                {
                    Font = Appearance.Text.Font;
                }
                if (!Appearance.Text.ForeColor.IsEmpty)
                {
                    ForeColor = Appearance.Text.ForeColor;
                    int start = SelectionStart;
                    int length = SelectionLength;
                    SelectAll();
                    SelectionColor = Appearance.Text.ForeColor;
                    Select(start, length);
                }
            };
        }

        public Document Document { get; private set; }

        public RichEditViewRepository Views { get; private set; }

        public RichEditAppearance Appearance { get; private set; }

        /// <summary>
        /// Setting this and the view options in Views has no effect in this stub, while DevExpress
        /// switches to the chosen view and applies its options.
        /// </summary>
        public RichEditViewType ActiveViewType { get; set; }

        public void ReplaceService<T>(T service) where T : class
        {
            ISyntaxHighlightService h = service as ISyntaxHighlightService;
            if (h != null)
            {
                _highlighter = h;
                RunHighlighter();
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            RunHighlighter();
        }

        private void RunHighlighter()
        {
            if (_highlighter == null || _highlighting)
            {
                return;
            }
            _highlighting = true;
            try
            {
                _highlighter.Execute();
            }
            finally
            {
                _highlighting = false;
            }
        }
    }
}
