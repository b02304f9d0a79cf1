using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using IXLEDEX.Security.Business;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Types;
using VeldeBex.Windows.Forms.Composite;
using Xunit;

namespace NPOS.Tests
{
    /// <summary>
    /// Screens of the Administration tree, opened by the names its nodes resolve, behind the
    /// login (the test logs the administrator in itself).
    /// </summary>
    [Collection("Program database")]
    public class AdministrationTests
    {
        public AdministrationTests()
        {
            TypeRegistrar.RegisterTypesFromDatabase("NPOS");
            NPOSUser user = new NPOSUser();
            user.Login("admin", "admin");
            AppContext.User = user;
        }

        [Fact]
        public void UserListShowsTheUsers()
        {
            ShowInAdministrationPage("AppUserList");
            ViewPart view = RegionManager.Instance.GetRegion("AdministrationTests.Main").GetActiveView();

            C1FlexGrid grid = Find<C1FlexGrid>(view);
            var cells = Enumerable.Range(grid.Rows.Fixed, grid.Rows.Count - grid.Rows.Fixed)
                .SelectMany(r => Enumerable.Range(0, grid.Cols.Count).Select(c => System.Convert.ToString(grid[r, c])));
            Assert.Contains("admin", cells);
        }

        /// <summary>
        /// Shows the view as NPOSAdministration shows a tree node's view: resolved by its key,
        /// added to the page region under that key and shown there.
        /// </summary>
        private static void ShowInAdministrationPage(string viewKey)
        {
            Form main = new Form();
            Panel page = new Panel { Dock = DockStyle.Fill };
            main.Controls.Add(page);
            main.Show();
            RegionManager.Instance.RegisterRegion("AdministrationTests.Main", page);
            ViewPart view = Unity.Instance.Resolve<ViewPart>(viewKey);
            RegionManager.Instance.GetRegion("AdministrationTests.Main").AddView(view, viewKey);
            RegionManager.Instance.GetRegion("AdministrationTests.Main").ShowView(viewKey);
            Application.DoEvents();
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
