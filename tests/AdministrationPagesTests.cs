using System;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using VeldeBex.Windows.Forms.Composite;
using Xunit;

namespace NPOS.Tests
{
    /// <summary>
    /// The Administration tree's pages, each opened by the name its node resolves, behind the
    /// login: what each edits is saved and read back from the database.
    /// </summary>
    [Collection("Program database")]
    public class AdministrationPagesTests
    {
        public AdministrationPagesTests()
        {
            TestData.LogInAsAdmin();
        }

        [Fact]
        public void RoleWithOneRightIsSavedAndReadBack()
        {
            string name = TestData.UniqueName("Role");
            Panel root = Views.RootWindow();
            ViewPart list = Views.Show("SecurityRoleList");
            Views.Press(list, "btnAdd");
            ViewPart view = root.Controls.OfType<ViewPart>().Single();
            Type(view, "txtName", name);
            C1FlexGrid menus = Views.Find<C1FlexGrid>(view, "flxMenu");
            int admin = menus.FindRow("Administration", menus.Rows.Fixed, menus.Cols["MenuName"].Index, false, true, false);
            Tick(menus, admin, "Selected");
            Tick(Views.Find<C1FlexGrid>(view, "flxOperations"), 1, "Selected");

            int messages = Dialogs.CloseWhile(() => Views.Press(view, "btnOK"));

            Assert.Equal(1, messages);
            Assert.Equal("Administration:Add", Convert.ToString(TestData.Read(
                "SELECT m.MenuName || ':' || o.AppOperationName FROM Role r JOIN RoleMenu rm ON rm.RoleId = r.Id" +
                " JOIN MDMenu m ON m.Id = rm.MenuId JOIN RoleMenuOperation ro ON ro.RoleMenuId = rm.Id" +
                " JOIN MDAppOperation o ON o.Id = ro.AppOperationId WHERE r.RoleName = @name", "@name", name)));
        }

        /// <summary>Types into the box and leaves it, as the user does (its binding writes the value).</summary>
        private static void Type(Control view, string box, string text)
        {
            Control control = Views.Find<Control>(view, box);
            control.Text = text;
            control.DataBindings["Text"].WriteValue();
        }

        /// <summary>Ticks the check box cell as the user's click does: the cell is made current and its edit committed.</summary>
        private static void Tick(C1FlexGrid grid, int row, string column)
        {
            DataGridView inner = Views.Find<DataGridView>(grid);
            inner.CurrentCell = inner.Rows[row - grid.Rows.Fixed].Cells[grid.Cols[column].Index - grid.Cols.Fixed];
            Application.DoEvents();
            inner.BeginEdit(false);
            ((IDataGridViewEditingCell)inner.CurrentCell).EditingCellFormattedValue = true;
            inner.NotifyCurrentCellDirty(true);
            inner.EndEdit();
            Application.DoEvents();
        }
    }
}
