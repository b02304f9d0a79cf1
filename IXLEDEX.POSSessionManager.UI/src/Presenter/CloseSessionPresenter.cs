/*
 * Drives the screen for closing a point-of-sale session. It loads the session's methods of payment
 * into a grid, lets the user open a denomination count dialog for methods marked as countable, and
 * saves the closing amounts through the model. The constructor resolves the model, reads the
 * session id from app settings, wires the UI events and subscribes to "PopulateMOPDenomination".
 * On load, the grid is bound to the GetMOPs table and each Amount cell gets a button editor or a
 * numeric text editor, chosen by that row's IsCountApplicable value in the model's BelroZaMOP
 * table. When the count dialog publishes its result, the handler pushes the counts into the model
 * and refreshes the grid.
 */
namespace IXLEDEX.POSSessionManager.Presenter
{
    #region Using 

    #region System 

    using System;
    using System.Data;
    using System.Windows.Forms;

    #endregion System 

    #region Third Party 

    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Grid.ViewInfo;
    using VeldeBex;
    using VeldeBex.Windows.Forms;
    using VeldeBex.Windows.Forms.CompositeUI;
    using VeldeBex.EventBroker;
    using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
    using Microsoft.Practices.Unity;
    #endregion Third Party 

    #region Application 

    using IXLEDEX.POSSessionManager.Business;
    using IXLEDEX.POSSessionManager.UI;
    using IXLEDEX.POS.Terminal.Business;
    using IXLEDEX.SharedUI.Presenter;

    #endregion Application
    #endregion Using

    public class CloseSessionPresenter : PresenterBase
    {
        #region Private Members

        /// <summary>
        /// Same control that is assigned to the base UI property, kept typed so handlers can reach
        /// its grid and buttons without casting.
        /// </summary>
        private xctlCloseSession _ui;
        int _currentBelroZaMOPId = 0;

        IPOSSessionManagerModel _POSSessionManagerModel;
        /// <summary>
        /// Both tables start empty here and are replaced in _ui_Load with the model's data for
        /// _sessionId.
        /// </summary>
        DataTable dtMOP = null;
        DataTable dtMOPcount = null;

        POSSessionInfo _currentSession;
        /// <summary>
        /// MOPId of the focused grid row, or "" when that row's MOPId is DBNull. It is reset on
        /// load and on every focus change, and it is the id the count dialog is opened for.
        /// </summary>
        string _currentMOPId;
        /// <summary>
        /// Stays 0 when no "SessionInfo" setting exists; it is the id passed to every model call.
        /// </summary>
        int _sessionId = 0;

        /// <summary>
        /// Index 0 is the button editor for countable methods and index 1 is the numeric text
        /// editor; GridViewMOP_CustomRowCellEdit depends on this order.
        /// </summary>
        RepositoryItem[] inplaceEditors;

        #endregion Private Members

        #region Constructor

        public CloseSessionPresenter()
        {
            this.dtMOP = new DataTable();
            this.dtMOPcount = new DataTable();

            this.UI = new xctlCloseSession();
            _ui = (xctlCloseSession)this.UI;

            // The model holds the BelroZaMOP and BelroZaMOPCount tables that every
            // IsCountApplicable lookup and the count dialog read.
            _POSSessionManagerModel = VeldeBex.Unity.Instance.Resolve<IPOSSessionManagerModel>();

            if (VeldeBex.AppContext.HasSettings<POSSessionInfo>("SessionInfo"))
            {
                // The setting only supplies the session id; the session itself is fetched again
                // with POSSessionInfo.Get.
                _currentSession = POSSessionInfo.Get(VeldeBex.AppContext.GetSetting<POSSessionInfo>("SessionInfo").POSSessionId);
                _sessionId = _currentSession.POSSessionId;
            }

            // Only top-level handlers are attached here; the grid editors and column handlers are
            // set up in _ui_Load, once data is bound.
            _ui.Load += new EventHandler(_ui_Load);
            _ui.KeyDown += new KeyEventHandler(_ui_KeyDown);
            _ui.btnMOPCountDetails.Click += new EventHandler(BtnMOPCountDetails_Click);
            _ui.gridViewMOP.DoubleClick += new EventHandler(GridViewMOP_DoubleClick);
            _ui.btnOK.Click += new EventHandler(BtnOK_Click);
            _ui.btnCancel.Click += new EventHandler(BtnCancel_Click);
            _ui.lblSessionID.Text = _currentSession.POSSessionId.ToString();

            // Register Subscribers
            ApplicationEventBroker.Instance.RegisterSubscriber("PopulateMOPDenomination", this.HandlePopulateMOPDenomination);
        }

        protected override void OnDispose()
        {
            base.OnDispose();
            // Pairs with the registration in the constructor, so the broker stops calling this
            // presenter's handler after it is disposed.
            ApplicationEventBroker.Instance.UnregisterSubscriber("PopulateMOPDenomination", this.HandlePopulateMOPDenomination);
        }
        private void _ui_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape closes the form without setting DialogResult, unlike the Cancel button.
            if (e.KeyCode == Keys.Escape)
                this._ui.FindForm().Close();

        }
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // DialogResult is set before Close so the caller of the dialog sees Cancel.
                this._ui.FindForm().DialogResult = DialogResult.Cancel;
                this._ui.FindForm().Close();
            }
            catch (Exception ex)
            {
                // Exceptions go to the Enterprise Library "WinFormUIPolicy" and are rethrown only
                // when the policy asks for it.
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            try
            {
                bool updated = false;

                // The model reports success through the out flag; when it is false, the form stays
                // open and no message is shown.
                this._POSSessionManagerModel.InsertCloseSessionDet(this._sessionId, out updated);
                if (updated)
                {
                    WindowsHelper.ShowMessage("Closing amount saved successfully. ", MessageBoxIcon.Information);
                    this._ui.FindForm().Close();
                }
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        #region EventSubscribers

        /// <summary>
        /// Raised by the count dialog. The event data carries the MOPId and the counted
        /// denominations; the model updates its counts and the grid is redrawn from its data
        /// source.
        /// </summary>
        private void HandlePopulateMOPDenomination(object sender, GlobalEventArgs e)
        {
            PopulateMOPDenominationEventArgs eventArgs = (PopulateMOPDenominationEventArgs)e.EventData;
            _POSSessionManagerModel.UpdateMOPCount(eventArgs.MOPId, eventArgs.DenoList);
            this._ui.gridMOP.RefreshDataSource();
            // The two focus moves that follow shift the focused row handle down by one and back
            // again, which ends on the same row.
            this._ui.gridMOP.Refresh();
            ((ColumnView)this._ui.gridMOP.FocusedView).FocusedRowHandle = ((ColumnView)this._ui.gridMOP.FocusedView).FocusedRowHandle + 1;
            ((ColumnView)this._ui.gridMOP.FocusedView).FocusedRowHandle = ((ColumnView)this._ui.gridMOP.FocusedView).FocusedRowHandle - 1;
        }

        #endregion EventSubscribers
        #region Events

        private void BtnMOPCountDetails_Click(object sender, EventArgs e)
        {
            this.CallMOPCountModule(_currentMOPId);
        }

        private void _ui_Load(object sender, EventArgs e)
        {


            // Both tables are loaded for _sessionId, which is 0 when no session setting was found.
            this.dtMOP = this._POSSessionManagerModel.GetMOPs(this._sessionId);
            this.dtMOPcount = this._POSSessionManagerModel.GetBelroZaMOPCount(this._sessionId);

            _ui.gridMOP.DataSource = dtMOP;
            RepositoryItemButtonEdit editor = new RepositoryItemButtonEdit();
            
            RepositoryItemTextEdit editor1 = new RepositoryItemTextEdit();

            // The editors must also be added to the grid's RepositoryItems before
            // CustomRowCellEdit can assign them to cells.
            inplaceEditors = new RepositoryItem[] { editor, editor1};


            _ui.gridMOP.RepositoryItems.Add(editor);
            _ui.gridMOP.RepositoryItems.Add(editor1);

            editor.KeyDown += new KeyEventHandler(RepButtonEdit_KeyDown);
            editor.KeyPress += new KeyPressEventHandler(RepButtonEdit_KeyPress);
            editor1.KeyPress += new KeyPressEventHandler(RepTextEdit_KeyPress);
            editor.DoubleClick += new EventHandler(RepButtonEdit_DoubleClick);
            // With its button disabled, the button editor opens the count dialog only through
            // Enter or a double-click.
            editor.Buttons[0].Enabled = false;


            // HideTextEditor shows the formatted amount in a countable cell but gives it no text
            // box to type into.
            editor.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;

            editor.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            editor.DisplayFormat.FormatString = "n2";
            
            editor1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            editor1.DisplayFormat.FormatString = "n2";
            // The n2 numeric mask and a 10-character limit apply to the text editor;
            // RepTextEdit_KeyPress also limits which keys reach it.
            editor1.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            editor1.Mask.EditMask = "n2";
            editor1.MaxLength = 10;
            editor1.AllowMouseWheel = false;

            // Sorting, filtering and moving are turned off for every column. MOPName headers are
            // left-aligned and all other headers are right-aligned.
            foreach (GridColumn col in this._ui.gridViewMOP.Columns)
            {
                col.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
                col.OptionsFilter.AllowFilter = false;
                col.OptionsColumn.AllowMove = false;
                if (col.FieldName == "MOPName")
                {
                    col.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
                }
                else
                col.AppearanceHeader.TextOptions.HAlignment= DevExpress.Utils.HorzAlignment.Far;
            }

            
            // Each column named here must exist in the table returned by GetMOPs, or the indexer
            // gives no column to set.
            this._ui.gridViewMOP.Columns["MOPId"].Visible = false;
            this._ui.gridViewMOP.Columns["ShortCode"].Visible = false;
            this._ui.gridViewMOP.Columns["Type"].Visible = false;
            this._ui.gridViewMOP.Columns["CurrencyId"].Visible = false;
            this._ui.gridViewMOP.Columns["DisplayOrder"].Visible = false;
            this._ui.gridViewMOP.Columns["IsCountApplicable"].Visible = false;
            this._ui.gridViewMOP.Columns["IsExtinct"].Visible = false;
            this._ui.gridViewMOP.Columns["BelroZaMOPId"].Visible = false;
            this._ui.gridViewMOP.Columns["AllowNegativeTender"].Visible = false;
            this._ui.gridViewMOP.Columns["MOPName"].OptionsColumn.ReadOnly = true;
            this._ui.gridViewMOP.Columns["MOPName"].OptionsColumn.TabStop = false;
            // Both handlers are attached only after the columns are configured.
            this._ui.gridViewMOP.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.GridViewMOP_FocusedRowChanged);
            this._ui.gridViewMOP.CustomRowCellEdit += new CustomRowCellEditEventHandler(GridViewMOP_CustomRowCellEdit);

            this._ui.gridViewMOP.Columns["MOPName"].OptionsColumn.AllowEdit=false;
            this._ui.gridViewMOP.Columns["MOPName"].OptionsFilter.AllowFilter = false;
            this._ui.gridViewMOP.Columns["Amount"].OptionsFilter.AllowFilter = false;
            this._ui.gridViewMOP.Columns["MOPName"].Width = 100;
            this._ui.gridViewMOP.Columns["Amount"].Width = 40;

            // Sets the initial focused MOPId and button state; this needs a focused data row whose
            // MOPId is present in BelroZaMOP.
            _currentMOPId = this.GetCurrentMOPId();
            this.SetbtnMOPCountDetailsEnableorDisable(_currentMOPId);

            _ui.gridViewMOP.KeyDown += new KeyEventHandler(GridViewMOP_KeyDown);
            
        }

        private void GridViewMOP_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Tab)
            {
                // Tab on the last visible row moves focus out of the grid to the count button.
                if (this._ui.gridViewMOP.IsLastVisibleRow)
                {
                    this._ui.btnMOPCountDetails.Focus();
                }
            }
        }

        private void RepButtonEdit_DoubleClick(object sender, EventArgs e)
        {
            this.CallMOPCountModule(_currentMOPId);
        }


        /// <summary>
        /// Digits, '.' and control keys such as Backspace pass through; any other key is swallowed
        /// by setting Handled, so '5' is kept and 'a' is dropped. The same rule is used in
        /// RepTextEdit_KeyPress.
        /// </summary>
        private void RepButtonEdit_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!Char.IsControl(e.KeyChar) && !Char.IsDigit(e.KeyChar) &&
                (e.KeyChar != '.'))
            {
                e.Handled = true;
            }
        }
        private void RepTextEdit_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!Char.IsControl(e.KeyChar) && !Char.IsDigit(e.KeyChar) &&
                (e.KeyChar != '.'))
            {
                e.Handled = true;
            }
        }
        private void GridViewMOP_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            // Keeps _currentMOPId and the count button in step with the focused row.
            _currentMOPId = this.GetCurrentMOPId();
            this.SetbtnMOPCountDetailsEnableorDisable(_currentMOPId);
        }


        private void GridViewMOP_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
        {
            GridView view = sender as GridView;


            GridColumn column = view.FocusedColumn;
            // Only the Amount column gets a per-row editor; other columns keep the grid's default.
            if (e.Column.Name != "colAmount") return;
            // Select uses the row's MOPId in a filter string and takes element [0], so every MOPId
            // in the grid must also exist in BelroZaMOP.
            String isCountApplicabe = _POSSessionManagerModel.BelroZaMOP.Select("MOPId = '" + GetCurrentMOPId(e.RowHandle) + "'")[0]["IsCountApplicable"].ToString();

            // "1" selects the button editor and "0" selects the text editor; any other value
            // leaves the cell's default editor in place.
            if (isCountApplicabe == "1")
            {
                e.RepositoryItem = this.inplaceEditors[0];
            }
            else if (isCountApplicabe == "0")
            {
                e.RepositoryItem = this.inplaceEditors[1];

            }

        }

        private string GetCurrentMOPId() 
        { 
            // Reads MOPId from the focused row's DataRow and returns "" when it is DBNull.
            object curRow = this._ui.gridViewMOP.GetDataRow(this._ui.gridViewMOP.FocusedRowHandle);
            return DBValueToCLRConverter.ToString(((DataRow)curRow)["MOPId"],"");
        }

        /// <summary>
        /// Used by CustomRowCellEdit, because the row being set up need not be the focused one.
        /// </summary>
        private string GetCurrentMOPId(int rowhandle)
        {
            object curRow = this._ui.gridViewMOP.GetDataRow(rowhandle);
            return DBValueToCLRConverter.ToString(((DataRow)curRow)["MOPId"], "");
        }
        private void RepButtonEdit_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in a countable Amount cell opens the count dialog for the focused row.
            if (e.KeyCode == Keys.Enter)
            {
                this.CallMOPCountModule(_currentMOPId);
            }
        }

        private void CallMOPCountModule(string mopId)
        {
            // The dialog opens only when the lookup finds IsCountApplicable equal to "1";
            // otherwise nothing happens.
            String isCountApplicabe = _POSSessionManagerModel.BelroZaMOP.Select("MOPId = '" + _currentMOPId + "'")[0]["IsCountApplicable"].ToString();
            if (isCountApplicabe == "1")
            {
                // The count presenter gets the shared BelroZaMOPCount table and reports back
                // through the "PopulateMOPDenomination" event, not through a return value.
                MOPDenominationCountPresenter mopCountPresenter = new MOPDenominationCountPresenter(mopId,_POSSessionManagerModel.BelroZaMOPCount);
                // The control is shown in a modal, fixed-size form without minimize or maximize
                // buttons. After ShowDialog returns, the control is passed to
                // UnloadControlFromForm before the form is disposed.
                Form frm = WindowsHelper.LoadControlInForm(mopCountPresenter.UI, "MOP Count Details", true);
                frm.MaximizeBox = false;
                frm.MinimizeBox = false;
                frm.FormBorderStyle = FormBorderStyle.FixedSingle;
                frm.ShowDialog();
                WindowsHelper.UnloadControlFromForm(frm, mopCountPresenter.UI);
                frm.Dispose();
            }
        }

        private void SetbtnMOPCountDetailsEnableorDisable(String mopId)
        {
            // "1" enables the count button and "0" disables it; any other value leaves it as it
            // was.
            string isCountApplicabe = _POSSessionManagerModel.BelroZaMOP.Select("MOPId = '" + mopId + "'")[0]["IsCountApplicable"].ToString();

            if (isCountApplicabe == "1")
            {
                this._ui.btnMOPCountDetails.Enabled = true;
            }
            else if (isCountApplicabe == "0")
            {
                this._ui.btnMOPCountDetails.Enabled = false;
            }
        }

        private void GridViewMOP_DoubleClick(object sender, EventArgs e)
        {
            var eventArgs = (DevExpress.Utils.DXMouseEventArgs)e;
            var view = sender as DevExpress.XtraGrid.Views.Grid.GridView;
            GridHitInfo hitInfo = view.CalcHitInfo(eventArgs.Location);
            
            // A double-click on a row cell or an empty row area leaves the event unhandled and
            // returns.
            if (hitInfo.HitTest == GridHitTest.EmptyRow || hitInfo.HitTest == GridHitTest.RowCell)
            {
                ((DevExpress.Utils.DXMouseEventArgs)(e)).Handled = false;
                return;
            }
        }
        #endregion Events
        #endregion Constructor

    }
}
