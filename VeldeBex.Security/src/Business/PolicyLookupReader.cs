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
	/// Supplies the local policies for a lookup view, sorted by name.
	/// </summary>
	public class PolicyLookupReader : ILookupReader
	{
        private ILocalPolicyDataAccess _DAL;
        private ILocalPolicy _policy;  

		public PolicyLookupReader()
		{
            _DAL = VeldeBex.Unity.Instance.Resolve<ILocalPolicyDataAccess>();;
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
				return "Policy Lookup";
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
			// With selection, the query adds a leading column set to 0 for each row.
			if (withSelection)
				dsLookup = _DAL.GetLocalPolicies(new ColumnList("0 as " + Constants.ColumnName.Selected + ", LocalPolicyId, LocalPolicyName"),
																	null, new SortOrder("LocalPolicyName"));
			else
				dsLookup = _DAL.GetLocalPolicies(new ColumnList("LocalPolicyId, LocalPolicyName"),
																	null, new SortOrder("LocalPolicyName"));

			Utilities.AddColumnProperty(dsLookup.Tables[0], "LocalPolicyId", ExtendedColumnProperties.Caption, "Id");
			Utilities.AddColumnProperty(dsLookup.Tables[0], "LocalPolicyName", ExtendedColumnProperties.Caption, "Policy Name");
			// The name is the only visible column, so it takes the full width; the id is hidden
			// but kept to identify the chosen row.
			Utilities.AddColumnProperty(dsLookup.Tables[0], "LocalPolicyName", ExtendedColumnProperties.WidthInPercentage, 100);
			Utilities.AddColumnProperty(dsLookup.Tables[0], "LocalPolicyId", ExtendedColumnProperties.Visible, false);
			Utilities.AddColumnProperty(dsLookup.Tables[0], "LocalPolicyName", ExtendedColumnProperties.Visible, true);

			return dsLookup;
		}


	} // End Class
} // End Namespace
