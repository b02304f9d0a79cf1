/*
 * Builds an editable per-MOP copy of a denomination count table and shows it in a grid. Changing a
 * Denomination or Quantity cell recomputes that row's Amount and the total label. OK raises
 * PopulateMOPDenomination through the application event broker; a handler can refuse the rows,
 * which keeps the window open and shows its reason. The broker registration made in the
 * constructor is removed in OnDispose.
 */
using System;
using System.Data;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.EventBroker;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.CompositeUI;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

namespace IXLEDEX.SharedUI.Presenter
{
    /// <summary>
    /// Counts the denominations of one mode of payment: the rows of that MOP from the count table
    /// (columns MOPId, BelroZaMOPId, Denomination, Quantity, Amount, Remarks) are edited in a
    /// grid, each amount being denomination times quantity. OK publishes the rows through the
    /// "PopulateMOPDenomination" event and closes the window; the caller's handler stores them.
    /// </summary>
    public class MOPDenominationCountPresenter : PresenterBase
    {
        private readonly xctlMOPDenominationCount _ui;
        private readonly string _mopId;
        /// <summary>
        /// Built with Clone and ImportRow, so grid edits change this table and not the caller's
        /// mopCountTable.
        /// </summary>
        private readonly DataTable _denoList;

        public event EventHandler<GlobalEventArgs> PopulateMOPDenomination;

        public MOPDenominationCountPresenter(string mopId, DataTable mopCountTable)
        {
            UI = new xctlMOPDenominationCount();
            _ui = (xctlMOPDenominationCount)UI;
            _mopId = mopId;
            _denoList = BuildDenoList(mopId, mopCountTable);
            // Handlers are attached after BuildDenoList, so importing rows triggers no
            // recalculation.
            _denoList.ColumnChanged += new DataColumnChangeEventHandler(_denoList_ColumnChanged);
            _denoList.TableNewRow += new DataTableNewRowEventHandler(_denoList_TableNewRow);

            ApplicationEventBroker.Instance.RegisterPublisher("PopulateMOPDenomination", this, "PopulateMOPDenomination");

            _ui.gridDenomination.DataSource = _denoList;
            foreach (string hidden in new string[] { "MOPId", "BelroZaMOPId" })
            {
                // The grid only has columns that the table has, so each column lookup is
                // null-checked.
                if (_ui.gridViewDenomination.Columns[hidden] != null)
                    _ui.gridViewDenomination.Columns[hidden].Visible = false;
            }
            if (_ui.gridViewDenomination.Columns["Amount"] != null)
                _ui.gridViewDenomination.Columns["Amount"].OptionsColumn.ReadOnly = true;
            // The first total sums the imported Amount values as stored; they are not recomputed
            // from denomination and quantity.
            ShowTotal();

            _ui.btnOK.Click += new EventHandler(btnOK_Click);
            _ui.btnCancel.Click += new EventHandler(btnCancel_Click);
            _ui.KeyDown += new KeyEventHandler(_ui_KeyDown);
        }

        protected override void OnDispose()
        {
            ApplicationEventBroker.Instance.UnregisterPublisher("PopulateMOPDenomination", this, "PopulateMOPDenomination");
            base.OnDispose();
        }

        /// <summary>The count table's rows of the MOP, in a table of the same columns.</summary>
        private static DataTable BuildDenoList(string mopId, DataTable mopCountTable)
        {
            DataTable list;
            // A null or column-less table falls back to an empty table with the fixed schema.
            if (mopCountTable != null && mopCountTable.Columns.Count > 0)
            {
                list = mopCountTable.Clone();
                // Single quotes are doubled for the filter expression, e.g. O'K becomes 'O''K'. A
                // null mopId matches rows whose MOPId is empty.
                foreach (DataRow row in mopCountTable.Select("MOPId = '" + (mopId ?? "").Replace("'", "''") + "'"))
                    list.ImportRow(row);
            }
            else
            {
                list = new DataTable("MOPCount");
                list.Columns.Add("MOPId", typeof(string));
                list.Columns.Add("BelroZaMOPId", typeof(int));
                list.Columns.Add("Denomination", typeof(decimal));
                list.Columns.Add("Quantity", typeof(decimal));
                list.Columns.Add("Amount", typeof(decimal));
                list.Columns.Add("Remarks", typeof(string));
            }
            return list;
        }

        private void _denoList_TableNewRow(object sender, DataTableNewRowEventArgs e)
        {
            e.Row["MOPId"] = _mopId;
        }

        private void _denoList_ColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            // Setting Amount raises this event again for the Amount column, which returns here, so
            // there is no recursion.
            if (e.Column.ColumnName != "Denomination" && e.Column.ColumnName != "Quantity") return;
            decimal denomination = DBValueToCLRConverter.ToDecimal(e.Row["Denomination"]);
            decimal quantity = DBValueToCLRConverter.ToDecimal(e.Row["Quantity"]);
            // For example, Denomination 500 and Quantity 3 give Amount 1500.
            e.Row["Amount"] = denomination * quantity;
            ShowTotal();
        }

        private void ShowTotal()
        {
            decimal total = 0m;
            foreach (DataRow row in _denoList.Rows)
            {
                // Fields of a deleted row can't be read, so those rows are left out of the total.
                if (row.RowState != DataRowState.Deleted)
                    total += DBValueToCLRConverter.ToDecimal(row["Amount"]);
            }
            _ui.lblTotal.Text = "Total: " + total.ToString("N2");
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // Ends any pending cell edit first, so the published rows include it.
                _ui.gridDenomination.EndEdit();
                PopulateMOPDenominationEventArgs args = new PopulateMOPDenominationEventArgs(_denoList, _mopId);
                // Defaults to success, so with no subscriber the window closes. A handler refuses
                // by setting this to false and giving ErrorReason.
                args.IsPopulationSuccessful = true;
                if (PopulateMOPDenomination != null)
                    PopulateMOPDenomination(this, new GlobalEventArgs(args));
                if (!args.IsPopulationSuccessful)
                {
                    WindowsHelper.ShowMessage(args.ErrorReason, MessageBoxIcon.Warning);
                    return;
                }
                _ui.FindForm().DialogResult = DialogResult.OK;
                _ui.FindForm().Close();
            }
            catch (Exception ex)
            {
                // The "WinFormUIPolicy" policy decides whether the exception is rethrown.
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            _ui.FindForm().DialogResult = DialogResult.Cancel;
            _ui.FindForm().Close();
        }

        private void _ui_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape goes through the cancel path, so DialogResult is Cancel.
            if (e.KeyCode == Keys.Escape) btnCancel_Click(sender, EventArgs.Empty);
        }
    }
}
