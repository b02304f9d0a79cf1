namespace IXLEDEX.POS.Invoice.Business
{
    /// <summary>The customer table's field names, as POSCustomer's queries name them.</summary>
    public static class Customers
    {
        public static class Fields
        {
            public const string CustomerId = "CustomerId";
        }
    }
}
