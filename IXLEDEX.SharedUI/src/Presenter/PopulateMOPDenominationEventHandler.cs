namespace IXLEDEX.SharedUI.Presenter
{
    /// <summary>
    /// Handler for populating payment-mode denominations. It takes PopulateMOPDenominationEventArgs.
    /// </summary>
    public delegate void PopulateMOPDenominationEventHandler(object sender, PopulateMOPDenominationEventArgs e);
}
