/*
 * Lets the user attach, change or clear one discount per delivery slip in a table of bill delivery
 * slips, editing that table in place. The caller sets DeliverySlipWiseDiscount and then calls
 * LoadValues, which binds the table to the grid. Each time the grid's current row changes, that
 * row's discount is copied into the edit controls and into _discountId. Choosing from the discount
 * lookup only fills the controls. Apply writes them to the current row after the policy checks
 * pass, or clears the row's discount when no discount is chosen. Cancel strips the discount from
 * every slip row before closing, while OK closes with the table as edited.
 */
using System;
using VeldeBex;
using System.Data;
using VeldeBex.Types;
using Microsoft.Practices.Unity;
using VeldeBex.Types.Lookup;
using System.Windows.Forms;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Lookup;
using VeldeBex.Windows.Forms.CompositeUI;
using IXLEDEX.POS.Invoice.Business;
using DevExpress.XtraEditors.Controls;

namespace IXLEDEX.POS.Invoice.UI.Presenter
{
	/// <summary>
	/// Presenter that owns the xctlDeliverySlipWiseDiscount control and keeps the edit controls and
	/// the bound table in step.
	/// </summary>
	public class DeliverySlipWiseDiscountPresenter : PresenterBase
	{
		private xctlDeliverySlipWiseDiscount _ui;
		private IXLEDEX.POS.Invoice.Business.IInvoice _invoice;
		private IXLEDEX.POS.Task.Business.ITask _task;
		private IXLEDEX.POS.Terminal.Business.ICurrentTerminal _terminal;
		private int _recordCount = 0;
		/// <summary>
		/// Discount shown in the edit controls and waiting to be applied. Null means Apply removes
		/// the current row's discount instead of assigning one.
		/// </summary>
		private int? _discountId = null;
		/// <summary>
		/// Text placed into the over-the-limit message for amount-basis discounts.
		/// </summary>
		string strPolicy = "(as per policy)";
		string strdisc = "as per discount definition";

		/// <summary>
		/// Builds the control, resolves the business services from the Unity container and wires
		/// the control events to the handlers below.
		/// </summary>
		public DeliverySlipWiseDiscountPresenter()
		{
			this.UI = new xctlDeliverySlipWiseDiscount();
			this._ui = (xctlDeliverySlipWiseDiscount)this.UI;

			this._invoice = VeldeBex.Unity.Instance.Resolve<IXLEDEX.POS.Invoice.Business.IInvoice>();
			this._task = VeldeBex.Unity.Instance.Resolve<IXLEDEX.POS.Task.Business.ITask>();
			this._terminal = VeldeBex.Unity.Instance.Resolve<IXLEDEX.POS.Terminal.Business.ICurrentTerminal>();

			this._ui.KeyDown += new System.Windows.Forms.KeyEventHandler(this._ui_KeyDown);
			this._ui.btnCancel.Click += new EventHandler(this.btnCancel_Click);
			this._ui.btnOK.Click += new EventHandler(this.btnOK_Click);
			this._ui.btnEditDiscount.ButtonClick += new ButtonPressedEventHandler(this.btnEditDiscount_ButtonClick);
			this._ui.btnApplyDiscount.Click += new EventHandler(btnApplyDiscount_Click);
			this._ui.btnRemoveDiscount.Click += new EventHandler(this.btnRemoveDiscount_Click);
			this._ui.bsDeliverySlip.CurrentChanged += new EventHandler(this.bsDeliverySlip_CurrentChanged);
			this._ui.btnSelect.Click += new EventHandler(btnSelect_Click);
		}

		protected override void OnDispose()
		{
		}

		#region Properties

		/// <summary>
		/// Must be set before LoadValues. Every Select in this presenter filters this table, and
		/// discount changes are written straight into its rows.
		/// </summary>
		public POSBillItemCollection.POSBillDeliverySlipsDataTable DeliverySlipWiseDiscount
		{
			get; set;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Binds the table to the grid's binding source. A null table fails here on Count.
		/// </summary>
		public void LoadValues()
		{
			_ui.bsDeliverySlip.DataSource = this.DeliverySlipWiseDiscount;
			_recordCount = this.DeliverySlipWiseDiscount.Count;
		}
	
		#endregion
		
		#region Control Events

		/// <summary>
		/// Assigning a DialogResult to the form that hosts the control closes it when it is shown
		/// modally. Errors go to the "WinFormUIPolicy" exception policy, which decides whether they
		/// are rethrown.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			try
			{
				this._ui.FindForm().DialogResult = DialogResult.OK;
			}
			catch (System.Exception ex)
			{
				bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
				if (rethrow)
					throw;
			}
		}

		/// <summary>
		/// The table is edited in place, so cancelling clears discounts from all slip rows. This
		/// includes discounts the rows already had when they were loaded.
		/// </summary>
		private void btnCancel_Click(object sender, EventArgs e)
		{
			try
			{
				RemoveDiscountFromDeliverySlips();
				this._ui.FindForm().DialogResult = DialogResult.Cancel;
			}
			catch (System.Exception ex)
			{
				bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
				if (rethrow)
					throw;
			}
		}

		/// <summary>
		/// Escape closes the form. Return with Apply focused reloads the current row into the
		/// controls. Return in the grid moves focus to the lookup button. Anywhere else, Return
		/// acts as Tab.
		/// </summary>
		private void _ui_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
				this._ui.FindForm().Close();
			if (e.KeyCode == Keys.Return)
			{
				if (this._ui.btnApplyDiscount.Focused)
				{
					DataRow drView = ((System.Data.DataRowView)this._ui.bsDeliverySlip.Current).Row;
					this.bsDeliverySlip_CurrentChanged(this, System.EventArgs.Empty);
				}
				else if (this._ui.gridDeliverySlipWiseDiscount.Focused)
				{
					this._ui.btnSelect.Focus();
				}
				else
				{
					System.Windows.Forms.SendKeys.Send("{TAB}");
				}
			}
		}

		/// <summary>
		/// Only the editor's Delete button is handled. It clears the pending discount in the
		/// controls, and the row keeps its discount until Apply is pressed.
		/// </summary>
		private void btnEditDiscount_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
		{
			if (this._ui.bsDeliverySlip.Current == null)
				return;
			DataRow drView = ((System.Data.DataRowView)this._ui.bsDeliverySlip.Current).Row;
			int deliverySlipId = DBValueToCLRConverter.ToInt(drView["DeliverySlipId"], 0);

			if (e.Button.Kind == ButtonPredefines.Delete)
			{
			 	this._discountId = null;
				this._ui.btnEditDiscount.ResetText();
				this._ui.txtDiscountFactor.ResetText();
				this._ui.txtDiscountType.ResetText();
			}
		}

		/// <summary>
		/// Applies the pending discount to the current row, then moves the binding source to the
		/// next row. That move raises CurrentChanged, which loads the next row's discount into the
		/// controls.
		/// </summary>
		private void btnApplyDiscount_Click(object sender, System.EventArgs e)
		{
			try
			{
				DataRow drView = ((System.Data.DataRowView)this._ui.bsDeliverySlip.Current).Row;
				int deliverySlipId = DBValueToCLRConverter.ToInt(drView["DeliverySlipId"], 0);
				this._ui.gridDeliverySlipWiseDiscount.BeginUpdate();
				decimal factor;
				factor = 0;
				// An empty factor box counts as 0. Text that is not a number makes
				// Convert.ToDecimal throw, and the exception policy handles it.
				if (!String.IsNullOrEmpty(this._ui.txtDiscountFactor.Text)) 
					factor=Convert.ToDecimal(this._ui.txtDiscountFactor.Text);
	
				if (this._discountId != null)
					this.AssignDiscountToDeliverySlip(deliverySlipId, (int)this._discountId, factor);
				else
					this.RemoveDiscountFromDeliverySlip(deliverySlipId);
				this._ui.gridDeliverySlipWiseDiscount.Focus();
				this._ui.bsDeliverySlip.MoveNext();
			}
			catch (System.Exception ex)
			{
				bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
				if (rethrow)
					throw;
			}
			finally
			{
				// Placed in finally so the grid leaves update mode even when an assignment fails.
				this._ui.gridDeliverySlipWiseDiscount.EndUpdate();
			}
		}

		/// <summary>
		/// Copies the current row's discount columns into the edit controls and _discountId. A null
		/// factor becomes empty text. IsDiscountChangeableAtPOS of 1 or null leaves the factor box
		/// editable, and any other value locks it.
		/// </summary>
		private void bsDeliverySlip_CurrentChanged(object sender, EventArgs e)
		{
			DataRow drView = ((System.Data.DataRowView)this._ui.bsDeliverySlip.Current).Row;
			int deliverySlipId = DBValueToCLRConverter.ToInt(drView["DeliverySlipId"], 0);
			int? isDiscountChangeableAtPOS = DBValueToCLRConverter.ToNullableInt(drView["IsDiscountChangeableAtPOS"]);
			string discountName = DBValueToCLRConverter.ToString(drView["DiscountName"], "");
			decimal? discountFactor = DBValueToCLRConverter.ToNullableDecimal(drView["DiscountFactor"]);
			string discountType = DBValueToCLRConverter.ToString(drView["DiscountType"], "");
			this._discountId = DBValueToCLRConverter.ToNullableInt(drView["DiscountId"]);

			this._ui.btnEditDiscount.Text = discountName;
			this._ui.txtDiscountFactor.Text = discountFactor.ToString();
			this._ui.txtDiscountType.Text = discountType;
			if (isDiscountChangeableAtPOS != null)
				this._ui.txtDiscountFactor.Enabled = isDiscountChangeableAtPOS == 1 ? true : false;
			else
				this._ui.txtDiscountFactor.Enabled = true;
		}
		#endregion
		/// <summary>
		/// Returns false when a discount breaks the policy caps. It checks only when
		/// MaxDiscountValidationMode is "WHICHEVER IS LOWER", in any letter case, and then tests
		/// both the percent cap and the amount cap. A cap that is not set compares as false against
		/// null, so it never blocks.
		/// </summary>
		public bool DiscountWhichIsOver(decimal factorOverride, decimal netAmount, string type)
		{
			string maxDiscValidationMode = VeldeBex.Security.Business.PolicySettingReader.Read("MaxDiscountValidationMode") as string;
			if (maxDiscValidationMode != null && maxDiscValidationMode.ToUpper() == "WHICHEVER IS LOWER")
			{
				decimal? maxDiscountPercent= VeldeBex.Security.Business.PolicySettingReader.Read("MaxAllowableDiscountPercent") as decimal?;
				decimal? maxDiscountAmt = VeldeBex.Security.Business.PolicySettingReader.Read("MaxAllowableDiscountAmt") as decimal?;
				// Expresses an amount discount as a percent of the net. For example, 50 off a net
				// of 400 gives 12.5.
				decimal perValue = Convert.ToDecimal((factorOverride / netAmount) * 100);

				if (type == "P")
				{
					// For a percentage basis the factor is already a percent and is compared with
					// the percent cap directly; its amount on the net is compared with the amount cap.
					if (factorOverride > maxDiscountPercent || (factorOverride * netAmount / 100) > maxDiscountAmt)
						return false;
					else
						return true;
				}
				else if (type == "A")
				{
					// With caps of 10 percent and 100, an amount of 50 on a net of 400 is 12.5
					// percent, so this returns false even though the amount is under 100.
					if (perValue > maxDiscountPercent || factorOverride > maxDiscountAmt)
						return false;
					else
						return true;
				}
			}
			// Any other validation mode, and any basis other than "P" or "A", passes.
			return true;
		}
		/// <summary>
		/// Validates and writes one discount onto the slip row with the given id. Checks run in
		/// this order: the row exists, the factor is not negative, a factor that is locked at the
		/// point of sale is unchanged, and then the basis-specific limits. The first failure shows
		/// a message and leaves the row untouched.
		/// </summary>
		public void AssignDiscountToDeliverySlip(int deliverySlipId, int discountId, decimal factorOverride)
		{

			POSBillItemCollection.POSBillDeliverySlipsRow[] rows = (POSBillItemCollection.POSBillDeliverySlipsRow[])this.DeliverySlipWiseDiscount.Select("DeliverySlipId = " + deliverySlipId);

			if (rows.Length == 0)
			{
				WindowsHelper.ShowMessage("No such delivery slip exists.", MessageBoxIcon.Error);
				return;
			}
			NPOS.Types.Discount.DiscountInfo discountInfo = NPOS.Types.Discount.DiscountInfo.Get(discountId.ToString());
			// The slip's net amount is the base for the percent and amount comparisons.
			decimal netAmount = Convert.ToDecimal(rows[0].DSNetAmt.ToString());
			if (factorOverride < 0)
			{
				WindowsHelper.ShowMessage("Discount factor cannot be negative", MessageBoxIcon.Error);
				return;
			}
			// A discount that cannot be changed at the point of sale must be used with exactly its
			// defined factor.
			if (discountInfo.IsChangeableAtPOS == false && discountInfo.Factor != factorOverride)
			{
				WindowsHelper.ShowMessage(string.Format(VeldeBex.AppContext.ResourceManager.GetString("Invoice_DiscountFactorChangeableAtPOS"), discountInfo.DiscountDesc), MessageBoxIcon.Error);
				return;
			}

			if (discountInfo.Basis == "P")
			{
				if (DiscountWhichIsOver(factorOverride, netAmount, discountInfo.Basis.ToString()) == false)
				{
					WindowsHelper.ShowMessage(string.Format("Maximum discount allowed policy is getting violated against the discount applied. Please check the discount and try again."), MessageBoxIcon.Error);
					return;
				}
				if (factorOverride < 0 || factorOverride > 100)
				{
					WindowsHelper.ShowMessage(string.Format(VeldeBex.AppContext.ResourceManager.GetString("Invoice_InvalidDiscountPecentage")), MessageBoxIcon.Error);
					return;
				}

				// A percent cap in the policy takes the place of the discount's own factor as the
				// ceiling. Without a policy cap, a definition factor of 10 rejects an override of
				// 12.
				decimal? maxDiscountPercent = VeldeBex.Security.Business.PolicySettingReader.Read("MaxAllowableDiscountPercent") as decimal?;
				if (maxDiscountPercent != null)
				{
					if (factorOverride > Convert.ToDecimal(maxDiscountPercent))
					{
						WindowsHelper.ShowMessage(string.Format(VeldeBex.AppContext.ResourceManager.GetString("Invoice_GreaterThanMaxAllowableDiscount"), string.Format("({0} % as per the discount definition)", maxDiscountPercent)), MessageBoxIcon.Error);
						return;
					}
				}
				else
				{
					if (factorOverride > discountInfo.Factor)
					{
						WindowsHelper.ShowMessage(string.Format(VeldeBex.AppContext.ResourceManager.GetString("Invoice_GreaterThanMaxAllowableDiscount"), string.Format("({0} % as per the discount definition)", discountInfo.Factor)), MessageBoxIcon.Error);
						return;
					}
				}
			}

			if (discountInfo.Basis == "A")
			{
				if (DiscountWhichIsOver(factorOverride, netAmount, discountInfo.Basis) == false)
				{
					WindowsHelper.ShowMessage(string.Format("Maximum discount allowed policy is getting violated against the discount applied. Please check the discount and try again."), MessageBoxIcon.Error);
					return;
				}
				// Same precedence for amount discounts. The policy amount cap applies when it is
				// set, and otherwise the definition's factor is the ceiling.
				decimal? maxDiscountAmt = VeldeBex.Security.Business.PolicySettingReader.Read("MaxAllowableDiscountAmt") as decimal?;

				if (maxDiscountAmt == null)
				{
					
					if (factorOverride > discountInfo.Factor)
					{
						WindowsHelper.ShowMessage(string.Format(VeldeBex.AppContext.ResourceManager.GetString("Invoice_GreaterThanMaxAllowableDiscount"), strPolicy), MessageBoxIcon.Error);
						return;
					}
				}
				else
				{
					if (factorOverride > Convert.ToDecimal(maxDiscountAmt))
					{
						WindowsHelper.ShowMessage(string.Format(VeldeBex.AppContext.ResourceManager.GetString("Invoice_GreaterThanMaxAllowableDiscount"), strPolicy), MessageBoxIcon.Error);
						return;
					}
				}

			}
			// Stores the override factor rather than the defined one. The stored 1 or 0 flag is
			// read back by bsDeliverySlip_CurrentChanged to lock or unlock the factor box.
			rows[0].DiscountId = DBValueToCLRConverter.ToInt(discountInfo.DiscountId, 0);
			rows[0].DiscountName = discountInfo.DiscountDesc;
			rows[0].DiscountFactor = factorOverride;
			rows[0].DiscountType = discountInfo.BasisDisplay;
			rows[0].IsDiscountChangeableAtPOS = discountInfo.IsChangeableAtPOS == true ? 1 : 0;
		}
		
		/// <summary>
		/// Nulls every discount column of the matching row. When that row is shown again, the
		/// controls come up empty and the factor box is editable.
		/// </summary>
		public void RemoveDiscountFromDeliverySlip(int deliverySlipId)
		{
			POSBillItemCollection.POSBillDeliverySlipsRow[] rows = (POSBillItemCollection.POSBillDeliverySlipsRow[])this.DeliverySlipWiseDiscount.Select("DeliverySlipId = " + deliverySlipId);
			if (rows.Length == 0)
			{
				WindowsHelper.ShowMessage("No such delivery slip exists.", MessageBoxIcon.Error);
				return;
			}
			rows[0].SetDiscountIdNull();
			rows[0].SetDiscountNameNull();
			rows[0].SetDiscountFactorNull();
			rows[0].SetDiscountTypeNull();
			rows[0].SetIsDiscountChangeableAtPOSNull();
		}

		/// <summary>
		/// Clears the discount from every row whose DeliverySlipId is set, using the single-row
		/// removal for each.
		/// </summary>
		private void RemoveDiscountFromDeliverySlips()
		{
			POSBillItemCollection.POSBillDeliverySlipsRow[] rows = (POSBillItemCollection.POSBillDeliverySlipsRow[])this.DeliverySlipWiseDiscount.Select("DeliverySlipId is not null");
			if (rows.Length == 0)
				return;
			foreach(POSBillItemCollection.POSBillDeliverySlipsRow row in rows)
				this.RemoveDiscountFromDeliverySlip(row.DeliverySlipId);
		}

		/// <summary>
		/// Clears the pending discount and then runs Apply. With _discountId null, Apply removes
		/// the current row's discount and moves to the next row.
		/// </summary>
		private void btnRemoveDiscount_Click(object sender, EventArgs e)
		{
			this._discountId = null;
			this._ui.btnEditDiscount.ResetText();
			this._ui.txtDiscountFactor.ResetText();
			this._ui.txtDiscountType.ResetText();
			this._ui.btnApplyDiscount.PerformClick();
		}

		/// <summary>
		/// Opens a single-choice discount lookup limited to the POSBILL document type and to
		/// applicability "I" or "B". Closing it with no selection leaves the controls as they were.
		/// A selected discount only fills the controls, and Apply must still be pressed.
		/// </summary>
		private void btnSelect_Click(object sender, EventArgs e)
		{
			ILookupReader lookupReader = VeldeBex.Unity.Instance.Resolve<ILookupReader>("DiscountLookup",
				new ParameterOverride("documentType", "POSBILL"), new ParameterOverride("applicableAt", new string[] { "I", "B" }));

			LookupManager manager = new LookupManager();
			manager.Show(lookupReader, LookupSelectionModes.Single);
			DataRow[] selectedRows = manager.GetSelection();

			if (selectedRows.Length == 0)
				return;
			int discountId = DBValueToCLRConverter.ToInt(selectedRows[0]["DiscountId"], 0);
			NPOS.Types.Discount.DiscountInfo discountInfo = NPOS.Types.Discount.DiscountInfo.Get(discountId.ToString());
			this._discountId = discountId;
			this._ui.btnEditDiscount.Text = discountInfo.DiscountDesc;
			this._ui.txtDiscountFactor.Text = discountInfo.Factor.ToString();
			this._ui.txtDiscountType.Text = discountInfo.BasisDisplay;
			this._ui.txtDiscountFactor.Enabled = discountInfo.IsChangeableAtPOS;
			// Moves focus on to the next control after the lookup fills the fields.
			SendKeys.Send("{TAB}");
		}
	}
}
