// Stand-in for ComponentOne C1Command (C1.Win.C1Command): VisualStyle, TabStyleEnum,
// TabSizeModeEnum, C1Command, C1CommandMenu, C1CommandLink, C1CommandHolder and their
// collections. Commands and links are kept as plain data.
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;

namespace C1.Win.C1Command
{
    /// <summary>Look of a command control; the stand-in draws every style as the plain WinForms look.</summary>
    public enum VisualStyle
    {
        Custom,
        System,
        Classic,
        Office2003Blue,
        Office2003Olive,
        Office2003Silver,
        Office2007Blue,
        Office2007Black,
        Office2007Silver,
        Office2010Blue,
        Office2010Black,
        Office2010Silver,
        Office2010Beige,
        Office2013,
        Office2013White,
        WindowsXP,
        Windows7
    }

    public enum TabStyleEnum
    {
        Classic,
        Bordered,
        Rounded,
        Sloping,
        TopLeft,
        Office2003,
        Office2007,
        Office2010,
        OfficeXP,
        VisualStudio,
        VisualStudio2005,
        WindowsXP
    }

    public enum TabSizeModeEnum
    {
        Normal,
        Fit,
        Fixed
    }

    /// <summary>A named command with a caption and user data.</summary>
    [ToolboxItem(false)]
    public class C1Command : Component
    {
        public string Name { get; set; }

        public string Text { get; set; }

        public object UserData { get; set; }

        public bool Visible { get; set; } = true;

        public bool ShowTextAsToolTip { get; set; } = true;

        public override string ToString()
        {
            return Text ?? Name ?? base.ToString();
        }
    }

    /// <summary>A command that holds links to other commands, as a menu does.</summary>
    public class C1CommandMenu : C1Command
    {
        public C1CommandMenu()
        {
            CommandLinks = new C1CommandLinks();
        }

        public C1CommandLinks CommandLinks { get; private set; }

        public bool HideNonRecentLinks { get; set; } = true;

        public VisualStyle VisualStyleBase { get; set; } = VisualStyle.Custom;
    }

    /// <summary>A link that places a command in a menu.</summary>
    [ToolboxItem(false)]
    public class C1CommandLink : Component
    {
        private string _text;

        public C1Command Command { get; set; }

        /// <summary>The link's caption; the command's caption when none is given.</summary>
        public string Text
        {
            get { return _text ?? (Command != null ? Command.Text : null); }
            set { _text = value; }
        }

        public int SortOrder { get; set; }

        public bool AlwaysRecent { get; set; }

        public bool OwnerDraw { get; set; }
    }

    /// <summary>The links of a menu.</summary>
    public class C1CommandLinks : Collection<C1CommandLink>
    {
        public void AddRange(C1CommandLink[] links)
        {
            foreach (C1CommandLink link in links) Add(link);
        }
    }

    /// <summary>The commands of a holder.</summary>
    public class C1Commands : Collection<C1Command>
    {
        public void AddRange(C1Command[] commands)
        {
            foreach (C1Command command in commands) Add(command);
        }
    }

    /// <summary>Holds the commands of a form.</summary>
    public class C1CommandHolder : Component, ISupportInitialize
    {
        public C1CommandHolder()
        {
            Commands = new C1Commands();
        }

        public C1Commands Commands { get; private set; }

        /// <summary>The control that owns the commands.</summary>
        public Control Owner { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
