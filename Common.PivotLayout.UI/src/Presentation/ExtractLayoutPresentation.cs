/*
 * Wraps an injected pivot layout model for a dialog that writes the loaded layout to a folder
 * given through LayoutPath. Callers load a layout with Get, which passes the filter to the model
 * and refreshes bindings, then call ExtractLayout, which hands the folder to the model and reports
 * the file name. The presentation owns the model: disposing it disposes the model and clears the
 * field.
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
using VeldeBex.Security;

namespace Common.PivotLayout.UI.Presentation
{
    public class ExtractLayoutPresentation : PresentationModelBase
    {
        IPivotLayout _pivotLayout;
        Int32 _layoutId;
        String _layoutPath;
        Boolean _isRunningParent;

        public ExtractLayoutPresentation(IPivotLayout pivotLayoutManagerModel)
        {
            this._pivotLayout = pivotLayoutManagerModel;
            DisplayName = "Extract Layout";
            BindToDomainModels();
            // Only asked when the service is registered, so _isRunningParent stays false
            // otherwise.
            if (Unity.Instance.IsRegistered<IParentChildDetectionService>())
            {
                IParentChildDetectionService wrapper = Unity.Instance.Resolve<IParentChildDetectionService>();
                _isRunningParent = wrapper.IsRunningAtParent();
            }
        }

        #region Dispose

        protected override void OnDispose()
        {
            UnbindFromDomainModels();
            base.OnDispose();
        }

        #endregion

        #region Layout Layout

        public string LayoutPath
        {
            get
            {
                return this._layoutPath;
            }
            set
            {
                this._layoutPath = value;
                this.MarkDirty();
                this.OnPropertyChanged("LayoutPath");
            }
        }

        public void Get(FilterCriteria criteria)
        {
            _pivotLayout.Get(criteria);           
            this.OnDataBindingChanged();
        }
        
        /// <summary>
        /// Uses whatever LayoutPath holds at call time; the path is passed on unchanged.
        /// </summary>
        public void ExtractLayout()
        {
            this._pivotLayout.ExtractLayoutData(this._layoutPath, true);

            // The message joins folder, a backslash, the model's LayoutName and the extension
            // text, so folder "D:\Exports" and name "Sales" read "D:\Exports\Sales.pvlayout .".
            WindowsHelper.ShowMessage("Layout saved successfully at " + this._layoutPath + "\\" + _pivotLayout.LayoutName + ".pvlayout .", System.Windows.Forms.MessageBoxIcon.Exclamation);
        }

        #endregion
        
        #region Domain Model Binding

        protected override void BindToDomainModels()
        {
        }

        protected override void UnbindFromDomainModels()
        {
            // The null check makes repeated unbinding harmless: the first call disposes the model,
            // later calls do nothing.
            if (_pivotLayout != null)
            {
                _pivotLayout.Dispose();
                _pivotLayout = null;
            }
        }

        #endregion
    }
}
