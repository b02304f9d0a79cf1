/*
 * Runs an editor control for user-defined fields. It can show up to 10 string fields, 5 integer
 * fields and 5 date fields, but only those the model reports as visible, each with its prompt, a
 * "*" mark when mandatory, and list choices. A caller must use one of the two load methods: the
 * model loads configuration and values, ShowConfiguredUDFs hides every control and reveals the
 * configured ones, the binding source is pointed at this presenter, and SetControlValues fills
 * each editor with its current value or its default. As focus leaves an editor, input masks and
 * mandatory entries are checked. OK copies the editors into the model, runs the model's
 * validation, then either marks the failing editors or closes the form. The default fields and the
 * column-name field are shared scratch state that every pass overwrites.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraEditors;
using VeldeBex.Windows.Forms.CompositeUI;
using IXLEDEX.SharedUI;
using System.Data;
using System.Windows.Forms;
using IXLEDEX.SharedBusiness.Business;
using VeldeBex.Core;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using System.Linq;
using VeldeBex;
using VeldeBex.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

namespace IXLEDEX.SharedUI.Presenter
{
    /// <summary>
    /// Sits between the xctlUDFInformation control and a UDFInformationModel. Every public property
    /// reads or writes the model directly, so a caller sees the model's values through the
    /// presenter after the dialog closes.
    /// </summary>
    public class UDFInformationPresenter : PresenterBase
    {
        #region Fields
        /// <summary>
        /// Typed reference to the control that is also stored in UI, so the designer-generated
        /// editors, labels, tab pages and error provider can be reached without casts.
        /// </summary>
        xctlUDFInformation _ui;
        /// <summary>
        /// Holds the field values, visibility, prompts, defaults, masks, list sources and
        /// validation; every check in this presenter asks it about a field by name, such as
        /// "UDFString3".
        /// </summary>
        private UDFInformationModel _UDFModel;
        /// <summary>
        /// Created empty in the constructor and passed to ShowConfiguredUDFs by both load methods.
        /// </summary>
        private DataTable _dtblConfiguredUDFs;
        /// <summary>
        /// Mask of the string field whose Leave handler ran last; each string Leave handler reads
        /// it fresh from the model.
        /// </summary>
        string inputMask = string.Empty;
        /// <summary>
        /// Name of the field whose Leave handler is running. Each handler sets it before any lookup
        /// because all handlers share this one field.
        /// </summary>
        string configuredsUDFColumnName = string.Empty;
        /// <summary>
        /// Default text of the string field processed most recently. ShowConfiguredUDFs and
        /// SetControlValues both reassign it once per visible string field, and the EditableList
        /// and String branches read it.
        /// </summary>
        string defaultStringValue = string.Empty;
        /// <summary>
        /// Parsed integer default shared by the integer loops of ShowConfiguredUDFs and
        /// SetControlValues.
        /// </summary>
        int? defaultIntValue = null;
        /// <summary>
        /// Parsed date default shared by the date loops of ShowConfiguredUDFs and SetControlValues;
        /// SetControlValues resets it to null when a field has no default.
        /// </summary>
        DateTime? defaultDateValue = null;
        string inputString = string.Empty;
        ToolTip tt;
        #endregion

        #region Public Method
        /// <summary>
        /// Creates the control and model and wires every handler. Handlers are attached with +=, so
        /// each presenter instance owns its own control and its handlers fire once per event.
        /// </summary>
        public UDFInformationPresenter()
        {
            // UI is assigned first and then cast into _ui, so both names refer to the same control
            // instance.
            UI = new xctlUDFInformation();
            _ui = (xctlUDFInformation)UI;
            _UDFModel = new UDFInformationModel();
            // Only this one table is created here; both load methods hand it to
            // ShowConfiguredUDFs.
            _dtblConfiguredUDFs = new DataTable();
         

            #region Event Handler
            // OK and Cancel end the dialog through FindForm, so the control has to be hosted in a
            // form when these buttons are pressed.
            _ui.btnOk.Click += new EventHandler(btnOK_Click);
            _ui.btnCancel.Click += new EventHandler(btnCancel_Click);
            _ui.Load += new EventHandler(xctlUDFInformation_Load);
            // Escape pressed on the control is routed to the Cancel logic.
            _ui.KeyDown += new KeyEventHandler(_ui_KeyDown);

            #region Button Edit Button Click Handler
            // The string editors have buttons; each handler acts only on the Delete kind, so a
            // dropdown button falls through to the editor's own behaviour.
            _ui.txtEditUDF1.ButtonClick += new ButtonPressedEventHandler(TxtEditUDF1_ButtonClick);
            _ui.txtEditUDF2.ButtonClick += new ButtonPressedEventHandler(TxtEditUDF2_ButtonClick);
            _ui.txtEditUDF3.ButtonClick += new ButtonPressedEventHandler(TxtEditUDF3_ButtonClick);
            _ui.txtEditUDF4.ButtonClick += new ButtonPressedEventHandler(TxtEditUDF4_ButtonClick);
            _ui.txtEditUDF5.ButtonClick += new ButtonPressedEventHandler(TxtEditUDF5_ButtonClick);
            _ui.txtEditUDF6.ButtonClick += new ButtonPressedEventHandler(TxtEditUDF6_ButtonClick);
            _ui.txtEditUDF7.ButtonClick += new ButtonPressedEventHandler(TxtEditUDF7_ButtonClick);
            _ui.txtEditUDF8.ButtonClick += new ButtonPressedEventHandler(TxtEditUDF8_ButtonClick);
            _ui.txtEditUDF9.ButtonClick += new ButtonPressedEventHandler(TxtEditUDF9_ButtonClick);
            _ui.txtEditUDF10.ButtonClick += new ButtonPressedEventHandler(TxtEditUDF10_ButtonClick);

            #endregion

            #region Validation Event Handler
            // Each string editor checks its configured input mask when it loses focus.
            _ui.txtEditUDF1.Leave += new EventHandler(TxtEditUDF1_Leave);
            _ui.txtEditUDF2.Leave += new EventHandler(TxtEditUDF2_Leave);
            _ui.txtEditUDF3.Leave +=new EventHandler(TxtEditUDF3_Leave);
            _ui.txtEditUDF4.Leave+=new EventHandler(TxtEditUDF4_Leave);
            _ui.txtEditUDF5.Leave+=new EventHandler(TxtEditUDF5_Leave);
            _ui.txtEditUDF6.Leave+=new EventHandler(TxtEditUDF6_Leave);
            _ui.txtEditUDF7.Leave += new EventHandler(TxtEditUDF7_Leave);
            _ui.txtEditUDF8.Leave += new EventHandler(TxtEditUDF8_Leave);
            _ui.txtEditUDF9.Leave += new EventHandler(TxtEditUDF9_Leave);
            _ui.txtEditUDF10.Leave += new EventHandler(TxtEditUDF10_Leave);

            // Each date editor checks its mandatory flag when it loses focus.
            _ui.txtUDFDate1.Leave += new EventHandler(txtUDFDate1_Leave);
            _ui.txtUDFDate2.Leave += new EventHandler(txtUDFDate2_Leave);
            _ui.txtUDFDate3.Leave += new EventHandler(txtUDFDate3_Leave);
            _ui.txtUDFDate4.Leave += new EventHandler(txtUDFDate4_Leave);
            _ui.txtUDFDate5.Leave += new EventHandler(txtUDFDate5_Leave);

            // Each integer editor checks its mandatory flag when it loses focus.
            _ui.txtUDFInt1.Leave += new EventHandler(txtUDFInt1_Leave);
            _ui.txtUDFInt2.Leave += new EventHandler(txtUDFInt2_Leave);
            _ui.txtUDFInt3.Leave += new EventHandler(txtUDFInt3_Leave);
            _ui.txtUDFInt4.Leave += new EventHandler(txtUDFInt4_Leave);
            _ui.txtUDFInt5.Leave += new EventHandler(txtUDFInt5_Leave);
            #endregion
            #endregion
        }

        #region Property
        /// <summary>
        /// Each string property passes straight through to the model. bsUDFPresenter is bound to
        /// this presenter, so bound editors read and write model values through these properties.
        /// </summary>
        public string UDFString1
        {
            get { return _UDFModel.UDFString1; }
            set { _UDFModel.UDFString1 = value; }
        }

        public string UDFString2
        {
            get { return _UDFModel.UDFString2; }
            set { _UDFModel.UDFString2 = value; }
        }

        public string UDFString3
        {
            get { return _UDFModel.UDFString3; }
            set { _UDFModel.UDFString3 = value; }
        }

        public string UDFString4
        {
            get { return _UDFModel.UDFString4; }
            set { _UDFModel.UDFString4 = value; }
        }

        public string UDFString5
        {
            get { return _UDFModel.UDFString5; }
            set { _UDFModel.UDFString5 = value; }
        }

        public string UDFString6
        {
            get { return _UDFModel.UDFString6; }
            set { _UDFModel.UDFString6 = value; }
        }

        public string UDFString7
        {
            get { return _UDFModel.UDFString7; }
            set { _UDFModel.UDFString7 = value; }
        }

        public string UDFString8
        {
            get { return _UDFModel.UDFString8; }
            set { _UDFModel.UDFString8 = value; }
        }

        public string UDFString9
        {
            get { return _UDFModel.UDFString9; }
            set { _UDFModel.UDFString9 = value; }
        }

        public string UDFString10
        {
            get { return _UDFModel.UDFString10; }
            set { _UDFModel.UDFString10 = value; }
        }

        /// <summary>
        /// Integer values are nullable, and null means no value. btnOK_Click also turns an entry of
        /// 0 into null before storing it.
        /// </summary>
        public int? UDFNum01
        {
            get { return _UDFModel.UDFNum01; }
            set { _UDFModel.UDFNum01 = value; }
        }

        public int? UDFNum02
        {
            get { return _UDFModel.UDFNum02; }
            set { _UDFModel.UDFNum02 = value; }
        }

        public int? UDFNum03
        {
            get { return _UDFModel.UDFNum03; }
            set { _UDFModel.UDFNum03 = value; }
        }

        public int? UDFNum04
        {
            get { return _UDFModel.UDFNum04; }
            set { _UDFModel.UDFNum04 = value; }
        }

        public int? UDFNum05
        {
            get { return _UDFModel.UDFNum05; }
            set { _UDFModel.UDFNum05 = value; }
        }

        /// <summary>
        /// Decimal values only pass through to the model. The decimal editors stay hidden, and
        /// btnOK_Click does not read them, so these properties keep whatever the model loaded.
        /// </summary>
        public decimal? UDFDecimal1
        {
            get { return _UDFModel.UDFDecimal1; }
            set { _UDFModel.UDFDecimal1 = value; }
        }

        public decimal? UDFDecimal2
        {
            get { return _UDFModel.UDFDecimal2; }
            set { _UDFModel.UDFDecimal2 = value; }
        }

        public decimal? UDFDecimal3
        {
            get { return _UDFModel.UDFDecimal3; }
            set { _UDFModel.UDFDecimal3 = value; }
        }

        public decimal? UDFDecimal4
        {
            get { return _UDFModel.UDFDecimal4; }
            set { _UDFModel.UDFDecimal4 = value; }
        }

        public decimal? UDFDecimal5
        {
            get { return _UDFModel.UDFDecimal5; }
            set { _UDFModel.UDFDecimal5 = value; }
        }

        /// <summary>
        /// Date values pass through to the model. SetControlValues shows only the date part, and
        /// btnOK_Click sets a hidden date field to null.
        /// </summary>
        public DateTime? UDFDate01
        {
            get { return _UDFModel.UDFDate01; }
            set { _UDFModel.UDFDate01 = value; }
        }

        public DateTime? UDFDate02
        {
            get { return _UDFModel.UDFDate02; }
            set { _UDFModel.UDFDate02 = value; }
        }

        public DateTime? UDFDate03
        {
            get { return _UDFModel.UDFDate03; }
            set { _UDFModel.UDFDate03 = value; }
        }

        public DateTime? UDFDate04
        {
            get { return _UDFModel.UDFDate04; }
            set { _UDFModel.UDFDate04 = value; }
        }

        public DateTime? UDFDate05
        {
            get { return _UDFModel.UDFDate05; }
            set { _UDFModel.UDFDate05 = value; }
        }
        #endregion

        #region LoadUserDefinedFields
        /// <summary>
        /// Loads the configuration for tableName and takes current values from dictionaries
        /// supplied by the caller, one for each value type. The order matters: ShowConfiguredUDFs
        /// puts defaults into the editors, and SetControlValues then overwrites them with current
        /// values. Running the two the other way round would lose the current values.
        /// </summary>
        public void LoadUserDefinedFields(string tableName,
            Dictionary<string, string> currentStringValues,
            Dictionary<string, int?> currentIntValues,
            Dictionary<string, decimal?> currentDecimalValues,
            Dictionary<string, DateTime?> currentDateTimeValues)
        {
            // The model must be loaded first, because every later step asks it which fields are
            // visible and how they are configured.
            _UDFModel.LoadUserDefinedFields(tableName,
                currentStringValues,
                currentIntValues,
                currentDecimalValues,
                currentDateTimeValues);

            // Resets the layout: every control is hidden, then the fields the model reports as
            // visible are shown with prompts and list items.
            ShowConfiguredUDFs(_dtblConfiguredUDFs);
            // Points the binding source at this presenter, so bound editors go through the
            // pass-through properties to the model.
            _ui.bsUDFPresenter.DataSource = this;

            // Runs last, so that current values replace the defaults that ShowConfiguredUDFs
            // wrote.
            SetControlValues();
        }
        #endregion

        #region LoadUserDefinedFieldsWithValues
        /// <summary>
        /// Same sequence as LoadUserDefinedFields, except that the model fetches the stored values
        /// itself, using the row identified by UDFDataRowIdentifier, instead of taking them from
        /// dictionaries.
        /// </summary>
        public void LoadUserDefinedFieldsWithValues(string tableName,FilterCriteria UDFDataRowIdentifier)
        {
            _UDFModel.LoadUserDefinedFieldsWithValues(tableName,UDFDataRowIdentifier);
            ShowConfiguredUDFs(_dtblConfiguredUDFs);
            _ui.bsUDFPresenter.DataSource = this;
            SetControlValues();
        }
        #endregion

        #region SetControlValues
        /// <summary>
        /// Writes each visible field's current value into its editor and uses the configured
        /// default when there is no current value. Hidden fields are left alone. Example:
        /// UDFString3 is visible, its type is "String", its value is "" and its default is "N/A",
        /// so txtEditUDF3 shows "N/A". With a value of "North" it shows "North".
        /// </summary>
        private void SetControlValues()
        {
            string ConfiguredUDFName = string.Empty;

            #region String values

            // Builds the names "UDFString1" to "UDFString10", which match the model's field names
            // and the keys used by the lookup methods.
            for (int i = 1; i <= 10; i++)
            {
                ConfiguredUDFName = "UDFString" + i.ToString();
                if (_UDFModel.IsVisible(ConfiguredUDFName))
                {
                    defaultStringValue = _UDFModel.GetDefaultValues(ConfiguredUDFName);
                    // A FixedList field gets its current value even when that value is empty. Its
                    // choices are limited to the list, so no default is put in.
                    if (_UDFModel.GetDataType(ConfiguredUDFName) == "FixedList")
                    {
                        if (ConfiguredUDFName == "UDFString1") GetStringUDFValueControl(ConfiguredUDFName).Text = this.UDFString1;
                        if (ConfiguredUDFName == "UDFString2") GetStringUDFValueControl(ConfiguredUDFName).Text = this.UDFString2;
                        if (ConfiguredUDFName == "UDFString3") GetStringUDFValueControl(ConfiguredUDFName).Text = this.UDFString3;
                        if (ConfiguredUDFName == "UDFString4") GetStringUDFValueControl(ConfiguredUDFName).Text = this.UDFString4;
                        if (ConfiguredUDFName == "UDFString5") GetStringUDFValueControl(ConfiguredUDFName).Text = this.UDFString5;
                        if (ConfiguredUDFName == "UDFString6") GetStringUDFValueControl(ConfiguredUDFName).Text = this.UDFString6;
                        if (ConfiguredUDFName == "UDFString7") GetStringUDFValueControl(ConfiguredUDFName).Text = this.UDFString7;
                        if (ConfiguredUDFName == "UDFString8") GetStringUDFValueControl(ConfiguredUDFName).Text = this.UDFString8;
                        if (ConfiguredUDFName == "UDFString9") GetStringUDFValueControl(ConfiguredUDFName).Text = this.UDFString9;
                        if (ConfiguredUDFName == "UDFString10") GetStringUDFValueControl(ConfiguredUDFName).Text = this.UDFString10;
                    }
                    else
                    {
                        // Only a value exactly equal to string.Empty falls back to the default.
                        // Any other value, null included, is written as it is.
                        if (ConfiguredUDFName == "UDFString1") GetStringUDFValueControl(ConfiguredUDFName).Text = (this.UDFString1 != string.Empty) ? this.UDFString1 : defaultStringValue;
                        if (ConfiguredUDFName == "UDFString2") GetStringUDFValueControl(ConfiguredUDFName).Text = (this.UDFString2 != string.Empty) ? this.UDFString2 : defaultStringValue;
                        if (ConfiguredUDFName == "UDFString3") GetStringUDFValueControl(ConfiguredUDFName).Text = (this.UDFString3 != string.Empty) ? this.UDFString3 : defaultStringValue;
                        if (ConfiguredUDFName == "UDFString4") GetStringUDFValueControl(ConfiguredUDFName).Text = (this.UDFString4 != string.Empty) ? this.UDFString4 : defaultStringValue;
                        if (ConfiguredUDFName == "UDFString5") GetStringUDFValueControl(ConfiguredUDFName).Text = (this.UDFString5 != string.Empty) ? this.UDFString5 : defaultStringValue;
                        if (ConfiguredUDFName == "UDFString6") GetStringUDFValueControl(ConfiguredUDFName).Text = (this.UDFString6 != string.Empty) ? this.UDFString6 : defaultStringValue;
                        if (ConfiguredUDFName == "UDFString7") GetStringUDFValueControl(ConfiguredUDFName).Text = (this.UDFString7 != string.Empty) ? this.UDFString7 : defaultStringValue;
                        if (ConfiguredUDFName == "UDFString8") GetStringUDFValueControl(ConfiguredUDFName).Text = (this.UDFString8 != string.Empty) ? this.UDFString8 : defaultStringValue;
                        if (ConfiguredUDFName == "UDFString9") GetStringUDFValueControl(ConfiguredUDFName).Text = (this.UDFString9 != string.Empty) ? this.UDFString9 : defaultStringValue;
                        if (ConfiguredUDFName == "UDFString10") GetStringUDFValueControl(ConfiguredUDFName).Text = (this.UDFString10 != string.Empty) ? this.UDFString10 : defaultStringValue;
                    }
                }
            }

            #endregion

            #region Int values

            // The names come from "UDFNum0" plus the index, giving "UDFNum01" to "UDFNum05". That
            // zero padding works only for single digits, which is why the loop stops at 5.
            for (int i = 1; i <= 5; i++)
            {
                ConfiguredUDFName = "UDFNum0" + i.ToString();
                // Reset on every pass, so the text stays empty unless this particular field has a
                // default.
                string UDFIntDefaultText = string.Empty;
                if (_UDFModel.IsVisible(ConfiguredUDFName))
                {
                    // The model returns string.Empty when there is no default; only a non-empty
                    // default is parsed.
                    if (_UDFModel.GetDefaultValues(ConfiguredUDFName) != string.Empty)
                    {
                        // int.Parse throws on a default that is not a whole number. A default of
                        // "12" becomes 12 and then the text "12".
                        defaultIntValue = int.Parse(_UDFModel.GetDefaultValues(ConfiguredUDFName));
                        UDFIntDefaultText = defaultIntValue.ToString();
                    }
                    // A non-null current value wins. For example, UDFNum01 = 7 shows "7". A null
                    // value with default "12" shows "12", and a null value with no default shows
                    // "".
                    if (ConfiguredUDFName == "UDFNum01") GetIntUDFValueControl(ConfiguredUDFName).Text = (this.UDFNum01 != null) ? this.UDFNum01.ToString() : UDFIntDefaultText;
                    if (ConfiguredUDFName == "UDFNum02") GetIntUDFValueControl(ConfiguredUDFName).Text = (this.UDFNum02 != null) ? this.UDFNum02.ToString() : UDFIntDefaultText;
                    if (ConfiguredUDFName == "UDFNum03") GetIntUDFValueControl(ConfiguredUDFName).Text = (this.UDFNum03 != null) ? this.UDFNum03.ToString() : UDFIntDefaultText;
                    if (ConfiguredUDFName == "UDFNum04") GetIntUDFValueControl(ConfiguredUDFName).Text = (this.UDFNum04 != null) ? this.UDFNum04.ToString() : UDFIntDefaultText;
                    if (ConfiguredUDFName == "UDFNum05") GetIntUDFValueControl(ConfiguredUDFName).Text = (this.UDFNum05 != null) ? this.UDFNum05.ToString() : UDFIntDefaultText;
                }
            }
            #endregion
            #region DateTime values

            // Date names follow the same zero-padded pattern, "UDFDate01" to "UDFDate05".
            for (int i = 1; i <= 5; i++)
            {
                ConfiguredUDFName = "UDFDate0" + i.ToString();
                string DTDefaultValue = string.Empty;
                if (_UDFModel.IsVisible(ConfiguredUDFName))
                {
                    if (_UDFModel.GetDefaultValues(ConfiguredUDFName) != string.Empty)
                    {
                        // DateTime.Parse uses the current culture, so a stored default has to be
                        // in a format that culture accepts, or an exception is thrown.
                        defaultDateValue = System.DateTime.Parse(_UDFModel.GetDefaultValues(ConfiguredUDFName));
                    }
                    else defaultDateValue = null;
                    if (ConfiguredUDFName == "UDFDate01")
                    {
                        // A stored date is cut down to its date part, so a time of day shows as
                        // midnight of that day. A parsed default keeps any time it contained.
                        GetDateTimeUDFValueControl(ConfiguredUDFName).EditValue = UDFDate01 != null ? UDFDate01.Value.Date : defaultDateValue;
                    }
                    if (ConfiguredUDFName == "UDFDate02")
                    {
                        GetDateTimeUDFValueControl(ConfiguredUDFName).EditValue = UDFDate02 != null ? UDFDate02.Value.Date : defaultDateValue;
                    }
                    if (ConfiguredUDFName == "UDFDate03")
                    {
                        GetDateTimeUDFValueControl(ConfiguredUDFName).EditValue = UDFDate03 != null ? UDFDate03.Value.Date : defaultDateValue;
                    }
                    if (ConfiguredUDFName == "UDFDate04")
                    {
                        GetDateTimeUDFValueControl(ConfiguredUDFName).EditValue = UDFDate04 != null ? UDFDate04.Value.Date : defaultDateValue;
                    }
                    if (ConfiguredUDFName == "UDFDate05")
                    {
                        GetDateTimeUDFValueControl(ConfiguredUDFName).EditValue = UDFDate05 != null ? UDFDate05.Value.Date : defaultDateValue;
                    }
                }
            }
            #endregion
        }
        #endregion

        #region Private Mehods

        #region HideAllControls
        /// <summary>
        /// Hides every label and editor of all four families, decimals included, so that only the
        /// fields ShowConfiguredUDFs turns back on can be seen. Tab page visibility is not changed
        /// here.
        /// </summary>
        private void HideAllControls()
        {
            _ui.lblUDFString1.Visible = false;
            _ui.lblUDFString2.Visible = false;
            _ui.lblUDFString3.Visible = false;
            _ui.lblUDFString4.Visible = false;
            _ui.lblUDFString5.Visible = false;
            _ui.lblUDFString6.Visible = false;
            _ui.lblUDFString7.Visible = false;
            _ui.lblUDFString8.Visible = false;
            _ui.lblUDFString9.Visible = false;
            _ui.lblUDFString10.Visible = false;
            _ui.txtEditUDF1.Visible = false;
            _ui.txtEditUDF2.Visible = false;
            _ui.txtEditUDF3.Visible = false;
            _ui.txtEditUDF4.Visible = false;
            _ui.txtEditUDF5.Visible = false;
            _ui.txtEditUDF6.Visible = false;
            _ui.txtEditUDF7.Visible = false;
            _ui.txtEditUDF8.Visible = false;
            _ui.txtEditUDF9.Visible = false;
            _ui.txtEditUDF10.Visible = false;
            _ui.lblUDFInt1.Visible = false;
            _ui.lblUDFInt2.Visible = false;
            _ui.lblUDFInt3.Visible = false;
            _ui.lblUDFInt4.Visible = false;
            _ui.lblUDFInt5.Visible = false;
            _ui.txtUDFInt1.Visible = false;
            _ui.txtUDFInt2.Visible = false;
            _ui.txtUDFInt3.Visible = false;
            _ui.txtUDFInt4.Visible = false;
            _ui.txtUDFInt5.Visible = false;
            _ui.lblUDFDecimal1.Visible = false;
            _ui.lblUDFDecimal2.Visible = false;
            _ui.lblUDFDecimal3.Visible = false;
            _ui.lblUDFDecimal4.Visible = false;
            _ui.lblUDFDecimal5.Visible = false;
            _ui.txtUDFDecimal1.Visible = false;
            _ui.txtUDFDecimal2.Visible = false;
            _ui.txtUDFDecimal3.Visible = false;
            _ui.txtUDFDecimal4.Visible = false;
            _ui.txtUDFDecimal5.Visible = false;
            _ui.lblUDFDate1.Visible = false;
            _ui.lblUDFDate2.Visible = false;
            _ui.lblUDFDate3.Visible = false;
            _ui.lblUDFDate4.Visible = false;
            _ui.lblUDFDate5.Visible = false;
            _ui.txtUDFDate1.Visible = false;
            _ui.txtUDFDate2.Visible = false;
            _ui.txtUDFDate3.Visible = false;
            _ui.txtUDFDate4.Visible = false;
            _ui.txtUDFDate5.Visible = false;
        }

        #endregion

        #region Form Events

        /// <summary>
        /// When the control loads, SendKeys queues Tab and then Home to the active window. This
        /// moves focus to the next control and the caret to the start of its text.
        /// </summary>
        private void xctlUDFInformation_Load(object sender, EventArgs e)
        {
            SendKeys.Send("{TAB}");
            SendKeys.Send("{HOME}");
        }

        /// <summary>
        /// Closes the hosting form with DialogResult.Cancel, leaving the model as it is. Any
        /// exception goes to the Enterprise Library policy "WinFormUIPolicy".
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // The result is set before Close, so the code that showed the dialog reads Cancel.
                _ui.FindForm().DialogResult = DialogResult.Cancel;
                _ui.FindForm().Close();
            }
            catch (Exception exp)
            {
                // HandleException returns whether the policy wants the exception rethrown. The
                // bare throw keeps the original stack trace.
                bool reThrow = ExceptionPolicy.HandleException(exp, "WinFormUIPolicy");

                if (reThrow)
                    throw;
            }
        }

        /// <summary>
        /// Copies every editor into the model and asks the model to validate. Strings are copied
        /// whether or not they are visible, integers turn 0 or empty into null, and dates are
        /// copied only for visible fields. On failure the form stays open and the failing editors
        /// are marked.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {

            // The editor text is copied as it is; hidden string editors contribute whatever text
            // they hold.
            _UDFModel.UDFString1 = _ui.txtEditUDF1.Text;
            _UDFModel.UDFString2 = _ui.txtEditUDF2.Text;
            _UDFModel.UDFString3 = _ui.txtEditUDF3.Text;
            _UDFModel.UDFString4 = _ui.txtEditUDF4.Text;
            _UDFModel.UDFString5 = _ui.txtEditUDF5.Text;
            _UDFModel.UDFString6 = _ui.txtEditUDF6.Text;
            _UDFModel.UDFString7 = _ui.txtEditUDF7.Text;
            _UDFModel.UDFString8 = _ui.txtEditUDF8.Text;
            _UDFModel.UDFString9 = _ui.txtEditUDF9.Text;
            _UDFModel.UDFString10 = _ui.txtEditUDF10.Text;

            // If the editor value converts to 0, the stored value is null. For example, "0" is
            // stored as null and "15" as 15. This means 0 itself can't be stored.
            _UDFModel.UDFNum01 = (DBValueToCLRConverter.ToNullableInt(_ui.txtUDFInt1.Value) == 0) ? (int?)null : DBValueToCLRConverter.ToNullableInt(_ui.txtUDFInt1.Value);
            _UDFModel.UDFNum02 = (DBValueToCLRConverter.ToNullableInt(_ui.txtUDFInt2.Value) == 0) ? (int?)null : DBValueToCLRConverter.ToNullableInt(_ui.txtUDFInt2.Value);
            _UDFModel.UDFNum03 = (DBValueToCLRConverter.ToNullableInt(_ui.txtUDFInt3.Value) == 0) ? (int?)null : DBValueToCLRConverter.ToNullableInt(_ui.txtUDFInt3.Value);
            _UDFModel.UDFNum04 = (DBValueToCLRConverter.ToNullableInt(_ui.txtUDFInt4.Value) == 0) ? (int?)null : DBValueToCLRConverter.ToNullableInt(_ui.txtUDFInt4.Value);
            _UDFModel.UDFNum05 = (DBValueToCLRConverter.ToNullableInt(_ui.txtUDFInt5.Value) == 0) ? (int?)null : DBValueToCLRConverter.ToNullableInt(_ui.txtUDFInt5.Value);

            // A hidden date field is set to null whatever its editor holds. A visible one is null
            // when its EditValue is null, and is otherwise converted.
            if (_UDFModel.IsVisible("UDFDate01"))
            {
                if (_ui.txtUDFDate1.EditValue == null) _UDFModel.UDFDate01 = null;
                else _UDFModel.UDFDate01 = DBValueToCLRConverter.ToNullableDateTime(_ui.txtUDFDate1.EditValue);
            }
            else _UDFModel.UDFDate01 = null;
            if (_UDFModel.IsVisible("UDFDate02"))
            {
                if (_ui.txtUDFDate2.EditValue == null) _UDFModel.UDFDate02 = null;
                else _UDFModel.UDFDate02 = DBValueToCLRConverter.ToNullableDateTime(_ui.txtUDFDate2.EditValue);
            }
            else _UDFModel.UDFDate02 = null;
            if (_UDFModel.IsVisible("UDFDate03"))
            {
                if (_ui.txtUDFDate3.EditValue == null) _UDFModel.UDFDate03 = null;
                else _UDFModel.UDFDate03 = DBValueToCLRConverter.ToNullableDateTime(_ui.txtUDFDate3.EditValue);
            }
            else _UDFModel.UDFDate03 = null;
            if (_UDFModel.IsVisible("UDFDate04"))
            {
                if (_ui.txtUDFDate4.EditValue == null) _UDFModel.UDFDate04 = null;
                else _UDFModel.UDFDate04 = DBValueToCLRConverter.ToNullableDateTime(_ui.txtUDFDate4.EditValue);
            }
            else _UDFModel.UDFDate04 = null;
            if (_UDFModel.IsVisible("UDFDate05"))
            {
                if (_ui.txtUDFDate5.EditValue == null) _UDFModel.UDFDate05 = null;
                else _UDFModel.UDFDate05 = DBValueToCLRConverter.ToNullableDateTime(_ui.txtUDFDate5.EditValue);
            }
            else _UDFModel.UDFDate05 = null;

            // The empty dictionary is replaced by Validate's out argument.
            Dictionary<string, string> dictUDFErrors = new Dictionary<string, string>();

            // Validate fills the dictionary with error messages keyed by field name and sets
            // IsDataValid, which is read next.
            _UDFModel.Validate(out dictUDFErrors);

            if (!_UDFModel.IsDataValid)
            {

                // Clears old markers, including those set by the Leave handlers, so that only the
                // errors from this validation remain.
                _ui.errorProvider1.Clear();

                string configuredUDFFieldName = string.Empty;
                string errorMessage = string.Empty;
                string inputMaskBase = string.Empty;
                // Each key is offered to all three lookup methods, and only the method for its
                // family returns an editor. For example, "UDFNum02" marks txtUDFInt2. A key that
                // matches none of them, such as a decimal field name, marks nothing.
                foreach (string key in dictUDFErrors.Keys)
                {
                    errorMessage = string.Empty;

                    // Display error message for each invalid UDF field
                    if (dictUDFErrors.TryGetValue(key, out errorMessage))
                    {
                        if (GetStringUDFValueControl(key) != null)
                        {
                            _ui.errorProvider1.SetError(GetStringUDFValueControl(key), errorMessage);
                        }
                        if (GetIntUDFValueControl(key) != null)
                        {
                            _ui.errorProvider1.SetError(GetIntUDFValueControl(key), errorMessage);
                        }
                        if (GetDateTimeUDFValueControl(key) != null)
                        {
                            _ui.errorProvider1.SetError(GetDateTimeUDFValueControl(key), errorMessage);
                        }
                    }
                }
                // A single message is shown after all markers are set, and the dialog stays open
                // for corrections.
                WindowsHelper.ShowMessage("The data is not in correct format. Please verify the data.", MessageBoxIcon.Error);
            }
            else
            {
                // The result is set before closing, so the caller sees OK and can read the
                // validated values through the properties.
                _ui.FindForm().DialogResult = DialogResult.OK;
                _ui.FindForm().Close(); 
            }
        }

        /// <summary>
        /// Escape reuses the Cancel handler, so both paths close the form the same way and handle
        /// exceptions the same way.
        /// </summary>
        private void _ui_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                btnCancel_Click(sender, e);
        }

        #endregion

        #region ShowConfiguredUDFs
        /// <summary>
        /// Hides everything, then for each visible field shows its label and editor, adds "*" to
        /// the prompt of a mandatory field, and sets up its items and editing style by data type.
        /// The tab page for that field's family is made visible. Tab pages are only ever switched
        /// on here, so a page shown by one load stays shown for later loads.
        /// </summary>
        private void ShowConfiguredUDFs(DataTable dtblUDFs)
        {
            HideAllControls();
            string ConfiguedUDFName = string.Empty;

            #region String

            // Handles string fields; the names match those used by SetControlValues and the lookup
            // methods.
            for (int i = 1; i <= 10; i++)
            {
                ConfiguedUDFName = "UDFString" + i.ToString();
                if (_UDFModel.IsVisible(ConfiguedUDFName))
                {
                    // Inside this branch IsVisible is already true, so the label and the editor
                    // are both made visible.
                    GetStringUDFPromptControl(ConfiguedUDFName).Visible = _UDFModel.IsVisible(ConfiguedUDFName);
                    defaultStringValue = _UDFModel.GetDefaultValues(ConfiguedUDFName);
                    if (_UDFModel.IsMandatory(ConfiguedUDFName))
                    {
                        // A mandatory field's prompt gets a trailing star. For example, the prompt
                        // "Region" becomes "Region*".
                        GetStringUDFPromptControl(ConfiguedUDFName).Text = _UDFModel.GetPrompt(ConfiguedUDFName) + "*";
                    }
                    else
                    {
                        GetStringUDFPromptControl(ConfiguedUDFName).Text = _UDFModel.GetPrompt(ConfiguedUDFName);
                    }
                    GetStringUDFValueControl(ConfiguedUDFName).Visible = _UDFModel.IsVisible(ConfiguedUDFName);

                    // FixedList: the text editor is disabled, so the user can only pick an item.
                    // Items come from the comma-separated list when one is configured, otherwise
                    // from the first column of the lookup query.
                    if (_UDFModel.GetDataType(ConfiguedUDFName) == "FixedList")
                    {
                        ((RepositoryItemButtonEdit)(GetStringUDFValueControl(ConfiguedUDFName).Properties)).TextEditStyle = TextEditStyles.DisableTextEditor;
                        string listValues = _UDFModel.GetListValues(ConfiguedUDFName);
                        if (listValues != string.Empty)
                        {
                            // Split(',') keeps any spaces around values, so "A, B" gives the items
                            // "A" and " B". Items are added in list order after the old ones are
                            // cleared.
                            string[] FixedValues = listValues.Split(',');
                            GetStringUDFValueControl(ConfiguedUDFName).Properties.Items.Clear();
                            foreach (string fixedValue in FixedValues)
                            {
                                GetStringUDFValueControl(ConfiguedUDFName).Properties.Items.Add(fixedValue);
                            }
                        }
                        else
                        {
                            // When there is no inline list, the lookup table is used. If the model
                            // returns null, the existing items are kept.
                            DataTable dtblLookUp = _UDFModel.GetLookUpQuery(ConfiguedUDFName);
                            if (dtblLookUp != null)
                            {
                                GetStringUDFValueControl(ConfiguedUDFName).Properties.Items.Clear();
                                foreach (DataRow drow in dtblLookUp.Rows)
                                {
                                    GetStringUDFValueControl(ConfiguedUDFName).Properties.Items.Add(drow[0].ToString());
                                }
                            }
                        }
                        ((RepositoryItemButtonEdit)(GetStringUDFValueControl(ConfiguedUDFName).Properties)).TextEditStyle = TextEditStyles.DisableTextEditor;
                        // Makes the string tab page visible because at least one string field is
                        // shown.
                        _ui.xtraTabPage1.PageVisible = true;
                    }
                    // EditableList: the configured default is put first when it is not already in
                    // the lookup. The lookup's first-column values follow, and editing stays
                    // Standard so that free text can still be typed.
                    if (_UDFModel.GetDataType(ConfiguedUDFName) == "EditableList")
                    {
                        DataTable dtblLookUp = _UDFModel.GetLookUpQuery(ConfiguedUDFName);
                        if (dtblLookUp == null)
                        {
                            GetStringUDFValueControl(ConfiguedUDFName).Properties.Items.Clear();
                            // Without a lookup table, the only choice is the default, which may be
                            // an empty string.
                            GetStringUDFValueControl(ConfiguedUDFName).Properties.Items.Add(defaultStringValue);
                        }
                        else
                        {
                            // The default is searched for in every column, but only column 0 is
                            // added as items, so a default found in another column is not added
                            // and is not offered either.
                            DataColumn[] colsArray = dtblLookUp.Columns.Cast<DataColumn>().ToArray();
                            // Example: default "East" and lookup rows "North" and "East". The
                            // default is found, so it is not added again, the items become North
                            // and East, and index 0 selects North.
                            bool defaultValueexist = dtblLookUp.AsEnumerable()
                                .Any(row => colsArray.Any(col => row[col].ToString() == defaultStringValue));
                            if (defaultValueexist == false)
                            {
                                GetStringUDFValueControl(ConfiguedUDFName).Properties.Items.Add(defaultStringValue);
                            }

                            foreach (DataRow drow in dtblLookUp.Rows)
                            {
                                GetStringUDFValueControl(ConfiguedUDFName).Properties.Items.Add(drow[0].ToString());
                            }
                        }
                        // Selects the first item: the default when it was added in front,
                        // otherwise the first lookup row. SetControlValues may replace this text
                        // later.
                        GetStringUDFValueControl(ConfiguedUDFName).SelectedIndex = 0;
                        ((RepositoryItemButtonEdit)(GetStringUDFValueControl(ConfiguedUDFName).Properties)).TextEditStyle = TextEditStyles.Standard;
                        _ui.xtraTabPage1.PageVisible = true;
                    }
                    // String: all editor buttons are removed, Delete included, so the ButtonClick
                    // handler never fires for this field. The default becomes an item and is
                    // selected.
                    if (_UDFModel.GetDataType(ConfiguedUDFName) == "String")
                    {
                        ((RepositoryItemButtonEdit)(GetStringUDFValueControl(ConfiguedUDFName).Properties)).Buttons.Clear();
                        GetStringUDFValueControl(ConfiguedUDFName).Properties.Items.Add(defaultStringValue);
                        _ui.xtraTabPage1.PageVisible = true;
                        GetStringUDFValueControl(ConfiguedUDFName).SelectedIndex = 0;
                    }
                }
            }
            #endregion

            #region Int
            // Handles integer fields: label, prompt and editor text from the shared default. Shows
            // the integer tab page.
            for (int i = 1; i <= 5; i++)
            {
                ConfiguedUDFName = "UDFNum0" + i.ToString();
                if (_UDFModel.IsVisible(ConfiguedUDFName))
                {
                    if (_UDFModel.GetDefaultValues(ConfiguedUDFName) == string.Empty)
                    {
                        defaultDateValue = null;
                    }
                    else defaultIntValue = int.Parse(_UDFModel.GetDefaultValues(ConfiguedUDFName));
                    // Visible is set to true here because the enclosing check already passed.
                    GetIntUDFPromptControl(ConfiguedUDFName).Visible = _UDFModel.IsVisible(ConfiguedUDFName);
                    if (_UDFModel.IsMandatory(ConfiguedUDFName))
                    {
                        GetIntUDFPromptControl(ConfiguedUDFName).Text = _UDFModel.GetPrompt(ConfiguedUDFName) + "*";
                    }
                    else
                    {
                        GetIntUDFPromptControl(ConfiguedUDFName).Text = _UDFModel.GetPrompt(ConfiguedUDFName);
                    }
                    GetIntUDFValueControl(ConfiguedUDFName).Visible = _UDFModel.IsVisible(ConfiguedUDFName);
                    // A null defaultIntValue gives an empty string here. SetControlValues then
                    // writes the current value or this field's own default.
                    GetIntUDFValueControl(ConfiguedUDFName).Text = defaultIntValue.ToString();
                    _ui.xtraTabPage2.PageVisible = true;
                }
            }
            #endregion

            #region DateTime

            // Handles date fields. The default is parsed with DateTime.Parse in the current
            // culture, and the date tab page is shown.
            for (int i = 1; i <= 5; i++)
            {
                ConfiguedUDFName = "UDFDate0" + i.ToString();
                if (_UDFModel.IsVisible(ConfiguedUDFName))
                {
                    if (_UDFModel.GetDefaultValues(ConfiguedUDFName) == string.Empty)
                    {
                        defaultDateValue = null;

                    }
                    else defaultDateValue = System.DateTime.Parse(_UDFModel.GetDefaultValues(ConfiguedUDFName));
                    GetDateTimeUDFPromptControl(ConfiguedUDFName).Visible = _UDFModel.IsVisible(ConfiguedUDFName);
                    if (_UDFModel.IsMandatory(ConfiguedUDFName))
                    {
                        GetDateTimeUDFPromptControl(ConfiguedUDFName).Text = _UDFModel.GetPrompt(ConfiguedUDFName) + "*";
                    }
                    else
                    {
                        GetDateTimeUDFPromptControl(ConfiguedUDFName).Text = _UDFModel.GetPrompt(ConfiguedUDFName);
                    }
                    GetDateTimeUDFValueControl(ConfiguedUDFName).Visible = _UDFModel.IsVisible(ConfiguedUDFName);
                    _ui.xtraTabPage4.PageVisible = true;
                    // Text is set from the parsed default, and a null default gives "".
                    // SetControlValues later sets EditValue, which takes precedence for the
                    // displayed date.
                    GetDateTimeUDFValueControl(ConfiguedUDFName).Text = defaultDateValue.ToString();
                }
            }
            #endregion
        }
        #endregion

        #region GetStringUDFValueControl
        /// <summary>
        /// Maps a string field name to its combo editor. The match is exact and case-sensitive. Any
        /// other name returns null, which btnOK_Click uses to find out which family an error key
        /// belongs to.
        /// </summary>
        private ComboBoxEdit GetStringUDFValueControl(string configuredUDFFieldName)
        {
            if (configuredUDFFieldName == "UDFString1") return _ui.txtEditUDF1;
            else if (configuredUDFFieldName == "UDFString2") return _ui.txtEditUDF2;
            else if (configuredUDFFieldName == "UDFString3") return _ui.txtEditUDF3;
            else if (configuredUDFFieldName == "UDFString4") return _ui.txtEditUDF4;
            else if (configuredUDFFieldName == "UDFString5") return _ui.txtEditUDF5;
            else if (configuredUDFFieldName == "UDFString6") return _ui.txtEditUDF6;
            else if (configuredUDFFieldName == "UDFString7") return _ui.txtEditUDF7;
            else if (configuredUDFFieldName == "UDFString8") return _ui.txtEditUDF8;
            else if (configuredUDFFieldName == "UDFString9") return _ui.txtEditUDF9;
            else if (configuredUDFFieldName == "UDFString10") return _ui.txtEditUDF10;
            else return null;
        }
        #endregion

        #region GetIntUDFValueControl
        /// <summary>
        /// Maps "UDFNum01" to "UDFNum05" to the integer editors and returns null for any other
        /// name.
        /// </summary>
        private TextEdit GetIntUDFValueControl(string configuredUDFFieldName)
        {
            if (configuredUDFFieldName == "UDFNum01") return _ui.txtUDFInt1;
            else if (configuredUDFFieldName == "UDFNum02") return _ui.txtUDFInt2;
            else if (configuredUDFFieldName == "UDFNum03") return _ui.txtUDFInt3;
            else if (configuredUDFFieldName == "UDFNum04") return _ui.txtUDFInt4;
            else if (configuredUDFFieldName == "UDFNum05") return _ui.txtUDFInt5;
            else return null;
        }
        #endregion

        #region GetDateTimeUDFValueControl
        /// <summary>
        /// Maps "UDFDate01" to "UDFDate05" to the date editors and returns null for any other name.
        /// </summary>
        private DateEdit GetDateTimeUDFValueControl(string configuredUDFFieldName)
        {
            if (configuredUDFFieldName == "UDFDate01") return _ui.txtUDFDate1;
            else if (configuredUDFFieldName == "UDFDate02") return _ui.txtUDFDate2;
            else if (configuredUDFFieldName == "UDFDate03") return _ui.txtUDFDate3;
            else if (configuredUDFFieldName == "UDFDate04") return _ui.txtUDFDate4;
            else if (configuredUDFFieldName == "UDFDate05") return _ui.txtUDFDate5;
            else return null;
        }
        #endregion

        #region GetStringUDFPromptControl
        /// <summary>
        /// Maps string field names to their prompt labels. Callers only pass names they built
        /// themselves, so they use the result without a null check.
        /// </summary>
        private System.Windows.Forms.Label GetStringUDFPromptControl(string configuredUDFFieldName)
        {
            if (configuredUDFFieldName == "UDFString1") return _ui.lblUDFString1;
            else if (configuredUDFFieldName == "UDFString2") return _ui.lblUDFString2;
            else if (configuredUDFFieldName == "UDFString3") return _ui.lblUDFString3;
            else if (configuredUDFFieldName == "UDFString4") return _ui.lblUDFString4;
            else if (configuredUDFFieldName == "UDFString5") return _ui.lblUDFString5;
            else if (configuredUDFFieldName == "UDFString6") return _ui.lblUDFString6;
            else if (configuredUDFFieldName == "UDFString7") return _ui.lblUDFString7;
            else if (configuredUDFFieldName == "UDFString8") return _ui.lblUDFString8;
            else if (configuredUDFFieldName == "UDFString9") return _ui.lblUDFString9;
            else if (configuredUDFFieldName == "UDFString10") return _ui.lblUDFString10;
            else return null;
        }
        #endregion

        #region GetIntUDFPromptControl
        /// <summary>
        /// Maps integer field names to their prompt labels and returns null for names outside
        /// "UDFNum01" to "UDFNum05".
        /// </summary>
        private System.Windows.Forms.Label GetIntUDFPromptControl(string configuredUDFFieldName)
        {
            if (configuredUDFFieldName == "UDFNum01") return _ui.lblUDFInt1;
            else if (configuredUDFFieldName == "UDFNum02") return _ui.lblUDFInt2;
            else if (configuredUDFFieldName == "UDFNum03") return _ui.lblUDFInt3;
            else if (configuredUDFFieldName == "UDFNum04") return _ui.lblUDFInt4;
            else if (configuredUDFFieldName == "UDFNum05") return _ui.lblUDFInt5;
            else return null;
        }
        #endregion

        #region GetDateTimeUDFPromptControl
        /// <summary>
        /// Maps date field names to their prompt labels and returns null for names outside
        /// "UDFDate01" to "UDFDate05".
        /// </summary>
        private System.Windows.Forms.Label GetDateTimeUDFPromptControl(string configuredUDFFieldName)
        {
            if (configuredUDFFieldName == "UDFDate01") return _ui.lblUDFDate1;
            else if (configuredUDFFieldName == "UDFDate02") return _ui.lblUDFDate2;
            else if (configuredUDFFieldName == "UDFDate03") return _ui.lblUDFDate3;
            else if (configuredUDFFieldName == "UDFDate04") return _ui.lblUDFDate4;
            else if (configuredUDFFieldName == "UDFDate05") return _ui.lblUDFDate5;
            else return null;
        }
        #endregion

        #region button edit button click handler
        /// <summary>
        /// The Delete button empties both the model value, through the property, and the editor
        /// text, so the field is cleared even before OK copies the editors back.
        /// </summary>
        private void TxtEditUDF1_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            if (e.Button.Kind == ButtonPredefines.Delete)
            {
                UDFString1 = string.Empty;
                _ui.txtEditUDF1.Text = string.Empty;
            }

        }

        /// <summary>
        /// Same Delete handling for the second string field.
        /// </summary>
        private void TxtEditUDF2_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            if (e.Button.Kind == ButtonPredefines.Delete)
            {
                UDFString2 = string.Empty;
                _ui.txtEditUDF2.Text = string.Empty;
            }

        }

        /// <summary>
        /// Same Delete handling for the third string field.
        /// </summary>
        private void TxtEditUDF3_ButtonClick(object sender, ButtonPressedEventArgs e)
       {
            if (e.Button.Kind == ButtonPredefines.Delete)
            {
                UDFString3 = string.Empty;
                _ui.txtEditUDF3.Text = string.Empty;
             }
 
        }

        /// <summary>
        /// Same Delete handling for the fourth string field.
        /// </summary>
        private void TxtEditUDF4_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            if (e.Button.Kind == ButtonPredefines.Delete)
            {
                UDFString4 = string.Empty;
                _ui.txtEditUDF4.Text = string.Empty;
            }
        }

        /// <summary>
        /// Same Delete handling for the fifth string field.
        /// </summary>
        private void TxtEditUDF5_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            if (e.Button.Kind == ButtonPredefines.Delete)
            {
                UDFString5 = string.Empty;
                _ui.txtEditUDF5.Text = string.Empty;
            }
        }

        /// <summary>
        /// Same Delete handling for the sixth string field.
        /// </summary>
        private void TxtEditUDF6_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            if (e.Button.Kind == ButtonPredefines.Delete)
            {
                UDFString6 = string.Empty;
                _ui.txtEditUDF6.Text = string.Empty;
            }
        }

        /// <summary>
        /// Same Delete handling for the seventh string field.
        /// </summary>
        private void TxtEditUDF7_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            if (e.Button.Kind == ButtonPredefines.Delete)
            {
                UDFString7 = string.Empty;
                _ui.txtEditUDF7.Text = string.Empty;
            }
        }

        /// <summary>
        /// Same Delete handling for the eighth string field.
        /// </summary>
        private void TxtEditUDF8_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            if (e.Button.Kind == ButtonPredefines.Delete)
            {
                UDFString8 = string.Empty;
                _ui.txtEditUDF8.Text = string.Empty;
            }
        }

        /// <summary>
        /// Same Delete handling for the ninth string field.
        /// </summary>
        private void TxtEditUDF9_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            if (e.Button.Kind == ButtonPredefines.Delete)
            {
                UDFString9 = string.Empty;
                _ui.txtEditUDF9.Text = string.Empty;
            }
        }

        /// <summary>
        /// Same Delete handling for the tenth string field.
        /// </summary>
        private void TxtEditUDF10_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            if (e.Button.Kind == ButtonPredefines.Delete)
            {
                UDFString10 = string.Empty;
                _ui.txtEditUDF10.Text = string.Empty;
            }
        }
        #endregion

        #region Validation

        /// <summary>
        /// Checks the first string field against its mask when focus leaves. This runs only when
        /// the field is visible, has a mask and has a non-null value. A failure marks the editor
        /// with the mask and a legend: a for a letter, 9 for a digit, * for either. A pass calls
        /// Clear, which removes the markers from every control, not just this one.
        /// </summary>
        private void TxtEditUDF1_Leave(object sender, EventArgs e)
        {
            configuredsUDFColumnName = "UDFString1";
            if (_UDFModel.IsVisible(configuredsUDFColumnName))
            {
                inputMask = _UDFModel.GetInputMaskValues(configuredsUDFColumnName);
                // With no mask, or with a null value, nothing is checked and existing markers stay
                // as they are.
                if (!string.IsNullOrEmpty(inputMask) && _ui.txtEditUDF1.EditValue != null)
                {
                    if (!_UDFModel.IsInputMaskChecked(inputMask, _ui.txtEditUDF1.EditValue.ToString()))
                    {
                        _ui.errorProvider1.SetError(GetStringUDFValueControl(configuredsUDFColumnName), string.Format("UDF value is not in correct format as provided in input mask : {0}",
                               inputMask +"\n a - Represents an alpha character (A-Z,a-z)\n 9 - Represents an numeric character (0-9) \n * -  Represents an alphanumeric character (A-Z,a-z,0-9) "));
                    }
                    else _ui.errorProvider1.Clear();
                }
            }
        }

        /// <summary>
        /// Same mask check for the second string field.
        /// </summary>
        private void TxtEditUDF2_Leave(object sender, EventArgs e)
        {
            configuredsUDFColumnName = "UDFString2";
            if (_UDFModel.IsVisible(configuredsUDFColumnName))
            {
                inputMask = _UDFModel.GetInputMaskValues(configuredsUDFColumnName);
                if(!string.IsNullOrEmpty(inputMask) && _ui.txtEditUDF2.EditValue != null)
                {
                    if (!_UDFModel.IsInputMaskChecked(inputMask, _ui.txtEditUDF2.EditValue.ToString()))
                    {
                        _ui.errorProvider1.SetError(GetStringUDFValueControl(configuredsUDFColumnName), string.Format("UDF value is not in correct format as provided in input mask : {0}",
                               inputMask + "\n a - Represents an alpha character (A-Z,a-z)\n 9 - Represents an numeric character (0-9) \n * -  Represents an alphanumeric character (A-Z,a-z,0-9) "));
                    }
                    else _ui.errorProvider1.Clear();
                }
            }
        }

        /// <summary>
        /// Same mask check for the third string field.
        /// </summary>
        private void TxtEditUDF3_Leave(object sender, EventArgs e)
        {
            configuredsUDFColumnName = "UDFString3";
            if (_UDFModel.IsVisible(configuredsUDFColumnName))
            {
                inputMask = _UDFModel.GetInputMaskValues(configuredsUDFColumnName);
                if(!string.IsNullOrEmpty(inputMask) && _ui.txtEditUDF3.EditValue != null)
                {
                    if (!_UDFModel.IsInputMaskChecked(inputMask, _ui.txtEditUDF3.EditValue.ToString()))
                    {
                        _ui.errorProvider1.SetError(GetStringUDFValueControl(configuredsUDFColumnName), string.Format("UDF value is not in correct format as provided in input mask : {0}",
                               inputMask + "\n a - Represents an alpha character (A-Z,a-z)\n 9 - Represents an numeric character (0-9) \n * -  Represents an alphanumeric character (A-Z,a-z,0-9) "));
                    }
                    else _ui.errorProvider1.Clear();
                }
            }
        }

        /// <summary>
        /// Same mask check for the fourth string field, with the null check nested outside the mask
        /// check. The outcome is the same as for the other fields.
        /// </summary>
        private void TxtEditUDF4_Leave(object sender, EventArgs e)
        {
            configuredsUDFColumnName = "UDFString4";
            if (_UDFModel.IsVisible(configuredsUDFColumnName))
            {
                inputMask = _UDFModel.GetInputMaskValues(configuredsUDFColumnName);
                if (_ui.txtEditUDF4.EditValue != null)
                {
                    if (!string.IsNullOrEmpty(inputMask))
                    {
                        if (!_UDFModel.IsInputMaskChecked(inputMask, _ui.txtEditUDF4.EditValue.ToString()))
                        {
                            _ui.errorProvider1.SetError(GetStringUDFValueControl(configuredsUDFColumnName), string.Format("UDF value is not in correct format as provided in input mask : {0}",
                                   inputMask + "\n a - Represents an alpha character (A-Z,a-z)\n 9 - Represents an numeric character (0-9) \n * -  Represents an alphanumeric character (A-Z,a-z,0-9) "));
                        }
                        else _ui.errorProvider1.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// Same mask check for the fifth string field.
        /// </summary>
        private void TxtEditUDF5_Leave(object sender, EventArgs e)
        {
            configuredsUDFColumnName = "UDFString5";
            if (_UDFModel.IsVisible(configuredsUDFColumnName))
            {
                inputMask = _UDFModel.GetInputMaskValues(configuredsUDFColumnName);
                if (!string.IsNullOrEmpty(inputMask) && _ui.txtEditUDF5.EditValue != null)
                {
                    if (!_UDFModel.IsInputMaskChecked(inputMask, _ui.txtEditUDF5.EditValue.ToString()))
                    {
                        _ui.errorProvider1.SetError(GetStringUDFValueControl(configuredsUDFColumnName), string.Format("UDF value is not in correct format as provided in input mask : {0}",
                               inputMask + "\n a - Represents an alpha character (A-Z,a-z)\n 9 - Represents an numeric character (0-9) \n * -  Represents an alphanumeric character (A-Z,a-z,0-9) "));
                    }
                    else _ui.errorProvider1.Clear();
                }
            }
        }

        /// <summary>
        /// Mask check for the sixth string field. Here Clear runs when there is no mask or the
        /// value is null. A value that passes the mask leaves the existing markers as they are.
        /// </summary>
        private void TxtEditUDF6_Leave(object sender, EventArgs e)
        {
            configuredsUDFColumnName = "UDFString6";
            if (_UDFModel.IsVisible(configuredsUDFColumnName))
            {
                inputMask = _UDFModel.GetInputMaskValues(configuredsUDFColumnName);
                if (!string.IsNullOrEmpty(inputMask) && _ui.txtEditUDF6.EditValue != null)
                {
                    if (!_UDFModel.IsInputMaskChecked(inputMask, _ui.txtEditUDF6.EditValue.ToString()))
                    {
                        _ui.errorProvider1.SetError(GetStringUDFValueControl(configuredsUDFColumnName), string.Format("UDF value is not in correct format as provided in input mask : {0}",
                               inputMask + "\n a - Represents an alpha character (A-Z,a-z)\n 9 - Represents an numeric character (0-9) \n * -  Represents an alphanumeric character (A-Z,a-z,0-9) "));
                    }
                }
                else _ui.errorProvider1.Clear();
            }
        }

        /// <summary>
        /// Same mask check for the seventh string field.
        /// </summary>
        private void TxtEditUDF7_Leave(object sender, EventArgs e)
        {
            configuredsUDFColumnName = "UDFString7";
            if (_UDFModel.IsVisible(configuredsUDFColumnName))
            {
                inputMask = _UDFModel.GetInputMaskValues(configuredsUDFColumnName);
                if (!string.IsNullOrEmpty(inputMask) && _ui.txtEditUDF7.EditValue != null)
                {
                    if (!_UDFModel.IsInputMaskChecked(inputMask, _ui.txtEditUDF7.EditValue.ToString()))
                    {
                        _ui.errorProvider1.SetError(GetStringUDFValueControl(configuredsUDFColumnName), string.Format("UDF value is not in correct format as provided in input mask : {0}",
                               inputMask + "\n a - Represents an alpha character (A-Z,a-z)\n 9 - Represents an numeric character (0-9) \n * -  Represents an alphanumeric character (A-Z,a-z,0-9) "));
                    }
                    else _ui.errorProvider1.Clear();
                }
            }
        }

        /// <summary>
        /// Same mask check for the eighth string field.
        /// </summary>
        private void TxtEditUDF8_Leave(object sender, EventArgs e)
        {
            configuredsUDFColumnName = "UDFString8";
            if (_UDFModel.IsVisible(configuredsUDFColumnName))
            {
                inputMask = _UDFModel.GetInputMaskValues(configuredsUDFColumnName);
                if (!string.IsNullOrEmpty(inputMask) && _ui.txtEditUDF8.EditValue != null)
                {
                    if (!_UDFModel.IsInputMaskChecked(inputMask, _ui.txtEditUDF8.EditValue.ToString()))
                    {
                        _ui.errorProvider1.SetError(GetStringUDFValueControl(configuredsUDFColumnName), string.Format("UDF value is not in correct format as provided in input mask : {0}",
                               inputMask + "\n a - Represents an alpha character (A-Z,a-z)\n 9 - Represents an numeric character (0-9) \n * -  Represents an alphanumeric character (A-Z,a-z,0-9) "));
                    }
                    else _ui.errorProvider1.Clear();
                }
            }
        }

        /// <summary>
        /// Same mask check for the ninth string field.
        /// </summary>
        private void TxtEditUDF9_Leave(object sender, EventArgs e)
        {
            configuredsUDFColumnName = "UDFString9";
            if (_UDFModel.IsVisible(configuredsUDFColumnName))
            {
                inputMask = _UDFModel.GetInputMaskValues(configuredsUDFColumnName);
                if (!string.IsNullOrEmpty(inputMask) && _ui.txtEditUDF9.EditValue != null)
                {
                    if (!_UDFModel.IsInputMaskChecked(inputMask, _ui.txtEditUDF9.EditValue.ToString()))
                    {
                        _ui.errorProvider1.SetError(GetStringUDFValueControl(configuredsUDFColumnName), string.Format("UDF value is not in correct format as provided in input mask : {0}",
                               inputMask + "\n a - Represents an alpha character (A-Z,a-z)\n 9 - Represents an numeric character (0-9) \n * -  Represents an alphanumeric character (A-Z,a-z,0-9) "));
                    }
                    else _ui.errorProvider1.Clear();
                }
            }
        }

        /// <summary>
        /// Same mask check for the tenth string field.
        /// </summary>
        private void TxtEditUDF10_Leave(object sender, EventArgs e)
        {
            configuredsUDFColumnName = "UDFString10";
            if (_UDFModel.IsVisible(configuredsUDFColumnName))
            {
                inputMask = _UDFModel.GetInputMaskValues(configuredsUDFColumnName);
                if (!string.IsNullOrEmpty(inputMask) && _ui.txtEditUDF10.EditValue != null)
                {
                    if (!_UDFModel.IsInputMaskChecked(inputMask, _ui.txtEditUDF10.EditValue.ToString()))
                    {
                        _ui.errorProvider1.SetError(GetStringUDFValueControl(configuredsUDFColumnName), string.Format("UDF value is not in correct format as provided in input mask : {0}",
                               inputMask + "\n a - Represents an alpha character (A-Z,a-z)\n 9 - Represents an numeric character (0-9) \n * -  Represents an alphanumeric character (A-Z,a-z,0-9) "));
                    }
                    else _ui.errorProvider1.Clear();
                }
            }
        }

        /// <summary>
        /// Marks the first date editor when the field is mandatory and empty. Convert.ToString
        /// turns a null EditValue into "", so both null and empty count as missing. Otherwise every
        /// marker on the form is cleared.
        /// </summary>
        private void txtUDFDate1_Leave(object sender, EventArgs e)
        {
            configuredsUDFColumnName = "UDFDate01";
            if (_UDFModel.IsMandatory(configuredsUDFColumnName) && string.IsNullOrEmpty(Convert.ToString(_ui.txtUDFDate1.EditValue)))
            {
                _ui.errorProvider1.SetError(GetDateTimeUDFValueControl(configuredsUDFColumnName), string.Format("This Field is mandatory and must contain some value."));
            }
            else _ui.errorProvider1.Clear();
        }

        /// <summary>
        /// Same mandatory check for the second date field.
        /// </summary>
        private void txtUDFDate2_Leave(object sender, EventArgs e)
        {
            configuredsUDFColumnName = "UDFDate02";
            if (_UDFModel.IsMandatory(configuredsUDFColumnName) && string.IsNullOrEmpty(Convert.ToString(_ui.txtUDFDate2.EditValue)))
            {
                _ui.errorProvider1.SetError(GetDateTimeUDFValueControl(configuredsUDFColumnName), string.Format("This Field is mandatory and must contain some value."));
            }
            else _ui.errorProvider1.Clear();
        }

        /// <summary>
        /// Same mandatory check for the third date field.
        /// </summary>
        private void txtUDFDate3_Leave(object sender, EventArgs e)
        {
            configuredsUDFColumnName = "UDFDate03";
            if (_UDFModel.IsMandatory(configuredsUDFColumnName) && string.IsNullOrEmpty(Convert.ToString(_ui.txtUDFDate3.EditValue)))
            {
                _ui.errorProvider1.SetError(GetDateTimeUDFValueControl(configuredsUDFColumnName), string.Format("This Field is mandatory and must contain some value."));
            }
            else _ui.errorProvider1.Clear();
        }

        /// <summary>
        /// Same mandatory check for the fourth date field.
        /// </summary>
        private void txtUDFDate4_Leave(object sender, EventArgs e)
        {
            configuredsUDFColumnName = "UDFDate04";
            if (_UDFModel.IsMandatory(configuredsUDFColumnName) && string.IsNullOrEmpty(Convert.ToString(_ui.txtUDFDate4.EditValue)))
            {
                _ui.errorProvider1.SetError(GetDateTimeUDFValueControl(configuredsUDFColumnName), string.Format("This Field is mandatory and must contain some value."));
            }
            else _ui.errorProvider1.Clear();
        }

        /// <summary>
        /// Same mandatory check for the fifth date field.
        /// </summary>
        private void txtUDFDate5_Leave(object sender, EventArgs e)
        {
            configuredsUDFColumnName = "UDFDate05";
            if (_UDFModel.IsMandatory(configuredsUDFColumnName) && string.IsNullOrEmpty(Convert.ToString(_ui.txtUDFDate5.EditValue)))
            {
                _ui.errorProvider1.SetError(GetDateTimeUDFValueControl(configuredsUDFColumnName), string.Format("This Field is mandatory and must contain some value."));
            }
            else _ui.errorProvider1.Clear();
        }

        /// <summary>
        /// Marks the first integer editor when the field is mandatory and its EditValue gives an
        /// empty string; an empty string is passed as the second argument of the conversion.
        /// Otherwise every marker is cleared. A value of 0 is not empty here, although btnOK_Click
        /// stores 0 as null.
        /// </summary>
        private void txtUDFInt1_Leave(object sender, EventArgs e)
        {
            configuredsUDFColumnName = "UDFNum01";
            if (_UDFModel.IsMandatory(configuredsUDFColumnName) && string.IsNullOrEmpty(DBValueToCLRConverter.ToString(_ui.txtUDFInt1.EditValue, "")))
            {
                _ui.errorProvider1.SetError(GetIntUDFValueControl(configuredsUDFColumnName), string.Format("This Field is mandatory and must contain some value."));
            }
            else _ui.errorProvider1.Clear();
        }

        /// <summary>
        /// Same mandatory check for the second integer field.
        /// </summary>
        private void txtUDFInt2_Leave(object sender, EventArgs e)
        {
            configuredsUDFColumnName = "UDFNum02";
            if (_UDFModel.IsMandatory(configuredsUDFColumnName) && string.IsNullOrEmpty(DBValueToCLRConverter.ToString(_ui.txtUDFInt2.EditValue, "")))
            {
                _ui.errorProvider1.SetError(GetIntUDFValueControl(configuredsUDFColumnName), string.Format("This Field is mandatory and must contain some value."));
            }
            else _ui.errorProvider1.Clear();
        }

        /// <summary>
        /// Same mandatory check for the third integer field.
        /// </summary>
        private void txtUDFInt3_Leave(object sender, EventArgs e)
        {
            configuredsUDFColumnName = "UDFNum03";
            if (_UDFModel.IsMandatory(configuredsUDFColumnName) && string.IsNullOrEmpty(DBValueToCLRConverter.ToString(_ui.txtUDFInt3.EditValue, "")))
            {
                _ui.errorProvider1.SetError(GetIntUDFValueControl(configuredsUDFColumnName), string.Format("This Field is mandatory and must contain some value."));
            }
            else _ui.errorProvider1.Clear();
        }

        /// <summary>
        /// Same mandatory check for the fourth integer field.
        /// </summary>
        private void txtUDFInt4_Leave(object sender, EventArgs e)
        {
            configuredsUDFColumnName = "UDFNum04";
            if (_UDFModel.IsMandatory(configuredsUDFColumnName) && string.IsNullOrEmpty(DBValueToCLRConverter.ToString(_ui.txtUDFInt4.EditValue, "")))
            {
                _ui.errorProvider1.SetError(GetIntUDFValueControl(configuredsUDFColumnName), string.Format("This Field is mandatory and must contain some value."));
            }
            else _ui.errorProvider1.Clear();
        }

        /// <summary>
        /// Same mandatory check for the fifth integer field.
        /// </summary>
        private void txtUDFInt5_Leave(object sender, EventArgs e)
        {
            configuredsUDFColumnName = "UDFNum05";
            if (_UDFModel.IsMandatory(configuredsUDFColumnName) && string.IsNullOrEmpty(DBValueToCLRConverter.ToString(_ui.txtUDFInt5.EditValue, "")))
            {
                _ui.errorProvider1.SetError(GetIntUDFValueControl(configuredsUDFColumnName), string.Format("This Field is mandatory and must contain some value."));
            }
            else _ui.errorProvider1.Clear();
        }

        #endregion
        #endregion
    }

    #endregion
}
