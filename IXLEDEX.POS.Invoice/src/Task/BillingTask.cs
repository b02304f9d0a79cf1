namespace IXLEDEX.POS.Task.Business
{
    /// <summary>
    /// The billing screen's task, one for the whole screen (registered container-controlled).
    /// </summary>
    public class BillingTask : ITask
    {
    }
}
