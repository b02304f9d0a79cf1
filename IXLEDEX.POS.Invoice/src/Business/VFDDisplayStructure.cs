/*
 * Groups, all as strings, the item hierarchy and six categories, the current item's price,
 * quantity, discount and net amount, the bill totals, tender and change, and the customer name.
 * Every member is an auto-property with no formatting or checks, and as a struct each copy is an
 * independent value.
 */
namespace IXLEDEX.POS.Invoice.Business
{
    /// <summary>
    /// Has no access modifier, so it is internal to this assembly.
    /// </summary>
    struct VFDDisplayStructure
    {
        public string Division { get; set; }
        public string Section{ get; set; }
        public string Department { get; set; }
        public string Article { get; set; }
        public string Barcode { get; set; }
        public string ItemName { get; set; }
        public string ShortName { get; set; }
        public string Cat1 { get; set; }
        public string Cat2 { get; set; }
        public string Cat3 { get; set; }
        public string Cat4 { get; set; }
        public string Cat5 { get; set; }
        public string Cat6 { get; set; }       
        public string ItemPrice { get; set; }        
        public string ItemQty { get; set; }       
        public string ItemDiscount { get; set; }       
        public string ItemNetAmt { get; set; }       
        public string BillTotQty { get; set; }
        public string BillTotDiscount { get; set; }
        public string BillNetPayable { get; set; }
        public string BillTotalTender { get; set; }
        public string BillChange { get; set; }
        public string CustomerName { get; set; }
    }
}
