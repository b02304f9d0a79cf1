using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace NPOS.Tests
{
    /// <summary>
    /// Answers the modal dialogs (message boxes) that a screen's code opens while a test drives it,
    /// as a user pressing OK would, and counts them.
    /// </summary>
    public static class Dialogs
    {
        public static int CloseWhile(Action action)
        {
            return CloseWhile(action, new List<Form>());
        }

        /// <summary>As above; the dialogs answered are added to <paramref name="closed"/>.</summary>
        public static int CloseWhile(Action action, ICollection<Form> closed)
        {
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    dialog.DialogResult = DialogResult.OK;
                    closed.Add(dialog);
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Stop();
                timer.Dispose();
            }
            return closed.Count;
        }

        /// <summary>Whether the dialog is a message box (an error or a question), not a view's window.</summary>
        public static bool IsMessage(Form dialog)
        {
            return dialog.GetType().FullName.Contains("MessageBox");
        }
    }
}
