// Stand-in for ComponentOne C1Input (C1.Win.C1Input): C1Button, C1Label, C1CheckBox and
// C1ComboBox, built on the plain WinForms controls.
using System.ComponentModel;
using System.Windows.Forms;

namespace C1.Win.C1Input
{
    /// <summary>A push button; the visual style is kept but drawn as a plain button.</summary>
    public class C1Button : Button, ISupportInitialize
    {
        public VisualStyle VisualStyle { get; set; } = VisualStyle.Custom;

        public VisualStyle VisualStyleBaseStyle { get; set; } = VisualStyle.Custom;

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    /// <summary>A label.</summary>
    public class C1Label : Label, ISupportInitialize
    {
        public VisualStyle VisualStyle { get; set; } = VisualStyle.Custom;

        public VisualStyle VisualStyleBaseStyle { get; set; } = VisualStyle.Custom;

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    /// <summary>A check box.</summary>
    public class C1CheckBox : CheckBox, ISupportInitialize
    {
        public VisualStyle VisualStyle { get; set; } = VisualStyle.Custom;

        public VisualStyle VisualStyleBaseStyle { get; set; } = VisualStyle.Custom;

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    /// <summary>A combo box.</summary>
    public class C1ComboBox : ComboBox, ISupportInitialize
    {
        public VisualStyle VisualStyle { get; set; } = VisualStyle.Custom;

        public VisualStyle VisualStyleBaseStyle { get; set; } = VisualStyle.Custom;

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
