/*
 * Drives a WinForms screen for editing VFD display settings. It loads a VFDSettingsModel according
 * to a user action and binds it to xctlVFDSettingsDetails. On OK it saves the model and announces
 * the save through the application event broker, as either an add or an update. The constructor
 * wires every control, registers the model in the Unity container and builds an in-memory tag
 * table, and OnDispose undoes that wiring. The tag table serves two paths: tag-list dialogs that
 * edit sample values or pick text into one of ten template lines, and test buttons that fill a
 * template pair with those values, sized by the model's settings, and write it through
 * TwoLineWriter to a serial port opened from this screen.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using VeldeBex.Windows.Forms.CompositeUI;
using DevExpress.XtraEditors;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using VeldeBex.Windows.Forms.Lookup;
using VeldeBex.Windows.Forms.Port;
using Microsoft.Practices.EnterpriseLibrary;

using IXLEDEX.VFDSettings.Business;

using System.Windows.Forms;
using VeldeBex;
using VeldeBex.EventBroker;
using VeldeBex.Windows.Forms;
using System.IO.Ports;
using VFDWriter;
using DevExpress.XtraEditors.Controls;

using Microsoft.Practices.Unity;
using VeldeBex.Core;

namespace IXLEDEX.VFDSettings.UI.Presenter
{
    /// <summary>
    /// Presenter class for VFD Settings.
    /// </summary>
    public class VFDSettingsPresenter : PresenterBase
    {
        #region Private Members
        /// <summary>
        /// The view this presenter drives, which is the same object as UI. It is kept under its
        /// concrete type so its buttons, text boxes and binding sources can be reached without a
        /// cast each time.
        /// </summary>
        private xctlVFDSettingsDetails _ui;
        /// <summary>
        /// The model that LoadVFDSettings fills, the binding sources show and btnOk_Click saves.
        /// Lookup results are written into it directly, and the test path reads its VFDSettings
        /// rows for lengths and formats. It is also the instance registered in the container.
        /// </summary>
        private VFDSettingsModel _VFDSettingsModelModel;
        #endregion

        #region Events
        /// <summary>
        /// Raised by btnOk_Click after a save that began as a NewItem action. The constructor
        /// registers it with the application event broker under the same name, so subscribers there
        /// receive it.
        /// </summary>
        public event EventHandler<GlobalEventArgs> VFDSettingsAdded;

        /// <summary>
        /// Raises VFDSettingsAdded only when at least one handler is attached; with none, the call
        /// does nothing.
        /// </summary>
        private void OnVFDSettingsAdded(object sender, GlobalEventArgs e)
        {
            if (VFDSettingsAdded != null)
                VFDSettingsAdded(sender, e);
        }

        /// <summary>
        /// Raised by btnOk_Click after saving for any recorded action other than NewItem, such as
        /// IdentifierSelected or EditItem. It is registered with the broker in the same way as
        /// VFDSettingsAdded.
        /// </summary>
        public event EventHandler<GlobalEventArgs> VFDSettingsUpdated;

        /// <summary>
        /// Same null check as OnVFDSettingsAdded: with no handler attached, nothing is called.
        /// </summary>
        private void OnVFDSettingsUpdated(object sender, GlobalEventArgs e)
        {
            if (VFDSettingsUpdated != null)
                VFDSettingsUpdated(sender, e);
        }
        #endregion

        #region Construction
        /// <summary>
        /// Builds the view and model, wires every control event, publishes both events and prepares
        /// the tag table. Each handler attached here has a matching detach in OnDispose. Adding a
        /// control handler therefore means adding its removal there too, or the control keeps a
        /// reference to this presenter.
        /// </summary>
        public VFDSettingsPresenter()
        {
            // UI must be set before it is cast into _ui, because every later line reaches the
            // controls through _ui.
            this.UI = new xctlVFDSettingsDetails();
            this._ui = (xctlVFDSettingsDetails)this.UI;
            // The model is created before the container registration below, so the registered
            // instance is the same one the screen binds to and saves.
            this._VFDSettingsModelModel = new VFDSettingsModel();
            this._ui.btnOk.Click += new EventHandler(btnOk_Click);
            this._ui.btnCancel.Click += new EventHandler(btnCancel_Click);
            // Esc pressed on the view itself is handled by _ui_KeyDown.
            this._ui.KeyDown += this._ui_KeyDown;

            // Register instance of current model class.
            Unity.Instance.RegisterInstance<VFDSettingsModel>(
                "CurrentVFDSettingsModelInstance"
                , _VFDSettingsModelModel
                , new ExternallyControlledLifetimeManager()
                );

            // Register Events.
            VeldeBex.ApplicationEventBroker.Instance.RegisterPublisher("VFDSettingsAdded", this, "VFDSettingsAdded");
            // The broker finds each event on this object by the name passed as the last argument.
            // Renaming VFDSettingsAdded or VFDSettingsUpdated therefore means changing these
            // strings and the ones in OnDispose together.
            VeldeBex.ApplicationEventBroker.Instance.RegisterPublisher("VFDSettingsUpdated", this, "VFDSettingsUpdated");

            // The port editor's embedded buttons are told apart by their position in
            // btnEditVFDPort_ButtonPressed. The key handler adds Delete and F2 shortcuts on the
            // same editor.
            _ui.btnEditVFDPort.ButtonPressed += btnEditVFDPort_ButtonPressed;
            _ui.btnEditVFDPort.KeyDown += btnEditVFDPort_KeyDown;

            // Open and Close toggle the serial port; Edit opens the tag-list dialog for changing
            // sample tag values.
            _ui.btnOpen.Click += btnOpen_Click;
            _ui.btnClose.Click += btnClose_Click;
            _ui.btnEdit.Click += btnEdit_Click;

            // Each test button fills one pair of template lines with sample tag values and sends
            // the pair to the display.
            _ui.btnIdleTest.Click += btnIdleTest_Click;
            _ui.btnItemTest.Click += btnItemTest_Click;
            _ui.btnPaymentTest.Click += btnPaymentTest_Click;
            _ui.btnCustometTest.Click += btnCustometTest_Click;
            _ui.btnBillTest.Click += btnBillTest_Click;

            _ui.btnLookup1.Click += btnLookup1_Click;
            _ui.btnLookup2.Click += btnLookup2_Click;
            _ui.btnLookup3.Click += btnLookup3_Click;
            _ui.btnLookup4.Click += btnLookup4_Click;
            _ui.btnLookup5.Click += btnLookup5_Click;
            _ui.btnLookup6.Click += btnLookup6_Click;
            _ui.btnLookup7.Click += btnLookup7_Click;
            _ui.btnLookup8.Click += btnLookup8_Click;
            _ui.btnLookup9.Click += btnLookup9_Click;
            _ui.btnLookup10.Click += btnLookup10_Click;

            // The port starts closed, so Open is the only enabled port button. OnDispose later
            // reads btnClose.Enabled as the sign that the port is open.
            _ui.btnOpen.Enabled = true;
            _ui.btnClose.Enabled = false;

            // The tag table has to exist before any lookup, edit or test handler runs, since each
            // of them copies or queries _dtVFDTagList.
            PopulateVFDTags();
        }


        /// <summary>
        /// Releases what the constructor set up: first the broker registrations, then the control
        /// handlers, then the port if it is still open, and last the base class cleanup.
        /// </summary>
        protected override void OnDispose()
        {
            // Unregister Events.
            VeldeBex.ApplicationEventBroker.Instance.UnregisterPublisher("VFDSettingsAdded", this, "VFDSettingsAdded");
            // The arguments must match the ones given to RegisterPublisher, name for name, for the
            // registration to be removed.
            VeldeBex.ApplicationEventBroker.Instance.UnregisterPublisher("VFDSettingsUpdated", this, "VFDSettingsUpdated");

            _ui.btnOk.Click -= btnOk_Click;
            _ui.btnCancel.Click -= btnCancel_Click;
            _ui.KeyDown -= _ui_KeyDown;

            _ui.btnEditVFDPort.ButtonPressed -= btnEditVFDPort_ButtonPressed;
            _ui.btnEditVFDPort.KeyDown -= btnEditVFDPort_KeyDown;

            _ui.btnOpen.Click -= btnOpen_Click;
            _ui.btnClose.Click -= btnClose_Click;
            _ui.btnEdit.Click -= btnEdit_Click;

            _ui.btnIdleTest.Click -= btnIdleTest_Click;
            _ui.btnItemTest.Click -= btnItemTest_Click;
            _ui.btnPaymentTest.Click -= btnPaymentTest_Click;
            _ui.btnCustometTest.Click -= btnCustometTest_Click;
            _ui.btnBillTest.Click -= btnBillTest_Click;

            _ui.btnLookup1.Click -= btnLookup1_Click;
            _ui.btnLookup2.Click -= btnLookup2_Click;
            _ui.btnLookup3.Click -= btnLookup3_Click;
            _ui.btnLookup4.Click -= btnLookup4_Click;
            _ui.btnLookup5.Click -= btnLookup5_Click;
            _ui.btnLookup6.Click -= btnLookup6_Click;
            _ui.btnLookup7.Click -= btnLookup7_Click;
            _ui.btnLookup8.Click -= btnLookup8_Click;
            _ui.btnLookup9.Click -= btnLookup9_Click;
            _ui.btnLookup10.Click -= btnLookup10_Click;

            // A port left open for tests is closed with the screen.
            if (_ui.btnClose.Enabled)
                TwoLineWriter.ClosePort();

            // Runs last, so the base cleanup happens only after this presenter has detached from
            // its controls.
            base.OnDispose();
        }
        #endregion

        #region Public interface

        #region Properties
        /// <summary>
        /// Passes through to the model's VFDMasterId. btnOk_Click reads it after Save and sends it
        /// as the payload of the added or updated event.
        /// </summary>
        public int VFDMasterId 
        {
            get { return _VFDSettingsModelModel.VFDMasterId; }
            set { _VFDSettingsModelModel.VFDMasterId = value; }
        }

        #endregion

        #region Methods
        /// <summary>
        /// The action passed to the most recent LoadVFDSettings call. btnOk_Click uses it to choose
        /// between the added and updated events, and raises neither while it is null.
        /// </summary>
        VeldeBex.Core.UserAction _lastAction = null;

        /// <summary>
        /// Method to load the VFD settings for the given user action.
        /// </summary>
        /// <param name="action"></param>
        public void LoadVFDSettings(VeldeBex.Core.UserAction action)
        {
            // Stored before the null check, so a null action also clears any earlier one, and a
            // later OK then raises no event.
            _lastAction = action;

            if (action != null)
            {
                // NewItem resets the model for a new record; IdentifierSelected and EditItem both
                // load one using the action's FilterCriteria. Any other action leaves the model as
                // it is, but the bindings below are still set.
                switch (action.Action)
                {
                    case VeldeBex.UserActions.NewItem:
                        this._VFDSettingsModelModel.New();
                        break;
                    case VeldeBex.UserActions.IdentifierSelected:
                        // ActionData must be a FilterCriteria for these two actions; any other
                        // type makes the cast throw InvalidCastException.
                        this._VFDSettingsModelModel.Get((FilterCriteria)action.ActionData);
                        break;
                    case VeldeBex.UserActions.EditItem:
                        this._VFDSettingsModelModel.Get((FilterCriteria)action.ActionData);
                        break;
                }

            }

            // Binding happens after the load so both sources show the model's current state. The
            // master source binds the model's own properties and the detail source binds its
            // VFDSettings table.
            this._ui.bsVFDMaster.DataSource = _VFDSettingsModelModel;

            // VFDSettings is the table the test path queries by SettingName, and its HasErrors
            // flag blocks a test.
            this._ui.bsVFDDetails.DataSource = _VFDSettingsModelModel.VFDSettings;
        }
        #endregion

        /// <summary>
        /// Shows the port lookup in single selection mode and copies the chosen PortName, trimmed,
        /// into the port editor. Closing the lookup with nothing chosen returns early and keeps the
        /// current text. The converter is given an empty string as its fallback for the port name.
        /// </summary>
        public void LookupVFD()
        {
            // The reader supplies the rows the lookup lists; those rows need a PortName column,
            // which is read below.
            PortLookupReader reader = new PortLookupReader();

            LookupManager lookupMgr = new LookupManager();

            lookupMgr.Show(reader, LookupSelectionModes.SingleSelection);

            if (lookupMgr.GetSelection().Length == 0)
                return;

            // Only the first row is read, which matches the single selection mode above.
            DataRow dr = lookupMgr.GetSelection()[0];

            this._ui.btnEditVFDPort.Text = DBValueToCLRConverter.ToString(dr["PortName"], "").Trim();
        }

        /// <summary>
        /// Clears only the port editor's text; the port itself is not touched, so an open port
        /// stays open.
        /// </summary>
        public void RemoveVFD()
        {
            this._ui.btnEditVFDPort.ResetText();
        }

        /// <summary>
        /// Dispatches on which embedded button of the port editor was pressed: position 0 opens the
        /// lookup, position 1 clears the text, and any other position does nothing. Errors from
        /// either call are shown in a message box instead of propagating.
        /// </summary>
        void btnEditVFDPort_ButtonPressed(object sender, ButtonPressedEventArgs e)
        {
            try
            {
                ButtonEdit btnEdit = (ButtonEdit)sender;

                // IndexOf returns -1 for a button that is not in the collection, and -1 falls
                // through both branches below.
                int index = btnEdit.Properties.Buttons.IndexOf(e.Button);

                if (index == 0)
                    LookupVFD();
                else if (index == 1)
                    RemoveVFD();

            }
            catch (Exception ex)
            {
                // The message is shown with an error icon, and the editor keeps whatever text it
                // had before the failing call.
                WindowsHelper.ShowMessage("Reason can not be selected from lookup. Follwing error occured:" + Environment.NewLine + ex.Message, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Keyboard shortcuts for the port editor; Delete clears it. The type check limits the
        /// shortcuts to ButtonEdit senders.
        /// </summary>
        void btnEditVFDPort_KeyDown(object sender, KeyEventArgs e)
        {
            if (sender is ButtonEdit)
            {
                if (e.KeyCode == Keys.Delete)
                    RemoveVFD();

                // Open lookup on F2.
                if (e.KeyCode == Keys.F2)
                    LookupVFD();
            }
        }

        /// <summary>
        /// Saves the model, raises the added or updated event, confirms to the user and closes the
        /// hosting form with an OK result. Save is not inside a try, so if it throws, no event is
        /// raised and the form stays open.
        /// </summary>
        void btnOk_Click(object sender, EventArgs e)
        {
            _VFDSettingsModelModel.Save();

            if (_lastAction != null)
            {
                // NewItem maps to VFDSettingsAdded and every other recorded action maps to
                // VFDSettingsUpdated. Both events carry VFDMasterId as it reads after Save.
                if (_lastAction.Action == UserActions.NewItem)                     
                    this.OnVFDSettingsAdded(this, new GlobalEventArgs(this.VFDMasterId));
                else
                    this.OnVFDSettingsUpdated(this, new GlobalEventArgs(this.VFDMasterId));
            }

            // The success message appears while the screen is still visible, before the form
            // closes.
            WindowsHelper.ShowSaveSuccessful();

            // DialogResult is set before Close so that the code which showed the form sees OK.
            this._ui.FindForm().DialogResult = DialogResult.OK;
            this._ui.FindForm().Close();
        }

        /// <summary>
        /// Closes the hosting form with a Cancel result and no save.
        /// </summary>
        void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                this._ui.FindForm().DialogResult = DialogResult.Cancel;
                this._ui.FindForm().Close();
            }
            catch (Exception ex)
            {
                // The exception policy decides what happens. When HandleException returns true,
                // the original exception is rethrown with its stack intact; otherwise it is
                // swallowed here.
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        // Pressing Esc closes the screen.
        void _ui_KeyDown(object sender, KeyEventArgs e)
        {
            // Unlike Cancel, this path closes the form without setting DialogResult.
            if (e.KeyCode == Keys.Escape)
                this._ui.FindForm().Close();
        }

        /// <summary>
        /// Opens the serial port named in the port editor. A blank name shows a resource message
        /// and opens nothing. On success the Open and Close buttons swap and the editor is locked.
        /// If OpenPort throws, the error is shown and every control keeps its state, so the user
        /// can retry.
        /// </summary>
        void btnOpen_Click(object sender, EventArgs e)
        {
            // Trimming makes a name made only of spaces count as blank.
            if (string.IsNullOrEmpty(_ui.btnEditVFDPort.Text.Trim()))
            {
                WindowsHelper.ShowMessage(string.Format(VeldeBex.AppContext.ResourceManager.GetString("VFDSettings_IsCOMPortSelected")), MessageBoxIcon.Error);
            }
            else
            {
                try
                {
                    // The trimmed name is what gets opened, which matches how LookupVFD stores a
                    // chosen port.
                    TwoLineWriter.OpenPort(_ui.btnEditVFDPort.Text.Trim());
                    _ui.btnOpen.Enabled = false;
                    _ui.btnClose.Enabled = true;

                    // Locking the editor keeps the shown port name equal to the open port, because
                    // a disabled control takes neither key presses nor button clicks.
                    _ui.btnEditVFDPort.Enabled = false;
                }
                catch (Exception ex)
                {
                    // The error is shown through MessageBox directly, with the exception text
                    // after a blank line.
                    MessageBox.Show("Error while opening.\n\n" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Closes the port and returns the screen to its starting state: Open enabled, Close
        /// disabled, the port name cleared and the editor unlocked. If ClosePort throws, none of
        /// these changes happen and the error is shown.
        /// </summary>
        void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                TwoLineWriter.ClosePort();
                _ui.btnOpen.Enabled = true;
                _ui.btnClose.Enabled = false;

                // The name is cleared, so reopening the port needs a new lookup or a typed name.
                _ui.btnEditVFDPort.ResetText();
                _ui.btnEditVFDPort.Enabled = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error while closing.\n\n" + ex.Message);
            }
        }


        #region Edit Tags
        /// <summary>
        /// The master list of display tags, with a description and a sample value for each, keyed
        /// on Tag. Dialogs only ever receive copies of it. The values set through btnEdit_Click are
        /// what ParseVFDLinesForTesting substitutes.
        /// </summary>
        private DataTable _dtVFDTagList;

        /// <summary>
        /// Opens the tag-list dialog in edit mode on a copy of the tag table, so changes made there
        /// reach _dtVFDTagList only when the dialog closes with OK.
        /// </summary>
        void btnEdit_Click(object sender, EventArgs e)
        {
            DataTable dt = new DataTable();
            // Copy brings the schema, primary key and rows; the empty table made on the line above
            // is discarded.
            dt = _dtVFDTagList.Copy();

            // dt stays referenced here so that whatever the dialog leaves in it can be merged back
            // after the dialog closes.
            VFDSettingTagListPresenter presenter = new VFDSettingTagListPresenter(dt);
            presenter.IsLookupMode = false;

            // Lookup mode is switched off and the list is loaded before the control is hosted, so
            // the form opens with its data in place.
            presenter.LoadVFDSettingTagList();

            // Hosts the dialog's control in a modal form titled VFD Tag List, with a fixed border
            // and no minimise or maximise box.
            Form frm = WindowsHelper.LoadControlInForm(presenter.UI, "VFD Tag List", true);
            frm.MaximizeBox = false;
            frm.MinimizeBox = false;
            frm.FormBorderStyle = FormBorderStyle.FixedSingle;


            frm.ShowDialog();

            // Only OK merges. Cancel, or closing the window any other way, discards the copy along
            // with its changes.
            if (frm.DialogResult == DialogResult.OK)
            {
                // Merge matches rows on the Tag primary key, so rows from dt overwrite the
                // matching rows in _dtVFDTagList.
                _dtVFDTagList.Merge(dt);
            }
        }
        #endregion



        #region Test Masage Display

        /// <summary>
        /// Test for the idle pair. It does nothing when both lines are blank, refuses when the
        /// settings table reports row errors, and otherwise substitutes tag values and writes both
        /// lines to the display. The other four test handlers follow the same steps on their own
        /// pair of text boxes.
        /// </summary>
        void btnIdleTest_Click(object sender, EventArgs e)
        {
            // Blank means both lines are empty after trimming. One non-blank line is enough to
            // continue, and the blank line is then sent as an empty string.
            if (string.IsNullOrEmpty(_ui.txtOnIdleLine1.Text.Trim()) && string.IsNullOrEmpty(_ui.txtOnIdleLine2.Text.Trim()))
                return;

            // HasErrors is true when any row of VFDSettings has an error set, so a single bad
            // setting blocks every test.
            if (_VFDSettingsModelModel.VFDSettings.HasErrors)
            {
                WindowsHelper.ShowMessage("VFD settings display format has some error(s)."
                    , MessageBoxIcon.Error);
            }
            else
            {

                try
                {
                    // The template is read from the text boxes, so it can be tried before OK saves
                    // it.
                    string line1 = _ui.txtOnIdleLine1.Text.Trim();
                    string line2 = _ui.txtOnIdleLine2.Text.Trim();

                    // Replaces every tag in both lines with its sample value, sized by the
                    // settings. A bad length or format throws here and is caught below.
                    ParseVFDLinesForTesting(ref line1, ref line2);

                    // Any exception from the writer, like one from the parsing above, is reported
                    // in a message box, and the screen stays usable.
                    TwoLineWriter.WriteString(line1, line2);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Error while displaying on VFD.\n\n" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Same steps as btnIdleTest_Click, applied to the item entry pair.
        /// </summary>
        void btnItemTest_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(_ui.txtOnItemEntryLine1.Text.Trim()) && string.IsNullOrEmpty(_ui.txtOnItemEntryLine2.Text.Trim()))
                return;

            if (_VFDSettingsModelModel.VFDSettings.HasErrors)
            {
                WindowsHelper.ShowMessage("VFD settings display format has some error(s)."
                    , MessageBoxIcon.Error);
            }
            else
            {

                try
                {
                    string line1 = _ui.txtOnItemEntryLine1.Text.Trim();
                    string line2 = _ui.txtOnItemEntryLine2.Text.Trim();

                    ParseVFDLinesForTesting(ref line1, ref line2);

                    TwoLineWriter.WriteString(line1, line2);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Error while displaying on VFD.\n\n" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Same steps as btnIdleTest_Click, applied to the payment pair.
        /// </summary>
        void btnPaymentTest_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(_ui.txtOnPaymentLine1.Text.Trim()) && string.IsNullOrEmpty(_ui.txtOnPaymentLine2.Text.Trim()))
                return;

            if (_VFDSettingsModelModel.VFDSettings.HasErrors)
            {
                WindowsHelper.ShowMessage("VFD settings display format has some error(s)."
                    , MessageBoxIcon.Error);
            }
            else
            {

                try
                {
                    string line1 = _ui.txtOnPaymentLine1.Text.Trim();
                    string line2 = _ui.txtOnPaymentLine2.Text.Trim();

                    ParseVFDLinesForTesting(ref line1, ref line2);

                    TwoLineWriter.WriteString(line1, line2);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Error while displaying on VFD.\n\n" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Same steps as btnIdleTest_Click, applied to the customer tag pair.
        /// </summary>
        void btnCustometTest_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(_ui.txtOnCustomerTagLine1.Text.Trim()) && string.IsNullOrEmpty(_ui.txtOnCustomerTagLine2.Text.Trim()))
                return;

            if (_VFDSettingsModelModel.VFDSettings.HasErrors)
            {
                WindowsHelper.ShowMessage("VFD settings display format has some error(s)."
                    , MessageBoxIcon.Error);
            }
            else
            {

                try
                {
                    string line1 = _ui.txtOnCustomerTagLine1.Text.Trim();
                    string line2 = _ui.txtOnCustomerTagLine2.Text.Trim();

                    ParseVFDLinesForTesting(ref line1, ref line2);

                    TwoLineWriter.WriteString(line1, line2);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Error while displaying on VFD.\n\n" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Same steps as btnIdleTest_Click, applied to the bill save pair.
        /// </summary>
        void btnBillTest_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(_ui.txtOnBillSaveLine1.Text.Trim()) && string.IsNullOrEmpty(_ui.txtOnBillSaveLine2.Text.Trim()))
                return;

            if (_VFDSettingsModelModel.VFDSettings.HasErrors)
            {
                WindowsHelper.ShowMessage("VFD settings display format has some error(s)."
                    , MessageBoxIcon.Error);
            }
            else
            {

                try
                {
                    string line1 = _ui.txtOnBillSaveLine1.Text.Trim();
                    string line2 = _ui.txtOnBillSaveLine2.Text.Trim();

                    ParseVFDLinesForTesting(ref line1, ref line2);

                    TwoLineWriter.WriteString(line1, line2);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Error while displaying on VFD.\n\n" + ex.Message);
                }
            }
        }
        #endregion



        #region Lookup Tags
        void btnLookup1_Click(object sender, EventArgs e)
        {
            DataTable dt = new DataTable();
            // A fresh copy is made on each click, so a lookup dialog never changes the master tag
            // table, even when it closes with OK.
            dt = _dtVFDTagList.Copy();

            VFDSettingTagListPresenter presenter = new VFDSettingTagListPresenter(dt);
            presenter.IsLookupMode = true;
            // TagNameString carries the line's text into the dialog and the picked result back
            // out; only the value read after OK is used.
            presenter.TagNameString = _ui.txtOnIdleLine1.Text;

            presenter.LoadVFDSettingTagList();

            Form frm = WindowsHelper.LoadControlInForm(presenter.UI, "VFD Tag List", true);
            frm.MaximizeBox = false;
            frm.MinimizeBox = false;
            frm.FormBorderStyle = FormBorderStyle.FixedSingle;


            // ShowDialog blocks until the dialog closes, so the check below sees its final
            // DialogResult.
            frm.ShowDialog();

            if (frm.DialogResult == DialogResult.OK)
            {
                // The result goes to the model rather than the text box. The text box reads it
                // again through the binding set in LoadVFDSettings (Mono's BindingSource does not
                // pass on the model's PropertyChanged). On Cancel the line keeps its earlier text.
                _VFDSettingsModelModel.OnIdleLine1 = presenter.TagNameString;
                _ui.bsVFDMaster.ResetBindings(false);
            }
        }

        void btnLookup2_Click(object sender, EventArgs e)
        {
            DataTable dt = new DataTable();
            dt = _dtVFDTagList.Copy();

            VFDSettingTagListPresenter presenter = new VFDSettingTagListPresenter(dt);
            presenter.IsLookupMode = true;
            presenter.TagNameString = _ui.txtOnIdleLine2.Text;

            presenter.LoadVFDSettingTagList();

            Form frm = WindowsHelper.LoadControlInForm(presenter.UI, "VFD Tag List", true);
            frm.MaximizeBox = false;
            frm.MinimizeBox = false;
            frm.FormBorderStyle = FormBorderStyle.FixedSingle;


            frm.ShowDialog();

            if (frm.DialogResult == DialogResult.OK)
            {
                _VFDSettingsModelModel.OnIdleLine2 = presenter.TagNameString;
                // Refreshes the master binding so txtOnIdleLine2 shows the new model value, in the
                // same way as btnLookup1_Click.
                _ui.bsVFDMaster.ResetBindings(false);
            }
        }



        void btnLookup3_Click(object sender, EventArgs e)
        {
            DataTable dt = new DataTable();
            dt = _dtVFDTagList.Copy();

            VFDSettingTagListPresenter presenter = new VFDSettingTagListPresenter(dt);
            presenter.IsLookupMode = true;
            presenter.TagNameString = _ui.txtOnItemEntryLine1.Text;

            presenter.LoadVFDSettingTagList();

            Form frm = WindowsHelper.LoadControlInForm(presenter.UI, "VFD Tag List", true);
            frm.MaximizeBox = false;
            frm.MinimizeBox = false;
            frm.FormBorderStyle = FormBorderStyle.FixedSingle;


            frm.ShowDialog();

            if (frm.DialogResult == DialogResult.OK)
            {
                _VFDSettingsModelModel.OnItemEntryLine1 = presenter.TagNameString;
                _ui.bsVFDMaster.ResetBindings(false);
            }
        }

        void btnLookup4_Click(object sender, EventArgs e)
        {
            DataTable dt = new DataTable();
            dt = _dtVFDTagList.Copy();

            VFDSettingTagListPresenter presenter = new VFDSettingTagListPresenter(dt);
            presenter.IsLookupMode = true;
            presenter.TagNameString = _ui.txtOnItemEntryLine2.Text;

            presenter.LoadVFDSettingTagList();

            Form frm = WindowsHelper.LoadControlInForm(presenter.UI, "VFD Tag List", true);
            frm.MaximizeBox = false;
            frm.MinimizeBox = false;
            frm.FormBorderStyle = FormBorderStyle.FixedSingle;


            frm.ShowDialog();

            if (frm.DialogResult == DialogResult.OK)
            {
                _VFDSettingsModelModel.OnItemEntryLine2 = presenter.TagNameString;
                _ui.bsVFDMaster.ResetBindings(false);
            }
        }

        void btnLookup5_Click(object sender, EventArgs e)
        {
            DataTable dt = new DataTable();
            dt = _dtVFDTagList.Copy();

            VFDSettingTagListPresenter presenter = new VFDSettingTagListPresenter(dt);
            presenter.IsLookupMode = true;
            presenter.TagNameString = _ui.txtOnPaymentLine1.Text;

            presenter.LoadVFDSettingTagList();

            Form frm = WindowsHelper.LoadControlInForm(presenter.UI, "VFD Tag List", true);
            frm.MaximizeBox = false;
            frm.MinimizeBox = false;
            frm.FormBorderStyle = FormBorderStyle.FixedSingle;


            frm.ShowDialog();

            if (frm.DialogResult == DialogResult.OK)
            {
                _VFDSettingsModelModel.OnPaymentLine1 = presenter.TagNameString;
                _ui.bsVFDMaster.ResetBindings(false);
            }
        }

        void btnLookup6_Click(object sender, EventArgs e)
        {
            DataTable dt = new DataTable();
            dt = _dtVFDTagList.Copy();

            VFDSettingTagListPresenter presenter = new VFDSettingTagListPresenter(dt);
            presenter.IsLookupMode = true;
            presenter.TagNameString = _ui.txtOnPaymentLine2.Text;

            presenter.LoadVFDSettingTagList();

            Form frm = WindowsHelper.LoadControlInForm(presenter.UI, "VFD Tag List", true);
            frm.MaximizeBox = false;
            frm.MinimizeBox = false;
            frm.FormBorderStyle = FormBorderStyle.FixedSingle;


            frm.ShowDialog();

            if (frm.DialogResult == DialogResult.OK)
            {
                _VFDSettingsModelModel.OnPaymentLine2 = presenter.TagNameString;
                _ui.bsVFDMaster.ResetBindings(false);
            }
        }

        void btnLookup7_Click(object sender, EventArgs e)
        {
            DataTable dt = new DataTable();
            dt = _dtVFDTagList.Copy();

            VFDSettingTagListPresenter presenter = new VFDSettingTagListPresenter(dt);
            presenter.IsLookupMode = true;
            presenter.TagNameString = _ui.txtOnCustomerTagLine1.Text;

            presenter.LoadVFDSettingTagList();

            Form frm = WindowsHelper.LoadControlInForm(presenter.UI, "VFD Tag List", true);
            frm.MaximizeBox = false;
            frm.MinimizeBox = false;
            frm.FormBorderStyle = FormBorderStyle.FixedSingle;


            frm.ShowDialog();

            if (frm.DialogResult == DialogResult.OK)
            {
                _VFDSettingsModelModel.OnCustomerTagLine1 = presenter.TagNameString;
                _ui.bsVFDMaster.ResetBindings(false);
            }
        }

        void btnLookup8_Click(object sender, EventArgs e)
        {
            DataTable dt = new DataTable();
            dt = _dtVFDTagList.Copy();

            VFDSettingTagListPresenter presenter = new VFDSettingTagListPresenter(dt);
            presenter.IsLookupMode = true;
            presenter.TagNameString = _ui.txtOnCustomerTagLine2.Text;

            presenter.LoadVFDSettingTagList();

            Form frm = WindowsHelper.LoadControlInForm(presenter.UI, "VFD Tag List", true);
            frm.MaximizeBox = false;
            frm.MinimizeBox = false;
            frm.FormBorderStyle = FormBorderStyle.FixedSingle;


            frm.ShowDialog();

            if (frm.DialogResult == DialogResult.OK)
            {
                _VFDSettingsModelModel.OnCustomerTagLine2 = presenter.TagNameString;
                _ui.bsVFDMaster.ResetBindings(false);
            }
        }

        void btnLookup9_Click(object sender, EventArgs e)
        {
            DataTable dt = new DataTable();
            dt = _dtVFDTagList.Copy();

            VFDSettingTagListPresenter presenter = new VFDSettingTagListPresenter(dt);
            presenter.IsLookupMode = true;
            presenter.TagNameString = _ui.txtOnBillSaveLine1.Text;

            presenter.LoadVFDSettingTagList();

            Form frm = WindowsHelper.LoadControlInForm(presenter.UI, "VFD Tag List", true);
            frm.MaximizeBox = false;
            frm.MinimizeBox = false;
            frm.FormBorderStyle = FormBorderStyle.FixedSingle;


            frm.ShowDialog();

            if (frm.DialogResult == DialogResult.OK)
            {
                _VFDSettingsModelModel.OnBillSaveLine1 = presenter.TagNameString;
                _ui.bsVFDMaster.ResetBindings(false);
            }
        }

        void btnLookup10_Click(object sender, EventArgs e)
        {
            DataTable dt = new DataTable();
            dt = _dtVFDTagList.Copy();

            VFDSettingTagListPresenter presenter = new VFDSettingTagListPresenter(dt);
            presenter.IsLookupMode = true;
            presenter.TagNameString = _ui.txtOnBillSaveLine2.Text;

            presenter.LoadVFDSettingTagList();

            Form frm = WindowsHelper.LoadControlInForm(presenter.UI, "VFD Tag List", true);
            frm.MaximizeBox = false;
            frm.MinimizeBox = false;
            frm.FormBorderStyle = FormBorderStyle.FixedSingle;


            frm.ShowDialog();

            if (frm.DialogResult == DialogResult.OK)
            {
                _VFDSettingsModelModel.OnBillSaveLine2 = presenter.TagNameString;
                _ui.bsVFDMaster.ResetBindings(false);
            }
        }
        #endregion

        /// <summary>
        /// Builds the tag table from scratch: three string columns with Tag as primary key, and one
        /// row per supported tag with a description and an empty value. Because every value starts
        /// empty, ParseVFDLinesForTesting replaces each tag with an empty string until a value is
        /// entered through btnEdit_Click.
        /// </summary>
        void PopulateVFDTags()
        {
            _dtVFDTagList = new DataTable();
            _dtVFDTagList.Columns.Add("Tag", typeof(string));
            _dtVFDTagList.Columns.Add("Tag Description", typeof(string));
            _dtVFDTagList.Columns.Add("Tag Value", typeof(string));
            // The primary key keeps tags unique, so adding the same tag twice throws
            // ConstraintException. It is also what lets Merge in btnEdit_Click match edited rows
            // back to these.
            _dtVFDTagList.PrimaryKey = new DataColumn[] { _dtVFDTagList.Columns["Tag"] };

            // Include all tags
            _dtVFDTagList.Rows.Add("<DIVISION>",        "The division name of the last item scanned.",                      "");
            // Each tag string must match the text replaced in ParseVFDLinesForTesting exactly,
            // since string.Replace there is case-sensitive.
            _dtVFDTagList.Rows.Add("<SECTION>",         "The section of the last item scanned.",                            "");
            _dtVFDTagList.Rows.Add("<DEPARTMENT>",      "The department of the last item scanned.",                         "");
            _dtVFDTagList.Rows.Add("<ARTICLE>",         "The article of the last item scanned.",                            "");
            _dtVFDTagList.Rows.Add("<BARCODE>",         "The barcode of the last item scanned.",                            "");
            _dtVFDTagList.Rows.Add("<ITEMNAME>",        "The name of the last item scanned.",                               "");
            _dtVFDTagList.Rows.Add("<SHORTNAME>",       "The short name of the last item scanned.",                         "");
            _dtVFDTagList.Rows.Add("<CAT1>",            "The CAT1 value of the last item scanned.",                         "");
            _dtVFDTagList.Rows.Add("<CAT2>",            "The CAT2 value of the last item scanned.",                         "");
            _dtVFDTagList.Rows.Add("<CAT3>",            "The CAT3 value of the last item scanned.",                         "");
            _dtVFDTagList.Rows.Add("<CAT4>",            "The CAT4 value of the last item scanned.",                         "");
            _dtVFDTagList.Rows.Add("<CAT5>",            "The CAT5 value of the last item scanned.",                         "");
            _dtVFDTagList.Rows.Add("<CAT6>",            "The CAT6 value of the last item scanned.",                         "");
            // From this row on the tags are numeric. ParseVFDLinesForTesting parses their values
            // as decimal and applies a format string from the settings, whereas the text tags
            // above are cut or padded to a length.
            _dtVFDTagList.Rows.Add("<ITEMPRICE>",       "The price (RSP) of the last item scanned.",                        "");
            _dtVFDTagList.Rows.Add("<ITEMQTY>",         "The sum of quantity of the last item scanned.",                    "");
            _dtVFDTagList.Rows.Add("<ITEMDISCOUNT>",    "The sum of all discounts applied in the last item scanned.",       "");
            _dtVFDTagList.Rows.Add("<ITEMNETAMT>",      "The net amount payable for the last item scanned.",                "");
            _dtVFDTagList.Rows.Add("<BILLTOTQTY>",      "The total quantity of items scanned in the bill.",                 "");
            _dtVFDTagList.Rows.Add("<BILLTOTDISCOUNT>", "The total discount applied in the bill.",                          "");
            _dtVFDTagList.Rows.Add("<BILLTOTTENDER>",   "The total tendered amount in the bill.",                           "");
            _dtVFDTagList.Rows.Add("<BILLCHANGE>",      "The change/return to be given in the bill.",                       "");
            _dtVFDTagList.Rows.Add("<BILLNETPAYABLE>",  "The net payable amount of the bill.",                              "");
            // CUSTOMERNAME has no setting of its own; the test path fixes its width at 20
            // characters.
            _dtVFDTagList.Rows.Add("<CUSTOMERNAME>",    "The name of the customer tagged in the bill.",                     "");
        }

        /// <summary>
        /// Replaces the tags in line1 and line2 with sample values from the tag table, shaped by
        /// the model's settings. Text tags take a width from a "...Length" setting and are cut or
        /// padded by SubstringOrPadRight. Numeric tags take a .NET format string from a "...Format"
        /// setting. A tag with no setting row, no tag row or an empty value becomes an empty
        /// string. Both strings change in place through ref, and stay as they are if the tag table
        /// has no rows.
        /// </summary>
        void ParseVFDLinesForTesting(ref string line1, ref string line2)
        {
            // The structure collects one finished replacement string per tag; all of them are
            // filled in before any replacement is made.
            VFDDisplayStructureTest vfdDisplayStructure;
            vfdDisplayStructure = new VFDDisplayStructureTest();
            // loop through each field in vfd settings and populate the test string based on settings and values.

            if (_dtVFDTagList.Rows.Count > 0)
            {
                // VFDSettings rows hold a SettingName and a Value, and only the first match is
                // used. For a text tag the Value is a width: for example, DivisionLength 5 turns
                // the sample GROCERY into GROCE and the sample TEA into TEA followed by two
                // spaces.
                DataRow[] rows = _VFDSettingsModelModel.VFDSettings.Select("SettingName = 'DivisionLength'");
                DataRow[] divisionRows = _dtVFDTagList.Select("Tag = '<DIVISION>'");
                if (rows.Length > 0 && divisionRows.Length > 0)
                {
                    // A Value that is not an integer makes int.Parse throw FormatException. That
                    // ends the whole parse, and the calling test handler reports it.
                    if (rows[0]["Value"] != null && rows[0]["Value"] != DBNull.Value)
                        vfdDisplayStructure.Division = SubstringOrPadRight(divisionRows[0]["Tag Value"].ToString(), int.Parse(rows[0]["Value"].ToString()));
                    else
                        vfdDisplayStructure.Division = string.Empty;
                }
                else
                    vfdDisplayStructure.Division = string.Empty;

                // SectionLength
                rows = _VFDSettingsModelModel.VFDSettings.Select("SettingName = 'SectionLength'");
                // SectionLength follows the same rule as DivisionLength, and so do the text tags
                // below, up to Cat6Length.
                DataRow[] sectionRows = _dtVFDTagList.Select("Tag = '<SECTION>'");
                if (rows.Length > 0 && sectionRows.Length > 0)
                {
                    if (rows[0]["Value"] != null && rows[0]["Value"] != DBNull.Value)
                        vfdDisplayStructure.Section = SubstringOrPadRight(sectionRows[0]["Tag Value"].ToString(), int.Parse(rows[0]["Value"].ToString()));
                    else
                        vfdDisplayStructure.Section = string.Empty;
                }
                else
                    vfdDisplayStructure.Section = string.Empty;

                // DepartmentLength
                rows = _VFDSettingsModelModel.VFDSettings.Select("SettingName = 'DepartmentLength'");
                DataRow[] departmentRows = _dtVFDTagList.Select("Tag = '<DEPARTMENT>'");
                if (rows.Length > 0 && departmentRows.Length > 0)
                {
                    if (rows[0]["Value"] != null && rows[0]["Value"] != DBNull.Value)
                        vfdDisplayStructure.Department = SubstringOrPadRight(departmentRows[0]["Tag Value"].ToString(), int.Parse(rows[0]["Value"].ToString()));
                    else
                        vfdDisplayStructure.Department = string.Empty;
                }
                else
                    vfdDisplayStructure.Department = string.Empty;

                // ArticleLength
                rows = _VFDSettingsModelModel.VFDSettings.Select("SettingName = 'ArticleLength'");
                DataRow[] articleRows = _dtVFDTagList.Select("Tag = '<ARTICLE>'");
                if (rows.Length > 0 && articleRows.Length > 0)
                {
                    if (rows[0]["Value"] != null && rows[0]["Value"] != DBNull.Value)
                        vfdDisplayStructure.Article = SubstringOrPadRight(articleRows[0]["Tag Value"].ToString(), int.Parse(rows[0]["Value"].ToString()));
                    else
                        vfdDisplayStructure.Article = string.Empty;
                }
                else
                    vfdDisplayStructure.Article = string.Empty;

                // BarcodeLength
                rows = _VFDSettingsModelModel.VFDSettings.Select("SettingName = 'BarcodeLength'");
                DataRow[] barcodeRows = _dtVFDTagList.Select("Tag = '<BARCODE>'");
                if (rows.Length > 0 && barcodeRows.Length > 0)
                {
                    if (rows[0]["Value"] != null && rows[0]["Value"] != DBNull.Value)
                        vfdDisplayStructure.Barcode = SubstringOrPadRight(barcodeRows[0]["Tag Value"].ToString(), int.Parse(rows[0]["Value"].ToString()));
                    else
                        vfdDisplayStructure.Barcode = string.Empty;
                }
                else
                    vfdDisplayStructure.Barcode = string.Empty;

                // ItemNameLength
                rows = _VFDSettingsModelModel.VFDSettings.Select("SettingName = 'ItemNameLength'");
                DataRow[] itemNameRows = _dtVFDTagList.Select("Tag = '<ITEMNAME>'");
                if (rows.Length > 0 && itemNameRows.Length > 0)
                {
                    if (rows[0]["Value"] != null && rows[0]["Value"] != DBNull.Value)
                        vfdDisplayStructure.ItemName = SubstringOrPadRight(itemNameRows[0]["Tag Value"].ToString(), int.Parse(rows[0]["Value"].ToString()));
                    else
                        vfdDisplayStructure.ItemName = string.Empty;
                }
                else
                    vfdDisplayStructure.ItemName = string.Empty;

                // ShortnameLength
                rows = _VFDSettingsModelModel.VFDSettings.Select("SettingName = 'ShortnameLength'");
                DataRow[] shortNameRows = _dtVFDTagList.Select("Tag = '<SHORTNAME>'");
                if (rows.Length > 0 && shortNameRows.Length > 0)
                {
                    if (rows[0]["Value"] != null && rows[0]["Value"] != DBNull.Value)
                        vfdDisplayStructure.ShortName = SubstringOrPadRight(shortNameRows[0]["Tag Value"].ToString(), int.Parse(rows[0]["Value"].ToString()));
                    else
                        vfdDisplayStructure.ShortName = string.Empty;
                }
                else
                    vfdDisplayStructure.ShortName = string.Empty;

                // Cat1Length
                rows = _VFDSettingsModelModel.VFDSettings.Select("SettingName = 'Cat1Length'");
                DataRow[] cat1Rows = _dtVFDTagList.Select("Tag = '<CAT1>'");
                if (rows.Length > 0 && cat1Rows.Length > 0)
                {
                    if (rows[0]["Value"] != null && rows[0]["Value"] != DBNull.Value)
                        vfdDisplayStructure.Cat1 = SubstringOrPadRight(cat1Rows[0]["Tag Value"].ToString(), int.Parse(rows[0]["Value"].ToString()));
                    else
                        vfdDisplayStructure.Cat1 = string.Empty;
                }
                else
                    vfdDisplayStructure.Cat1 = string.Empty;

                // Cat2Length
                rows = _VFDSettingsModelModel.VFDSettings.Select("SettingName = 'Cat2Length'");
                DataRow[] cat2Rows = _dtVFDTagList.Select("Tag = '<CAT2>'");
                if (rows.Length > 0 && cat2Rows.Length > 0)
                {
                    if (rows[0]["Value"] != null && rows[0]["Value"] != DBNull.Value)
                        vfdDisplayStructure.Cat2 = SubstringOrPadRight(cat2Rows[0]["Tag Value"].ToString(), int.Parse(rows[0]["Value"].ToString()));
                    else
                        vfdDisplayStructure.Cat2 = string.Empty;
                }
                else
                    vfdDisplayStructure.Cat2 = string.Empty;

                // Cat3Length
                rows = _VFDSettingsModelModel.VFDSettings.Select("SettingName = 'Cat3Length'");
                DataRow[] cat3Rows = _dtVFDTagList.Select("Tag = '<Cat3>'");
                if (rows.Length > 0 && cat3Rows.Length > 0)
                {
                    if (rows[0]["Value"] != null && rows[0]["Value"] != DBNull.Value)
                        vfdDisplayStructure.Cat3 = SubstringOrPadRight(cat3Rows[0]["Tag Value"].ToString(), int.Parse(rows[0]["Value"].ToString()));
                    else
                        vfdDisplayStructure.Cat3 = string.Empty;
                }
                else
                    vfdDisplayStructure.Cat3 = string.Empty;

                // Cat4Length
                rows = _VFDSettingsModelModel.VFDSettings.Select("SettingName = 'Cat4Length'");
                DataRow[] cat4Rows = _dtVFDTagList.Select("Tag = '<Cat4>'");
                if (rows.Length > 0 && cat4Rows.Length > 0)
                {
                    if (rows[0]["Value"] != null && rows[0]["Value"] != DBNull.Value)
                        vfdDisplayStructure.Cat4 = SubstringOrPadRight(cat4Rows[0]["Tag Value"].ToString(), int.Parse(rows[0]["Value"].ToString()));
                    else
                        vfdDisplayStructure.Cat4 = string.Empty;
                }
                else
                    vfdDisplayStructure.Cat4 = string.Empty;

                // Cat5Length
                rows = _VFDSettingsModelModel.VFDSettings.Select("SettingName = 'Cat5Length'");
                DataRow[] cat5Rows = _dtVFDTagList.Select("Tag = '<Cat5>'");
                if (rows.Length > 0 && cat5Rows.Length > 0)
                {
                    if (rows[0]["Value"] != null && rows[0]["Value"] != DBNull.Value)
                        vfdDisplayStructure.Cat5 = SubstringOrPadRight(cat5Rows[0]["Tag Value"].ToString(), int.Parse(rows[0]["Value"].ToString()));
                    else
                        vfdDisplayStructure.Cat5 = string.Empty;
                }
                else
                    vfdDisplayStructure.Cat5 = string.Empty;

                // Cat6Length
                rows = _VFDSettingsModelModel.VFDSettings.Select("SettingName = 'Cat6Length'");
                DataRow[] cat6Rows = _dtVFDTagList.Select("Tag = '<Cat6>'");
                if (rows.Length > 0 && cat6Rows.Length > 0)
                {
                    if (rows[0]["Value"] != null && rows[0]["Value"] != DBNull.Value)
                        vfdDisplayStructure.Cat6 = SubstringOrPadRight(cat6Rows[0]["Tag Value"].ToString(), int.Parse(rows[0]["Value"].ToString()));
                    else
                        vfdDisplayStructure.Cat6 = string.Empty;
                }
                else
                    vfdDisplayStructure.Cat6 = string.Empty;

                // ItemPriceFormat
                rows = _VFDSettingsModelModel.VFDSettings.Select("SettingName = 'ItemPriceFormat'");
                // For numeric tags the Value is a format string. The sample value is parsed as
                // decimal in the current culture before formatting, so a non-numeric sample throws
                // FormatException.
                DataRow[] priceRows = _dtVFDTagList.Select("Tag = '<ITEMPRICE>'");
                if (rows.Length > 0 && priceRows.Length > 0)
                {
                    // Both the format and the sample value must be non-empty, or the tag becomes
                    // an empty string. For example, format #,##0.00 with sample 5 gives 5.00 in a
                    // culture that uses a dot for decimals. PadRight to the format's length of 8
                    // then adds four trailing spaces. A result longer than the format is left
                    // uncut.
                    if (!string.IsNullOrEmpty(DBValueToCLRConverter.ToString(rows[0]["Value"], "")) &&
                        !string.IsNullOrEmpty(DBValueToCLRConverter.ToString(priceRows[0]["Tag Value"], "")))
                        vfdDisplayStructure.ItemPrice = decimal.Parse(priceRows[0]["Tag Value"].ToString()).ToString(rows[0]["Value"].ToString()).PadRight(rows[0]["Value"].ToString().Length);
                    else
                        vfdDisplayStructure.ItemPrice = string.Empty;
                }
                else
                    vfdDisplayStructure.ItemPrice = string.Empty;

                // ItemQuantityFormat
                rows = _VFDSettingsModelModel.VFDSettings.Select("SettingName = 'ItemQuantityFormat'");
                // ItemQuantityFormat and the formats below go through the same parse, format and
                // pad steps.
                DataRow[] itemQtyRows = _dtVFDTagList.Select("Tag = '<ITEMQTY>'");
                if (rows.Length > 0 && itemQtyRows.Length > 0)
                {
                    if (!string.IsNullOrEmpty(DBValueToCLRConverter.ToString(rows[0]["Value"], "")) &&
                        !string.IsNullOrEmpty(DBValueToCLRConverter.ToString(itemQtyRows[0]["Tag Value"], "")))
                        vfdDisplayStructure.ItemQty = decimal.Parse(itemQtyRows[0]["Tag Value"].ToString()).ToString(rows[0]["Value"].ToString()).PadRight(rows[0]["Value"].ToString().Length);
                    else
                        vfdDisplayStructure.ItemQty = string.Empty;
                }
                else
                    vfdDisplayStructure.ItemQty = string.Empty;

                // ItemDiscountFormat
                rows = _VFDSettingsModelModel.VFDSettings.Select("SettingName = 'ItemDiscountFormat'");
                DataRow[] itemDiscountRows = _dtVFDTagList.Select("Tag = '<ITEMDISCOUNT>'");
                if (rows.Length > 0 && itemDiscountRows.Length > 0)
                {
                    if (!string.IsNullOrEmpty(DBValueToCLRConverter.ToString(rows[0]["Value"], "")) &&
                        !string.IsNullOrEmpty(DBValueToCLRConverter.ToString(itemDiscountRows[0]["Tag Value"], "")))
                        vfdDisplayStructure.ItemDiscount = decimal.Parse(itemDiscountRows[0]["Tag Value"].ToString()).ToString(rows[0]["Value"].ToString()).PadRight(rows[0]["Value"].ToString().Length);
                    else
                        vfdDisplayStructure.ItemDiscount = string.Empty;
                }
                else
                    vfdDisplayStructure.ItemDiscount = string.Empty;

                // ItemNetAmtFormat
                rows = _VFDSettingsModelModel.VFDSettings.Select("SettingName = 'ItemNetAmtFormat'");
                DataRow[] itemNetAmtRows = _dtVFDTagList.Select("Tag = '<ITEMNETAMT>'");
                if (rows.Length > 0 && itemNetAmtRows.Length > 0)
                {
                    if (!string.IsNullOrEmpty(DBValueToCLRConverter.ToString(rows[0]["Value"], "")) &&
                        !string.IsNullOrEmpty(DBValueToCLRConverter.ToString(itemNetAmtRows[0]["Tag Value"], "")))
                        vfdDisplayStructure.ItemNetAmt = decimal.Parse(itemNetAmtRows[0]["Tag Value"].ToString()).ToString(string.Format(rows[0]["Value"].ToString())).PadRight(rows[0]["Value"].ToString().Length);
                    else
                        vfdDisplayStructure.ItemNetAmt = string.Empty;
                }
                else
                    vfdDisplayStructure.ItemNetAmt = string.Empty;

                // BillTotalQuantityFormat
                rows = _VFDSettingsModelModel.VFDSettings.Select("SettingName = 'BillTotalQuantityFormat'");
                DataRow[] billTotQtyRows = _dtVFDTagList.Select("Tag = '<BILLTOTQTY>'");
                if (rows.Length > 0 && billTotQtyRows.Length > 0)
                {
                    if (!string.IsNullOrEmpty(DBValueToCLRConverter.ToString(rows[0]["Value"], "")) &&
                        !string.IsNullOrEmpty(DBValueToCLRConverter.ToString(billTotQtyRows[0]["Tag Value"], "")))
                        vfdDisplayStructure.BillTotQty = decimal.Parse(billTotQtyRows[0]["Tag Value"].ToString()).ToString(rows[0]["Value"].ToString()).PadRight(rows[0]["Value"].ToString().Length);
                    else
                        vfdDisplayStructure.BillTotQty = string.Empty;
                }
                else
                    vfdDisplayStructure.BillTotQty = string.Empty;

                // BillTotalDiscountFormat
                rows = _VFDSettingsModelModel.VFDSettings.Select("SettingName = 'BillTotalDiscountFormat'");
                DataRow[] billTotDiscountRows = _dtVFDTagList.Select("Tag = '<BILLTOTDISCOUNT>'");
                if (rows.Length > 0 && billTotDiscountRows.Length > 0)
                {
                    if (!string.IsNullOrEmpty(DBValueToCLRConverter.ToString(rows[0]["Value"], "")) &&
                        !string.IsNullOrEmpty(DBValueToCLRConverter.ToString(billTotDiscountRows[0]["Tag Value"], "")))
                        vfdDisplayStructure.BillTotDiscount = decimal.Parse(billTotDiscountRows[0]["Tag Value"].ToString()).ToString(rows[0]["Value"].ToString()).PadRight(rows[0]["Value"].ToString().Length);
                    else
                        vfdDisplayStructure.BillTotDiscount = string.Empty;
                }
                else
                    vfdDisplayStructure.BillTotDiscount = string.Empty;

                // BillTotalTenderFormat
                rows = _VFDSettingsModelModel.VFDSettings.Select("SettingName = 'BillTotalTenderFormat'");
                DataRow[] billTotTenderRows = _dtVFDTagList.Select("Tag = '<BILLTOTTENDER>'");
                if (rows.Length > 0 && billTotTenderRows.Length > 0)
                {
                    if (!string.IsNullOrEmpty(DBValueToCLRConverter.ToString(rows[0]["Value"], "")) &&
                        !string.IsNullOrEmpty(DBValueToCLRConverter.ToString(billTotTenderRows[0]["Tag Value"], "")))
                        vfdDisplayStructure.BillTotalTender = decimal.Parse(billTotTenderRows[0]["Tag Value"].ToString()).ToString(rows[0]["Value"].ToString()).PadRight(rows[0]["Value"].ToString().Length);
                    else
                        vfdDisplayStructure.BillTotalTender = string.Empty;
                }
                else
                    vfdDisplayStructure.BillTotalTender = string.Empty;

                // BillChangeFormat
                rows = _VFDSettingsModelModel.VFDSettings.Select("SettingName = 'BillChangeFormat'");
                DataRow[] billChangeRows = _dtVFDTagList.Select("Tag = '<BILLCHANGE>'");
                if (rows.Length > 0 && billChangeRows.Length > 0)
                {
                    if (!string.IsNullOrEmpty(DBValueToCLRConverter.ToString(rows[0]["Value"], "")) &&
                        !string.IsNullOrEmpty(DBValueToCLRConverter.ToString(billChangeRows[0]["Tag Value"], "")))
                        vfdDisplayStructure.BillChange = decimal.Parse(billChangeRows[0]["Tag Value"].ToString()).ToString(rows[0]["Value"].ToString()).PadRight(rows[0]["Value"].ToString().Length);
                    else
                        vfdDisplayStructure.BillChange = string.Empty;
                }
                else
                    vfdDisplayStructure.BillChange = string.Empty;

                // BillNetPayableFormat
                rows = _VFDSettingsModelModel.VFDSettings.Select("SettingName = 'BillNetPayableFormat'");
                DataRow[] billNetPayableRows = _dtVFDTagList.Select("Tag = '<BILLNETPAYABLE>'");
                if (rows.Length > 0 && billNetPayableRows.Length > 0)
                {
                    if (!string.IsNullOrEmpty(DBValueToCLRConverter.ToString(rows[0]["Value"], "")) &&
                        !string.IsNullOrEmpty(DBValueToCLRConverter.ToString(billNetPayableRows[0]["Tag Value"], "")))
                        vfdDisplayStructure.BillNetPayable = decimal.Parse(billNetPayableRows[0]["Tag Value"].ToString()).ToString(rows[0]["Value"].ToString()).PadRight(rows[0]["Value"].ToString().Length);
                    else
                        vfdDisplayStructure.BillNetPayable = string.Empty;
                }
                else
                    vfdDisplayStructure.BillNetPayable = string.Empty;

                // CustomerName
                DataRow[] customerNameRows = _dtVFDTagList.Select("Tag = '<CUSTOMERNAME>'");
                // The customer name is always cut or padded to 20 characters, and no setting is
                // consulted.
                if (customerNameRows.Length > 0)
                    vfdDisplayStructure.CustomerName = SubstringOrPadRight(customerNameRows[0]["Tag Value"].ToString(), 20);
                else
                    vfdDisplayStructure.CustomerName = string.Empty;


                // line1
                line1 = line1.Replace("<DIVISION>", vfdDisplayStructure.Division);
                // Replacements run in this fixed order with case-sensitive matching. Only tags
                // written exactly as in the tag table are replaced, and any other text in the line
                // is kept as typed.
                line1 = line1.Replace("<SECTION>", vfdDisplayStructure.Section);
                line1 = line1.Replace("<DEPARTMENT>", vfdDisplayStructure.Department);
                line1 = line1.Replace("<ARTICLE>", vfdDisplayStructure.Article);
                line1 = line1.Replace("<BARCODE>", vfdDisplayStructure.Barcode);
                line1 = line1.Replace("<ITEMNAME>", vfdDisplayStructure.ItemName);
                line1 = line1.Replace("<SHORTNAME>", vfdDisplayStructure.ShortName);
                line1 = line1.Replace("<CAT1>", vfdDisplayStructure.Cat1);
                line1 = line1.Replace("<CAT2>", vfdDisplayStructure.Cat2);
                line1 = line1.Replace("<CAT3>", vfdDisplayStructure.Cat3);
                line1 = line1.Replace("<CAT4>", vfdDisplayStructure.Cat4);
                line1 = line1.Replace("<CAT5>", vfdDisplayStructure.Cat5);
                line1 = line1.Replace("<CAT6>", vfdDisplayStructure.Cat6);
                line1 = line1.Replace("<ITEMPRICE>", vfdDisplayStructure.ItemPrice);
                line1 = line1.Replace("<ITEMQTY>", vfdDisplayStructure.ItemQty);
                line1 = line1.Replace("<ITEMDISCOUNT>", vfdDisplayStructure.ItemDiscount);
                line1 = line1.Replace("<ITEMNETAMT>", vfdDisplayStructure.ItemNetAmt);
                line1 = line1.Replace("<BILLTOTQTY>", vfdDisplayStructure.BillTotQty);
                line1 = line1.Replace("<BILLTOTDISCOUNT>", vfdDisplayStructure.BillTotDiscount);
                line1 = line1.Replace("<BILLTOTTENDER>", vfdDisplayStructure.BillTotalTender);
                line1 = line1.Replace("<BILLCHANGE>", vfdDisplayStructure.BillChange);
                line1 = line1.Replace("<BILLNETPAYABLE>", vfdDisplayStructure.BillNetPayable);
                line1 = line1.Replace("<CUSTOMERNAME>", vfdDisplayStructure.CustomerName);


                // line2
                line2 = line2.Replace("<DIVISION>", vfdDisplayStructure.Division);
                // line2 gets the same substitutions as line1, using the same computed values.
                line2 = line2.Replace("<SECTION>", vfdDisplayStructure.Section);
                line2 = line2.Replace("<DEPARTMENT>", vfdDisplayStructure.Department);
                line2 = line2.Replace("<ARTICLE>", vfdDisplayStructure.Article);
                line2 = line2.Replace("<BARCODE>", vfdDisplayStructure.Barcode);
                line2 = line2.Replace("<ITEMNAME>", vfdDisplayStructure.ItemName);
                line2 = line2.Replace("<SHORTNAME>", vfdDisplayStructure.ShortName);
                line2 = line2.Replace("<CAT1>", vfdDisplayStructure.Cat1);
                line2 = line2.Replace("<CAT2>", vfdDisplayStructure.Cat2);
                line2 = line2.Replace("<CAT3>", vfdDisplayStructure.Cat3);
                line2 = line2.Replace("<CAT4>", vfdDisplayStructure.Cat4);
                line2 = line2.Replace("<CAT5>", vfdDisplayStructure.Cat5);
                line2 = line2.Replace("<CAT6>", vfdDisplayStructure.Cat6);
                line2 = line2.Replace("<ITEMPRICE>", vfdDisplayStructure.ItemPrice);
                line2 = line2.Replace("<ITEMQTY>", vfdDisplayStructure.ItemQty);
                line2 = line2.Replace("<ITEMDISCOUNT>", vfdDisplayStructure.ItemDiscount);
                line2 = line2.Replace("<ITEMNETAMT>", vfdDisplayStructure.ItemNetAmt);
                line2 = line2.Replace("<BILLTOTQTY>", vfdDisplayStructure.BillTotQty);
                line2 = line2.Replace("<BILLTOTDISCOUNT>", vfdDisplayStructure.BillTotDiscount);
                line2 = line2.Replace("<BILLTOTTENDER>", vfdDisplayStructure.BillTotalTender);
                line2 = line2.Replace("<BILLCHANGE>", vfdDisplayStructure.BillChange);
                line2 = line2.Replace("<BILLNETPAYABLE>", vfdDisplayStructure.BillNetPayable);
                line2 = line2.Replace("<CUSTOMERNAME>", vfdDisplayStructure.CustomerName);

            }
        }


        /// <summary>
        /// Fits s to exactly length characters: longer strings are cut, shorter ones are padded
        /// with trailing spaces, and equal ones are returned as is. A length of 0 yields an empty
        /// string, and a negative length makes Substring throw ArgumentOutOfRangeException.
        /// </summary>
        private string SubstringOrPadRight(string s, int length)
        {
            // Null or empty input returns an empty string rather than length spaces, so an empty
            // sample value leaves no gap in the line.
            if (String.IsNullOrEmpty(s))
                return "";
            else if (s.Length < length)
                return s.PadRight(length);
            else if (s.Length > length)
                return s.Substring(0, length);
            else if (s.Length == length)
                return s;
            else
                return "";
        }
        #endregion
    }

}
