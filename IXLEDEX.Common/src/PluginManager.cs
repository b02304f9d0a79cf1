/*
 * Finds the plugin handlers registered for a hook name in the V_PLUGININFO view and calls each one
 * by reflection. Execute fetches the handlers and passes each one to Execute_Plugin.
 * Execute_Plugin loads Plugins\vendor\plugin\assembly.dll from the application's startup folder,
 * creates the class named assembly.class and invokes the named method. Results come back as two
 * pairs of status and message strings, one pair for the call and one set by the plugin, plus the
 * plugin's output text. IsPluginConfigured runs the same lookup and only checks whether any row
 * came back.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;
using System.IO;
using System.Reflection;
using VeldeBex;
using System.Collections.Generic;
using VeldeBex.Core;
using System.Windows.Forms;

namespace IXLEDEX.Common
{
    public class PluginManager : DataAccessBaseSQL
    {
        /// <summary>
        /// Runs the same database query that Execute runs, once per call.
        /// </summary>
        public bool IsPluginConfigured(string hookName)
        {
            List<GSLEventHandler> hookedmethods = GetRegisteredHandlersFromDB(hookName);
            return hookedmethods.Count > 0;

        }
        public void Execute(string hookName, string eventData, out string call_status, out string call_message, out string plugin_status, out string plugin_message, out string plugin_output)
        {
            // Every output starts with a defined value, so the caller gets something meaningful
            // even when no handler runs.
            List<GSLEventHandler> eventhandlers = GetRegisteredHandlersFromDB(hookName);

            call_status = "UNKNOWN";
            call_message = "The status of the call is unknown.";

            plugin_status = "UNKNOWN";
            plugin_message = "The status of the call is unknown.";
            plugin_output = "";

            // With no handlers the loop is skipped, leaving call_status as NO_HANDLER, the plugin
            // status and message as UNKNOWN, and the output empty.
            if (eventhandlers.Count == 0)
            {
                call_status = "NO_HANDLER";
                call_message = "No event handlers are found registered for this action.";
            }

            // Each handler overwrites all outputs, so with several handlers the caller sees only
            // the last one's results. A failing handler does not stop the handlers after it.
            foreach (GSLEventHandler handler in eventhandlers)
            {
                plugin_output = "";
                plugin_status = "";
                plugin_message = "";

                try
                {
                    Execute_Plugin(handler, eventData, out call_status, out call_message, out plugin_status, out plugin_message, out plugin_output);

                    if (!string.IsNullOrWhiteSpace(call_status))
                    {
                        call_status = call_status;
                        call_message = call_message;
                    }
                }
                catch (Exception ex)
                {
                    // Only exceptions that escape Execute_Plugin reach this catch. The plugin
                    // outputs keep whatever Execute_Plugin had already written to them.
                    call_status = "CALL_FAILED";
                    call_message = ex.Message;
                }
            }
        }

        /// <summary>
        /// Can be called on its own for a single handler. Any failure in the first try returns
        /// PLUGIN_INITIALIZE_FAILED and skips the invoke.
        /// </summary>
        public void Execute_Plugin(GSLEventHandler handler, string eventData, out string call_status, out string call_message, out string plugin_status, out string plugin_message, out string plugin_output)
        {
            call_status = "PLUGIN_INITIALIZE";
            call_message = "About to initialize plugin";
            plugin_output = "";
            plugin_status = "UNKNOWN";
            plugin_message = "The status of the call is unknown.";
            object obj = null;
            MethodInfo method = null;

            try
            {
                // For example, vendor VX, plugin PX and assembly AsmX give
                // StartupPath\Plugins\VX\PX\AsmX.dll, and with class ClsX the type looked up is
                // AsmX.ClsX.
                string plugin_file_name = Path.Combine(Application.StartupPath, @"Plugins\" + handler.Vendor_ShortCode + @"\" + handler.Plugin_ShortCode + @"\" + handler.Assembly_Name + ".dll");

                if (!File.Exists(plugin_file_name))
                {
                    call_status = "PLUGIN_INITIALIZE_FAILED";
                    call_message = $"{handler.Assembly_Name}.dll could not be found in {plugin_file_name} folder.";
                    return;
                }

                var assembly = Assembly.LoadFrom(plugin_file_name);

                // GetType returns null for an unknown name, which makes CreateInstance throw and
                // lands in the catch below. The class also needs a public parameterless
                // constructor.
                var type2 = assembly.GetType(handler.Assembly_Name + "." + handler.Class_Name);

                obj = Activator.CreateInstance(type2);

                // Looking up by name alone throws when the class has several public overloads of
                // that name. A missing method leaves null, which then fails at Invoke and reports
                // CALL_FAILED.
                method = type2.GetMethod(handler.Method_Name);
            }
            catch (System.Exception ex)
            {
                call_status = "PLUGIN_INITIALIZE_FAILED";
                call_message = ex.Message;
                return;
            }

            try
            {
                // all plugins must accept a string parameter and return an object type.
                object[] param = new object[] { eventData, null, null, null };

                // The target method must take four parameters: the event data first, then three
                // out or ref values that reflection copies back into param[1] to param[3] as
                // status, message and output. Its return value is not read.
                object retobj = method.Invoke(obj, param);

                plugin_status = Convert.ToString(param[1]);
                plugin_message = Convert.ToString(param[2]);
                plugin_output = Convert.ToString(param[3]);

                call_status = "CALL_SUCCESSFUL";
                call_message = "Plugin was called successfully.";

                // When the plugin leaves both status and message empty, the second check runs as
                // well, so the status ends as NO_MESSAGE_SET_BY_PLUGIN.
                if (String.IsNullOrEmpty(plugin_status))
                {
                    plugin_status = "NO_STATUS_SET_BY_PLUGIN";
                    plugin_message = "No status was set by the plugin.";
                }

                if (String.IsNullOrEmpty(plugin_message))
                {
                    plugin_status = "NO_MESSAGE_SET_BY_PLUGIN";
                    plugin_message = "No message was set by the plugin.";
                }

            }
            catch (System.Exception ex)
            {
                // Reflection wraps an exception thrown inside the plugin, so ex.Message here is
                // the wrapper's message rather than the plugin's own.
                plugin_status = "CALL_FAILED";
                plugin_message = ex.Message;

                call_status = "CALL_FAILED";
                call_message = ex.Message;

            }
            finally
            {
                // Runs after both success and failure, turning each semicolon, backslash,
                // asterisk, question mark, double quote, pipe, ampersand and single quote in
                // plugin_message into a space. For example, a;b becomes a b.
                var regex_invalid_chars = new Regex("[;\\\\*?\"|&']");

                plugin_message = regex_invalid_chars.Replace(plugin_message, " ");
            }

        }

        //
        // Private Methods
        //

        private List<GSLEventHandler> GetRegisteredHandlersFromDB_back(string eventCode)
        {
            string queryString = string.Empty;

            List<GSLEventHandler> eventhandlers = new List<GSLEventHandler>();

            // Rows come back ordered by SEQUENCE. Single quotes in eventCode are doubled so the
            // value stays one SQL string literal, and a null eventCode becomes an empty code.
            queryString = @"SELECT * FROM HOOKEVENTHANDLERS WHERE HOOK_EVENT_CODE = '" + eventCode?.Replace("'", "''") + @"' order by SEQUENCE asc";

            DataSet ds = GetDataSet(queryString);

            foreach (DataRow row in ds.Tables[0].Rows)
            {
                GSLEventHandler eventhandler = new GSLEventHandler
                {
                    Code = Convert.ToInt32(row["ID"]),
                    Hook_Event_Code = Convert.ToString(row["HOOK_EVENT_CODE"]),
                    Sequence = Convert.ToString(row["SEQUENCE"]),
                    Assembly_Name = Convert.ToString(row["ASSSEMBLY_NAME"]),
                    Class_Name = Convert.ToString(row["CLASS_NAME"]),
                    Method_Name = Convert.ToString(row["METHOD_NAME"]),
                };

                eventhandlers.Add(eventhandler);
            }

            return eventhandlers;
        }


        /// <summary>
        /// Unlike the variant above, this query has no ORDER BY, so handlers run in whatever order
        /// the view returns them. Sequence is left unset, and each row must have every column read
        /// below.
        /// </summary>
        private List<GSLEventHandler> GetRegisteredHandlersFromDB(string eventCode)
        {
            string queryString = string.Empty;

            List<GSLEventHandler> eventhandlers = new List<GSLEventHandler>();

            queryString = @"SELECT * FROM V_PLUGININFO WHERE HOOKTYPE = '" + eventCode?.Replace("'", "''") + @"'";

            DataSet ds = GetDataSet(queryString);

            foreach (DataRow row in ds.Tables[0].Rows)
            {
                GSLEventHandler eventhandler = new GSLEventHandler
                {
                    Code = Convert.ToInt32(row["PluginId"]),
                    Plugin_ShortCode = Convert.ToString(row["PluginShortCode"]),
                    Vendor_ShortCode = Convert.ToString(row["VendorshortCode"]),
                    Assembly_Name = Convert.ToString(row["ASSEMBLYNAME"]),
                    Class_Name = Convert.ToString(row["CLASSNAME"]),
                    Method_Name = Convert.ToString(row["METHODNAME"]),
                    EncryptionKey = Convert.ToString(row["ENCRYPTIONKEY"])
                };

                eventhandlers.Add(eventhandler);
            }

            return eventhandlers;
        }
    }
}
