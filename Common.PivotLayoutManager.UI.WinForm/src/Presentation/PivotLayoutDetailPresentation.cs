/*
 * Backs a "Save New Layout" screen. It takes the pivot layout model registered in Unity as
 * "CurrentPivotLayoutModelInstance", and on Save extracts that model's layout and chart data and
 * imports them as a new layout under the entered name and the chosen owner. After a successful
 * import it raises PivotLayoutImported with the new id. The constructor registers this event with
 * the application event broker, and disposal unregisters it. The owner is a one-letter code, "H"
 * by default or "S".
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.EventBroker;
using VeldeBex.Types;
using VeldeBex.Lists;
using VeldeBex.Validation;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms.Validation;
using Common.Types;
using Common.Types.Analytics;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using Microsoft.Practices.Unity;

namespace Common.PivotLayoutManager.UI.WinForm.Presentation
{
    public class PivotLayoutDetailPresentation : PresentationModelBase
    {
        /// <summary>
        /// Resolved by registration name, so Save works on whatever layout model is registered
        /// under that name.
        /// </summary>
        private IPivotLayout _layoutManager;
        private int _layoutId;
        private string _reportLayoutName;
        private string _reportOwner;

        public event EventHandler<GlobalEventArgs> PivotLayoutImported;

        /// <summary>
        /// Raised by Save only after Import returns without an exception.
        /// </summary>
        private void OnPivotLayoutImported(object sender, GlobalEventArgs e)
        {
            if (PivotLayoutImported != null)
                PivotLayoutImported(sender, e);
        }

        public PivotLayoutDetailPresentation()
        {
            _layoutManager = Unity.Instance.Resolve<IPivotLayout>("CurrentPivotLayoutModelInstance");
            DisplayName = "Save New Layout";
            ApplicationEventBroker.Instance.RegisterPublisher("PivotLayoutImported", this, "PivotLayoutImported");
            BindToDomainModels();
            // With this default, HeadOfficeChecked is true and SiteChecked is false until the user
            // changes them.
            _reportOwner = "H";
        }

        protected override void OnDispose()
        {
            UnbindFromDomainModels();
            ApplicationEventBroker.Instance.UnregisterPublisher("PivotLayoutImported", this, "PivotLayoutImported");
            base.OnDispose();
        }

        public string LayoutName
        {
            get { return _reportLayoutName; }
            set
            {
                _reportLayoutName = value;
                // Marks the model dirty before notifying, so listeners see the dirty state.
                MarkDirty();
                OnPropertyChanged("LayoutName");
            }
        }

        public void Save()
        {
            try
            {
                string extractLayout = _layoutManager.ExtractLayoutData(true);
                string extractChartLayoutData = _layoutManager.ExtractChartLayoutData();
                // Import takes the graph flag as an integer: true becomes 1 and false becomes 0.
                int iShowGraph = _layoutManager.ShowGraph ? 1 : 0;

                // The id returned by Import is kept in a local and passed to subscribers through
                // GlobalEventArgs.
                int _layoutId = _layoutManager.Import(_layoutManager.SubCategory, _reportLayoutName, _layoutManager.PageOrientation, _layoutManager.PageSize, _reportOwner, extractLayout, iShowGraph, extractChartLayoutData, false);
                this.OnPivotLayoutImported(this, new GlobalEventArgs(_layoutId));

                // Shown only after every PivotLayoutImported handler has returned.
                WindowsHelper.ShowMessage("Layout saved successfully.", MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                // On failure no event is raised and no success message is shown.
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        public bool HeadOfficeChecked
        {
            // The comparison ignores case, so a lowercase code also matches.
            get { return _reportOwner.ToUpper() == "H"; }
            // Setting false leaves the owner unchanged; only true switches it. For example, with
            // owner "H", setting SiteChecked to false keeps "H", while setting it to true gives
            // "S" and makes HeadOfficeChecked false.
            set { _reportOwner = value ? "H" : _reportOwner; }
        }

        public bool SiteChecked
        {
            get { return _reportOwner.ToUpper() == "S"; }
            set { _reportOwner = value ? "S" : _reportOwner; }
        }

        protected override void BindToDomainModels()
        {
            if (_layoutManager != null)
            {

            }
        }

        protected override void UnbindFromDomainModels()
        {
            if (_layoutManager != null)
            {

            }
        }
    }
}
