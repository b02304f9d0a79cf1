/*
 * A selectable list of debit notes, backed by a DebitNoteListPresentation. The grid is rebound
 * whenever the model raises DataBindingChanged. Select calls AdjustDebitNote and then removes the
 * view, while Close only removes it. On closing, the view unsubscribes, clears its bindings and
 * disposes the model it was given.
 */
using System;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using IXLEDEX.POS.Invoice.UI.Presentation;


namespace IXLEDEX.POS.Invoice.UI {
	public partial class DebitNoteList : ViewPart {
		private DebitNoteListPresentation _pmodel = null;
		private BindingSource _list = null;
		private string _applyAt;
		private int _itemSerial = 0;

		public DebitNoteList(DebitNoteListPresentation pmodel) {
			InitializeComponent();

			_pmodel = pmodel;

			InitialFocus = flexList;

			// Double-clicking a grid row acts like pressing Select.
			flexList.DoubleClickActionButton = btnSelect;

			BindToPresentationModel();
		}

		private void BindToPresentationModel() {
			if(_pmodel == null) return;

			Name = _pmodel.DisplayName;

			_pmodel.DataBindingChanged += new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
		}


		private void UnbindFromPresentationModel() {
			if(_pmodel == null) return;

			_pmodel.DataBindingChanged -= new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);

			WindowsHelper.ClearDataBinding(this);

			// The view owns the model. Clearing the field afterwards makes later bind and unbind
			// calls return early.
			_pmodel.Dispose();
			_pmodel = null;
		}

		private void SetDataBinding() {
			// Existing bindings are cleared first so that repeated DataBindingChanged events do
			// not add duplicate bindings.
			WindowsHelper.ClearDataBinding(this);

			flexList.SetDataBinding(_pmodel.List, "");
			DataBindings.Add("Text", _pmodel, "DisplayName");
			DataBindings.Add("DisplayName", _pmodel, "DisplayName");
		}

		protected override void ViewPart_Closing() {
			UnbindFromPresentationModel();
		}

		protected override void ViewPart_Showing() {
			_list = _pmodel.List;
			// When rows exist, the first data row below the fixed header rows is selected.
			if(_pmodel.List.Count > 0) flexList.Select(flexList.Rows.Fixed, flexList.LeftCol);
		}


		protected override void Register_Regions() {
		}

		protected override void Unregister_Regions() {
		}

		protected override void Register_Actions() {
		}

		public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e) {
			// Escape closes the view. Return in the grid selects, and elsewhere it moves focus
			// with a Tab.
			if(e.KeyCode == Keys.Escape) btnClose_Click(btnClose, EventArgs.Empty);
			if(e.KeyCode == Keys.Return) {
				if(ActiveControl == flexList) btnSelect.PerformClick();
				else System.Windows.Forms.SendKeys.Send("{TAB}");
			}
		}

		#region events
		private void _pmodel_DataBindingChanged(object sender, DataBindingChangedEventArgs e) {
			SetDataBinding();
		}

		private void btnClose_Click(object sender, EventArgs e) {
			try {
				HostRegion.RemoveView(RegisteredName);
			} catch(Exception ex) {
				// The "WinFormUIPolicy" exception policy decides whether the exception is
				// rethrown.
				bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
				if(rethrow) throw;
			}
		}

		private void btnSelect_Click(object sender, EventArgs e) {
			try {
				_pmodel.AdjustDebitNote();
				// Runs only if AdjustDebitNote did not throw. On failure the view stays open.
				HostRegion.RemoveView(RegisteredName, true);
			} catch(Exception ex) {
				bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
				if(rethrow) throw;
			}
		}
		#endregion
	}
}
