using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using IXLEDEX.POS.Terminal.Business;
using IXLEDEX.POSSessionManager.Presenter;
using VeldeBex.Windows.Forms;
using Xunit;
using AppContext = VeldeBex.AppContext;

namespace NPOS.Tests
{
    /// <summary>
    /// The POS session manager (Back Office, POS Control): Create Session opens a session on this
    /// machine's terminal and the screen shows it active; Close Session without the opening and
    /// closing amounts is refused with the model's message and the session stays open. Each test
    /// ends its session again, so the other tests find none open.
    /// </summary>
    [Collection("Program database")]
    public class SessionManagerTests
    {
        public SessionManagerTests()
        {
            TestData.LogInAsAdmin();
            EndSession();
        }

        [Fact]
        public void CreateSessionOpensASession()
        {
            POSSessionManagerPresenter presenter;
            Form screen = OpenScreen(out presenter);
            List<Form> messages = new List<Form>();
            try
            {
                Dialogs.CloseWhile(() => Views.Press(screen, "btnCreateSession"), messages);

                Assert.Equal(new[] { "A new session was opened." }, messages.Select(Dialogs.MessageText));
                Assert.Equal("Active Session ID:", presenter.UI.Controls["lblPrompt"].Text);
                int session = AppContext.GetSetting<POSSessionInfo>("SessionInfo").POSSessionId;
                Assert.Equal(session.ToString(), presenter.UI.Controls["lblSessionID"].Text);
                Assert.Equal("O", TestData.Read("SELECT Status FROM POSSession WHERE Id = @Id", "@Id", session));
            }
            finally
            {
                screen.Close();
                EndSession();
            }
        }

        [Fact]
        public void CloseSessionWithoutAmountsIsRefused()
        {
            POSSessionManagerPresenter presenter;
            Form screen = OpenScreen(out presenter);
            try
            {
                Dialogs.CloseWhile(() => Views.Press(screen, "btnCreateSession"));
                int session = AppContext.GetSetting<POSSessionInfo>("SessionInfo").POSSessionId;

                // The question whether to close is answered, then the refusal is shown.
                List<Form> messages = new List<Form>();
                Dialogs.CloseWhile(() => Views.Press(screen, "btnCloseSession"), messages);

                Assert.Equal("Check the opening and closing amounts.", Dialogs.MessageText(messages.Last()));
                Assert.Equal("O", TestData.Read("SELECT Status FROM POSSession WHERE Id = @Id", "@Id", session));
                Assert.True(AppContext.HasSettings<POSSessionInfo>("SessionInfo"));
            }
            finally
            {
                screen.Close();
                EndSession();
            }
        }

        /// <summary>The screen as the Back Office menu item builds it, shown (not as a dialog).</summary>
        private static Form OpenScreen(out POSSessionManagerPresenter presenter)
        {
            presenter = new POSSessionManagerPresenter();
            Form screen = WindowsHelper.LoadControlInForm(presenter.UI, "Session Manager", true);
            screen.Show();
            Application.DoEvents();
            return screen;
        }

        /// <summary>
        /// Ends a session open on this terminal, as a Z-out leaves it, so the other tests find none
        /// open (a close through the screen needs the counted closing amounts).
        /// </summary>
        private static void EndSession()
        {
            TestData.Execute("UPDATE POSSession SET Status = 'C' WHERE Id IN (SELECT CurrentPOSSessionId FROM Terminal WHERE TerminalName = @Name)", "@Name", Environment.MachineName);
            TestData.Execute("UPDATE Terminal SET CurrentPOSSessionId = NULL WHERE TerminalName = @Name", "@Name", Environment.MachineName);
            if (AppContext.HasSettings<POSSessionInfo>("SessionInfo"))
                AppContext.RemoveSetting<POSSessionInfo>("SessionInfo");
        }
    }
}
