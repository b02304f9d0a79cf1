/*
 * A push button whose background follows the system visual style by default, set in its
 * constructor.
 */
using System;
using C1.Win.C1Input;

namespace VeldeBex.Windows.Forms.Controls
{
    /// <summary>The application's push button.</summary>
    public class VeldeBexC1Button : C1Button
    {
        public VeldeBexC1Button()
        {
            UseVisualStyleBackColor = true;
        }
    }
}
