using System;
using DevExpress.XtraEditors;

namespace VeldeBex.Windows.Forms.CompositeUI
{
    /// <summary>The base of the user controls that presenters drive.</summary>
    public class XtraUserControlBase : XtraUserControl
    {
    }
}
