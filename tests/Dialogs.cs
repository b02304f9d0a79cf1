using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace NPOS.Tests
{
    /// <summary>
    /// Answers the modal dialogs (message boxes, a screen's own windows) that a screen's code opens
    /// while a test drives it, as a user would, and counts them.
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
            HandleWhile(action, closed.Add);
            return closed.Count;
        }

        /// <summary>
        /// Runs the action; each modal dialog it opens is first handed to <paramref name="handle"/>
        /// (which reads it, or works in it as the user does) and then answered with
        /// <paramref name="answer"/>. An error in the handler is thrown after the action.
        /// </summary>
        public static void HandleWhile(Action action, Action<Form> handle, DialogResult answer = DialogResult.OK)
        {
            Exception error = null;
            bool handling = false;
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                // The dialogs that a handler's own work opens are left to that work.
                if (handling)
                    return;
                handling = true;
                foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    try
                    {
                        handle(dialog);
                    }
                    catch (Exception ex)
                    {
                        error = error ?? ex;
                    }
                    dialog.DialogResult = answer;
                }
                handling = false;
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
            if (error != null)
                throw error;
        }

        /// <summary>Whether the dialog is a message box (an error or a question), not a view's window.</summary>
        public static bool IsMessage(Form dialog)
        {
            return dialog.GetType().FullName.Contains("MessageBox");
        }

        /// <summary>The text a message box shows (Mono's message box keeps it in a field).</summary>
        public static string MessageText(Form box)
        {
            FieldInfo text = box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            return text == null ? box.Text : (string)text.GetValue(box);
        }
    }
}
