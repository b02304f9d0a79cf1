/*
 * Shows a grid of deposit and refund bills and forwards each action button to a presentation
 * model. The constructor builds the controls, subscribes to the model's DataBindingChanged event
 * and lets the model build its filter controls inside pnlFilter. Each time that event fires, every
 * binding on the view is cleared and rebuilt against the model's current list and button-state
 * properties. Closing unsubscribes, clears the bindings and disposes the model. Every action
 * button except Cancel calls one model method and passes any exception to the "WinFormUIPolicy"
 * exception policy.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using IXLEDEX.DepRefBill.UI.Presentation;
using VeldeBex.Windows.Forms;
using VeldeBex;
using VeldeBex.Lists;
using IXLEDEX.DepRefBill;
using IXLEDEX.Common;
using IXLEDEX.SharedUI;

using Common.Types;

using Microsoft.Practices.Unity;
using VeldeBex.Types;
using Common.DataSync;
using Microsoft.Practices.EnterpriseLibrary.Validation.Integration;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

namespace IXLEDEX.DepRefBill.UI
{
    public partial class DepRefBillList : ViewPart
    {
        /// <summary>
        /// Owned by this view: it is disposed and set to null when the view closes.
        /// </summary>
        private DepRefBillListPresentation _pmodel;

        /// <summary>
        /// Holds the model's List reference as of the last ViewPart_Showing call and is not updated
        /// when the model raises DataBindingChanged.
        /// </summary>
        private BindingSource _list;

        public DepRefBillList(DepRefBillListPresentation pmodel)
        {
            InitializeComponent();
            _pmodel = pmodel;

            // Links the grid's double-click action to the Edit button.
            flexList.DoubleClickActionButton = btnModify;

            // The handler is attached before NewFilterCriteria runs, so a DataBindingChanged
            // raised while the model sets up the filter still reaches SetDataBinding.
            BindToPresentationModel();
            _pmodel.NewFilterCriteria(pnlFilter);
        }

        private void BindToPresentationModel()
        {
            // Guards against a null model passed to the constructor.
            if (_pmodel == null) return;

            Name = _pmodel.DisplayName;

            _pmodel.DataBindingChanged += new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
        }

        private void UnbindFromPresentationModel()
        {
            if (_pmodel == null) return;

            //end databinding

            _pmodel.DataBindingChanged -= new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
            // Bindings are cleared before the model is disposed, so no control is left bound to a
            // disposed object.
            WindowsHelper.ClearDataBinding(this);

            // The model is set to null after disposal, so a second close returns early at the null
            // check.
            _pmodel.Dispose();
            _pmodel = null;
        }

        private void SetDataBinding()
        {
            //clear existing data bindings
            WindowsHelper.ClearDataBinding(this);

            // An empty data member binds the grid to the list object itself.
            flexList.SetDataBinding(_pmodel.List, "");

            // The Edit button's caption comes from the model, so its label can vary with the
            // current selection.
            WindowsHelper.AddDataBinding(btnModify, _pmodel, "Text", "EditButtonText");
            WindowsHelper.AddDataBinding(btnTakeDeposit, _pmodel, "Enabled", "TakeDepositButtonEnabled");
            WindowsHelper.AddDataBinding(btnGiveRefund, _pmodel, "Enabled", "GiveRefundButtonEnabled");
            WindowsHelper.AddDataBinding(btnVoidBill, _pmodel, "Enabled", "VoidButtonEnabled");
            btnPrint.DataBindings.Add("Enabled", _pmodel, "ReprintEnabled");
            // Keeps the view's DisplayName in step with the model's after the initial Name copy.
            DataBindings.Add("DisplayName", _pmodel, "DisplayName");
        }

        protected override void ViewPart_Closing()
        {
            UnbindFromPresentationModel();
        }

        protected override void ViewPart_Showing()
        {
            _list = _pmodel.List;
        }

        protected override void Register_Regions()
        {
        }

        protected override void Unregister_Regions()
        {
        }

        protected override void Register_Actions()
        {
        }

        private void _pmodel_DataBindingChanged(object sender, DataBindingChangedEventArgs e)
        {
            SetDataBinding();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Removes this view from its host region by its registered name; the model is released
            // in ViewPart_Closing.
            HostRegion.RemoveView(RegisteredName);
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.Edit();
            }
            catch (Exception ex)
            {
                // Call the exception manager from Enterprise Library
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                // HandleException returns true when the policy asks for a rethrow; a bare throw
                // keeps the original stack trace, while a false result swallows the exception
                // here.
                if (rethrow) throw;
            }

        }

        private void btnTakeDeposit_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.AddDepositBill();
            }
            catch (Exception ex)
            {
                // Call the exception manager from Enterprise Library
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        private void btnGiveRefund_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.AddRefundBill();
            }
            catch (Exception ex)
            {
                // Call the exception manager from Enterprise Library
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        private void btnVoidBill_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.VoidBill();
            }
            catch (Exception ex)
            {
                // Call the exception manager from Enterprise Library
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.ViewReport();
            }
            catch (Exception ex)
            {
                // Call the exception manager from Enterprise Library
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        private void btnExportReportData_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.ExportReportDesignData();
            }
            catch (Exception ex)
            {
                // Call the exception manager from Enterprise Library
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }
    }
}
