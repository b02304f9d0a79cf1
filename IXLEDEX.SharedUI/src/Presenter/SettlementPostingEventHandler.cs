/*
 * Declares the SettlementPostingEventHandler delegate, whose event data is
 * BarcodeImportedEventArgs.
 */
namespace IXLEDEX.SharedUI.Presenter
{
    public delegate void SettlementPostingEventHandler(object sender, BarcodeImportedEventArgs e);
}
