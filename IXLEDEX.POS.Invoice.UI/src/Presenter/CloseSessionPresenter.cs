/*
 * Drives the close-session screen, which shows the session's modes of payment (MOPs) in a grid,
 * lets the cashier count denominations for countable MOPs, and saves the closing figures. The
 * constructor reads the session id from the SessionInfo setting, and _ui_Load fills the grid and
 * sets up the amount editors. The IsCountApplicable field in _invoice.BelroZaMOP decides each
 * row's amount editor, the count button state and whether the count dialog opens. Counts come back
 * through the PopulateMOPDenomination event, and OK passes the session id to
 * InsertCloseSessionDet.
 */
using System;
using System.Data;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.CompositeUI;
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Invoice.DataAccess;
using IXLEDEX.POS.Invoice.UI;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using Microsoft.Practices.Unity;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using IXLEDEX.Terminal;
using IXLEDEX.POS.Terminal.Business;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Columns;
using VeldeBex.EventBroker;
using IXLEDEX.SharedUI.Presenter;
using IXLEDEX.POSSessionManager.UI;
namespace IXLEDEX.POS.Invoice.UI.Presenter
{
    /// <summary>
    /// CloseSessionPresenter Class.
    /// </summary>
    public class CloseSessionPresenter : PresenterBase
    {

        #region Private Variables
        /// <summary>
        /// The user control this presenter drives, the same object as base.UI, kept typed so its
        /// buttons and grid can be reached directly.
        /// </summary>
        private xctlCloseSession _ui;
        /// <summary>
        /// Business object resolved from the Unity container. It supplies the MOP list, the
        /// BelroZaMOP lookup table, count updates and the save call.
        /// </summary>
        IInvoice _invoice;
        private POSSessionInfo _currentSession;
        private int _currentBelroZaMOPId = 0;
        /// <summary>
        /// MOP id of the focused grid row, refreshed on load and on every focus change. The count
        /// button, Enter and double-click all open the dialog for this id.
        /// </summary>
        private string _currentMOPId;
        /// <summary>
        /// Session id copied from _currentSession. It stays 0 when the SessionInfo setting is
        /// absent.
        /// </summary>
        private int _sessionId;
        /// <summary>
        /// The two amount-column editors created in _ui_Load. Index 0 is the button editor for
        /// countable MOPs and index 1 the text editor for the rest; GridViewMOP_CustomRowCellEdit
        /// picks by these indexes.
        /// </summary>
        RepositoryItem[] inplaceEditors;
        /// <summary>
        /// Table bound to the grid, replaced in _ui_Load by the session's MOP list.
        /// </summary>
        DataTable dtMOP = null;
        DataTable dtMOPcount = null;

        #endregion

        #region Constructor 
        /// <summary>
        /// Default Constructor that initializes the UI and defines the constructor
        /// </summary>
        public CloseSessionPresenter()
        {
            dtMOP = new DataTable();
            dtMOPcount = new DataTable();
            base.UI = new xctlCloseSession();
            _ui = (xctlCloseSession)base.UI;
            _invoice = VeldeBex.Unity.Instance.Resolve<IInvoice>();
            if (VeldeBex.AppContext.HasSettings<POSSessionInfo>("SessionInfo"))
            {
                // The session is fetched again by the id stored in the setting, so the fields used
                // here come from POSSessionInfo.Get.
                _currentSession = POSSessionInfo.Get(VeldeBex.AppContext.GetSetting<POSSessionInfo>("SessionInfo").POSSessionId);
                _sessionId = _currentSession.POSSessionId;
            }
            _ui.Load += new EventHandler(_ui_Load);
            _ui.KeyDown += new KeyEventHandler(_ui_KeyDown);
            _ui.btnMOPCountDetails.Click += new EventHandler(BtnMOPCountDetails_Click);
            _ui.gridViewMOP.DoubleClick += new EventHandler(GridViewMOP_DoubleClick);
            _ui.btnOK.Click += new EventHandler(BtnOK_Click);
            _ui.btnCancel.Click += new EventHandler(BtnCancel_Click);
            // Reading POSSessionId here needs _currentSession, which is only assigned when the
            // SessionInfo setting exists.
            _ui.lblSessionID.Text = _currentSession.POSSessionId.ToString();
            // The subscription lasts for the presenter's lifetime and is removed in OnDispose.
            ApplicationEventBroker.Instance.RegisterSubscriber("PopulateMOPDenomination", HandlePopulateMOPDenomination);
        }
        protected override void OnDispose()
        {
            base.OnDispose();
            // Don't forget to unregister.
            ApplicationEventBroker.Instance.UnregisterSubscriber("PopulateMOPDenomination", HandlePopulateMOPDenomination);
        }
        #endregion
        #region Event handlers
        private void _ui_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape) _ui.FindForm().Close();
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // DialogResult is set before Close, so code that opened the form with ShowDialog
                // sees Cancel.
                _ui.FindForm().DialogResult = DialogResult.Cancel;
                _ui.FindForm().Close();
            }
            catch (Exception ex)
            {
                // The WinFormUIPolicy exception policy decides whether the error is handled here
                // or rethrown with its original stack.
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            try
            {
                bool result = false;
                // result reports whether the closing details were saved. When it is false, the
                // form stays open and no message is shown.
                _invoice.InsertCloseSessionDet(_sessionId, out result);
                if (result == true)
                {
                    WindowsHelper.ShowMessage("Closing amount saved successfully. ", MessageBoxIcon.Information);
                    _ui.FindForm().Close();
                }
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        private void HandlePopulateMOPDenomination(object sender, GlobalEventArgs e)
        {
            // EventData must be a PopulateMOPDenominationEventArgs, or this cast throws.
            PopulateMOPDenominationEventArgs BelroZaMOPDatas = (PopulateMOPDenominationEventArgs)e.EventData;
           
            // The counts are stored against the MOP id carried in the event, not against
            // _currentMOPId.
            _invoice.UpdateMOPCount(BelroZaMOPDatas.MOPId, BelroZaMOPDatas.DenoList);
            _ui.gridMOP.RefreshDataSource();
            // Both the grid control and its view are refreshed from the unchanged data source, so
            // the updated amounts show.
            _ui.gridViewMOP.RefreshData();
           
            (_ui.gridMOP.FocusedView as ColumnView).FocusedRowHandle++;
            (_ui.gridMOP.FocusedView as ColumnView).FocusedRowHandle--;
        }

        private void BtnMOPCountDetails_Click(object sender, EventArgs e)
        {
            // CallMOPCountModule opens nothing for a MOP whose IsCountApplicable is not "1".
            CallMOPCountModule(_currentMOPId);
        }

        private void _ui_Load(object sender, EventArgs e)
        {
            // GetMOPs supplies the grid rows. The column setup below expects MOPId, MOPName,
            // Amount and each hidden field to be present in this table.
            dtMOP = _invoice.GetMOPs(_sessionId);
            dtMOPcount = _invoice.GetBelroZaMOPCount(_sessionId);
            _ui.gridMOP.DataSource = dtMOP;
            DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            inplaceEditors = new DevExpress.XtraEditors.Repository.RepositoryItem[] { repButtonEdit, repTextEdit };
            // Both editors are registered in the grid's repository so the grid can host them as
            // in-place editors.
            _ui.gridMOP.RepositoryItems.Add(repButtonEdit);
            _ui.gridMOP.RepositoryItems.Add(repTextEdit);

            repButtonEdit.KeyDown += new KeyEventHandler(RepButtonEdit_KeyDown);          
            repButtonEdit.KeyPress += new KeyPressEventHandler(RepButtonEdit_KeyPress);
            repTextEdit.KeyPress += new KeyPressEventHandler(RepTextEdit_KeyPress);
            repButtonEdit.DoubleClick += new EventHandler(RepButtonEdit_DoubleClick);

            // Typing is off and the first button is disabled. On countable rows, the amount
            // changes only through the count dialog, opened by double-click or Enter.
            repButtonEdit.Buttons[0].Enabled = false;
            repButtonEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            repButtonEdit.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            repButtonEdit.DisplayFormat.FormatString = "n2";

            repTextEdit.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            repTextEdit.DisplayFormat.FormatString = "n2";
            // The n2 numeric mask limits typed amounts to two decimals, and MaxLength 10 caps the
            // text length. Turning off the mouse wheel stops scrolling from changing the value.
            repTextEdit.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            repTextEdit.Mask.EditMask = "n2";
            repTextEdit.MaxLength = 10;
            repTextEdit.AllowMouseWheel = false;
            // Sorting, filtering and moving are turned off on every column. MOPName headers align
            // left and all other headers align right.
            foreach (GridColumn col in _ui.gridViewMOP.Columns)
            {
                col.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
                col.OptionsFilter.AllowFilter = false;
                col.OptionsColumn.AllowMove = false;
                if (col.FieldName == "MOPName")
                {
                    col.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
                }
                else
                col.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            }
            // Columns are found by field name, so each name here must exist in the GetMOPs table;
            // a missing one gives no column, and setting Visible then throws.
            _ui.gridViewMOP.Columns["MOPId"].Visible = false;
            _ui.gridViewMOP.Columns["ShortCode"].Visible = false;
            _ui.gridViewMOP.Columns["Type"].Visible = false;
            _ui.gridViewMOP.Columns["CurrencyId"].Visible = false;
            _ui.gridViewMOP.Columns["DisplayOrder"].Visible = false;
            _ui.gridViewMOP.Columns["IsCountApplicable"].Visible = false;
            _ui.gridViewMOP.Columns["IsExtinct"].Visible = false;
            _ui.gridViewMOP.Columns["BelroZaMOPId"].Visible = false;
            _ui.gridViewMOP.Columns["AllowNegativeTender"].Visible = false;
            _ui.gridViewMOP.Columns["MOPName"].OptionsColumn.ReadOnly = true;
            _ui.gridViewMOP.Columns["MOPName"].OptionsColumn.TabStop=false;
            // Both handlers are attached only after the data and editors exist, because each looks
            // up a row's MOP in BelroZaMOP.
            _ui.gridViewMOP.FocusedRowChanged += new FocusedRowChangedEventHandler(GridViewMOP_FocusedRowChanged);
            _ui.gridViewMOP.CustomRowCellEdit += new CustomRowCellEditEventHandler(GridViewMOP_CustomRowCellEdit);
            _ui.gridViewMOP.Columns["MOPName"].OptionsColumn.AllowEdit = false;
            _ui.gridViewMOP.Columns["MOPName"].OptionsFilter.AllowFilter = false;
            _ui.gridViewMOP.Columns["Amount"].OptionsFilter.AllowFilter = false;
            _ui.gridViewMOP.Columns["MOPName"].Width = 100;
            _ui.gridViewMOP.Columns["Amount"].Width = 40;
            // The initial MOP id and button state are set here because FocusedRowChanged was
            // attached after the grid was bound.
            _currentMOPId = GetCurrentMOPId();
            SetbtnMOPCountDetailsEnableorDisable(_currentMOPId);
            _ui.gridViewMOP.KeyDown += new KeyEventHandler(GridViewMOP_KeyDown);
        }
        #endregion
        private void GridViewMOP_KeyDown(object sender, KeyEventArgs e)
        {
            // Tab on the last visible row moves focus out of the grid to the count button. On
            // other rows, Tab keeps its usual grid behavior.
            if (e.KeyCode == Keys.Tab)
            {
                if (_ui.gridViewMOP.IsLastVisibleRow)
                {
                    _ui.btnMOPCountDetails.Focus();
                }
            }
        }
        /// <summary>
        /// Control events functions
        /// </summary> 
        #region  Control events functions
        /// <summary>
        /// Function called on double click event of repButtonEdit and will open the MOP count module
        /// </summary>
        /// <param name="sender">repButtonEdit</param>
        /// <param name="e">Event Args</param>
        private void RepButtonEdit_DoubleClick(object sender, EventArgs e)
        {
            CallMOPCountModule(_currentMOPId);
        }
        /// <summary>
        /// Function called on KeyPress event of repButtonEdit and will allow only digits and "." chars
        /// </summary>
        /// <param name="sender">repButtonEdit</param>
        /// <param name="e">Key Event Args</param>
        private void RepButtonEdit_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Same filter as RepTextEdit_KeyPress. Typing in this editor is already disabled in
            // _ui_Load.
            if (!Char.IsControl(e.KeyChar) && !Char.IsDigit(e.KeyChar) && e.KeyChar != '.')
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// Function called on KeyPress event of repTextEdit and will allow only digits and "." chars
        /// </summary>
        /// <param name="sender">repTextEdit</param>
        /// <param name="e">Key Event Args</param>
        private void RepTextEdit_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Control keys such as Backspace pass. Every other character except digits and '.' is
            // swallowed, so '-' or ',' cannot be typed.
            if (!Char.IsControl(e.KeyChar) && !Char.IsDigit(e.KeyChar) && e.KeyChar != '.')
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// Function called on FocusedRowChanged event of gridview GridViewMOP and the MOP count button(btnMOPCountDetails) will be enabled or disabled accordingly
        /// </summary>
        /// <param name="sender">gridview GridViewMOP</param>
        /// <param name="e">FocucedRowChangedEventArgs</param>
        private void GridViewMOP_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            // A MOP whose flag is neither "1" nor "0" leaves the button as the previous row set
            // it.
            _currentMOPId = GetCurrentMOPId();
            SetbtnMOPCountDetailsEnableorDisable(_currentMOPId);
        }
        /// <summary>
        /// Function called on CustomRowCellEdit  of gridview GridViewMOP,and decides the inplace editor for the amount column based on the IsCountApplicable field 
        /// </summary>
        /// <param name="sender">gridview GridViewMOP</param>
        /// <param name="e">CustomRowCellEditEventArgs</param>
        private void GridViewMOP_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
        {
            GridView view = sender as GridView;
            GridColumn focusedColumn = view.FocusedColumn;
            // Only the column named colAmount gets a per-row editor. Its Name is tested, not its
            // FieldName, and e.RowHandle is the row being edited or drawn, which may differ from
            // the focused row.
            if (e.Column.Name != "colAmount") return;            
            // The MOP must appear in BelroZaMOP, because indexing the first match throws when there
            // is none. A value other than "1" or "0" leaves the column's default editor in place.
            string countapplicable = _invoice.BelroZaMOP.Select("MOPId = '" + GetCurrentMOPId(e.RowHandle) + "'")[0]["IsCountApplicable"].ToString();
            if (countapplicable == "1")
            {
                e.RepositoryItem = inplaceEditors[0];
            }
            else if (countapplicable == "0")
            {
                e.RepositoryItem = inplaceEditors[1];
            }
        }
        #endregion
        /// <summary>
        /// Get the MOPId value of the currentHandling rowhandle
        /// </summary> 
        #region  Get the MOPId value of the currentHandling rowhandle
        /// <summary>
        /// Function to get the  MOPId value of the currentlyHandling rowhandle
        /// </summary>
        /// <returns>string representing the MOPId</returns>
        private string GetCurrentMOPId()
        {
            // This needs a focused data row. With an empty grid or a group row focused, GetDataRow
            // returns no row and the indexer throws.
            DataRow row = _ui.gridViewMOP.GetDataRow(_ui.gridViewMOP.FocusedRowHandle);
            return Convert.ToString(row["MOPId"]);
        }
        /// <summary>
        /// Function to get the  MOPId value of the given  rowhandle
        /// </summary>
        /// <param name="rowhandle">Grid row handle</param>
        /// <returns>string representing the MOPId</returns>
        private string GetCurrentMOPId(int rowhandle)
        {
                // Works like the overload above but for a given handle; it is used while the grid
                // asks for a cell editor.
                DataRow row = _ui.gridViewMOP.GetDataRow(rowhandle);
                return Convert.ToString(row["MOPId"]);
        }
        #endregion
        /// <summary>
        /// Function to show the MOP Denomination module
        /// </summary> 
        #region  Function To show the MOP count module
        private void RepButtonEdit_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter inside the amount editor opens the count dialog for the focused MOP.
            if (e.KeyCode == Keys.Return)
            {
                  CallMOPCountModule(_currentMOPId);
            }
        }
        private void CallMOPCountModule(string mopId)
        {
                 // The flag is read for _currentMOPId while the dialog receives mopId. Every
                 // caller in this class passes _currentMOPId, so both refer to the same MOP.
                 string countapplicable = _invoice.BelroZaMOP.Select("MOPId = '" + _currentMOPId + "'")[0]["IsCountApplicable"].ToString();
                 if (countapplicable == "1")
                 {
                     // The dialog gets the shared BelroZaMOPCount data. The counted denominations
                     // come back through the PopulateMOPDenomination event.
                     IXLEDEX.SharedUI.Presenter.MOPDenominationCountPresenter presenter = new IXLEDEX.SharedUI.Presenter.MOPDenominationCountPresenter(mopId, _invoice.BelroZaMOPCount);
                     Form frmMop = WindowsHelper.LoadControlInForm(presenter.UI, "MOP Count Details", true);
                     frmMop.MaximizeBox = false;
                     frmMop.MinimizeBox = false;
                     frmMop.FormBorderStyle = FormBorderStyle.FixedSingle;
                     // ShowDialog blocks until the dialog closes. The control is then detached
                     // from the form before the form is disposed.
                     frmMop.ShowDialog();
                     WindowsHelper.UnloadControlFromForm(frmMop, presenter.UI);
                     frmMop.Dispose();
                 }

        }
        /// <summary>
        /// Function to enable the MOPCount details depending upon the IsCountApplicable 
        /// </summary>
        /// <param name="mopId">MOPId of the focused row</param>
        private void SetbtnMOPCountDetailsEnableorDisable(string mopId)
        {
            // Looks up the MOP's row in BelroZaMOP, which must exist because the first match is
            // indexed. "1" enables the button, "0" disables it, and any other value leaves it
            // unchanged.
            string countapplicable = _invoice.BelroZaMOP.Select("MOPId = '" + mopId + "'")[0]["IsCountApplicable"].ToString();
            if (countapplicable == "1")
            {
                _ui.btnMOPCountDetails.Enabled = true;
            }
            else if (countapplicable == "0")
            {
                _ui.btnMOPCountDetails.Enabled = false;
            }
        }
        #endregion

        /// <summary>
        /// Function called on double click event of gridview GridViewMOP; leaves the event unhandled when a row cell is hit
        /// </summary> 
        /// <param name="sender">gridview GridViewMOP</param>
        /// <param name="e">DXMouseEventArgs</param>
        private void GridViewMOP_DoubleClick(object sender, EventArgs e)
        {
            // The cast expects the grid to raise DoubleClick with DXMouseEventArgs, whose Location
            // feeds the hit test.
            DevExpress.Utils.DXMouseEventArgs ex = e as DevExpress.Utils.DXMouseEventArgs;
            GridView view = sender as GridView;
            GridHitInfo info = view.CalcHitInfo(ex.Location);
            // For hits on a cell or a cell button, Handled is set to false, so this handler does
            // not mark the click as consumed.
            if (info.HitTest == GridHitTest.RowCell || info.HitTest == GridHitTest.RowCellButton)
            {
                ((DevExpress.Utils.DXMouseEventArgs)e).Handled = false;
            }
        }
    }
}
