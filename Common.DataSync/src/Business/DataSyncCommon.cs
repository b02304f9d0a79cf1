using VeldeBex;
using VeldeBex.Core;

namespace Common.DataSync.Business
{
    #region Enums

    /// <summary>
    /// Values for the APP_AUDIT table APA_QuerySource field
    /// </summary>
    public enum QuerySourceALMEREL
    {
        /// <summary>
        /// These values are stored in the audit table, so existing numbers must not change.
        /// </summary>
        DXSend = 0,
        DXReceive = 1,
        DXWeb = 2
    }

    /// <summary>
    /// Values for the APP_AUDIT table APA_QuerySource field
    /// </summary>
    public enum QuerySourceNPOS
    {
        /// <summary>
        /// Must match QuerySourceALMEREL, since both write the same audit field.
        /// </summary>
        DXSend = 0,
        DXReceive = 1,
        DXWeb = 2
    }

    #endregion

}
