/*
 * Declares the item master business object. It offers list queries for items, divisions, sections
 * and departments, a single-item lookup by barcode, and read-only properties for the item's
 * hierarchy, prices, tax, stock behaviour, HSN/SAC data and dates. It also takes on
 * IRootBusinessObject, ISavableBusinessObject and IDisposable.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VeldeBex.Core;

namespace NPOS.Types.ItemMaster
{
    /// <summary>
    /// Implemented by ItemMasterModel.
    /// </summary>
    public interface IItemMasterModel : IRootBusinessObject, ISavableBusinessObject, IDisposable
    {
        DataSet GetItems(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order);
        DataSet GetDivisions(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order);
        DataSet GetSections(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order);
        DataSet GetDepartments(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order);
        /// <summary>
        /// Returns an ItemInfo; its HasValue is the flag that reports whether it holds an item.
        /// </summary>
        ItemInfo GetItem(String barcode);
        string ItemId { get; }
        string BarCode { get; }
        string Name { get; }
        string DivisionId { get; }
        string DivisionName { get; }
        string DivisionAlias { get; }
        string SectionId { get; }
        string SectionName { get; }
        string SectionAlias { get; }
        string DepartmentId { get; }
        string DepartmentName { get; }
        string DepartmentAlias { get; }
        string ShortCode { get; }
        string ArticleId { get; }
        string ArticleName { get; }
        /// <summary>
        /// There are eight category fields but only six description fields, matching the Cat1 to
        /// Cat8 and Desc1 to Desc6 columns of ItemInfo.
        /// </summary>
        string Category1 { get; }
        string Category2 { get; }
        string Category3 { get; }
        string Category4 { get; }
        string Category5 { get; }
        string Category6 { get; }
        string Category7 { get; }
        string Category8 { get; }
        string Description1 { get; }
        string Description2 { get; }
        string Description3 { get; }
        string Description4 { get; }
        string Description5 { get; }
        string Description6 { get; }
        decimal Number1 { get; }
        decimal Number2 { get; }
        decimal Number3 { get; }
        decimal MRP { get; }
        decimal RSP { get; }
        /// <summary>
        /// This is a plain decimal here, while ItemInfo.LRP is decimal? and keeps a missing value
        /// as null.
        /// </summary>
        decimal LRP { get; }
        bool AllowPriceChangeInPOS { get; }
        string TaxName { get; }
        bool IsPriceIncludesTax { get; }
        string UOM { get; }
        decimal ScanUnit { get; }
        string NegativeStockAlert { get; }
        bool IsInventoryItem { get; }
        /// <summary>
        /// These five dates are nullable, while LastModifiedOn is not.
        /// </summary>
        DateTime? CreatedOn { get; }
        DateTime? LastReceivedOn { get; }
        DateTime? LastReturnedOn { get; }
        DateTime? LastSaleOn { get; }
        DateTime? LastAdjustmentOn { get; }
        DateTime LastModifiedOn { get; }
        bool CanReadPrice { get; }
        string POSReturnBehaviour { get; }
        decimal PriceChangeLimit { get; }
        string HSNSACCode { get; }
        string HSNSACDescription { get; }
        /// <summary>
        /// Typed tables of HSNSACDetailCollection: the rate rows of the item's HSN/SAC code and its
        /// slab-wise rows.
        /// </summary>
        HSNSACDetailCollection.HSNSACDetailDataTable HSNSACDetail { get; }
        HSNSACDetailCollection.HSNSACSlabDetailDataTable HSNSACSlabDetail { get; }
        bool IsExtinct { get; }
    }
}
