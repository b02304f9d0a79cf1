/*
 * Business object for one document numbering scheme. Load copies a single data row from the data
 * access layer into private fields, and the properties read and write those fields through
 * GetProperty and SetProperty. Initialize resolves the data access object and subscribes the
 * object to its own PropertyChanged event. After that, edits to the prefix, suffix or sequence
 * settings rebuild SampleDocNo, and changing ResetType away from "S" drops the reset information.
 * New_Data and Get_Data share one path: a new object queries an empty table and adds a blank row,
 * so Load always has a row to read and falls back to its defaults.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security;
using NPOS.Types.DocNumberingScheme;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.DocNumberingScheme.Business
{
    #region IDocNumberingSchemeModel
    public class DocNumberingSchemeModel : RootBusinessObjectBase, IDocNumberingScheme
    {
        #region instance variables
        /// <summary>
        /// Id has no setter, so this field changes only in Load.
        /// </summary>
        private int _id;
        private int _seqStartFrom;
        private int _seqSegmentLength;

        private string _name;
        private string _prefixFormat;
        private string _suffixFormat;
        private string _seqPaddingCharacter;
        private string _resetType;
        private string _menuName;
        private string _sampleDocNo;

        /// <summary>
        /// Nullable because the reset month and day columns may be empty; Load passes them to
        /// DocNumberingResetInfo.GetResetInfo.
        /// </summary>
        private int? _resetDay;
        private int? _resetMonth;

        private bool _isExtinct;

        // common to both business objects and data access objects | ALL instance variables captured from or loaded into, database and GUI
        private long _timestamp;
        private int _creatorId;
        private string _creatorName;
        private DateTime _createdOn;

        private int _modifierId;
        private string _modifierName;
        private DateTime _modifiedOn;
        /// <summary>
        /// Changed only by Load, AssignNumberingResetInformation and
        /// RemoveNumberingResetInformation; the ResetInfo property has no setter.
        /// </summary>
        private DocNumberingResetInfo _resetInfo;
        private bool _isGlobalUnique;

        private IDocNumberingSchemeDataAccess _DAL;
        /// <summary>
        /// Key used to look up which roles may read this object.
        /// </summary>
        private const string ModuleShortCode = "DocumentNumberingScheme";
        #endregion

        #region BO initialization
        protected override void Initialize()
        {
            // The handler is attached here, so every later property change can trigger the sample
            // number rebuild and the reset info clean-up.
            _DAL = Unity.Instance.Resolve<IDocNumberingSchemeDataAccess>();
            this.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(DocNumberingSchemeModel_PropertyChanged);
        }
        #endregion BO initialization
        #region IItem Members

        // properties
        public int Id
        {
            get
            {
                return GetProperty<int>("Id", this._id, 0);
            }
        }
        public string Name
        {
            get
            {
                return GetProperty<string>("Name", this._name, "");
            }
            set
            {
                // The value is trimmed before it is stored. Because Trim is called on it, a null
                // value throws NullReferenceException.
                SetProperty<string>("Name", ref this._name, value.Trim());
            }
        }
        public string PrefixFormat
        {
            get
            {
                return GetProperty<string>("PrefixFormat", this._prefixFormat, "");
            }
            set
            {
                SetProperty<string>("PrefixFormat", ref this._prefixFormat, value.Trim());
            }
        }
        public string SuffixFormat
        {
            get
            {
                return GetProperty<string>("SuffixFormat", this._suffixFormat, "");
            }
            set
            {
                SetProperty<string>("SuffixFormat", ref this._suffixFormat, value.Trim());
            }
        }
        public int SeqStartFrom
        {
            get
            {
                return GetProperty<int>("SeqStartFrom", this._seqStartFrom, 0);
            }
            set
            {
                SetProperty<int>("SeqStartFrom", ref this._seqStartFrom, value);
            }
        }
        public int SeqSegmentLength
        {
            get
            {
                return GetProperty<int>("SeqSegmentLength", this._seqSegmentLength, 0);
            }
            set
            {
                SetProperty<int>("SeqSegmentLength", ref this._seqSegmentLength, value);
            }
        }
        public string SeqPaddingCharacter
        {
            get
            {
                return GetProperty<string>("SeqPaddingCharacter", this._seqPaddingCharacter, "");
            }
            set
            {
                // Unlike the prefix and suffix, the padding is not trimmed, so a space is kept as
                // a padding character.
                SetProperty<string>("SeqPaddingCharacter", ref this._seqPaddingCharacter, value);
            }
        }
        public string ResetType
        {
            get
            {
                return GetProperty<string>("ResetType", this._resetType, "");
            }
            set
            {
                // The PropertyChanged handler checks for this property name and clears ResetInfo
                // unless the new value is "S".
                SetProperty<string>("ResetType", ref this._resetType, value);
            }
        }
        public DocNumberingResetInfo ResetInfo
        {
            get
            {
                return GetProperty<DocNumberingResetInfo>("ResetInfo", this._resetInfo, null);
            }
        }
        public string MenuName
        {
            get
            {
                // Both the getter and the setter use the key "MenuShortCode", not "MenuName".
                return GetProperty<string>("MenuShortCode", this._menuName, "");
            }
            set
            {
                SetProperty<string>("MenuShortCode", ref this._menuName, value);
            }
        }
        public string SampleDocNo
        {
            get
            {
                return GetProperty<string>("SampleDocNo", this._sampleDocNo, "");
            }
            set
            {
                SetProperty<string>("SampleDocNo", ref this._sampleDocNo, value);
            }
        }
        public bool IsExtinct
        {
            get
            {
                return GetProperty<bool>("IsExtinct", this._isExtinct, false);
            }
            set
            {
                SetProperty<bool>("IsExtinct", ref this._isExtinct, value);
            }
        }
        public bool IsGlobalUnique
        {
            get
            {
                return GetProperty<bool>("IsGlobalUnique", this._isGlobalUnique, false);
            }
            set
            {
                SetProperty<bool>("IsGlobalUnique", ref this._isGlobalUnique, value);
            }
        }


        /// <summary>
        /// Returns 12 rows numbered 1 to 12 with fixed English abbreviations that do not follow the
        /// culture. The columns are added without a type, so they are string columns and MonthNo
        /// holds "1" to "12".
        /// </summary>
        public DataTable GetMonths()
        {
            DataTable dtMonths = new DataTable();
            dtMonths.Columns.Add("MonthNo");
            dtMonths.Columns.Add("MonthName");
            string[] monthNames = { "Jan", "Feb", "Mar", "Apr", "May", "Jun", "Jul", "Aug", "Sep", "Oct", "Nov", "Dec" };
            int monthNo = 0;
            for (int counter = 0; counter < monthNames.Length; counter++)
            {
                monthNo = counter + 1;
                dtMonths.Rows.Add(monthNo, monthNames[counter]);
            }
            return dtMonths;
        }
        /// <summary>
        /// Rejects months outside 1 to 12 with a BLLException. Days are counted for the current
        /// year, so month 2 gives 29 rows in a leap year and 28 otherwise. The Day column is a
        /// string column.
        /// </summary>
        public DataTable GetDays(int month)
        {
            DataTable dtDays = new DataTable();
            dtDays.Columns.Add("Day");
            if (month <= 0 || month > 12) throw new BLLException(string.Format(AppContext.ResourceManager.GetString("DocNumberingScheme_InvalidMonth"), month));
            int dayCount = DateTime.DaysInMonth(DateTime.Today.Year, month); ;
            for (int counter = 1; counter <= dayCount; counter++)
                dtDays.Rows.Add(counter);
            return dtDays;
        }
        /// <summary>
        /// Both values must pass the positive-integer guards before the reset type is checked. Only
        /// a scheme with ResetType "S" may take a reset date; any other type throws a BLLException.
        /// </summary>
        public void AssignNumberingResetInformation(int? month, int? day)
        {
            Guard.ArgumentMustBePositiveInteger(month, "month");
            Guard.ArgumentMustBePositiveInteger(day, "day");

            if (this.ResetType != "S")
                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("DocNumberingScheme_ResetType")));

            DocNumberingResetInfo resetInfo = DocNumberingResetInfo.GetResetInfo(month, day);
            _resetInfo = resetInfo;
            OnPropertyChanged("ResetInfo");
        }
        /// <summary>
        /// Called by the PropertyChanged handler when ResetType leaves "S", as well as directly.
        /// </summary>
        public void RemoveNumberingResetInformation()
        {
            this._resetInfo = null;
            OnPropertyChanged("ResetInfo");
        }
        #endregion
        #region AuthorizationRules

        /// <summary>
        /// No member-level rules are added for the type or the instance; access is controlled only
        /// by the object rule below.
        /// </summary>
        protected override void AddMemberAuthorizationRulesForType()
        {
        }

        protected override void AddMemberAuthorizationRulesForInstance()
        {
        }
        /// <summary>
        /// Declared with "new" to hide the base method. It grants Get on this type to the roles
        /// that the rights reader returns for ModuleShortCode.
        /// </summary>
        protected static new void AddObjectAuthorizationRules()
        {
            IModuleRightsReader moduleRightsReader = Unity.Instance.Resolve<IModuleRightsReader>();
            List<string> roles = moduleRightsReader.GetGetAllowedRoles(ModuleShortCode);
            AuthorizationRules.AllowGet(typeof(DocNumberingSchemeModel), roles.ToArray());
        }
        #endregion

        #region RootBusinessBase

        protected override void New_Data()
        {
            // The filter "1 = 2" is never true, so the query returns the column layout with no
            // rows. Get_Data then adds a blank row for the new object.
            Get_Data(new FilterCriteria("1 = 2"));
        }

        protected override void Get_Data(FilterCriteria criteria)
        {
            // Passing null for the columns and the sort asks for the view's default columns and
            // order.
            DataSet dsDocNumberingScheme = _DAL.GetDocSchemes(null, criteria, null);

            // The blank row is all DBNull, so Load uses its fallbacks: start 1, segment length 5,
            // reset type "S", and empty strings.
            if (this.IsNew)
            {
                DataRow emptyRow = dsDocNumberingScheme.Tables[0].NewRow();
                dsDocNumberingScheme.Tables[0].Rows.Add(emptyRow);
            }

            // Load reads only Rows[0], so a filter that matches several schemes loads the first
            // one.
            Load(dsDocNumberingScheme);
        }

        protected override DataSet Get_List(ColumnList columns, FilterCriteria criteria, SortOrder sortOrder)
        {
            return _DAL.GetDocSchemes(columns, criteria, sortOrder);
        }
        #endregion
        #region private methods
        #region IDocNumberingScheme Loader
        private void Load(DataSet docNumberingScheme)
        {
            DataRow dr = docNumberingScheme.Tables[0].Rows[0];

            // Properties
            _id = DBValueToCLRConverter.ToInt(dr["docschemeid"], 0);
            // Fields are assigned directly rather than through the setters, so no PropertyChanged
            // fires here and the stored sample number is not rebuilt. The lower-case names still
            // match, because DataTable column lookup ignores case.
            _name = DBValueToCLRConverter.ToString(dr["docschemename"], "");
            _prefixFormat = DBValueToCLRConverter.ToString(dr["prefixformat"], "");
            _suffixFormat = DBValueToCLRConverter.ToString(dr["suffixformat"], "");
            _seqStartFrom = DBValueToCLRConverter.ToInt(dr["seqstartfrom"], 1);
            _seqSegmentLength = DBValueToCLRConverter.ToInt(dr["seqsegmentlength"], 5);
            _seqPaddingCharacter = DBValueToCLRConverter.ToString(dr["seqpaddingchar"], "");
            _resetType = DBValueToCLRConverter.ToString(dr["resettype"], "S");
            _resetMonth = DBValueToCLRConverter.ToNullableInt(dr["resetmonth"]);
            _resetDay = DBValueToCLRConverter.ToNullableInt(dr["resetday"]);
            // The reset info is rebuilt from the stored month and day, so it stays consistent with
            // the loaded row.
            _resetInfo = DocNumberingResetInfo.GetResetInfo(_resetMonth, _resetDay);
            _isExtinct = DBValueToCLRConverter.ToBoolean(dr["isextinct"]);
            _isGlobalUnique = DBValueToCLRConverter.ToBoolean(dr["isGlobalUnique"]);
            _sampleDocNo = DBValueToCLRConverter.ToString(dr["sampleno"], "");
            _menuName = DBValueToCLRConverter.ToString(dr["menuname"], "");

            // common to both business objects and data access objects | ALL instance variables captured from or loaded into, database and GUI
            _timestamp = DBValueToCLRConverter.ToInt64(dr["DataVersion"], 0);

            // Creator and modifier details are read only for existing rows; a new object keeps the
            // field defaults.
            if (!this.IsNew)
            {
                _creatorId = DBValueToCLRConverter.ToInt(dr["CreatedById"], 0);
                _creatorName = DBValueToCLRConverter.ToString(dr["CreatedBy"], "");
                _createdOn = DBValueToCLRConverter.ToDateTime(dr["CreatedOn"], AppContext.CurrentDate);
            }

            if (!this.IsNew)
            {
                _modifierId = DBValueToCLRConverter.ToInt(dr["LastModifiedById"], 0);
                _modifierName = DBValueToCLRConverter.ToString(dr["LastModifiedBy"], "");
                _modifiedOn = DBValueToCLRConverter.ToDateTime(dr["LastModifiedOn"], AppContext.CurrentDate);
            }
        }
        #endregion
        /// <summary>
        /// Rebuilds _sampleDocNo from the current fields, without raising PropertyChanged for it.
        /// Example: start 1, length 5, padding "0" and prefix "INV-". The start value "1" is 1
        /// character long, so 4 padding characters are added, giving "00001" and then "INV-00001".
        /// A start of 123456 with length 5 is longer than the segment, so the sample is empty. A
        /// padding string with two characters is repeated the same number of times, which doubles
        /// the padding width.
        /// </summary>
        private void GenerateSampleDocNo()
        {
            string sampleDocNo = "";
            string paddingChar = "";
            // Keywords are expanded before the lengths are checked. The formats are never null
            // after Load, which stores "" for empty columns.
            string prefix = GetStringFromKeyword(this._prefixFormat);
            string suffix = GetStringFromKeyword(this._suffixFormat);
            // A segment length of 0 always clears the sample.
            if (this._seqSegmentLength == 0 || this._seqStartFrom.ToString().Length == 0)
            {
                this._sampleDocNo = "";
                return;
            }
            else if (this._seqSegmentLength < this._seqStartFrom.ToString().Length)
            {
                this._sampleDocNo = "";
                return;
            }
            else
            {
                if (this._seqSegmentLength > this._seqStartFrom.ToString().Length)
                {
                    if (!String.IsNullOrEmpty(this._seqPaddingCharacter))
                    {
                        for (int counter = 0; counter < this._seqSegmentLength - this._seqStartFrom.ToString().Length; counter++)
                            paddingChar += this._seqPaddingCharacter;
                    }
                }
                if (this._seqStartFrom.ToString().Length > 0)
                    sampleDocNo = paddingChar + this._seqStartFrom;
                // The prefix is added only when the raw format is non-empty; the text added is the
                // version with keywords expanded.
                if (!String.IsNullOrEmpty(this._prefixFormat))
                    sampleDocNo = prefix + sampleDocNo;
                if (!String.IsNullOrEmpty(this._suffixFormat))
                    sampleDocNo = sampleDocNo + suffix;
            }
            this._sampleDocNo = sampleDocNo;
        }

        /// <summary>
        /// Reacts to the object's own property changes, matching on the property name strings
        /// passed to SetProperty.
        /// </summary>
        private void DocNumberingSchemeModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ResetType" && this._resetType != "S")
                this.RemoveNumberingResetInformation();
            if (e.PropertyName == "PrefixFormat" || e.PropertyName == "SuffixFormat" || e.PropertyName == "SeqSegmentLength" || e.PropertyName == "SeqPaddingCharacter" || e.PropertyName == "SeqStartFrom")
                GenerateSampleDocNo();
        }
        /// <summary>
        /// Checks keywords in the order DD, DAY, MON, YY, YYYY and replaces every one
        /// found. For example, in "[DD]-[MON]" both the day and the month are replaced. Values come from
        /// AppContext.CurrentDate, and the "dddd" and "MMM" names follow the current culture.
        /// </summary>
        private string GetStringFromKeyword(string format)
        {
            // Optional prefix & suffix
            if (format.Contains("[DD]"))
                format = format.Replace("[DD]", AppContext.CurrentDate.ToString("dd"));
            if (format.Contains("[DAY]"))
                format = format.Replace("[DAY]", AppContext.CurrentDate.ToString("dddd"));
            if (format.Contains("[MON]"))
                format = format.Replace("[MON]", AppContext.CurrentDate.ToString("MMM"));
            // "[YYYY]" is not matched by the "[YY]" check, because after "[YY" the next character
            // is "Y" rather than "]"; each year keyword is replaced on its own.
            if (format.Contains("[YY]"))
                format = format.Replace("[YY]", AppContext.CurrentDate.ToString("yy"));
            if (format.Contains("[YYYY]"))
                format = format.Replace("[YYYY]", AppContext.CurrentDate.ToString("yyyy"));
            return format;

        }
        #endregion private methods
    }
    #endregion
}
