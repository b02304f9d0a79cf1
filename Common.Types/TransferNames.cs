/*
 * Holds the exact strings used as table and column names in the data exchanged between sites, so
 * code can refer to a name such as TransferColumns.GSTRate.TaxName instead of repeating a literal.
 * Each nested static class stands for one table, and every constant's value is identical to its
 * own name. Because these are const fields, their values are compiled into the code that uses
 * them, so changing one needs those callers rebuilt. Letter case differs from group to group and
 * is kept exactly as written.
 */
namespace Common.Types
{
    /// <summary>
    /// Names of the tables in the data exchanged between sites.
    /// </summary>
    public static class TransferTables
    {
        /// <summary>
        /// Each table name sits in its own nested class under a constant called TableName.
        /// </summary>
        public static class CouponAssrt
        {
            public const string TableName = "CouponAssrt";
        }

        public static class PromoAssmtExcludeCoupon
        {
            public const string TableName = "PromoAssmtExcludeCoupon";
        }
    }

    /// <summary>
    /// Names of the columns in the data exchanged between sites, by table.
    /// </summary>
    public static class TransferColumns
    {
        /// <summary>
        /// Holds both AUDITPLANPARENTID and PARENTID as two separate column names.
        /// </summary>
        public static class AuditPlan
        {
            public const string ASSORTMENTTYPE = "ASSORTMENTTYPE";
            public const string AUDITPLANBASIS = "AUDITPLANBASIS";
            public const string AUDITPLANMODE = "AUDITPLANMODE";
            public const string AUDITPLANNAME = "AUDITPLANNAME";
            public const string AUDITPLANPARENTID = "AUDITPLANPARENTID";
            public const string PARENTID = "PARENTID";
        }

        /// <summary>
        /// Numbers its categories CAT1 to CAT6 in upper case; DiscountBlockList spells the same
        /// idea Cat1 to Cat6.
        /// </summary>
        public static class AuditPlanAssortment
        {
            public const string CAT1 = "CAT1";
            public const string CAT2 = "CAT2";
            public const string CAT3 = "CAT3";
            public const string CAT4 = "CAT4";
            public const string CAT5 = "CAT5";
            public const string CAT6 = "CAT6";
            public const string ITEMID = "ITEMID";
        }

        public static class CouponOffer
        {
            public const string ALLOWREDONPROMOITEM = "ALLOWREDONPROMOITEM";
        }

        public static class Discount
        {
            public const string DiscountId = "DiscountId";
        }

        /// <summary>
        /// DiscountBlockListId is listed here alongside DiscountId, which has the same string value
        /// as Discount.DiscountId. Cat1 to Cat6 are paired with Desc1 to Desc6.
        /// </summary>
        public static class DiscountBlockList
        {
            public const string Article = "Article";
            public const string Cat1 = "Cat1";
            public const string Cat2 = "Cat2";
            public const string Cat3 = "Cat3";
            public const string Cat4 = "Cat4";
            public const string Cat5 = "Cat5";
            public const string Cat6 = "Cat6";
            public const string Department = "Department";
            public const string Desc1 = "Desc1";
            public const string Desc2 = "Desc2";
            public const string Desc3 = "Desc3";
            public const string Desc4 = "Desc4";
            public const string Desc5 = "Desc5";
            public const string Desc6 = "Desc6";
            public const string DiscountBlockListId = "DiscountBlockListId";
            public const string DiscountId = "DiscountId";
            public const string Division = "Division";
            public const string ItemId = "ItemId";
            public const string Section = "Section";
        }

        /// <summary>
        /// Spells GSTRateID with an upper-case D, while GSTRate, HSNSACDetail and HSNSACSlab use
        /// GSTRateId. The two strings differ and are kept as written.
        /// </summary>
        public static class GSTAddlCessRate
        {
            public const string AddCessRate = "AddCessRate";
            public const string EffectiveDate = "EffectiveDate";
            public const string GSTAddCessRateID = "GSTAddCessRateID";
            public const string GSTRateID = "GSTRateID";
            public const string GSTStateCode = "GSTStateCode";
        }

        public static class GSTRate
        {
            public const string CGSTRate = "CGSTRate";
            public const string CessRate = "CessRate";
            public const string CreatedOn = "CreatedOn";
            public const string GSTRateId = "GSTRateId";
            public const string IGSTRate = "IGSTRate";
            public const string IsExtinct = "IsExtinct";
            public const string LastModifiedOn = "LastModifiedOn";
            public const string Remarks = "Remarks";
            public const string SGSTRate = "SGSTRate";
            public const string TaxName = "TaxName";
        }

        /// <summary>
        /// Carries HSNSACMasterId as well as its own HSNSACDetailId, and HSNSACSlab carries both of
        /// them.
        /// </summary>
        public static class HSNSACDetail
        {
            public const string EffectiveDate = "EffectiveDate";
            public const string GSTRateId = "GSTRateId";
            public const string HSNSACDetailId = "HSNSACDetailId";
            public const string HSNSACMasterId = "HSNSACMasterId";
            public const string Remarks = "Remarks";
            public const string SlabAppl = "SlabAppl";
            public const string SlabBasis = "SlabBasis";
        }

        public static class HSNSACMaster
        {
            public const string CreatedOn = "CreatedOn";
            public const string Description = "Description";
            public const string HSNSACCode = "HSNSACCode";
            public const string HSNSACMasterId = "HSNSACMasterId";
            public const string IsExtinct = "IsExtinct";
            public const string LastModifiedOn = "LastModifiedOn";
        }

        public static class HSNSACSlab
        {
            public const string AmountFrom = "AmountFrom";
            public const string GSTRateId = "GSTRateId";
            public const string HSNSACDetailId = "HSNSACDetailId";
            public const string HSNSACMasterId = "HSNSACMasterId";
            public const string HSNSACSlabId = "HSNSACSlabId";
            public const string Remarks = "Remarks";
        }

        /// <summary>
        /// All upper case, and two names use underscores, unlike the other groups.
        /// </summary>
        public static class MOP
        {
            public const string ALLOWGLOBALISSUERECEIVE = "ALLOWGLOBALISSUERECEIVE";
            public const string ALLOWNEGATIVETENDER = "ALLOWNEGATIVETENDER";
            public const string MOP_WALLET_CONFIG = "MOP_WALLET_CONFIG";
            public const string RESTRICTBENEFIT = "RESTRICTBENEFIT";
            public const string SITE_WALLET_CONFIG = "SITE_WALLET_CONFIG";
        }

        public static class PriceList
        {
            public const string PriceListId = "PriceListId";
        }

        /// <summary>
        /// A single column name, IsGlobalPOSReturnAllowed, is all this group holds.
        /// </summary>
        public static class Store
        {
            public const string IsGlobalPOSReturnAllowed = "IsGlobalPOSReturnAllowed";
        }
    }
}
