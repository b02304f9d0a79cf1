/*
 * Fills the shared Unity container with the application's fixed set of type mappings.
 * RegisterTypes first maps business interfaces, presentation classes, named views and named lookup
 * readers. It then maps the data access interfaces to either the Oracle or the SQL
 * implementations, depending on the configured database type. All types are named by
 * assembly-qualified strings, so assemblies are resolved at run time and not at compile time.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.Unity;
using System.Data.SqlClient;

using VeldeBex;
using VeldeBex.Core;

namespace VeldeBex.Types
{
	/// <summary>
	/// The container configured here is what later calls such as CityInfo.Get resolve against, for
	/// example IAppUserDataAccess.
	/// </summary>
	public static class Registrar
	{
		/** <summary>
		* Registers supporting modules (BLL/Data Access Layer) used in POS solution.
		* This will be called individual forms which are being used to access POS solution.
		</summary> **/
		public static void RegisterTypes()
		{
			// Any exception is logged and then rethrown with the bare throw statement, which keeps
			// the original stack trace. A type that cannot be loaded therefore stops startup
			// instead of leaving a partly filled container unnoticed.
			try
			{
				RegisterBusinessTypes();

				// Only the exact Oracle value selects the Oracle branch. Every other database type
				// falls through to the SQL implementations.
				if (AppContext.AppDatabaseType == AppContext.DBTypes.Oracle)
					RegisterDataAccessTypesOracle();
				else
					RegisterDataAccessTypesSQL();
			}
			catch (Exception ex)
			{
				Logger.LogError(ex);
				throw ;
			}
		}

		#region "Register Business Objects"

		/// <summary>
		/// Registers, per module, the business model against its interface, the presentation class,
		/// and the view. The module groups are users, roles, local and master policies, Windows
		/// services, password change, application settings and lists, followed by the lookup
		/// readers.
		/// </summary>
		private static void RegisterBusinessTypes()
		{
			Logger.LogToFile("Registering AppUser business...");
			// Passing true to Type.GetType makes it throw when the type or its assembly cannot be
			// found, so a missing module fails here instead of yielding a null mapping.
			Unity.Instance.RegisterType(Type.GetType("VeldeBex.Types.Security.IAppUser, VeldeBex.Types", true), Type.GetType("VeldeBex.Security.Business.AppUserModel, VeldeBex.Security", true));

			Logger.LogToFile("Registering AppUser presentation...");
			// A single-type registration with no interface, so the presentation is resolved by its
			// own concrete type.
			Unity.Instance.RegisterType(Type.GetType("VeldeBex.Security.UI.WinForm.Presentation.AppUserListPresentation, VeldeBex.Security.UI.WinForm", true));

			Logger.LogToFile("Registering AppUser view...");
			// Every view is mapped from the same ViewPart base type, so each one needs a distinct
			// name. Callers resolve a view by that string, here "AppUserList".
			Unity.Instance.RegisterType(Type.GetType("VeldeBex.Windows.Forms.Composite.ViewPart, VeldeBex.Windows.Forms", true), Type.GetType("VeldeBex.Security.UI.WinForm.AppUserList, VeldeBex.Security.UI.WinForm", true), "AppUserList");


			Logger.LogToFile("Registering Role business...");
			Unity.Instance.RegisterType(Type.GetType("VeldeBex.Types.Security.ISecurityRole, VeldeBex.Types", true), Type.GetType("VeldeBex.Security.Business.SecurityRoleModel, VeldeBex.Security", true));

			Logger.LogToFile("Registering Role presentation...");
			Unity.Instance.RegisterType(Type.GetType("VeldeBex.Security.UI.WinForm.Presentation.SecurityRoleListPresentation, VeldeBex.Security.UI.WinForm", true));

			Logger.LogToFile("Registering Role view...");
			// Named "SecurityRoleList" alongside the other ViewPart mappings; reusing an existing
			// name would replace that earlier view mapping.
			Unity.Instance.RegisterType(Type.GetType("VeldeBex.Windows.Forms.Composite.ViewPart, VeldeBex.Windows.Forms", true), Type.GetType("VeldeBex.Security.UI.WinForm.SecurityRoleList, VeldeBex.Security.UI.WinForm", true), "SecurityRoleList");


			Logger.LogToFile("Registering Local Policy business...");
			Unity.Instance.RegisterType(Type.GetType("VeldeBex.Types.Security.ILocalPolicy, VeldeBex.Types", true), Type.GetType("VeldeBex.Security.Business.LocalPolicyModel, VeldeBex.Security", true));

			Logger.LogToFile("Registering Local Policy presentation...");
			Unity.Instance.RegisterType(Type.GetType("VeldeBex.Security.UI.WinForm.Presentation.LocalPolicyListPresentation, VeldeBex.Security.UI.WinForm", true));

			Logger.LogToFile("Registering Local Policy view...");
			Unity.Instance.RegisterType(Type.GetType("VeldeBex.Windows.Forms.Composite.ViewPart, VeldeBex.Windows.Forms", true), Type.GetType("VeldeBex.Security.UI.WinForm.LocalPolicyList, VeldeBex.Security.UI.WinForm", true), "LocalPolicyList");


			Logger.LogToFile("Registering Master Policy business...");
			Unity.Instance.RegisterType(Type.GetType("VeldeBex.Types.Security.IMasterPolicy, VeldeBex.Types", true), Type.GetType("VeldeBex.Security.Business.MasterPolicyModel, VeldeBex.Security", true));

			Logger.LogToFile("Registering Master Policy presentation...");
			Unity.Instance.RegisterType(Type.GetType("VeldeBex.Security.UI.WinForm.Presentation.MasterPolicyPresentation, VeldeBex.Security.UI.WinForm", true));

			Logger.LogToFile("Registering Master Policy view...");
			Unity.Instance.RegisterType(Type.GetType("VeldeBex.Windows.Forms.Composite.ViewPart, VeldeBex.Windows.Forms", true), Type.GetType("VeldeBex.Security.UI.WinForm.MasterPolicy, VeldeBex.Security.UI.WinForm", true), "MasterPolicy");


			Logger.LogToFile("Registering WinServiceManager...");
			// Maps the Windows service manager interface to its business model in the separate
			// WinServices assembly.
			Unity.Instance.RegisterType(Type.GetType("VeldeBex.Types.WinServices.IWinServiceManager, VeldeBex.Types", true), Type.GetType("VeldeBex.WinServices.Business.WinServiceManagerModel, VeldeBex.WinServices", true));

			Logger.LogToFile("Registering WinJobPresentation...");
			Unity.Instance.RegisterType(Type.GetType("VeldeBex.WinServices.UI.WinForm.Presentation.WinJobPresentation, VeldeBex.WinServices.UI.WinForm", true));

			Logger.LogToFile("Registering WinJobManager view...");
			// The name used for resolution need not match the class: the WinJobManager view is
			// resolved as "ServiceConfig".
			Unity.Instance.RegisterType(Type.GetType("VeldeBex.Windows.Forms.Composite.ViewPart, VeldeBex.Windows.Forms", true), Type.GetType("VeldeBex.WinServices.UI.WinForm.WinJobManager, VeldeBex.WinServices.UI.WinForm", true), "ServiceConfig");


			Logger.LogToFile("Registering Password presentation...");
			// The password change has a presentation and a view but no business interface mapping
			// in this group.
			Unity.Instance.RegisterType(Type.GetType("VeldeBex.Security.UI.WinForm.Presentation.ChangePasswordPresentation, VeldeBex.Security.UI.WinForm", true));

			Logger.LogToFile("Registering Password view...");
			// Resolved by the upper-case name "PASSWORDCHANGEUI", which callers must match
			// exactly.
			Unity.Instance.RegisterType(Type.GetType("VeldeBex.Windows.Forms.Composite.ViewPart, VeldeBex.Windows.Forms", true), Type.GetType("VeldeBex.Security.UI.WinForm.ChangePasswordUI, VeldeBex.Security.UI.WinForm", true), "PASSWORDCHANGEUI");


			Logger.LogToFile("Registering Application Setting business...");
			// Application settings follow the same three-part pattern: business model,
			// presentation and a view named "AppSettings".
			Unity.Instance.RegisterType(Type.GetType("VeldeBex.Types.AppSettings.IAppSettings, VeldeBex.Types", true), Type.GetType("VeldeBex.AppSettings.Business.AppSettingsModel, VeldeBex.AppSettings", true));

			Logger.LogToFile("Registering Application Setting presentation...");
			Unity.Instance.RegisterType(Type.GetType("VeldeBex.AppSettings.UI.WinForm.Presentation.AppSettingsPresentation, VeldeBex.AppSettings.UI.WinForm", true));

			Logger.LogToFile("Registering Application Setting view...");
			Unity.Instance.RegisterType(Type.GetType("VeldeBex.Windows.Forms.Composite.ViewPart, VeldeBex.Windows.Forms", true), Type.GetType("VeldeBex.AppSettings.UI.WinForm.AppSettings, VeldeBex.AppSettings.UI.WinForm", true), "AppSettings");


			Logger.LogToFile("Registering List business...");
			// List configuration is registered the same way, with its view resolved by the name
			// "Lists".
			Unity.Instance.RegisterType(Type.GetType("VeldeBex.Types.Lists.IListConfig, VeldeBex.Types", true), Type.GetType("VeldeBex.Lists.Business.ListConfigModel, VeldeBex.Lists", true));

			Logger.LogToFile("Registering List presentation...");
			Unity.Instance.RegisterType(Type.GetType("VeldeBex.Lists.UI.WinForm.Presentation.ListConfigListPresentation, VeldeBex.Lists.UI.WinForm", true));

			Logger.LogToFile("Registering List view...");
			Unity.Instance.RegisterType(Type.GetType("VeldeBex.Windows.Forms.Composite.ViewPart, VeldeBex.Windows.Forms", true), Type.GetType("VeldeBex.Lists.UI.WinForm.ListConfigListUI, VeldeBex.Lists.UI.WinForm", true), "Lists");


			Logger.LogToFile("Registering SQLDBManager...");

			Logger.LogToFile("Registering SQLDBManager view...");
			// The database information screen is registered only as a view, named "DatabaseInfo".
			Unity.Instance.RegisterType(Type.GetType("VeldeBex.Windows.Forms.Composite.ViewPart, VeldeBex.Windows.Forms", true), Type.GetType("VeldeBex.SQLDBManager.UI.WinForm.DatabaseInfo, VeldeBex.SQLDBManager.UI.WinForm", true), "DatabaseInfo");


			Logger.LogToFile("Registering PolicyLookup...");
			// Several readers share the ILookupReader interface, so each is registered under its
			// own name, such as "PolicyLookup" or "CityLookup", and is picked by that name when
			// resolved.
			Unity.Instance.RegisterType(Type.GetType("VeldeBex.Types.Lookup.ILookupReader, VeldeBex.Types", true),
				Type.GetType("VeldeBex.Security.Business.PolicyLookupReader, VeldeBex.Security", true), "PolicyLookup");

			Logger.LogToFile("Registering RoleLookup...");
			Unity.Instance.RegisterType(Type.GetType("VeldeBex.Types.Lookup.ILookupReader, VeldeBex.Types", true),
				Type.GetType("VeldeBex.Security.Business.RoleLookupReader, VeldeBex.Security", true), "RoleLookup");

			Logger.LogToFile("Registering AppUserLookupReader...");
			Unity.Instance.RegisterType(Type.GetType("VeldeBex.Types.Lookup.ILookupReader, VeldeBex.Types", true),
				Type.GetType("VeldeBex.Security.Business.AppUserLookupReader, VeldeBex.Security", true), "AppUserLookup");

			Logger.LogToFile("Registering CityLookup...");
			Unity.Instance.RegisterType(Type.GetType("VeldeBex.Types.Lookup.ILookupReader, VeldeBex.Types", true),
				Type.GetType("VeldeBex.Security.Business.CityLookupReader, VeldeBex.Security", true), "CityLookup");

			// The printer and paper size readers come from the Windows Forms assembly rather than
			// the security assembly, but they are registered under the same interface.
			Unity.Instance.RegisterType(Type.GetType("VeldeBex.Types.Lookup.ILookupReader, VeldeBex.Types", true),
				Type.GetType("VeldeBex.Windows.Forms.Printing.PrinterLookupReader, VeldeBex.Windows.Forms", true), "PrinterLookup");

			Unity.Instance.RegisterType(Type.GetType("VeldeBex.Types.Lookup.ILookupReader, VeldeBex.Types", true),
				Type.GetType("VeldeBex.Windows.Forms.Printing.PaperSizeLookupReader, VeldeBex.Windows.Forms", true), "PaperSizeLookup");

		}

		#endregion

		#region "Register Data Access Objects"

		/// <summary>
		/// SQL branch: the same data access interfaces as the Oracle branch, each mapped to a class
		/// in a SQL namespace.
		/// </summary>
		private static void RegisterDataAccessTypesSQL()
		{
			//Register core time server
			Logger.LogToFile("Registering IServerDateTimeProvider...");
			// The server time provider is mapped to the SQL base data access class.
			Unity.Instance.RegisterType(Type.GetType("VeldeBex.Core.IServerDateTimeProvider, VeldeBex", true),
				Type.GetType("VeldeBex.Core.DataAccessBaseSQL, VeldeBex"));

			Logger.LogToFile("Registering IAppUserDataAccess...");
			// This mapping is what CityInfo.Get receives when it resolves IAppUserDataAccess on a
			// SQL installation.
			Unity.Instance.RegisterType(Type.GetType("VeldeBex.Types.Security.IAppUserDataAccess, VeldeBex.Types", true),
				Type.GetType("VeldeBex.Security.DataAccess.SQL.AppUserDataAccess, VeldeBex.Security", true));

			Logger.LogToFile("Registering ISecurityRoleDataAccess...");
			Unity.Instance.RegisterType(Type.GetType("VeldeBex.Types.Security.ISecurityRoleDataAccess, VeldeBex.Types", true),
				Type.GetType("VeldeBex.Security.DataAccess.SQL.SecurityRoleDataAccess, VeldeBex.Security", true));

			Logger.LogToFile("Registering ILocalPolicyDataAccess...");
			Unity.Instance.RegisterType(Type.GetType("VeldeBex.Types.Security.ILocalPolicyDataAccess, VeldeBex.Types", true),
				Type.GetType("VeldeBex.Security.DataAccess.SQL.LocalPolicyDataAccess, VeldeBex.Security", true));

			Logger.LogToFile("Registering IMasterPolicyDataAccess...");
			Unity.Instance.RegisterType(Type.GetType("VeldeBex.Types.Security.IMasterPolicyDataAccess, VeldeBex.Types", true),
				Type.GetType("VeldeBex.Security.DataAccess.SQL.MasterPolicyDataAccess, VeldeBex.Security", true));

			Logger.LogToFile("Registering IAppSettingDataAccess...");
			Unity.Instance.RegisterType(Type.GetType("VeldeBex.Types.AppSettings.IAppSettingDataAccess, VeldeBex.Types", true),
				Type.GetType("VeldeBex.AppSettings.DataAccess.SQL.AppSettingDataAccess, VeldeBex.AppSettings", true));

			Logger.LogToFile("Registering IWinServiceDataAccess...");
			Unity.Instance.RegisterType(Type.GetType("VeldeBex.Types.WinServices.IWinServiceDataAccess, VeldeBex.Types", true),
				Type.GetType("VeldeBex.WinServices.DataAccess.SQL.WinServiceDataAccess, VeldeBex.WinServices", true));

			Logger.LogToFile("Registering IListConfigDataAccess...");
			Unity.Instance.RegisterType(Type.GetType("VeldeBex.Types.Lists.IListConfigDataAccess, VeldeBex.Types", true),
				Type.GetType("VeldeBex.Lists.DataAccess.SQL.ListConfigDataAccess, VeldeBex.Lists", true));
		}

		/// <summary>
		/// Oracle branch: it mirrors the SQL list interface by interface, so a new data access
		/// interface must be added to both methods.
		/// </summary>
		private static void RegisterDataAccessTypesOracle()
		{
			//Register core time server
			Logger.LogToFile("Registering IServerDateTimeProvider...");
			// Here the time provider comes from the Oracle base data access class.
			Unity.Instance.RegisterType(Type.GetType("VeldeBex.Core.IServerDateTimeProvider, VeldeBex", true),
				Type.GetType("VeldeBex.Core.DataAccessBaseOracle, VeldeBex", true));

			Logger.LogToFile("Registering IAppUserDataAccess...");
			// On Oracle installations, the user data access that CityInfo.Get resolves is this
			// Oracle implementation.
			Unity.Instance.RegisterType(Type.GetType("VeldeBex.Types.Security.IAppUserDataAccess, VeldeBex.Types", true),
				Type.GetType("VeldeBex.Security.DataAccess.Oracle.AppUserDataAccess, VeldeBex.Security", true));

			Logger.LogToFile("Registering ISecurityRoleDataAccess...");
			Unity.Instance.RegisterType(Type.GetType("VeldeBex.Types.Security.ISecurityRoleDataAccess, VeldeBex.Types", true),
				Type.GetType("VeldeBex.Security.DataAccess.Oracle.SecurityRoleDataAccess, VeldeBex.Security", true));

			Logger.LogToFile("Registering ILocalPolicyDataAccess...");
			Unity.Instance.RegisterType(Type.GetType("VeldeBex.Types.Security.ILocalPolicyDataAccess, VeldeBex.Types", true),
				Type.GetType("VeldeBex.Security.DataAccess.Oracle.LocalPolicyDataAccess, VeldeBex.Security", true));

			Logger.LogToFile("Registering IMasterPolicyDataAccess...");
			Unity.Instance.RegisterType(Type.GetType("VeldeBex.Types.Security.IMasterPolicyDataAccess, VeldeBex.Types", true),
				Type.GetType("VeldeBex.Security.DataAccess.Oracle.MasterPolicyDataAccess, VeldeBex.Security", true));

			Logger.LogToFile("Registering IAppSettingDataAccess...");
			Unity.Instance.RegisterType(Type.GetType("VeldeBex.Types.AppSettings.IAppSettingDataAccess, VeldeBex.Types", true),
				Type.GetType("VeldeBex.AppSettings.DataAccess.Oracle.AppSettingDataAccess, VeldeBex.AppSettings", true));

			Logger.LogToFile("Registering IWinServiceDataAccess...");
			Unity.Instance.RegisterType(Type.GetType("VeldeBex.Types.WinServices.IWinServiceDataAccess, VeldeBex.Types", true),
				Type.GetType("VeldeBex.WinServices.DataAccess.Oracle.WinServiceDataAccess, VeldeBex.WinServices", true));

			Logger.LogToFile("Registering IListConfigDataAccess...");
			Unity.Instance.RegisterType(Type.GetType("VeldeBex.Types.Lists.IListConfigDataAccess, VeldeBex.Types", true),
				Type.GetType("VeldeBex.Lists.DataAccess.Oracle.ListConfigDataAccess, VeldeBex.Lists", true));
		}

		#endregion
	}
}
