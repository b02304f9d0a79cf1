using NPOS.Types.ItemMaster;
using VeldeBex.Core;
using VeldeBex.Security.Business;

namespace IXLEDEX.POS.Invoice.Business
{
    /// <summary>The locks the bill takes on a returned bill or a delivery slip, as lock types.</summary>
    public enum LOCKINGTYPE
    {
        RETURNBILL = LockedDocumentTypes.BillReturn,
        DELIVERYSLIP = LockedDocumentTypes.DeliverySlip
    }

    /// <summary>The kind of bill that issued a credit note (the note's CNIBillType).</summary>
    public enum POSBillType
    {
        POSBill
    }

    /// <summary>
    /// Whether a loyalty benefit also applies to items under an item promotion (the benefit's
    /// IsApplForItemPromo).
    /// </summary>
    public enum LoyaltyBenefitApplicabilityDuringItemPromo
    {
        ApplyOnAllItems = 0,
        ApplyOnlyOnItemsNotUnderItemPromo = 1
    }

    /// <summary>Helpers of InvoiceModel that its pieces call and none holds.</summary>
    public partial class InvoiceModel
    {
        /// <summary>Releases the lock held under the key.</summary>
        private void UnlockOperation(string lockingKey)
        {
            base.Unlock(lockingKey);
        }

        /// <summary>
        /// The item's negative stock mode: "Policy" defers to the NegativeStockCheckMode policy
        /// setting; "Warn", "Stop" and "Ignore" map straight across.
        /// </summary>
        private static string DeriveNegativeStockMode(ItemInfo item)
        {
            if (item.NegativeStockAlert == "Policy")
                return System.Convert.ToString(PolicySettingReader.Read("NegativeStockCheckMode"));
            return item.NegativeStockAlert;
        }
    }
}
