using System;
using C1.Win.C1Input;

namespace VeldeBex.Windows.Forms.Controls
{
    /// <summary>The application's date and time entry box, with a drop-down calendar.</summary>
    public class VeldeBexDateTimeEdit : C1DateEdit
    {
    }
}
