/*
 * Groups the seven typed tables of one bill being modified into a single DataSet, so they can be
 * stored, serialized and passed around as one object. The constructor creates each table, keeps a
 * typed reference to it in a field and adds it to Tables. Each read-only property hands back that
 * same instance. Because the tables are added in a fixed order, Tables[0] holds the
 * POSBillItemsDataTable and Tables[6] the AssortmentExcludeDataTable. Clone builds a fresh
 * collection through the constructor, so the copy has the constructor's tables and no rows.
 */
using System;
using System.Data;

namespace NPOS.Types.POSBillModification
{
    /// <summary>
    /// The tables of one POSModifiableBillCollection.
    /// </summary>
    [Serializable]
    public partial class POSModifiableBillCollection : DataSet
    {
        /// <summary>
        /// Each field is the same object as its entry in Tables; the constructor sets it once and
        /// nothing here replaces it.
        /// </summary>
        private POSBillItemsDataTable _tablePOSBillItems;
        private POSBillMOPsDataTable _tablePOSBillMOPs;
        private POSBillMOPDenosDataTable _tablePOSBillMOPDenos;
        private RedemptionTokensDataTable _tableRedemptionTokens;
        private LPBenefitExceptionDataTable _tableLPBenefitException;
        private AssortmentIncludeDataTable _tableAssortmentInclude;
        private AssortmentExcludeDataTable _tableAssortmentExclude;

        public POSModifiableBillCollection()
        {
            // DataSetName becomes the root element name when the set is written to or read from
            // XML.
            DataSetName = "POSModifiableBillCollection";
            _tablePOSBillItems = new POSBillItemsDataTable();
            Tables.Add(_tablePOSBillItems);
            _tablePOSBillMOPs = new POSBillMOPsDataTable();
            Tables.Add(_tablePOSBillMOPs);
            _tablePOSBillMOPDenos = new POSBillMOPDenosDataTable();
            Tables.Add(_tablePOSBillMOPDenos);
            _tableRedemptionTokens = new RedemptionTokensDataTable();
            Tables.Add(_tableRedemptionTokens);
            _tableLPBenefitException = new LPBenefitExceptionDataTable();
            Tables.Add(_tableLPBenefitException);
            _tableAssortmentInclude = new AssortmentIncludeDataTable();
            Tables.Add(_tableAssortmentInclude);
            _tableAssortmentExclude = new AssortmentExcludeDataTable();
            Tables.Add(_tableAssortmentExclude);
        }

        public POSBillItemsDataTable POSBillItems { get { return _tablePOSBillItems; } }

        public POSBillMOPsDataTable POSBillMOPs { get { return _tablePOSBillMOPs; } }

        public POSBillMOPDenosDataTable POSBillMOPDenos { get { return _tablePOSBillMOPDenos; } }

        public RedemptionTokensDataTable RedemptionTokens { get { return _tableRedemptionTokens; } }

        public LPBenefitExceptionDataTable LPBenefitException { get { return _tableLPBenefitException; } }

        public AssortmentIncludeDataTable AssortmentInclude { get { return _tableAssortmentInclude; } }

        public AssortmentExcludeDataTable AssortmentExclude { get { return _tableAssortmentExclude; } }

        public override DataSet Clone()
        {
            return new POSModifiableBillCollection();
        }
    }
}
