/*
 * Wraps one ISalesPerson domain object for a WinForms view: most properties pass straight through
 * to the model, and the model's PropertyChanged events are raised again here so that bindings
 * refresh. The constructor registers three events with the application event broker and binds to
 * the model, while OnDispose unregisters them and unbinds, which also disposes the model. New, Get
 * and Delete record the last user action, and Save reads it later to choose between the added and
 * updated events. After an added record is saved, the model is replaced with a newly resolved
 * instance so the form is ready for the next entry.
 */
using System;
using System.Data;
using System.ComponentModel;
using Microsoft.Practices.EnterpriseLibrary.Validation.Integration;
using Microsoft.Practices.Unity;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.EventBroker;
using VeldeBex.Security;
using VeldeBex.Types;
using NPOS.Types.SalesPerson;
using IXLEDEX.SalesPerson;
using IXLEDEX.SalesPerson.Business;
using IXLEDEX.SalesPerson.Business.Validators;

namespace IXLEDEX.SalesPerson.UI.WinForm.Presentation
{
	[ SalesPersonValidator()]
	public class SalesPersonPresentation : PresentationModelBase 
	{
		/// <summary>
		/// These three events are published through the broker under the same names the constructor
		/// registers, and each On method raises its event only when it has subscribers.
		/// </summary>
		public event EventHandler<GlobalEventArgs> SalesPersonAdded;

		void OnSalesPersonAdded(object sender, GlobalEventArgs e)
		{
			if ( SalesPersonAdded != null )
				SalesPersonAdded( sender, e );
		}

		public event EventHandler<GlobalEventArgs> SalesPersonUpdated;

		void OnSalesPersonUpdated(object sender, GlobalEventArgs e)
		{
			if ( SalesPersonUpdated != null )
				SalesPersonUpdated( sender, e );
		}

		public event EventHandler<GlobalEventArgs> SalesPersonDeleted;

		void OnSalesPersonDeleted(object sender, GlobalEventArgs e)
		{
			if ( SalesPersonDeleted != null )
				SalesPersonDeleted( sender, e );
		}

		#region Members

		ISalesPerson	_salesPerson;

		/// <summary>
		/// Stays null until New, Get or Delete runs; while it is null, Save raises no event and
		/// never replaces the model.
		/// </summary>
		UserAction	_lastAction = null;

		#endregion

		#region Constructor & Disposer

		public SalesPersonPresentation(ISalesPerson salesperson)
		{
			_salesPerson = salesperson;

			DisplayName = "Sales Person";

			// Each registration pairs a broker event name with this instance and the event member
			// name, and OnDispose must unregister the same three pairs.
			ApplicationEventBroker.Instance.RegisterPublisher(
				"SalesPersonAdded", this, "SalesPersonAdded");
			ApplicationEventBroker.Instance.RegisterPublisher(
				"SalesPersonUpdated", this, "SalesPersonUpdated");
			ApplicationEventBroker.Instance.RegisterPublisher(
				"SalesPersonDeleted", this, "SalesPersonDeleted");

			// This must follow the assignment of _salesPerson, because BindToDomainModels returns
			// early when the model is null.
			BindToDomainModels();
		}

		protected override void OnDispose()
		{
			ApplicationEventBroker.Instance.UnregisterPublisher(
				"SalesPersonAdded", this, "SalesPersonAdded");
			ApplicationEventBroker.Instance.UnregisterPublisher(
				"SalesPersonUpdated", this, "SalesPersonUpdated");
			ApplicationEventBroker.Instance.UnregisterPublisher(
				"SalesPersonDeleted", this, "SalesPersonDeleted");

			// UnbindFromDomainModels disposes the model and sets the field to null, so the
			// pass-through properties cannot be used after disposal.
			UnbindFromDomainModels();

			base.OnDispose();
		}

		#endregion

		#region Presentation Properties

		public int Id
		{
			get { return _salesPerson.SalesPersonId; }
		}

		/// <summary>
		/// The router attribute sends validation for this property to the member of the same name
		/// on SalesPersonModel; the other routed properties follow the same pattern.
		/// </summary>
		[VABPropertyValidationRouter(typeof(SalesPersonModel), "SalesPersonNumber")]
		public string SalesPersonNumber
		{
			get { return _salesPerson.SalesPersonNumber; }
			set { _salesPerson.SalesPersonNumber = value; }
		}

		[VABPropertyValidationRouter(typeof(SalesPersonModel), "SalesPersonFName")]
		public string SalesPersonFName
		{
			get { return _salesPerson.SalesPersonFName; }
			set { _salesPerson.SalesPersonFName = value; }
		}

		[VABPropertyValidationRouter(typeof(SalesPersonModel), "SalesPersonMName")]
		public string SalesPersonMName
		{
			get { return _salesPerson.SalesPersonMName; }
			set { _salesPerson.SalesPersonMName = value; }
		}
		
		[VABPropertyValidationRouter(typeof(SalesPersonModel), "SalesPersonLName")]
		public string SalesPersonLName
		{
			get { return _salesPerson.SalesPersonLName; }
			set { _salesPerson.SalesPersonLName = value; }
		}
		
		[VABPropertyValidationRouter(typeof(SalesPersonModel), "Address1")]
		public string Address1
		{
			get { return _salesPerson.Address1; }
			set { _salesPerson.Address1 = value; }
		}
		
		[VABPropertyValidationRouter(typeof(SalesPersonModel), "Address2")]
		public string Address2
		{
			get { return _salesPerson.Address2; }
			set { _salesPerson.Address2 = value; }
		}
		
		[VABPropertyValidationRouter(typeof(SalesPersonModel), "Address3")]
		public string Address3
		{
			get { return _salesPerson.Address3; }
			set { _salesPerson.Address3 = value; }
		}
		
		[VABPropertyValidationRouter(typeof(SalesPersonModel), "PIN")]
		public string PIN
		{
			get { return _salesPerson.PIN; }
			set { _salesPerson.PIN = value; }
		}
		
		/// <summary>
		/// City has no setter here; it changes only through LookupCity and RemoveCity on the model.
		/// </summary>
		public CityInfo City
		{
			get { return _salesPerson.City; }
		}
		
		[VABPropertyValidationRouter(typeof(SalesPersonModel), "Phone1")]
		public string Phone1
		{
			get { return _salesPerson.Phone1; }
			set { _salesPerson.Phone1 = value; }
		}
		
		[VABPropertyValidationRouter(typeof(SalesPersonModel), "Phone2")]
		public string Phone2
		{
			get { return _salesPerson.Phone2; }
			set { _salesPerson.Phone2 = value; }
		}

		[VABPropertyValidationRouter(typeof(SalesPersonModel), "Mobile")]
		public string Mobile
		{
			get { return _salesPerson.Mobile; }
			set { _salesPerson.Mobile = value; }
		}
		
		[VABPropertyValidationRouter(typeof(SalesPersonModel), "Email")]
		public string Email
		{
			get { return _salesPerson.Email; }
			set { _salesPerson.Email = value; }
		}
		
		public System.Nullable<DateTime> DOB
		{
			get { return _salesPerson.DOB; }
			set { _salesPerson.DOB = value; }
		}
		
		public string Gender
		{
			get { return _salesPerson.Gender; }
			set { _salesPerson.Gender = value; }
		}
		
		public bool IsExtinct
		{
			get { return _salesPerson.IsExtinct; }
			set { _salesPerson.IsExtinct = value; }
		}

		#endregion

		#region State Members

		/// <summary>
		/// Dirtiness is read from the model; the setter writes only the base value, which this
		/// getter never returns.
		/// </summary>
		public override bool IsDirty
		{
			get { return _salesPerson.IsDirty; }
			protected set { base.IsDirty = value; }
		}

		#endregion

		#region Presentation Functions & Commands

		/// <summary>
		/// Opens the city lookup; if no row is selected or the first row is null, the city stays
		/// unchanged, otherwise the row's City column is passed to AssignCity with an empty string
		/// as the conversion fallback.
		/// </summary>
		public void LookupCity()
		{
			VeldeBex.Windows.Forms.Lookup.LookupManager lkup = new VeldeBex.Windows.Forms.Lookup.LookupManager();

			lkup.Show(
				VeldeBex.Windows.Forms.Lookup.VeldeBexLookups.CityLookup,
				VeldeBex.Windows.Forms.Lookup.LookupSelectionModes.None );

			if ( lkup.GetSelection().Length == 0 )
				return;

			DataRow	row = lkup.GetSelection()[ 0 ];

			if ( row == null )
				return;

			_salesPerson.AssignCity( DBValueToCLRConverter.ToString(row["City"], "") );
		}

		public void RemoveCity()
		{
			_salesPerson.RemoveCity();
		}

		public void New()
		{
			// An Add action makes the next Save raise SalesPersonAdded and then replace the model
			// with a new one.
			_lastAction = new UserAction( UserActions.Add, null );

			_salesPerson.New();

			// Lets views bound to this presentation rebuild their bindings against the reset
			// model.
			OnDataBindingChanged();
		}

		public void Get(FilterCriteria	criteria)
		{
			_lastAction = new UserAction( UserActions.Edit, null );

			_salesPerson.Get(criteria);

			OnDataBindingChanged();
		}
				
		public void Delete(FilterCriteria	criteria)
		{
			_lastAction = new UserAction( UserActions.Delete, null );

			_salesPerson.Delete( criteria );

			// Id is read after the model's Delete runs, so the event carries the id the model
			// reports at that point.
			OnSalesPersonDeleted( this, new GlobalEventArgs( Id ) );
		}

		public bool Save()
		{
			// If AcknowledgeWarnings returns false for the validation results, nothing is saved
			// and Save returns false.
			var results = _salesPerson.Validate( true, false );

			if ( !VeldeBex.Windows.Forms.WindowsHelper.AcknowledgeWarnings( results ) )
				return false;
			
			_salesPerson.Save( true );

			if ( _lastAction != null )
			{
				// Edit and Delete both fall into the else branch, so a Save after either one
				// raises SalesPersonUpdated.
				if ( _lastAction.Action == UserActions.Add )
					OnSalesPersonAdded( this, new GlobalEventArgs( Id ) );
				else
					OnSalesPersonUpdated( this, new GlobalEventArgs( Id ) );
			}

			VeldeBex.Windows.Forms.WindowsHelper.ShowSaveSuccessful();

			if ( _lastAction != null )
			{
				// After an add, the old model is unbound and disposed, and a new one is resolved,
				// set to New and bound, which registers it again under the named instance.
				// _lastAction stays Add, so the next Save is again treated as an add.
				if ( _lastAction.Action == UserActions.Add )
				{
					UnbindFromDomainModels();

					// New instance required
					_salesPerson = Unity.Instance.Resolve<ISalesPerson>();

					_salesPerson.New();

					BindToDomainModels();

					OnDataBindingChanged();
				}
			}

			return true;
		}

		#endregion

		#region Presentation Controls Swtiches


		public bool ExtinctEnabled
		{
			// Checking and unchecking this is allowed only for records that have already been
			// saved.
			get { return !_salesPerson.IsNew; }
		}

		public bool SaveEnabled
		{
			get
			{
				// Either edit or create permission is enough, and with either one, saving is
				// enabled only when the model is not read-only.
				if ( AuthorizationRules.CanEditObject( typeof( SalesPersonModel ) ) )
				{
					if ( !_salesPerson.IsReadOnly )
						return true;
					else
						return false;
				}
				else if ( AuthorizationRules.CanCreateObject( typeof( SalesPersonModel ) ) )
				{
					if ( !_salesPerson.IsReadOnly )
						return true;
					else
						return false;
				}

				return false;
			}
		}

		public bool IsMale
		{
			get { return _salesPerson.Gender.ToUpper() == "M"; }
			// IsMale and IsFemale write opposite letters. For example, setting IsFemale to false
			// stores "M", so IsMale then reads true.
			set { _salesPerson.Gender = value?"M":"F"; }
		}

		public bool IsFemale
		{
			get { return _salesPerson.Gender.ToUpper() == "F"; }
			set { _salesPerson.Gender = value ? "F" : "M"; }
		}

		#endregion

		#region Domain Model Bindings

		protected override void BindToDomainModels()
		{
			if ( _salesPerson == null )
				return;

			_salesPerson.PropertyChanged += _salesPerson_PropertyChanged;

			// Puts the current model in the container under this name so that other code can
			// resolve the same instance, and the externally controlled lifetime leaves ownership
			// with this class.
			Unity.Instance.RegisterInstance<ISalesPerson>( "CurrentSalesPersonModelInstance", _salesPerson, new ExternallyControlledLifetimeManager() );
		}

		protected override void UnbindFromDomainModels()
		{
			if ( _salesPerson == null )
				return;

			_salesPerson.PropertyChanged -= _salesPerson_PropertyChanged;

			// The presentation owns the model, so unbinding ends the model's life as well.
			_salesPerson.Dispose();
			_salesPerson = null;
		}

		// Domain Model -> Presentation
		private void _salesPerson_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// The property name is forwarded unchanged, so bindings refresh only for presentation
			// properties whose names match the model's.
			this.OnPropertyChanged( e.PropertyName );
		}

		#endregion
	}
}
