/*
 * Business-layer alert service that gets its data-access object from the Unity container during
 * Initialize and passes each read, update, insert and delete straight to it. Only the read builds
 * its own text filter; the other calls forward their arguments unchanged. The authorization region
 * grants get, create, edit and delete on this type to every role the module rights reader returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using VeldeBex.Core;
using VeldeBex.Security;
using Common.Types;
using Common.Types.Alerts;
using System.Data;
using Microsoft.Practices.Unity;


namespace Common.Alerts.Business
{
    public class AlertModel : BusinessObjectBase, IAlerts
    {
        private string _display;

        private IAlertsDataAccess _DAL;

        private const string ModuleShortCode = "Alert";

        protected override void Initialize()
        {
            // Every data method below dereferences _DAL, so they all depend on this having run
            // first.
            this._DAL = VeldeBex.Unity.Instance.Resolve<IAlertsDataAccess>();
        }

        public DataTable GetAlertData(string receiver, int priority)
        {
            // The filter is raw SQL text, so the receiver has its quotes doubled first, and
            // priority is an int that needs no escaping; for example, receiver a'b and priority 2
            // give Receiver = 'a''b' AND Priority ='2'. A null receiver matches an empty receiver.
            var data = _DAL.GetAlertData(null, new FilterCriteria( "Receiver = '" + EscapeSqlLiteral(receiver) + "' AND Priority ='" + priority + "'"), null);
            
            // Only the first table of the returned set is used.
            return data.Tables[0];

        }

        public void Update(string alertCode, int display, string receiver)
        {
            _DAL.Update(alertCode, display,receiver);
        }

        public void InsertAlert(string alertCode, string sender,string receiver, int priority, string alertText)
        {
            _DAL.InsertAlert(alertCode, sender, receiver, priority, alertText);
            
        }
        
        /// <summary>
        /// This overload has no receiver; the data layer sends one alert to each active terminal.
        /// </summary>
        public void InsertAlert(string alertCode, string sender, int priority, string alertText)
        {
            _DAL.InsertAlert(alertCode, sender, priority, alertText);

        }

        public void Delete(int alertId)
        {
           _DAL.Delete(alertId);
        }

        /// <summary>
        /// Doubling each single quote lets the value sit inside a quoted SQL literal; null becomes
        /// an empty string.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? string.Empty : value.Replace("'", "''");
        }

        #region Authorization Rules
        protected override void AddMemberAuthorizationRulesForType()
        {
            

            IModuleRightsReader moduleReader = VeldeBex.Unity.Instance.Resolve<IModuleRightsReader>();
        }

        protected override void AddMemberAuthorizationRulesForInstance()
        {
        }

        /// <summary>
        /// Each of the four permissions is given every role the reader reports, so no role is left
        /// out of any of them.
        /// </summary>
        protected static void AddObjectAuthorizationRules()
        {
            IModuleRightsReader moduleReader = VeldeBex.Unity.Instance.Resolve<IModuleRightsReader>();
            List<string> getRoles = moduleReader.GetAllRoles();
            List<string> createRoles = moduleReader.GetAllRoles();
            List<string> editRoles = moduleReader.GetAllRoles();
            List<string> deleteRoles = moduleReader.GetAllRoles();

            AuthorizationRules.AllowGet(typeof(AlertModel), getRoles.ToArray());
            AuthorizationRules.AllowCreate(typeof(AlertModel), createRoles.ToArray());
            AuthorizationRules.AllowEdit(typeof(AlertModel), editRoles.ToArray());
            AuthorizationRules.AllowDelete(typeof(AlertModel), deleteRoles.ToArray());

        }

        #endregion // Authorization Rules
    }
}
