namespace IXLEDEX.StockAudit.Business
{
    /// <summary>
    /// Value of a policy that allows or denies an entry (e.g. AllowBookStockDateEntry).
    /// </summary>
    public enum RuleOperation
    {
        Deny = 0,
        Allow = 1
    }
}
