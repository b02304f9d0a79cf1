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
    /// region under that key and shown there; and reads what its grid shows.
    /// </summary>
    public static class Views
    {
        public static ViewPart Show(string viewKey)
        {
            string regionName = "Tests.Page." + viewKey;
            Form main = new Form();
            Panel page = new Panel { Dock = DockStyle.Fill };
            main.Controls.Add(page);
            main.Show();
            RegionManager.Instance.RegisterRegion(regionName, page);
            ViewPart view = VeldeBex.Unity.Instance.Resolve<ViewPart>(viewKey);
            RegionManager.Instance.GetRegion(regionName).AddView(view, viewKey);
            RegionManager.Instance.GetRegion(regionName).ShowView(viewKey);
            Application.DoEvents();
            return view;
        }

        public static IEnumerable<string> GridTexts(Control view)
        {
            C1FlexGrid grid = Find<C1FlexGrid>(view);
            return Enumerable.Range(grid.Rows.Fixed, grid.Rows.Count - grid.Rows.Fixed)
                .SelectMany(r => Enumerable.Range(0, grid.Cols.Count).Select(c => System.Convert.ToString(grid[r, c])));
        }

        private static T Find<T>(Control parent) where T : Control
        {
            foreach (Control child in parent.Controls)
            {
                T found = child as T ?? Find<T>(child);
                if (found != null)
                    return found;
            }
            return null;
        }
    }
}
