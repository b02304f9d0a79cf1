/*
 * Saves the current pivot layout as a new stored layout under a chosen name and announces it. Save
 * extracts the pivot and chart layout data of the shared model resolved as
 * "CurrentPivotLayoutModelInstance", imports them with the model's sub-category, page settings,
 * graph flag and the chosen name and owner, then raises PivotLayoutImported with the new id. The
 * constructor registers this object with the application event broker as that event's publisher
 * and OnDispose unregisters it. The owner is a one-letter code, "H" by default, switched through
 * HeadOfficeChecked and SiteChecked.
 */
using System;
using VeldeBex.Windows.Forms;
using VeldeBex.Core;
using VeldeBex;
using System.Transactions;
using Microsoft.Practices.Unity;
using VeldeBex.EventBroker;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using Common.Types.Analytics;

namespace Common.PivotLayout.UI.Presentation
{
    public class PivotLayoutDetailPresentation : PresentationModelBase
    {
        IPivotLayout _layoutManager;
        Int32 _layoutId;
        String _reportLayoutName;
        /// <summary>
        /// Owner code, "H" or "S" as set by the two checked properties.
        /// </summary>
        String _reportOwner;

        public event EventHandler<GlobalEventArgs> PivotLayoutImported;
        private void OnPivotLayoutImported(object sender, GlobalEventArgs e)
        {
            // With no handler attached nothing is raised.
            if (PivotLayoutImported != null) PivotLayoutImported(sender, e);
        } 

        public PivotLayoutDetailPresentation()
        {
            _layoutManager = Unity.Instance.Resolve<IPivotLayout>("CurrentPivotLayoutModelInstance");

            DisplayName = "Save New Layout";

            ApplicationEventBroker.Instance.RegisterPublisher("PivotLayoutImported", this, "PivotLayoutImported");

            BindToDomainModels();

            // Defaults the owner to "H", so HeadOfficeChecked starts true and SiteChecked false.
            this._reportOwner = "H";
        }

        #region Dispose

        protected override void OnDispose()
        {
            UnbindFromDomainModels();
            ApplicationEventBroker.Instance.UnregisterPublisher("PivotLayoutImported", this, "PivotLayoutImported");
            base.OnDispose();
        }

        #endregion
        
        #region Layout Props

        public string LayoutName
        {
            get
            {
                return this._reportLayoutName;
            }
            set
            {
                this._reportLayoutName = value;
                this.MarkDirty();
                this.OnPropertyChanged("LayoutName");
            }
        }
        
        #endregion

        #region Layout Methods

        public void Save()
        {
            try
            {
                String layoutData = _layoutManager.ExtractLayoutData(true);
                String chartLayoutData = _layoutManager.ExtractChartLayoutData();
                // The boolean flag becomes 1 or 0 for Import's integer argument.
                int showGraph = _layoutManager.ShowGraph ? 1 : 0;

                int newLayoutId = _layoutManager.Import(_layoutManager.SubCategory, this._reportLayoutName, _layoutManager.PageOrientation, _layoutManager.PageSize, this._reportOwner, layoutData, showGraph, chartLayoutData, false);
                               
                // Raised only after Import returns, so subscribers receive the new layout's id; a
                // failure skips both the event and the message.
                this.OnPivotLayoutImported(this, new GlobalEventArgs(newLayoutId));

                WindowsHelper.ShowMessage("Layout saved successfully.", System.Windows.Forms.MessageBoxIcon.Asterisk);
            }
            catch (Exception ex)
            {
                // The "WinFormUIPolicy" exception policy decides; when it returns false Save ends
                // quietly, otherwise the original exception is rethrown.
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        public Boolean HeadOfficeChecked
        {
            get
            {
                // ToUpper lets a lower-case code match too.
                return _reportOwner.ToUpper() == "H";
            }
            set
            {
                // Only true changes the owner; false keeps it, e.g. setting false while the owner
                // is "H" leaves "H", so the checked option of the pair decides. Neither setter
                // raises a change notice.
                _reportOwner = value ? "H" : _reportOwner;
            }
        }

        public Boolean SiteChecked
        {
            get
            {
                return _reportOwner.ToUpper() == "S";
            }
            set
            {
                _reportOwner = value ? "S" : _reportOwner;
            }
        }

        #endregion
        
        #region Domain Model Binding

        protected override void BindToDomainModels()
        {
        }

        protected override void UnbindFromDomainModels()
        {
        }

        #endregion
    }
}
