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
            TestData.LogInAsAdmin();
        }

        [Fact]
        public void UserListShowsTheUsers()
        {
            Assert.Contains("admin", Views.GridTexts(Views.Show("AppUserList")));
        }
    }
}
