/*
 * Exposes the parts of the application's SQL Server connection string (server, database, user name
 * and password) as read-only properties of a business object. Get calls Load, which parses the
 * connection string from AppContext with SqlConnectionStringBuilder and stores each part in a
 * private field that the matching property then reads through GetProperty.
 * AddObjectAuthorizationRules asks a module-rights reader, resolved from the Unity container,
 * which roles may create, get, edit and delete this type for the module code "About".
 */
using VeldeBex;
using VeldeBex.Security;
using Microsoft.Practices.Unity;
using System.Data.SqlClient;

namespace IXLEDEX.About.Business
{
      /// <summary>
      /// Callers see only the four connection values and Get, which fills them; the object is also
      /// disposable.
      /// </summary>
      public interface IAbout : VeldeBex.Core.IBusinessObject, System.IDisposable
      {
            string DataSource { get; }
            string DataBase { get; }
            string UserName { get; }
            string Password { get; }                                   

            void Get();
      }

      public class AboutModel : VeldeBex.Core.BusinessObjectBase, IAbout
      {
            private string _datasource;
            private string _database;
            private string _username;
            private string _password;
            private string connectionString;
            private const string ModuleShortCode = "About";


            #region Initialize Data
            protected override void Initialize()
            {
                  base.Initialize();
            }            
            #endregion

            #region Properties
            public string DataSource
            {
                  // Reads _datasource, which is only set once Get has run Load.
                  get { return GetProperty<string>(nameof(DataSource), _datasource, ""); }
            }

            public string DataBase
            {
                  get { return GetProperty<string>(nameof(DataBase), _database, ""); }
            }

            public string UserName
            {
                  get { return GetProperty<string>(nameof(UserName), _username, ""); }
            }

            public string Password
            {
                  get { return GetProperty<string>(nameof(Password), _password, ""); }
            }            
            #endregion                                               

            //======Security
            #region Authorization Rules
            protected override void AddMemberAuthorizationRulesForType()
            {
            }

            protected override void AddMemberAuthorizationRulesForInstance()
            {
            }

            protected static void AddObjectAuthorizationRules()
            {
                  //create lists of roles from all privilages                                    
                  var _objModuleRights = Unity.Instance.Resolve<IModuleRightsReader>();

                  // Each lookup returns the roles for one action under the "About" module code,
                  // turned into an array for the matching AuthorizationRules call.
                  var lstCreateRoles = _objModuleRights.GetCreateAllowedRoles(ModuleShortCode);
                  AuthorizationRules.AllowCreate(typeof(AboutModel), lstCreateRoles.ToArray());

                  var lstGetRoles = _objModuleRights.GetGetAllowedRoles(ModuleShortCode);
                  AuthorizationRules.AllowGet(typeof(AboutModel), lstGetRoles.ToArray());

                  var lstEditRoles = _objModuleRights.GetEditAllowedRoles(ModuleShortCode);
                  AuthorizationRules.AllowEdit(typeof(AboutModel), lstEditRoles.ToArray());

                  var lstDeleteRoles = _objModuleRights.GetDeleteAllowedRoles(ModuleShortCode);
                  AuthorizationRules.AllowDelete(typeof(AboutModel), lstDeleteRoles.ToArray());
            }
            #endregion

            #region Factory Methods                      

            /// <summary>
            /// Loads into this same instance rather than returning a new one, so callers read the
            /// properties after calling it.
            /// </summary>
            public void Get()
            {
                  Load(connectionString);
            }
            #endregion

            #region Data Access

    
            private void Load(string connString)
            {
                  connString = AppContext.ConnectionString;

                  // The builder splits the string into keywords; "Data Source=srv;Initial
                  // Catalog=db" gives DataSource "srv", InitialCatalog "db" and empty UserID and
                  // Password. A malformed string makes this constructor throw.
                  var builder = new SqlConnectionStringBuilder(connString);

                  _datasource = DBValueToCLRConverter.ToString(builder.DataSource, "");
                  _database = DBValueToCLRConverter.ToString(builder.InitialCatalog, "");
                  _username = DBValueToCLRConverter.ToString(builder.UserID, "");
                  _password = DBValueToCLRConverter.ToString(builder.Password, "");
            }
            #endregion
      }
}
