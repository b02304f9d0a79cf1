/*
 * Hosts the scheduled job manager as a view part bound to a WinJobPresentation. The grid shows the
 * model's job list, the text box shows its job description, and the status label and the start and
 * stop buttons follow its derived service properties. Bindings are built when the part is shown
 * and rebuilt each time the model raises DataBindingChanged. Button clicks call into the model and
 * route any exception through the WinFormUIPolicy exception policy, and closing the part unbinds
 * and disposes the model.
 */
using System;
using System.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

using VeldeBex.WinServices.UI.WinForm.Presentation;
using VeldeBex.Windows.Forms;

namespace VeldeBex.WinServices.UI.WinForm
{
	public partial class WinJobManager : VeldeBex.Windows.Forms.Composite.ViewPart
	{
		#region Private Fields. -------------------------------------------------------

		/// <summary>
		/// Set once in the constructor, then disposed and cleared when the part closes.
		/// </summary>
		private WinJobPresentation _pmodel;

		private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnDeactivateJob;
		private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnActivateJob;
		private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnStartWinService;
		private System.Windows.Forms.Label lblStatus;
		private System.Windows.Forms.Label label1;
		private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnStopWinService;
		private VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid flexList;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtJobDescription;

		#endregion

		#region  Public Constructor ---------------------------------------

		/// <summary>
		/// Bound constructor.
		/// </summary>
		public WinJobManager(WinJobPresentation pmodel)
		{
			InitializeComponent();

			_pmodel = pmodel;
			// Only subscribes to DataBindingChanged; the bindings themselves are created when the
			// part is shown.
			BindToPresentationModel();
		}

		#endregion

		#region IViewPart Members ------------------------------------------------------------

		public override bool IsDirty
		{
			get
			{	// IViewPart.
				return _pmodel.IsDirty;
			}
		}

		#endregion

		#region Protected Methods. -----------------------------------------------

		protected override void ViewPart_Showing()
		{
			SetDataBinding();
		}
		protected override void ViewPart_Closing()
		{
			UnbindFromPresentationModel();
		}

		protected override void Register_Regions()
		{
		}

		protected override void Unregister_Regions()
		{
		}

		#endregion

		#region Private Event Handlers. --------------------------------------------------

		private void btnStartWinService_Click(object sender, System.EventArgs e)
		{
			try
			{	// Start the Scheduling Engine.
				// StartService ignores this argument and always uses the scheduler service name it
				// chose itself.
				_pmodel.StartService("");
			}
			catch (Exception ex)
			{
				// The exception is rethrown only when the policy returns true; otherwise it counts
				// as handled and the click ends without an error.
				if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
					throw;
			}
		}

		private void btnStopWinService_Click(object sender, System.EventArgs e)
		{
			try
			{	// Stop the Scheduling Engine.
				// As with Start, the empty name is ignored by the model.
				_pmodel.StopService("");
			}
			catch (Exception ex)
			{
				if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
					throw;
			}
		}

		private void btnActivateJob_Click(object sender, System.EventArgs e)
		{
			try
			{	// Activate a job.
				// Acts on whichever job row was last current in the grid.
				_pmodel.ActivateJob();
			}
			catch (Exception ex)
			{
				if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
					throw;
			}
		}

		private void btnDeactivateJob_Click(object sender, System.EventArgs e)
		{
			try
			{	// Dectivate a job.
				_pmodel.DeactivateJob();
			}
			catch (Exception ex)
			{
				if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
					throw;
			}
		}

		#endregion

		#region Private methods. -------------------------------------------------------------

		private void BindToPresentationModel()
		{
			if (_pmodel is null)
				return;

			// The model raises this at the end of BindToDomainModels, after it has reloaded the
			// job list and the service status.
			_pmodel.DataBindingChanged += _pmodel_DataBindingChanged;
		}

		private void _pmodel_DataBindingChanged(object sender, DataBindingChangedEventArgs e)
		{
			SetDataBinding();
		}

		private void SetDataBinding()
		{
			// Cleared first because this runs on Showing and again on every DataBindingChanged,
			// and adding a second binding to the same control property would make DataBindings.Add
			// throw.
			WindowsHelper.ClearDataBinding(this);

			// Scheduling engine service grid.
			flexList.SetDataBinding(_pmodel.List, "");

			txtJobDescription.AddDataBinding(_pmodel, "Text", "JobDescription");

			// Service status.
			lblStatus.DataBindings.Add("Text", _pmodel, "ServiceStatusDisplay");
			// Enabled follows ServiceStatus: Start is enabled only when the service is stopped,
			// and Stop only when it is running.
			btnStartWinService.DataBindings.Add("Enabled", _pmodel, "ServiceStartEnabled");
			btnStopWinService.DataBindings.Add("Enabled", _pmodel, "ServiceStopEnabled");

			DataBindings.Add("DisplayName", _pmodel, "DisplayName");
		}

		private void UnbindFromPresentationModel()
		{
			if (_pmodel is null)
				return;

			// Unsubscribes and clears the bindings before Dispose, so no control stays bound to a
			// disposed model; the null check above makes a second close a no-op.
			_pmodel.DataBindingChanged -= _pmodel_DataBindingChanged;
			WindowsHelper.ClearDataBinding(this);
			_pmodel.Dispose();
			_pmodel = null;
		}

		#endregion

	}
}
