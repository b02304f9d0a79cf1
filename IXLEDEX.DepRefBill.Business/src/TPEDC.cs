namespace IXLEDEX.DepRefBill.Business
{
    /// <summary>
    /// Whether a card tender went through a third-party card terminal (the TPEDC column of a
    /// tender line); NonTP when it did not.
    /// </summary>
    public enum TPEDC
    {
        NonTP = 0
    }
}
