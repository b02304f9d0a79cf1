/*
 * Two WinForms presentation models for deposit, adjustment and refund bills. The first lists
 * bills, opens their add or edit views, voids them and prints or previews them. It keeps its table
 * current by handling event-broker messages after other views add, update or void a bill. The
 * second lists the unadjusted debit notes for the current bill's customer and assigns the chosen
 * note to a payment-mode id passed to its constructor. In both, a BindingSource's CurrentChanged
 * handler copies the selected row's id into a field that the commands read. The table behind each
 * list is built only when List is first read.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using VeldeBex.Windows.Forms.Composite;
using Microsoft.Practices.Unity;

namespace IXLEDEX.DepRefBill.UI.WinForm.Presentation
{
    /// <summary>
    /// Presentation model behind the bill list screen. It is built once, subscribes to broker
    /// messages in its constructor and unsubscribes in OnDispose, so each instance must be disposed
    /// to stop receiving updates.
    /// </summary>
    public class DepRefBillListPresentation : VeldeBex.Core.PresentationModelBase
    {
        /// <summary>
        /// Backing delegate for VoidDepRefBill, kept in a field so OnVoidDepRefBill can invoke it
        /// directly.
        /// </summary>
        System.EventHandler<VeldeBex.EventBroker.GlobalEventArgs> _VoidDepRefBill;
        /// <summary>
        /// Registered with the application event broker as the publisher for the "VoidDepRefBill"
        /// message, so raising it reaches every subscriber to that message, including this
        /// instance's own HandleDepRefBillVoid.
        /// </summary>
        public event System.EventHandler<VeldeBex.EventBroker.GlobalEventArgs> VoidDepRefBill
        {
            add { _VoidDepRefBill += value; }
            remove { _VoidDepRefBill -= value; }
        }

        /// <summary>
        /// Raises VoidDepRefBill only when at least one handler is attached; with none, nothing
        /// happens.
        /// </summary>
        void OnVoidDepRefBill(object sender, VeldeBex.EventBroker.GlobalEventArgs e)
        {
            if (_VoidDepRefBill != null) _VoidDepRefBill(sender, e);
        }

        /// <summary>
        /// Used for the list query, voiding, printing counts and most permission checks; set to
        /// null by UnbindFromDomainModels.
        /// </summary>
        private NPOS.Types.DepRefBill.IDepRefBillBase _depBillModel;
        /// <summary>
        /// Only consulted for the Void permission on refund rows.
        /// </summary>
        private NPOS.Types.DepRefBill.IDepRefBillBase _refBillModel;
        /// <summary>
        /// Null until List is first read; PrepareList fills it, and the broker handlers merge into
        /// or remove from its first table.
        /// </summary>
        private System.Data.DataSet _depRefBillList;
        private System.Windows.Forms.BindingSource _depRefListBindingSource;
        /// <summary>
        /// Mirrors the POSDepRefBillId of the current row; stays 0 until a row becomes current.
        /// </summary>
        private int _selectedDepRefBillId;
        /// <summary>
        /// Holds the row's DepRefTypeDisplay text, such as "Deposit", which Edit, ViewReport and
        /// the button properties compare against.
        /// </summary>
        private string _selectedBillType;
        /// <summary>
        /// List layout read in BindToDomainModels; supplies the columns, criteria, sort order,
        /// captions, formats and widths used by PrepareList and the update handler.
        /// </summary>
        private VeldeBex.Types.Lists.ConfiguredList listConfig;
        private NPOS.Types.Terminal.TerminalInfo _currentTerminal;
        private bool _HOAssignedDepositLayoutAvailable;
        private bool _HOAssignedRefundLayoutAvailable;

        /// <summary>
        /// Resolves both bill models, wires selection tracking, subscribes to the broker, loads the
        /// terminal and layout checks, then reads the list configuration. The bill rows themselves
        /// are not loaded here.
        /// </summary>
        public DepRefBillListPresentation()
        {
            _depBillModel = VeldeBex.Unity.Instance.Resolve<NPOS.Types.DepRefBill.IDepositBillBackOffice>();
            _refBillModel = VeldeBex.Unity.Instance.Resolve<NPOS.Types.DepRefBill.IRefundBillBackOffice>();

            this.DisplayName = "Deposit/ Adjustment/ Refund";

            _depRefListBindingSource = new System.Windows.Forms.BindingSource();
            // Selection is tracked through this handler, so the selected id and type change only
            // when the grid's current row changes.
            _depRefListBindingSource.CurrentChanged += new EventHandler(_depRefListBindingSource_CurrentChanged);

            // Add and update messages for both bill kinds share one handler, which re-reads just
            // the affected row by id.
            VeldeBex.ApplicationEventBroker.Instance.RegisterSubscriber("DepositBillAdded", HandleDepRefBillListModification);
            VeldeBex.ApplicationEventBroker.Instance.RegisterSubscriber("DepositBillUpdated", HandleDepRefBillListModification);
            VeldeBex.ApplicationEventBroker.Instance.RegisterSubscriber("RefundBillAdded", HandleDepRefBillListModification);
            VeldeBex.ApplicationEventBroker.Instance.RegisterSubscriber("RefundBillUpdated", HandleDepRefBillListModification);
            VeldeBex.ApplicationEventBroker.Instance.RegisterSubscriber("VoidDepRefBill", HandleDepRefBillVoid);

            // Lets the broker forward this object's VoidDepRefBill event as the global
            // "VoidDepRefBill" message.
            VeldeBex.ApplicationEventBroker.Instance.RegisterPublisher("VoidDepRefBill", this, "VoidDepRefBill");

            // Looked up by machine name; ViewReport reads its printing mode to choose preview or
            // direct print.
            _currentTerminal = NPOS.Types.Terminal.TerminalInfo.Get(Environment.MachineName);

            // Check whether HO has assigned any layout for deposit and refund
            global::Common.Types.ReportLayout.IReportLayoutDataAccess dac = VeldeBex.Unity.Instance.Resolve<global::Common.Types.ReportLayout.IReportLayoutDataAccess>();
            // Each query returns a DataSet whose first table holds the matching layout rows.
            DataSet depLayout = dac.GetLayout(null, new VeldeBex.Core.FilterCriteria("UPPER(Category) = 'DepositBill' AND Extinct = 0"), null);
            DataSet refLayout = dac.GetLayout(null, new VeldeBex.Core.FilterCriteria("UPPER(Category) = 'RefundBill' AND Extinct = 0"), null);
            // True when the query returned at least one row.
            _HOAssignedDepositLayoutAvailable = depLayout.Tables[0].Rows.Count > 0;
            _HOAssignedRefundLayoutAvailable = refLayout.Tables[0].Rows.Count > 0;

            // Must run after the models are resolved, because it returns early when _depBillModel
            // is null and would leave listConfig unset.
            BindToDomainModels();
        }

        /// <summary>
        /// Undoes the constructor's registrations in reverse: selection handler, broker
        /// subscriptions, publisher, then the domain model.
        /// </summary>
        protected override void OnDispose()
        {
            // A new delegate over the same target and method compares equal to the one added, so
            // this removes the original handler.
            _depRefListBindingSource.CurrentChanged -= new EventHandler(_depRefListBindingSource_CurrentChanged);
            _depRefListBindingSource = null;

            VeldeBex.ApplicationEventBroker.Instance.UnregisterSubscriber("DepositBillAdded", HandleDepRefBillListModification);
            VeldeBex.ApplicationEventBroker.Instance.UnregisterSubscriber("DepositBillUpdated", HandleDepRefBillListModification);
            VeldeBex.ApplicationEventBroker.Instance.UnregisterSubscriber("RefundBillAdded", HandleDepRefBillListModification);
            VeldeBex.ApplicationEventBroker.Instance.UnregisterSubscriber("RefundBillUpdated", HandleDepRefBillListModification);
            VeldeBex.ApplicationEventBroker.Instance.UnregisterSubscriber("VoidDepRefBill", HandleDepRefBillVoid);

            VeldeBex.ApplicationEventBroker.Instance.UnregisterPublisher("VoidDepRefBill", this, "VoidDepRefBill");

            // Disposes the deposit model; after this, commands that use _depBillModel can no
            // longer run.
            this.UnbindFromDomainModels();
            base.OnDispose();
        }

        /// <summary>
        /// Lazily builds the table on first access and announces the binding change, so a view that
        /// binds to List triggers the database read.
        /// </summary>
        public System.Windows.Forms.BindingSource List
        {
            get
            {
                if (_depRefBillList == null)
                {
                    // Sets the binding source's DataSource; OnDataBindingChanged runs after it so
                    // listeners see the filled source.
                    PrepareList();
                    this.OnDataBindingChanged();
                }

                return _depRefListBindingSource;
            }
        }

        public int SelectedDepRefBillId
        {
            get
            {
                return _selectedDepRefBillId;
            }
        }

        public string SelectedDepRefBillType
        {
            get
            {
                return _selectedBillType;
            }
        }

        /// <summary>
        /// Checks with the model whether a deposit may be created, shows its message and stops if
        /// not; otherwise opens the deposit view in Add mode.
        /// </summary>
        public void AddDepositBill()
        {
            string message = string.Empty;
            // The out parameter carries the reason shown to the user when creation is refused.
            if (!_depBillModel.CanCreateDepositBill(out message))
            {
                VeldeBex.Windows.Forms.WindowsHelper.ShowMessage(message, System.Windows.Forms.MessageBoxIcon.Error);
                return;
            }
            VeldeBex.Core.UserAction action = new VeldeBex.Core.UserAction(VeldeBex.UserActions.Add);
            // "D" selects the deposit view in ShowDepositRefundUI.
            ShowDepositRefundUI("D", action);
        }

        /// <summary>
        /// Same flow as AddDepositBill, opening the refund view with "R".
        /// </summary>
        public void AddRefundBill()
        {
            string message = string.Empty;
            if (!_depBillModel.CanCreateRefundBill(out message))
            {
                VeldeBex.Windows.Forms.WindowsHelper.ShowMessage(message, System.Windows.Forms.MessageBoxIcon.Error);
                return;
            }

            VeldeBex.Core.UserAction action = new VeldeBex.Core.UserAction(VeldeBex.UserActions.Add);
            ShowDepositRefundUI("R", action);
        }

        /// <summary>
        /// Opens the selected bill in Edit mode after the matching edit-permission check, passing a
        /// filter that identifies the bill by id.
        /// </summary>
        public void Edit()
        {
            if (_depRefListBindingSource.Current == null)
            {
                VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("No bill selected.", System.Windows.Forms.MessageBoxIcon.Error);
                return;
            }

            // An id of 0 or less means no row has yet been read by the selection handler, so
            // nothing opens.
            if (_selectedDepRefBillId <= 0) return;

            // Only the exact text "Deposit" maps to "D"; any other type text, for example
            // "Refund", maps to "R".
            string billType = this.SelectedDepRefBillType == "Deposit" ? "D" : "R";
            string statusMessage = string.Empty;
            if (billType == "D")
            {
                if (!_depBillModel.CanEditDepositBill(out statusMessage))
                {
                    VeldeBex.Windows.Forms.WindowsHelper.ShowMessage(statusMessage, System.Windows.Forms.MessageBoxIcon.Error);
                    return;
                }
            }
            if (billType == "R")
            {
                if (!_depBillModel.CanEditRefundBill(out statusMessage))
                {
                    VeldeBex.Windows.Forms.WindowsHelper.ShowMessage(statusMessage, System.Windows.Forms.MessageBoxIcon.Error);
                    return;
                }
            }

            // Builds a quoted filter; for id 42 it reads POSDepRefBillId = '42'.
            VeldeBex.Core.FilterCriteria criteria = new VeldeBex.Core.FilterCriteria("POSDepRefBillId = '" + _selectedDepRefBillId + "'");
            VeldeBex.Core.UserAction action = new VeldeBex.Core.UserAction(VeldeBex.UserActions.Edit, criteria);
            ShowDepositRefundUI(billType, action);
        }

        /// <summary>
        /// Resolves the named view type with the user action injected into its "action" constructor
        /// parameter, adds it to the root window region if it is not already there, then shows it.
        /// A bill type other than "D" or "R" opens nothing.
        /// </summary>
        public void ShowDepositRefundUI(string billType, VeldeBex.Core.UserAction userAction)
        {
            VeldeBex.Windows.Forms.Composite.ViewPart view = null;

            if (billType == "D")
            {
                // A new view is resolved on every call, even when the region already holds one
                // under this name; in that case only the existing view is shown.
                view = VeldeBex.Unity.Instance.Resolve<IXLEDEX.DepRefBill.UI.WinForm.DepositBillBackOfficeUI>("DepBillBackOfficeUI", new Microsoft.Practices.Unity.ParameterOverride("action", userAction));
                // The name checked here is the same one passed to AddView and ShowView, so the
                // region holds at most one deposit view.
                if (!RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ContainsView("DepositBillPOSUI"))
                    RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).AddView(view, "DepositBillPOSUI");
                RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ShowView("DepositBillPOSUI");
            }

            // The refund branch follows the same add-if-absent-then-show steps under the name
            // "RefundBillView".
            if (billType == "R")
            {
                view = VeldeBex.Unity.Instance.Resolve<IXLEDEX.DepRefBill.UI.WinForm.RefundBillBackOfficeUI>("RefundBillBackOfficeUI", new Microsoft.Practices.Unity.ParameterOverride("action", userAction));
                if (!RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ContainsView("RefundBillView"))
                    RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).AddView(view, "RefundBillView");
                RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ShowView("RefundBillView");
            }
        }

        /// <summary>
        /// Asks for confirmation, voids the current row's bill through the deposit model, raises
        /// VoidDepRefBill so that subscribers drop the row, then reports the bill number.
        /// </summary>
        public void VoidBill()
        {
            if (_depRefListBindingSource.Current == null)
            {
                VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("No bill selected.", System.Windows.Forms.MessageBoxIcon.Error);
                return;
            }

            // Answering No cancels before anything is read or changed.
            if (VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("Are you sure?", System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.No)
                return;

            // The id and bill number come straight from the current row, so they match the row the
            // user confirmed.
            DataRow row = ((DataRowView)_depRefListBindingSource.Current).Row;
            int depId = VeldeBex.DBValueToCLRConverter.ToInt(row["POSDepRefBillId"]);
            string billNo = VeldeBex.DBValueToCLRConverter.ToString(row["BillNo"]);

            // The void happens before the event is raised, so subscribers are told only once the
            // model call has returned.
            _depBillModel.VoidBill(depId);

            // The broker passes this id through GlobalEventArgs, and HandleDepRefBillVoid parses
            // it back to find the row to remove.
            OnVoidDepRefBill(this, new VeldeBex.EventBroker.GlobalEventArgs(_selectedDepRefBillId));
            VeldeBex.Windows.Forms.WindowsHelper.ShowMessage(string.Format("Bill no. '{0}' has been made void successfully.", billNo), System.Windows.Forms.MessageBoxIcon.Information);
        }

        /// <summary>
        /// Shows a deposit or refund report for the selected bill and then adds one to its print
        /// count through the deposit model.
        /// </summary>
        public void ViewReport()
        {
            if (_depRefListBindingSource.Current == null)
            {
                VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("No bill selected.", System.Windows.Forms.MessageBoxIcon.Error);
                return;
            }

            if (this.SelectedDepRefBillType == "Deposit")
            {
                // Printing mode "G" previews the report on screen; any other mode prints it
                // straight away with the extra flag set to true.
                if (_currentTerminal.DepositBillReportSettings.PrintingMode == "G")
                    IXLEDEX.Report.UI.WinForm.TerminalPrintManager.Preview(IXLEDEX.Report.UI.WinForm.ReportType.DepositBill,
                                                  SelectedDepRefBillId);
                else
                    IXLEDEX.Report.UI.WinForm.TerminalPrintManager.Print(IXLEDEX.Report.UI.WinForm.ReportType.DepositBill,
                                                SelectedDepRefBillId, true);

                // The count is incremented after the preview or print call returns, whichever path
                // ran.
                _depBillModel.IncrementPrintCount(this.SelectedDepRefBillId, 1);
            }
            else
            {
                if (_currentTerminal.DepositBillReportSettings.PrintingMode == "G")
                    IXLEDEX.Report.UI.WinForm.TerminalPrintManager.Preview(IXLEDEX.Report.UI.WinForm.ReportType.RefundBill,
                                                  SelectedDepRefBillId);
                else
                    IXLEDEX.Report.UI.WinForm.TerminalPrintManager.Print(IXLEDEX.Report.UI.WinForm.ReportType.RefundBill,
                                                SelectedDepRefBillId, true);

                _depBillModel.IncrementPrintCount(this.SelectedDepRefBillId, 1);
            }
        }

        /// <summary>
        /// Label for the edit button: "&amp;Edit" when the user may edit the selected bill's
        /// business type, otherwise "&amp;View". The &amp; marks the keyboard mnemonic.
        /// </summary>
        public string EditButtonText
        {
            get
            {
                // With no row selected yet, the label falls back to view-only.
                if (string.IsNullOrEmpty(_selectedBillType))
                    return "&View";

                // Upper-casing makes the comparison ignore case, so "Deposit" and "DEPOSIT" both
                // match here.
                if (_selectedBillType.ToUpper() == "DEPOSIT")
                    return VeldeBex.Security.AuthorizationRules.CanEditObject(typeof(IXLEDEX.DepRefBill.Business.DepositBillBackOffice)) ? "&Edit" : "&View";

                if (_selectedBillType.ToUpper() == "REFUND")
                    return VeldeBex.Security.AuthorizationRules.CanEditObject(typeof(IXLEDEX.DepRefBill.Business.RefundBillBackOffice)) ? "&Edit" : "&View";

                return "&View";
            }
        }

        /// <summary>
        /// Depends only on create permission for the deposit business type, not on the selected
        /// row.
        /// </summary>
        public bool TakeDepositButtonEnabled
        {
            get
            {
                return VeldeBex.Security.AuthorizationRules.CanCreateObject(typeof(IXLEDEX.DepRefBill.Business.DepositBillBackOffice));
            }
        }

        public bool GiveRefundButtonEnabled
        {
            get
            {
                return VeldeBex.Security.AuthorizationRules.CanCreateObject(typeof(IXLEDEX.DepRefBill.Business.RefundBillBackOffice));
            }
        }

        /// <summary>
        /// Void is allowed per bill kind by asking the matching model whether the "Void" operation
        /// may run.
        /// </summary>
        public bool VoidButtonEnabled
        {
            get
            {
                // Before any row is selected the button stays enabled; VoidBill itself then stops
                // on a missing current row.
                if (string.IsNullOrEmpty(_selectedBillType))
                    return true;

                if (_selectedBillType.ToUpper() == "DEPOSIT")
                    return _depBillModel.CanExecuteOperation("Void");

                if (_selectedBillType.ToUpper() == "REFUND")
                    return _refBillModel.CanExecuteOperation("Void");

                // A type text that is neither deposit nor refund disables voiding.
                return false;
            }
        }

        /// <summary>
        /// Asks the deposit model about the "Reprint" operation regardless of the selected row's
        /// type.
        /// </summary>
        public bool ReprintEnabled
        {
            get
            {
                return _depBillModel.CanExecuteOperation("Reprint");
            }
        }

        #region Private Methods

        /// <summary>
        /// Loads the "DepRefBillList" configuration; skipped when the model is already gone, which
        /// leaves listConfig unset.
        /// </summary>
        protected override void BindToDomainModels()
        {
            if (_depBillModel == null) return;
            listConfig = VeldeBex.Lists.Business.BusinessListConfigReader.GetListConfiguration("DepRefBillList");
        }

        /// <summary>
        /// Casts the model to IDisposable and disposes it, then clears the field so a second call
        /// does nothing.
        /// </summary>
        protected override void UnbindFromDomainModels()
        {
            if (_depBillModel == null) return;
            ((IDisposable)_depBillModel).Dispose();
            _depBillModel = null;
        }

        /// <summary>
        /// Copies the new current row's id and type into the fields and raises property-changed for
        /// both; a null current row leaves the previous values in place.
        /// </summary>
        private void _depRefListBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            // Current is null when the list is empty or has no position, so the last selection is
            // kept rather than cleared.
            if (_depRefListBindingSource.Current != null)
            {
                DataRow row = ((DataRowView)_depRefListBindingSource.Current).Row;
                _selectedDepRefBillId = VeldeBex.DBValueToCLRConverter.ToInt(row["POSDepRefBillId"]);
                // The display text is stored, not a code, which is why the commands compare
                // against words like "Deposit".
                _selectedBillType = VeldeBex.DBValueToCLRConverter.ToString(row["DepRefTypeDisplay"]);

                OnPropertyChanged("SelectedDepRefBillId");
                OnPropertyChanged("SelectedDepRefBillType");
            }
        }

        /// <summary>
        /// Re-reads one bill by id with the configured columns and merges it into the shown table.
        /// This needs the table to exist, which happens only after List has been read.
        /// </summary>
        private void HandleDepRefBillListModification(object sender, VeldeBex.EventBroker.GlobalEventArgs e)
        {
            int depId;
            // Event data that does not parse as an integer is ignored.
            if (int.TryParse(e.EventData.ToString(), out depId))
            {
                VeldeBex.Core.FilterCriteria filter = new VeldeBex.Core.FilterCriteria("POSDepRefBillId = " + depId);
                System.Data.DataSet dsDepRef = _depBillModel.GetList(this.listConfig.Columns, filter, null);
                // PrepareList sets POSDepRefBillId as the primary key, so Merge updates an
                // existing row with the same id and appends the row when the id is new.
                _depRefBillList.Tables[0].Merge(dsDepRef.Tables[0]);
            }
        }

        /// <summary>
        /// Removes the voided bill's row from the shown table; an id that is not listed changes
        /// nothing.
        /// </summary>
        private void HandleDepRefBillVoid(object sender, VeldeBex.EventBroker.GlobalEventArgs e)
        {
            int depId;
            if (int.TryParse(e.EventData.ToString(), out depId))
            {
                // Select returns matches on the id column; only the first match is removed.
                DataRow[] rows = _depRefBillList.Tables[0].Select("POSDepRefBillId = " + depId);
                if (rows.Length > 0)
                    _depRefBillList.Tables[0].Rows.Remove(rows[0]);
            }
        }

        /// <summary>
        /// Runs the configured query, decorates every column with caption, format, checkbox and
        /// width properties from the list configuration, marks the table read-only with filter
        /// style 'D', hides and keys the id column, then binds the table.
        /// </summary>
        private void PrepareList()
        {
            // The configuration's criteria and sort order decide which bills appear and in what
            // order.
            _depRefBillList = _depBillModel.GetList(this.listConfig.Columns, this.listConfig.Criteria, this.listConfig.SortOrder);

            // Every returned column gets the same four lookups; ForceBoolean is added only for
            // columns the configuration marks as checkboxes.
            foreach (System.Data.DataColumn column in _depRefBillList.Tables[0].Columns)
            {
                VeldeBex.Utilities.AddColumnProperty(column, VeldeBex.ExtendedColumnProperties.Caption, listConfig.GetCaption(column.ColumnName));
                VeldeBex.Utilities.AddColumnProperty(column, VeldeBex.ExtendedColumnProperties.Format, listConfig.GetFormat(column.ColumnName));

                if (listConfig.IsCheckboxFormat(column.ColumnName))
                    VeldeBex.Utilities.AddColumnProperty(column, VeldeBex.ExtendedColumnProperties.ForceBoolean, true);

                VeldeBex.Utilities.AddColumnProperty(column, VeldeBex.ExtendedColumnProperties.WidthInPercentage, listConfig.GetWidth(column.ColumnName));
            }

            VeldeBex.Utilities.AddTableProperty(_depRefBillList.Tables[0], VeldeBex.ExtendedTableProperties.FilterStyle, 'D');
            VeldeBex.Utilities.AddColumnProperty(_depRefBillList.Tables[0].Columns["POSDepRefBillId"], VeldeBex.ExtendedColumnProperties.Visible, false);
            VeldeBex.Utilities.AddTableProperty(_depRefBillList.Tables[0], VeldeBex.ExtendedTableProperties.ReadOnly, true);
            // The key is what lets the update handler's Merge replace rows by id instead of adding
            // duplicates.
            VeldeBex.Utilities.SetPrimaryKey(_depRefBillList.Tables[0], "POSDepRefBillId");

            // Assigning the data source can move the current row and so fire CurrentChanged, which
            // updates the selection fields.
            _depRefListBindingSource.DataSource = _depRefBillList.Tables[0];
        }

        #endregion
    }

    /// <summary>
    /// Presentation model for picking a debit note to settle against a payment row of a deposit or
    /// refund bill.
    /// </summary>
    public class DebitNoteListPresentation : VeldeBex.Core.PresentationModelBase
    {
        private NPOS.Types.DepRefBill.IDepRefBillBase _depRefBillBase;
        private NPOS.Types.DepRefBill.DepRefBillCollection.DebitNotesDataTable _debitNoteList;
        private System.Windows.Forms.BindingSource _debitNoteListBindingSource;
        private int _selectedPOSBillDNId;
        private int _posBillMOPId;
        private string _caller;
        private string _billType;

        /// <summary>
        /// The caller and bill type codes choose which named bill instance to resolve from the
        /// container. "B" with "D" or "R" picks the back-office deposit or refund instance, and "P"
        /// with "D" picks the POS deposit interface. Any other pair leaves _depRefBillBase null.
        /// </summary>
        public DebitNoteListPresentation(int posBillMOPId, string caller, string billType)
        {
            _posBillMOPId = posBillMOPId;
            this.DisplayName = "Debit Notes";
            _caller = caller;
            _billType = billType;

            // Resolving by name returns the instance registered under that name, so the list and
            // the assignment act on the bill the caller is already working on.
            if (_caller == "B" && _billType == "D")
                _depRefBillBase = VeldeBex.Unity.Instance.Resolve<NPOS.Types.DepRefBill.IDepositBillBackOffice>("CurrentDepositBillBackOfficeInstance");
            else if (_caller == "B" && _billType == "R")
                _depRefBillBase = VeldeBex.Unity.Instance.Resolve<NPOS.Types.DepRefBill.IRefundBillBackOffice>("CurrentRefundBillBackOfficeInstance");
            else if (_caller == "P" && _billType == "D")
                _depRefBillBase = VeldeBex.Unity.Instance.Resolve<NPOS.Types.DepRefBill.IDepositBillPOS>("CurrentDepositBillBackOfficeInstance");

            // Selection tracking is wired here, before any list exists, so the first binding is
            // caught.
            _debitNoteListBindingSource = new System.Windows.Forms.BindingSource();
            _debitNoteListBindingSource.CurrentChanged += new EventHandler(_debitNoteListBindingSource_CurrentChanged);

            // Both bind and unbind are empty in this class, so this call does nothing at present.
            BindToDomainModels();
        }

        /// <summary>
        /// No broker subscriptions or handlers are removed here; only the empty unbind step and the
        /// base disposal run.
        /// </summary>
        protected override void OnDispose()
        {
            this.UnbindFromDomainModels();
            base.OnDispose();
        }

        /// <summary>
        /// Lazily loads the debit notes on first access and announces the binding change, as the
        /// bill list does.
        /// </summary>
        public System.Windows.Forms.BindingSource List
        {
            get
            {
                if (_debitNoteList == null)
                {
                    PrepareList();
                    this.OnDataBindingChanged();
                }

                return _debitNoteListBindingSource;
            }
        }

        public int SelectedPOSBillDNId
        {
            get
            {
                return _selectedPOSBillDNId;
            }
        }

        /// <summary>
        /// Assigns the selected debit note to the payment-mode id given at construction through the
        /// resolved bill model.
        /// </summary>
        public void ReceiveDebitNote()
        {
            // Both ids must be positive; the note id is 0 until a row has been selected, so
            // calling this first does nothing.
            if (_selectedPOSBillDNId <= 0 || _posBillMOPId <= 0)
                return;

            _depRefBillBase.AssignDebitNote(_posBillMOPId, _selectedPOSBillDNId);
        }

        #region Private Methods

        /// <summary>
        /// Intentionally empty; this model holds no subscriptions to set up.
        /// </summary>
        protected override void BindToDomainModels()
        {
        }

        protected override void UnbindFromDomainModels()
        {
        }

        /// <summary>
        /// Records the current row's POSBillDNId and raises property-changed; a null current row
        /// returns early and keeps the old id.
        /// </summary>
        private void _debitNoteListBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            if (_debitNoteListBindingSource.Current == null)
                return;

            DataRow row = ((DataRowView)_debitNoteListBindingSource.Current).Row;
            _selectedPOSBillDNId = VeldeBex.DBValueToCLRConverter.ToInt(row["POSBillDNId"]);

            OnPropertyChanged("SelectedPOSBillDNId");
        }

        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted filter literal; for
        /// O'Neil it returns O''Neil, and null becomes an empty string.
        /// </summary>
        private static string EscapeFilterValue(object value)
        {
            return value == null ? string.Empty : value.ToString().Replace("'", "''");
        }

        /// <summary>
        /// Loads unadjusted notes for the bill's customer, then sets table display properties,
        /// column visibility, order, captions and widths before binding the typed table.
        /// </summary>
        private void PrepareList()
        {
            // Reads the customer from the resolved bill, so that bill must already have a customer
            // set.
            _debitNoteList = _depRefBillBase.GetDebitNotes(
                    new VeldeBex.Core.FilterCriteria("IsAdjusted = 0 and CustomerId ='" + EscapeFilterValue(_depRefBillBase.Customer.CustomerId) + "'"));

            // Table-level settings: no row pointer, gridline style "N", list mode, filter style
            // "D", read-only rows and a row height of 25.
            VeldeBex.Utilities.AddTableProperty(_debitNoteList, VeldeBex.ExtendedTableProperties.CurrentRowPointer, false);
            VeldeBex.Utilities.AddTableProperty(_debitNoteList, VeldeBex.ExtendedTableProperties.GridLines, "N");
            VeldeBex.Utilities.AddTableProperty(_debitNoteList, VeldeBex.ExtendedTableProperties.ListMode, true);
            VeldeBex.Utilities.AddTableProperty(_debitNoteList, VeldeBex.ExtendedTableProperties.FilterStyle, "D");
            VeldeBex.Utilities.AddTableProperty(_debitNoteList, VeldeBex.ExtendedTableProperties.ReadOnly, true);
            VeldeBex.Utilities.AddTableProperty(_debitNoteList, VeldeBex.ExtendedTableProperties.RowHeight, 25);

            // These five columns plus the type display column are the only ones shown.
            VeldeBex.Utilities.AddColumnProperty(_debitNoteList.DNNoColumn, VeldeBex.ExtendedColumnProperties.Visible, true);
            VeldeBex.Utilities.AddColumnProperty(_debitNoteList.DNDateColumn, VeldeBex.ExtendedColumnProperties.Visible, true);
            VeldeBex.Utilities.AddColumnProperty(_debitNoteList.AmountColumn, VeldeBex.ExtendedColumnProperties.Visible, true);
            VeldeBex.Utilities.AddColumnProperty(_debitNoteList.DNIBillNoColumn, VeldeBex.ExtendedColumnProperties.Visible, true);
            VeldeBex.Utilities.AddColumnProperty(_debitNoteList.CustomerNameColumn, VeldeBex.ExtendedColumnProperties.Visible, true);

            // The raw type code is hidden while its display text stays visible.
            VeldeBex.Utilities.AddColumnProperty(_debitNoteList.DNIBillTypeColumn, VeldeBex.ExtendedColumnProperties.Visible, false);
            VeldeBex.Utilities.AddColumnProperty(_debitNoteList.DNIBillTypeDisplayColumn, VeldeBex.ExtendedColumnProperties.Visible, true);
            VeldeBex.Utilities.AddColumnProperty(_debitNoteList.DNADateColumn, VeldeBex.ExtendedColumnProperties.Visible, false);
            VeldeBex.Utilities.AddColumnProperty(_debitNoteList.DNABillIdColumn, VeldeBex.ExtendedColumnProperties.Visible, false);
            VeldeBex.Utilities.AddColumnProperty(_debitNoteList.CustomerIdColumn, VeldeBex.ExtendedColumnProperties.Visible, false);
            VeldeBex.Utilities.AddColumnProperty(_debitNoteList.IsAdjustedColumn, VeldeBex.ExtendedColumnProperties.Visible, false);
            VeldeBex.Utilities.AddColumnProperty(_debitNoteList.POSBillDNIdColumn, VeldeBex.ExtendedColumnProperties.Visible, false);
            VeldeBex.Utilities.AddColumnProperty(_debitNoteList.RemarksColumn, VeldeBex.ExtendedColumnProperties.Visible, false);

            // Places the six visible columns first, from note number to customer name; the hidden
            // columns follow them.
            _debitNoteList.DNNoColumn.SetOrdinal(0);
            _debitNoteList.DNDateColumn.SetOrdinal(1);
            _debitNoteList.AmountColumn.SetOrdinal(2);
            _debitNoteList.DNIBillNoColumn.SetOrdinal(3);
            _debitNoteList.DNIBillTypeDisplayColumn.SetOrdinal(4);
            _debitNoteList.CustomerNameColumn.SetOrdinal(5);

            // Captions apply only to the visible columns.
            VeldeBex.Utilities.AddColumnProperty(_debitNoteList.DNNoColumn, VeldeBex.ExtendedColumnProperties.Caption, "DB Note No.");
            VeldeBex.Utilities.AddColumnProperty(_debitNoteList.DNDateColumn, VeldeBex.ExtendedColumnProperties.Caption, "Date");
            VeldeBex.Utilities.AddColumnProperty(_debitNoteList.AmountColumn, VeldeBex.ExtendedColumnProperties.Caption, "Amount");
            VeldeBex.Utilities.AddColumnProperty(_debitNoteList.DNIBillNoColumn, VeldeBex.ExtendedColumnProperties.Caption, "Ref. Bill");
            VeldeBex.Utilities.AddColumnProperty(_debitNoteList.DNIBillTypeDisplayColumn, VeldeBex.ExtendedColumnProperties.Caption, "Type");
            VeldeBex.Utilities.AddColumnProperty(_debitNoteList.CustomerNameColumn, VeldeBex.ExtendedColumnProperties.Caption, "Customer");

            // Widths are given as percentages: 20 for the note number, 15 for the date and 20 for
            // each of the other four visible columns.
            VeldeBex.Utilities.AddColumnProperty(_debitNoteList.DNNoColumn, VeldeBex.ExtendedColumnProperties.WidthInPercentage, 20);
            VeldeBex.Utilities.AddColumnProperty(_debitNoteList.DNDateColumn, VeldeBex.ExtendedColumnProperties.WidthInPercentage, 15);
            VeldeBex.Utilities.AddColumnProperty(_debitNoteList.AmountColumn, VeldeBex.ExtendedColumnProperties.WidthInPercentage, 20);
            VeldeBex.Utilities.AddColumnProperty(_debitNoteList.DNIBillNoColumn, VeldeBex.ExtendedColumnProperties.WidthInPercentage, 20);
            VeldeBex.Utilities.AddColumnProperty(_debitNoteList.DNIBillTypeDisplayColumn, VeldeBex.ExtendedColumnProperties.WidthInPercentage, 20);
            VeldeBex.Utilities.AddColumnProperty(_debitNoteList.CustomerNameColumn, VeldeBex.ExtendedColumnProperties.WidthInPercentage, 20);

            // Binding last means the grid sees the table with every property already set.
            _debitNoteListBindingSource.DataSource = _debitNoteList;
        }

        #endregion
    }
}
