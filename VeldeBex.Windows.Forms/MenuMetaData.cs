using System;
using System.Collections.Generic;

namespace VeldeBex.Windows.Forms
{
    /// <summary>
    /// The settings a menu item carries in its Tag, as "Key=Value" pairs separated by commas, e.g.
    /// "ShortCode=MOP,ShowModal=true,ViewName=MOPListView,UICaption=Modes of Payment".
    /// </summary>
    public class MenuMetaData
    {
        public MenuMetaData(string metaData)
        {
            Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string pair in (metaData ?? string.Empty).Split(','))
            {
                int eq = pair.IndexOf('=');
                if (eq <= 0) continue;
                values[pair.Substring(0, eq).Trim()] = pair.Substring(eq + 1).Trim();
            }

            ModuleShortCode = Get(values, "ShortCode");
            ViewName = Get(values, "ViewName");
            UICaption = Get(values, "UICaption");
            ShowModal = IsTrue(Get(values, "ShowModal"));
            DesignedWithPresenter = IsTrue(Get(values, "DesignedWithPresenter"));
        }

        /// <summary>The module's short code (key "ShortCode"); module rights are kept by it.</summary>
        public string ModuleShortCode { get; private set; }

        /// <summary>The name the view or presenter is registered under.</summary>
        public string ViewName { get; private set; }

        /// <summary>The window caption, when the tag gives one.</summary>
        public string UICaption { get; private set; }

        /// <summary>The view opens in the modal root window rather than a tab.</summary>
        public bool ShowModal { get; private set; }

        /// <summary>The module is a presenter whose UI is shown in a dialog.</summary>
        public bool DesignedWithPresenter { get; private set; }

        private static string Get(Dictionary<string, string> values, string key)
        {
            string value;
            return values.TryGetValue(key, out value) ? value : string.Empty;
        }

        private static bool IsTrue(string value)
        {
            bool result;
            return bool.TryParse(value, out result) && result;
        }
    }
}
