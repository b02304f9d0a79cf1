/*
 * Runs the pay-in/pay-out entry dialog: it creates the xctlPayInPayOut control, wires its buttons,
 * and moves values between the control and a business object resolved as the back-office or POS
 * variant depending on the caller. Callers construct it, call AddNew or Edit(id), then host UI in
 * a form; _ui_Load fills the fields when the control loads. OK saves the record, raises
 * ResetPayInPayOutList with the saved id, offers to print, and then either starts a fresh record
 * (when adding) or closes the form. OnDispose releases the business object and the broker
 * registration.
 */
#region Namespaces...
using System;
using System.Data;
using System.Windows.Forms;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Lookup;
using VeldeBex.Windows.Forms.CompositeUI;
using VeldeBex.Core;
using VeldeBex.EventBroker;
using VeldeBex.Types.Lookup;
using VeldeBex;
using NPOS.Types.PayInPayOut;
using IXLEDEX.Report.UI;
using NPOS.Types;
using VeldeBex.Lists;
using VeldeBex.Lists.UI.WinForm.Presenter;
using NPOS.Types.Terminal;
using VeldeBex.Security;
using Microsoft.Practices.Unity;
#endregion
namespace IXLEDEX.PayInPayOut.UI.Presenter
{
	public class PayInPayOutPresenter : PresenterBase
	{
		public enum PaymentType { PayIn, PayOut };
		/// <summary>
		/// Typed reference to the base UI, assigned once in the constructor.
		/// </summary>
		private new xctlPayInPayOut _ui;

		public event EventHandler<GlobalEventArgs> ResetPayInPayOutList;

		private int _lastSelectedReasonId;
		IPayInPayOut _payInpayOut;
		/// <summary>
		/// Last parsed amount; text that cannot be converted becomes 0.00.
		/// </summary>
		decimal _amount = 0.00m;
		private CallerModuleType _callerModuleType;

		private void OnResetPayInPayOutList(object sender, GlobalEventArgs e)
		{
			if (ResetPayInPayOutList != null)
				ResetPayInPayOutList(sender, e);
		}

		/// <summary>
		/// Mode "I" gives "Pay In" and any other non-empty value gives "Pay Out"; null or empty
		/// leaves PaymentMode unset until Edit sets it from the record.
		/// </summary>
		public PayInPayOutPresenter(CallerModuleType callerModuleType, string mode)
		{
			UI = new xctlPayInPayOut();
			_ui = (xctlPayInPayOut)UI;
			_callerModuleType = callerModuleType;
			if (!string.IsNullOrEmpty(mode))
				PaymentMode = mode == "I" ? "Pay In" : "Pay Out";

			if (_callerModuleType == CallerModuleType.BackOffice)
				_payInpayOut = Unity.Instance.Resolve<IPayInPayOutBackOffice>();
			else
				_payInpayOut = Unity.Instance.Resolve<IPayInPayOutPOS>();

			_ui.btnOK.Click += new EventHandler(btnOK_Click);
			_ui.btnCancel.Click += new EventHandler(btnCancel_Click);
			_ui.btnReasonLookup.Click += new EventHandler(btnReasonLookup_Click);
			_ui.Load += new EventHandler(_ui_Load);
			_ui.btnReasonLookup.Leave += new EventHandler(this.BtnReasonLookup_Leave);
			_ui.txtRemarks.Leave += new EventHandler(this.TxtRemarks_Leave);
			// Publishes the ResetPayInPayOutList event under the name the list presentation
			// subscribes to, so each save reaches the list.
			ApplicationEventBroker.Instance.RegisterPublisher("ResetPayInPayOutList", this, "ResetPayInPayOutList");
		}
		/// <summary>
		/// Together with BtnReasonLookup_Leave, this moves a select-all from the reason lookup to
		/// the remarks and then to the amount, so typing replaces the old text.
		/// </summary>
		private void TxtRemarks_Leave(object sender, EventArgs e)
		{
			_ui.txtAmount.SelectAll();

		}

		private void BtnReasonLookup_Leave(object sender, EventArgs e)
		{
		  _ui.txtRemarks.SelectAll();
		}

		/// <summary>
		/// Returns early once released, so a repeated call does nothing and the publisher is
		/// unregistered only once.
		/// </summary>
		protected override void OnDispose()
		{
			if (_payInpayOut == null) return;
			_payInpayOut.Dispose();
			_payInpayOut = null;
			ApplicationEventBroker.Instance.UnregisterPublisher("ResetPayInPayOutList", this, "ResetPayInPayOutList");
		}

		public string PaymentMode { get; set; }


		public void AddNew()
		{
			_payInpayOut.New();
		}

		public void Edit(int id)
		{
			// Loads the record by id, then fills the fields directly; a read-only record leaves OK
			// disabled and shows the reason it is read-only.
			_payInpayOut.Get(new FilterCriteria("BelroZaInOutId = " + id.ToString()));
			if (_payInpayOut.IsReadOnly)
			{
				_ui.btnOK.Enabled = false;
				WindowsHelper.ShowReadOnlyInstanceMessage(_payInpayOut.ReadOnlyReason);
			}
			_ui.txtDocNo.Text = _payInpayOut.DocNo;

			_ui.txtDocDate.Text = _payInpayOut.DocDate.ToShortDateString();
			_ui.txtReason.Text = _payInpayOut.Reason.ReasonName;

			_ui.txtRemarks.Text = _payInpayOut.Remarks;
			_ui.txtAmount.Text = _payInpayOut.Amount.ToString();
			// Record type "I" shows "Pay In" and any other type shows "Pay Out"; OK later saves
			// the txtType text back as Type.
			PaymentMode = _payInpayOut.Type == "I" ? "Pay In" : "Pay Out";
			_ui.txtType.Text = PaymentMode;
		}

		/// <summary>
		/// Fills the fields again from the business object when the control loads; the reason is
		/// blank when none is assigned, and focus starts on the reason lookup.
		/// </summary>
		private void _ui_Load(object sender, EventArgs e)
		{

			_ui.txtDocNo.Text = _payInpayOut.DocNo.ToString();

			_ui.txtDocDate.Text = _payInpayOut.DocDate.ToShortDateString();
			_ui.txtType.Text = PaymentMode;
			_ui.txtRemarks.Text = _payInpayOut.Remarks.ToString();
			_ui.txtReason.Text = _payInpayOut.Reason.HasValue ? _payInpayOut.Reason.ReasonName.ToString() : "";
			_ui.txtAmount.Text = _payInpayOut.Amount.ToString();
			_ui.KeyDown += new KeyEventHandler(_ui_KeyDown);
			_ui.btnReasonLookup.Select();

		}

		private void _ui_KeyDown(object sender, KeyEventArgs e)
		{
			// Escape closes the hosting form without saving.
			if (e.KeyCode == Keys.Escape)
				_ui.FindForm().Close();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			try
			{
				_ui.FindForm().DialogResult = DialogResult.Cancel;
				_ui.FindForm().Close();
			}
			catch (Exception ex)
			{
				bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
				if (rethrow)
					throw;
			}
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// Captured before Save so that the add or edit branch below follows the state the
			// record had before saving.
			bool isAdding = _payInpayOut.IsNew;
			_amount = DBValueToCLRConverter.ToDecimal(_ui.txtAmount.Text, 0.00m);
			_payInpayOut.Remarks = _ui.txtRemarks.Text;
			_payInpayOut.Amount = _amount;
			// The Type saved is the displayed mode text, for example "Pay In".
			_payInpayOut.Type = _ui.txtType.Text;

			_payInpayOut.Save();

			// The event data is the saved id; the list presentation parses it with Int32.TryParse
			// and merges that single row.
			OnResetPayInPayOutList(this, new GlobalEventArgs(_payInpayOut.PayInPayOutId));

			WindowsHelper.ShowMessage(PaymentMode + " Transaction No. '" + _payInpayOut.DocNo + "' generated successfully. ", MessageBoxIcon.Asterisk);
			DialogResult answer = WindowsHelper.ShowMessage("Do you want to print this document ? ", MessageBoxIcon.Question,
				MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button1);
			if (answer == DialogResult.Yes)
			{
				// The buttons are disabled while printing; in add mode they are enabled again
				// after the reset, and in edit mode the form closes.
				_ui.btnOK.Enabled = false;
				_ui.btnCancel.Enabled = false;
				print_PayInOutDocument();
			}

			if (isAdding)
			{
				ResetAdd();
				_ui.btnOK.Enabled = true;
				_ui.btnCancel.Enabled = true;
			}
			else
			{
				_ui.FindForm().Close();
			}
		}


		/// <summary>
		/// Starts a new record and refreshes the fields; txtType keeps the current mode, so several
		/// entries of the same mode can follow each other.
		/// </summary>
		private void ResetAdd()
		{
			_payInpayOut.New();
			_ui.txtDocNo.Text = _payInpayOut.DocNo;
			_ui.txtDocDate.Text = _payInpayOut.DocDate.ToShortDateString();
			_ui.txtReason.Text = _payInpayOut.Reason.ReasonName;
			_ui.txtRemarks.Text = _payInpayOut.Remarks;
			_ui.txtAmount.Text = _payInpayOut.Amount.ToString();

		}

		/// <summary>
		/// Prints one copy with no preview; errors are logged and shown rather than rethrown, so
		/// btnOK_Click still goes on to reset or close.
		/// </summary>
		private void print_PayInOutDocument()
		{
			try
			{
				int BelroZaInOutId = _payInpayOut.PayInPayOutId;

				bool printPreview = false;
				TerminalPrintManager.Print(IXLEDEX.Report.UI.ReportType.BelroZaInOut, BelroZaInOutId, printPreview, 1);

			}
			catch (Exception ex)
			{
				Logger.LogToFile("Error while printing belroZaInOut document - PayInPayOutPresenter.Save()...");
				Logger.LogError(ex);
				string strMessage = "Error occured while printing the document. Reason is specified below. For detailed error information, refer the log file." +
				   System.Environment.NewLine + System.Environment.NewLine + ex.GetType().Name + ": " + ex.Message;
				WindowsHelper.ShowMessage(strMessage, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// The lookup is limited to the "PAYINOUT" reason type; an empty selection leaves the
		/// reason unchanged, and only the first selected row is used.
		/// </summary>
		private void btnReasonLookup_Click(object sender, EventArgs e)
		{
			ILookupReader eReader = Unity.Instance.Resolve<ILookupReader>("ReasonLookup", new ParameterOverride("type", "PAYINOUT"));
			LookupManager eManager = new LookupManager();
			eManager.Show(eReader, LookupSelectionModes.Single);
			if (eManager.GetSelection().Length == 0)
				return;
			DataRow Selection = eManager.GetSelection()[0];
			_payInpayOut.AssignReason(DBValueToCLRConverter.ToInt(Selection["ReasonId"]));
			_ui.txtReason.Text = _payInpayOut.Reason.ReasonName.ToString();
			_lastSelectedReasonId = DBValueToCLRConverter.ToInt(Selection["ReasonId"]);
		}

		/// <summary>
		/// Refuses when no session is active; with an id, it also refuses a locked record and shows
		/// the lock message. Add passes null, so only the session check runs.
		/// </summary>
		public bool CanOpenPayInOut(int? payInOutId)
		{
			if (!_payInpayOut.IsSessionActive())
			{
				WindowsHelper.ShowMessage(string.Format(VeldeBex.AppContext.ResourceManager.GetString("Generic_Invoice_SessionClosed"), new object[0]), MessageBoxIcon.Exclamation);
				 return false;
			}

			if (payInOutId.HasValue)
			{
				string strError = "";
				if (_payInpayOut.IsLocked(payInOutId.Value, out strError))
				{
					WindowsHelper.ShowMessage(strError, MessageBoxIcon.Error);
					return false;
				}
			}
			return true;
		}

	}
}
