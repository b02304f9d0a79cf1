namespace NPOS.Types.Customer
{
    /// <summary>
    /// The outside loyalty program a customer or till works with.
    /// </summary>
    public enum ThirdPartyLoyalty
    {
        None,
        EasyRewardz,
        GSL,
        EMR,
        ERP,
        Easemyretail
    }
}
