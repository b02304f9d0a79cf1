using System;
using VeldeBex.Core;
using System.Data;
using Microsoft.Practices.Unity;
using VeldeBex;
using NPOS.Types.Discount;
using VeldeBex.Types.Lookup;

namespace IXLEDEX.Discount.Business
{
    /// <summary>
    /// Manages the data retrieval for discount lookup.
    /// </summary>
    public class DiscountLookupReader : ILookupReader
    {
        #region Declarations

        IDiscountDataAccess _DAL = null;
        private string _documentType = null;
        private string[] _applicableAt = null;

        public DiscountLookupReader(string documentType, string[] applicableAt)
        {
            _DAL = Unity.Instance.Resolve<IDiscountDataAccess>();
            _documentType = documentType;
            _applicableAt = applicableAt;
        }

        #endregion

        /// <summary>
        /// Gets the height of the lookup form.
        ///  </summary>
        public int LookupFormHeight
        {
            get { return 400; }
        }

        /// <summary>
        /// Gets the width of the lookup form.
        /// </summary>
        public int LookupFormWidth
        {
            get { return 550; }
        }

        /// <summary>
        /// Gets the display name for the lookup form's caption bar.
        /// </summary>
        public string DisplayName
        {
            get { return "Discount Lookup"; }
        }

        /// <summary>
        /// Gets a dataset containing lookup data and the appropriate property
        /// settings for the DataGridView control.
        /// </summary>
        public DataSet GetData()
        {
            return GetData(false);
        }


        /// <summary>
        /// Gets a dataset containing lookup data and the appropriate property
        /// settings for the DataGridView control.
        /// </summary>
        /// <param name="withSelection">An indicator that determines if a Selection column is added as a first column. </param>
        public DataSet GetData(bool withSelection)
        {
            DataSet ds = new DataSet();

            string vfilter = "(";

            // The list builds a SQL IN list such as ('I','B'). A null array throws here.
            foreach (string item in _applicableAt)
                vfilter += "'" + EscapeSqlLiteral(item) + "',";

            // With an empty array vfilter stays "(", so the filter ends "in (" and the query is
            // invalid. Callers must pass at least one level.
            if (vfilter.Length > 1)
                vfilter = vfilter.Remove(vfilter.LastIndexOf(',')) + ")";

            //fetch data and add extended properties
            ds = _DAL.GetDiscounts
                (
                    new ColumnList("DiscountId", "DiscountName", "Factor", "Basis", "BasisDisplay"),
                    new FilterCriteria("IsExtinct = 0 and AppliesTo ='" + EscapeSqlLiteral(_documentType) + "' and ApplicableAt in " + vfilter),
                    new SortOrder("DiscountName")
                );

            if (withSelection)
            {
                // New rows default to unselected. Moving the column to ordinal 0 puts it first in
                // the grid.
                DataColumn dc = new DataColumn("Selected", typeof(Boolean));
                dc.DefaultValue = false;

                ds.Tables[0].Columns.Add(dc);
                ds.Tables[0].Columns["Selected"].SetOrdinal(0);
            }

            VeldeBex.Utilities.AddColumnProperty(ds.Tables[0], "DiscountName", ExtendedColumnProperties.Caption, "Name");
            VeldeBex.Utilities.AddColumnProperty(ds.Tables[0], "Factor", ExtendedColumnProperties.Caption, "Factor");
            VeldeBex.Utilities.AddColumnProperty(ds.Tables[0], "BasisDisplay", ExtendedColumnProperties.Caption, "Basis");
            // DiscountId and Basis are fetched for use by the caller but hidden from the user. The
            // visible widths add up to 100 percent: 50, 20 and 30.
            VeldeBex.Utilities.AddColumnProperty(ds.Tables[0], "DiscountId", ExtendedColumnProperties.Visible, false);
            VeldeBex.Utilities.AddColumnProperty(ds.Tables[0], "Basis", ExtendedColumnProperties.Visible, false);

            VeldeBex.Utilities.AddColumnProperty(ds.Tables[0], "DiscountName", ExtendedColumnProperties.WidthInPercentage, 50);
            VeldeBex.Utilities.AddColumnProperty(ds.Tables[0], "Factor", ExtendedColumnProperties.WidthInPercentage, 20);
            VeldeBex.Utilities.AddColumnProperty(ds.Tables[0], "BasisDisplay", ExtendedColumnProperties.WidthInPercentage, 30);

            return ds;
        }

        private static string EscapeSqlLiteral(string value)
        {
            // Doubling single quotes keeps a value inside its SQL string literal. For example,
            // O'Neil becomes O''Neil.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
