namespace LogManager
{
    /// <summary>
    /// The wait form shown by the log manager's splash screen manager while a folder loads.
    /// </summary>
    public class WaitForm1 : DevExpress.XtraWaitForm.WaitForm
    {
    }
}
