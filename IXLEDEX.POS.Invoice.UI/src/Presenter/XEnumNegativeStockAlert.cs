namespace IXLEDEX.POS.Invoice.UI.Presenter
{
    /// <summary>
    /// An item's NegativeStockAlert values as the order item selection compares them by name
    /// ("Policy" defers to the NegativeStockCheckMode policy setting).
    /// </summary>
    public enum XEnumNegativeStockAlert
    {
        Policy,
        Warn,
        Stop,
        Ignore
    }
}
