/*
 * WinForms list view for stock point transfers: a grid with Add, Edit, Delete and Close buttons,
 * each action passed to the presentation model. The constructor subscribes to the model's
 * DataBindingChanged. When the view is shown, reading List loads the data and raises that event,
 * and SetDataBinding then binds the grid, the button states and the display name. Closing the view
 * unsubscribes and disposes the presentation model.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Types.Lists;

using VeldeBex.Windows.Forms;
using VeldeBex.Lists.Business;
using VeldeBex.Windows.Forms.Composite;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;


using IXLEDEX.StockPointTransfer.UI.WinForm.Presentation;

namespace IXLEDEX.StockPointTransfer.UI.WinForm
{
  public partial class StockPointTransferList : ViewPart
  {
   StockPointTransferListPresentation _pmodel;
   BindingSource _list;
   
   public StockPointTransferList(StockPointTransferListPresentation pmodel)
   {
    InitializeComponent();
    _pmodel = pmodel;

    // Double-clicking a grid row acts the same as pressing Edit.
    flexList.DoubleClickActionButton = btnEdit;

    // Uses the same "StockTransferList" name as the list configuration that the presentation model
    // reads.
    flexList.ShowContextMenu("StockTransferList", true);
    BindToPresentationModel();
   }

   void BindToPresentationModel()
   {
    if (_pmodel == null)
     return;

    this.Name = _pmodel.DisplayName;
    _pmodel.DataBindingChanged += new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
   }

   void UnbindFromPresentationModel()
   {
    if (_pmodel == null)
     return;

    _pmodel.DataBindingChanged -= new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
    // Bindings are cleared before the model is disposed. The view disposes its presentation model,
    // which in turn disposes the business model.
    WindowsHelper.ClearDataBinding(this);

    _pmodel.Dispose();
    _pmodel = null;
   }

   void SetDataBinding()
   {
    // Clear existing databinding first
    WindowsHelper.ClearDataBinding(this);

    // An empty data member binds the grid to the table behind the binding source.
    flexList.SetDataBinding(_pmodel.List, "");

    // Button state follows the authorization rules exposed as model properties.
    btnAdd.DataBindings.Add("Enabled", _pmodel, "AddEnabled");
    btnDelete.DataBindings.Add("Enabled", _pmodel, "DeleteEnabled");
    btnEdit.DataBindings.Add("Text", _pmodel, "EditButtonText");

    this.DataBindings.Add("DisplayName", _pmodel, "DisplayName");
   }
   #region UI Event Handlers
   void btnAdd_Click(object sender, EventArgs e)
   {
    try
    {
     _pmodel.Add();
    }
    catch (Exception ex)
    {
     // Exceptions go to the "WinFormUIPolicy" handling policy; they are rethrown only when the
     // policy asks for it, otherwise the click ends quietly.
     bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
     if (rethrow)
      throw; // Let the unhandled exception handler catch it
    }
   }

   void _pmodel_DataBindingChanged(object sender, EventArgs e)
   {
    SetDataBinding();
   }
   void btnEdit_Click(object sender, EventArgs e)
   {
    try
    {
     _pmodel.Edit();
    }
    catch (Exception ex)
    {
     bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
     if (rethrow)
      throw; // Let the unhandled exception handler catch it
    }
   }
   void btnDelete_Click(object sender, EventArgs e)
   {
    try
    {
     _pmodel.Delete();
    }
    catch (Exception ex)
    {
     bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
     if (rethrow)
      throw; // Let the unhandled exception handler catch it
    }
   }

   private void btnClose_Click(object sender, EventArgs e)
   {
    HostRegion.RemoveView(this.RegisteredName);
   }

   #endregion

   #region "Event Handlers"

   protected override void ViewPart_Closing()
   {
    UnbindFromPresentationModel();
   }



   #endregion

   #region "Implementation"
   protected override void Register_Regions()
   {
    // Register regions to be managed by this ViewPart
   }
   protected override void Unregister_Regions()
   {
    // Unregister regions
   }
   protected override void Register_Actions()
   {
    // Register actions to respond of external system state e.g. security authentication has changed
   }
  
   protected override void ViewPart_Showing()
   {
     // The first read of List loads the data and raises DataBindingChanged, which runs
     // SetDataBinding.
     _list = _pmodel.List;
  }


   public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e)
   {
    // Pressing Escape closes the view the same way the Close button does.
    if (e.KeyCode == Keys.Escape)
     btnClose_Click(btnClose, EventArgs.Empty);
   }

   #endregion
  }

}
