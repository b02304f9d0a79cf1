using System;
using System.Threading;
using System.Windows.Forms;
using NPOSMain;
using VeldeBex.Types;
using Xunit;

namespace NPOS.Tests
{
    /// <summary>
    /// The end of the program's start: the login authenticates the user and asks the licence
    /// server, which refuses, so the start goes no further.
    /// </summary>
    [Collection("Program database")]
    public class ProgramStartTests
    {
        public ProgramStartTests()
        {
            TypeRegistrar.RegisterTypesFromDatabase("NPOS");
        }

        [Fact]
        public void LoginAuthenticatesButTheLicenceIsRefused()
        {
            frmLogin login = null;
            int messages = 0;
            // The login runs on a UI thread of its own, as Main's ShowDialog does, so whatever
            // it leaves on its thread stays there.
            RunOnUIThread(() =>
            {
                login = new frmLogin();
                login.Show();
                login.Controls.Find("txtUserName", true)[0].Text = "admin";
                login.Controls.Find("txtPassword", true)[0].Text = "admin";
                messages = Dialogs.CloseWhile(() => ((Button)login.Controls.Find("btnOK", true)[0]).PerformClick());
            });

            Assert.False(login._islicensed);
            Assert.Equal(1, messages);
            Assert.Equal(DialogResult.Cancel, login.DialogResult);
        }

        private static void RunOnUIThread(Action action)
        {
            Exception error = null;
            Thread thread = new Thread(() =>
            {
                try { action(); }
                catch (Exception ex) { error = ex; }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (error != null)
                throw new AggregateException(error);
        }
    }
}
