/*
 * Presentation model for the single stock point detail form. It wraps one IStockPointModel and
 * exposes its fields, a type picker and permission-based enabled states to a WinForms view. New or
 * Get sets create or edit mode in _lastAction. Save then publishes StockPointAdded or
 * StockPointUpdated with the saved id through the application event broker. After a create, it
 * disposes the model and binds a fresh one from the Unity container so the form is ready for
 * another entry.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.Validation.Integration;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security;
using VeldeBex.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using IXLEDEX.StockPoint.Business;
using NPOS.Types.StockPoint;

namespace IXLEDEX.StockPoint.UI.Presentation
{
	public class StockPointPresentation : PresentationModelBase
	{
		private IStockPointModel _stockPoint;
		/// <summary>
		/// Type binding source
		/// </summary>
		private BindingSource _types;

		public event EventHandler<GlobalEventArgs> StockPointAdded;

		private void OnStockPointAdded(object sender, GlobalEventArgs e)
		{
			if (StockPointAdded != null)
				StockPointAdded(sender, e);

		}

		public event EventHandler<GlobalEventArgs> StockPointUpdated;
		private void OnStockPointUpdated(object sender, GlobalEventArgs e)
		{
			if (StockPointUpdated != null)
				StockPointUpdated(sender, e);
		}

		public event EventHandler<GlobalEventArgs> StockPointDeleted;
		private void OnStockPointDeleted(object sender, GlobalEventArgs e)
		{
			if (StockPointDeleted != null)
				StockPointDeleted(sender, e);
		}

		/// <summary>
		/// Set by New or Get. While it is still null, Save raises neither the added nor the updated
		/// event and doesn't reset the form.
		/// </summary>
		private UserAction _lastAction = null;

		public StockPointPresentation(IStockPointModel stockPoint)
		{
			_stockPoint = stockPoint;
			DisplayName = "Stock Point";

			_types = new BindingSource();

			ApplicationEventBroker.Instance.RegisterPublisher("StockPointAdded", this, "StockPointAdded");
			ApplicationEventBroker.Instance.RegisterPublisher("StockPointUpdated", this, "StockPointUpdated");
			ApplicationEventBroker.Instance.RegisterPublisher("StockPointDeleted", this, "StockPointDeleted");

			this.BindToDomainModels();
		}

		protected override void OnDispose()
		{
			ApplicationEventBroker.Instance.UnregisterPublisher("StockPointAdded", this, "StockPointAdded");
			ApplicationEventBroker.Instance.UnregisterPublisher("StockPointUpdated", this, "StockPointUpdated");
			ApplicationEventBroker.Instance.UnregisterPublisher("StockPointDeleted", this, "StockPointDeleted");

			this.UnbindFromDomainModels();
			base.OnDispose();
		}

		#region UI Props

		public int Id
		{
			get { return _stockPoint.Id; }
		}
		[VABPropertyValidationRouter(typeof(StockPointModel), "Name")]
		public string Name
		{
			get { return _stockPoint.Name; }
			set { _stockPoint.Name = value; }
		}
		/// <summary>
		/// An empty type reads as "G", the first entry of BuildTypeDatatable, so a fresh record
		/// shows that entry.
		/// </summary>
		public string Type
		{
			get { return _stockPoint.Type == "" ? "G" : _stockPoint.Type; }
		}
		public bool ExtinctChecked
		{
			get { return _stockPoint.IsExtinct; }
			set { _stockPoint.IsExtinct = value; }
		}

		public BindingSource DisplayType
		{
			get { return _types; }
		}


		/// <summary>
		/// The dirty state always comes from the model. The setter only updates the base value,
		/// which this getter never reads.
		/// </summary>
		public override bool IsDirty
		{
			get
			{
				return _stockPoint.IsDirty;
			}
			protected set
			{
				base.IsDirty = value;
			}
		}
		#endregion

		#region Operational methods

		public void New()
		{
			_lastAction = new UserAction(UserActions.Create, null);

			(_stockPoint as IRootBusinessObject).New();

			//This loads the behaviours
			base.OnDataBindingChanged();
		}

		/// <summary>
		/// Edit mode is recorded before loading, so a later Save reports an update. If the model
		/// loads as read-only, the user is shown the reason, but the form still binds.
		/// </summary>
		public void Get(FilterCriteria criteria)
		{
			_lastAction = new UserAction(UserActions.Edit, null);

			(_stockPoint as ISavableBusinessObject).Get(criteria);
			if (_stockPoint.IsReadOnly)
				WindowsHelper.ShowReadOnlyInstanceMessage((_stockPoint as ISavableBusinessObject).ReadOnlyReason);

			//This loads the behaviours
			base.OnDataBindingChanged();
		}

		/// <summary>
		/// The model is saved first, so the id published for a new record is the one read after
		/// saving. If Save throws, no event or success message follows.
		/// </summary>
		public void Save()
		{
			(_stockPoint as ISavableBusinessObject).Save();

			if (_lastAction != null)
			{
				if (_lastAction.Action == UserActions.Create)
					OnStockPointAdded(this, new GlobalEventArgs(this.Id));
				else
					OnStockPointUpdated(this, new GlobalEventArgs(this.Id));
			}

			WindowsHelper.ShowSaveSuccessful();

			if (_lastAction != null)
			{
				// The old model is disposed and replaced by one resolved from the container and
				// started with New. _lastAction stays Create, so the next save also publishes an
				// add.
				if (_lastAction.Action == UserActions.Create)
				{
					//Unbind and rebind the object
					UnbindFromDomainModels();
					_stockPoint = VeldeBex.Unity.Instance.Resolve<IStockPointModel>();
					_stockPoint.New();
					BindToDomainModels();

					OnDataBindingChanged();
				}
			}
		}

		/// <summary>
		/// The codes "G", "S" and "L" go into the model's Type, and the DisplayType text is what
		/// the picker shows.
		/// </summary>
		public DataTable BuildTypeDatatable()
		{
			var table = new DataTable();
			table.Columns.Add("Type");
			table.Columns.Add("DisplayType");

			var row01 = table.NewRow();
			var row02 = table.NewRow();
			var row03 = table.NewRow();

			row01["DisplayType"] = "Godown";
			row02["DisplayType"] = "Shop Floor";
			row03["DisplayType"] = "Logistic";

			row01["Type"] = "G";
			row02["Type"] = "S";
			row03["Type"] = "L";

			table.Rows.Add(row01);
			table.Rows.Add(row02);
			table.Rows.Add(row03);

			return table;
		}

		#endregion

		#region Security Rules
		/// <summary>
		/// Extinct can be changed only on records that already exist, not on new ones.
		/// </summary>
		public bool ExtinctEnabled
		{
			get
			{
				return !((IRootBusinessObject)_stockPoint).IsNew;
			}
		}

		/// <summary>
		/// Saving is allowed when the user may edit or create stock points and the model isn't
		/// read-only; both branches apply the same read-only check.
		/// </summary>
		public bool SaveEnabled
		{
			get
			{
				if (AuthorizationRules.CanEditObject(typeof(StockPointModel)))
					if (!(_stockPoint as ISavableBusinessObject).IsReadOnly)
						return true;
					else
						return false;
				else if (AuthorizationRules.CanCreateObject(typeof(StockPointModel)))
					if (!(_stockPoint as ISavableBusinessObject).IsReadOnly)
						return true;
					else
						return false;
				else
					return false;
			}
		}
		#endregion

		#region Framework code

		/// <summary>
		/// Hooks the property relay and the type picker, and runs again after every create-save.
		/// The model is registered in the container under "CurrentStockPointModelInstance" with an
		/// externally controlled lifetime, so the container doesn't dispose it;
		/// UnbindFromDomainModels does.
		/// </summary>
		protected override void BindToDomainModels()
		{
			if (_stockPoint == null)
				return;

			_stockPoint.PropertyChanged += new PropertyChangedEventHandler(_stockPoint_PropertyChanged);

			//Bind the type objects to the list
			((BindingSource)this.DisplayType).CurrentChanged += new EventHandler(this._types_CurrentChanged);
			((BindingSource)this.DisplayType).DataSource = this.BuildTypeDatatable();

			//Register global instances
			VeldeBex.Unity.Instance.RegisterInstance<IStockPointModel>("CurrentStockPointModelInstance", _stockPoint, new ExternallyControlledLifetimeManager());
		}
		/// <summary>
		/// Writes the chosen type code into the model and raises Type so bindings reread it.
		/// </summary>
		void _types_CurrentChanged(object sender, EventArgs e)
		{
			if (_types.Current == null)
				return;

			var row = ((DataRowView)_types.Current).Row;

			_stockPoint.Type = DBValueToCLRConverter.ToString(row["Type"], "");
			OnPropertyChanged("Type");
		}
		/// <summary>
		/// Unhooks the relay before disposing, so events from the disposed model no longer reach
		/// the view.
		/// </summary>
		protected override void UnbindFromDomainModels()
		{
			if (_stockPoint == null)
				return;

			_stockPoint.PropertyChanged -= new PropertyChangedEventHandler(_stockPoint_PropertyChanged);

			_stockPoint.Dispose();
			_stockPoint = null;
		}

		/// <summary>
		/// Relays model changes so view bindings on this presentation refresh.
		/// </summary>
		void _stockPoint_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			OnPropertyChanged(e.PropertyName);
		}

		#endregion

	}
}
