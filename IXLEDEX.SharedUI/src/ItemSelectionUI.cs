/*
 * Search-and-populate view over an ItemSelectionPresentation model. The constructor wires each
 * lookup text box and button to the model's lookup and remove delegates, and ViewPart_Showing
 * binds every criteria field, combo, grid and counter label to model properties. Button handlers
 * call model methods inside a shared try/catch that passes exceptions to the "WinFormUIPolicy"
 * exception policy and rethrows only when the policy says so. The model's DataBindingChanged event
 * rebuilds all bindings. Its SelectedItemPopulating event advances the progress bar from the
 * progressCount field, which btnPopulate_Click resets before each run. Closing detaches the
 * events, clears the bindings, disposes the model and sets _pmodel to null.
 */
using System;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms;
using NPOS.Types;
using IXLEDEX.SharedUI.Presentation;
using NPOS.Types.ItemSelection;
using IXLEDEX.SharedBusiness;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.SharedUI
{
	public partial class ItemSelectionUI : ViewPart
	{
		/// <summary>
		/// Source of all criteria, items, counts and commands; UnbindFromPresentationModel sets it
		/// to null, and members that read it without a check, such as IsDirty and the click
		/// handlers, need it to be non-null.
		/// </summary>
		private ItemSelectionPresentation _pmodel;
		/// <summary>
		/// When true, the progress labels and bar stay hidden and SelectedItemPopulating is
		/// ignored; when false, btnPopulate_Click shows and resets them around each populate run.
		/// </summary>
		private bool _populateAllAtOnce;
		private bool _isAdvanceSearchApplicable;

		/// <summary>
		/// Value written to the progress bar on the next SelectedItemPopulating event; it goes up
		/// by one per event, so three events show 1, 2 and 3, and ResetCurrentPopulationProgress
		/// puts it back to 1.
		/// </summary>
		private int progressCount = 1;

		/// <summary>
		/// InitializeComponent must run first because SetControlState and RegisterLookupButton
		/// touch the controls, and _pmodel must be assigned before BindToPresentationModel; the
		/// property bindings themselves are made later, in ViewPart_Showing.
		/// </summary>
		public ItemSelectionUI(ItemSelectionPresentation pmodel, bool populateAllAtOnce)
		{
			InitializeComponent();

			_pmodel = pmodel;
			_populateAllAtOnce = populateAllAtOnce;
			SupportsSizing = true;

			//..Hide the Progress bar labels
			SetControlState(false);

			BindToPresentationModel();
            tabAdvanceSearch.TabPages.Remove(tabOthers); //..Not included in version 1.0 PO
			// Removing a page only detaches it from the tab control; its controls are still
			// registered and bound below.
			if (!_pmodel.IsDocumentTabEnabled) tabAdvanceSearch.TabPages.Remove(tabDocument);
			//..These registrations should be as per the order of the controls on the screen so that TAB moves sequentially.
			RegisterLookupButton(txtDivision, btnSelectDivision, false, new LookupValueAssignDelegate(_pmodel.LookupDivision), new LookupValueRemoveDelegate(_pmodel.RemoveDivision));
			RegisterLookupButton(txtSection, btnSelectSection, false, new LookupValueAssignDelegate(_pmodel.LookupSection), new LookupValueRemoveDelegate(_pmodel.RemoveSection));
			RegisterLookupButton(txtDepartment, btnSelectDepartment, false, new LookupValueAssignDelegate(_pmodel.LookupDepartment), new LookupValueRemoveDelegate(_pmodel.RemoveDepartment));
			RegisterLookupButton(txtArticleName, btnSelectArticleName, false, new LookupValueAssignDelegate(_pmodel.LookupArticleName), new LookupValueRemoveDelegate(_pmodel.RemoveArticle));
			// Category and unit-of-measurement lookups pass true and no remove delegate, unlike
			// the division, section, department, article, tax and document lookups above and
			// below.
			RegisterLookupButton(txtCat1, btnSelectCat1, true, new LookupValueAssignDelegate(_pmodel.LookupCategory1));
			RegisterLookupButton(txtCat2, btnSelectCat2, true, new LookupValueAssignDelegate(_pmodel.LookupCategory2));
			RegisterLookupButton(txtCat3, btnSelectCat3, true, new LookupValueAssignDelegate(_pmodel.LookupCategory3));
			RegisterLookupButton(txtCat4, btnSelectCat4, true, new LookupValueAssignDelegate(_pmodel.LookupCategory4));
			RegisterLookupButton(txtCat5, btnSelectCat5, true, new LookupValueAssignDelegate(_pmodel.LookupCategory5));
			RegisterLookupButton(txtCat6, btnSelectCat6, true, new LookupValueAssignDelegate(_pmodel.LookupCategory6));
			RegisterLookupButton(txtCat7, btnSelectCat7, true, new LookupValueAssignDelegate(_pmodel.LookupCategory7));
			RegisterLookupButton(txtCat8, btnSelectCat8, true, new LookupValueAssignDelegate(_pmodel.LookupCategory8));
			RegisterLookupButton(txtTaxName, btnAddTaxName, false, new LookupValueAssignDelegate(_pmodel.LookupTaxName), new LookupValueRemoveDelegate(_pmodel.RemoveTaxName));
			RegisterLookupButton(txtDocumentNumber, btnSelectDocument, false, new LookupValueAssignDelegate(_pmodel.LookupDocument), new LookupValueRemoveDelegate(_pmodel.RemoveDocumentNumber));
			RegisterLookupButton(txtUOM, btnUnitOfMeasurement, true, new LookupValueAssignDelegate(_pmodel.LookupUnitOfMeasurement));
			InitialFocus = txtDivision;
		}

		private void BindToPresentationModel()
		{
			// With a null model no events are subscribed; the constructor continues and later
			// members dereference _pmodel anyway.
			if (_pmodel == null) return;

			_pmodel.DataBindingChanged += new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
			_pmodel.SelectedItemPopulating += new System.EventHandler<VeldeBex.EventBroker.GlobalEventArgs>(_pmodel_SelectedItemPopulating);
		}
		/// <summary>
		/// Undoes BindToPresentationModel and then tears down: detaches both handlers, clears the
		/// control bindings, disposes the model and nulls the field, so a second call returns at
		/// the null check.
		/// </summary>
		private void UnbindFromPresentationModel()
		{
			if (_pmodel == null) return;
			_pmodel.DataBindingChanged -= new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
			_pmodel.SelectedItemPopulating -= new System.EventHandler<VeldeBex.EventBroker.GlobalEventArgs>(_pmodel_SelectedItemPopulating);
			WindowsHelper.ClearDataBinding(this);
			_pmodel.Dispose();
			_pmodel = null;
		}

		public override bool IsDirty { get { return _pmodel.IsDirty; } }

		/// <summary>
		/// Bindings are rebuilt each time the view is shown. A failure goes to the exception
		/// policy, and the show continues unless the policy asks for a rethrow.
		/// </summary>
		protected override void ViewPart_Showing()
		{
			try
			{
				SetDataBinding();
			}
			catch (Exception ex)
			{
				// HandleException returns true when the configured policy wants the caller to
				// rethrow; the bare throw keeps the original stack trace.
				bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
				if (rethrow) throw;
			}
		}
		protected override void ViewPart_Closing()
		{
			UnbindFromPresentationModel();
		}
		public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e)
		{
			// Escape goes through the Close button, so it behaves exactly like clicking it.
			if (e.KeyCode == Keys.Escape) btnCancel.PerformClick();
		}
		#region Interface Implementations
		private void SetDataBinding()
		{
			// Existing bindings are cleared first because this method runs again from
			// _pmodel_DataBindingChanged, and WinForms throws when a second binding targets the
			// same control property.
			WindowsHelper.ClearDataBinding(this);

			WindowsHelper.AddDataBinding(txtDivision, _pmodel, "Text", "DivisionName");
			WindowsHelper.AddDataBinding(txtSection, _pmodel, "Text", "SectionName");
			WindowsHelper.AddDataBinding(txtDepartment, _pmodel, "Text", "DepartmentName");
			WindowsHelper.AddDataBinding(txtArticleCode, _pmodel, "Text", "ArticleId");
			WindowsHelper.AddDataBinding(txtArticleName, _pmodel, "Text", "ArticleName");
			WindowsHelper.AddDataBinding(txtCat1, _pmodel, "Text", "Cat1");
			WindowsHelper.AddDataBinding(txtCat2, _pmodel, "Text", "Cat2");
			WindowsHelper.AddDataBinding(txtCat3, _pmodel, "Text", "Cat3");
			WindowsHelper.AddDataBinding(txtCat4, _pmodel, "Text", "Cat4");
			WindowsHelper.AddDataBinding(txtCat5, _pmodel, "Text", "Cat5");
			WindowsHelper.AddDataBinding(txtCat6, _pmodel, "Text", "Cat6");
			WindowsHelper.AddDataBinding(txtCat7, _pmodel, "Text", "Cat7");
			WindowsHelper.AddDataBinding(txtCat8, _pmodel, "Text", "Cat8");
			
			WindowsHelper.AddDataBinding(chkExactMatch, _pmodel, "Checked", "IsExactSearch");

			// Each formatted editor gets its display format from AppContext just before it is
			// bound: amount format for the price ranges, short date format for the date ranges.
			txtMRPRangeFrom.CustomFormat = AppContext.NumberFormatAmount;
			WindowsHelper.AddDataBinding(txtMRPRangeFrom, _pmodel, "Value", "MRPRangeFrom", true);
			txtMRPRangeTo.CustomFormat = AppContext.NumberFormatAmount;
			WindowsHelper.AddDataBinding(txtMRPRangeTo, _pmodel, "Value", "MRPRangeTo", true);
			txtRSPPRangeFrom.CustomFormat = AppContext.NumberFormatAmount;
			WindowsHelper.AddDataBinding(txtRSPPRangeFrom, _pmodel, "Value", "RSPRangeFrom", true);
			txtRSPPRangeTo.CustomFormat = AppContext.NumberFormatAmount;
			WindowsHelper.AddDataBinding(txtRSPPRangeTo, _pmodel, "Value", "RSPRangeTo", true);
			WindowsHelper.AddDataBinding(txtDocumentNumber, _pmodel, "Text", "DocumentNumber");
			WindowsHelper.AddDataBinding(txtBarCode, _pmodel, "Text", "BarCode");
			WindowsHelper.AddDataBinding(txtUOM, _pmodel, "Text", "UnitOfMeasurement");
			WindowsHelper.AddDataBinding(txtSupplierName, _pmodel, "Text", "SupplierName");
			WindowsHelper.AddDataBinding(txtTaxName, _pmodel, "Text", "TaxName");
			dtpCreationDateFrom.CustomFormat = AppContext.ShortDateFormat;
			WindowsHelper.AddDataBinding(dtpCreationDateFrom, _pmodel, "Value", "CreationDateFrom", true);
			dtpCreationDateTo.CustomFormat = AppContext.ShortDateFormat;
			WindowsHelper.AddDataBinding(dtpCreationDateTo, _pmodel, "Value", "CreationDateTo", true);
			dtpModificationDateFrom.CustomFormat = AppContext.ShortDateFormat;
			WindowsHelper.AddDataBinding(dtpModificationDateFrom, _pmodel, "Value", "ModificationFrom", true);
			dtpModificationDateTo.CustomFormat = AppContext.ShortDateFormat;
			WindowsHelper.AddDataBinding(dtpModificationDateTo, _pmodel, "Value", "ModificationTo", true);
			WindowsHelper.AddDataBinding(chkPopulateQtyFromSelectedDocument, _pmodel, "Checked", "IsPopulateItemQuantityFromSelectedDocument", true);

			// The combos take their lists from the model, and DisplayMember and ValueMember name
			// properties of the list elements; only cmbDocumentType also binds its SelectedValue,
			// to the model's DocumentTypeDisplay.
			cmbNegativeStockMethod.DataSource = _pmodel.NegativeStockMethod;
			cmbNegativeStockMethod.DisplayMember = "NegativeStockMethod";
			cmbNegativeStockMethod.ValueMember = "NegativeStockMethod";

			cmbIsInventoryItem.DataSource = _pmodel.IsInventoryItem;
			cmbIsInventoryItem.DisplayMember = "IsinventoryItemDisplay";
			cmbIsInventoryItem.ValueMember = "IsinventoryItem";

			cmbDocumentType.DataSource = _pmodel.DocumentType;
			cmbDocumentType.DisplayMember = "DocumentTypeDisplay";
			cmbDocumentType.ValueMember = "DocumentType";
			cmbDocumentType.DataBindings.Add("SelectedValue", _pmodel, "DocumentTypeDisplay");

			// The grid shows the model's Items list directly; the empty data member means the list
			// itself rather than a child member.
			flexItems.SetDataBinding(_pmodel.Items, "");

			WindowsHelper.AddDataBinding(txtSearchedDivision, _pmodel, "Text", "SearchedDivisionName");
			WindowsHelper.AddDataBinding(txtSearchedSection, _pmodel, "Text", "SearchedSectionName");
			WindowsHelper.AddDataBinding(txtSearchedDepartment, _pmodel, "Text", "SearchedDepartmentName");
			WindowsHelper.AddDataBinding(txtSearchedArticleName, _pmodel, "Text", "SearchedArticleName");
			WindowsHelper.AddDataBinding(txtSearchedArticleId, _pmodel, "Text", "SearchedArticleId");

			// These counters replace the designer's placeholder text with the model's values and
			// follow them as they change during population.
			WindowsHelper.AddDataBinding(lblPopulatedItemCount, _pmodel, "Text", "SuccessCount");
			WindowsHelper.AddDataBinding(lblFailedItemCount, _pmodel, "Text", "FailedCount");
			WindowsHelper.AddDataBinding(lblSearchedItemCount, _pmodel, "Text", "SearchedItemCount");
			WindowsHelper.AddDataBinding(lblSelectedItemCount, _pmodel, "Text", "SelectedItemCount");
			WindowsHelper.AddDataBinding(lblTotalSelectedQty, _pmodel, "Text", "TotalSelectedQty");
			WindowsHelper.AddDataBinding(btnMarkAll, _pmodel, "Visible", "MarkAllButtonVisible");
			WindowsHelper.AddDataBinding(btnUnmarkAll, _pmodel, "Visible", "UnMarkAllButtonVisible");
			// The view's DisplayName follows the model's DisplayName.
			DataBindings.Add("DisplayName", _pmodel, "DisplayName");
		}
		private void btnCancel_Click(object sender, EventArgs e)
		{
			HostRegion.RemoveView(RegisteredName, true);
		}
		#region View Event Handlers
		private void _pmodel_DataBindingChanged(object sender, DataBindingChangedEventArgs e)
		{
			// Every binding is rebuilt from scratch, so controls pick up whatever objects the
			// model now exposes.
			SetDataBinding();
		}
		#endregion
		#endregion

		private void btnSearch_Click(object sender, EventArgs e)
		{
			try
			{
				_pmodel.SearchItems();
			}
			catch (Exception ex)
			{
				bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
				if (rethrow) throw;
			}
		}

		
		private void btnClearBasicSearch_Click(object sender, EventArgs e)
		{
			try
			{
				_pmodel.ClearBasicCriteria();
			}
			catch (Exception ex)
			{
				bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
				if (rethrow) throw;
			}
		}

		private void btnAdvancedSearch_Click(object sender, EventArgs e)
		{
			try
			{
				_pmodel.ClearAdvancedCriteria();
			}
			catch (Exception ex)
			{
				bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
				if (rethrow) throw;
			}
		}

		private void btnPopulate_Click(object sender, EventArgs e)
		{
			try
			{
				// In incremental mode the progress controls are shown and reset before
				// PopulateItems, so the SelectedItemPopulating events raised during that call
				// start the bar from 1.
				if (!_populateAllAtOnce)
				{
					SetControlState(true);
					ResetCurrentPopulationProgress();
				}

				//..Populate items chosen by the filters selected
				_pmodel.PopulateItems();

				if (!_populateAllAtOnce)
				{
					// Afterwards the controls stay visible only when at least one item is
					// selected. Any exception hides them in the catch block.
					if (_pmodel.SelectedItemCount == 0) SetControlState(false);
				}
			}
			catch (Exception ex)
			{
				SetControlState(false);

				bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
				if (rethrow) throw;
			}
		}

		private void btnClearItem_Click(object sender, EventArgs e)
		{
			try
			{
				_pmodel.ClearItems();
				// Clearing the items also hides the progress controls left over from the last
				// populate.
				SetControlState(false);
			}
			catch (Exception ex)
			{
				bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
				if (rethrow) throw;
			}
		}

		private void btnCollapseBasicSearch_Click(object sender, EventArgs e)
		{
			// Row 0 of c1Sizer1 holds the basic-search panel and toggles between 30 (header only)
			// and 165 (panelControl1's designed height). A size strictly between 30 and 165
			// matches neither branch, and the click does nothing. The glyph is copied from the
			// hidden lblExpanded or lblCollapsed label.
			if (c1Sizer1.Grid.Rows[0].Size <= 30)
			{
				c1Sizer1.Grid.Rows[0].Size = 165;
				btnCollapseBasicSearch.Text = lblExpanded.Text;
				c1Sizer1.Refresh();
			}
			else if (c1Sizer1.Grid.Rows[0].Size >= 165)
			{
				c1Sizer1.Grid.Rows[0].Size = 30;
				btnCollapseBasicSearch.Text = lblCollapsed.Text;
				c1Sizer1.Refresh();
			}
		}

		private void btnCollapseAdvancedSearch_Click(object sender, EventArgs e)
		{
			// Same toggle for row 1, the advanced-search panel, between 30 and 130, which matches
			// panelControl2's designed height.
			if (c1Sizer1.Grid.Rows[1].Size <= 30)
			{
				c1Sizer1.Grid.Rows[1].Size = 130;
				btnCollapseAdvancedSearch.Text = lblExpanded.Text;
				c1Sizer1.Refresh();
			}
			else if (c1Sizer1.Grid.Rows[1].Size >= 130)
			{
				c1Sizer1.Grid.Rows[1].Size = 30;
				btnCollapseAdvancedSearch.Text = lblCollapsed.Text;
				c1Sizer1.Refresh();
			}
		}

		private void btnMarkAll_Click(object sender, EventArgs e)
		{
			try
			{
				_pmodel.MarkAll();
			}
			catch (Exception ex)
			{
				bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
				if (rethrow) throw;
			}
		}

		private void btnUnmarkAll_Click(object sender, EventArgs e)
		{
			try
			{
				_pmodel.UnMarkAll();
			}
			catch (Exception ex)
			{
				bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
				if (rethrow) throw;
			}
		}

		private void btnBarcodeSearch_Click(object sender, EventArgs e)
		{
			try
			{
				// The Import Barcode button hands the whole import to the model's
				// ImportItemFromFile.
				_pmodel.ImportItemFromFile();
			}
			catch (Exception ex)
			{
				bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
				if (rethrow) throw;
			}
		}

		/// <summary>
		/// The model raises this once per item during PopulateItems. SetControlPropertyValue
		/// marshals the bar updates in case the event arrives off the UI thread. Example: with
		/// MaxLength 4 and a fresh reset, four events set Value to 1, 2, 3 and 4. The Refresh calls
		/// repaint the labels and bar while the populate call is still running.
		/// </summary>
		private void _pmodel_SelectedItemPopulating(object sender, VeldeBex.EventBroker.GlobalEventArgs e)
		{
			if (_populateAllAtOnce) return;

			// EventData must be a PopulateItemEventArgs, or the cast throws InvalidCastException.
			PopulateItemEventArgs args = (PopulateItemEventArgs)e.EventData;
			SetControlPropertyValue(pbPopulateItem, "Minimum", 0);
			SetControlPropertyValue(pbPopulateItem, "Maximum", args.MaxLength);
			SetControlPropertyValue(pbPopulateItem, "Value", progressCount);
			lblSuccessfulItemCount.Refresh();
			lblFailedItemCount.Refresh();
			lblPopulatedItemCount.Refresh();
			lblFailed.Refresh();
			pbPopulateItem.Refresh();

			progressCount++;
		}

		/// <summary>
		/// Signature matches SetControlPropertyValue so it can be passed to Control.Invoke.
		/// </summary>
		delegate void SetControlValueCallback(Control control, string propName, object propValue);

		/// <summary>
		/// Sets a property by name through reflection. Off the UI thread, Invoke re-enters this
		/// method synchronously on the control's thread and the else branch runs there. Names are
		/// compared case-insensitively, and every matching public property is set; an unknown name
		/// sets nothing and raises no error. A value of the wrong type makes SetValue throw.
		/// </summary>
		private void SetControlPropertyValue(Control control, string propName, object propValue)
		{
			if (control.InvokeRequired)
			{
				SetControlValueCallback d = new SetControlValueCallback(SetControlPropertyValue);
				control.Invoke(d, new object[] {control, propName, propValue});
			}
			else
			{
				System.Type t = control.GetType();
				System.Reflection.PropertyInfo[] props = t.GetProperties();
				foreach ( System.Reflection.PropertyInfo prop in props)
				{
					if (prop.Name.ToUpper()==propName.ToUpper())
					{
						prop.SetValue(control, propValue, null);
					}
				}
			}
		}

		/// <summary>
		/// The progress bar and its four labels are always shown or hidden together.
		/// </summary>
		private void SetControlState(bool isVisible)
		{
			lblSuccessfulItemCount.Visible = isVisible;
			lblPopulatedItemCount.Visible = isVisible;
			lblFailed.Visible = isVisible;
			lblFailedItemCount.Visible = isVisible;
			pbPopulateItem.Visible = isVisible;
		}

		private void ResetCurrentPopulationProgress()
		{
			// The bar is set to an empty 0..0 range until the first SelectedItemPopulating event
			// supplies Maximum.
			progressCount = 1;
			pbPopulateItem.Minimum = 0;
			pbPopulateItem.Maximum = 0;
			pbPopulateItem.Value = 0;
		}

		private void btnViewItemStock_Click(object sender, EventArgs e)
		{
			// A stock view needs the model's SelectedBarcode; when it is null or empty, only a
			// message is shown.
			if (string.IsNullOrEmpty(_pmodel.SelectedBarcode))
			{
				VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("No item is selected. Please select an item to get the stock position.", MessageBoxIcon.Hand);
			}
			else
			{
				// The presenter loads stock for the barcode, and its UI is shown in a modal form.
				// After ShowDialog returns, the UI is unloaded from the form, then the form and
				// the presenter are disposed, in that order.
				IXLEDEX.SharedUI.Presenter.ItemLocalStockPresenter presenter = new IXLEDEX.SharedUI.Presenter.ItemLocalStockPresenter();
				presenter.ShowStock(_pmodel.SelectedBarcode);
				System.Windows.Forms.Form f = VeldeBex.Windows.Forms.WindowsHelper.LoadControlInForm(presenter.UI, "Item Stock Information", true);
				f.ShowDialog();
				WindowsHelper.UnloadControlFromForm(f, presenter.UI);
				f.Dispose();
				presenter.Dispose();
			}
		}
	}
}
