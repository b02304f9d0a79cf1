/*
 * Sorts syntax highlight tokens in ascending order of Start position by subtracting their starts.
 */
using System.Collections.Generic;

using DevExpress.XtraRichEdit.API.Native;


namespace VeldeBex.Lists.UI.WinForm.Presenter
{
    public class SyntaxHighlightTokenComparer : IComparer<SyntaxHighlightToken>
    {
        public int Compare(SyntaxHighlightToken x, SyntaxHighlightToken y)
        {
            return x.Start - y.Start;
        }
    }
}
