using System;
using VeldeBex;
using VeldeBex.Types.Security;
using VeldeBex.Types.Lookup;
using VeldeBex.Core;
using System.Data;
using System.Security.Principal;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Microsoft.Practices.Unity;
using SortOrder = VeldeBex.Core.SortOrder;


namespace VeldeBex.Security.Business
{
	/// <summary>
	/// Supplies the city list for a lookup view, sorted by city name, with captions, widths and
	/// visibility set on each column.
	/// </summary>
	public class CityLookupReader : ILookupReader
	{
		private IAppUserDataAccess _DAL;

		public CityLookupReader()
		{
			// The data access object is resolved from the Unity container once, when the reader is
			// built.
			_DAL = VeldeBex.Unity.Instance.Resolve<IAppUserDataAccess>();;
		}


		/// <summary>
		/// The default form height for a lookup view of this type.
		/// </summary>
		public int LookupFormHeight
		{
			get
			{
				return 400;
			}
		}

		/// <summary>
		/// The default form width for a lookup view of this type.
		/// </summary>
		public int LookupFormWidth
		{
			get
			{
				return 550;
			}
		}

		/// <summary>
		/// A description of the lists contents.
		/// </summary>
		public string DisplayName
		{
			get
			{
				return "City Lookup";
			}
		}

		/// <summary>
		/// Gets the data for a lookup view of this type.
		/// </summary>
		/// <returns>One view has only one resultset and thus only one DataTable.</returns>
		public DataSet GetData()
		{
			return GetData(false);
		}

		/// <summary>
		/// Gets the data for a lookup view of this type.
		/// </summary>
		/// <param name="withSelection">Add a 'select' column to the result set.</param>
		/// <returns>One view has only one resultset and thus only one DataTable.</returns>
		public DataSet GetData(bool withSelection)
		{
			DataSet dsLookup;
			// With selection, the query itself adds a leading column set to 0 for every row, so
			// the selection column comes back from the database rather than being added here.
			if (withSelection)
				dsLookup = _DAL.GetCities(new ColumnList("0 as " + Constants.ColumnName.Selected + ", CityId, City, District, State, Country"),	null, new SortOrder("City"));
			else
				dsLookup = _DAL.GetCities(new ColumnList("CityId, City, District, State, Country"),	null, new SortOrder("City"));



			// The table holds one result set, so only Tables[0] is decorated; the column names
			// here must match those in the column lists above.
			Utilities.AddColumnProperty(dsLookup.Tables[0], "CityId", ExtendedColumnProperties.Caption, "Id");
			Utilities.AddColumnProperty(dsLookup.Tables[0], "City", ExtendedColumnProperties.Caption, "City");
			Utilities.AddColumnProperty(dsLookup.Tables[0], "District", ExtendedColumnProperties.Caption, "District");
			Utilities.AddColumnProperty(dsLookup.Tables[0], "State", ExtendedColumnProperties.Caption, "State");
			Utilities.AddColumnProperty(dsLookup.Tables[0], "Country", ExtendedColumnProperties.Caption, "Country");
			// The visible columns' widths add up to 100 percent, and CityId is left out because it
			// is hidden.
			Utilities.AddColumnProperty(dsLookup.Tables[0], "City", ExtendedColumnProperties.WidthInPercentage, 40);
			Utilities.AddColumnProperty(dsLookup.Tables[0], "District", ExtendedColumnProperties.WidthInPercentage, 20);
			Utilities.AddColumnProperty(dsLookup.Tables[0], "State", ExtendedColumnProperties.WidthInPercentage, 20);
			Utilities.AddColumnProperty(dsLookup.Tables[0], "Country", ExtendedColumnProperties.WidthInPercentage, 20);
			// CityId stays in the table so a selected row can be mapped back to its key, but it is
			// not shown.
			Utilities.AddColumnProperty(dsLookup.Tables[0], "CityId", ExtendedColumnProperties.Visible, false);
			Utilities.AddColumnProperty(dsLookup.Tables[0], "City", ExtendedColumnProperties.Visible, true);
			Utilities.AddColumnProperty(dsLookup.Tables[0], "District", ExtendedColumnProperties.Visible, true);
			Utilities.AddColumnProperty(dsLookup.Tables[0], "State", ExtendedColumnProperties.Visible, true);
			Utilities.AddColumnProperty(dsLookup.Tables[0], "Country", ExtendedColumnProperties.Visible, true);

			return dsLookup;
		}



	} // End Class

	/// <summary>
	/// Supplies the list of active users for a lookup view, sorted by user name; only rows with
	/// ISActive = 1 are returned.
	/// </summary>
	public class AppUserLookupReader : ILookupReader
	{
		private IAppUserDataAccess _DAL;

		public AppUserLookupReader()
		{
			_DAL = VeldeBex.Unity.Instance.Resolve<IAppUserDataAccess>();;
		}


		/// <summary>
		/// The default form height for a lookup view of this type.
		/// </summary>
		public int LookupFormHeight
		{
			get
			{
				return 400;
			}
		}

		/// <summary>
		/// The default form width for a lookup view of this type.
		/// </summary>
		public int LookupFormWidth
		{
			get
			{
				return 450;
			}
		}

		/// <summary>
		/// A description of the lists contents.
		/// </summary>
		public string DisplayName
		{
			get
			{
				return "Role Lookup";
			}
		}

		/// <summary>
		/// Gets the data for a lookup view of this type.
		/// </summary>
		/// <returns>One view has only one resultset and thus only one DataTable.</returns>
		public DataSet GetData()
		{
			return GetData(false);
		}

		/// <summary>
		/// Gets the data for a lookup view of this type.
		/// </summary>
		/// <param name="withSelection">Add a 'select' column to the result set.</param>
		/// <returns>One view has only one resultset and thus only one DataTable.</returns>
		public DataSet GetData(bool withSelection)
		{
			// Unlike the city and policy lookups, the query never includes the selection column;
			// it is added afterwards when asked for.
			DataSet dsLookup = _DAL.GetUsers(new ColumnList("UserId, UserName", "FullName"),	new FilterCriteria("ISActive = 1"), new SortOrder("UserName"));
			if (withSelection)
			{
				// The selection column is Boolean; the default of 0 is converted when assigned, so
				// every row starts unselected.
				DataColumn dCol = new DataColumn(Constants.ColumnName.Selected, typeof(System.Boolean));
				dCol.DefaultValue = 0;
				dsLookup.Tables[0].Columns.Add(dCol);
				// Moving the column to ordinal 0 puts it first, as in the lookups whose query adds
				// the column at the front.
				dsLookup.Tables[0].Columns[Constants.ColumnName.Selected].SetOrdinal(0);
			}

			Utilities.AddColumnProperty(dsLookup.Tables[0], "UserId", ExtendedColumnProperties.Caption, "Id");
			Utilities.AddColumnProperty(dsLookup.Tables[0], "UserName", ExtendedColumnProperties.Caption, "User Name");
			Utilities.AddColumnProperty(dsLookup.Tables[0], "FullName", ExtendedColumnProperties.Caption, "Full Name");
			Utilities.AddColumnProperty(dsLookup.Tables[0], "UserName", ExtendedColumnProperties.WidthInPercentage, 50);
			Utilities.AddColumnProperty(dsLookup.Tables[0], "FullName", ExtendedColumnProperties.WidthInPercentage, 50);
			// UserId is kept for mapping a selected row back to its key but is hidden; the two
			// shown columns split the width 50/50.
			Utilities.AddColumnProperty(dsLookup.Tables[0], "UserId", ExtendedColumnProperties.Visible, false);
			Utilities.AddColumnProperty(dsLookup.Tables[0], "UserName", ExtendedColumnProperties.Visible, true);
			Utilities.AddColumnProperty(dsLookup.Tables[0], "FullName", ExtendedColumnProperties.Visible, true);

			return dsLookup;
		}



	} // End Class
} // End Namespace
