/*
 * Holds bill-item arrays, one per combo set, and enumerates the private _comboItems list rather
 * than the public ComboSets property; the two lists are separate, and a foreach over this object
 * walks only _comboItems.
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
            return _comboItems.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _comboItems.GetEnumerator() as System.Collections.IEnumerator;
        }

        #endregion
    }
}
