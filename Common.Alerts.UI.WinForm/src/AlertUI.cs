/*
 * Shows the alerts of one receiver and priority, with the grid and detail fields bound to an
 * AlertPresentation passed into the constructor. Bindings are built when the view is shown and
 * rebuilt whenever the model raises DataBindingChanged. Closing the view detaches the model,
 * disposes it and drops it. Previous and Next move the model's current alert. Close deletes alerts
 * marked hidden and removes the view from its host region, and Escape takes the same path. Errors
 * from these actions go to the "WinFormUIPolicy" exception policy, which decides whether to
 * rethrow.
 */
using System;
using System.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using VeldeBex;
using VeldeBex.Windows.Forms;
using Common.Alerts.UI.WinForm.Presentation;
using Microsoft.Practices.Unity;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Core;
using C1.Win.C1FlexGrid;
using VeldeBex.Windows.Forms.Controls;

namespace Common.Alerts.UI.WinForm
{
    public partial class AlertUI : VeldeBex.Windows.Forms.Composite.ViewPart 
	{
		#region "Declarations"
        private AlertPresentation _pmodel;
		#endregion
		
		#region "Constructors"
        public AlertUI(AlertPresentation pmodel)
        {
              

            InitializeComponent();

            _pmodel = pmodel;
            InitialFocus = this.flexAlert;


            //Set data binding
            BindToPresentationModel();
        }

        #endregion
		
		#region "Private Methods"
		
		private void BindToPresentationModel()
		{
			// Bind to the presentation model
			if(_pmodel == null) return;
			
			// Subscribe to Databinding events           
            _pmodel.DataBindingChanged += _pmodel_DataBindingChanged;
		}
		
		/// <summary>
		/// Runs at close and leaves _pmodel null. IsDirty and the handlers below use _pmodel
		/// without a check, so nothing should reach them afterwards.
		/// </summary>
		private void UnbindFromPresentationModel()
		{
			
			// Unbind from the presentation model
			if(_pmodel == null) return;
			
			// Unsubscribe to Databinding events            
            _pmodel.DataBindingChanged -= _pmodel_DataBindingChanged;
			
			// Clear all databindings of the controls
			WindowsHelper.ClearDataBinding((Control)this);
			
			// Dispose the representation model.
			_pmodel.Dispose();
			_pmodel = null;
		}

		public override bool IsDirty
		{
			get { return _pmodel.IsDirty; }
		}

        protected override void ViewPart_Showing()
		{
			try
			{

                SetDataBinding();
			}
			catch(Exception ex)
			{
                // A true result means the policy wants the exception propagated, and a bare throw
                // keeps its original stack trace.
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                { throw; }
			}               
		}


        protected override void ViewPart_Closing()
		{
            UnbindFromPresentationModel();			
		}             

		#endregion


        #region "Overridden Methods"

        public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e)
        {
        
            if (e.KeyCode == Keys.Escape)
                btnClose.PerformClick();
               

        }
        #endregion
      
		#region "Event Handlers"

        /// <summary>
        /// Clearing first stops repeated calls, one per DataBindingChanged, from stacking a second
        /// binding onto each control.
        /// </summary>
        private void SetDataBinding()
        {
           

            //clear all data bindings
            WindowsHelper.ClearDataBinding(this);

            //Bind data to grids
            flexAlert.SetDataBinding(_pmodel.AlertCollection, "");

            //Bind Controls to ViewModel
            WindowsHelper.AddDataBinding(this.txtAlert, _pmodel, "Text", "AlertText");
            WindowsHelper.AddDataBinding(this.txtCode, _pmodel, "Text", "AlertCode");
            WindowsHelper.AddDataBinding(this.txtPriority, _pmodel, "Text", "Priority");
            WindowsHelper.AddDataBinding(this.txtAlertTime, _pmodel, "Text", "AlertTime");
            WindowsHelper.AddDataBinding(this.txtSender, _pmodel, "Text", "Sender");
            // The checkbox reads "Do not show this alert again" and is bound to AlertDisplay. The
            // model turns that flag into the current row's Display value.
            WindowsHelper.AddDataBinding(this.chkShowAlert, _pmodel, "Checked", "AlertDisplay",true);
            

            DataBindings.Add("DisplayName", _pmodel, "DisplayName");
        } 
        private void btnClose_Click(object sender, EventArgs e)
		{
			try
			{
                // Alerts whose checkbox was ticked are deleted from the store before the view is
                // removed from its host region.
                _pmodel.DeleteHiddenAlert();
                HostRegion.RemoveView(this.RegisteredName, true);
			}
			catch(Exception ex)
			{
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                { throw; }
			}
		}

		private void _pmodel_DataBindingChanged(object sender, DataBindingChangedEventArgs e)
		{
            SetDataBinding();
		}

        private void btnPrevious_Click(object sender, EventArgs e)
        {
			try
			{
                // Moving the binding source makes the model copy the new row into its detail
                // properties, and the bound text boxes then show them.
                _pmodel.PreviousAlert();
			}
			catch(Exception ex)
			{
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                { throw; }
			}

        }

        private void btnNext_Click(object sender, EventArgs e)
        {
			try
			{
                _pmodel.NextAlert();
			}
			catch(Exception ex)
			{
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                { throw; }
			}

        }


        #endregion

       
    }
       
}
