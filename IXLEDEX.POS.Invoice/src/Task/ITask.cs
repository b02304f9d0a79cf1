namespace IXLEDEX.POS.Task.Business
{
    /// <summary>
    /// The task of the billing screen that the screen's presentations share (resolved from Unity).
    /// </summary>
    public interface ITask
    {
    }
}
