/*
 * Presentation model behind the stock point transfer list view. It loads a configured DataSet of
 * transfer documents through the injected IStockPointTransfer model and exposes the first table
 * through a BindingSource. The list loads lazily on the first read of List, which also raises the
 * data-binding change that makes the view bind to it. The row current in the binding source sets
 * SelectedSTFId, and Edit and Delete turn that id into "STFDocId" filters, while Add and Edit open
 * the entry UI in the root window region. Broker events for added, updated and deleted transfers
 * keep the loaded table in step by merging or removing single rows, and Delete raises the deleted
 * event that this object publishes to the broker.
 */
using System;
using System.Data;
using System.Collections.Generic;
using VeldeBex;
using VeldeBex.Lists.Business;
using VeldeBex.Core;
using VeldeBex.EventBroker;
using VeldeBex.Security;
using VeldeBex.Types.Lists;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;

using NPOS.Types.StockPointTransfer;
using IXLEDEX.StockPointTransfer.Business;
using Microsoft.Practices.Unity;
using System.Windows.Forms;

namespace IXLEDEX.StockPointTransfer.UI.WinForm.Presentation
{
  public class StockPointTransferListPresentation : PresentationModelBase
  {
   public StockPointTransferListPresentation(IStockPointTransfer stockPointTransferModel)
   {
    _stockPointTransferModel = stockPointTransferModel;

    DisplayName = "Stock Point Transfer";

    _stockPointTransferListBindingSource = new BindingSource();
    // Hooked before any data source is set, so every row that becomes current after the list loads
    // updates SelectedSTFId.
    _stockPointTransferListBindingSource.CurrentChanged += new System.EventHandler(_stockPointTransferListBindingSource_CurrentChanged);

    ApplicationEventBroker.Instance.RegisterSubscriber("StockPointTransferAdded", new EventHandler<GlobalEventArgs>(HandleStockPointTransferAdded));
    ApplicationEventBroker.Instance.RegisterSubscriber("StockPointTransferUpdated", new EventHandler<GlobalEventArgs>(HandleStockPointTransferUpdated));
    ApplicationEventBroker.Instance.RegisterSubscriber("StockPointTransferDeleted", new EventHandler<GlobalEventArgs>(HandleStockPointTransferDeleted));

    // The topic published here is the same one subscribed to above, so a delete raised by Delete
    // is routed through the broker to that topic's subscribers, including this object's own
    // handler.
    ApplicationEventBroker.Instance.RegisterPublisher("StockPointTransferDeleted", this, "StockPointTransferDeleted");

    // listConfig must be set before List is read, because PrepareList and the added and updated
    // handlers read its columns.
    BindToDomainModels();
   }

   #region "Event Declarations"
   public event EventHandler<GlobalEventArgs> StockPointTransferDeleted;
   #endregion

   /// <summary>
   /// Removing with new delegate instances works because delegates compare equal by target and
   /// method, so these calls undo what the constructor attached.
   /// </summary>
   protected override void OnDispose()
   {
    // Unbind events and handlers
    _stockPointTransferListBindingSource.CurrentChanged -= new EventHandler(_stockPointTransferListBindingSource_CurrentChanged);
    _stockPointTransferListBindingSource = null;

    ApplicationEventBroker.Instance.UnregisterSubscriber("StockPointTransferAdded", new EventHandler<GlobalEventArgs>(HandleStockPointTransferAdded));
    ApplicationEventBroker.Instance.UnregisterSubscriber("StockPointTransferUpdated", new EventHandler<GlobalEventArgs>(HandleStockPointTransferUpdated));
    ApplicationEventBroker.Instance.UnregisterSubscriber("StockPointTransferDeleted", new EventHandler<GlobalEventArgs>(HandleStockPointTransferDeleted));

    ApplicationEventBroker.Instance.UnregisterPublisher("StockPointTransferDeleted", this, "StockPointTransferDeleted");

    UnbindFromDomainModels();

    base.OnDispose();
   }

   public BindingSource List
   {
    get
    {
     // The list stays null until the first read. PrepareList fills it and OnDataBindingChanged
     // tells the view to rebind, and later reads return the same binding source without reloading.
     if (_stockPointTransferList == null)
     {
      PrepareList();
      OnDataBindingChanged();
     }

     return _stockPointTransferListBindingSource;
    }
   }

   public int SelectedSTFId
   {
    get { return _selectedSTFId; }
    // Raising the property change lets bindings on SelectedSTFId refresh when the current row
    // changes.
    private set
    {
     _selectedSTFId = value;
     OnPropertyChanged("SelectedSTFId");
    }
   }

   /// <summary>
   /// Create a new add child views to fill client area of parent module
   /// for StockTransfer entry
   /// </summary>
   public void Add()
   {
       string message = "";

       // Add, Edit and Delete all run this check first. When it returns false the model's message
       // is shown and nothing else happens.
       if (!_stockPointTransferModel.IsSettlementThresholdCrossed(out message))
       {
           WindowsHelper.ShowMessage(message, MessageBoxIcon.Error, MessageBoxButtons.OK);
           return;
       }

       UserAction action = new UserAction(UserActions.Add, null);
       ViewPart View = Unity.Instance.Resolve<StockPointTransferUI>(new ParameterOverride("action", action));

       RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).AddView(View, "STFView");
       RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ShowView("STFView");
   }

   
       /// <summary>
   /// Edit a 'selected' SPT document into existing view
   /// </summary>
   public void Edit()
   {

       string message = "";

       if (!_stockPointTransferModel.IsSettlementThresholdCrossed(out message))
       {
           WindowsHelper.ShowMessage(message, MessageBoxIcon.Error, MessageBoxButtons.OK);
           return;
       }

       // Zero or below means no usable row is current; the CurrentChanged handler stores 0 when
       // the STFDocId value cannot be converted.
       if (_selectedSTFId <= 0)
           return;

       // For a selected id of 42 the filter text is "STFDocId= 42", and the entry UI receives it
       // inside the Edit action.
       FilterCriteria filter = new FilterCriteria("STFDocId= " + _selectedSTFId);

       // set user edit 'mode' so UI SPT te can update it's model content
       UserAction action = new UserAction(UserActions.Edit, filter);

       // call create Edit SPT UI, in edit mode passing paremters - expect 'newly resolved SPT object' to be in view
       ViewPart View = Unity.Instance.Resolve<StockPointTransferUI>(new ParameterOverride("action", action));

       RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).AddView(View, "STFView");
       RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ShowView("STFView");
   }

   /// <summary>
   /// Delete a 'selected' SPT document
   /// </summary>
   public void Delete()
   {

       string message = "";

       if (!_stockPointTransferModel.IsSettlementThresholdCrossed(out message))
       {
           WindowsHelper.ShowMessage(message, MessageBoxIcon.Error, MessageBoxButtons.OK);
           return;
       }

      if (_selectedSTFId <= 0)
          return;

      message = string.Empty;
      // The lock key is the STFDocId document type followed by an underscore and the id. If the
      // document is locked, its message is shown and the delete stops before the confirmation
      // prompt.
      string documentId = "" + LockedDocumentTypes.STFDocId + "_" + _selectedSTFId;
      if (_stockPointTransferModel.IsLocked(documentId, out message))
      {
          WindowsHelper.ShowMessage(message, MessageBoxIcon.Error, MessageBoxButtons.OK);
          return;
      }


      if( ! WindowsHelper.ConfirmDelete())
       return;

       FilterCriteria filter = new FilterCriteria("STFDocId = " + _selectedSTFId);

       // The actual delete should be done within the Business logic data access layer
       _stockPointTransferModel.Delete(filter);

       // The event is raised only after the model delete returns. Through the broker it reaches
       // HandleStockPointTransferDeleted, which drops the row from the loaded table.
       OnStockPointTransferDeleted(this, new GlobalEventArgs(_selectedSTFId));
   }


   public bool AddEnabled
   {
    get
    {
     return AuthorizationRules.CanCreateObject(typeof(StockPointTransferModel));
    }
   }
   /// <summary>
   /// Users without edit rights see the button labelled "&amp;View" instead of "&amp;Edit".
   /// </summary>
   public string EditButtonText
   {
     get
     {
       return AuthorizationRules.CanEditObject(typeof(StockPointTransferModel)) ? "&Edit" : "&View";
     }
   }

   public bool DeleteEnabled
   {
    get
    {
     return AuthorizationRules.CanDeleteObject(typeof(StockPointTransferModel));
    }
   }

   /// <summary>
   /// Only the "StockTransferList" list configuration is read here. With a null model, listConfig
   /// stays null.
   /// </summary>
   protected override void BindToDomainModels()
   {
    if (_stockPointTransferModel == null)
     return;

    // Load list configuration settings
    listConfig = BusinessListConfigReader.GetListConfiguration("StockTransferList");
   }

   /// <summary>
   /// The model is disposed and cleared, so a second call returns at the null check.
   /// </summary>
   protected override void UnbindFromDomainModels()
   {
    if (_stockPointTransferModel == null)
     return;

    _stockPointTransferModel.Dispose();
    _stockPointTransferModel = null;
   }

   private void _stockPointTransferListBindingSource_CurrentChanged(object sender, EventArgs e)
   {
    if (_stockPointTransferListBindingSource.Current == null)
     return;

    // The binding source's data is a DataTable, so Current is a DataRowView. A value that cannot
    // be converted gives 0.
    DataRow item = ((DataRowView)_stockPointTransferListBindingSource.Current).Row;
    SelectedSTFId = DBValueToCLRConverter.ToInt(item["STFDocId"], 0);

   }

   private void HandleStockPointTransferAdded(object sender, GlobalEventArgs e)
   {
    int stockPointTransferId;
    // Until the list is first read there are no rows to keep in step; PrepareList loads current data.
    if (_stockPointTransferList == null)
     return;
    // Event data that does not parse as an int is ignored. Otherwise only that row is fetched with
    // the configured columns, and because PrepareList set STFDocId as the primary key, Merge
    // replaces a row with the same key instead of adding a duplicate.
    if (int.TryParse((e.EventData).ToString(), out stockPointTransferId))
    {
     FilterCriteria filter = new FilterCriteria("STFDocId = " + stockPointTransferId);
     DataSet ds = _stockPointTransferModel.GetList(listConfig.Columns, filter, null);
     _stockPointTransferList.Tables[0].Merge(ds.Tables[0]);
    }
   }

   private void HandleStockPointTransferUpdated(object sender, GlobalEventArgs e)
   {
    int stockPointTransferId;
    if (_stockPointTransferList == null)
     return;
    if (int.TryParse((e.EventData).ToString(), out stockPointTransferId))
    {
     FilterCriteria filter = new FilterCriteria("STFDocId = " + stockPointTransferId);
     DataSet ds = _stockPointTransferModel.GetList(listConfig.Columns, filter, null);
     // Handled the same way as an add: merging on the primary key overwrites the existing row with
     // the fresh values.
     _stockPointTransferList.Tables[0].Merge(ds.Tables[0]);
    }
   }

   private void HandleStockPointTransferDeleted(object sender, GlobalEventArgs e)
   {
    int stockPointTransferId;
    if (_stockPointTransferList == null)
     return;
    if (int.TryParse((e.EventData).ToString(), out stockPointTransferId))
    {
     // The primary key allows at most one matching row. An id not in the table leaves the table
     // unchanged.
     DataRow[] rows = _stockPointTransferList.Tables[0].Select("STFDocId= " + stockPointTransferId);
     if (rows.Length > 0)
      _stockPointTransferList.Tables[0].Rows.Remove(rows[0]);
    }
   }
   private void OnStockPointTransferDeleted(object sender, GlobalEventArgs e)
   {
    if (StockPointTransferDeleted != null)
     StockPointTransferDeleted(sender, e);
   }

   private void PrepareList()
   {
    // Table 0 of the returned set is the list shown, filtered and sorted by the configured
    // criteria and sort order.
    _stockPointTransferList = _stockPointTransferModel.GetList(listConfig.Columns , listConfig.Criteria , listConfig.SortOrder);

    foreach (DataColumn column in _stockPointTransferList.Tables[0].Columns)
    {
     // Caption, format, checkbox and width settings from the list configuration are attached to
     // each column as extended properties for the grid to read.
     Utilities.AddColumnProperty(column, ExtendedColumnProperties.Caption, listConfig.GetCaption(column.ColumnName));
     Utilities.AddColumnProperty(column, ExtendedColumnProperties.Format, listConfig.GetFormat(column.ColumnName));
     if (listConfig.IsCheckboxFormat(column.ColumnName))
      Utilities.AddColumnProperty(column, ExtendedColumnProperties.ForceBoolean, true);

     Utilities.AddColumnProperty(column, ExtendedColumnProperties.WidthInPercentage, listConfig.GetWidth(column.ColumnName));
    }

    Utilities.AddTableProperty(_stockPointTransferList.Tables[0], ExtendedTableProperties.FilterStyle, 'D');
    Utilities.AddTableProperty(_stockPointTransferList.Tables[0], ExtendedTableProperties.ReadOnly, true);

    // The key on STFDocId is what lets the added and updated handlers merge rows in place.
    Utilities.SetPrimaryKey(_stockPointTransferList.Tables[0], "STFDocId");

    // Assigned last, so the table is exposed only after its columns and table properties are set.
    _stockPointTransferListBindingSource.DataSource = _stockPointTransferList.Tables[0];
   }

   #region "Private Members"
   IStockPointTransfer _stockPointTransferModel;
   DataSet _stockPointTransferList;
   BindingSource _stockPointTransferListBindingSource;
   int _selectedSTFId;

   ConfiguredList listConfig;

   #endregion
  }
}
