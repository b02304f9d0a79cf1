using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit.Sdk;

[assembly: NPOS.Tests.CloseWindowsLeftOpen]

namespace NPOS.Tests
{
    /// <summary>
    /// Closes the windows that a test opened and left open (the pages that Views shows its views
    /// on, a screen's own forms). Under Mono each modal dialog disables, and so repaints, every
    /// open window: with the windows of all earlier tests open, each test ran slower than the last.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class CloseWindowsLeftOpenAttribute : BeforeAfterTestAttribute
    {
        private Form[] _before = new Form[0];

        public override void Before(MethodInfo methodUnderTest)
        {
            _before = Application.OpenForms.Cast<Form>().ToArray();
        }

        public override void After(MethodInfo methodUnderTest)
        {
            foreach (Form window in Application.OpenForms.Cast<Form>().Except(_before).ToList())
                window.Dispose();
        }
    }
}
