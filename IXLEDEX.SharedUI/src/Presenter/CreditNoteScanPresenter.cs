/*
 * Drives a credit-note scan dialog. The user types or scans a credit note number, picks Local or
 * Global with two radio buttons, and the presenter shows the note's date, amount, reference bill,
 * type and customer name. Pressing Return loads and displays the note and marks the text as
 * scanned. OK reuses that note, or fetches it again if the text changed since, then copies its id,
 * number, global flag and encrypted OTP into public properties and closes the form. A lookup list
 * fills the same properties from the picked row. It opens from the button, on load, or when a
 * typed number matches several local notes.
 */
using System;
using System.Collections.Generic;


using VeldeBex;
using VeldeBex.Types;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.CompositeUI;
using VeldeBex.Windows.Forms.Lookup;
using Common.DataSync.Business;

using IXLEDEX.SharedBusiness.Business;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

using System.Data;

namespace IXLEDEX.SharedUI.Presenter
{
    /// <summary>
    /// Callers read the result properties after the hosting form closes. Only Cancel sets the
    /// form's DialogResult.
    /// </summary>
    public class CreditNoteScanPresenter : PresenterBase
    {
        /// <summary>
        /// Same object as the base UI property, held with its concrete type so the handlers can
        /// reach its controls.
        /// </summary>
        private xctlCreditNoteScan _ui;
        private RedeemCreditNoteModel _creditNoteModel = null;
        /// <summary>
        /// Set just before a lookup that Return or OK starts when the typed number matches several
        /// local notes, so LookupCreditNotes filters by that number. Both handlers reset it in
        /// finally.
        /// </summary>
        private bool _isLookupCalledFromScanningUI = false;

        /// <summary>
        /// Local note loaded by the last Return press or by OK. Each Return press clears it first,
        /// so OK never copies an older note.
        /// </summary>
        private CreditNoteInfo _loadedCreditNote;

        /// <summary>
        /// Global note data from the web fetch or from a lookup pick. The note is read from row 0
        /// of table 0.
        /// </summary>
        private DataSet dstGlobalCreditNote;
        /// <summary>
        /// True after Return was pressed on the current text. Any text change sets it back to
        /// false, so OK then fetches the note itself.
        /// </summary>
        private bool _CNNoteScanned = false;


        /// <summary>
        /// Whether global credit notes may be used here. It decides the state of the Global radio
        /// and the list button.
        /// </summary>
        private bool _isGlobalIssueReceive;
        private bool _isListSearchEnabled = false;
        private string _customerId;
        /// <summary>
        /// Tells the list button which kind of list to open. The radio handlers and
        /// SetIssueReceiveControlState set it.
        /// </summary>
        private bool _isGlobalCreditNote = false;

        private SourceBillType _billType;



        /// <summary>
        /// Builds the view and model and wires the handlers. The radio and list-button state is set
        /// later, in the Load handler.
        /// </summary>
        public CreditNoteScanPresenter(SourceBillType typeOfBill, bool isGlobalIssueReceive, bool isListSearchEnabled, string customerId)
        {
            UI = new xctlCreditNoteScan();
            _ui = (xctlCreditNoteScan)UI;

            _creditNoteModel = new RedeemCreditNoteModel(typeOfBill);
            _isGlobalIssueReceive = isGlobalIssueReceive;

            _customerId = customerId;
            _isListSearchEnabled = isListSearchEnabled;

            _billType = typeOfBill;

            _ui.txtCreditNoteNo.KeyDown += new System.Windows.Forms.KeyEventHandler(txtCreditNoteNo_KeyDown);
            _ui.txtCreditNoteNo.Enter += new System.EventHandler(txtCreditNoteNo_Enter);
            _ui.txtCreditNoteNo.TextChanged += new System.EventHandler(txtCreditNoteNo_TextChanged);

            _ui.btnOK.Click += new EventHandler(btnOK_Click);
            _ui.btnCancel.Click += new EventHandler(btnCancel_Click);
            _ui.KeyDown += new System.Windows.Forms.KeyEventHandler(_ui_KeyDown);
            _ui.btnCreditNotes.Click += new EventHandler(btnCreditNotes_Click);
            _ui.radGlobal.CheckedChanged += new System.EventHandler(radGlobal_CheckedChanged);
            _ui.radLocal.CheckedChanged += new System.EventHandler(radLocal_CheckedChanged);
            _ui.Load += new EventHandler(_ui_Load);
        }


        public int SelectedCreditNoteId { get; private set; }

        public string SelectedCreditNoteNo { get; private set; }

        public string SelectedGlobalCreditNoteId { get; private set; }

        /// <summary>
        /// Passed to the model when fetching a note by number and to the global validity check. The
        /// constructor's customer id is kept apart: it filters the lookup lists and the load after
        /// a local pick.
        /// </summary>
        public string CustomerIdFilter { get; set; }

        public int AllowGlobalIssueReceive { get; set; }

        /// <summary>
        /// Used to pass POSBillCN details to Return Presenter
        /// </summary>
        public DataSet GlobalPOSBillCN { get; private set; }

        public bool ShowCNList { get; private set; }

        /// <summary>
        /// For local notes this comes from the note's own flag; every global path sets it to true.
        /// </summary>
        public bool IsSelectedCNGlobal { get; private set; }


        /// <summary>
        /// The encrypted OTP code of the selected credit note
        /// </summary>
        public string EncryptedOTP { set; get; }

        /// <summary>
        /// Runs SetIssueReceiveControlState, which may open the lookup list straight away.
        /// </summary>
        private void _ui_Load(object sender, EventArgs e)
        {
            SetIssueReceiveControlState();
        }


        /// <summary>
        /// On Return, clears earlier results and fills the display boxes from the note found for
        /// the typed number.
        /// </summary>
        private void txtCreditNoteNo_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == System.Windows.Forms.Keys.Return)
                {

                    // Set before the checks below, so even an empty or failed scan makes OK skip
                    // its own fetch until the text changes.
                    _CNNoteScanned = true;
                    _loadedCreditNote = null;
                    dstGlobalCreditNote = null;
                    ClearUI();

                    // An empty box only clears the display; nothing is fetched.
                    if (String.IsNullOrEmpty(_ui.txtCreditNoteNo.Text))
                        return;

                    // Only the Local radio is tested; any other state, including neither radio
                    // checked, counts as Global.
                    string CNNoteScanType = String.Empty;
                    if (_ui.radLocal.Checked)
                        CNNoteScanType = "Local";
                    else
                        CNNoteScanType = "Global";


                    if (CNNoteScanType.ToUpper() == "LOCAL")
                    {
                        // This query only counts the matches for the number. The note itself is
                        // fetched separately below, with the customer filter and bill type.
                        DataSet dstCreditNoteList = _creditNoteModel.GetCreditNotes_Local(_ui.txtCreditNoteNo.Text);
                        if (dstCreditNoteList.Tables[0].Rows.Count == 0)
                        {
                            WindowsHelper.ShowMessage("Invalid Credit Note.", System.Windows.Forms.MessageBoxIcon.Error);
                            return;
                        }

                        // Several local notes share this number, for example two matches, so the
                        // lookup opens listing just those. The flag above makes LookupCreditNotes
                        // add the number to its filter.
                        if (dstCreditNoteList.Tables[0].Rows.Count > 1)
                        {
                            _isLookupCalledFromScanningUI = true;
                            this.LookupCreditNotes(false);
                        }
                        else if (dstCreditNoteList.Tables[0].Rows.Count > 0)
                        {
                            // A null result leaves the boxes cleared and shows no message.
                            _loadedCreditNote = _creditNoteModel.GetCreditNoteForRedeem_Local(_ui.txtCreditNoteNo.Text, CustomerIdFilter, _billType);

                            if (_loadedCreditNote == null)
                                return;


                            _ui.txtCreditNoteDate.Text = DBValueToCLRConverter.ToString(_loadedCreditNote.CNDate, "");
                            _ui.txtAmount.Text = DBValueToCLRConverter.ToString(_loadedCreditNote.Amount, "");
                            _ui.txtRefBillNo.Text = DBValueToCLRConverter.ToString(_loadedCreditNote.CNIBillNo, "");
                            _ui.txtType.Text = DBValueToCLRConverter.ToString(_loadedCreditNote.CNIBillType, "");
                            _ui.txtName.Text = DBValueToCLRConverter.ToString(_loadedCreditNote.CustomerName, "");

                            // Set at scan time as well; OK sets both again from the same note.
                            IsSelectedCNGlobal = _loadedCreditNote.IsGlobalCN;

                            EncryptedOTP = _loadedCreditNote.EncryptedOTP;

                        }

                    }
                    else if (CNNoteScanType.ToUpper() == "GLOBAL")
                    {

                        string failReason = string.Empty;
                        // Global notes need the web database. If it can't be reached, the reason
                        // is shown and nothing is fetched.
                        if(!SessionManager.ValidateWebDBConnection(out failReason))
                        {
                            WindowsHelper.ShowMessage(failReason, System.Windows.Forms.MessageBoxIcon.Error);
                            return;
                        }

                        string errMsg = string.Empty;

                        dstGlobalCreditNote = _creditNoteModel.GetCreditNoteForRedeem_Web(_ui.txtCreditNoteNo.Text, CustomerIdFilter, ref errMsg);

                        // Any error text from the model is replaced by a generic message here. OK,
                        // by contrast, shows the model's own text.
                        if (!String.IsNullOrEmpty(errMsg))
                        {
                            WindowsHelper.ShowMessage("Invalid Credit Note.", System.Windows.Forms.MessageBoxIcon.Error);
                            return;
                        }

                        // A null DataSet with no error text ends without a message.
                        if (dstGlobalCreditNote == null)
                            return;

                        if (dstGlobalCreditNote.Tables[0].Rows.Count == 0)
                        {
                            WindowsHelper.ShowMessage("Invalid Credit Note.", System.Windows.Forms.MessageBoxIcon.Error);
                            return;
                        }

                        // For global notes, the reference-bill box is filled from the
                        // GlobalPOSBillCNNo column.
                        _ui.txtCreditNoteDate.Text = DBValueToCLRConverter.ToString(dstGlobalCreditNote.Tables[0].Rows[0]["CNDate"], "");
                        _ui.txtAmount.Text = DBValueToCLRConverter.ToString(dstGlobalCreditNote.Tables[0].Rows[0]["Amount"], "");
                        _ui.txtRefBillNo.Text = DBValueToCLRConverter.ToString(dstGlobalCreditNote.Tables[0].Rows[0]["GlobalPOSBillCNNo"], "");
                        _ui.txtType.Text = DBValueToCLRConverter.ToString(dstGlobalCreditNote.Tables[0].Rows[0]["CNIBillType"], "");
                        _ui.txtName.Text = DBValueToCLRConverter.ToString(dstGlobalCreditNote.Tables[0].Rows[0]["CustomerName"], "");

                        IsSelectedCNGlobal = true;

                        // The OTP column is stored as read; nothing is decoded here.
                        EncryptedOTP = DBValueToCLRConverter.ToString(dstGlobalCreditNote.Tables[0].Rows[0]["OTPCode"], "");

                    }

                    // Focus moves to OK, so a second Return press confirms the note.
                    _ui.btnOK.Focus();
                }
            }
            catch (Exception ex)
            {
                // The text is selected so the user can retype at once. The exception policy then
                // decides whether to rethrow.
                _ui.txtCreditNoteNo.SelectAll();
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
            finally
            {
                // Reset here so a later lookup from the list button is not filtered by the typed
                // number.
                _isLookupCalledFromScanningUI = false;
            }
        }

        /// <summary>
        /// The only handler that sets DialogResult; every other path closes the form without it.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                ShowCNList = false;
                _ui.FindForm().DialogResult = System.Windows.Forms.DialogResult.Cancel;
                _ui.FindForm().Close();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        /// <summary>
        /// Copies the current note into the public results and closes the form. On any failure the
        /// form stays open with the number selected.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                ShowCNList = false;

                string CNNoteScanType = String.Empty;
                if (_ui.radLocal.Checked)
                    CNNoteScanType = "Local";
                else
                    CNNoteScanType = "Global";


                DataSet dstCreditNoteList = null;

                if (CNNoteScanType.ToUpper() == "LOCAL")
                {
                    // The text changed since the last Return press, or no scan was done. The note
                    // is fetched here the same way the Return handler does it, but the display
                    // boxes are not filled.
                    if (_CNNoteScanned == false)
                    {
                        dstCreditNoteList = _creditNoteModel.GetCreditNotes_Local(_ui.txtCreditNoteNo.Text);
                        // With no match, the handler returns without a message and the form stays
                        // open.
                        if (dstCreditNoteList.Tables[0].Rows.Count == 0)
                            return;
                        else if (dstCreditNoteList.Tables[0].Rows.Count > 1)
                        {
                            // LookupCreditNotes closes the form before returning and may set
                            // _loadedCreditNote from the pick; the block below then copies it.
                            _isLookupCalledFromScanningUI = true;
                            this.LookupCreditNotes(false);
                        }
                        else if (dstCreditNoteList.Tables[0].Rows.Count > 0)
                            _loadedCreditNote = _creditNoteModel.GetCreditNoteForRedeem_Local(_ui.txtCreditNoteNo.Text, CustomerIdFilter, _billType);
                    }

                    // After a scan, this is the note loaded by the Return press. The id uses 0 as
                    // the fallback value.
                    if (_loadedCreditNote != null)
                    {
                        SelectedCreditNoteId = DBValueToCLRConverter.ToInt(_loadedCreditNote.POSBillCNId, 0);
                        SelectedCreditNoteNo = _loadedCreditNote.CNNo;
                        IsSelectedCNGlobal = _loadedCreditNote.IsGlobalCN;


                        EncryptedOTP = _loadedCreditNote.EncryptedOTP;


                    }
                    else
                    {
                        // Reached whenever no note is loaded, including after a scan that found
                        // nothing.
                        WindowsHelper.ShowMessage("Invalid credit note.", System.Windows.Forms.MessageBoxIcon.Error);
                        _ui.txtCreditNoteNo.Focus();
                        _ui.txtCreditNoteNo.SelectAll();
                        return;
                    }

                }
                // A separate if rather than else. The Local branch runs only when Local is
                // checked, so this test is then false and at most one branch runs.
                if (CNNoteScanType.ToUpper() == "GLOBAL")
                {

                    string errMsg = string.Empty;

                    // Unlike the Return path, this fetch keeps errMsg so the model's own message
                    // can be shown below.
                    if (_CNNoteScanned == false)
                    {
                        string failReason = string.Empty;
                        if (!SessionManager.ValidateWebDBConnection(out failReason))
                        {
                            WindowsHelper.ShowMessage(failReason, System.Windows.Forms.MessageBoxIcon.Error);
                            return;
                        }

                        dstGlobalCreditNote = _creditNoteModel.GetCreditNoteForRedeem_Web(_ui.txtCreditNoteNo.Text, CustomerIdFilter, ref errMsg);

                    }

                    // A scan clears this DataSet first, so it never holds an earlier scan's
                    // result. Only row 0 is read; a DataSet with no rows would throw
                    // and end up in the handler below.
                    if (dstGlobalCreditNote != null)
                    {
                        // The id comes from the GlobalPOSBillCNId column of row 0.
                        SelectedGlobalCreditNoteId = DBValueToCLRConverter.ToString(dstGlobalCreditNote.Tables[0].Rows[0]["GlobalPOSBillCNId"], "");

                        //Used to pass POSBillCN details to Return Presenter
                        GlobalPOSBillCN = dstGlobalCreditNote;

                        IsSelectedCNGlobal = true;

                        EncryptedOTP = DBValueToCLRConverter.ToString(dstGlobalCreditNote.Tables[0].Rows[0]["OTPCode"], "");

                    }
                    else
                    {
                        // After a scan, errMsg is still empty here, so a failed scan leads to no
                        // second message.
                        if (!string.IsNullOrEmpty(errMsg))
                            WindowsHelper.ShowMessage(errMsg, System.Windows.Forms.MessageBoxIcon.Error);
                        _ui.txtCreditNoteNo.Focus();
                        _ui.txtCreditNoteNo.SelectAll();
                        return;
                    }

                }
                // Either branch gets here only after storing its results.
                _ui.FindForm().Close();

            }
            catch (Exception ex)
            {
                // Leaves the number selected for retyping before the exception policy runs.
                _ui.txtCreditNoteNo.Focus();
                _ui.txtCreditNoteNo.SelectAll();
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
            finally
            {
                _isLookupCalledFromScanningUI = false;
            }
        }

        /// <summary>
        /// Escape closes the form; this handler sets no result property or DialogResult.
        /// </summary>
        private void _ui_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Escape)
                _ui.FindForm().Close();
        }

        private void txtCreditNoteNo_Enter(object sender, EventArgs e)
        {
            _ui.txtCreditNoteNo.SelectAll();
        }

        /// <summary>
        /// Any edit makes OK ignore the earlier scan.
        /// </summary>
        private void txtCreditNoteNo_TextChanged(object sender, EventArgs e)
        {
            _CNNoteScanned = false;
        }

        /// <summary>
        /// The kind of list follows _isGlobalCreditNote as last set by the radios or on load. The
        /// scan flag is false here, so the list is filtered by customer and not by number.
        /// </summary>
        private void btnCreditNotes_Click(object sender, EventArgs e)
        {
            LookupCreditNotes(_isGlobalCreditNote);
        }

        /// <summary>
        /// Empties only the display boxes; the loaded notes and result properties are left
        /// untouched.
        /// </summary>
        private void ClearUI()
        {
            _ui.txtCreditNoteDate.Text = "";
            _ui.txtAmount.Text = "";
            _ui.txtRefBillNo.Text = "";
            _ui.txtType.Text = "";
            _ui.txtName.Text = "";
        }

        #region GLOBAL ISSUE RECEIVE

        /// <summary>
        /// With Local checked, the list button targets local notes and is enabled only when list
        /// search is on. With Global checked, the button targets global notes only if global
        /// issue/receive is allowed, and it is enabled only if list search is also on.
        /// </summary>
        private void radLocal_CheckedChanged(object sender, EventArgs e)
        {
            if (_ui.radLocal.Checked)
            {
                if (_isListSearchEnabled)
                {
                    _ui.btnCreditNotes.Enabled = true;
                    _ui.btnCreditNotes.Text = "&Local Credit Notes";
                    _isGlobalCreditNote = false;
                }
                else
                {
                    _ui.btnCreditNotes.Enabled = false;
                    _ui.btnCreditNotes.Text = "&Local Credit Notes";
                    _isGlobalCreditNote = false;
                }
            }
            else
            {
                if (_isGlobalIssueReceive)
                {
                    if (_isListSearchEnabled)
                    {
                        _ui.btnCreditNotes.Enabled = true;
                        _ui.btnCreditNotes.Text = "&Global Credit Notes";
                        _isGlobalCreditNote = true;
                    }
                    else
                    {
                        _ui.btnCreditNotes.Enabled = false;
                        _ui.btnCreditNotes.Text = "&Global Credit Notes";
                        _isGlobalCreditNote = true;
                    }
                }
                else
                {
                    // Global is checked but global issue/receive is not allowed, so the button is
                    // disabled and the flag stays false.
                    _ui.btnCreditNotes.Enabled = false;
                    _ui.btnCreditNotes.Text = "&Global Credit Notes";
                    _isGlobalCreditNote = false;
                }
            }
        }

        /// <summary>
        /// Switching radios fires both handlers, and this one sets the same state as the Local
        /// handler in most cases. With global allowed but list search off, it changes nothing and
        /// leaves what radLocal_CheckedChanged set.
        /// </summary>
        private void radGlobal_CheckedChanged(object sender, EventArgs e)
        {
            if (_ui.radLocal.Checked)
            {
                if (_isListSearchEnabled)
                {
                    _ui.btnCreditNotes.Enabled = true;
                    _ui.btnCreditNotes.Text = "&Local Credit Notes";
                    _isGlobalCreditNote = false;
                }
                else
                {
                    _ui.btnCreditNotes.Enabled = false;
                    _ui.btnCreditNotes.Text = "&Local Credit Notes";
                    _isGlobalCreditNote = false;
                }
            }
            else
            {
                if (_isGlobalIssueReceive)
                {
                    if (_isListSearchEnabled)
                    {
                        _ui.btnCreditNotes.Enabled = true;
                        _ui.btnCreditNotes.Text = "&Global Credit Notes";
                        _isGlobalCreditNote = true;
                    }
                }
                else
                {
                    _ui.btnCreditNotes.Enabled = false;
                    _ui.btnCreditNotes.Text = "&Global Credit Notes";
                    _isGlobalCreditNote = false;
                }
            }
        }
        #endregion
        /// <summary>
        /// Opens a single-select credit-note lookup and stores the pick in the result properties.
        /// It closes the form in every case except the two early returns when a global list has no
        /// customer id.
        /// </summary>
        public void LookupCreditNotes(bool IsGlobalCreditNote)
        {
            CreditNoteLookupReader lookupReader = null;

            // Single quotes are doubled because these values go inside quotes in the filter text;
            // for example, AB'1 becomes AB''1.
            string safeCustomerId = _customerId == null ? null : _customerId.Replace("'", "''");
            string safeCreditNoteNo = _ui.txtCreditNoteNo.Text.Replace("'", "''");

            // Opened from the list button or on load, the list is filtered by customer only.
            // Opened from a scan, the local filter also requires CNNo to equal the typed number.
            if (_isLookupCalledFromScanningUI == false)
            {
                if (IsGlobalCreditNote == false)
                {
                    // Without a customer id no filter is passed. With one, notes that have no
                    // customer are included too.
                    if (String.IsNullOrEmpty(_customerId))
                        lookupReader = new CreditNoteLookupReader(null, _billType, IsGlobalCreditNote);
                    else
                        lookupReader = new CreditNoteLookupReader("(CustomerId is null or CustomerId = '" + safeCustomerId + "')", _billType, IsGlobalCreditNote);
                }
                else
                {
                    // Global lists need a customer id; without one, a message is shown and the
                    // form stays open.
                    if (String.IsNullOrEmpty(_customerId))
                    {
                        WindowsHelper.ShowMessage("List of global credit notes can only be displayed if any customer is tagged to the bill.", System.Windows.Forms.MessageBoxIcon.Error);
                        return;
                    }
                    else
                        lookupReader = new CreditNoteLookupReader("(CustomerId = '" + safeCustomerId + "')", _billType, IsGlobalCreditNote);
                }
            }
            else
            {
                if (IsGlobalCreditNote == false)
                {
                    if (String.IsNullOrEmpty(_customerId))
                        lookupReader = new CreditNoteLookupReader(string.Format("CNNo = '{0}'", safeCreditNoteNo), _billType, IsGlobalCreditNote);
                    else
                        lookupReader = new CreditNoteLookupReader("(CustomerId is null or CustomerId = '" + safeCustomerId + "') and " + string.Format("CNNo = '{0}'", safeCreditNoteNo), _billType, IsGlobalCreditNote);
                }
                else
                {
                    if (String.IsNullOrEmpty(_customerId))
                    {
                        WindowsHelper.ShowMessage("List of global credit notes can only be displayed if any customer is tagged to the bill.", System.Windows.Forms.MessageBoxIcon.Error);
                        return;
                    }
                    else
                        lookupReader = new CreditNoteLookupReader("(CustomerId = '" + safeCustomerId + "')", _billType, IsGlobalCreditNote);
                }

            }

            LookupManager lookup = new LookupManager();
            lookup.Show(lookupReader, LookupSelectionModes.Single);

            // Dismissing the lookup without a pick closes this form too and leaves the results as
            // they were.
            if (lookup.GetSelection().Length == 0)
            {
                _ui.FindForm().Close();
                return;
            }

            // Single selection mode is used, so only the first row is read.
            DataRow row = lookup.GetSelection()[0];


            if (IsGlobalCreditNote == false)
            {
                // The row's id and number are stored first, then replaced or reset once the full
                // note is loaded.
                SelectedCreditNoteId = DBValueToCLRConverter.ToInt(row["POSBillCNID"], 0);
                SelectedCreditNoteNo = DBValueToCLRConverter.ToString(row["CNNo"], "");
                // A row whose id converts to 0 keeps these row values and skips the load.
                if (SelectedCreditNoteId > 0)
                {
                    _loadedCreditNote = null;
                    try
                    {
                        // Loads by id with the constructor's customer id, not CustomerIdFilter.
                        _loadedCreditNote = _creditNoteModel.GetCreditNoteForRedeem_Local(SelectedCreditNoteId, _customerId, _billType);
                    }
                    catch (Exception aex)
                    {
                        // A load failure is logged and shown and the results are reset; the form
                        // still closes below.
                        Logger.LogToFile("Invalid credit note." + aex.Message);

                        WindowsHelper.ShowMessage("Invalid credit note.", System.Windows.Forms.MessageBoxIcon.Error);

                        SelectedCreditNoteId = 0;
                        SelectedCreditNoteNo = null;
                    }

                    // _loadedCreditNote is cleared before the load above, so after a failed
                    // load this block never copies a note loaded earlier.
                    if (_loadedCreditNote != null)
                    {
                        SelectedCreditNoteId = DBValueToCLRConverter.ToInt(_loadedCreditNote.POSBillCNId, 0);
                        SelectedCreditNoteNo = _loadedCreditNote.CNNo;
                        IsSelectedCNGlobal = _loadedCreditNote.IsGlobalCN;


                        EncryptedOTP = _loadedCreditNote.EncryptedOTP;


                    }
                    else
                    {
                        SelectedCreditNoteId = 0;
                        SelectedCreditNoteNo = null;
                    }


                }
            }
            else
            {
                // These row values are read only for the model's redeem check. The dates fall back
                // to the current time.
                string CNNo = DBValueToCLRConverter.ToString(row["CNNo"], "");
                string CustomerID = DBValueToCLRConverter.ToString(row["CustomerId"], "");
                decimal? CNAmount = DBValueToCLRConverter.ToNullableDecimal(row["CNRAdjAmount"]);
                string CNIBillType = DBValueToCLRConverter.ToString(row["CNIBillType"], "");
                DateTime CNDate = DBValueToCLRConverter.ToDateTime(row["CNDate"], DateTime.Now);
                bool IsLocked = DBValueToCLRConverter.ToBoolean(row["IsLocked"]);
                bool IsVoid = DBValueToCLRConverter.ToBoolean(row["IsVoid"]);
                string LockedBy = DBValueToCLRConverter.ToString(row["LockedBy"], "");
                DateTime LockedOn = DBValueToCLRConverter.ToDateTime(row["LockedOn"], DateTime.Now);

                // If the check fails, nothing is stored, but the form still closes below.
                if (_creditNoteModel.IsGlobalCreditNoteValid(CNNo, CNDate, CNAmount, CustomerID, CustomerIdFilter, CNIBillType, IsVoid, IsLocked, LockedBy, LockedOn))
                {
                    SelectedCreditNoteNo = DBValueToCLRConverter.ToString(row["CNNo"], "");
                    SelectedGlobalCreditNoteId = DBValueToCLRConverter.ToString(row["POSBillCNID"], "");
                    IsSelectedCNGlobal = true;

                    DataTable dt = new DataTable();
                    dstGlobalCreditNote = new DataSet();
                    // Copies the lookup's rows whose POSBillCNID matches the pick into a new
                    // one-table DataSet, replacing the empty table created above.
                    dt = lookupReader.dstGlobalCRNotes.Tables[0].Select("POSBillCNID = '" + this.SelectedGlobalCreditNoteId + "'").CopyToDataTable();
                    dstGlobalCreditNote.Tables.Add(dt);

                    //Used to pass POSBillCN details to Return Presenter
                    GlobalPOSBillCN = dstGlobalCreditNote;

                    EncryptedOTP = DBValueToCLRConverter.ToString(row["OTPCode"], "");
                }
            }

            _ui.FindForm().Close();
        }

        // this is to be called to restore last state
        private void SetIssueReceiveControlState()
        {


            // The mode is trimmed and upper-cased before the comparison, so " o " counts as "O".
            string strModeOfOperation = _creditNoteModel.GetModeOfOperation();

            // Mode O allows local notes only. The global panel is disabled and, with list search
            // on, the local list opens at once.
            if (strModeOfOperation.ToUpper().Trim() == "O")
            {
                _ui.radLocal.Select();
                _ui.pnlGlobalIssueReceive.Enabled = false;

                if (_isListSearchEnabled)
                {
                    _ui.btnCreditNotes.Enabled = true;
                    LookupCreditNotes(false);
                }
                else
                    _ui.btnCreditNotes.Enabled = false;
            }
            else
            {
                // Global issue/receive is not allowed, so Local is selected. Without list search,
                // the Global radio is disabled as well.
                if (!_isGlobalIssueReceive)
                {
                    _ui.radLocal.Select();
                    if (_isListSearchEnabled)
                    {
                        _ui.btnCreditNotes.Enabled = true;
                        LookupCreditNotes(false);
                    }
                    else
                    {
                        _ui.radGlobal.Enabled = false;
                        _ui.btnCreditNotes.Enabled = false;
                    }
                }
                else
                {
                    // Reads the radio state after the select and sets the list button to match.
                    // Unlike the branches above, this one never opens the list on load.
                    _ui.radGlobal.Select();
                    if (_ui.radLocal.Checked)
                    {
                        if (_isListSearchEnabled)
                        {
                            _ui.btnCreditNotes.Enabled = true;
                            _ui.btnCreditNotes.Text = "&Local Credit Notes";
                            _isGlobalCreditNote = false;
                        }
                        else
                        {
                            _ui.btnCreditNotes.Enabled = false;
                            _ui.btnCreditNotes.Text = "&Local Credit Notes";
                            _isGlobalCreditNote = false;
                        }
                    }
                    else
                    {
                        if (_isListSearchEnabled)
                        {
                            _ui.btnCreditNotes.Enabled = true;
                            _ui.btnCreditNotes.Text = "&Global Credit Notes";
                            _isGlobalCreditNote = true;
                        }
                        else
                        {
                            _ui.btnCreditNotes.Enabled = false;
                            _ui.btnCreditNotes.Text = "&Global Credit Notes";
                            _isGlobalCreditNote = true;
                        }
                    }
                }
            }
        }
    }
}
