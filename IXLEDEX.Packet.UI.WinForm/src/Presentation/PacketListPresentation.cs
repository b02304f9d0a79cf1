/*
 * Runs a packet list screen. It loads packet rows through the IPacket model into a DataSet and
 * decorates the columns from the "PacketList" list configuration. It exposes the table through a
 * BindingSource whose current row sets SelectedPacketId. Add, Edit and Delete first call
 * IsSettlementThresholdCrossed and stop with its message when it returns false. They then either
 * open a PacketUI view in the root window region or delete through the model and raise
 * PacketDeleted. Broker handlers keep an already loaded table current by merging or removing
 * single rows, using listConfig, which the constructor reads before List can be read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Drawing;

using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Integration;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using Microsoft.Practices.Unity;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Types;
using VeldeBex.Types.Lists;
using VeldeBex.EventBroker;
using VeldeBex.Lists;
using VeldeBex.Lists.Business;
using VeldeBex.Security;

using NPOS;
using IXLEDEX.Packet;
using IXLEDEX.Packet.Business;
using NPOS.Types.Packet;
using IXLEDEX.Report.Business;
using IXLEDEX.Report.UI.WinForm;

using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;

using C1.Win.C1Command;
using C1.Win.C1FlexGrid;
using C1.Win.C1Input;

namespace IXLEDEX.Packet.UI.WinForm.Presentation
{
	public class PacketListPresentation : PresentationModelBase
	{
		/// <summary>
		/// Owned by this presenter: UnbindFromDomainModels disposes it and sets it to null during
		/// OnDispose.
		/// </summary>
		private IPacket _packetModel;

		/// <summary>
		/// Set by BindToDomainModels in the constructor. PrepareList and the added and updated
		/// handlers use its Columns to fetch rows.
		/// </summary>
		private ConfiguredList listConfig;

		#region Event Declaration

		/// <summary>
		/// Raised by Delete with the deleted id. The constructor registers it with the broker as
		/// the publisher for "PacketDeleted", the same topic HandlePacketDeleted subscribes to.
		/// </summary>
		public event EventHandler<GlobalEventArgs> PacketDeleted;

		private void OnPacketDeleted(object sender, GlobalEventArgs e)
		{
			if (PacketDeleted != null)
				PacketDeleted(sender, e);
		}

		#endregion

		public PacketListPresentation(IPacket packetModel)
		{
			_packetModel = packetModel;

			DisplayName = "Packets";

			_packetListBindingSource = new BindingSource();

			// The handler copies the PacketId of the current row into _selectedPacketId, so the
			// selection follows the grid without the view pushing it.
			_packetListBindingSource.CurrentChanged += new EventHandler(this._PacketListBindingSource_CurrentChanged);

			ApplicationEventBroker.Instance.RegisterSubscriber("PacketAdded", new EventHandler<GlobalEventArgs>(HandlePacketAdded));
			ApplicationEventBroker.Instance.RegisterSubscriber("PacketUpdated", new EventHandler<GlobalEventArgs>(HandlePacketUpdated));
			ApplicationEventBroker.Instance.RegisterSubscriber("PacketDeleted", new EventHandler<GlobalEventArgs>(HandlePacketDeleted));

			// The third argument names the PacketDeleted event declared above, which the broker
			// attaches to.
			ApplicationEventBroker.Instance.RegisterPublisher("PacketDeleted", this, "PacketDeleted");

			BindToDomainModels();
		}

		protected override void OnDispose()
		{
			// Removing a freshly built delegate works because delegates compare equal when target
			// and method match; the same holds for the broker unregistrations below.
			_packetListBindingSource.CurrentChanged -= new EventHandler(this._PacketListBindingSource_CurrentChanged);
			_packetListBindingSource = null;

			ApplicationEventBroker.Instance.UnregisterSubscriber("PacketAdded", new EventHandler<GlobalEventArgs>(HandlePacketAdded));
			ApplicationEventBroker.Instance.UnregisterSubscriber("PacketUpdated", new EventHandler<GlobalEventArgs>(HandlePacketUpdated));
			ApplicationEventBroker.Instance.UnregisterSubscriber("PacketDeleted", new EventHandler<GlobalEventArgs>(HandlePacketDeleted));

			ApplicationEventBroker.Instance.UnregisterPublisher("PacketDeleted", this, "PacketDeleted");

			// Runs after the broker handlers are unregistered, so no event can reach them once the
			// model is disposed and nulled.
			UnbindFromDomainModels();

			base.OnDispose();
		}

		#region Begin Model Designer Generated Code - List Properties

		#region List -------------------------------------------------------------

		public BindingSource List
		{
			get
			{
				// The list is loaded lazily on first read, so the query runs only when a view
				// binds to it. Until then _packetList is null, and the broker handlers ignore any
				// event that arrives first, since the later load reads current data.
				if (_packetList == null)
				{
					this.PrepareList();
					// Tells the view that the bound data source has changed after the first load.
					this.OnDataBindingChanged();
				}

				return _packetListBindingSource;
			}
		}

		private DataSet _packetList;

		private BindingSource  _packetListBindingSource;

		#endregion

		#region SelectedPacketId -------------------------------------------------

		private int  _selectedPacketId;

		/// <summary>
		/// Zero means no row is current; Edit and Delete return early on zero or below.
		/// </summary>
		public int  SelectedPacketId
		{
			get { return _selectedPacketId; }
		}

		#endregion

		#endregion // End Model Designer Generated Code

		#region List View Action Methods

		public void Add()
		{
			string message = "";
			if (!_packetModel.IsSettlementThresholdCrossed(out message))
			{
				WindowsHelper.ShowMessage(message, MessageBoxIcon.Error, MessageBoxButtons.OK);
				return;
			}
			UserAction action = new UserAction(UserActions.Add, null);
			// The ParameterOverride feeds the action into the PacketUI constructor parameter named
			// "action". Here that action is Add with no criteria.
			ViewPart view = Unity.Instance.Resolve<PacketUI>(new ParameterOverride("action", action));

			// Add the Edit view to the rootUIWindow Region
			RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).AddView(view, "PacketView");

			// Show the Edit view
			RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ShowView("PacketView");
		}

		public void Edit()
		{
			string message="";
			if (!_packetModel.IsSettlementThresholdCrossed(out message))
			{
				WindowsHelper.ShowMessage(message, MessageBoxIcon.Error, MessageBoxButtons.OK);
				return;
			}
			if (_selectedPacketId <= 0)
				return;

			// For a selected packet 42 the filter text is "PacketId= 42", which the PacketUI view
			// receives inside an Update action.
			FilterCriteria criteria = new FilterCriteria("PacketId= " + this.SelectedPacketId);
			UserAction action = new UserAction(UserActions.Update, criteria);

			ViewPart view = Unity.Instance.Resolve<PacketUI>(new ParameterOverride("action", action));

			// Add the Edit view to the rootUIWindow Region
			RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).AddView(view, "PacketView");

			// Show the Edit view
			RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ShowView("PacketView");
		}

		public void Delete()
		{
			string message = "";
			if (!_packetModel.IsSettlementThresholdCrossed(out message))
			{
				WindowsHelper.ShowMessage(message, MessageBoxIcon.Error, MessageBoxButtons.OK);
				return;
			}

			if(_selectedPacketId <= 0)
				return;

			// Check if the packet is editable
			
			string documentLockedBy = string.Empty;
			// With id 42 the key is "Packet_42", since the enum's ToString gives its member name.
			string lockKey = LockedDocumentTypes.Packet.ToString() + "_" + _selectedPacketId;
			// When locked, the out string is shown as the error message and nothing is deleted.
			if (_packetModel.IsLocked(lockKey, out documentLockedBy))
			{
				WindowsHelper.ShowMessage(documentLockedBy, MessageBoxIcon.Error, MessageBoxButtons.OK);
				return;
			}

			// Check if the user wants to delete
			if (!WindowsHelper.ConfirmDelete())
				return;

			// Delete the packet object
			FilterCriteria criteria = new FilterCriteria("PacketId = " + this.SelectedPacketId);
			// The loaded table is not edited here. The row goes away only if the broker delivers
			// the PacketDeleted event raised next to HandlePacketDeleted.
			_packetModel.Delete(criteria);

			// Notify others of packet deletion
			this.OnPacketDeleted(this, new GlobalEventArgs(this.SelectedPacketId));
		}

		public void ShowPacketReport()
		{
			TerminalPrintManager.Preview(ReportType.Packet, this.SelectedPacketId);
		}

		#endregion

		public bool AddEnabled
		{
			get { return AuthorizationRules.CanCreateObject(typeof(PacketModel)); }
		}

		public string EditButtonText
		{
			// The ampersand marks the access key. Users without edit rights see "View" and still
			// open the same PacketUI.
			get { return AuthorizationRules.CanEditObject(typeof(PacketModel)) ? "&Edit" : "&View"; }
		}

		public bool DeleteEnabled
		{
			get { return AuthorizationRules.CanDeleteObject(typeof(PacketModel)); }
		}

		public bool PrintEnabled
		{
			get { return AuthorizationRules.CanGetObject(typeof(PacketModel)); }
		}

		#region Databinding

		protected override void BindToDomainModels()
		{
			if (_packetModel == null)
				return;

			// Reads the columns, criteria, sort order, captions, formats and widths used by
			// PrepareList.
			listConfig = BusinessListConfigReader.GetListConfiguration("PacketList");
		}

		protected override void UnbindFromDomainModels()
		{
			if (_packetModel == null)
				return;

			_packetModel.Dispose();
			_packetModel = null;
		}

		#endregion

		#region BindingSource EventHandlers ---------------------------------------------

		private void _PacketListBindingSource_CurrentChanged(object sender, EventArgs e)
		{
			// The cast yields null when the list is empty or not yet loaded, and the selection
			// then resets to 0.
			DataRowView rowView = _packetListBindingSource.Current as DataRowView;
			if (rowView == null)
			{
				_selectedPacketId = 0;
				this.OnPropertyChanged("SelectedPacketId");
				return;
			}

			DataRow row = rowView.Row;
			// A DBNull or unconvertible PacketId falls back to 0, which the action methods treat
			// as no selection.
			_selectedPacketId = DBValueToCLRConverter.ToInt(row["PacketId"], 0);
			this.OnPropertyChanged("SelectedPacketId");
		}

		#endregion

		#region ApplicationEventBroker Event Handlers

		private void HandlePacketAdded(object sender, GlobalEventArgs e)
		{
			int  result;
			
			// EventData is converted with ToString before parsing, so an int or a numeric string
			// both work. Anything else, or a list not yet loaded, is ignored.
			if (_packetList != null && int.TryParse(e.EventData.ToString(), out result))
			{
				// Get the new Packet object

				FilterCriteria criteria = new FilterCriteria("PacketId = " + result);
				// Fetches just the one packet with the same columns as the list. Merge then
				// matches on the PacketId primary key, so a new id adds a row.
				DataSet newPacket =
				   _packetModel.GetList(listConfig.Columns, criteria, null);

				// Merge the new Packet object into _packetList

				_packetList.Tables[0].Merge(newPacket.Tables[0]);
			}

		}


		private void HandlePacketUpdated(object sender, GlobalEventArgs e)
		{
			int result;
			if (_packetList != null && int.TryParse(e.EventData.ToString(), out result))
			{
				// Get the changed Packet object

				FilterCriteria criteria = new FilterCriteria("PacketId = " + result);
				// Because PacketId is the primary key, Merge overwrites the existing row's values
				// instead of adding a duplicate.
				DataSet changedPacket = _packetModel.GetList(listConfig.Columns, criteria, null);

				// Merge the changed Packet object into _packetList

				_packetList.Tables[0].Merge(changedPacket.Tables[0]);
			}
		}

		private void HandlePacketDeleted(object sender, GlobalEventArgs e)
		{
			int result;
			
			if (_packetList != null && int.TryParse(e.EventData.ToString(), out result))
			{
				// Get the deleted Packet index

				DataRow[] rows = _packetList.Tables[0].Select("PacketId = " + result);
				if (rows.Length > 0)
					_packetList.Tables[0].Rows.Remove(rows[0]);
			}
		}

		#endregion

		#region DataSet Methods

		private void PrepareList()
		{
			// Applies the configured criteria and sort order to the full load. The broker handlers
			// fetch by id only.
			_packetList = _packetModel.GetList(listConfig.Columns, listConfig.Criteria, listConfig.SortOrder);

			foreach (DataColumn currentColumn in _packetList.Tables[0].Columns)
			{
				Utilities.AddColumnProperty(currentColumn, ExtendedColumnProperties.Caption, listConfig.GetCaption(currentColumn.ColumnName));
				Utilities.AddColumnProperty(currentColumn, ExtendedColumnProperties.Format, listConfig.GetFormat(currentColumn.ColumnName));

				if (listConfig.IsCheckboxFormat(currentColumn.ColumnName))
					Utilities.AddColumnProperty(currentColumn, ExtendedColumnProperties.ForceBoolean, true);

				Utilities.AddColumnProperty(currentColumn, ExtendedColumnProperties.WidthInPercentage, listConfig.GetWidth(currentColumn.ColumnName));
			}
			
			Utilities.AddTableProperty(_packetList.Tables[0], ExtendedTableProperties.ReadOnly, true);
			Utilities.AddTableProperty(_packetList.Tables[0], ExtendedTableProperties.FilterStyle, 'D');
			// The key must be set before any broker merge, since Merge relies on it to update rows
			// in place rather than append them.
			Utilities.SetPrimaryKey(_packetList.Tables[0], "PacketId");

			// Binding the table makes its first row current, which fires CurrentChanged and sets
			// SelectedPacketId.
			_packetListBindingSource.DataSource = _packetList.Tables[0];
		}

		#endregion
	}
}
