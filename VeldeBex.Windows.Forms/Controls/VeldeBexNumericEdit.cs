using System;
using C1.Win.C1Input;

namespace VeldeBex.Windows.Forms.Controls
{
    /// <summary>The application's number entry box, with a drop-down calculator.</summary>
    public class VeldeBexNumericEdit : C1NumericEdit
    {
    }
}
