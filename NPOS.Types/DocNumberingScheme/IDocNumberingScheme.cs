/*
 * Declares an editable, savable numbering scheme. It covers the prefix and suffix formats, the
 * sequence start, length and padding character, the reset settings, the menu and a sample number.
 * One Get serves both base interfaces.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VeldeBex.Core;

namespace NPOS.Types.DocNumberingScheme
{
    /// <summary>
    /// Implemented by DocNumberingSchemeModel.
    /// </summary>
    public interface IDocNumberingScheme : IRootBusinessObject, ISavableBusinessObject, IDisposable
    {
        /// <summary>Loads the object matching the criteria (one Get for both base interfaces).</summary>
        new void Get(FilterCriteria criteria);

        DataTable GetMonths();
        /// <summary>
        /// Takes a month, so the days offered can depend on the month chosen.
        /// </summary>
        DataTable GetDays(int month);
        int Id { get; }
        string Name { get; set; }
        string PrefixFormat { get; set; }
        string SuffixFormat { get; set; }
        int SeqStartFrom { get; set; }
        int SeqSegmentLength { get; set; }
        string SeqPaddingCharacter { get; set; }
        string ResetType { get; set; }
        /// <summary>
        /// Read-only. A DocNumberingResetInfo can be built only by its GetResetInfo factory, which
        /// returns null when the month or day is missing, so this value can be null.
        /// </summary>
        DocNumberingResetInfo ResetInfo { get; }
        string MenuName { get; set; }
        string SampleDocNo { get; set; }
        bool IsExtinct { get; set; }
    }
}
