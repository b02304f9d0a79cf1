/*
 * Feeds a lookup dialog with replenishment sources. The constructor resolves the data-access
 * object and keeps a site type, which picks the filter GetData uses. GetData fetches sources that
 * are not extinct and do not strictly follow a transit route, sorted by name. It can add a leading
 * Selected checkbox column, then marks each column with a caption, visibility and width for
 * display.
 */
namespace IXLEDEX.MyStore.Business
{
	using System;
	using System.Data;
	using VeldeBex;
	using VeldeBex.Core;
	using VeldeBex.Types.Lookup;
	using NPOS.Types.MyStore;
	using Microsoft.Practices.Unity;

	#region ReplenishmentSource Lookup
	///<summary>
	/// Lookup to get replenishment source details
	///</summary>
	public class ReplenishmentSourceLookupReader : ILookupReader
	{
		private IMyStoreDataAccess _DAL;
        /// <summary>
        /// Only the exact value "C" changes the query; any other value, including this empty
        /// default, takes the broader filter.
        /// </summary>
        private string _siteType = "";

        #region Constructor
		public ReplenishmentSourceLookupReader(string sitetype)
		{
			_DAL = VeldeBex.Unity.Instance.Resolve<NPOS.Types.MyStore.IMyStoreDataAccess>();
            _siteType = sitetype;
		}
        #endregion

        #region ILookup Members
        public int LookupFormHeight
		{
			get	{return 400; }
		}

		public int LookupFormWidth
		{
			get	{return 550; }
		}

		public string DisplayName
		{
			get { return "Replenishment Source Lookup";}
		}

		public DataSet GetData()
		{
			// The plain lookup has no selection column.
			return GetData(false);
		}

		public DataSet GetData(bool withSelection)
		{
			// Fetching replenishment sources
			DataSet ds = new DataSet();

            // For "C" the filter also keeps only sources whose sitetype contains "CM".
            if (_siteType == "C")
            {
                ds = _DAL.GetReplenishmentSources(
                    new ColumnList(
                    new string[] { "StoreReplnSourceId", "StoreReplnSourceName", "TaxGroup", "TradeGroupId", "TradeGroup" }),
                    new FilterCriteria("IsExtinct = 0 and StrictlyFollowTransitRoute = 0 and sitetype like '%CM%'"),
                    new SortOrder(new string[] { "StoreReplnSourceName" }));
            }
            else
            {
                ds = _DAL.GetReplenishmentSources(
                     new ColumnList(
                     new string[] { "StoreReplnSourceId", "StoreReplnSourceName", "TaxGroup", "TradeGroupId", "TradeGroup" }),
                     new FilterCriteria("IsExtinct = 0 and StrictlyFollowTransitRoute = 0"),
                     new SortOrder(new string[] { "StoreReplnSourceName" }));
            }


		    // Add Selected column for the dialog to set here
			if(withSelection)
			{
				DataColumn dc  = new DataColumn("Selected",typeof(System.Boolean));
				dc.DefaultValue = 0;

				ds.Tables[0].Columns.Add(dc);

				// Moving the column to position 0 makes the checkbox the first column shown.
				ds.Tables[0].Columns["Selected"].SetOrdinal(0);
			}

            Utilities.AddColumnProperty(ds.Tables[0],"StoreReplnSourceId",ExtendedColumnProperties.Caption,"Id");
			Utilities.AddColumnProperty(ds.Tables[0],"StoreReplnSourceName",ExtendedColumnProperties.Caption,"Name");
            Utilities.AddColumnProperty(ds.Tables[0], "TaxGroup", ExtendedColumnProperties.Caption, "Tax Group");

			// Id and TradeGroupId are fetched but hidden, so the rows still carry them for the
			// caller while the grid shows only name and tax group.
			Utilities.AddColumnProperty(ds.Tables[0],"StoreReplnSourceId",ExtendedColumnProperties.Visible,false);
			Utilities.AddColumnProperty(ds.Tables[0],"StoreReplnSourceName",ExtendedColumnProperties.Visible,true);
            Utilities.AddColumnProperty(ds.Tables[0], "TaxGroup", ExtendedColumnProperties.Visible, true);
			Utilities.AddColumnProperty(ds.Tables[0],"TradeGroupId",ExtendedColumnProperties.Visible,false);

            // Name and Tax Group each take half the width, 50 + 50 = 100 percent.
            Utilities.AddColumnProperty(ds.Tables[0], "StoreReplnSourceName", ExtendedColumnProperties.WidthInPercentage, 50);
            Utilities.AddColumnProperty(ds.Tables[0], "TaxGroup", ExtendedColumnProperties.WidthInPercentage, 50);
			
			return ds;
		}
		#endregion
	} // End of Main Class
	#endregion
}
