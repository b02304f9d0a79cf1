using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Microsoft.Practices.Unity;
using VeldeBex.Windows.Forms.Composite;

namespace NPOS.Tests
{
    /// <summary>
    /// Opens a view as the main form's areas open one: resolved by its key, added to a page
    /// region under that key and shown there; reads what its grid shows, and drives its controls
    /// as the user does.
    /// </summary>
    public static class Views
    {
        public static ViewPart Show(string viewKey)
        {
            string regionName = "Tests.Page." + viewKey;
            Page(regionName);
            return ShowIn(VeldeBex.Unity.Instance.Resolve<ViewPart>(viewKey), viewKey, regionName);
        }

        /// <summary>The view, made by the test, on a page of its own registered as the region.</summary>
        public static ViewPart Show(ViewPart view, string name, string regionName)
        {
            Page(regionName);
            return ShowIn(view, name, regionName);
        }

        private static void Page(string regionName)
        {
            Form main = new Form();
            Panel page = new Panel { Dock = DockStyle.Fill };
            main.Controls.Add(page);
            main.Show();
            // A view shown before in this run gives up its page first.
            if (RegionManager.Instance.ContainsRegion(regionName))
                RegionManager.Instance.UnregisterRegion(regionName);
            RegionManager.Instance.RegisterRegion(regionName, page);
        }

        private static ViewPart ShowIn(ViewPart view, string name, string regionName)
        {
            // The page's window is as big as the view's design, as the program's window shows it.
            RegionManager.Instance.GetRegion(regionName).Host.FindForm().ClientSize = view.Size;
            RegionManager.Instance.GetRegion(regionName).AddView(view, name);
            RegionManager.Instance.GetRegion(regionName).ShowView(name);
            Application.DoEvents();
            return view;
        }

        public static IEnumerable<string> GridTexts(Control view)
        {
            C1FlexGrid grid = Find<C1FlexGrid>(view);
            return Enumerable.Range(grid.Rows.Fixed, grid.Rows.Count - grid.Rows.Fixed)
                .SelectMany(r => Enumerable.Range(0, grid.Cols.Count).Select(c => System.Convert.ToString(grid[r, c])));
        }

        /// <summary>
        /// Selects the row of the view's list grid whose column shows the text, and presses the
        /// button (by name or caption), as the user opens a listed record.
        /// </summary>
        public static void Open(Control list, string column, string text, string button)
        {
            C1FlexGrid grid = Find<C1FlexGrid>(list);
            grid.Row = grid.FindRow(text, grid.Rows.Fixed, grid.Cols[column].Index, false, true, false);
            Press(list, button);
        }

        public static void Press(Control view, string button)
        {
            ((IButtonControl)Find<Control>(view, button)).PerformClick();
            Application.DoEvents();
        }

        /// <summary>
        /// The program's root window region, where it opens its record screens over the main
        /// form, on a plain panel of the test's own.
        /// </summary>
        public static Panel RootWindow()
        {
            if (RegionManager.Instance.ContainsRegion(SystemRegions.RootUIWindow))
                RegionManager.Instance.UnregisterRegion(SystemRegions.RootUIWindow);
            Form window = new Form();
            Panel root = new Panel { Dock = DockStyle.Fill };
            window.Controls.Add(root);
            window.Show();
            RegionManager.Instance.RegisterRegion(SystemRegions.RootUIWindow, root);
            return root;
        }

        /// <summary>The first control of the type below the parent, with the name or caption if given.</summary>
        public static T Find<T>(Control parent, string name = null) where T : Control
        {
            return All(parent).OfType<T>().FirstOrDefault(c => name == null || c.Name == name || c.Text == name);
        }

        public static IEnumerable<Control> All(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandChild in All(child))
                    yield return grandChild;
            }
        }
    }
}
