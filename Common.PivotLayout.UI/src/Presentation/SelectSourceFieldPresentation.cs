/*
 * Lets the user pick one of the source fields that the current pivot layout reports as available
 * and adds it to that layout. The layout comes from the container under the name
 * PivotReportPresentation registers it with. The available fields are loaded into a BindingSource,
 * and each change of its current row sets SelectedSourceField, which Save then passes to the
 * layout.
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

using System.Data;
using Common.Types.Analytics;
using static Common.Types.Analytics.PivotReportManagerCollection;

namespace Common.PivotLayout.UI.Presentation
{
	public class SelectSourceFieldPresentation : PresentationModelBase
	{

		#region Fields..
		private IPivotLayout _pivotLayout;
		private BindingSource _availableSourceFields;
		private LayoutFieldsRow _selectedSourceField;
		#endregion Fields..

		#region Constructor..
		public SelectSourceFieldPresentation()
		{
			this.DisplayName = "Select Source Fields";

			// Resolves the instance PivotReportPresentation registered, so that presentation must
			// have been bound before this one is built.
			_pivotLayout = VeldeBex.Unity.Instance.Resolve<IPivotLayout>("CurrentPivotLayoutModelInstance");
			_availableSourceFields = new BindingSource();
			// This handler is hooked before BindToDomainModels sets the data source, so a
			// current-row change caused by loading the list also reaches SelectedSourceField.
			this._availableSourceFields.CurrentChanged += new EventHandler(_availableSourceFields_CurrentChanged);

			BindToDomainModels();
		}


		protected override void OnDispose()
		{
			UnbindFromDomainModels();
			this._availableSourceFields.CurrentChanged -= new EventHandler(_availableSourceFields_CurrentChanged);
			base.OnDispose();
		}

		#endregion Constructor..

		#region Properties..
		public BindingSource AvailableSourceFields
		{
			get { return _availableSourceFields; }
		}

		public LayoutFieldsRow SelectedSourceField
		{
			get { return _selectedSourceField; }
			set 
			{ 
				_selectedSourceField = value; 
				OnPropertyChanged("SelectedSourceField");
			}
		}
		#endregion Properties..

		#region Command State..

		public void Save()
		{
			// With no row selected, Save does nothing.
			if (_selectedSourceField == null) return;

			_pivotLayout.AddSourceField(SelectedSourceField.FieldName, SelectedSourceField.DataType);

			
		}

		/// <summary>
		/// This overload bypasses the selection and adds the given field name and data type
		/// directly.
		/// </summary>
		public void Save(string fieldName, string dataType)
		{
			_pivotLayout.AddSourceField(fieldName, dataType);
		}

		
		
		public bool OKEnabled
		{
			get
			{
				
				// An empty field list leaves OK disabled. The check counts rows rather than
				// whether one is selected, and Save still ignores a null selection.
				if (_availableSourceFields.Count > 0) return true;
				return false;
			}
		}

		#endregion Command State..

		#region Methods..
		
		protected override void BindToDomainModels()
		{
			if (_pivotLayout == null) return;

			_availableSourceFields.DataSource = _pivotLayout.GetAvailableSourceFields();
		}
		protected override void UnbindFromDomainModels()
		{
		}

		private void _availableSourceFields_CurrentChanged(object sender, EventArgs e)
		{
			// A null current row, as in an empty list, keeps the previous selection.
			if (_availableSourceFields.Current != null)
			{
				DataRow row = ((DataRowView)_availableSourceFields.Current).Row;

				// Each list item is a DataRowView, and its underlying row is cast to
				// LayoutFieldsRow; the cast throws InvalidCastException for rows of any other
				// type.
				SelectedSourceField = (LayoutFieldsRow)row;
			}
		}

		#endregion Methods..
	}
}
