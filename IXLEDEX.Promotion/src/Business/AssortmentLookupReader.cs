/*
 * Builds the data for an assortment lookup limited to one promo master id, and describes how the
 * lookup form should lay it out. The constructor pulls an IPromotionDataAccess from the Unity
 * container and stores the id. GetData asks that data access for each assortment's id and name,
 * sorted by name. It can put a Selected checkbox column first, then it tags each column with a
 * caption, visibility and a width share.
 */
using System;
using System.Data;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Types.Lookup;

using Microsoft.Practices.Unity;

using NPOS.Types.Promotion;


// do not place any using for promotion dal

namespace IXLEDEX.Promotion.Business
{
    public class AssortmentLookupReader: ILookupReader
    {
        private IPromotionDataAccess _DAL;
        private string _promoMasterId = string.Empty;

        public AssortmentLookupReader(string promoMasterId)
        {
            // Resolved once per reader, so every GetData call on this instance uses the same data
            // access object.
            _DAL = VeldeBex.Unity.Instance.Resolve<NPOS.Types.Promotion.IPromotionDataAccess>();
            this._promoMasterId = promoMasterId;
        }

        public int LookupFormHeight {
            get {
                return (400);
            }
        }

        public int LookupFormWidth {
            get {
                return (500); 
            }
        }

        public string DisplayName
        {
            get
            {
                return ("Assortment Lookup");
            }
        }

        public DataSet GetData()
        {
            return this.GetData(false);
        }

        public DataSet GetData(bool withSelection)
        {
            DataSet ds = new DataSet();

            // Single quotes are doubled so the id stays inside the quoted literal, for example
            // O'Brien becomes 'O''Brien'; a null id gives PromoMasterId = ''.
            ds = _DAL.GetAssortments(new ColumnList("AssortmentId", "AssortmentName"),
                                     new FilterCriteria("PromoMasterId ='" + (_promoMasterId ?? string.Empty).Replace("'", "''") + "'"),
                                     new SortOrder("AssortmentName"));

            // The column is moved to ordinal 0 so the checkbox comes before the id and name
            // columns.
            if (withSelection)
            {
                DataColumn dc = new DataColumn("Selected", typeof(Boolean));
                dc.DefaultValue = 0;
                ds.Tables[0].Columns.Add(dc);
                ds.Tables[0].Columns["Selected"].SetOrdinal(0);
            }

            // Assumes the call above returned at least one table; the Id and Name width shares of
            // 30 and 70 make up 100 percent.
            Utilities.AddColumnProperty(ds.Tables[0], "AssortmentId", ExtendedColumnProperties.Caption, "Id");
            Utilities.AddColumnProperty(ds.Tables[0], "AssortmentName", ExtendedColumnProperties.Caption, "Name");

            Utilities.AddColumnProperty(ds.Tables[0], "AssortmentId", ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(ds.Tables[0], "AssortmentName", ExtendedColumnProperties.Visible, true);

            Utilities.AddColumnProperty(ds.Tables[0], "AssortmentId", ExtendedColumnProperties.WidthInPercentage, 30);
            Utilities.AddColumnProperty(ds.Tables[0], "AssortmentName", ExtendedColumnProperties.WidthInPercentage, 70);

            return (ds);
        }
    }
}
