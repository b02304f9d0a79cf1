/*
 * Declares the delegate type for events carrying PopulateSearchItemEventArgs.
 */
namespace IXLEDEX.SharedUI.Presenter
{
    public delegate void PopulateSearchItemEventHandler(object sender, PopulateSearchItemEventArgs e);

}
