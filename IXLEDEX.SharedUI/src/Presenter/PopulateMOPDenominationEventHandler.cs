namespace IXLEDEX.SharedUI.Presenter
{
    /// <summary>
    /// Handler for populating payment-mode denominations. It takes PopulateSearchItemEventArgs.
    /// </summary>
    public delegate void PopulateMOPDenominationEventHandler(object sender, PopulateSearchItemEventArgs e);
}
