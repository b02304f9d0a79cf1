/*
 * Drives the SMS notification settings screen and its test-SMS sender. The constructor builds the
 * control, fills it from the stored gateway settings and the SMS task table, then attaches the
 * button and grid handlers. Focusing or clicking a task row copies its text, recipients and active
 * flag into the detail fields through showEventTaskData, and a group row clears them. Sending
 * validates the gateway fields before handing them to SMSSender. Every handler passes exceptions
 * to the WinFormUIPolicy exception policy and rethrows only when the policy asks.
 */
using System;
using System.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using VeldeBex;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.CompositeUI;
using IXLEDEX.SMSNotification.Business;
using NPOS.Types.Terminal;
using IXLEDEX.SharedBusiness.Business;

namespace IXLEDEX.SMSNotification.UI.Presenter
{
	public class SMSNotificationPresenter : PresenterBase
	{
		#region Declarations
		/// <summary>
		/// Typed view of base.UI, so the fields of the control can be reached without casting.
		/// </summary>
		private xctlSMSNotification _ui;
		private SMSNotificationModel _model;

		/// <summary>
		/// Task table bound to the grid, and the source of the rows the grid handlers read.
		/// </summary>
		private DataTable _dtPosTasks;
		#endregion

		public SMSNotificationPresenter()
		{
			base.UI = new xctlSMSNotification();
			this._ui = (xctlSMSNotification)base.UI;
			_model = new SMSNotificationModel();
			// Load runs before any handler is attached, so filling the fields and binding the grid
			// happen before a handler can run.
			Load();
			this._ui.btnSendSMS.Click +=new EventHandler(btnSendSMS_Click);
			this._ui.gridViewEvent.RowClick +=new RowClickEventHandler(gridViewEvent_RowClick);
			this._ui.gridViewEvent.FocusedRowChanged +=new FocusedRowChangedEventHandler(gridViewEvent_FocusedRowChanged);
			this._ui.btnCancel.Click +=new EventHandler(btnCancel_Click);
		}
		/// <summary>
		/// Removing a freshly created delegate still detaches the handler, because delegates
		/// compare equal by target and method.
		/// </summary>
		~SMSNotificationPresenter()
		{
			this._ui.btnSendSMS.Click -=new EventHandler(btnSendSMS_Click);
			this._ui.gridViewEvent.RowClick -=new RowClickEventHandler(gridViewEvent_RowClick);
			this._ui.gridViewEvent.FocusedRowChanged -=new FocusedRowChangedEventHandler(gridViewEvent_FocusedRowChanged);
			this._ui.btnCancel.Click -=new EventHandler(btnCancel_Click);
		}
		private void Load()
		{
			try
			{
				this._ui.txtURL.Text = VeldeBex.AppContext.GetSetting<IXLEDEX.SharedBusiness.Business.SMSGatewaySettings>("SMSGatewaySettings").URL;
				this._ui.txtUserName.Text = VeldeBex.AppContext.GetSetting<IXLEDEX.SharedBusiness.Business.SMSGatewaySettings>("SMSGatewaySettings").UserName;
				this._ui.txtPassword.Text = VeldeBex.AppContext.GetSetting<IXLEDEX.SharedBusiness.Business.SMSGatewaySettings>("SMSGatewaySettings").Password;
				this._ui.txtPort.Text = VeldeBex.AppContext.GetSetting<IXLEDEX.SharedBusiness.Business.SMSGatewaySettings>("SMSGatewaySettings").Port;
				// Null or database-null prefix and timeout values show as empty text, and an empty
				// text later stops a send at validation.
				this._ui.txtPrefix.Text = DBValueToCLRConverter.ToString(VeldeBex.AppContext.GetSetting<IXLEDEX.SharedBusiness.Business.SMSGatewaySettings>("SMSGatewaySettings").CountryPrefix, string.Empty);
				this._ui.txtTimeout.Text = DBValueToCLRConverter.ToString(VeldeBex.AppContext.GetSetting<IXLEDEX.SharedBusiness.Business.SMSGatewaySettings>("SMSGatewaySettings").HTTPRequestTimeout, string.Empty);
				// The default test message names this terminal by the Initial that TerminalInfo
				// returns for the machine name.
				this._ui.txtSMSText.Text = String.Format("This is a system generated test SMS from TORDARIX POS & you can delete this. Sent from {0}.", TerminalInfo.Get(System.Environment.MachineName).Initial);
				this._ui.chkIncludeISDCode.Checked = DBValueToCLRConverter.ToBoolean(VeldeBex.AppContext.GetSetting<IXLEDEX.SharedBusiness.Business.SMSGatewaySettings>("SMSGatewaySettings").IncludeISDCode);

				_dtPosTasks = new DataTable();
				_dtPosTasks = _model.GetPOSSMSTasks();
				// Binding here is what gives the grid handlers rows with TaskId, SMSText,
				// SMSRecipient and Active columns.
				this._ui.grdEvent.DataSource = _dtPosTasks;
			}
			catch (Exception ex)
			{
				// The policy decides whether to rethrow, and the bare throw keeps the original
				// stack trace.
				bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
				if (rethrow) { throw; }
			}
		}
		#region Methods

		private void btnCancel_Click(object sender, EventArgs e)
		{
			try
			{
				// Closes the hosting form first, then disposes this presenter.
				this._ui.FindForm().Close();
				this.Dispose();
			}
			catch (Exception ex)
			{
				bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
				if (rethrow) { throw; }
			}
		}

		private void btnSendSMS_Click(object sender, EventArgs e)
		{
			try
			{
				// Each blank gateway field throws, so the user sees the message through the
				// exception policy. The port is not checked.
				if (string.IsNullOrEmpty(_ui.txtURL.Text))
					throw new Exception("http URL can not be blank.");
				if (string.IsNullOrEmpty(_ui.txtUserName.Text))
					throw new Exception("User Name can not be blank.");
				if (string.IsNullOrEmpty(_ui.txtPassword.Text))
					throw new Exception("Password can not be blank.");
				if (string.IsNullOrEmpty(_ui.txtPrefix.Text))
					throw new Exception("Country Prefix can not be blank.");
				if (string.IsNullOrEmpty(_ui.txtTimeout.Text))
					throw new Exception("Http request timeout can not be blank.");
				if (string.IsNullOrEmpty(_ui.txtSMSText.Text))
					throw new Exception("SMS Text can not be blank.");
				// A missing mobile number does not throw: it shows an information message, moves
				// focus to the field and returns without sending.
				if (string.IsNullOrEmpty(_ui.txtSMSMobNo.Text))
				{
					WindowsHelper.ShowMessage("Recipients Mobile No can not be blank.", System.Windows.Forms.MessageBoxIcon.Information);
					_ui.txtSMSMobNo.Focus();
					return;
				}

				// Logs the text and recipients before sending, so the attempt is recorded even if
				// Send throws.
				Logger.LogToFile(String.Format("Sending SMS '{0}' to the recipients '{1}'.", _ui.txtSMSText.Text, _ui.txtSMSMobNo.Text));
				// Recipients are split on commas with no trimming, so "9991, 9992" gives "9991"
				// and " 9992". A non-numeric timeout is passed as 0.
				string response = SMSSender.Send(
					_ui.txtSMSText.Text,
					_ui.txtSMSMobNo.Text.Split(','),
					_ui.txtURL.Text,
					_ui.txtUserName.Text,
					_ui.txtPassword.Text,
					_ui.txtPort.Text,
					_ui.txtPrefix.Text,
					DBValueToCLRConverter.ToInt(_ui.txtTimeout.Text, 0),
					DBValueToCLRConverter.ToInt(_ui.chkIncludeISDCode.CheckState, 0),
					160,
					10
					);
				// The success message depends only on Send returning without throwing. The
				// response text is logged, not shown.
				WindowsHelper.ShowMessage("SMS sent successfully.", System.Windows.Forms.MessageBoxIcon.Information);
				Logger.LogToFile(response);
			}
			catch (Exception ex)
			{
				bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
				if (rethrow) { throw; }
			}
		}

		private void gridViewEvent_RowClick(object sender, RowClickEventArgs e)
		{
			try
			{
				GridView gridView = (GridView)sender;
				// Only the first selected row handle is tested. A group row has no task, so the
				// detail fields are cleared.
				if (gridView.IsGroupRow(gridView.GetSelectedRows()[0]))
				{
					showEventTaskData(String.Empty, String.Empty, 0);
					return;
				}
				// Returns without changes when no data row has focus.
				DataRow dr = gridView.GetFocusedDataRow();
				if (dr == null)
					return;
				int taskId = DBValueToCLRConverter.ToInt(dr["TaskId"], 0);
				// A missing or non-positive TaskId leaves the detail fields as they were.
				if (taskId > 0)
					showEventTaskData(DBValueToCLRConverter.ToString(dr["SMSText"], String.Empty), DBValueToCLRConverter.ToString(dr["SMSRecipient"], String.Empty), DBValueToCLRConverter.ToInt(dr["Active"], 0));
			}
			catch (Exception ex)
			{
				bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
				if (rethrow) { throw; }
			}
		}

		/// <summary>
		/// Same logic as the row-click handler, so moving with the keyboard also updates the detail
		/// fields.
		/// </summary>
		private void gridViewEvent_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
		{
			try
			{
				GridView gridView = (GridView)sender;
				if (gridView.IsGroupRow(gridView.GetSelectedRows()[0]))
				{
					showEventTaskData(String.Empty, String.Empty, 0);
					return;
				}

				DataRow dr = gridView.GetFocusedDataRow();
				if (dr == null)
					return;
				int taskId = DBValueToCLRConverter.ToInt(dr["TaskId"], 0);
				if (taskId > 0)
					showEventTaskData(DBValueToCLRConverter.ToString(dr["SMSText"], String.Empty), DBValueToCLRConverter.ToString(dr["SMSRecipient"], String.Empty), DBValueToCLRConverter.ToInt(dr["Active"], 0));
			}
			catch (Exception ex)
			{
				bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
				if (rethrow) { throw; }
			}
		}

		private void showEventTaskData(string SMSText, string SMSRecipient, int active)
		{
			this._ui.txtEventSMSText.Text = SMSText;
			this._ui.txtEventMobNo.Text = SMSRecipient;
			// The Active value (0 when null) goes straight into the check editor's EditValue.
			this._ui.chkActive.EditValue = active;
		}
		#endregion
	}
}
