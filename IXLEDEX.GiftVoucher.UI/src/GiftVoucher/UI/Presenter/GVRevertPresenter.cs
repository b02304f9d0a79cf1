using System;
using System.Data;
using System.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.CompositeUI;
using IXLEDEX.GiftVoucher.Business;
using NPOS.Types.GVRevert;

namespace IXLEDEX.GiftVoucher.UI.Presenter
{
    /// <summary>
    /// Presenter of the gift voucher revert screen: finds the unissued vouchers of the store (whole
    /// booklets, loose vouchers by sequence range, or loose vouchers with their user-defined
    /// numbers) and takes the selected ones back out of the store's stock. The module stays locked
    /// while the screen is open; it does not open while the gift voucher module is open.
    /// </summary>
    public class GVRevertPresenter : PresenterBase
    {
        #region Declarations
        private xctlGVRevert _ui;
        private GVRevertModel _model;
        private GVRevertCollection.GVBookletDataTable _booklets;
        private GVRevertCollection.GVRevertDataTable _leaves;
        #endregion

        public GVRevertPresenter()
        {
            base.UI = new xctlGVRevert();
            this._ui = (xctlGVRevert)base.UI;
            _model = new GVRevertModel();
            Load();
            this._ui.rdoWithBooklet.CheckedChanged += new EventHandler(rdoSearchOption_CheckedChanged);
            this._ui.rdoWithSequence.CheckedChanged += new EventHandler(rdoSearchOption_CheckedChanged);
            this._ui.rdoWithUDF.CheckedChanged += new EventHandler(rdoSearchOption_CheckedChanged);
            this._ui.btnSearch.Click += new EventHandler(btnSearch_Click);
            this._ui.grdBooklets.CellClick += new DataGridViewCellEventHandler(grdBooklets_CellClick);
            this._ui.btnRevert.Click += new EventHandler(btnRevert_Click);
            this._ui.btnClose.Click += new EventHandler(btnClose_Click);
        }

        /// <summary>
        /// Refuses the screen while the gift voucher module is open (on any terminal); otherwise
        /// locks the revert module until the presenter is disposed.
        /// </summary>
        private void Load()
        {
            try
            {
                ShowSearchOption();
                string reason;
                if (_model.ISGiftVoucherModuleOpenFromOtherTerminal(out reason))
                {
                    this._ui.btnSearch.Enabled = false;
                    this._ui.btnRevert.Enabled = false;
                    WindowsHelper.ShowMessage(reason, MessageBoxIcon.Warning);
                    return;
                }
                _model.LockGVRevertModule();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) { throw; }
            }
        }

        #region Methods

        private SeachOption SelectedOption
        {
            get
            {
                if (this._ui.rdoWithSequence.Checked)
                    return SeachOption.WithoutBookletWithSequence;
                if (this._ui.rdoWithUDF.Checked)
                    return SeachOption.WithoutBookletWithUDF;
                return SeachOption.WithBooklet;
            }
        }

        /// <summary>
        /// Clears what was found; the sequence range is asked only for the sequence search and the
        /// booklet list only for the booklet search.
        /// </summary>
        private void ShowSearchOption()
        {
            _booklets = null;
            _leaves = null;
            this._ui.grdBooklets.DataSource = null;
            this._ui.grdLeaves.DataSource = null;
            this._ui.txtSeqFrom.Enabled = SelectedOption == SeachOption.WithoutBookletWithSequence;
            this._ui.txtSeqTo.Enabled = SelectedOption == SeachOption.WithoutBookletWithSequence;
            this._ui.grdBooklets.Enabled = SelectedOption == SeachOption.WithBooklet;
            // With booklets the leaves are only shown: the booklet is reverted as a whole.
            this._ui.grdLeaves.ReadOnly = SelectedOption == SeachOption.WithBooklet;
        }

        /// <summary>A blank box is no bound; anything else must be a whole number.</summary>
        private static int? ReadSequence(TextBox box, string name)
        {
            if (string.IsNullOrEmpty(box.Text.Trim()))
                return null;
            int value;
            if (!int.TryParse(box.Text.Trim(), out value))
                throw new Exception(name + " should be a number.");
            return value;
        }

        /// <summary>Writes the ticks of the row being edited into its table.</summary>
        private static void EndGridEdit(DataGridView grid)
        {
            grid.EndEdit();
            if (grid.DataSource != null)
                grid.BindingContext[grid.DataSource, grid.DataMember].EndCurrentEdit();
        }

        private void rdoSearchOption_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (((RadioButton)sender).Checked)
                    ShowSearchOption();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) { throw; }
            }
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                ShowSearchOption();
                switch (SelectedOption)
                {
                    case SeachOption.WithBooklet:
                        _booklets = _model.SearchBooklet();
                        this._ui.grdBooklets.DataSource = _booklets;
                        break;
                    case SeachOption.WithoutBookletWithSequence:
                        _leaves = _model.SearchGVLeaves(ReadSequence(this._ui.txtSeqFrom, "Sequence from"), ReadSequence(this._ui.txtSeqTo, "Sequence to"));
                        this._ui.grdLeaves.DataSource = _leaves;
                        break;
                    default:
                        _leaves = _model.GetAllocatedStatusGVs();
                        this._ui.grdLeaves.DataSource = _leaves;
                        break;
                }
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) { throw; }
            }
        }

        /// <summary>Shows the unissued leaves of the booklet clicked.</summary>
        private void grdBooklets_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.RowIndex < 0 || _booklets == null)
                    return;
                DataRowView view = this._ui.grdBooklets.Rows[e.RowIndex].DataBoundItem as DataRowView;
                if (view == null)
                    return;
                this._ui.grdLeaves.DataSource = _model.GetGVLeaves((GVRevertCollection.GVBookletRow)view.Row);
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) { throw; }
            }
        }

        /// <summary>
        /// Reverts the ticked booklets (booklet search) or the ticked vouchers (other searches)
        /// after the user confirms, then clears the lists.
        /// </summary>
        private void btnRevert_Click(object sender, EventArgs e)
        {
            try
            {
                EndGridEdit(this._ui.grdBooklets);
                EndGridEdit(this._ui.grdLeaves);
                if (SelectedOption == SeachOption.WithBooklet)
                {
                    if (_booklets == null || _booklets.Select("BookLetSelection = 1").Length == 0)
                    {
                        WindowsHelper.ShowMessage("Select the booklets to revert.", MessageBoxIcon.Information);
                        return;
                    }
                    if (WindowsHelper.ShowMessage("Revert the selected booklets?", MessageBoxIcon.Question, MessageBoxButtons.YesNo) != DialogResult.Yes)
                        return;
                    _model.RevertGVs(_booklets);
                }
                else
                {
                    if (_leaves == null || _leaves.Select("GVSelection = 1").Length == 0)
                    {
                        WindowsHelper.ShowMessage("Select the gift vouchers to revert.", MessageBoxIcon.Information);
                        return;
                    }
                    if (WindowsHelper.ShowMessage("Revert the selected gift vouchers?", MessageBoxIcon.Question, MessageBoxButtons.YesNo) != DialogResult.Yes)
                        return;
                    _model.RevertGVs(_leaves);
                }
                ShowSearchOption();
                WindowsHelper.ShowMessage("Gift vouchers reverted successfully.", MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) { throw; }
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                this._ui.FindForm().Close();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) { throw; }
            }
        }

        /// <summary>Releases the module lock with the model.</summary>
        protected override void OnDispose()
        {
            if (_model != null)
            {
                _model.Dispose();
                _model = null;
            }
        }
        #endregion
    }
}
