/*
 * Declares reading numbering schemes into a DataSet, saving one scheme with all its fields and
 * audit values, and a check that returns an int.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VeldeBex.Core;

namespace NPOS.Types.DocNumberingScheme
{
    /// <summary>
    /// Implemented by DocNumberingSchemeDataAccess.
    /// </summary>
    public interface IDocNumberingSchemeDataAccess
    {
        DataSet GetDocSchemes(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        /// <summary>
        /// The reset day comes before the reset month here, while
        /// DocNumberingResetInfo.GetResetInfo takes the month first. Keep the two orders apart when
        /// passing values through.
        /// </summary>
        int Save(int id, string docSchemeName, string prefixFormat, string suffixFormat, int seqStartFrom, int seqSegmentLength, string seqPaddingChar, string resetType, int? resetDay, int? resetMonth, bool isExtinct, string menuName, string sampleNo, int createdBy, DateTime createdOn, int modifiedBy, DateTime modifiedOn, long dataVersion);
        int CheckForWildCardCharacter();
    }
}
