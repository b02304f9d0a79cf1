/*
 * Presents one report layout model to bound UI controls, passing most fields straight through and
 * turning the one-letter printing mode and owner codes into display text. New and Get load the
 * model and record whether the user is creating or updating. Save then raises ReportLayoutAdded or
 * ReportLayoutUpdated through the application event broker, and after a create it swaps in a fresh
 * model from the Unity container for the next entry. Binding and unbinding are paired: binding
 * subscribes to the model's change notices and registers it in the container as
 * "CurrentReportModelInstance", while unbinding unsubscribes, disposes the model and clears the
 * field.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using Microsoft.Practices.EnterpriseLibrary.Validation.Integration;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security;
using VeldeBex.EventBroker;
using VeldeBex.Windows.Forms;
using ReportLayoutModel = Common.ReportLayout.Business.ReportLayoutModel;
using Common.Types.ReportLayout;

namespace Common.ReportLayout.UI.Presentation
{
    public class ReportLayoutPresentation : PresentationModelBase
    {
        private IReportLayout _reportLayout = null;
        /// <summary>
        /// Set once in the constructor; it stays false when no parent-child detection service is
        /// registered, which leaves StateEnabled false and StateReadOnly true.
        /// </summary>
        private bool _isRunningParent = false;

        #region Published Events
        public event EventHandler<GlobalEventArgs> ReportLayoutAdded;
        public event EventHandler<GlobalEventArgs> ReportLayoutUpdated;

        private void OnReportLayoutAdded(object sender, GlobalEventArgs e)
        {
            if (ReportLayoutAdded != null)
                ReportLayoutAdded(sender, e);
        }

        private void OnReportLayoutUpdated(object sender, GlobalEventArgs e)
        {
            if (ReportLayoutUpdated != null)
                ReportLayoutUpdated(sender, e);
        }

        #endregion

        /// <summary>
        /// Null until New or Get runs; Save raises an event and may replace the model only when it
        /// is set.
        /// </summary>
        private UserAction _lastAction = null;

        public ReportLayoutPresentation(IReportLayout reportLayout)
            : base()
        {
            _reportLayout = reportLayout;

            DisplayName = "Report Layout";

            // The publication names and event names given here are repeated in OnDispose and must
            // stay identical there.
            ApplicationEventBroker.Instance.RegisterPublisher("ReportLayoutAdded", this, "ReportLayoutAdded");
            ApplicationEventBroker.Instance.RegisterPublisher("ReportLayoutUpdated", this, "ReportLayoutUpdated");

            // Subscribes to the supplied model and registers it in the container; a null model is
            // skipped by the guard in BindToDomainModels.
            BindToDomainModels();

            if (Unity.Instance.IsRegistered<IParentChildDetectionService>())
            {
                IParentChildDetectionService parentChildDetectionService = Unity.Instance.Resolve<IParentChildDetectionService>();
                _isRunningParent = parentChildDetectionService.IsRunningAtParent();
            }
        }

        protected override void OnDispose()
        {
            ApplicationEventBroker.Instance.UnregisterPublisher("ReportLayoutAdded", this, "ReportLayoutAdded");
            ApplicationEventBroker.Instance.UnregisterPublisher("ReportLayoutUpdated", this, "ReportLayoutUpdated");

            // Also disposes the current model and sets the field to null, so any proxy property
            // read after this throws.
            UnbindFromDomainModels();

            base.OnDispose();
        }

        #region Binding Proxy

        public int Id
        {
            get { return _reportLayout.Id; }
        }

        [VABPropertyValidationRouter(typeof(ReportLayoutModel), "LayoutName")]
        public string LayoutName
        {
            get { return _reportLayout.LayoutName; }
            set
            {
                _reportLayout.LayoutName = value;
            }
        }
        public string PrintingMode
        {
            // Maps "G" to "Graphics" and "T" to "Text"; any other code, including null or lower
            // case, shows as an empty string.
            get { return (_reportLayout.PrintingMode == "G") ? "Graphics" : (_reportLayout.PrintingMode == "T" ? "Text" : ""); }
        }

        public string Owner
        {
            get
            {
                // Comparisons are case-sensitive: "H", "S" and "A" map to text, while anything
                // else, such as "h" or null, yields an empty string.
                if (_reportLayout.LayoutOwner == "H")
                    return "Head Office";
                else if (_reportLayout.LayoutOwner == "S")
                    return "Site";
                else if (_reportLayout.LayoutOwner == "A")
                    return "Any";
                else
                    return "";
            }
        }

        public string Category
        {
            get { return _reportLayout.Category; }
        }

        public string PrintingVersion
        {
            get { return _reportLayout.PrintingVersion; }
        }

        public int Extinct
        {
            get { return _reportLayout.Extinct; }
        }

        public byte[] LayoutData
        {
            get { return _reportLayout.LayoutData; }
        }

        public Image Preview
        {
            get { return _reportLayout.Preview; }
        }

        public string ClassName
        {
            get { return _reportLayout.ClassName; }
        }
        public string DllName
        {
            get { return _reportLayout.DllName; }
        }

        public int? PageBreakAt
        {
            get { return _reportLayout.PageBreakAt; }
        }

        /// <summary>
        /// The getter reports IsSelfDirty, while the setter stores through base.IsDirty; these are
        /// separate base members.
        /// </summary>
        public override bool IsDirty
        {
            get { return IsSelfDirty; }
            protected set
            {
                base.IsDirty = value;
            }
        }

        #endregion

        public void New()
        {
            // Remembered so that Save can choose between the Added and Updated events and decide
            // whether to start a fresh record.
            _lastAction = new UserAction(UserActions.Create);

            _reportLayout.New();

            OnDataBindingChanged();
        }

        public void Get(FilterCriteria criteria)
        {
            _lastAction = new UserAction(UserActions.Update);

            _reportLayout.Get(criteria);

            OnDataBindingChanged();
        }

        public void Save()
        {
            _reportLayout.Save();

            // Raise appropriate event for other interested parties to catch
            if (_lastAction != null)
            {
                // Id is read after the model's Save has run, so the event carries the id the saved
                // model holds, before any replacement below.
                if (_lastAction.Action == UserActions.Create)
                    OnReportLayoutAdded(this, new GlobalEventArgs(Id));
                else
                    OnReportLayoutUpdated(this, new GlobalEventArgs(Id));
            }

            WindowsHelper.ShowSaveSuccessful();

            // After a create, the saved model is released and a new blank one is resolved and
            // bound, leaving the form ready for another entry; after an update, the loaded model
            // stays. Example: New, fill, Save raises ReportLayoutAdded and clears the form; Get,
            // edit, Save raises ReportLayoutUpdated and keeps the record.
            if (_lastAction != null)
            {
                if (_lastAction.Action == UserActions.Create)
                {
                    // Order matters: unbinding detaches and disposes the old model and nulls the
                    // field before the new one is assigned, and binding after New registers the
                    // fresh instance under the same container name.
                    UnbindFromDomainModels();

                    _reportLayout = Unity.Instance.Resolve<IReportLayout>();
                    _reportLayout.New();

                    BindToDomainModels();

                    OnDataBindingChanged();
                }
            }
        }

        public void LoadLayoutData(string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
                return;

            // The whole file is read into memory and passed to the model's
            // SetReportLayoutProperties; MarkDirty then flags unsaved changes whatever the bytes
            // contained.
            _reportLayout.SetReportLayoutProperties(Utilities.ReadAsBinary(filePath));

            MarkDirty();

            OnDataBindingChanged();
        }

        public bool SaveEnabled
        {
            get
            {
                // Edit and create rights lead to the same test, so saving is allowed only when the
                // user holds either right and the model is not read-only; with neither right it is
                // false.
                if (AuthorizationRules.CanEditObject(typeof(ReportLayoutModel)))
                   return !_reportLayout.IsReadOnly ? true : false;
                else if (AuthorizationRules.CanCreateObject(typeof(ReportLayoutModel)))
                   return !_reportLayout.IsReadOnly ? true : false;
                return false;
            }
        }

        /// <summary>
        /// StateEnabled and StateReadOnly are always opposites, both driven by whether the
        /// application runs at the parent.
        /// </summary>
        public bool StateEnabled
        {
            get
            {
                if(_isRunningParent)
                        return true;
                return false;
            }
        }

        public bool StateReadOnly
        {
            get
            {
                if (_isRunningParent)
                    return false;
                return true;
            }
        }

        protected override void BindToDomainModels()
        {
            if (_reportLayout == null)
                return;

            _reportLayout.PropertyChanged += new PropertyChangedEventHandler(_reportLayout_PropertyChanged);
            // Replaces any earlier registration under this name, so other code resolves the model
            // being edited. The externally controlled lifetime manager holds only a weak reference
            // and does not dispose the model, which leaves disposal to UnbindFromDomainModels.
            Unity.Instance.RegisterInstance<IReportLayout>("CurrentReportModelInstance", _reportLayout, new Microsoft.Practices.Unity.ExternallyControlledLifetimeManager());
        }

        protected override void UnbindFromDomainModels()
        {
            if (_reportLayout == null)
                return;

            // Unsubscribing before Dispose keeps any change notice raised during disposal from
            // reaching this presentation.
            _reportLayout.PropertyChanged -= _reportLayout_PropertyChanged;

            _reportLayout.Dispose();
            _reportLayout = null;
        }

        /// <summary>
        /// Re-raises the model's change notice under the same property name, so proxies named like
        /// their model property, such as LayoutName, refresh directly.
        /// </summary>
        private void _reportLayout_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e.PropertyName);
        }
    }
}
