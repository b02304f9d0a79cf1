// Stand-in for DevExpress WinForms (not served): DevExpress.XtraSplashScreen.SplashScreenManager (shows and closes
// a plain wait form), DevExpress.XtraWaitForm.WaitForm and DevExpress.XtraSplashForm.SplashFormBase.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace DevExpress.XtraSplashForm
{
    /// <summary>A form shown by the splash screen manager.</summary>
    public class SplashFormBase : XtraForm
    {
        public SplashFormBase()
        {
            FormBorderStyle = FormBorderStyle.FixedSingle;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            TopMost = true;
        }

        /// <summary>Handles a command sent with SplashScreenManager.SendCommand.</summary>
        public virtual void ProcessCommand(Enum cmd, object arg)
        {
        }
    }
}

namespace DevExpress.XtraWaitForm
{
    /// <summary>A wait form with a caption and a description.</summary>
    public class WaitForm : DevExpress.XtraSplashForm.SplashFormBase
    {
        private readonly Label _caption;
        private readonly Label _description;

        public WaitForm()
        {
            ClientSize = new Size(260, 70);
            _caption = new Label { Text = "Please Wait", Font = new Font(Font, FontStyle.Bold), AutoSize = false, Dock = DockStyle.Top, Height = 28, TextAlign = ContentAlignment.MiddleCenter };
            _description = new Label { Text = "Loading ...", AutoSize = false, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
            Controls.Add(_description);
            Controls.Add(_caption);
        }

        public virtual void SetCaption(string caption)
        {
            _caption.Text = caption;
            _caption.Refresh();
        }

        public virtual void SetDescription(string description)
        {
            _description.Text = description;
            _description.Refresh();
        }
    }
}

namespace DevExpress.XtraSplashScreen
{
    /// <summary>Shows a wait or splash form over a parent form and closes it.</summary>
    public class SplashScreenManager : System.ComponentModel.Component
    {
        private readonly Form _parent;
        private readonly Type _formType;
        private Form _form;

        public SplashScreenManager()
            : this(null, null, true, true)
        {
        }

        /// <summary>
        /// useFadeIn and useFadeOut are ignored here, so the form appears and closes without the
        /// fades DevExpress plays.
        /// </summary>
        public SplashScreenManager(Form parentForm, Type splashFormType, bool useFadeIn, bool useFadeOut)
        {
            _parent = parentForm;
            _formType = splashFormType;
        }

        /// <summary>The manager of the form shown by ShowForm, or null.</summary>
        public static SplashScreenManager Default { get; private set; }

        public bool IsSplashFormVisible
        {
            get { return _form != null && !_form.IsDisposed && _form.Visible; }
        }

        public static void ShowForm(Form parentForm, Type formType, bool useFadeIn, bool useFadeOut)
        {
            ShowForm(parentForm, formType, useFadeIn, useFadeOut, true);
        }

        public static void ShowForm(Form parentForm, Type formType, bool useFadeIn, bool useFadeOut, bool throwExceptionIfAlreadyOpened)
        {
            if (Default != null && Default.IsSplashFormVisible)
            {
                if (throwExceptionIfAlreadyOpened)
                {
                    throw new InvalidOperationException("Splash Form has already been opened.");
                }
                return;
            }
            Default = new SplashScreenManager(parentForm, formType, useFadeIn, useFadeOut);
            Default.ShowWaitForm();
        }

        public static void ShowForm(Type formType)
        {
            ShowForm(null, formType, true, true);
        }

        public static void CloseForm()
        {
            CloseForm(true);
        }

        public static void CloseForm(bool throwExceptionIfAlreadyClosed)
        {
            if (Default == null || !Default.IsSplashFormVisible)
            {
                if (throwExceptionIfAlreadyClosed)
                {
                    throw new InvalidOperationException("Splash Form is not opened.");
                }
                return;
            }
            Default.CloseWaitForm();
            Default = null;
        }

        /// <summary>
        /// The form is created and shown on the calling thread, while DevExpress runs its splash
        /// and wait forms on a separate thread.
        /// </summary>
        public void ShowWaitForm()
        {
            if (IsSplashFormVisible)
            {
                return;
            }
            _form = _formType != null && typeof(Form).IsAssignableFrom(_formType)
                ? (Form)Activator.CreateInstance(_formType)
                : new DevExpress.XtraWaitForm.WaitForm();
            _form.StartPosition = _parent != null ? FormStartPosition.Manual : FormStartPosition.CenterScreen;
            if (_parent != null)
            {
                _form.Location = new Point(_parent.Left + (_parent.Width - _form.Width) / 2, _parent.Top + (_parent.Height - _form.Height) / 2);
            }
            _form.Show(_parent);
            _form.Refresh();
            if (Default == null)
            {
                Default = this;
            }
        }

        public void CloseWaitForm()
        {
            if (_form != null && !_form.IsDisposed)
            {
                _form.Close();
                _form.Dispose();
            }
            _form = null;
            if (Default == this)
            {
                Default = null;
            }
        }

        public void SetWaitFormCaption(string caption)
        {
            DevExpress.XtraWaitForm.WaitForm wait = _form as DevExpress.XtraWaitForm.WaitForm;
            if (wait != null)
            {
                wait.SetCaption(caption);
            }
        }

        public void SetWaitFormDescription(string description)
        {
            DevExpress.XtraWaitForm.WaitForm wait = _form as DevExpress.XtraWaitForm.WaitForm;
            if (wait != null)
            {
                wait.SetDescription(description);
            }
        }

        public void SendCommand(Enum cmd, object arg)
        {
            DevExpress.XtraSplashForm.SplashFormBase form = _form as DevExpress.XtraSplashForm.SplashFormBase;
            if (form != null)
            {
                form.ProcessCommand(cmd, arg);
            }
        }
    }
}
