/*
 * Builds document numbers from a loaded numbering scheme: bracketed tokens in the prefix and
 * suffix templates are filled from the document date, and a padded sequence value sits between
 * them. The sequence comes from a cache row for this scheme, series, terminal and user, or else
 * from a new increment of the scheme's series counter. A scheme must be loaded by id or name
 * before GenerateNextNumber is called, which writes the number into the caller's document row and
 * sets IsGenerated. ClearDocnumberCache later deletes the cache rows, so the next call takes a
 * fresh counter value.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Globalization;

using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Core;

using NPOS.Types.DocNumbering;
using NPOS.Types.DocNumberingScheme.DocNumberingCollections;
using NPOS.Types.DocNumberingScheme;



namespace IXLEDEX.DocNumbering.Business
{
    public partial class DocNumberGenerator : IDocNumberGenerator
    {
        /// <summary>
        /// Scheme settings read by the generation helpers; _resetType picks how GetSeriesCode
        /// splits the counter into series, and _resetDay/_resetMonth mark the start of a yearly
        /// series.
        /// </summary>
        int _schemeId;
        int _seqSegmentLength = 0;
        int _resetDay = 0;
        int _resetMonth = 0;
        /// <summary>
        /// Together with the scheme id, these scope the cache rows that NextDocNo reads and
        /// ClearDocnumberCache deletes.
        /// </summary>
        int _terminalId = 0;
        int _userid = 0;

        bool _isExtinct;

        long _seqStartFrom = 0;
        long _seqNextValue = 0;
        long _seqLastValue = 0;

        string _name;
        string _prefixFormat;
        string _suffixFormat;
        string _seqPaddingChar;
        string _resetType;
        string _menuName;
        string _sampleNo;
        string _siteUniqueIDForDocGeneration;

        /// <summary>
        /// Used only for abbreviated month names in yearly series codes; LoadScheme creates it as a
        /// new DateTimeFormatInfo, which holds invariant-culture names.
        /// </summary>
        DateTimeFormatInfo dtformat;
        /// <summary>
        /// Per-call state written by NextDocNo; _docDate must be set before GetDynamicValue or
        /// GetSeriesCode run, because both read it.
        /// </summary>
        DateTime _docDate;
        string _prefix;
        string _suffix;
        string _docNo;

        IDocNumberGenerator _billGSTDocNoGenerator;
        IDocNumberGenerator _grtGSTDocNoGenerator;
        IDocNumberingDataAccess _DAL;

        /// <summary>
        /// The site id is read once here and later substituted for the [SDI] token.
        /// </summary>
        public DocNumberGenerator()
        {
            _DAL = new IXLEDEX.DocNumbering.DataAccess.SQL.DocNumberingDataAccess();
            _siteUniqueIDForDocGeneration = _DAL.GetSiteUniqueIDForDocGeneration();
        }

        public string SchemeName
        {
            get { return this._name; }
        }

        public string SampleNumber
        {
            get { return this._sampleNo; }
        }

        public int SchemeId
        {
            get { return this._schemeId; }
        }

        /// <summary>
        /// Set after every generated number; ClearDocnumberCache only touches the database while
        /// this is true and then resets it.
        /// </summary>
        public bool IsGenerated
        {
            get;
            set;
        }

        #region static
        public static void ClearAllDocNumberCache(List<IDocNumberGenerator> docNumberGenerators)
        {
            // Each element is cast to DocNumberGenerator, so an item of another
            // IDocNumberGenerator type raises InvalidCastException.
            foreach (DocNumberGenerator docNumberGenerator in docNumberGenerators)
            {
                docNumberGenerator.ClearDocnumberCache(docNumberGenerator.SchemeId);
            }
        }

        public static void ResetFlag(List<IDocNumberGenerator> docNumberGenerators)
        {
            foreach (DocNumberGenerator docNumberGenerator in docNumberGenerators)
            {
                docNumberGenerator.IsGenerated = false;
            }
        }
        #endregion


        /// <summary>
        /// An unknown name resolves to id 0, which the id overload rejects with the invalid-scheme
        /// error unless a scheme really has id 0.
        /// </summary>
        public void LoadScheme(string schemeName)
        {
            int schemeId = 0;

            schemeId = GetSchemeIdFromName(schemeName);
            LoadScheme(schemeId);
        }

        public void LoadScheme(int schemeId)
        {
            dtformat = new DateTimeFormatInfo();

            IDocNumberingSchemeDataAccess odocSchemeDA = VeldeBex.Unity.Instance.Resolve<IDocNumberingSchemeDataAccess>();
            DataSet dsScheme = odocSchemeDA.GetDocSchemes(null, new FilterCriteria("DocSchemeId = " + schemeId), null);

            // No matching scheme row means the id is invalid, and nothing is loaded.
            if (dsScheme.Tables[0].Rows.Count == 0)
                throw new BLLException(string.Format(VeldeBex.AppContext.ResourceManager.GetString("DocNumbering_InvalidSchemeId"), schemeId));

            Load(dsScheme);
        }

        /// <summary>
        /// Finds the document by its temporary pseudo number and overwrites that value with the
        /// generated number in every row that holds it.
        /// </summary>
        public string GenerateNextNumber(string docTableName, string docNoColumnName, DateTime docDate, string pseudoNumber)
        {
            string strDocNo = "";

            if (string.IsNullOrEmpty(SchemeName))
                throw new BLLException(string.Format(VeldeBex.AppContext.ResourceManager.GetString("DocNumbering_SchemeNotAssigned"), SchemeName));

            strDocNo = NextDocNo(docDate);

            _DAL.UpdateDocNo(docTableName, docNoColumnName, pseudoNumber, strDocNo);

            this.IsGenerated = true; //Update flag to notify that number is generated.

            return strDocNo;
        }

        public string GenerateNextNumber(string docTableName, string docNoColumnName, string idColumnName, DateTime docDate, int idValue)
        {
            return GenerateNextNumber(docTableName, docNoColumnName, idColumnName, docDate, idValue, "");
        }

        /// <summary>
        /// When seqColName is given, the raw sequence value chosen by NextDocNo is stored in that
        /// column alongside the formatted number.
        /// </summary>
        public string GenerateNextNumber(string docTableName, string docNoColumnName, string idColumnName, DateTime docDate, int idValue, string seqColName)
        {
            string strDocNo = "";

            if (string.IsNullOrEmpty(SchemeName))
                throw new BLLException(string.Format(VeldeBex.AppContext.ResourceManager.GetString("DocNumbering_SchemeNotAssigned"), SchemeName));

            strDocNo = NextDocNo(docDate);

            _DAL.UpdateDocNo(docTableName, docNoColumnName, idColumnName, idValue, strDocNo, seqColName, _seqNextValue);

            this.IsGenerated = true; //Update flag to notify that number is generated.

            return strDocNo;
        }

        public string GeneratePseudoNumber()
        {
            return GetUniquePseudoNumber();
        }

        public DocNumberingSchemesDataTable GetDocSchemes()
        {
            return GetDocSchemes("");
        }

        public DocNumberingSchemesDataTable GetDocSchemes(string menuName)
        {
            IDocNumberingSchemeDataAccess odocSchemeDA = VeldeBex.Unity.Instance.Resolve<IDocNumberingSchemeDataAccess>();

            DocNumberingSchemesDataTable docNumberingSchemesDataTable = new DocNumberingSchemesDataTable();

            // Single quotes are doubled before the name goes into the filter; the parameterless
            // overload passes "", so it returns only schemes with an empty menu name.
            DataSet dsSchemes = odocSchemeDA.GetDocSchemes(new ColumnList("DocSchemeId, DocSchemeName, MenuName, SampleNo"), new FilterCriteria("MenuName = " + "'" + (menuName ?? "").Replace("'", "''") + "'"), new SortOrder("MenuName"));
            VeldeBex.Utilities.BuildTypedDataTable(docNumberingSchemesDataTable, dsSchemes.Tables[0]);

            return docNumberingSchemesDataTable;
        }

        /// <summary>
        /// Deletes by the given scheme id together with this instance's terminal and user, and only
        /// once per generation.
        /// </summary>
        public void ClearDocnumberCache(int docSchemeId)
        {
            if (!IsGenerated)
                return;
            else
            {
                this.IsGenerated = false;
                _DAL.DeleteFromDocNumberCache(docSchemeId, _terminalId, _userid);
            }
        }

    
      
        /// <summary>
        /// Each '[' starts collecting a token and each ']' replaces every "[token]" occurrence with
        /// its value. For example, "INV/[YY]/[MM]-" on a date in March of 2024 becomes
        /// "INV/24/03-". Unknown tokens become empty text, and a '[' with no closing ']' leaves the
        /// template text unchanged.
        /// </summary>
        string ParseDynamicFormat(string str)
        {
            int i;
            string strInput, strOutput;
            string currentChar;
            string dynVar = "";
            bool dynVarOn = false;
            string dynVarValue = "";

            strOutput = str;
            strInput = str;

            for (i = 0; i < strInput.Length; i++)
            {
                currentChar = strInput.Substring(i, 1);
                if (currentChar == "[")
                {
                    dynVarOn = true;
                }
                else if (currentChar == "]")
                {
                    dynVarOn = false;
                    dynVarValue = GetDynamicValue(dynVar);
                    strOutput = strOutput.Replace("[" + dynVar + "]", dynVarValue);
                    dynVar = "";
                }
                else if (dynVarOn)
                {
                    dynVar += currentChar;
                }
            }

            return strOutput;
        }

        string GetDynamicValue(string str)
        {
            // Tokens match regardless of case; the '%' prefix makes a single letter a custom
            // format, so day 5 gives "5" and year 2005 gives "5" for [Y].
            str = str.ToUpper();
            switch (str)
            {
                case "T":
                case "D":
                    return _docDate.ToString("%d");
                case "DD":
                    return _docDate.ToString("dd");
                case "DAY":
                    // Day and month names follow the current culture.
                    return _docDate.ToString("ddd");
                case "M":
                    return _docDate.ToString("%M");
                case "MM":
                    return _docDate.ToString("MM");
                case "MON":
                    return _docDate.ToString("MMM");
                case "Y":
                    return _docDate.ToString("%y");
                case "YY":
                    return _docDate.ToString("yy");
                case "YYYY":
                    return _docDate.ToString("yyyy");
                case "FY":
                    return GetFY(_docDate);
                case "FY1":
                    return GetFY1(_docDate);
                case "SDI":
                    return _siteUniqueIDForDocGeneration;
                default:
                    return "";
            }
        }

        /// <summary>
        /// Incrementing the counter also writes a cache row, so later calls with the same scheme,
        /// series, terminal and user reuse this value.
        /// </summary>
        long GetNextSeqVal()
        {
            string seriesCode = "";

            seriesCode = GetSeriesCode();

            return _DAL.GetNextVal(_schemeId, seriesCode, _seqStartFrom, _terminalId, _userid);
        }

        long GetLastSeqVal()
        {
            return _DAL.GetLastVal(_schemeId, GetSeriesCode(), _seqStartFrom);
        }

        string GetSeriesCode()
        {
            string seriesCode = "";

            // Reset "D" starts a new series each day and "M" each month, as the codes differ by
            // date; any other type leaves the code "" and keeps one running series.
            if (_resetType == "D")
                seriesCode = _docDate.ToString("ddMMMyyyy");

            if (_resetType == "M")
                seriesCode = _docDate.ToString("MMMyyyy");

            if (_resetType == "S")
            {
                // Yearly reset example with day 1, month 4: a date in February 2024 falls before
                // the reset, so the code is "1Apr2023"; a date of 10 April 2024 gives "1Apr2024".
                if (_resetMonth < _docDate.Month || (_resetMonth == _docDate.Month && _docDate.Day >= _resetDay))
                    seriesCode = _resetDay + dtformat.GetAbbreviatedMonthName(_resetMonth) + _docDate.ToString("yyyy");
                else
                    seriesCode = _resetDay + dtformat.GetAbbreviatedMonthName(_resetMonth) + _docDate.AddYears(-1).ToString("yyyy");
            }

            return seriesCode;
        }
        /// <summary>
        /// Only the first padding character is used, and PadLeft never truncates: 42 with length 5
        /// and '0' gives "00042", while 123456 stays "123456".
        /// </summary>
        string PadSequence(long seqVal)
        {
            string padSeq = seqVal.ToString();

            if (_seqPaddingChar != "")
            {
                char[] padChars = _seqPaddingChar.ToCharArray();
                char padChar = padChars[0];
                padSeq = seqVal.ToString().PadLeft(_seqSegmentLength, padChar);
            }

            return padSeq;
        }

        //Function to calculate the schemeId from the schemeName 
        int GetSchemeIdFromName(string schemeName)
        {
            IDocNumberingSchemeDataAccess odocSchemeDA = Unity.Instance.Resolve<IDocNumberingSchemeDataAccess>();
            DataSet dsScheme = odocSchemeDA.GetDocSchemes(null, new FilterCriteria("DocSchemeName = " + "'" + (schemeName ?? "").Replace("'", "''") + "'"), null);
            if (dsScheme.Tables[0].Rows.Count > 0)
                return DBValueToCLRConverter.ToInt(dsScheme.Tables[0].Rows[0]["DocSchemeId"], 0);
            else
                return 0;
        }

        /// <summary>
        /// A cache row found for this terminal and user is reused without incrementing the counter,
        /// so the same number comes back until the cache is cleared. Otherwise a new counter value
        /// is taken; a value of zero or less yields an empty number.
        /// </summary>
        string NextDocNo(DateTime docDate)
        {
            _docDate = docDate;

            _prefix = ParseDynamicFormat(_prefixFormat);
            _suffix = ParseDynamicFormat(_suffixFormat);
            string seriesCode = GetSeriesCode();
            long? lastDocNo = _DAL.GetLastDocNumber(_schemeId.ToString(), seriesCode, _terminalId, _userid);

            if (lastDocNo != null)
            {
                _seqNextValue = lastDocNo.Value;
                return _prefix + PadSequence(lastDocNo.Value) + _suffix;
            }
            else
            {
                _seqNextValue = GetNextSeqVal();

                if (_seqNextValue > 0)
                    _docNo = _prefix + PadSequence(_seqNextValue) + _suffix;
                else
                    _docNo = "";

                return _docNo;
            }
        }
        //To create unique "pseudo" string that can be used in place of the document number until it can be properly assigned.
        static readonly object _pseudoLock = new object();
        static string _lastPseudoKey;

        /// <summary>
        /// The key is the machine name cut to 14 characters, a dash and ten timestamp digits, with
        /// one-second resolution.
        /// </summary>
        string GetUniquePseudoNumber()
        {
            string machineName = Environment.MachineName;
            machineName = machineName.Substring(0, machineName.Length > 14 ? 14 : machineName.Length);
            lock (_pseudoLock)
            {
                string uniqueKey = machineName + "-" + DateTime.Now.ToString("ddMMHHmmss");
                // A key equal to the previous one issued in this process waits until the next
                // second boundary, so two calls in the same second get different keys.
                while (uniqueKey == _lastPseudoKey)
                {
                    System.Threading.Thread.Sleep(1000 - DateTime.Now.Millisecond);
                    uniqueKey = machineName + "-" + DateTime.Now.ToString("ddMMHHmmss");
                }
                _lastPseudoKey = uniqueKey;
                return uniqueKey;
            }
        }

        /// <summary>
        /// Financial years start in April: February 2024 gives "2324" and May 2024 gives "2425";
        /// the two-digit slices assume four-digit years.
        /// </summary>
        string GetFY1(DateTime docDate)
        {
            int year = docDate.Year;
            if (docDate.Month >= 1 && docDate.Month <= 3)
            {
                string yearBegin = (docDate.Year - 1).ToString();
                string yearEnd = docDate.Year.ToString();
                return yearBegin.Substring(2, 2) + yearEnd.Substring(2, 2);
            }
            else
            {
                string yearBegin = docDate.Year.ToString();
                string yearEnd = (docDate.Year + 1).ToString();
                return yearBegin.Substring(2, 2) + yearEnd.Substring(2, 2);
            }
        }

        /// <summary>
        /// Same April-based year as GetFY1 but with a dash, so February 2024 gives "23-24".
        /// </summary>
        string GetFY(DateTime docDate)
        {
            int year = docDate.Year;
            if (docDate.Month >= 1 && docDate.Month <= 3)
            {
                string yearBegin = (docDate.Year - 1).ToString();
                string yearEnd = docDate.Year.ToString();
                return yearBegin.Substring(2, 2) + "-" + yearEnd.Substring(2, 2);
            }
            else
            {
                string yearBegin = docDate.Year.ToString();
                string yearEnd = (docDate.Year + 1).ToString();
                return yearBegin.Substring(2, 2) + "-" + yearEnd.Substring(2, 2);
            }
        }
    }
}
