using System;
using System.Data;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Core;

namespace NPOS.Types.DocNumberingScheme
{
    /// <summary>
    /// A document numbering scheme assigned to a till for one kind of document, read from
    /// v_DocScheme.
    /// </summary>
    public class DocSchemeInfo : InfoObjectBase
    {
        int _schemeId;
        string _schemeName;
        string _documentType;

        public int SchemeId { get { return _schemeId; } }

        public string SchemeName { get { return _schemeName; } }

        /// <summary>The kind of document the scheme was asked for, e.g. "POS Bill".</summary>
        public string DocumentType { get { return _documentType; } }

        /// <summary>
        /// The scheme with the id. HasValue is false when none has it.
        /// </summary>
        public static DocSchemeInfo Get(int schemeId, string documentType)
        {
            DocSchemeInfo info = new DocSchemeInfo();
            info._documentType = documentType;

            IDocNumberingSchemeDataAccess dataAccess = VeldeBex.Unity.Instance.Resolve<IDocNumberingSchemeDataAccess>();
            DataSet ds = dataAccess.GetDocSchemes(null, new FilterCriteria("DocSchemeId = " + schemeId), null);
            if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                return info;

            DataRow row = ds.Tables[0].Rows[0];
            info._schemeId = DBValueToCLRConverter.ToInt(row["DocSchemeId"], 0);
            info._schemeName = DBValueToCLRConverter.ToString(row["DocSchemeName"], string.Empty);
            info.HasValue = true;
            return info;
        }

        private DocSchemeInfo()
        { }

        protected override void Reset_Values()
        {
            _schemeId = 0;
            _schemeName = string.Empty;
        }
    }
}
