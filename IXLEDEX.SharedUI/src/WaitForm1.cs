namespace IXLEDEX.SharedUI
{
    /// <summary>
    /// The wait form shown while the item's stock at other stores is fetched.
    /// </summary>
    public class WaitForm1 : DevExpress.XtraWaitForm.WaitForm
    {
    }
}
