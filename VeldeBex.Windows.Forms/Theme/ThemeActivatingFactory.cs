using System;
using C1.Win.C1Command;

namespace VeldeBex.Windows.Forms.Theme
{
    /// <summary>The visual styles of the application's themes.</summary>
    public static class ThemeActivatingFactory
    {
        /// <summary>The blue theme of the tabbed screens.</summary>
        public const VisualStyle ThemeVistaBlue = VisualStyle.Office2007Blue;
    }
}
