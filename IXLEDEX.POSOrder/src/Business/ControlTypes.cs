namespace IXLEDEX.POSOrder.Business
{
    /// <summary>
    /// The control a POS order is taken from; its name is the module code that the till's
    /// operation rights are read for.
    /// </summary>
    public enum ControlTypes
    {
        POS
    }
}
