/*
 * Presents one pivot report layout model to a view: its properties read straight through to the
 * model, and its commands save the model, open the save-as and configuration dialogs, or
 * print-preview it. Construction registers two named event-broker publishers and then binds to the
 * model. Binding hooks the model's PropertyChanged so each change is re-raised from this object.
 * It also puts the model into the container under "CurrentPivotLayoutModelInstance", so dialogs
 * opened later can resolve the same instance. Dispose unregisters both publishers and removes the
 * PropertyChanged hook.
 */
using System;
using Microsoft.Practices.ObjectBuilder2;
using Microsoft.Practices.Unity;
using System.Windows.Forms;
using VeldeBex.Windows.Forms;
using VeldeBex.EventBroker;
using DevExpress.XtraPivotGrid;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Lists;
using VeldeBex.Types;

using Common.Types;

namespace Common.PivotLayout.UI.Presentation
{
	public class PivotReportPresentation : PresentationModelBase
	{

		#region Fields.. 
		private Common.Types.Analytics.IPivotLayout _pivotLayout;
		private int _layoutId;
		private DateTime _fromDate;
		private DateTime _toDate;
		#endregion Fields..

		#region Constructor..
		public PivotReportPresentation(Common.Types.Analytics.IPivotLayout pivotLayoutModel, int layoutId, DateTime fromDate, DateTime toDate)
		{
			_pivotLayout = pivotLayoutModel;
			_layoutId = layoutId;
			_fromDate = fromDate;
			_toDate = toDate;

			// This title is only a placeholder: BindToDomainModels runs next and replaces it with
			// the layout name whenever a model was passed.
			this.DisplayName = "Analytic Report Layouts";

			// Registers this object as publisher of the same-named events declared below;
			// OnDispose must unregister both with identical arguments.
			ApplicationEventBroker.Instance.RegisterPublisher("PivotLayoutUpdated", this, "PivotLayoutUpdated");
			ApplicationEventBroker.Instance.RegisterPublisher("PivotLayoutImported", this, "PivotLayoutImported");
			BindToDomainModels();
		}
		protected override void OnDispose()
		{
			ApplicationEventBroker.Instance.UnregisterPublisher("PivotLayoutUpdated", this, "PivotLayoutUpdated");
			ApplicationEventBroker.Instance.UnregisterPublisher("PivotLayoutImported", this, "PivotLayoutImported");
			UnbindFromDomainModels();
			base.OnDispose();
		}

		#endregion Constructor..

		#region Properties..

		public DateTime FromDate
		{
			// Value throws InvalidOperationException when the model has no start date, so callers
			// need the date range set; ToDate behaves the same way.
			get { return _pivotLayout.ReportDateRangeFrom.Value; }
		}

		public DateTime ToDate
		{
			get { return _pivotLayout.ReportDateRangeTo.Value; }
		}

		public string ReportCategory
		{
			get { return _pivotLayout.Category; }
		}

		public string ReportView
		{
			get { return _pivotLayout.SourceName; }
		}

		public string ReportType
		{
			get { return _pivotLayout.SubCategory; }
		}

		public string ReportLayoutName
		{
			get { return _pivotLayout.LayoutName; }
		}

		public string LayoutOwner
		{
			get { return _pivotLayout.LayoutOwner; }
		}

		public string ReportDisplayName
		{
			get { return _pivotLayout.DisplayName; }
		}

		public string ReportHeader1
		{
			get { return _pivotLayout.ReportHeader1; }
		}

		public string ReportHeader2
		{
			get { return _pivotLayout.ReportHeader2; }
		}
		public string ReportHeader3
		{
			get { return _pivotLayout.ReportHeader3; }
		}

		public bool ShowGraph
		{
			get { return _pivotLayout.ShowGraph; }
		}

		public DevExpress.XtraPivotGrid.PivotGridControl PivotGrid
		{
			get { return _pivotLayout.PivotGrid; }
		}

		public DevExpress.XtraCharts.ChartControl Chart
		{
			get { return _pivotLayout.Chart; }
		}

		#endregion Properties..
		

		#region Command State..
		
		/// <summary>
		/// The cast throws InvalidCastException if the model does not implement
		/// ISavableBusinessObject. The update event is raised only after Save returns, and it
		/// carries the model's layout id.
		/// </summary>
		public void Save()
		{
			((ISavableBusinessObject)_pivotLayout).Save();
			OnPivotLayoutUpdated(this, new GlobalEventArgs(_pivotLayout.LayoutId));
		}

		public void SaveAs()
		{
			PivotLayoutDetail view = Unity.Instance.Resolve<PivotLayoutDetail>();
			// The dialog is modal, so SaveAs returns only after the form closes, and no update
			// event is raised here.
			Form form = WindowsHelper.LoadViewPartInForm(view, "Save Layout As");
			form.ShowDialog();
		}

		public void Preview()
		{
		
			PivotReportPrinter.Preview(_pivotLayout);
		}

		public void Configure()
		{
			// Layouts with an id of 0 or less get no configuration dialog.
			if (_pivotLayout.LayoutId <= 0) return;

			VeldeBex.Windows.Forms.Composite.ViewPart view = Unity.Instance.Resolve<PivotLayoutConfiguration>();
			Form form = WindowsHelper.LoadViewPartInForm(view, "Analytic Report Configuration");
			form.ShowDialog();

		}


		public bool SaveEnabled
		{
			get
			{
				if (_pivotLayout.CanSave)return true;
				return false;
			}
		}

		
		public bool ConfigureEnabled
		{
			get
			{
				
				if (_pivotLayout.CanConfigure) return true;
				return false;
			}
		}

		public event EventHandler<GlobalEventArgs> PivotLayoutUpdated;
		/// <summary>
		/// Does nothing when nothing is subscribed and passes the caller's sender on unchanged.
		/// </summary>
		private void OnPivotLayoutUpdated(object sender, GlobalEventArgs e)
		{
			if (PivotLayoutUpdated != null) PivotLayoutUpdated(sender, e);
		}

		
		public event EventHandler<GlobalEventArgs> PivotLayoutImported;
		private void OnPivotLayoutImported(object sender, GlobalEventArgs e)
		{
			if (PivotLayoutImported != null) PivotLayoutImported(sender, e);
		}

		#endregion Command State..

		#region Methods..
		
		protected override void BindToDomainModels()
		{
			// With no model, nothing is hooked or registered, and the constant display name stays.
			if (_pivotLayout == null) return;

			_pivotLayout.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(_pivotLayout_PropertyChanged);

			this.DisplayName = _pivotLayout.LayoutName;


			// The model is registered by name with an externally controlled lifetime, so the
			// container hands back this same model without owning or disposing it.
			// SelectSourceFieldPresentation resolves it by this name, so this binding must run
			// before such dialogs are built.
			Unity.Instance.RegisterInstance<Common.Types.Analytics.IPivotLayout>("CurrentPivotLayoutModelInstance", _pivotLayout, new Microsoft.Practices.Unity.ExternallyControlledLifetimeManager());
		}

		protected override void UnbindFromDomainModels()
		{
			if (_pivotLayout == null) return;

			// Removing a newly built delegate still detaches the handler, because delegates
			// compare equal by target and method.
			_pivotLayout.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(_pivotLayout_PropertyChanged);
		}

		
		private void _pivotLayout_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// Re-raises the change using the model's own property name, without mapping it to this
			// class's property names.
			OnPropertyChanged(e.PropertyName);
		}

		#endregion Methods..


	}
}
