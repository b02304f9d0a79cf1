/*
 * Wraps one report layout model for a detail screen. New or Get loads it and records whether the
 * session is an add or an update; property reads pass through, with code letters for printing mode
 * and owner turned into display text. Save persists the model, then raises ReportLayoutAdded or
 * ReportLayoutUpdated carrying the layout's id, both published through the application event
 * broker under those names and picked up by the list screen. After an add, the model is disposed
 * and replaced by a fresh new one from Unity so another entry can follow. Each bound model is
 * registered in Unity as "CurrentReportModelInstance", and its PropertyChanged events are
 * forwarded as this object's own.
 */
#region

using System;
using System.Drawing;
using System.Windows;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.EventBroker;
using VeldeBex.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.Validation.Integration;
using Microsoft.Practices.Unity;
using Common.Types.ReportLayout;
using Common.ReportLayoutManager.Business;
using VeldeBex.Security;

#endregion

namespace Common.ReportLayoutManager.UI.WinForm.Presentation
{
  /// <summary>
  /// Presentation model for a ReportLayout object.
  /// <para>
  /// This model is a decorator around a concrete implementation of 
  /// <see cref="IReportLayout"/>, providing UI specific behaviour and 
  /// delegating the invocation of domain logic to the decorated instance.
  /// </para>
  /// </summary>
  public class ReportLayoutPresentation : PresentationModelBase
  {
    /// <summary>
    /// This event is raised after a ReportLayout Object has been added.
    /// </summary>
    public event EventHandler<GlobalEventArgs> ReportLayoutAdded;

    /// <summary>
    /// This event is raised after a ReportLayout Object has been updated.
    /// </summary>
    public event EventHandler<GlobalEventArgs> ReportLayoutUpdated;
    /// <summary>
    /// Raising with no subscribers is a no-op because of the null check.
    /// </summary>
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

    /// <summary>
    /// Replaced after every saved add; UnbindFromDomainModels disposes it and sets it to null.
    /// </summary>
    private IReportLayout _reportLayout;
    
    /// <summary>
    /// False unless a registered detection service reports the parent; drives StateEnabled and
    /// StateReadOnly.
    /// </summary>
    private bool _isRunningParent;

    public ReportLayoutPresentation(IReportLayout reportLayout)
    {
      _reportLayout = reportLayout;

      DisplayName = "Report Layout";
      // The broker publishes this object's events of these names, so the list presentation's
      // subscribers receive Save's notifications.
      ApplicationEventBroker.Instance.RegisterPublisher("ReportLayoutAdded", this, "ReportLayoutAdded");
      ApplicationEventBroker.Instance.RegisterPublisher("ReportLayoutUpdated", this, "ReportLayoutUpdated");

      BindToDomainModels();

      if (Unity.Instance.IsRegistered<VeldeBex.Security.IParentChildDetectionService>())
      {
        VeldeBex.Security.IParentChildDetectionService detectionSrvc = Unity.Instance.Resolve<VeldeBex.Security.IParentChildDetectionService>();
        _isRunningParent = detectionSrvc.IsRunningAtParent();
      }
    }

    /// <summary>
    /// New sets this to Add and Get sets it to Update; while it is null, Save raises no event and
    /// keeps the current model.
    /// </summary>
    private UserAction _lastAction = null;

    protected override void OnDispose()
    {
      ApplicationEventBroker.Instance.UnregisterPublisher("ReportLayoutAdded", this, "ReportLayoutAdded");
      ApplicationEventBroker.Instance.UnregisterPublisher("ReportLayoutUpdated", this, "ReportLayoutUpdated");

      UnbindFromDomainModels();
      
      base.OnDispose();
    }

    public int Id
    {
      get { return _reportLayout.Id; }
    }

    [VABPropertyValidationRouter(typeof(ReportLayoutModel), "LayoutName")]
    public String LayoutName
    {
      get { return _reportLayout.LayoutName; }
      set
      {
        _reportLayout.LayoutName = value;
      }
    }

    public string PrintingMode
    {
      // "G" shows "Graphics" and "T" shows "Text"; any other code, null included, shows an empty
      // string.
      get { return _reportLayout.PrintingMode == "G" ? "Graphics" : (_reportLayout.PrintingMode == "T" ? "Text" : ""); }
    }

    public string Owner
    {
      // "H" shows "Head Office", "S" shows "Site" and "A" shows "Any"; anything else shows an
      // empty string.
      get { return _reportLayout.LayoutOwner == "H" ? "Head Office" : (_reportLayout.LayoutOwner == "S" ? "Site" : (_reportLayout.LayoutOwner == "A" ? "Any" : "")); }
    }

    public string Category
    {
      get { return _reportLayout.Category; }
    }

    public string PrintingVersion
    {
      get { return _reportLayout.PrintingVersion; }
    }

    public Int32 Extinct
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

    public override bool IsDirty
    {
      get { return base.IsSelfDirty; }
      protected set { base.IsDirty = value; }
    }

    /// <summary>
    /// Initialises the presentation model with a new instance
    /// of the underlying domain object <see cref="IReportLayout"/>
    /// </summary>
    public void New()
    {
      _lastAction = new UserAction(UserActions.Add);
      _reportLayout.New();

      this.OnDataBindingChanged();
    }

    /// <summary>
    /// Populates the presentation model with an instance
    /// of the underlying domain object <see cref="IReportLayout"/>
    /// </summary>
    public void Get(FilterCriteria criteria)
    {
      _lastAction = new UserAction(UserActions.Update);
      _reportLayout.Get(criteria);

      this.OnDataBindingChanged();
    }

    /// <summary>
    /// Saves the current instance of the domain object <see cref="IReportLayout"/>
    /// to the database.
    /// </summary>
    public void Save()
    {
      // If the model's Save throws, no event is raised and no success message is shown.
      _reportLayout.Save();

      if( _lastAction != null )
        if( _lastAction.Action == UserActions.Add )
          OnReportLayoutAdded(this, new GlobalEventArgs(Id));
        else
          OnReportLayoutUpdated(this, new GlobalEventArgs(Id));

      WindowsHelper.ShowSaveSuccessful();

      if( _lastAction != null )
        if( _lastAction.Action == UserActions.Add )
        {
          // The old model is disposed and detached first; BindToDomainModels then registers the
          // new one under the same Unity name, and _lastAction stays Add, so the next Save is
          // again treated as an add.
          UnbindFromDomainModels();
          _reportLayout = Unity.Instance.Resolve<IReportLayout>();
          _reportLayout.New();
          BindToDomainModels();
          this.OnDataBindingChanged();
        }
    }

    public void LoadLayoutData(string filePath)
    {
      // A null or empty path does nothing, leaving the model and dirty state unchanged.
      if (string.IsNullOrEmpty(filePath))
        return;

      // The whole file is read as bytes and handed to the model, which sets its layout properties
      // from them.
      _reportLayout.SetReportLayoutProperties(VeldeBex.Utilities.ReadAsBinary(filePath));
      MarkDirty();
      this.OnDataBindingChanged();
    }

    #region State Properties

    public bool SaveEnabled
    {
      get
      {
        // Either edit or create permission allows saving, and in both cases only while the model
        // is not read-only.
        if (AuthorizationRules.CanEditObject(typeof(ReportLayoutModel)))
          return _reportLayout.IsReadOnly == false ? true : false;
        else
          if (AuthorizationRules.CanCreateObject(typeof(ReportLayoutModel)))
            return _reportLayout.IsReadOnly == false ? true : false;
          else
            return false;
      }
    }

    public bool StateEnabled
    {
      get
      {
        if (_isRunningParent)//parent
          return true;
        else//child
          return false;
      }
    }

    /// <summary>
    /// Always the inverse of StateEnabled.
    /// </summary>
    public bool StateReadOnly
    {
      get
      {
        if (_isRunningParent)//parent
          return false;
        else//child
          return true;
      }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Subscribe the presentation model to the domain model's events.
    /// </summary>
    protected override void BindToDomainModels()
    {
      if (_reportLayout == null) return;

      _reportLayout.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(_reportLayout_PropertyChanged);

      // With ExternallyControlledLifetimeManager, Unity does not dispose this instance;
      // UnbindFromDomainModels disposes it instead.
      UnityContainerExtensions.RegisterInstance<IReportLayout>(VeldeBex.Unity.Instance, "CurrentReportModelInstance", _reportLayout, new ExternallyControlledLifetimeManager());
    }

    /// <summary>
    /// Removes subscriptions with the domain model's events.
    /// </summary>
    protected override void UnbindFromDomainModels()
    {
      if (_reportLayout == null) return;

      // The handler is removed before disposal, and the field is then set to null, so a second
      // call returns early.
      _reportLayout.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(_reportLayout_PropertyChanged);
      _reportLayout.Dispose();
      _reportLayout = null;
    }
          
    private void _reportLayout_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
      // Re-raises with the same property name, so controls bound to this object refresh when, for
      // example, the model's LayoutName changes.
      this.OnPropertyChanged(e.PropertyName);
    }

    #endregion
  }
}
