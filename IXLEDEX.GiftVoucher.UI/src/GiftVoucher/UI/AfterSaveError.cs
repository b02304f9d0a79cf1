/*
 * Shows a read-only error dialog whose memo holds the message passed at construction. On load it
 * beeps unless the ScannerBeepOff key appears among the app settings. Each activation puts focus
 * on the OK button, and OK closes the form.
 */
using System;
using System.Linq;
using VeldeBex;
using System.Linq.Expressions;
using System.Windows.Forms;
using System.Resources;
using NPOS.Types;
using NPOS.Types.GiftVoucher;
using IXLEDEX.SharedUI;
using IXLEDEX.SharedBusiness;
using VeldeBex.Security;
using VeldeBex.Windows.Forms;

namespace IXLEDEX.GiftVoucher.UI
{
	public partial class AfterSaveError : Form
	{
      
        private string _messageToShow;

		#region Constructors
        public AfterSaveError()
            : this(String.Empty)
        { 
        }

		/// <summary>
		/// InitializeComponent must run first so the memo exists before its text is set; a null or
		/// empty message leaves the memo blank.
		/// </summary>
		public AfterSaveError(string message)
		{
			InitializeComponent();
            _messageToShow = message;
            if (String.IsNullOrEmpty(_messageToShow) == false)
                memoAfterSaveError.Text = _messageToShow;
		}
		#endregion

		#region Event Handlers
  
		private void btnPause_Click(object sender, EventArgs e)
		{
            if (VeldeBex.AppContext.AppSettings.Settings.AllKeys.Contains(VeldeBex.AppContext.CustomConfigSettings.CommonSettings.ScannerBeepOff) == false) Console.Beep(800, 100);
		}

		private void btnAcknowledge_Click(object sender, EventArgs e)
		{
            this.Close();
		}

		private void PauseDeliverySlipEntry_Load(object sender, EventArgs e)
		{
            // The check is only for the key being present, so any value under ScannerBeepOff, even
            // an empty one, silences the beep.
            if (VeldeBex.AppContext.AppSettings.Settings.AllKeys.Contains(VeldeBex.AppContext.CustomConfigSettings.CommonSettings.ScannerBeepOff) == false) Console.Beep(800, 100);
		}

		private void PauseDeliverySlipEntry_Activated(object sender, EventArgs e)
		{
			// Focusing here on every activation, not once at load, keeps OK focused even after the
			// user switches away and back.
			btnOK.Focus();
		}
		#endregion

	}
}
