/*
 * Copies one numbering scheme's settings from the first row of a data set into this generator's
 * fields, passing a fallback value to each converter call except IsExtinct. It then records the
 * current user id and the terminal id for this machine, using 0 when either is unavailable.
 */
using System.Data;
using System.Globalization;
using VeldeBex;
using VeldeBex.Security;
using NPOS.Types.Terminal;

namespace IXLEDEX.DocNumbering.Business
{
    public partial class DocNumberGenerator
    {
        /// <summary>
        /// Takes the scheme's settings from its first row (v_DocScheme), and the till (by machine
        /// name) and the logged-in user that key the number cache.
        /// </summary>
        void Load(DataSet docNumberingScheme)
        {
            // Only the first row of the first table is read, and any further rows are ignored; an
            // empty table makes this index throw before any field is set.
            DataRow dr = docNumberingScheme.Tables[0].Rows[0];

            _schemeId = DBValueToCLRConverter.ToInt(dr["DocSchemeId"], 0);
            _name = DBValueToCLRConverter.ToString(dr["DocSchemeName"], "");
            _prefixFormat = DBValueToCLRConverter.ToString(dr["PrefixFormat"], "");
            _suffixFormat = DBValueToCLRConverter.ToString(dr["SuffixFormat"], "");
            // The start value is read as a 64-bit number while the segment length is an int; the
            // fallbacks are a start of 1 and a length of 5.
            _seqStartFrom = DBValueToCLRConverter.ToInt64(dr["SeqStartFrom"], 1);
            _seqSegmentLength = DBValueToCLRConverter.ToInt(dr["SeqSegmentLength"], 5);
            _seqPaddingChar = DBValueToCLRConverter.ToString(dr["SeqPaddingChar"], "");
            _resetType = DBValueToCLRConverter.ToString(dr["ResetType"], "S");
            _resetMonth = DBValueToCLRConverter.ToInt(dr["ResetMonth"], 1);
            _resetDay = DBValueToCLRConverter.ToInt(dr["ResetDay"], 1);
            // No fallback is passed here, unlike every other column.
            _isExtinct = DBValueToCLRConverter.ToBoolean(dr["IsExtinct"]);
            _sampleNo = DBValueToCLRConverter.ToString(dr["SampleNo"], "");
            _menuName = DBValueToCLRConverter.ToString(dr["MenuName"], "");

            // The format object is created on the first load only and kept on later loads.
            if (dtformat == null)
                dtformat = new DateTimeFormatInfo();

            BusinessUserBase user = VeldeBex.AppContext.User as BusinessUserBase;
            // A user that is not a BusinessUserBase, or that has no id, gives 0.
            _userid = user != null && user.UserId.HasValue ? user.UserId.Value : 0;

            TerminalInfo terminal = TerminalInfo.Get(System.Environment.MachineName);
            // A terminal lookup without a value gives 0.
            _terminalId = terminal.HasValue ? terminal.TerminalId : 0;
        }
    }
}
