/*
 * Three search modes: with booklet, or without booklet by sequence or UDF.
 */
namespace IXLEDEX.GiftVoucher.UI.Presenter
{
    public enum SeachOption
    {
        WithBooklet = 0,
        WithoutBookletWithSequence = 1,
        WithoutBookletWithUDF = 2
    }
}
