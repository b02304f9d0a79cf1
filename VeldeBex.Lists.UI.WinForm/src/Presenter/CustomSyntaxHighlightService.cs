/*
 * Rebuilds every highlight token from the whole document text each time Execute runs. The code
 * finds quoted strings first, then keywords and numbers, and drops any keyword or number that lies
 * inside a string. The combined list is sorted and then applied to the document. ForceExecute runs
 * the same full pass.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraRichEdit.Services;

namespace VeldeBex.Lists.UI.WinForm.Presenter
{
    /// <summary>
    /// Colours the filter query text: SQL keywords blue, quoted strings red, numbers green.
    /// </summary>
    public class CustomSyntaxHighlightService : ISyntaxHighlightService
    {
        /// <summary>
        /// Word boundaries keep a keyword inside a longer word from matching, so ORDERS is not
        /// coloured. IgnoreCase makes "and" match as well.
        /// </summary>
        private static readonly Regex _keywords = new Regex(@"\b(AND|OR|NOT|IN|LIKE|BETWEEN|IS|NULL|SELECT|FROM|WHERE|ORDER|BY|ASC|DESC|TOP|DISTINCT|CASE|WHEN|THEN|ELSE|END)\b", RegexOptions.IgnoreCase);
        /// <summary>
        /// A quote that is never closed yields no string token, so any keywords after it can still
        /// be coloured blue.
        /// </summary>
        private static readonly Regex _strings = new Regex(@"'[^']*'");
        /// <summary>
        /// "3.14" is one token. The 1 in "Col1" is not matched, because no word boundary lies
        /// between l and 1.
        /// </summary>
        private static readonly Regex _numbers = new Regex(@"\b\d+(\.\d+)?\b");

        private readonly Document _document;

        public CustomSyntaxHighlightService(Document document)
        {
            _document = document;
        }

        public void Execute()
        {
            string text = _document.Text;
            List<SyntaxHighlightToken> tokens = new List<SyntaxHighlightToken>();
            // Strings are kept in their own list so that IsInside can test the keyword and number
            // matches against them.
            List<SyntaxHighlightToken> strings = Tokens(_strings, text, Color.Red);
            tokens.AddRange(strings);
            foreach (SyntaxHighlightToken token in Tokens(_keywords, text, Color.Blue))
                if (!IsInside(token, strings))
                    tokens.Add(token);
            foreach (SyntaxHighlightToken token in Tokens(_numbers, text, Color.Green))
                if (!IsInside(token, strings))
                    tokens.Add(token);
            // Tokens are added grouped by kind, so they must be put back in text order before they
            // are applied.
            tokens.Sort(new SyntaxHighlightTokenComparer());
            _document.ApplySyntaxHighlight(tokens);
        }

        public void ForceExecute()
        {
            Execute();
        }

        private static List<SyntaxHighlightToken> Tokens(Regex pattern, string text, Color color)
        {
            List<SyntaxHighlightToken> tokens = new List<SyntaxHighlightToken>();
            foreach (Match m in pattern.Matches(text))
            {
                SyntaxHighlightProperties properties = new SyntaxHighlightProperties();
                properties.ForeColor = color;
                tokens.Add(new SyntaxHighlightToken(m.Index, m.Length, properties));
            }
            return tokens;
        }

        /// <summary>
        /// A token is dropped only when it lies wholly within one string span. The check compares
        /// start and end positions against each string in turn.
        /// </summary>
        private static bool IsInside(SyntaxHighlightToken token, List<SyntaxHighlightToken> outer)
        {
            foreach (SyntaxHighlightToken o in outer)
                if (token.Start >= o.Start && token.End <= o.End)
                    return true;
            return false;
        }
    }
}
