/*
 * Declares the editable store model. Get takes no criteria and loads the store, most profile
 * fields can be set, and StoreId and three flags are read-only. MyStoreInfo exposes similar data
 * without setters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VeldeBex.Core;

namespace NPOS.Types.MyStore
{
    /// <summary>
    /// Implemented by MyStoreModel.
    /// </summary>
    public interface IMyStore : IBusinessObject
    {
        void Get();
        ReplenishmentSourceCollection.ReplenishmentSourceDataTable ReplenishmentSource { get; }
        string StoreId { get; }
        string StoreName { get; set; }
        string ISDCode { get; set; }
        string ShortName { get; set; }
        string CUID { get; set; }
        string ParentCUID { get; set; }
        string ParentName { get; set; }
        string ModeOfOperation { get; set; }
        string Address { get; set; }
        string City { get; set; }
        string District { get; set; }
        string State { get; set; }
        string Country { get; set; }
        string STD { get; set; }
        string PIN { get; set; }
        string Phone1 { get; set; }
        string Phone2 { get; set; }
        string Phone3 { get; set; }
        string ResPhone { get; set; }
        string Mobile { get; set; }
        string Fax { get; set; }
        string Email1 { get; set; }
        string Email2 { get; set; }
        string Website { get; set; }
        string ContactPerson { get; set; }
        string LSTNO { get; set; }
        DateTime? LSTDate { get; set; }
        string CSTNO { get; set; }
        DateTime? CSTDate { get; set; }
        decimal TargetSales { get; set; }
        long SQSize { get; set; }
        DateTime StartDate { get; set; }
        string TaxGroup { get; set; }
        bool IsExtinct { get; set; }
        /// <summary>
        /// These three flags are ints, not bools, while IsExtinct is a bool, so they are compared
        /// as numbers.
        /// </summary>
        int IsGlobalPOSReturnAllowed { get; }
        int IsSalesPersonManaged { get; }
        int IsCentrallyManaged { get; }
        string PriceType { get; set; }
        /// <summary>
        /// Nullable here, whereas MyStoreInfo.PriceFactor reports 0 in place of null.
        /// </summary>
        decimal? PriceFactor { get; set; }
    }
}
