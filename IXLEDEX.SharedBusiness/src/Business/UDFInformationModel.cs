/*
 * Holds one record's values for a fixed set of user-defined fields (ten strings and five each of
 * ints, decimals and dates), together with that table's field configuration read from
 * v_UDFConfigDetail, enabled rows only. One of the two Load methods must run first: it records the
 * source table, caches the configuration in _dtblConfiguredUDFs, and fills the properties either
 * from caller dictionaries or from a database row chosen by a FilterCriteria. The prompt, flag,
 * type, mask, default and lookup getters then search that cached table by ColumnName. Validate
 * checks mandatory and unique rules against the current property values, querying the source table
 * for duplicates, and sets IsDataValid. Each UDF property setter clears that flag again, so any
 * later change needs a new Validate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.Unity;
using System.Text.RegularExpressions;
using System.Data;
using System.Reflection;

using VeldeBex;
using VeldeBex.Core;
using IXLEDEX.SharedBusiness.DataAccess.SQL;

namespace IXLEDEX.SharedBusiness.Business
{
  /// <summary>
  /// This class maintains the information of various UDF properties of a particular
  /// class in the inherited model.  It handles all operations related to validating
  /// UDF properties and loading UDF data for the class
  /// </summary>
  public class UDFInformationModel
  {
    /// <summary>
    /// Private members
    /// </summary>
    private DataTable _dtblConfiguredUDFs = null;
    /// <summary>
    /// Table whose UDF configuration and data are used. Both Load methods set it, and Validate
    /// builds its duplicate-check queries and error texts from it.
    /// </summary>
    private string _sourceTableName = null;
    /// <summary>
    /// True only after a Validate call that produced no messages. It is cleared at the start of
    /// Validate and by every UDF property setter through MarkInvalid.
    /// </summary>
    private bool _isDataValid = false;
    /// <summary>
    /// Condition that identifies the record being edited. Only LoadUserDefinedFieldsWithValues sets
    /// it, and LoadUserDefinedFields leaves any earlier value in place. When it is set, Validate
    /// wraps it in NOT(...) so the record's own row is not reported as a duplicate of itself. When
    /// it is null, every matching row counts.
    /// </summary>
    private FilterCriteria _udfDataRowIdentifier = null;
		/// <summary>
		/// These backing fields are public, so code that assigns them directly skips MarkInvalid
		/// and leaves IsDataValid as it was.
		/// </summary>
		public string _udfString1;
		public string _udfString2;
		public string _udfString3;
		public string _udfString4;
		public string _udfString5;
		public string _udfString6;
		public string _udfString7;
		public string _udfString8;
		public string _udfString9;
		public string _udfString10;
		/// <summary>
		/// A null number means no value, and Validate reports a null as missing for a mandatory
		/// Numeric field.
		/// </summary>
		public int? _udfNum1 = null;
		public int? _udfNum2 = null;
		public int? _udfNum3 = null;
		public int? _udfNum4 = null;
		public int? _udfNum5 = null;
		public decimal? _udfDecimal1 = null;
		public decimal? _udfDecimal2 = null;
		public decimal? _udfDecimal3 = null;
		public decimal? _udfDecimal4 = null;
		public decimal? _udfDecimal5 = null;
		public DateTime? _udfDate1 = null;
		public DateTime? _udfDate2 = null;
		public DateTime? _udfDate3 = null;
		public DateTime? _udfDate4 = null;
		public DateTime? _udfDate5 = null;

    /// <summary>
    /// Runs every database read in this class: configuration, the record row, duplicate checks and
    /// lookup queries.
    /// </summary>
    private DataAccessBaseSQL _genericDAL = new DataAccessBaseSQL();
    /// <summary>
    /// Holds the data set from the most recent GetLookUpQuery call and is replaced on each call.
    /// </summary>
    private DataSet dstUDFLookUpRows = null;
    #region Public members

    /// <summary>
    /// Validate reads these properties by reflection using the names returned by
    /// GetUDFPropertyNameForUDFColumn, so renaming a property breaks that lookup. The setter marks
    /// the data invalid so a stale Validate result cannot stand.
    /// </summary>
    public string UDFString1
    {
      get { return _udfString1; }
			set { _udfString1 = value; MarkInvalid(); }
    }
    public string UDFString2
    {
      get { return _udfString2; }
			set { _udfString2 = value; MarkInvalid(); }
    }

    public string UDFString3
    {
      get { return _udfString3; }
			set { _udfString3 = value; MarkInvalid(); }
    }

    public string UDFString4
    {
      get { return _udfString4; }
			set { _udfString4 = value; MarkInvalid(); }
    }
    public string UDFString5
    {
      get { return _udfString5; }
			set { _udfString5 = value; MarkInvalid(); }
    }
    public string UDFString6
    {
			get { return _udfString6; }
			set { _udfString6 = value; MarkInvalid(); }
    }
    public string UDFString7
    {
      get { return _udfString7; }
			set { _udfString7 = value; MarkInvalid(); }
    }
    public string UDFString8
    {
      get { return _udfString8; }
			set { _udfString8 = value; MarkInvalid(); }
    }
    public string UDFString9
    {
      get { return _udfString9; }
			set { _udfString9 = value; MarkInvalid(); }
    }
    public string UDFString10
    {
      get { return _udfString10; }
      set { _udfString10 = value; MarkInvalid(); }
    }
    /// <summary>
    /// Number and date properties use two-digit suffixes (01–05) while string and decimal ones do
    /// not. The loaders compare against exactly these spellings in upper case.
    /// </summary>
    public int? UDFNum01
    {
      get { return _udfNum1; }
			set { _udfNum1 = value; MarkInvalid(); }
    }
    public int? UDFNum02
    {
      get { return _udfNum2; }
			set { _udfNum2 = value; MarkInvalid(); }
    }
    public int? UDFNum03
    {
			get { return _udfNum3; }
			set { _udfNum3 = value; MarkInvalid(); }
    }
    public int? UDFNum04
    {
      get { return _udfNum4; }
      set { _udfNum4 = value; MarkInvalid(); }
    }
    public int? UDFNum05
    {
      get { return _udfNum5; }
      set { _udfNum5 = value; MarkInvalid(); }
    }
    /// <summary>
    /// The loaders fill the decimal properties, but GetUDFPropertyNameForUDFColumn has no decimal
    /// mapping, and Validate's filters select only UDFSTRING, UDFNUM and UDFDATE columns, so
    /// Validate does not examine these values.
    /// </summary>
    public decimal? UDFDecimal1
    {
      get { return _udfDecimal1; }
      set { _udfDecimal1 = value; MarkInvalid(); }
    }
    public decimal? UDFDecimal2
    {
      get { return _udfDecimal2; }
      set { _udfDecimal2 = value; MarkInvalid(); }
    }
    public decimal? UDFDecimal3
    {
      get { return _udfDecimal3; }
      set { _udfDecimal3 = value; MarkInvalid(); }
    }
    public decimal? UDFDecimal4
    {
      get { return _udfDecimal4; }
      set { _udfDecimal4 = value; MarkInvalid(); }
    }
    public decimal? UDFDecimal5
    {
      get { return _udfDecimal5; }
      set { _udfDecimal5 = value; MarkInvalid(); }
    }
    public DateTime? UDFDate01
    {
      get { return _udfDate1; }
			set { _udfDate1 = value; MarkInvalid(); }
    }
    public DateTime? UDFDate02
    {
      get { return _udfDate2; }
			set { _udfDate2 = value; MarkInvalid(); }
    }
    public DateTime? UDFDate03
    {
      get { return _udfDate3; }
			set { _udfDate3 = value; MarkInvalid(); }
    }
    public DateTime? UDFDate04
    {
      get { return _udfDate4; }
			set { _udfDate4 = value; MarkInvalid(); }
    }
    public DateTime? UDFDate05
    {
      get { return _udfDate5; }
			set { _udfDate5 = value; MarkInvalid(); }
    }
    public bool IsDataValid
    {
      get { return _isDataValid; }
      set { _isDataValid = value; }
    }

    #endregion



    /// <summary>
    /// These methods will bind the inherited model to the UDF properties.
    /// The model then has all data which are required for the user.
    /// </summary>
		public void LoadUserDefinedFields(string tableName
																				, Dictionary<string, string> currentStringValues
																				, Dictionary<string, int?> currentIntValues
																				, Dictionary<string, decimal?> currentDecimalValues
																				, Dictionary<string, DateTime?> currentDateValues)
    {
      // The configuration is cached here so that later calls to GetPrompt, IsMandatory, Validate
      // and the other getters have a table to search. Properties whose keys are absent from the
      // dictionaries keep their previous values.
      this._sourceTableName = tableName;
      this._dtblConfiguredUDFs = GetConfiguredUDFs(tableName);
      LoadConfiguredUDFValues(currentStringValues, currentIntValues, currentDecimalValues, currentDateValues);
    }
    public void LoadUserDefinedFieldsWithValues(string tableName, FilterCriteria UDFDataRowIdentifier)
    {
      this._sourceTableName = tableName;
      // Stored before loading so that Validate can later exclude this record's row from the
      // duplicate search.
      this._udfDataRowIdentifier = UDFDataRowIdentifier;
      this._dtblConfiguredUDFs = GetConfiguredUDFs(tableName);
      // The configuration must already be cached, because the row loader reads only the columns
      // listed there. This call throws when no row matches the identifier.
      DataRow dataRowWithUDFValues = GetConfiguredUDFValues(tableName, UDFDataRowIdentifier);
      LoadConfiguredUDFValues(dataRowWithUDFValues);
    }
    
    /// <summary>
    ///  This method returns the prompt of any UDF property which is 
    ///  configured for the objects of the inheriting class
    /// </summary>
    /// <param name="udfFieldName"></param>
    /// <returns></returns>
    public string GetPrompt(string udfFieldName)
    {
      // Unlike the other getters, this one returns an empty string for an unconfigured or disabled
      // field instead of throwing. The field name goes inside quotes in a DataTable.Select
      // expression.
      DataRow[] foundConfigurationRow = _dtblConfiguredUDFs.Select(string.Format("ColumnName = '{0}'", udfFieldName));
      if (foundConfigurationRow.Length == 0) return "";
      else
      {
        return DBValueToCLRConverter.ToString(foundConfigurationRow[0]["Prompt"], "");
      }   
    }

    public  bool IsVisible(string udfFieldName)
    {
        DataRow[] foundConfigurationRow = _dtblConfiguredUDFs.Select(string.Format("ColumnName = '{0}'", udfFieldName));
        // True only when exactly one enabled configuration row matches. Zero rows, or duplicate
        // rows for the same column, both give false.
        return foundConfigurationRow.Length==1;
    }
    /// <summary>
    ///  This method returns the whether any UDF property which is 
    ///  configured for the objects of the inheriting class is unique
    /// </summary>
    /// <param name="udfFieldName"></param>
    /// <returns></returns>
    public bool IsUnique(string udfFieldName)
    {
      DataRow[] foundConfigurationRow = _dtblConfiguredUDFs.Select(string.Format("ColumnName = '{0}'", udfFieldName));
      // Throws BLLException naming the field and table when the field has no enabled configuration
      // row. For optional fields, check IsVisible before calling this or the getters below.
      if (foundConfigurationRow.Length == 0) throw new BLLException(string.Format("Field '{0}' was not found in UDF configuration for '{1}'.", udfFieldName, _sourceTableName));
      else
      {
        return DBValueToCLRConverter.ToBoolean(foundConfigurationRow[0]["IsUnique"]);
      }
    }

    /// <summary>
    ///  This method returns the whether any UDF property which is 
    ///  configured for the objects of the inheriting class is mandatory
    /// </summary>
    /// <param name="udfFieldName"></param>
    /// <returns></returns>
    public bool IsMandatory(string udfFieldName)
    {
      DataRow[] foundConfigurationRow = _dtblConfiguredUDFs.Select(string.Format("ColumnName = '{0}'", udfFieldName));
      if (foundConfigurationRow.Length == 0) throw new BLLException(string.Format("Field '{0}' was not found in UDF configuration for '{1}'.", udfFieldName, _sourceTableName));
      else
      {
        return DBValueToCLRConverter.ToBoolean(foundConfigurationRow[0]["IsMandatory"]);
      }
    }
    
    /// <summary>
    ///  This method returns the data type of any UDF property which is 
    ///  configured for the objects of the inheriting class
    /// </summary>
    /// <param name="udfFieldName"></param>
    /// <returns></returns>
    public string GetDataType(string udfFieldName)
    {
      DataRow[] foundConfigurationRow = _dtblConfiguredUDFs.Select(string.Format("ColumnName = '{0}'", udfFieldName));
      if (foundConfigurationRow.Length == 0) throw new BLLException(string.Format("Field '{0}' was not found in UDF configuration for '{1}'.", udfFieldName, _sourceTableName));
      else
      {
        // Validate recognises "String", "Date", "Numeric", "EditableList" and "FixedList". A field
        // with any other type gets no mandatory check there.
        return DBValueToCLRConverter.ToString(foundConfigurationRow[0]["DataType"], "");
      }
    }
    /// <summary>
    ///  This method returns the list values configured for any UDF property which is 
    ///  configured for the objects of the inheriting class 
    /// </summary>
    /// <param name="udfFieldName"></param>
    /// <returns></returns>
    public string GetListValues(string udfFieldName)
    {
      DataRow[] foundConfigurationRow = _dtblConfiguredUDFs.Select(string.Format("ColumnName = '{0}'", udfFieldName));
      if (foundConfigurationRow.Length == 0) throw new BLLException(string.Format("Field '{0}' was not found in UDF configuration for '{1}'.", udfFieldName, _sourceTableName));
      else
      {
        // A null ListValue comes back as an empty string; the format of the stored list is left to
        // the caller.
        return DBValueToCLRConverter.ToString(foundConfigurationRow[0]["ListValue"], "");
      }
    }

    /// <summary>
    /// This method returns the input mask for any UDF property for the 
    /// objects of the inheriting class 
    /// </summary>
    /// <param name="udfFieldName"></param>
    /// <returns></returns>
    public string GetInputMaskValues(string udfFieldName)
    {
      DataRow[] foundConfigurationRow = _dtblConfiguredUDFs.Select(string.Format("ColumnName = '{0}'", udfFieldName));
      if (foundConfigurationRow.Length == 0) throw new BLLException(string.Format("Field '{0}' was not found in UDF configuration for '{1}'.", udfFieldName, _sourceTableName));
      else
      {
        return DBValueToCLRConverter.ToString(foundConfigurationRow[0]["InputMask"], "");
      }
    }
    /// <summary>
    /// This method returns the default value for any UDF property for the 
    /// objects of the inheriting class 
    /// </summary>
    /// <param name="udfFieldName"></param>
    /// <returns></returns>
    public string GetDefaultValues(string udfFieldName)
    {
      DataRow[] foundConfigurationRow = _dtblConfiguredUDFs.Select(string.Format("ColumnName = '{0}'", udfFieldName));
      if (foundConfigurationRow.Length == 0) throw new BLLException(string.Format("Field '{0}' was not found in UDF configuration for '{1}'.", udfFieldName, _sourceTableName));
      else
      {
        // Returns the configured text only; nothing in this class applies the default to a
        // property.
        return DBValueToCLRConverter.ToString(foundConfigurationRow[0]["DefaultValue"], "");
      }
    }

   /// <summary>
   /// This methods performs validations of the UDF informations
   /// </summary>
   /// <param name="validationResults">returns all validations results in dictionary</param>
    public void Validate(out Dictionary<string, string> validationResults)
    {
      // The flag is cleared first, so if a lookup below throws midway, the data stays marked
      // invalid.
      this._isDataValid = false;
      // Messages are keyed by property name. Dictionary.Add throws on a repeated key, so two
      // configuration rows with the same ColumnName would make the mandatory pass throw.
      Dictionary<string, string> details = new Dictionary<string, string>();
      string udfPropertyName = "";

      #region VALIDATE UDF PROPERTIES WHICH ARE MANDATORY
      // Selects mandatory rows whose ColumnName contains UDFSTRING, UDFNUM or UDFDATE.
      string udfRequiredFilter = "((ColumnName LIKE '%UDFSTRING%') OR (ColumnName LIKE '%UDFNUM%') OR (ColumnName LIKE '%UDFDATE%')) and IsMandatory = 1";
      DataView udfVisibleDataView = new DataView(this._dtblConfiguredUDFs, udfRequiredFilter, null, DataViewRowState.CurrentRows);
      foreach (DataRowView drview in udfVisibleDataView)
      {
        // Converts the column name to a property name, which serves both for reflection and for
        // the mask and type lookups below. An unrecognised column maps to "", and
        // GetInputMaskValues("") then throws BLLException, which stops Validate.
        udfPropertyName = GetUDFPropertyNameForUDFColumn(DBValueToCLRConverter.ToString(drview["ColumnName"],""));
        // When Prompt is null, the property name is used in messages instead.
        string prompt = DBValueToCLRConverter.ToString(drview["Prompt"], udfPropertyName);
        string InputMask = GetInputMaskValues(udfPropertyName);
        string dataType = GetDataType(udfPropertyName);
        PropertyInfo pi = this.GetType().GetProperty(udfPropertyName);
        object propertyValue = pi.GetValue(this, null);
        // For "String" fields, a non-empty value is checked against the input mask when one is
        // configured, and an empty or null value gets the mandatory message. The mask is checked
        // only here, so it applies only to mandatory string fields.
        if (dataType == "String")
        {
          if (!string.IsNullOrEmpty(Convert.ToString(propertyValue)))
          {
            #region Check Pattern
            if (!string.IsNullOrEmpty(InputMask))
            {
              if (!IsInputMaskChecked(InputMask, propertyValue.ToString()))
              {
                // For example, mask "99-aa" with value "12-A1" fails at the last character, and
                // the message repeats the mask followed by the legend of placeholder characters.
                details.Add(udfPropertyName, string.Format("UDF value is not in correct format as provided in input mask : {0}", InputMask + "\n" +
                                                                                                                                " a - Represents an alpha character (A-Z,a-z)\n" +
                                                                                                                                " 9 - Represents a numeric character (0-9) \n" +
                                                                                                                                " * -  Represents an alphanumeric character (A-Z,a-z,0-9) "));
              }
            }
            #endregion
          }
          else
          {
            details.Add(udfPropertyName, string.Format("Field '{0}' is mandatory and must contain some value.", prompt));
          }
        }
        // "Date" and "Numeric" fail only on null. The list types below also fail on an empty
        // string, because Convert.ToString(null) returns "".
        if (dataType == "Date" && propertyValue == null)
        {
            details.Add(udfPropertyName, string.Format("Field '{0}' is mandatory and must contain some value.", prompt));
        }
        if (dataType == "Numeric" && propertyValue == null)
        {
            details.Add(udfPropertyName, string.Format("Field '{0}' is mandatory and must contain some value.", prompt));
        }
        if (dataType == "EditableList" && string.IsNullOrEmpty(Convert.ToString(propertyValue)))
        {
          details.Add(udfPropertyName, string.Format("Field '{0}' is mandatory and must contain some value.", prompt));
        }
        if (dataType == "FixedList" && string.IsNullOrEmpty(Convert.ToString(propertyValue)))
        {
          details.Add(udfPropertyName, string.Format("Field '{0}' is mandatory and must contain some value.", prompt));
        }
      }
      #endregion

      #region VALIDATE UDF PROPERTIES WHICH ARE UNIQUE
      // Selects the rows marked unique among string, number and date columns; each property here
      // is checked by querying the source table.
      string udfUniqueFilter = "IsUnique = 1 AND ((ColumnName LIKE '%UDFSTRING%') OR (ColumnName LIKE '%UDFNUM%') OR (ColumnName LIKE '%UDFDATE%') and IsEnabled = 1)";
      DataView udfUniqueDataView = new DataView(this._dtblConfiguredUDFs, udfUniqueFilter, null, DataViewRowState.CurrentRows);
      foreach (DataRowView drview in udfUniqueDataView)
      {
        udfPropertyName = GetUDFPropertyNameForUDFColumn(DBValueToCLRConverter.ToString(drview["ColumnName"],""));
        string prompt = DBValueToCLRConverter.ToString(drview["Prompt"], udfPropertyName);
        PropertyInfo pi = this.GetType().GetProperty(udfPropertyName);
        object propertyValue = pi.GetValue(this, null);
        if (propertyValue != null)
        {
          // A boxed DateTime? with a value has type DateTime, so date fields are skipped and their
          // uniqueness is not checked.
          if (propertyValue.GetType() == typeof(DateTime))
          {
            continue;
          }

          // Empty values are skipped and never count as duplicates.
          if (string.IsNullOrEmpty(propertyValue.ToString()))
          {
            continue; 
          }
          string udfValue = propertyValue.ToString();
          string SQL = "";
          // Properties whose name contains "Num" are compared as unquoted literals. All others are
          // quoted with embedded single quotes doubled, e.g. O'Brien becomes 'O''Brien'. The
          // column compared is the property name, and the record's own row is excluded with
          // NOT(identifier) when an identifier is set.
          if (udfPropertyName.Contains("Num"))
          {
            if (this._udfDataRowIdentifier == null) 
              SQL = string.Format("SELECT * FROM {0} WHERE {1} = {2}", _sourceTableName, udfPropertyName, udfValue);
            else
              SQL = string.Format("SELECT * FROM {0} WHERE {1} = {2} AND NOT ({3})", _sourceTableName, udfPropertyName, udfValue, _udfDataRowIdentifier.ToString()); 
          }
          else
          {
            if (this._udfDataRowIdentifier == null) 
              SQL = string.Format("SELECT * FROM {0} WHERE {1} = '{2}'", _sourceTableName, udfPropertyName, udfValue.Replace("'", "''"));
            else
              SQL = string.Format("SELECT * FROM {0} WHERE {1} = '{2}' AND NOT ({3})", _sourceTableName, udfPropertyName, udfValue.Replace("'", "''"), _udfDataRowIdentifier.ToString()); 
          }
          DataSet dataSet = this._genericDAL.GetDataSet(SQL);
          // Any returned row counts as a duplicate. ContainsKey keeps the first message when the
          // field already failed its mandatory check, and avoids the exception Add would throw on
          // a repeated key.
          if (dataSet.Tables[0].Rows.Count > 0 && !details.ContainsKey(udfPropertyName)) details.Add(udfPropertyName, string.Format("Field '{0}' is marked unique but has duplicate value.", prompt));
        }
      }
      #endregion

      // The results dictionary is always assigned, and is empty when everything passed.
      this._isDataValid = details.Count == 0;
      validationResults = details;
    }
    /// <summary>
    /// This method  determines whether the controller need to show the UDF entry dialog or directly commit the values to database.
    /// If any UDF field is mandatory then UDF dialog is needed or else not
    /// </summary>
    /// <param name="tableName"></param>
    /// <param name="emptyUDFs"></param>
    /// <returns></returns>
    public bool IsUDFEntryRequired(string tableName, List<string> emptyUDFs)
    {
      // Reads the configuration fresh for the given table, limited to mandatory enabled fields,
      // and does not use the cached table, so it can be called before any Load method. It returns
      // true at the first name in emptyUDFs that is a mandatory column; an empty list gives false.
      DataTable dtblUDFConfiguration = _genericDAL.GetDataSet("v_UDFConfigDetail", null, new FilterCriteria("TableName = '" + tableName + "' and IsMandatory = 1 and IsEnabled = 1 "), null).Tables[0];
      foreach (string udfFieldName in emptyUDFs)
      {
        DataRow[] foundConfigurationRow = dtblUDFConfiguration.Select(string.Format("ColumnName = '{0}'", udfFieldName));
        if (foundConfigurationRow.Length != 0) return true;
      }
      return false;
    }
    #region Private methods

    private DataTable GetConfiguredUDFs(string tableName)
    {
      // Throws when tableName is null or empty.
      Guard.ArgumentNotNullOrEmptyString(tableName, "tableName");

      // Only enabled rows are loaded, so a disabled field behaves as unconfigured: the getters
      // throw, GetPrompt returns "" and IsVisible is false.
      DataSet UDFConfigData = this._genericDAL.GetDataSet("v_UDFConfigDetail", null, new FilterCriteria("TableName = '" + tableName + "' and IsEnabled = 1"), null);
      return UDFConfigData.Tables[0];
    }

    /// <summary>
    /// Runs the LookUpQuery text stored in the field's configuration and returns its first table.
    /// It returns null when that text is empty or null, and throws BLLException when the field is
    /// not configured.
    /// </summary>
    public DataTable GetLookUpQuery(string columnName) 
    {
      DataRow[] foundConfigurationRow = _dtblConfiguredUDFs.Select(string.Format("ColumnName = '{0}'", columnName));
      if (foundConfigurationRow.Length == 0) throw new BLLException(string.Format("Field '{0}' was not found in UDF configuration for '{1}'.", columnName, _sourceTableName));
      else
      {
        string lookupQuery = DBValueToCLRConverter.ToString(foundConfigurationRow[0]["LookUpQuery"], "");
        if (lookupQuery != string.Empty)
        {
            dstUDFLookUpRows = this._genericDAL.GetDataSet(lookupQuery);
            return dstUDFLookUpRows.Tables[0];
        }
        else
            return null;
      }
    }

    private DataRow GetConfiguredUDFValues(string tableName, FilterCriteria UDFDataRowIdentifier)
    {
      Guard.ArgumentNotNullOrEmptyString(tableName, "tableName");

      // The identifier's text becomes the WHERE clause. Only the first row is used when several
      // match, and no match throws an Exception naming the table and condition.
      string filter = UDFDataRowIdentifier.ToString();
      string query = string.Format("Select * from {0} where {1}", tableName, filter);
      DataSet UDFConfigData = this._genericDAL.GetDataSet(query);
      if (UDFConfigData.Tables[0].Rows.Count == 0) throw new Exception(string.Format("No data found in {0} with condition '{1}'", tableName, filter));
      return UDFConfigData.Tables[0].Rows[0];
    }

    /// <summary>
    /// Keys are compared in upper case and unknown keys are ignored. Every dictionary must be
    /// non-null, because its Keys are enumerated; pass an empty one for a type with no values.
    /// Assignments go through the setters, so each one marks the data invalid.
    /// </summary>
    private void LoadConfiguredUDFValues(Dictionary<string, string> currentStringValues
		                                  ,Dictionary<string, int?> currentIntValues
		                                  ,Dictionary<string, decimal?> currentDecimalValues
		                                  ,Dictionary<string, DateTime?> currentDateValues)
    {
      foreach (string udfField in currentStringValues.Keys)
      {
        string value =  currentStringValues[udfField];
        if (udfField.ToUpper() == "UDFSTRING1") UDFString1 = value;
        if (udfField.ToUpper() == "UDFSTRING2") UDFString2 = value;
        if (udfField.ToUpper() == "UDFSTRING3") UDFString3 = value;
        if (udfField.ToUpper() == "UDFSTRING4") UDFString4 = value;
        if (udfField.ToUpper() == "UDFSTRING5") UDFString5 = value;
        if (udfField.ToUpper() == "UDFSTRING6") UDFString6 = value;
        if (udfField.ToUpper() == "UDFSTRING7") UDFString7 = value;
        if (udfField.ToUpper() == "UDFSTRING8") UDFString8 = value;
        if (udfField.ToUpper() == "UDFSTRING9") UDFString9 = value;
        if (udfField.ToUpper() == "UDFSTRING10") UDFString10 = value;
      }
      foreach (string udfField in currentIntValues.Keys)
      {
        int? value = currentIntValues[udfField];
        if (udfField.ToUpper() == "UDFNUM01") UDFNum01 = value;
        if (udfField.ToUpper() == "UDFNUM02") UDFNum02 = value;
        if (udfField.ToUpper() == "UDFNUM03") UDFNum03 = value;
        if (udfField.ToUpper() == "UDFNUM04") UDFNum04 = value;
        if (udfField.ToUpper() == "UDFNUM05") UDFNum05 = value;
      }
      foreach (string udfField in currentDecimalValues.Keys)
      {
        decimal? value = currentDecimalValues[udfField];
        if (udfField.ToUpper() == "UDFDECIMAL1") UDFDecimal1 = value;
        if (udfField.ToUpper() == "UDFDECIMAL2") UDFDecimal2 = value;
        if (udfField.ToUpper() == "UDFDECIMAL3") UDFDecimal3 = value;
        if (udfField.ToUpper() == "UDFDECIMAL4") UDFDecimal4 = value;
        if (udfField.ToUpper() == "UDFDECIMAL5") UDFDecimal5 = value;
      }
      foreach (string udfField in currentDateValues.Keys)
      {
        DateTime? value = currentDateValues[udfField];
        if (udfField.ToUpper() == "UDFDATE01") UDFDate01 = value;
        if (udfField.ToUpper() == "UDFDATE02") UDFDate02 = value;
        if (udfField.ToUpper() == "UDFDATE03") UDFDate03 = value;
        if (udfField.ToUpper() == "UDFDATE04") UDFDate04 = value;
        if (udfField.ToUpper() == "UDFDATE05") UDFDate05 = value;
      }
    }
    /// <summary>
    /// Only columns that have an enabled configuration row are read; all other properties keep
    /// their values. Each configured column name must exist in the row, or the DataRow indexer
    /// throws.
    /// </summary>
    private void LoadConfiguredUDFValues(DataRow dataRowWithUDFValues)
    {
      string udfColumnName;
      string udfColumnValue;
      string udfNameFilter;

      udfNameFilter = "ColumnName LIKE '%UDFSTRING%' and IsEnabled = 1 ";
      DataView udfSelectedStringDataView = new DataView(this._dtblConfiguredUDFs, udfNameFilter, null, DataViewRowState.CurrentRows);
      foreach (DataRowView drview in udfSelectedStringDataView)
      {
        udfColumnName = DBValueToCLRConverter.ToString(drview["ColumnName"], "");
        // String values are read with "" passed as the converter's default.
        udfColumnValue = DBValueToCLRConverter.ToString(dataRowWithUDFValues[udfColumnName], "");
        if (udfColumnName.ToUpper() == "UDFSTRING1") UDFString1 = udfColumnValue;
        if (udfColumnName.ToUpper() == "UDFSTRING2") UDFString2 = udfColumnValue;
        if (udfColumnName.ToUpper() == "UDFSTRING3") UDFString3 = udfColumnValue;
        if (udfColumnName.ToUpper() == "UDFSTRING4") UDFString4 = udfColumnValue;
        if (udfColumnName.ToUpper() == "UDFSTRING5") UDFString5 = udfColumnValue;
        if (udfColumnName.ToUpper() == "UDFSTRING6") UDFString6 = udfColumnValue;
        if (udfColumnName.ToUpper() == "UDFSTRING7") UDFString7 = udfColumnValue;
        if (udfColumnName.ToUpper() == "UDFSTRING8") UDFString8 = udfColumnValue;
        if (udfColumnName.ToUpper() == "UDFSTRING9") UDFString9 = udfColumnValue;
        if (udfColumnName.ToUpper() == "UDFSTRING10") UDFString10 = udfColumnValue;
      }
      udfNameFilter = "ColumnName LIKE '%UDFNUM%' and IsEnabled = 1 ";
      DataView udfSelectedNumDataView = new DataView(this._dtblConfiguredUDFs, udfNameFilter, null, DataViewRowState.CurrentRows);
      foreach (DataRowView drview in udfSelectedNumDataView)
      {
        udfColumnName = DBValueToCLRConverter.ToString(drview["ColumnName"], "");
        int? udfColumnValueNum = DBValueToCLRConverter.ToNullableInt(dataRowWithUDFValues[udfColumnName]);
        if (udfColumnName.ToUpper() == "UDFNUM01") UDFNum01 = udfColumnValueNum;
        if (udfColumnName.ToUpper() == "UDFNUM02") UDFNum02 = udfColumnValueNum;
        if (udfColumnName.ToUpper() == "UDFNUM03") UDFNum03 = udfColumnValueNum;
        if (udfColumnName.ToUpper() == "UDFNUM04") UDFNum04 = udfColumnValueNum;
        if (udfColumnName.ToUpper() == "UDFNUM05") UDFNum05 = udfColumnValueNum;
      }
      udfNameFilter = "ColumnName LIKE '%UDFDECIMAL%' and IsEnabled = 1 ";
      DataView udfSelectedDecimalDataView = new DataView(this._dtblConfiguredUDFs, udfNameFilter, null, DataViewRowState.CurrentRows);
      foreach (DataRowView drview in udfSelectedDecimalDataView)
      {
        udfColumnName = DBValueToCLRConverter.ToString(drview["ColumnName"], "");
        // Decimals are converted inline: DBNull becomes null, and anything else goes through
        // Convert.ToDecimal.
        decimal? udfColumnValueDecimal = dataRowWithUDFValues[udfColumnName] == DBNull.Value ? (decimal?)null : Convert.ToDecimal(dataRowWithUDFValues[udfColumnName]);
        if (udfColumnName.ToUpper() == "UDFDECIMAL1") UDFDecimal1 = udfColumnValueDecimal;
        if (udfColumnName.ToUpper() == "UDFDECIMAL2") UDFDecimal2 = udfColumnValueDecimal;
        if (udfColumnName.ToUpper() == "UDFDECIMAL3") UDFDecimal3 = udfColumnValueDecimal;
        if (udfColumnName.ToUpper() == "UDFDECIMAL4") UDFDecimal4 = udfColumnValueDecimal;
        if (udfColumnName.ToUpper() == "UDFDECIMAL5") UDFDecimal5 = udfColumnValueDecimal;
      }
      udfNameFilter = "ColumnName LIKE '%UDFDATE%' and IsEnabled = 1 ";
      DataView udfSelectedDateDataView = new DataView(this._dtblConfiguredUDFs, udfNameFilter, null, DataViewRowState.CurrentRows);
      foreach (DataRowView drview in udfSelectedDateDataView)
      {
        udfColumnName = DBValueToCLRConverter.ToString(drview["ColumnName"], "");
        DateTime? udfColumnValueDate = DBValueToCLRConverter.ToNullableDateTime(dataRowWithUDFValues[udfColumnName]);
        if (udfColumnName.ToUpper() == "UDFDATE01") UDFDate01 = udfColumnValueDate;
        if (udfColumnName.ToUpper() == "UDFDATE02") UDFDate02 = udfColumnValueDate;
        if (udfColumnName.ToUpper() == "UDFDATE03") UDFDate03 = udfColumnValueDate;
        if (udfColumnName.ToUpper() == "UDFDATE04") UDFDate04 = udfColumnValueDate;
        if (udfColumnName.ToUpper() == "UDFDATE05") UDFDate05 = udfColumnValueDate;
      }
    }
    /// <summary>
    /// Called by every UDF property setter so that IsDataValid reflects only a Validate run made
    /// after the last change.
    /// </summary>
    private void MarkInvalid()
    {
      this._isDataValid = false;
    }
    /// <summary>
    /// Upper-cases the column name and returns the matching property name, e.g. "udfnum03" becomes
    /// "UDFNum03". Any other input, including decimal columns, returns "".
    /// </summary>
    private string GetUDFPropertyNameForUDFColumn(string udfColumnName)
    {
      if (udfColumnName.ToUpper() == "UDFSTRING1") return "UDFString1";
      else if (udfColumnName.ToUpper() == "UDFSTRING2") return "UDFString2";
      else if (udfColumnName.ToUpper() == "UDFSTRING3") return "UDFString3";
      else if (udfColumnName.ToUpper() == "UDFSTRING4") return "UDFString4";
      else if (udfColumnName.ToUpper() == "UDFSTRING5") return "UDFString5";
        else if (udfColumnName.ToUpper() == "UDFSTRING6") return "UDFString6";
        else if (udfColumnName.ToUpper() == "UDFSTRING7") return "UDFString7";
        else if (udfColumnName.ToUpper() == "UDFSTRING8") return "UDFString8";
        else if (udfColumnName.ToUpper() == "UDFSTRING9") return "UDFString9";
        else if (udfColumnName.ToUpper() == "UDFSTRING10") return "UDFString10";

        else if (udfColumnName.ToUpper() == "UDFNUM01") return "UDFNum01";
      else if (udfColumnName.ToUpper() == "UDFNUM02") return "UDFNum02";
      else if (udfColumnName.ToUpper() == "UDFNUM03") return "UDFNum03";
      else if (udfColumnName.ToUpper() == "UDFNUM04") return "UDFNum04";
      else if (udfColumnName.ToUpper() == "UDFNUM05") return "UDFNum05";

      else if (udfColumnName.ToUpper() == "UDFDATE01") return "UDFDate01";
      else if (udfColumnName.ToUpper() == "UDFDATE02") return "UDFDate02";
      else if (udfColumnName.ToUpper() == "UDFDATE03") return "UDFDate03";
      else if (udfColumnName.ToUpper() == "UDFDATE04") return "UDFDate04";
      else if (udfColumnName.ToUpper() == "UDFDATE05") return "UDFDate05";

      return "";
    }
    /// <summary>
    /// The second parameter is the value to test. The mask is turned into one list entry per
    /// character: a Regex for the placeholders 9, a and *, or the literal char otherwise. The value
    /// must have exactly the mask's length and match it position by position. For example, mask
    /// "99-aa" accepts "12-AB", rejects "12-A1" at the last position, and rejects "12AB" on length.
    /// An empty mask with an empty value returns true, while a null mask or value throws.
    /// </summary>
    public bool IsInputMaskChecked(string Mask, string UDFColumnName)
    {
        string _Mask = Mask;
        string UDFColumnValue = UDFColumnName;

        // To help with constructing the final regular expression,
        // the Keys (placeholders) and their Values (regular expressions for them) are stored in a dictionary.
        // Each key is used for character code, and a Value will be a regular expression for a common case: [a-z] or \d, for example
        Dictionary<string, string> retDict = new Dictionary<string, string>();
        retDict.Add("9", "[0-9]");
        retDict.Add("a", "[A-Za-z]");
        retDict.Add("*", "[A-Za-z0-9]");

        // As we loop through each character in the test string, we will store the regular expressions that we 
        // construct based on testing the string mask in a generic list. Items can either be a string or a regular expression
        List<object> ListStringMask = new List<object>();

        // find the length of the mask
        int lenmask = _Mask.Length;

        // Cycle through each character in the given mask, substituting regular expressions for placeholders.
        char[] TestMasklist = _Mask.ToCharArray();
        foreach (char strMask in TestMasklist)
        {
            // Check whether this mask character is one of the regular expression placeholders.
            var retCount = retDict.Keys.Where(o => o == strMask.ToString()).Count();
            if (retCount > 0)
            {
                // We found a regular expression character (9, *, a, etc...)
                ListStringMask.Add(new System.Text.RegularExpressions.Regex(retDict[strMask.ToString()]));
            }
            else
            {
                ListStringMask.Add(strMask);
            }
        }


        // Loop through every character the user entered.
        char[] TestInput = UDFColumnValue.ToCharArray();
        List<string> ListUDFValueChar = new List<string>();
        bool bError = false;
        // A length mismatch fails immediately, before any character is compared.
        if (TestInput.Length == ListStringMask.Count)
        {
            for (int i = 0; i < TestInput.Length; i++)
            {
                char EnterdValue = TestInput[i];
                if (i < ListStringMask.Count)
                {
                    if (ListStringMask[i] is System.Text.RegularExpressions.Regex)
                    {
                        System.Text.RegularExpressions.Regex rRegEx = ListStringMask[i] as System.Text.RegularExpressions.Regex;
                        if (rRegEx != null)
                        {
                            // The input is a single character and the pattern is a single
                            // character class, so a successful match means that character belongs
                            // to the class.
                            if (rRegEx.Match(EnterdValue.ToString()).Success)
                            {
                                ListUDFValueChar.Add(EnterdValue.ToString());
                            }
                            else
                            {
                                // regular expression returned false.
                                bError = true;
                                break;
                            }
                        }
                        else
                        {
                            bError = true;
                            break;
                        }
                    }
                    // Any character that is not a regular expression placeholder
                    // must exactly match what the user entered.
                    else if (ListStringMask[i] is char)
                    {
                        // Literal mask characters must match exactly, including case.
                        char charListStringMask = Convert.ToChar(ListStringMask[i]);
                        if (charListStringMask != EnterdValue)
                        {
                            bError = true;
                            break;
                        }
                    }
                    else
                    {
                        bError = true;
                        break;
                    }
                    if (bError)
                    {
                        break;
                    }

                }
                else
                {
                    bError = true;
                }
            }
        }
        else
        {
            bError = true;
        }
        // Returns true only when the length matched and no position set the error flag.
        if (!bError)
        {
            return true;    //Entered value is correct
        }
        else
        {
            return false;   //Entered value is incorrect wrt input mask
        }
    }
    #endregion
  }
}
