/*
 * Loads one city record by name through the registered user data access and exposes it as a
 * read-only object. Get builds the filter, takes the first matching row and marks the result as
 * having a value, while Reset_Values supplies the blank defaults.
 */
using System;
using System.Data;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Types.Security;

namespace VeldeBex.Types
{
	public class CityInfo : InfoObjectBase
	{
		private int _cityId;
		private string _cityName;
		private string _district;
		private string _state;
		private string _country;
		private string _std;

		/// <summary>
		/// Private so that instances are created only by Get, which fills the fields directly.
		/// </summary>
		private CityInfo()
		{
		}

		public int CityId
		{
			get { return _cityId; }
		}

		public string CityName
		{
			get { return _cityName; }
		}

		public string District
		{
			get { return _district; }
		}

		public string State
		{
			get { return _state; }
		}

		public string Country
		{
			get { return _country; }
		}

		public string STD
		{
			get { return _std; }
		}

		internal void SetHasValue(bool value)
		{
			base.HasValue = value;
		}

		/// <summary>
		/// Blank defaults: zero for the id and empty strings for every text field.
		/// </summary>
		protected override void Reset_Values()
		{
			_cityId = 0;
			_cityName = "";
			_district = "";
			_state = "";
			_country = "";
			_std = "";
		}

		public static CityInfo Get(string cityName)
		{
			CityInfo city = new CityInfo();
			// A null or empty name returns a fresh instance without any database call.
			if (string.IsNullOrEmpty(cityName))
				return city;

			IAppUserDataAccess dataAccess = Unity.Instance.Resolve<IAppUserDataAccess>();
			// Single quotes are doubled for the SQL literal, so "O'Hara" becomes the filter City =
			// 'O''Hara'.
			DataSet dsCities = dataAccess.GetCities(
				new ColumnList(new string[] { "CityId", "City", "District", "State", "Country", "STD" }),
				new FilterCriteria("City = '" + cityName.Replace("'", "''") + "'"),
				null);

			// Only the first matching row is used. With no rows, the instance created at the top
			// is returned unchanged.
			if (dsCities.Tables[0].Rows.Count > 0)
			{
				DataRow row = dsCities.Tables[0].Rows[0];
				city = new CityInfo();
				city._cityId = DBValueToCLRConverter.ToInt(row["CityId"], 0);
				city._cityName = DBValueToCLRConverter.ToString(row["City"], "");
				city._district = DBValueToCLRConverter.ToString(row["District"], "");
				city._state = DBValueToCLRConverter.ToString(row["State"], "");
				city._country = DBValueToCLRConverter.ToString(row["Country"], "");
				city._std = DBValueToCLRConverter.ToString(row["STD"], "");
				city.HasValue = true;
			}

			return city;
		}
	}
}
