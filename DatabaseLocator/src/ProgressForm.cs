using System;
using DevExpress.XtraWaitForm;

namespace DatabaseLocator
{
    /// <summary>
    /// Wait form shown while the database schema is exported.
    /// </summary>
    public class ProgressForm : WaitForm
    {
        public ProgressForm()
        {
            SetDescription("Exporting database schema ...");
        }
    }
}
