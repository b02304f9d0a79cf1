namespace NPOS.Types.GST
{
    /// <summary>
    /// How the tax of an item is worked out.
    /// </summary>
    public enum TaxMethods
    {
        None,
        Normal,
        Reverse,
        Gst,
        GoodsAndServicesTax
    }
}
