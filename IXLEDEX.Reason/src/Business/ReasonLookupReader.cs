/*
 * Supplies a lookup form with the active reasons of one type, using the reason data access
 * resolved when the reader is constructed. GetData returns one table of ids and names, optionally
 * led by a selection column, and tags its columns with caption, visibility and width properties
 * for display.
 */
namespace IXLEDEX.Reason.Business
{
    using System;
    using Microsoft.Practices.Unity;
    using System.Data;
    using NPOS.Types.Reason;
    using VeldeBex.Types.Lookup;
    using VeldeBex.Core;

    /// <summary>
    /// Concrete implementation of <see cref="ILookupReader"/> for Reason.
    /// </summary>
    public class ReasonLookupReader : ILookupReader
    {
        private IReasonDataAccess _DAL;
        private string _reasonType;
        public ReasonLookupReader(string type)
        {
            _DAL = VeldeBex.Unity.Instance.Resolve<IReasonDataAccess>();
            _reasonType = type;
        }

        public int LookupFormHeight
        {
            get { return 300; }
        }

        public int LookupFormWidth
        {
            get { return 400; }
        }

        public string DisplayName
        {
            get { return "Reason Lookup"; }
        }

        public DataSet GetData()
        {
            return GetData(false);
        }

        public DataSet GetData(bool withSelection)
        {
            DataSet ds = new DataSet();
            // Only reasons of the constructor's type with IsExtinct = 0 are fetched, sorted by
            // name; quotes in the type are doubled, so a'b is matched as 'a''b', and a null type
            // is matched as an empty string.
            ds = _DAL.GetReasons(
                new ColumnList(new string[] { "ReasonId", "Reason" }),
                new FilterCriteria("TYPE = '" + (_reasonType ?? string.Empty).Replace("'", "''") + "' and IsExtinct = 0"),
                new SortOrder(new string[] { "Reason" }));

            if (withSelection)
            {
                DataColumn selCol = new DataColumn("Selected", typeof(Boolean));
                selCol.DefaultValue = 0;
                ds.Tables[0].Columns.Add(selCol);
                // Moves the Selected column to ordinal 0 so it comes before ReasonId and Reason.
                ds.Tables[0].Columns["Selected"].SetOrdinal(0);
            }

            VeldeBex.Utilities.AddColumnProperty(ds.Tables[0], "ReasonId", VeldeBex.ExtendedColumnProperties.Caption, "Id");
            VeldeBex.Utilities.AddColumnProperty(ds.Tables[0], "Reason", VeldeBex.ExtendedColumnProperties.Caption, "Name");

            // The id stays hidden while the name is shown and, by the width setting below, takes
            // the full width.
            VeldeBex.Utilities.AddColumnProperty(ds.Tables[0], "ReasonId", VeldeBex.ExtendedColumnProperties.Visible, false);
            VeldeBex.Utilities.AddColumnProperty(ds.Tables[0], "Reason", VeldeBex.ExtendedColumnProperties.Visible, true);

            VeldeBex.Utilities.AddColumnProperty(ds.Tables[0], "Reason", VeldeBex.ExtendedColumnProperties.WidthInPercentage, 100);

            return ds;
        }
    }
}
