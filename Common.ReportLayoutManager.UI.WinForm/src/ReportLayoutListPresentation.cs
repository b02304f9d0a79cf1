/*
 * Drives a list screen of report layouts. Rows are loaded once, on the first read of List, from
 * the injected model using the "ReportLayoutList" list configuration. Each column gets caption,
 * format, checkbox and width properties, and the rows are exposed through a BindingSource. Moving
 * the current row copies its LayoutId into SelectedReportLayoutId; Edit uses that id to open the
 * detail view with a filter, and Add opens the same view with no filter, both in the modal
 * "ReportLayout" window region registered in the constructor. ReportLayoutAdded and
 * ReportLayoutUpdated broker events re-query one layout by id and merge it into the loaded table,
 * so the list follows what the detail screen saves.
 */
#region

using System;
using System.Data;
using System.Windows.Forms;

using Microsoft.Practices.Unity;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.EventBroker;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Types.Lists;
using VeldeBex.Lists.Business;
using C1.Win.C1FlexGrid;

using Common.Types.ReportLayout;
using VeldeBex.Security;
#endregion

namespace Common.ReportLayoutManager.UI.WinForm.Presentation
{
  /// <summary>
  /// Presentation model for a list of ReportLayout objects.
  /// <para>
  /// This model is a decorator around a concrete implementation of 
  /// <see cref="IReportLayout"/>, providing UI specific behaviour and 
  /// delegating the invocation of domain logic to the decorated instance.
  /// </para>
  /// </summary>
  public class ReportLayoutListPresentation : PresentationModelBase
  {
    /// <summary>
    /// Model used for every list query; UnbindFromDomainModels disposes it and sets it to null.
    /// </summary>
    private IReportLayout _reportLayout;
    /// <summary>
    /// Null until List is first read; PrepareList fills it, and the event handlers merge fresh rows
    /// into its first table.
    /// </summary>
    private DataSet _reportLayoutList;
    private BindingSource _reportLayoutListBindingSource = null;
    /// <summary>
    /// An id of zero or below means no row is chosen, and Edit then does nothing.
    /// </summary>
    private int _selectedReportLayoutId;

    public ReportLayoutListPresentation(IReportLayout reportLayoutModel)
    {
      _reportLayout = reportLayoutModel;

      DisplayName = "Report Layouts";

      _reportLayoutListBindingSource = new BindingSource();
      // Each move of the current row updates SelectedReportLayoutId, which Edit reads.
      _reportLayoutListBindingSource.CurrentChanged += new EventHandler(_reportLayoutListBindingSource_CurrentChanged);

      // Subscribe to the ReportLayoutAdded and ReportLayoutUpdated events
      ApplicationEventBroker.Instance.RegisterSubscriber("ReportLayoutAdded", HandleReportLayoutAdded);
      ApplicationEventBroker.Instance.RegisterSubscriber("ReportLayoutUpdated", HandleReportLayoutUpdated);

      // Must run before List is read, because it loads the _listConfig that PrepareList and the
      // event handlers use.
      BindToDomainModels();


      // With no detection service registered, _isRunningParent stays false, so the screen acts as
      // the child: StateEnabled is false and the button reads "&View".
      if (Unity.Instance.IsRegistered<VeldeBex.Security.IParentChildDetectionService>())
      {
        VeldeBex.Security.IParentChildDetectionService detectionSrvc = Unity.Instance.Resolve<VeldeBex.Security.IParentChildDetectionService>();
        _isRunningParent = detectionSrvc.IsRunningAtParent();
      }


      // Host window for the detail view; the region gets a window-modal behavior, so a view shown
      // there is opened modally over the list.
      ReportLayout = new Form();
      ReportLayout.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      RegionManager.Instance.RegisterRegion("ReportLayout", this.ReportLayout);
      RegionManager.Instance.GetRegion("ReportLayout").AddBehavior(RegionBehaviorFactory.CreateWindowModalBehavior(true));
    }
    
    protected override void OnDispose()
    {
      // A new delegate for the same method still removes the one attached in the constructor,
      // because delegate equality compares target and method.
      _reportLayoutListBindingSource.CurrentChanged -= new EventHandler(_reportLayoutListBindingSource_CurrentChanged);
      _reportLayoutListBindingSource = null;

      ApplicationEventBroker.Instance.UnregisterSubscriber("ReportLayoutAdded", HandleReportLayoutAdded);
      ApplicationEventBroker.Instance.UnregisterSubscriber("ReportLayoutUpdated", HandleReportLayoutUpdated);

      // Disposes the injected model, so list queries cannot run after disposal.
      UnbindFromDomainModels();

      // Guarded because no view may ever have been added under that name.
      if (RegionManager.Instance.GetRegion("ReportLayout").ContainsView("ReportLayout"))
              RegionManager.Instance.GetRegion("ReportLayout").RemoveView("ReportLayout");
      RegionManager.Instance.UnregisterRegion("ReportLayout");

      base.OnDispose();
    }

    public BindingSource List
    {
      get
      {
        // The first read loads the list and raises a data-binding change; later reads return the
        // same binding source without querying again.
        if (_reportLayoutList == null)
        {
          PrepareList();
          this.OnDataBindingChanged();          
        }

        return _reportLayoutListBindingSource;
      }
    }

    

    public int SelectedReportLayoutId
    {
      get { return _selectedReportLayoutId; }
      set 
      { 
        _selectedReportLayoutId = value;
        OnPropertyChanged("SelectedReportLayoutId");
      }
    }

    public void Add()
    {
      UserAction action = new UserAction(UserActions.Add);

      // The detail view is resolved through Unity, with the action passed to its "action"
      // constructor parameter; any earlier ReportLayoutUI view is removed first, so the region
      // holds at most one under that name.
      VeldeBex.Windows.Forms.Composite.ViewPart reportLayoutUI = Unity.Instance.Resolve<ReportLayoutUI>(new ParameterOverride("action", action));
      ReportLayout.ControlBox = true;
      ReportLayout.MaximizeBox = true;
      if (RegionManager.Instance.GetRegion("ReportLayout").ContainsView("ReportLayoutUI"))
              RegionManager.Instance.GetRegion("ReportLayout").RemoveView("ReportLayoutUI");
      RegionManager.Instance.GetRegion("ReportLayout").AddView(reportLayoutUI, "ReportLayoutUI");
      RegionManager.Instance.GetRegion("ReportLayout").ShowView("ReportLayoutUI");
    }

    public void Edit()
    {
      if (SelectedReportLayoutId <= 0)//if a row not selected. (no pk available)
        return;

      // For id 12 the filter text is "LayoutId = 12"; it travels with the Update action so the
      // detail view loads that layout.
      FilterCriteria filter = new FilterCriteria("LayoutId = " + SelectedReportLayoutId);

      UserAction action = new UserAction(UserActions.Update, filter);

      VeldeBex.Windows.Forms.Composite.ViewPart reportLayoutUI = Unity.Instance.Resolve<ReportLayoutUI>(new ParameterOverride("action", action));
      ReportLayout.ControlBox = true;
      ReportLayout.MaximizeBox = true;
      if (RegionManager.Instance.GetRegion("ReportLayout").ContainsView("ReportLayoutUI"))
              RegionManager.Instance.GetRegion("ReportLayout").RemoveView("ReportLayoutUI");
      RegionManager.Instance.GetRegion("ReportLayout").AddView(reportLayoutUI, "ReportLayoutUI");
      RegionManager.Instance.GetRegion("ReportLayout").ShowView("ReportLayoutUI");
    }

    #region State Properties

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

    public string EditButtonText
    {
      get
      {
        // The ampersand marks the access-key letter in WinForms button text.
        return _isRunningParent ? "&Edit" : "&View";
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

      // Loads the columns, criteria, sort order, captions, formats and widths named
      // "ReportLayoutList"; with no model this is skipped and _listConfig stays null.
      _listConfig = BusinessListConfigReader.GetListConfiguration("ReportLayoutList");


    }

    /// <summary>
    /// Removes subscriptions with the domain model's events.
    /// </summary>
    protected override void UnbindFromDomainModels()
    {
      if (_reportLayout == null) return;

      _reportLayout.Dispose();
      _reportLayout = null;
    }

    private void _reportLayoutListBindingSource_CurrentChanged(object sender, EventArgs e)
    {
      // Current is null when the list is empty, and the previous selection is then kept.
      if (_reportLayoutListBindingSource.Current != null)
      {
        DataRow dr = ((DataRowView)_reportLayoutListBindingSource.Current).Row;
        // The converter is given 0 as its default, and Edit ignores ids of 0 or below.
        _selectedReportLayoutId = DBValueToCLRConverter.ToInt(dr["LayoutId"], 0);

        // Assigning through the property as well raises PropertyChanged("SelectedReportLayoutId")
        // for bound controls.
        SelectedReportLayoutId = _selectedReportLayoutId;
      }
    }

    private void HandleReportLayoutAdded(object sender, GlobalEventArgs e)
    {
      int id;
      // The event data carries the saved layout's id; data that does not parse as an integer is
      // ignored.
      if (Int32.TryParse(e.EventData.ToString(), out id))
      {
        // Added layouts are fetched only while not extinct: id 7 gives "LayoutId = 7 AND Extinct =
        // 0", and Merge appends the returned row to the loaded table.
        FilterCriteria criteria = new FilterCriteria(string.Format("LayoutId = {0} AND Extinct = {1}", id, 0));

        DataSet newrow = _reportLayout.GetList(_listConfig.Columns, criteria, null);
        _reportLayoutList.Tables[0].Merge(newrow.Tables[0]);

      }
    }

    private void HandleReportLayoutUpdated(object sender, GlobalEventArgs e)
    {
      int id;
      if (Int32.TryParse(e.EventData.ToString(), out id))
      {
        // No Extinct condition here, so a layout updated to extinct is still fetched; the primary
        // key set in PrepareList lets Merge match the existing LayoutId row.
        FilterCriteria criteria = new FilterCriteria(string.Format("LayoutId = {0}", id));

        DataSet newrow = _reportLayout.GetList(_listConfig.Columns, criteria, null);
        _reportLayoutList.Tables[0].Merge(newrow.Tables[0]);
      }
    }

    private void PrepareList()
    {
      // Only the first table of the returned set is decorated and bound.
      _reportLayoutList = _reportLayout.GetList(_listConfig.Columns, _listConfig.Criteria, _listConfig.SortOrder);

      foreach (DataColumn column in _reportLayoutList.Tables[0].Columns)
      {
        column.AddColumnProperty(ExtendedColumnProperties.Caption, _listConfig.GetCaption(column.ColumnName));
        column.AddColumnProperty(ExtendedColumnProperties.Format, _listConfig.GetFormat(column.ColumnName));

        if (_listConfig.IsCheckboxFormat(column.ColumnName))
          column.AddColumnProperty(ExtendedColumnProperties.ForceBoolean, true);

        
        column.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, _listConfig.GetWidth(column.ColumnName));
      }

      _reportLayoutList.Tables[0].AddTableProperty(ExtendedTableProperties.FilterStyle, 'D');
      //setting PK is must in order to have functional sort mechanism
      _reportLayoutList.Tables[0].SetPrimaryKey("LayoutId");

      _reportLayoutListBindingSource.DataSource = _reportLayoutList.Tables[0]; 
    }

    private ConfiguredList _listConfig;
    /// <summary>
    /// Modal host window for the detail view, registered as region "ReportLayout".
    /// </summary>
    private Form ReportLayout;
    /// <summary>
    /// True only when a registered detection service reports running at the parent.
    /// </summary>
    private bool _isRunningParent;

    #endregion
  }
}
