/*
 * Static entry points for the alert store and the modal alert window. Each data method resolves
 * IAlertsDataAccess from the Unity container on every call and passes its arguments straight on.
 * The HasAlert overloads build a row-filter string and return true only when the first returned
 * table has a row. ShowAlert hosts an AlertUI in a new form registered as the "Alert" region, then
 * tears that region down once ShowView returns.
 */
using System;
using Common.Types.Alerts;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Windows.Forms.Composite;
using System.Windows.Forms;
using VeldeBex.Core;


namespace Common.Alerts.UI.WinForm
{
    public static class AlertManager
    {

        public static void InsertAlert(string code, string sender, string receiver, int priority, string alertText)
        {

               IAlertsDataAccess alertsDataAccess = Unity.Instance.Resolve<IAlertsDataAccess>();
                alertsDataAccess.InsertAlert(code, sender, receiver, priority, alertText);
        }
        public static void InsertAlert(string code, string sender, int priority, string alertText)
        {
               IAlertsDataAccess alertsDataAccess = Unity.Instance.Resolve<IAlertsDataAccess>();
                alertsDataAccess.InsertAlert(code, sender, priority, alertText);
        }

        public static void DeleteAlert(string code)
        {
          
              IAlertsDataAccess alertsDataAccess = Unity.Instance.Resolve<IAlertsDataAccess>();
              alertsDataAccess.Delete(code);
        }

        public static bool HasAlert(string receiver, int priority)
        {
            bool i = false;
            IAlertsDataAccess alertsDataAccess = Unity.Instance.Resolve<IAlertsDataAccess>();
            // Values sit inside single quotes after EscapeQuotes, so receiver "a'b" with priority
            // 3 gives Receiver = 'a''b' AND Priority ='3'.
            var ds = alertsDataAccess.GetAlertData(null, new FilterCriteria("Receiver = '" + EscapeQuotes(receiver) + "' AND Priority ='"+priority+"'"), null);
            if (ds.Tables[0].Rows.Count > 0)
            { 
                i = true;
            }
            return i;
        }
        public static bool HasAlert(string code)
        {
            bool i = false;
            IAlertsDataAccess alertsDataAccess = Unity.Instance.Resolve<IAlertsDataAccess>();
            var ds = alertsDataAccess.GetAlertData(null, new FilterCriteria("AlertCode = '" + EscapeQuotes(code) + "'"), null);
            if (ds.Tables[0].Rows.Count > 0)
            {
                i = true;
            }
            return i;
        }
        public static void ShowAlert(String receiver, int priority)
        {
            Form dockedForm = new Form();

            dockedForm.StartPosition = FormStartPosition.CenterScreen;
            dockedForm.WindowState = FormWindowState.Normal;
            // Every step below looks the region up again by the name "Alert". The window-modal
            // behavior is attached before any view is added.
            RegionManager.Instance.RegisterRegion("Alert", dockedForm);
            RegionManager.Instance.GetRegion("Alert").AddBehavior(RegionBehaviorFactory.CreateWindowModalBehavior(true));

            // The keys match the receiver and priority parameters of AlertPresentation's
            // constructor, which Unity builds as the argument of AlertUI's constructor.
            ParameterOverrides overrides = new ParameterOverrides { { "receiver", receiver }
                                                                  , { "priority", priority }
                                                                  };


            AlertUI alert = Unity.Instance.Resolve<AlertUI>(overrides);
            RegionManager.Instance.GetRegion("Alert").AddView(alert, "AlertUI");

            RegionManager.Instance.GetRegion("Alert").ShowView("AlertUI");

            // The view's own Close button removes it from its host region, so removal here is
            // guarded. Unregistering leaves no "Alert" region behind for the next call.
            if (RegionManager.Instance.GetRegion("Alert").ContainsView("AlertUI"))
                RegionManager.Instance.GetRegion("Alert").RemoveView("AlertUI");

            
            RegionManager.Instance.UnregisterRegion("Alert");
        }

        private static string EscapeQuotes(string value)
        {
            // Doubles single quotes so that a value cannot end its quoted literal early, for
            // example "a'b" becomes "a''b"; null stays null.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
