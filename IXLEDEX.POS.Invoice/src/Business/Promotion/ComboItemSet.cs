/*
 * Lets callers foreach over each bill-item array held in ComboSets. ComboSets must be assigned
 * before enumerating, because both enumerators call ComboSets.GetEnumerator directly and a null
 * list throws NullReferenceException.
 */
using System.Collections.Generic;

namespace IXLEDEX.POS.Invoice.Business.Promotion
{
    public class ComboItemSet : IEnumerable<POSBillItemCollection.POSBillItem[]>
    {
        public List<POSBillItemCollection.POSBillItem[]> ComboSets { get; set; }

        private List<POSBillItemCollection.POSBillItem[]> _comboItems;

        #region IEnumerable<POSBillItemCollection.POSBillItem> Members

        public IEnumerator<POSBillItemCollection.POSBillItem[]> GetEnumerator()
        {
            // This enumerates ComboSets.
            return ComboSets.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return ComboSets.GetEnumerator() as System.Collections.IEnumerator;
        }

        #endregion
    }
}
