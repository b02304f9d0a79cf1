namespace IXLEDEX.StockAudit.UI.WinForm.Presentation
{
    /// <summary>
    /// Names of the audit count events published through the application event broker.
    /// </summary>
    internal enum GlobalEvents
    {
        AuditCountAdded,
        AuditCountUpdated,
        AuditCountDeleted,
        AuditCountClosed
    }
}
