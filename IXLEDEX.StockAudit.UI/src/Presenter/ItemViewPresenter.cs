/*
 * Shows the current audit journal's assortment items in a read-only grid and lets the user add
 * items that match the assortment criteria. The constructor resolves the journal from the Unity
 * container by its named registration, wires both buttons and binds the first table of the
 * journal's item DataSet. The refresh handler swaps in a new DataSet and reports how many rows
 * were gained. Disposal releases the journal.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraSplashScreen;
using VeldeBex;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.CompositeUI;
using IXLEDEX.StockAudit;
using NPOS.Types.StockAudit;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using Microsoft.Practices.Unity;
using NPOS.Types;

namespace IXLEDEX.StockAudit.UI.Presenter
{
	public class ItemViewPresenter : PresenterBase
	{
        xctlViewItem _ui = null;
        IStockAuditJournal _auditJournal = null;
        DataSet _dstJournalAssortmentItems = null;

		public ItemViewPresenter()
		{
			UI = new xctlViewItem();

            _ui = (xctlViewItem)UI;
            _auditJournal = VeldeBex.Unity.Instance.Resolve<IStockAuditJournal>("CurrentAuditJournalVerificationModelInstance");
            _ui.btnRefresh.Click += new EventHandler(BtnRefresh_Click);
            _ui.btnCancel.Click += new EventHandler(BtnCancel_Click);
            _dstJournalAssortmentItems = _auditJournal.GetJournalAssortmentItems();
            // The grid is bound only when the first table has rows, so an empty journal leaves it
            // with no data source.
            if (_dstJournalAssortmentItems.Tables[0].Rows.Count > 0) _ui.xctlViewItems.DataSource = _dstJournalAssortmentItems.Tables[0];
        }

        protected override void OnDispose()
        {
            // Nulling the field after disposing makes a second dispose call return here.
            if (_auditJournal == null) return;

            _auditJournal.Dispose();
            _auditJournal = null;
        }

        private void BtnRefresh_Click(object sender, EventArgs e)
        {
            try
            {
                // Button2 makes No the default, so pressing Enter cancels the refresh.
                if (MessageBox.Show("Items will be added to this journal which belong to the audit journal's assortment criteria but was not included at the time of activation." + Environment.NewLine + "Do you want to proceed?",
                    VeldeBex.AppContext.WinFormDefaultMessageCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No) return;

                SplashScreenManager.ShowForm(_ui.FindForm(), typeof(WaitForm1), true, true, false);
                SplashScreenManager.Default.SetWaitFormDescription("refreshing item(s)...");

                // The old count must be read before Clear empties the table.
                var iOldCount = _dstJournalAssortmentItems.Tables[0].Rows.Count;
                _dstJournalAssortmentItems.Clear();
                _dstJournalAssortmentItems = _auditJournal.RefreshItem();
                _ui.xctlViewItems.DataSource = _dstJournalAssortmentItems.Tables[0];

                SplashScreenManager.CloseForm(false);

                var iNewCount = _dstJournalAssortmentItems.Tables[0].Rows.Count;
                // For example, 120 rows before and 125 after gives 5 added; zero or a negative
                // difference shows "No new item".
                var iNewItemCount = (iNewCount - iOldCount);
                if(iNewItemCount > 0)
                    MessageBox.Show(String.Format("{0} item(s) added in assortment item collection.", iNewItemCount), "Include New Items");
                else
                    MessageBox.Show(String.Format("No new item is found."), "Include New Items");
            }
            catch (Exception ex)
            {
                // The wait form is closed here as well, so a failed refresh does not leave it on
                // screen.
                SplashScreenManager.CloseForm(false);
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // Setting DialogResult before Close lets the form's caller see Cancel.
                _ui.FindForm().DialogResult = DialogResult.Cancel;
                _ui.FindForm().Close();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }
	}
}
