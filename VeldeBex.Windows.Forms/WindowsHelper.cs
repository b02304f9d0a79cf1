using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using VeldeBex.Windows.Forms.Composite;

namespace VeldeBex.Windows.Forms
{
    /// <summary>
    /// Helpers the views use for data binding, messages and hosting controls in forms. The
    /// binding and hosting helpers are extension methods of the control.
    /// </summary>
    public static class WindowsHelper
    {
        /// <summary>The tag of a validation result that the user may override.</summary>
        public const string WarningTag = "WARNING";

        #region Messages
        public static DialogResult ShowMessage(string message, MessageBoxIcon icon)
        {
            return ShowMessage(message, icon, MessageBoxButtons.OK, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult ShowMessage(string message, MessageBoxIcon icon, MessageBoxButtons buttons)
        {
            return ShowMessage(message, icon, buttons, MessageBoxDefaultButton.Button1);
        }

        /// <summary>Shows the message in a box captioned with the application's name.</summary>
        public static DialogResult ShowMessage(string message, MessageBoxIcon icon, MessageBoxButtons buttons,
            MessageBoxDefaultButton defaultButton)
        {
            return System.Windows.Forms.MessageBox.Show(message, CaptionFor(icon), buttons, icon, defaultButton);
        }

        public static void ShowSaveSuccessful()
        {
            ShowMessage("The data has been saved successfully.", MessageBoxIcon.Information);
        }

        /// <summary>Tells the user why the record opened read-only.</summary>
        public static void ShowReadOnlyInstanceMessage(string reason)
        {
            string message = "This record is opened in read-only mode; changes cannot be saved.";
            if (!string.IsNullOrEmpty(reason)) message += Environment.NewLine + Environment.NewLine + reason;
            ShowMessage(message, MessageBoxIcon.Information);
        }

        /// <summary>Asks before a delete; true when the user agrees.</summary>
        public static bool ConfirmDelete()
        {
            return ShowMessage("Are you sure you want to delete the selected record?", MessageBoxIcon.Question,
                MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button2) == DialogResult.Yes;
        }

        /// <summary>
        /// Lists the results tagged "WARNING" and asks whether to go on. True when there are none
        /// or the user answers Yes.
        /// </summary>
        public static bool AcknowledgeWarnings(ValidationResults results)
        {
            if (results == null) return true;
            ValidationResults warnings = results.FindAll(TagFilter.Include, WarningTag);
            if (warnings.Count == 0) return true;

            StringBuilder text = new StringBuilder();
            foreach (ValidationResult result in warnings)
                text.AppendLine(result.Message);
            text.AppendLine();
            text.Append("Do you want to continue?");
            return ShowMessage(text.ToString(), MessageBoxIcon.Warning, MessageBoxButtons.YesNo) == DialogResult.Yes;
        }

        /// <summary>The caption the application set for errors, warnings or other messages.</summary>
        private static string CaptionFor(MessageBoxIcon icon)
        {
            string caption;
            if (icon == MessageBoxIcon.Error)
                caption = VeldeBex.AppContext.WinFormErrorMessageCaption;
            else if (icon == MessageBoxIcon.Warning)
                caption = VeldeBex.AppContext.WinFormWarningMessageCaption;
            else
                caption = VeldeBex.AppContext.WinFormDefaultMessageCaption;
            if (string.IsNullOrEmpty(caption)) caption = VeldeBex.AppContext.WinFormDefaultMessageCaption;
            return string.IsNullOrEmpty(caption) ? Application.ProductName : caption;
        }
        #endregion

        #region Data binding
        /// <summary>
        /// Binds the control's property to the data member of the data source; with formatting on
        /// when <paramref name="formattingEnabled"/>, updated as <paramref name="updateMode"/> says.
        /// </summary>
        public static Binding AddDataBinding(this Control control, object dataSource, string propertyName,
            string dataMember, bool formattingEnabled = false,
            DataSourceUpdateMode updateMode = DataSourceUpdateMode.OnValidation)
        {
            Binding existing = control.DataBindings[propertyName];
            if (existing != null) control.DataBindings.Remove(existing);
            Binding binding = control.DataBindings.Add(propertyName, dataSource, dataMember, formattingEnabled, updateMode);
            // Mono's Binding turns neither DBNull (an empty box) nor a number of another type into a nullable member.
            binding.Parse += (sender, e) =>
            {
                Type underlying = Nullable.GetUnderlyingType(e.DesiredType);
                if (underlying != null && e.Value != null && !(e.Value is string))
                    e.Value = e.Value is DBNull ? null : Convert.ChangeType(e.Value, underlying);
            };
            FollowPropertyChanges(binding);
            return binding;
        }

        /// <summary>
        /// Mono's Binding ignores INotifyPropertyChanged: every binding made on the control, or on
        /// a control later put inside it, reads its member again when its source says it changed.
        /// </summary>
        public static void FollowPropertyChanges(Control root)
        {
            root.ControlAdded += (sender, e) => FollowPropertyChanges(e.Control);
            root.DataBindings.CollectionChanged += (sender, e) =>
            {
                Binding added = e.Element as Binding;
                if (added != null && e.Action == CollectionChangeAction.Add)
                    FollowPropertyChanges(added);
            };
            foreach (Binding binding in root.DataBindings)
                FollowPropertyChanges(binding);
            foreach (Control child in root.Controls)
                FollowPropertyChanges(child);
        }

        /// <summary>The bindings already following their source (a binding made in a view part by AddDataBinding is seen twice).</summary>
        private static readonly System.Runtime.CompilerServices.ConditionalWeakTable<Binding, object> _following =
            new System.Runtime.CompilerServices.ConditionalWeakTable<Binding, object>();

        private static void FollowPropertyChanges(Binding binding)
        {
            INotifyPropertyChanged source = binding.DataSource as INotifyPropertyChanged;
            object followed;
            if (source == null || _following.TryGetValue(binding, out followed)) return;
            _following.Add(binding, null);
            string member = binding.BindingMemberInfo.BindingMember;
            PropertyChangedEventHandler handler = null;
            handler = (sender, e) =>
            {
                // A binding taken off its control stops following its source. One that only shows
                // its member (it never writes back, so holds no edit) reads it on any change, as .NET
                // refreshes a source's bindings; the others on a change of their own member.
                if (binding.Control == null || binding.Control.IsDisposed)
                    source.PropertyChanged -= handler;
                else if (binding.IsBinding && (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == member || member.StartsWith(e.PropertyName + ".")
                         || binding.DataSourceUpdateMode == DataSourceUpdateMode.Never))
                    binding.ReadValue();
            };
            source.PropertyChanged += handler;
        }

        /// <summary>Removes every binding of the control and of all controls inside it.</summary>
        public static void ClearDataBinding(this Control control)
        {
            if (control == null) return;
            control.DataBindings.Clear();
            foreach (Control child in control.Controls)
                ClearDataBinding(child);
        }
        #endregion

        #region Hosting controls in forms
        /// <summary>
        /// Puts the control in a new form sized to it, titled with the caption. With
        /// <paramref name="fixedDialog"/> the form is a fixed dialog box centred on its owner.
        /// The caller shows the form.
        /// </summary>
        public static Form LoadControlInForm(this Control control, string caption, bool fixedDialog = false)
        {
            Form form = new Form();
            form.Text = caption;
            form.KeyPreview = true;
            form.ClientSize = control.Size;
            control.Dock = DockStyle.Fill;
            form.Controls.Add(control);
            if (fixedDialog)
            {
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.MaximizeBox = false;
                form.MinimizeBox = false;
                form.ShowInTaskbar = false;
                form.StartPosition = FormStartPosition.CenterParent;
            }
            else
            {
                form.StartPosition = FormStartPosition.CenterScreen;
            }
            return form;
        }

        /// <summary>Takes the control out of the form so the form can be disposed without it.</summary>
        public static void UnloadControlFromForm(Form form, Control control)
        {
            if (form == null || control == null) return;
            if (form.Controls.Contains(control)) form.Controls.Remove(control);
        }

        public static void UnloadControlFromForm(this Control control, Form form)
        {
            UnloadControlFromForm(form, control);
        }

        /// <summary>
        /// Puts the view in a new form captioned with the caption; the view's showing and closing
        /// hooks run with the form, and the form's keys go to the view.
        /// </summary>
        public static Form LoadViewPartInForm(ViewPart view, string caption)
        {
            Form form = new Form();
            form.Text = caption;
            form.KeyPreview = true;
            form.StartPosition = FormStartPosition.CenterScreen;
            form.ClientSize = view.Size;
            view.Dock = DockStyle.Fill;
            form.Controls.Add(view);
            view.RegisteredName = caption;
            form.Load += (s, e) => { view.OnShowing(); view.ProcessParentFormLoad(s, e); };
            form.Shown += (s, e) => view.OnShown();
            form.KeyDown += (s, e) => view.ProcessParentKeyDownEvent(s, e);
            form.KeyUp += (s, e) => view.ProcessParentKeyUpEvent(s, e);
            form.KeyPress += (s, e) => view.ProcessParentKeyPressEvent(s, e);
            form.FormClosing += (s, e) => view.ProcessParentFormClosingEvent(s, e);
            form.FormClosed += (s, e) => view.OnRemoved();
            return form;
        }
        #endregion

        #region Drawing
        private const int WM_SETREDRAW = 0x000B;

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        /// <summary>Stops the control from repainting until <see cref="ResumeDrawing"/>.</summary>
        public static void SuspendDrawing(Control control)
        {
            if (control == null) return;
            control.SuspendLayout();
            if (IsWindows && control.IsHandleCreated)
                SendMessage(control.Handle, WM_SETREDRAW, IntPtr.Zero, IntPtr.Zero);
        }

        public static void ResumeDrawing(Control control)
        {
            if (control == null) return;
            if (IsWindows && control.IsHandleCreated)
                SendMessage(control.Handle, WM_SETREDRAW, new IntPtr(1), IntPtr.Zero);
            control.ResumeLayout();
            control.Refresh();
        }

        private static bool IsWindows
        {
            get { return Environment.OSVersion.Platform == PlatformID.Win32NT; }
        }
        #endregion
    }
}
