using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace VeldeBex.Windows.Forms.Composite
{
    /// <summary>
    /// The application's registry of named regions.
    /// </summary>
    public class RegionManager
    {
        private static readonly RegionManager _instance = new RegionManager();
        private readonly Dictionary<string, Region> _regions = new Dictionary<string, Region>();
        private string _activeRegionName;

        private RegionManager()
        {
        }

        public static RegionManager Instance
        {
            get { return _instance; }
        }

        /// <summary>The application's main window.</summary>
        public Form MainForm { get; private set; }

        public void SetMainForm(Form mainForm)
        {
            MainForm = mainForm;
        }

        /// <summary>Registers the control as the region of the given name; a name is registered once.</summary>
        public void RegisterRegion(string regionName, Control host)
        {
            if (string.IsNullOrEmpty(regionName)) throw new ArgumentNullException("regionName");
            if (_regions.ContainsKey(regionName))
                throw new ArgumentException(string.Format("A region named '{0}' is already registered.", regionName));
            _regions.Add(regionName, new Region(regionName, host));
        }

        public void UnregisterRegion(string regionName)
        {
            if (regionName == null) return;
            _regions.Remove(regionName);
            if (_activeRegionName == regionName) _activeRegionName = null;
        }

        public bool ContainsRegion(string regionName)
        {
            return regionName != null && _regions.ContainsKey(regionName);
        }

        public Region GetRegion(string regionName)
        {
            Region region;
            if (regionName == null || !_regions.TryGetValue(regionName, out region))
                throw new ArgumentException(string.Format("No region named '{0}' is registered.", regionName));
            return region;
        }

        /// <summary>The name of the region that showed a view last.</summary>
        public string GetActiveRegionName()
        {
            return _activeRegionName;
        }

        internal void SetActiveRegion(string regionName)
        {
            _activeRegionName = regionName;
        }

        /// <summary>The regions whose host lies in the given form.</summary>
        internal List<Region> GetRegionsIn(Form form)
        {
            List<Region> result = new List<Region>();
            foreach (Region region in _regions.Values)
            {
                if (region.Host != form && region.Host.FindForm() == form) result.Add(region);
            }
            return result;
        }
    }

    /// <summary>Names of the regions every application has.</summary>
    public static class SystemRegions
    {
        /// <summary>The modal window region for views opened over the whole application.</summary>
        public const string RootUIWindow = "RootUIWindow";
    }
}
