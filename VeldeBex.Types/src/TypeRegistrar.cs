/*
 * Registers container mappings described by database rows instead of code.
 * RegisterTypesFromDatabase filters the type view by application name and machine name and loads
 * the rows into a shared typed dataset. It registers those rows, then merges rows from the custom
 * type view into the same table and registers the whole table a second time. RegisterTypes turns
 * each row into one Unity registration, choosing the lifetime manager and overload from the row's
 * columns.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Core;

namespace VeldeBex.Types
{
	public static class TypeRegistrar
	{
		/// <summary>
		/// Created once by the static constructor and reused by every call, so repeated calls load
		/// into the same dataset.
		/// </summary>
		private static TypeRegistration typesDatabase;

		static TypeRegistrar()
		{
			typesDatabase = new TypeRegistration();
		}

		public static void RegisterTypesFromDatabase(string applicationName)
		{
			// Both an application name and a connection string are required before any query runs.
			if (string.IsNullOrEmpty(applicationName))
				throw new BLLException ("Application name not supplied.");
			if (string.IsNullOrEmpty(AppContext.ConnectionString))
				throw new BLLException("Connection string not specified. Please configure the database first.");

			Database objDatabase;
			if (AppContext.AppDatabaseType == AppContext.DBTypes.Oracle)
				objDatabase = new DataAccessBaseOracle().POSDB;
			else
				objDatabase = new DataAccessBaseSQL().POSDB;

			// Quotes are doubled before the name is placed in the LIKE pattern, so "Joe's" becomes
			// '%Joe''s%'.
			string safeApplicationName = applicationName.Replace("'", "''");

			string query = "";
			// Rows must be active, contain the application name anywhere in Applications, and not
			// contain this machine's name in Exceptions. A null Exceptions is replaced by a fixed
			// literal so that NOT LIKE yields true instead of unknown. Example: app "POS" on
			// machine "TILL01" keeps a row with Applications "POS,BACK" and drops one whose
			// Exceptions holds "TILL01".
			if (AppContext.AppDatabaseType.ToString().ToUpper() == "ORACLE")
				query = string.Format("SELECT * FROM v_MDType WHERE Active = 1 AND Applications LIKE '%{0}%' AND NVL(Exceptions, '-14-') NOT LIKE '%{1}%'", safeApplicationName, System.Environment.MachineName);
			else
				query = string.Format("SELECT * FROM v_MDType WHERE Active = 1 AND Applications LIKE '%{0}%' AND ISNULL(Exceptions, '-14-') NOT LIKE '%{1}%'", safeApplicationName, System.Environment.MachineName);

			Logger.LogToFile("query: " + query);

			// Fills the typed table named v_MDType inside the shared dataset.
			objDatabase.LoadDataSet(CommandType.Text, query, typesDatabase, new string[] { "v_MDType" });

			Logger.LogToFile("v_MDType dataset loaded"); 

			Logger.LogToFile("Registering Types...");

			RegisterTypes(typesDatabase.v_MDType);

			Logger.LogToFile("Registered"); 

			if (AppContext.AppDatabaseType.ToString().ToUpper() == "ORACLE")
				query = string.Format("SELECT * FROM v_CustomType WHERE Active = 1 AND Applications LIKE '%{0}%' AND NVL(Exceptions, '-14-') NOT LIKE '%{1}%'", safeApplicationName, System.Environment.MachineName);
			else
				query = string.Format("SELECT * FROM v_CustomType WHERE Active = 1 AND Applications LIKE '%{0}%' AND ISNULL(Exceptions, '-14-') NOT LIKE '%{1}%'", safeApplicationName, System.Environment.MachineName);

			Logger.LogToFile("Custom Patch query: " + query);

			DataSet dsCusCustomTypes = objDatabase.ExecuteDataSet(CommandType.Text, query);

			Logger.LogToFile("query executed"); 

			// Custom rows are merged into the same table, and columns absent from its schema are
			// ignored. The table is then registered again in full, and in Unity a later
			// registration for the same type and name replaces the earlier one.
			typesDatabase.v_MDType.Merge(dsCusCustomTypes.Tables[0], false, MissingSchemaAction.Ignore);

			// Added To Register patch types
			RegisterTypes(typesDatabase.v_MDType);
		}

		/// <summary>
		/// Takes one row at a time from the table and performs one registration per row.
		/// </summary>
		private static void RegisterTypes(TypeRegistration.v_MDTypeDataTable dtTypes)
		{
			string interfaceQualifiedName = "";
			string concreteQualifiedName = "";
			string registeredName;
			foreach (TypeRegistration.v_MDTypeRow dr in dtTypes.Rows)
			{
				interfaceQualifiedName = "";
				concreteQualifiedName = "";

				// An interface type without its assembly stops the whole run. This happens outside
				// the try, so ThrowOnFailure does not apply to it.
				if (!dr.IsInterfaceTypeNull())
				{
					if (!dr.IsInterfaceAssemblyNull())
						interfaceQualifiedName = dr.InterfaceType + ", " + dr.InterfaceAssembly;
					else
						throw new Exception(string.Format("Interface assembly is not provided for {0}.", dr.InterfaceType));
				}

				concreteQualifiedName = dr.ConcreteType + ", " + dr.ConcreteAssembly;

				// Defaults to 1, so an error raised before the row's own value is read is still
				// rethrown.
				int throwOnFailure = 1;

				try
				{
					registeredName = (dr.IsRegisteredNameNull() ? "" : dr.RegisteredName);
					throwOnFailure = dr.ThrowOnFailure;

					Microsoft.Practices.Unity.LifetimeManager selectedTimeManager = null;

					// "TRANSIENT" and any unrecognised value leave the manager null, which selects
					// the overloads without a lifetime manager. For example, "PerThread" is
					// upper-cased to "PERTHREAD" and gets a PerThreadLifetimeManager.
					switch (dr.LifeTimeManager.ToUpper())
					{
						case "TRANSIENT":
							selectedTimeManager = null;
							break;
						case "CONTAINERCONTROLLED":
							selectedTimeManager = new ContainerControlledLifetimeManager();
							break;
						case "HIERARCHICAL":
							selectedTimeManager = new HierarchicalLifetimeManager();
							break;
						case "PERRESOLVE":
							selectedTimeManager = new PerResolveLifetimeManager();
							break;
						case "PERTHREAD":
							selectedTimeManager = new PerThreadLifetimeManager();
							break;
						case "EXTERNALLYCONTROLLED":
							selectedTimeManager = new ExternallyControlledLifetimeManager();
							break;
					}


					// Four overloads cover interface or concrete-only registration, each with or
					// without a name.
					if (!string.IsNullOrEmpty(interfaceQualifiedName))
					{
						if (string.IsNullOrEmpty(registeredName))
						{
							if (selectedTimeManager == null)
								Unity.Instance.RegisterType(Type.GetType(interfaceQualifiedName), Type.GetType(concreteQualifiedName));
							else
								Unity.Instance.RegisterType(Type.GetType(interfaceQualifiedName), Type.GetType(concreteQualifiedName), selectedTimeManager);
						}
						else
						{
							if (selectedTimeManager == null)
								Unity.Instance.RegisterType(Type.GetType(interfaceQualifiedName), Type.GetType(concreteQualifiedName), registeredName);
							else
								Unity.Instance.RegisterType(Type.GetType(interfaceQualifiedName), Type.GetType(concreteQualifiedName), registeredName, selectedTimeManager);
						}
					}
					else
					{
						if (string.IsNullOrEmpty(registeredName))
						{
							if (selectedTimeManager == null)
								Unity.Instance.RegisterType(Type.GetType(concreteQualifiedName));
							else
								Unity.Instance.RegisterType(Type.GetType(concreteQualifiedName), selectedTimeManager);
						}
						else
						{
							if (selectedTimeManager == null)
								Unity.Instance.RegisterType(Type.GetType(concreteQualifiedName), registeredName);
							else
								Unity.Instance.RegisterType(Type.GetType(concreteQualifiedName), registeredName, selectedTimeManager);
						}
					}
				}
				catch (Exception ex)
				{
					string strMsg = string.Format("Error while registering {0}. \n\nReason:\n\n {1}", concreteQualifiedName, ex.Message);
					Logger.LogToFile(strMsg);
					Logger.LogError(ex);

					// With ThrowOnFailure equal to 1 the error is wrapped and rethrown. Any other
					// value only logs it and moves on to the next row.
					if (throwOnFailure == 1)
						throw new Exception(strMsg, ex);
				}
			}
		}
	}
}
