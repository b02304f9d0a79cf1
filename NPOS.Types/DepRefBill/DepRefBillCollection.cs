using System;
using System.Data;

namespace NPOS.Types.DepRefBill
{
    /// <summary>
    /// A deposit or refund bill: payments, denominations, credit and debit notes, redemption tokens.
    /// </summary>
    [Serializable]
    public partial class DepRefBillCollection : DataSet
    {
        private DepRefBillMOPDenoDataTable _tableDepRefBillMOPDeno;
        private DepRefBillMOPsDataTable _tableDepRefBillMOPs;
        private GlobalDepRefBillCNDataTable _tableGlobalDepRefBillCN;
        private DebitNotesDataTable _tableDebitNotes;
        private RedemptionTokensDataTable _tableRedemptionTokens;
        private CreditNotesDataTable _tableCreditNotes;

        public DepRefBillCollection()
        {
            DataSetName = "DepRefBillCollection";
            _tableDepRefBillMOPDeno = new DepRefBillMOPDenoDataTable();
            Tables.Add(_tableDepRefBillMOPDeno);
            _tableDepRefBillMOPs = new DepRefBillMOPsDataTable();
            Tables.Add(_tableDepRefBillMOPs);
            _tableGlobalDepRefBillCN = new GlobalDepRefBillCNDataTable();
            Tables.Add(_tableGlobalDepRefBillCN);
            _tableDebitNotes = new DebitNotesDataTable();
            Tables.Add(_tableDebitNotes);
            _tableRedemptionTokens = new RedemptionTokensDataTable();
            Tables.Add(_tableRedemptionTokens);
            _tableCreditNotes = new CreditNotesDataTable();
            Tables.Add(_tableCreditNotes);
        }

        public DepRefBillMOPDenoDataTable DepRefBillMOPDeno { get { return _tableDepRefBillMOPDeno; } }

        public DepRefBillMOPsDataTable DepRefBillMOPs { get { return _tableDepRefBillMOPs; } }

        public GlobalDepRefBillCNDataTable GlobalDepRefBillCN { get { return _tableGlobalDepRefBillCN; } }

        public DebitNotesDataTable DebitNotes { get { return _tableDebitNotes; } }

        public RedemptionTokensDataTable RedemptionTokens { get { return _tableRedemptionTokens; } }

        public CreditNotesDataTable CreditNotes { get { return _tableCreditNotes; } }

        public override DataSet Clone()
        {
            return new DepRefBillCollection();
        }

        /// <summary>The DepRefBillMOPDeno table.</summary>
        [Serializable]
        public partial class DepRefBillMOPDenoDataTable : TypedTableBase<DepRefBillMOPDenoRow>
        {
            private DataColumn _columnSerialNo;
            private DataColumn _columnPOSBillMOPDenoId;
            private DataColumn _columnGVLeavesId;
            private DataColumn _columnVCHType;
            private DataColumn _columnPerUnitValue;
            private DataColumn _columnNoOfUnit;
            private DataColumn _columnDenoNo;
            private DataColumn _columnDenoAmt;
            private DataColumn _columnPOSBillMOPId;
            private DataColumn _columnDescription;
            private DataColumn _columnExpiresOn;
            private DataColumn _columnValidUpto;
            private DataColumn _columnGVBookletNo;
            private DataColumn _columnGVCategoryName;
            private DataColumn _columnIsRedeemed;
            private DataColumn _columnDataVersion;
            private DataColumn _columnPOSDepRefBillId;
            private DataColumn _columnPOSSettlementId;

            public DepRefBillMOPDenoDataTable()
            {
                TableName = "DepRefBillMOPDeno";
                _columnSerialNo = new DataColumn("SerialNo", typeof(int));
                Columns.Add(_columnSerialNo);
                _columnPOSBillMOPDenoId = new DataColumn("POSBillMOPDenoId", typeof(int));
                Columns.Add(_columnPOSBillMOPDenoId);
                _columnGVLeavesId = new DataColumn("GVLeavesId", typeof(string));
                Columns.Add(_columnGVLeavesId);
                _columnVCHType = new DataColumn("VCHType", typeof(string));
                Columns.Add(_columnVCHType);
                _columnPerUnitValue = new DataColumn("PerUnitValue", typeof(decimal));
                Columns.Add(_columnPerUnitValue);
                _columnNoOfUnit = new DataColumn("NoOfUnit", typeof(int));
                Columns.Add(_columnNoOfUnit);
                _columnDenoNo = new DataColumn("DenoNo", typeof(string));
                Columns.Add(_columnDenoNo);
                _columnDenoAmt = new DataColumn("DenoAmt", typeof(decimal));
                Columns.Add(_columnDenoAmt);
                _columnPOSBillMOPId = new DataColumn("POSBillMOPId", typeof(int));
                Columns.Add(_columnPOSBillMOPId);
                _columnDescription = new DataColumn("Description", typeof(string));
                Columns.Add(_columnDescription);
                _columnExpiresOn = new DataColumn("ExpiresOn", typeof(DateTime));
                Columns.Add(_columnExpiresOn);
                _columnValidUpto = new DataColumn("ValidUpto", typeof(DateTime));
                Columns.Add(_columnValidUpto);
                _columnGVBookletNo = new DataColumn("GVBookletNo", typeof(string));
                Columns.Add(_columnGVBookletNo);
                _columnGVCategoryName = new DataColumn("GVCategoryName", typeof(string));
                Columns.Add(_columnGVCategoryName);
                _columnIsRedeemed = new DataColumn("IsRedeemed", typeof(int));
                Columns.Add(_columnIsRedeemed);
                _columnDataVersion = new DataColumn("DataVersion", typeof(long));
                Columns.Add(_columnDataVersion);
                _columnPOSDepRefBillId = new DataColumn("POSDepRefBillId", typeof(int));
                Columns.Add(_columnPOSDepRefBillId);
                _columnPOSSettlementId = new DataColumn("POSSettlementId", typeof(int));
                Columns.Add(_columnPOSSettlementId);
            }

            protected DepRefBillMOPDenoDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
                _columnSerialNo = Columns["SerialNo"];
                _columnPOSBillMOPDenoId = Columns["POSBillMOPDenoId"];
                _columnGVLeavesId = Columns["GVLeavesId"];
                _columnVCHType = Columns["VCHType"];
                _columnPerUnitValue = Columns["PerUnitValue"];
                _columnNoOfUnit = Columns["NoOfUnit"];
                _columnDenoNo = Columns["DenoNo"];
                _columnDenoAmt = Columns["DenoAmt"];
                _columnPOSBillMOPId = Columns["POSBillMOPId"];
                _columnDescription = Columns["Description"];
                _columnExpiresOn = Columns["ExpiresOn"];
                _columnValidUpto = Columns["ValidUpto"];
                _columnGVBookletNo = Columns["GVBookletNo"];
                _columnGVCategoryName = Columns["GVCategoryName"];
                _columnIsRedeemed = Columns["IsRedeemed"];
                _columnDataVersion = Columns["DataVersion"];
                _columnPOSDepRefBillId = Columns["POSDepRefBillId"];
                _columnPOSSettlementId = Columns["POSSettlementId"];
            }

            public DataColumn SerialNoColumn { get { return _columnSerialNo; } }
            public DataColumn POSBillMOPDenoIdColumn { get { return _columnPOSBillMOPDenoId; } }
            public DataColumn GVLeavesIdColumn { get { return _columnGVLeavesId; } }
            public DataColumn VCHTypeColumn { get { return _columnVCHType; } }
            public DataColumn PerUnitValueColumn { get { return _columnPerUnitValue; } }
            public DataColumn NoOfUnitColumn { get { return _columnNoOfUnit; } }
            public DataColumn DenoNoColumn { get { return _columnDenoNo; } }
            public DataColumn DenoAmtColumn { get { return _columnDenoAmt; } }
            public DataColumn POSBillMOPIdColumn { get { return _columnPOSBillMOPId; } }
            public DataColumn DescriptionColumn { get { return _columnDescription; } }
            public DataColumn ExpiresOnColumn { get { return _columnExpiresOn; } }
            public DataColumn ValidUptoColumn { get { return _columnValidUpto; } }
            public DataColumn GVBookletNoColumn { get { return _columnGVBookletNo; } }
            public DataColumn GVCategoryNameColumn { get { return _columnGVCategoryName; } }
            public DataColumn IsRedeemedColumn { get { return _columnIsRedeemed; } }
            public DataColumn DataVersionColumn { get { return _columnDataVersion; } }
            public DataColumn POSDepRefBillIdColumn { get { return _columnPOSDepRefBillId; } }
            public DataColumn POSSettlementIdColumn { get { return _columnPOSSettlementId; } }

            public int Count { get { return Rows.Count; } }

            public DepRefBillMOPDenoRow this[int index] { get { return (DepRefBillMOPDenoRow)Rows[index]; } }

            public DepRefBillMOPDenoRow NewDepRefBillMOPDenoRow() { return (DepRefBillMOPDenoRow)NewRow(); }

            public void AddDepRefBillMOPDenoRow(DepRefBillMOPDenoRow row) { Rows.Add(row); }

            public void RemoveDepRefBillMOPDenoRow(DepRefBillMOPDenoRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                DepRefBillMOPDenoDataTable clone = (DepRefBillMOPDenoDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new DepRefBillMOPDenoDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new DepRefBillMOPDenoRow(builder); }

            protected override Type GetRowType() { return typeof(DepRefBillMOPDenoRow); }
        }

        /// <summary>A row of the DepRefBillMOPDeno table.</summary>
        public partial class DepRefBillMOPDenoRow : DataRow
        {
            private readonly DepRefBillMOPDenoDataTable _table;

            internal DepRefBillMOPDenoRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (DepRefBillMOPDenoDataTable)Table;
            }

            public int SerialNo
            {
                get { return (int)this[_table.SerialNoColumn]; }
                set { this[_table.SerialNoColumn] = value; }
            }

            public bool IsSerialNoNull() { return IsNull(_table.SerialNoColumn); }

            public void SetSerialNoNull() { this[_table.SerialNoColumn] = Convert.DBNull; }

            public int POSBillMOPDenoId
            {
                get { return (int)this[_table.POSBillMOPDenoIdColumn]; }
                set { this[_table.POSBillMOPDenoIdColumn] = value; }
            }

            public bool IsPOSBillMOPDenoIdNull() { return IsNull(_table.POSBillMOPDenoIdColumn); }

            public void SetPOSBillMOPDenoIdNull() { this[_table.POSBillMOPDenoIdColumn] = Convert.DBNull; }

            public string GVLeavesId
            {
                get { return (string)this[_table.GVLeavesIdColumn]; }
                set { this[_table.GVLeavesIdColumn] = value; }
            }

            public bool IsGVLeavesIdNull() { return IsNull(_table.GVLeavesIdColumn); }

            public void SetGVLeavesIdNull() { this[_table.GVLeavesIdColumn] = Convert.DBNull; }

            public string VCHType
            {
                get { return (string)this[_table.VCHTypeColumn]; }
                set { this[_table.VCHTypeColumn] = value; }
            }

            public bool IsVCHTypeNull() { return IsNull(_table.VCHTypeColumn); }

            public void SetVCHTypeNull() { this[_table.VCHTypeColumn] = Convert.DBNull; }

            public decimal PerUnitValue
            {
                get { return (decimal)this[_table.PerUnitValueColumn]; }
                set { this[_table.PerUnitValueColumn] = value; }
            }

            public bool IsPerUnitValueNull() { return IsNull(_table.PerUnitValueColumn); }

            public void SetPerUnitValueNull() { this[_table.PerUnitValueColumn] = Convert.DBNull; }

            public int NoOfUnit
            {
                get { return (int)this[_table.NoOfUnitColumn]; }
                set { this[_table.NoOfUnitColumn] = value; }
            }

            public bool IsNoOfUnitNull() { return IsNull(_table.NoOfUnitColumn); }

            public void SetNoOfUnitNull() { this[_table.NoOfUnitColumn] = Convert.DBNull; }

            public string DenoNo
            {
                get { return (string)this[_table.DenoNoColumn]; }
                set { this[_table.DenoNoColumn] = value; }
            }

            public bool IsDenoNoNull() { return IsNull(_table.DenoNoColumn); }

            public void SetDenoNoNull() { this[_table.DenoNoColumn] = Convert.DBNull; }

            public decimal DenoAmt
            {
                get { return (decimal)this[_table.DenoAmtColumn]; }
                set { this[_table.DenoAmtColumn] = value; }
            }

            public bool IsDenoAmtNull() { return IsNull(_table.DenoAmtColumn); }

            public void SetDenoAmtNull() { this[_table.DenoAmtColumn] = Convert.DBNull; }

            public int POSBillMOPId
            {
                get { return (int)this[_table.POSBillMOPIdColumn]; }
                set { this[_table.POSBillMOPIdColumn] = value; }
            }

            public bool IsPOSBillMOPIdNull() { return IsNull(_table.POSBillMOPIdColumn); }

            public void SetPOSBillMOPIdNull() { this[_table.POSBillMOPIdColumn] = Convert.DBNull; }

            public string Description
            {
                get { return (string)this[_table.DescriptionColumn]; }
                set { this[_table.DescriptionColumn] = value; }
            }

            public bool IsDescriptionNull() { return IsNull(_table.DescriptionColumn); }

            public void SetDescriptionNull() { this[_table.DescriptionColumn] = Convert.DBNull; }

            public DateTime ExpiresOn
            {
                get { return (DateTime)this[_table.ExpiresOnColumn]; }
                set { this[_table.ExpiresOnColumn] = value; }
            }

            public bool IsExpiresOnNull() { return IsNull(_table.ExpiresOnColumn); }

            public void SetExpiresOnNull() { this[_table.ExpiresOnColumn] = Convert.DBNull; }

            public DateTime ValidUpto
            {
                get { return (DateTime)this[_table.ValidUptoColumn]; }
                set { this[_table.ValidUptoColumn] = value; }
            }

            public bool IsValidUptoNull() { return IsNull(_table.ValidUptoColumn); }

            public void SetValidUptoNull() { this[_table.ValidUptoColumn] = Convert.DBNull; }

            public string GVBookletNo
            {
                get { return (string)this[_table.GVBookletNoColumn]; }
                set { this[_table.GVBookletNoColumn] = value; }
            }

            public bool IsGVBookletNoNull() { return IsNull(_table.GVBookletNoColumn); }

            public void SetGVBookletNoNull() { this[_table.GVBookletNoColumn] = Convert.DBNull; }

            public string GVCategoryName
            {
                get { return (string)this[_table.GVCategoryNameColumn]; }
                set { this[_table.GVCategoryNameColumn] = value; }
            }

            public bool IsGVCategoryNameNull() { return IsNull(_table.GVCategoryNameColumn); }

            public void SetGVCategoryNameNull() { this[_table.GVCategoryNameColumn] = Convert.DBNull; }

            public int IsRedeemed
            {
                get { return (int)this[_table.IsRedeemedColumn]; }
                set { this[_table.IsRedeemedColumn] = value; }
            }

            public bool IsIsRedeemedNull() { return IsNull(_table.IsRedeemedColumn); }

            public void SetIsRedeemedNull() { this[_table.IsRedeemedColumn] = Convert.DBNull; }

            public long DataVersion
            {
                get { return (long)this[_table.DataVersionColumn]; }
                set { this[_table.DataVersionColumn] = value; }
            }

            public bool IsDataVersionNull() { return IsNull(_table.DataVersionColumn); }

            public void SetDataVersionNull() { this[_table.DataVersionColumn] = Convert.DBNull; }
        }

        /// <summary>The DepRefBillMOPs table.</summary>
        [Serializable]
        public partial class DepRefBillMOPsDataTable : TypedTableBase<DepRefBillMOPsRow>
        {
            private DataColumn _columnMOPShortCode;
            private DataColumn _columnMOPName;
            private DataColumn _columnPOSDepRefBillId;
            private DataColumn _columnPOSBillMOPId;
            private DataColumn _columnPOSSessionId;
            private DataColumn _columnPOSStlmId;
            private DataColumn _columnAdjBaseAmt;
            private DataColumn _columnBaseAmt;
            private DataColumn _columnBaseBalance;
            private DataColumn _columnBaseTender;
            private DataColumn _columnMOPType;
            private DataColumn _columnCCHolderName;
            private DataColumn _columnCCNo;
            private DataColumn _columnCCType;
            private DataColumn _columnCCValidUpto;
            private DataColumn _columnDetail;
            private DataColumn _columnForexAmt;
            private DataColumn _columnForexBalance;
            private DataColumn _columnForexRate;
            private DataColumn _columnForexTender;
            private DataColumn _columnMOPStlmDesc;
            private DataColumn _columnGlobalPOSBillCNId;
            private DataColumn _columnGlobalPOSBillCNNo;
            private DataColumn _columnIsDenoApplicable;
            private DataColumn _columnRefPOSBillId;
            private DataColumn _columnRefPOSBillMOPId;
            private DataColumn _columnTender;
            private DataColumn _columnPOSBillCNId;
            private DataColumn _columnCreditNoteNumber;
            private DataColumn _columnCNDate;
            private DataColumn _columnPOSBillCNDataVersion;
            private DataColumn _columnPOSBillDNId;
            private DataColumn _columnDebitNoteNumber;
            private DataColumn _columnDNDate;
            private DataColumn _columnPOSBillDNDataVersion;
            private DataColumn _columnLPRedemptionTokenId;
            private DataColumn _columnLPRedemptionTokenNo;
            private DataColumn _columnRedeemOn;
            private DataColumn _columnRedeemPoint;
            private DataColumn _columnLPRedemptionTokenMemberCardNo;
            private DataColumn _columnPOSBillRedemptionTokenDataVersion;
            private DataColumn _columnWalletRefNumber;
            private DataColumn _columnWLTMobile;
            private DataColumn _columnWLTOTPCode;
            private DataColumn _columnWLTResponse;
            private DataColumn _columnAllowNegativeTender;
            private DataColumn _columnCCCommAmt;
            private DataColumn _columnCCCommPercent;
            private DataColumn _columnAllowGlobalIssueReceive;
            private DataColumn _columnIsBaseCurrency;
            private DataColumn _columnMOPId;
            private DataColumn _columnMOPDesc;
            private DataColumn _columnMOPSign;
            private DataColumn _columnDisplayOrder;
            private DataColumn _columnCurrencyId;
            private DataColumn _columnCurrencyName;
            private DataColumn _columnCurrencySymbol;
            private DataColumn _columnBlockPromotionMode;
            private DataColumn _columnAllowMultiLine;
            private DataColumn _columnRecordType;
            private DataColumn _columnDebitNoteCustomerId;
            private DataColumn _columnCreditNoteCustomerId;
            private DataColumn _columnTPEDC;
            private DataColumn _columnTPEDCResponse;
            private DataColumn _columnTpEDCCardType;
            private DataColumn _columnTpEDCBankName;
            private DataColumn _columnTpBillRefNumber;

            public DepRefBillMOPsDataTable()
            {
                TableName = "DepRefBillMOPs";
                _columnMOPShortCode = new DataColumn("MOPShortCode", typeof(string));
                Columns.Add(_columnMOPShortCode);
                _columnMOPName = new DataColumn("MOPName", typeof(string));
                Columns.Add(_columnMOPName);
                _columnPOSDepRefBillId = new DataColumn("POSDepRefBillId", typeof(int));
                Columns.Add(_columnPOSDepRefBillId);
                _columnPOSBillMOPId = new DataColumn("POSBillMOPId", typeof(int));
                Columns.Add(_columnPOSBillMOPId);
                _columnPOSSessionId = new DataColumn("POSSessionId", typeof(int));
                Columns.Add(_columnPOSSessionId);
                _columnPOSStlmId = new DataColumn("POSStlmId", typeof(int));
                Columns.Add(_columnPOSStlmId);
                _columnAdjBaseAmt = new DataColumn("AdjBaseAmt", typeof(decimal));
                Columns.Add(_columnAdjBaseAmt);
                _columnBaseAmt = new DataColumn("BaseAmt", typeof(decimal));
                Columns.Add(_columnBaseAmt);
                _columnBaseBalance = new DataColumn("BaseBalance", typeof(decimal));
                Columns.Add(_columnBaseBalance);
                _columnBaseTender = new DataColumn("BaseTender", typeof(decimal));
                Columns.Add(_columnBaseTender);
                _columnMOPType = new DataColumn("MOPType", typeof(string));
                Columns.Add(_columnMOPType);
                _columnCCHolderName = new DataColumn("CCHolderName", typeof(string));
                Columns.Add(_columnCCHolderName);
                _columnCCNo = new DataColumn("CCNo", typeof(string));
                Columns.Add(_columnCCNo);
                _columnCCType = new DataColumn("CCType", typeof(string));
                Columns.Add(_columnCCType);
                _columnCCValidUpto = new DataColumn("CCValidUpto", typeof(string));
                Columns.Add(_columnCCValidUpto);
                _columnDetail = new DataColumn("Detail", typeof(string));
                Columns.Add(_columnDetail);
                _columnForexAmt = new DataColumn("ForexAmt", typeof(decimal));
                Columns.Add(_columnForexAmt);
                _columnForexBalance = new DataColumn("ForexBalance", typeof(decimal));
                Columns.Add(_columnForexBalance);
                _columnForexRate = new DataColumn("ForexRate", typeof(decimal));
                Columns.Add(_columnForexRate);
                _columnForexTender = new DataColumn("ForexTender", typeof(decimal));
                Columns.Add(_columnForexTender);
                _columnMOPStlmDesc = new DataColumn("MOPStlmDesc", typeof(string));
                Columns.Add(_columnMOPStlmDesc);
                _columnGlobalPOSBillCNId = new DataColumn("GlobalPOSBillCNId", typeof(string));
                Columns.Add(_columnGlobalPOSBillCNId);
                _columnGlobalPOSBillCNNo = new DataColumn("GlobalPOSBillCNNo", typeof(string));
                Columns.Add(_columnGlobalPOSBillCNNo);
                _columnIsDenoApplicable = new DataColumn("IsDenoApplicable", typeof(int));
                Columns.Add(_columnIsDenoApplicable);
                _columnRefPOSBillId = new DataColumn("RefPOSBillId", typeof(int));
                Columns.Add(_columnRefPOSBillId);
                _columnRefPOSBillMOPId = new DataColumn("RefPOSBillMOPId", typeof(int));
                Columns.Add(_columnRefPOSBillMOPId);
                _columnTender = new DataColumn("Tender", typeof(decimal));
                Columns.Add(_columnTender);
                _columnPOSBillCNId = new DataColumn("POSBillCNId", typeof(int));
                Columns.Add(_columnPOSBillCNId);
                _columnCreditNoteNumber = new DataColumn("CreditNoteNumber", typeof(string));
                Columns.Add(_columnCreditNoteNumber);
                _columnCNDate = new DataColumn("CNDate", typeof(DateTime));
                Columns.Add(_columnCNDate);
                _columnPOSBillCNDataVersion = new DataColumn("POSBillCNDataVersion", typeof(long));
                Columns.Add(_columnPOSBillCNDataVersion);
                _columnPOSBillDNId = new DataColumn("POSBillDNId", typeof(int));
                Columns.Add(_columnPOSBillDNId);
                _columnDebitNoteNumber = new DataColumn("DebitNoteNumber", typeof(string));
                Columns.Add(_columnDebitNoteNumber);
                _columnDNDate = new DataColumn("DNDate", typeof(DateTime));
                Columns.Add(_columnDNDate);
                _columnPOSBillDNDataVersion = new DataColumn("POSBillDNDataVersion", typeof(long));
                Columns.Add(_columnPOSBillDNDataVersion);
                _columnLPRedemptionTokenId = new DataColumn("LPRedemptionTokenId", typeof(int));
                Columns.Add(_columnLPRedemptionTokenId);
                _columnLPRedemptionTokenNo = new DataColumn("LPRedemptionTokenNo", typeof(string));
                Columns.Add(_columnLPRedemptionTokenNo);
                _columnRedeemOn = new DataColumn("RedeemOn", typeof(DateTime));
                Columns.Add(_columnRedeemOn);
                _columnRedeemPoint = new DataColumn("RedeemPoint", typeof(decimal));
                Columns.Add(_columnRedeemPoint);
                _columnLPRedemptionTokenMemberCardNo = new DataColumn("LPRedemptionTokenMemberCardNo", typeof(string));
                Columns.Add(_columnLPRedemptionTokenMemberCardNo);
                _columnPOSBillRedemptionTokenDataVersion = new DataColumn("POSBillRedemptionTokenDataVersion", typeof(long));
                Columns.Add(_columnPOSBillRedemptionTokenDataVersion);
                _columnWalletRefNumber = new DataColumn("WalletRefNumber", typeof(string));
                Columns.Add(_columnWalletRefNumber);
                _columnWLTMobile = new DataColumn("WLTMobile", typeof(string));
                Columns.Add(_columnWLTMobile);
                _columnWLTOTPCode = new DataColumn("WLTOTPCode", typeof(string));
                Columns.Add(_columnWLTOTPCode);
                _columnWLTResponse = new DataColumn("WLTResponse", typeof(string));
                Columns.Add(_columnWLTResponse);
                _columnAllowNegativeTender = new DataColumn("AllowNegativeTender", typeof(int));
                Columns.Add(_columnAllowNegativeTender);
                _columnCCCommAmt = new DataColumn("CCCommAmt", typeof(decimal));
                Columns.Add(_columnCCCommAmt);
                _columnCCCommPercent = new DataColumn("CCCommPercent", typeof(decimal));
                Columns.Add(_columnCCCommPercent);
                _columnAllowGlobalIssueReceive = new DataColumn("AllowGlobalIssueReceive", typeof(int));
                Columns.Add(_columnAllowGlobalIssueReceive);
                _columnIsBaseCurrency = new DataColumn("IsBaseCurrency", typeof(int));
                Columns.Add(_columnIsBaseCurrency);
                _columnMOPId = new DataColumn("MOPId", typeof(string));
                Columns.Add(_columnMOPId);
                _columnMOPDesc = new DataColumn("MOPDesc", typeof(string));
                Columns.Add(_columnMOPDesc);
                _columnMOPSign = new DataColumn("MOPSign", typeof(string));
                Columns.Add(_columnMOPSign);
                _columnDisplayOrder = new DataColumn("DisplayOrder", typeof(int));
                Columns.Add(_columnDisplayOrder);
                _columnCurrencyId = new DataColumn("CurrencyId", typeof(string));
                Columns.Add(_columnCurrencyId);
                _columnCurrencyName = new DataColumn("CurrencyName", typeof(string));
                Columns.Add(_columnCurrencyName);
                _columnCurrencySymbol = new DataColumn("CurrencySymbol", typeof(string));
                Columns.Add(_columnCurrencySymbol);
                _columnBlockPromotionMode = new DataColumn("BlockPromotionMode", typeof(string));
                Columns.Add(_columnBlockPromotionMode);
                _columnAllowMultiLine = new DataColumn("AllowMultiLine", typeof(int));
                Columns.Add(_columnAllowMultiLine);
                _columnRecordType = new DataColumn("RecordType", typeof(string));
                Columns.Add(_columnRecordType);
                _columnDebitNoteCustomerId = new DataColumn("DebitNoteCustomerId", typeof(string));
                Columns.Add(_columnDebitNoteCustomerId);
                _columnCreditNoteCustomerId = new DataColumn("CreditNoteCustomerId", typeof(string));
                Columns.Add(_columnCreditNoteCustomerId);
                _columnTPEDC = new DataColumn("TPEDC", typeof(int));
                Columns.Add(_columnTPEDC);
                _columnTPEDCResponse = new DataColumn("TPEDCResponse", typeof(string));
                Columns.Add(_columnTPEDCResponse);
                _columnTpEDCCardType = new DataColumn("TpEDCCardType", typeof(string));
                Columns.Add(_columnTpEDCCardType);
                _columnTpEDCBankName = new DataColumn("TpEDCBankName", typeof(string));
                Columns.Add(_columnTpEDCBankName);
                _columnTpBillRefNumber = new DataColumn("TpBillRefNumber", typeof(string));
                Columns.Add(_columnTpBillRefNumber);
                AddCreditNoteIssueColumns();
            }

            protected DepRefBillMOPsDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
                _columnMOPShortCode = Columns["MOPShortCode"];
                _columnMOPName = Columns["MOPName"];
                _columnPOSDepRefBillId = Columns["POSDepRefBillId"];
                _columnPOSBillMOPId = Columns["POSBillMOPId"];
                _columnPOSSessionId = Columns["POSSessionId"];
                _columnPOSStlmId = Columns["POSStlmId"];
                _columnAdjBaseAmt = Columns["AdjBaseAmt"];
                _columnBaseAmt = Columns["BaseAmt"];
                _columnBaseBalance = Columns["BaseBalance"];
                _columnBaseTender = Columns["BaseTender"];
                _columnMOPType = Columns["MOPType"];
                _columnCCHolderName = Columns["CCHolderName"];
                _columnCCNo = Columns["CCNo"];
                _columnCCType = Columns["CCType"];
                _columnCCValidUpto = Columns["CCValidUpto"];
                _columnDetail = Columns["Detail"];
                _columnForexAmt = Columns["ForexAmt"];
                _columnForexBalance = Columns["ForexBalance"];
                _columnForexRate = Columns["ForexRate"];
                _columnForexTender = Columns["ForexTender"];
                _columnMOPStlmDesc = Columns["MOPStlmDesc"];
                _columnGlobalPOSBillCNId = Columns["GlobalPOSBillCNId"];
                _columnGlobalPOSBillCNNo = Columns["GlobalPOSBillCNNo"];
                _columnIsDenoApplicable = Columns["IsDenoApplicable"];
                _columnRefPOSBillId = Columns["RefPOSBillId"];
                _columnRefPOSBillMOPId = Columns["RefPOSBillMOPId"];
                _columnTender = Columns["Tender"];
                _columnPOSBillCNId = Columns["POSBillCNId"];
                _columnCreditNoteNumber = Columns["CreditNoteNumber"];
                _columnCNDate = Columns["CNDate"];
                _columnPOSBillCNDataVersion = Columns["POSBillCNDataVersion"];
                _columnPOSBillDNId = Columns["POSBillDNId"];
                _columnDebitNoteNumber = Columns["DebitNoteNumber"];
                _columnDNDate = Columns["DNDate"];
                _columnPOSBillDNDataVersion = Columns["POSBillDNDataVersion"];
                _columnLPRedemptionTokenId = Columns["LPRedemptionTokenId"];
                _columnLPRedemptionTokenNo = Columns["LPRedemptionTokenNo"];
                _columnRedeemOn = Columns["RedeemOn"];
                _columnRedeemPoint = Columns["RedeemPoint"];
                _columnLPRedemptionTokenMemberCardNo = Columns["LPRedemptionTokenMemberCardNo"];
                _columnPOSBillRedemptionTokenDataVersion = Columns["POSBillRedemptionTokenDataVersion"];
                _columnWalletRefNumber = Columns["WalletRefNumber"];
                _columnWLTMobile = Columns["WLTMobile"];
                _columnWLTOTPCode = Columns["WLTOTPCode"];
                _columnWLTResponse = Columns["WLTResponse"];
                _columnAllowNegativeTender = Columns["AllowNegativeTender"];
                _columnCCCommAmt = Columns["CCCommAmt"];
                _columnCCCommPercent = Columns["CCCommPercent"];
                _columnAllowGlobalIssueReceive = Columns["AllowGlobalIssueReceive"];
                _columnIsBaseCurrency = Columns["IsBaseCurrency"];
                _columnMOPId = Columns["MOPId"];
                _columnMOPDesc = Columns["MOPDesc"];
                _columnMOPSign = Columns["MOPSign"];
                _columnDisplayOrder = Columns["DisplayOrder"];
                _columnCurrencyId = Columns["CurrencyId"];
                _columnCurrencyName = Columns["CurrencyName"];
                _columnCurrencySymbol = Columns["CurrencySymbol"];
                _columnBlockPromotionMode = Columns["BlockPromotionMode"];
                _columnAllowMultiLine = Columns["AllowMultiLine"];
                _columnRecordType = Columns["RecordType"];
                _columnDebitNoteCustomerId = Columns["DebitNoteCustomerId"];
                _columnCreditNoteCustomerId = Columns["CreditNoteCustomerId"];
                _columnTPEDC = Columns["TPEDC"];
                _columnTPEDCResponse = Columns["TPEDCResponse"];
                _columnTpEDCCardType = Columns["TpEDCCardType"];
                _columnTpEDCBankName = Columns["TpEDCBankName"];
                _columnTpBillRefNumber = Columns["TpBillRefNumber"];
            }

            public DataColumn MOPShortCodeColumn { get { return _columnMOPShortCode; } }
            public DataColumn MOPNameColumn { get { return _columnMOPName; } }
            public DataColumn POSDepRefBillIdColumn { get { return _columnPOSDepRefBillId; } }
            public DataColumn POSBillMOPIdColumn { get { return _columnPOSBillMOPId; } }
            public DataColumn POSSessionIdColumn { get { return _columnPOSSessionId; } }
            public DataColumn POSStlmIdColumn { get { return _columnPOSStlmId; } }
            public DataColumn AdjBaseAmtColumn { get { return _columnAdjBaseAmt; } }
            public DataColumn BaseAmtColumn { get { return _columnBaseAmt; } }
            public DataColumn BaseBalanceColumn { get { return _columnBaseBalance; } }
            public DataColumn BaseTenderColumn { get { return _columnBaseTender; } }
            public DataColumn MOPTypeColumn { get { return _columnMOPType; } }
            public DataColumn CCHolderNameColumn { get { return _columnCCHolderName; } }
            public DataColumn CCNoColumn { get { return _columnCCNo; } }
            public DataColumn CCTypeColumn { get { return _columnCCType; } }
            public DataColumn CCValidUptoColumn { get { return _columnCCValidUpto; } }
            public DataColumn DetailColumn { get { return _columnDetail; } }
            public DataColumn ForexAmtColumn { get { return _columnForexAmt; } }
            public DataColumn ForexBalanceColumn { get { return _columnForexBalance; } }
            public DataColumn ForexRateColumn { get { return _columnForexRate; } }
            public DataColumn ForexTenderColumn { get { return _columnForexTender; } }
            public DataColumn MOPStlmDescColumn { get { return _columnMOPStlmDesc; } }
            public DataColumn GlobalPOSBillCNIdColumn { get { return _columnGlobalPOSBillCNId; } }
            public DataColumn GlobalPOSBillCNNoColumn { get { return _columnGlobalPOSBillCNNo; } }
            public DataColumn IsDenoApplicableColumn { get { return _columnIsDenoApplicable; } }
            public DataColumn RefPOSBillIdColumn { get { return _columnRefPOSBillId; } }
            public DataColumn RefPOSBillMOPIdColumn { get { return _columnRefPOSBillMOPId; } }
            public DataColumn TenderColumn { get { return _columnTender; } }
            public DataColumn POSBillCNIdColumn { get { return _columnPOSBillCNId; } }
            public DataColumn CreditNoteNumberColumn { get { return _columnCreditNoteNumber; } }
            public DataColumn CNDateColumn { get { return _columnCNDate; } }
            public DataColumn POSBillCNDataVersionColumn { get { return _columnPOSBillCNDataVersion; } }
            public DataColumn POSBillDNIdColumn { get { return _columnPOSBillDNId; } }
            public DataColumn DebitNoteNumberColumn { get { return _columnDebitNoteNumber; } }
            public DataColumn DNDateColumn { get { return _columnDNDate; } }
            public DataColumn POSBillDNDataVersionColumn { get { return _columnPOSBillDNDataVersion; } }
            public DataColumn LPRedemptionTokenIdColumn { get { return _columnLPRedemptionTokenId; } }
            public DataColumn LPRedemptionTokenNoColumn { get { return _columnLPRedemptionTokenNo; } }
            public DataColumn RedeemOnColumn { get { return _columnRedeemOn; } }
            public DataColumn RedeemPointColumn { get { return _columnRedeemPoint; } }
            public DataColumn LPRedemptionTokenMemberCardNoColumn { get { return _columnLPRedemptionTokenMemberCardNo; } }
            public DataColumn POSBillRedemptionTokenDataVersionColumn { get { return _columnPOSBillRedemptionTokenDataVersion; } }
            public DataColumn WalletRefNumberColumn { get { return _columnWalletRefNumber; } }
            public DataColumn WLTMobileColumn { get { return _columnWLTMobile; } }
            public DataColumn WLTOTPCodeColumn { get { return _columnWLTOTPCode; } }
            public DataColumn WLTResponseColumn { get { return _columnWLTResponse; } }
            public DataColumn AllowNegativeTenderColumn { get { return _columnAllowNegativeTender; } }
            public DataColumn CCCommAmtColumn { get { return _columnCCCommAmt; } }
            public DataColumn CCCommPercentColumn { get { return _columnCCCommPercent; } }
            public DataColumn AllowGlobalIssueReceiveColumn { get { return _columnAllowGlobalIssueReceive; } }
            public DataColumn IsBaseCurrencyColumn { get { return _columnIsBaseCurrency; } }
            public DataColumn MOPIdColumn { get { return _columnMOPId; } }
            public DataColumn MOPDescColumn { get { return _columnMOPDesc; } }
            public DataColumn MOPSignColumn { get { return _columnMOPSign; } }
            public DataColumn DisplayOrderColumn { get { return _columnDisplayOrder; } }
            public DataColumn CurrencyIdColumn { get { return _columnCurrencyId; } }
            public DataColumn CurrencyNameColumn { get { return _columnCurrencyName; } }
            public DataColumn CurrencySymbolColumn { get { return _columnCurrencySymbol; } }
            public DataColumn BlockPromotionModeColumn { get { return _columnBlockPromotionMode; } }
            public DataColumn AllowMultiLineColumn { get { return _columnAllowMultiLine; } }
            public DataColumn RecordTypeColumn { get { return _columnRecordType; } }
            public DataColumn DebitNoteCustomerIdColumn { get { return _columnDebitNoteCustomerId; } }
            public DataColumn CreditNoteCustomerIdColumn { get { return _columnCreditNoteCustomerId; } }
            public DataColumn TPEDCColumn { get { return _columnTPEDC; } }
            public DataColumn TPEDCResponseColumn { get { return _columnTPEDCResponse; } }
            public DataColumn TpEDCCardTypeColumn { get { return _columnTpEDCCardType; } }
            public DataColumn TpEDCBankNameColumn { get { return _columnTpEDCBankName; } }
            public DataColumn TpBillRefNumberColumn { get { return _columnTpBillRefNumber; } }

            public int Count { get { return Rows.Count; } }

            public DepRefBillMOPsRow this[int index] { get { return (DepRefBillMOPsRow)Rows[index]; } }

            public DepRefBillMOPsRow NewDepRefBillMOPsRow() { return (DepRefBillMOPsRow)NewRow(); }

            public void AddDepRefBillMOPsRow(DepRefBillMOPsRow row) { Rows.Add(row); }

            public void RemoveDepRefBillMOPsRow(DepRefBillMOPsRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                DepRefBillMOPsDataTable clone = (DepRefBillMOPsDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new DepRefBillMOPsDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new DepRefBillMOPsRow(builder); }

            protected override Type GetRowType() { return typeof(DepRefBillMOPsRow); }
        }

        /// <summary>A row of the DepRefBillMOPs table.</summary>
        public partial class DepRefBillMOPsRow : DataRow
        {
            private readonly DepRefBillMOPsDataTable _table;

            internal DepRefBillMOPsRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (DepRefBillMOPsDataTable)Table;
            }

            public string MOPShortCode
            {
                get { return (string)this[_table.MOPShortCodeColumn]; }
                set { this[_table.MOPShortCodeColumn] = value; }
            }

            public bool IsMOPShortCodeNull() { return IsNull(_table.MOPShortCodeColumn); }

            public void SetMOPShortCodeNull() { this[_table.MOPShortCodeColumn] = Convert.DBNull; }

            public string MOPName
            {
                get { return (string)this[_table.MOPNameColumn]; }
                set { this[_table.MOPNameColumn] = value; }
            }

            public bool IsMOPNameNull() { return IsNull(_table.MOPNameColumn); }

            public void SetMOPNameNull() { this[_table.MOPNameColumn] = Convert.DBNull; }

            public int POSDepRefBillId
            {
                get { return (int)this[_table.POSDepRefBillIdColumn]; }
                set { this[_table.POSDepRefBillIdColumn] = value; }
            }

            public bool IsPOSDepRefBillIdNull() { return IsNull(_table.POSDepRefBillIdColumn); }

            public void SetPOSDepRefBillIdNull() { this[_table.POSDepRefBillIdColumn] = Convert.DBNull; }

            public int POSBillMOPId
            {
                get { return (int)this[_table.POSBillMOPIdColumn]; }
                set { this[_table.POSBillMOPIdColumn] = value; }
            }

            public bool IsPOSBillMOPIdNull() { return IsNull(_table.POSBillMOPIdColumn); }

            public void SetPOSBillMOPIdNull() { this[_table.POSBillMOPIdColumn] = Convert.DBNull; }

            public int POSSessionId
            {
                get { return (int)this[_table.POSSessionIdColumn]; }
                set { this[_table.POSSessionIdColumn] = value; }
            }

            public bool IsPOSSessionIdNull() { return IsNull(_table.POSSessionIdColumn); }

            public void SetPOSSessionIdNull() { this[_table.POSSessionIdColumn] = Convert.DBNull; }

            public int POSStlmId
            {
                get { return (int)this[_table.POSStlmIdColumn]; }
                set { this[_table.POSStlmIdColumn] = value; }
            }

            public bool IsPOSStlmIdNull() { return IsNull(_table.POSStlmIdColumn); }

            public void SetPOSStlmIdNull() { this[_table.POSStlmIdColumn] = Convert.DBNull; }

            public decimal AdjBaseAmt
            {
                get { return (decimal)this[_table.AdjBaseAmtColumn]; }
                set { this[_table.AdjBaseAmtColumn] = value; }
            }

            public bool IsAdjBaseAmtNull() { return IsNull(_table.AdjBaseAmtColumn); }

            public void SetAdjBaseAmtNull() { this[_table.AdjBaseAmtColumn] = Convert.DBNull; }

            public decimal BaseAmt
            {
                get { return (decimal)this[_table.BaseAmtColumn]; }
                set { this[_table.BaseAmtColumn] = value; }
            }

            public bool IsBaseAmtNull() { return IsNull(_table.BaseAmtColumn); }

            public void SetBaseAmtNull() { this[_table.BaseAmtColumn] = Convert.DBNull; }

            public decimal BaseBalance
            {
                get { return (decimal)this[_table.BaseBalanceColumn]; }
                set { this[_table.BaseBalanceColumn] = value; }
            }

            public bool IsBaseBalanceNull() { return IsNull(_table.BaseBalanceColumn); }

            public void SetBaseBalanceNull() { this[_table.BaseBalanceColumn] = Convert.DBNull; }

            public decimal BaseTender
            {
                get { return (decimal)this[_table.BaseTenderColumn]; }
                set { this[_table.BaseTenderColumn] = value; }
            }

            public bool IsBaseTenderNull() { return IsNull(_table.BaseTenderColumn); }

            public void SetBaseTenderNull() { this[_table.BaseTenderColumn] = Convert.DBNull; }

            public string MOPType
            {
                get { return (string)this[_table.MOPTypeColumn]; }
                set { this[_table.MOPTypeColumn] = value; }
            }

            public bool IsMOPTypeNull() { return IsNull(_table.MOPTypeColumn); }

            public void SetMOPTypeNull() { this[_table.MOPTypeColumn] = Convert.DBNull; }

            public string CCHolderName
            {
                get { return (string)this[_table.CCHolderNameColumn]; }
                set { this[_table.CCHolderNameColumn] = value; }
            }

            public bool IsCCHolderNameNull() { return IsNull(_table.CCHolderNameColumn); }

            public void SetCCHolderNameNull() { this[_table.CCHolderNameColumn] = Convert.DBNull; }

            public string CCNo
            {
                get { return (string)this[_table.CCNoColumn]; }
                set { this[_table.CCNoColumn] = value; }
            }

            public bool IsCCNoNull() { return IsNull(_table.CCNoColumn); }

            public void SetCCNoNull() { this[_table.CCNoColumn] = Convert.DBNull; }

            public string CCType
            {
                get { return (string)this[_table.CCTypeColumn]; }
                set { this[_table.CCTypeColumn] = value; }
            }

            public bool IsCCTypeNull() { return IsNull(_table.CCTypeColumn); }

            public void SetCCTypeNull() { this[_table.CCTypeColumn] = Convert.DBNull; }

            public string CCValidUpto
            {
                get { return (string)this[_table.CCValidUptoColumn]; }
                set { this[_table.CCValidUptoColumn] = value; }
            }

            public bool IsCCValidUptoNull() { return IsNull(_table.CCValidUptoColumn); }

            public void SetCCValidUptoNull() { this[_table.CCValidUptoColumn] = Convert.DBNull; }

            public string Detail
            {
                get { return (string)this[_table.DetailColumn]; }
                set { this[_table.DetailColumn] = value; }
            }

            public bool IsDetailNull() { return IsNull(_table.DetailColumn); }

            public void SetDetailNull() { this[_table.DetailColumn] = Convert.DBNull; }

            public decimal ForexAmt
            {
                get { return (decimal)this[_table.ForexAmtColumn]; }
                set { this[_table.ForexAmtColumn] = value; }
            }

            public bool IsForexAmtNull() { return IsNull(_table.ForexAmtColumn); }

            public void SetForexAmtNull() { this[_table.ForexAmtColumn] = Convert.DBNull; }

            public decimal ForexBalance
            {
                get { return (decimal)this[_table.ForexBalanceColumn]; }
                set { this[_table.ForexBalanceColumn] = value; }
            }

            public bool IsForexBalanceNull() { return IsNull(_table.ForexBalanceColumn); }

            public void SetForexBalanceNull() { this[_table.ForexBalanceColumn] = Convert.DBNull; }

            public decimal ForexRate
            {
                get { return (decimal)this[_table.ForexRateColumn]; }
                set { this[_table.ForexRateColumn] = value; }
            }

            public bool IsForexRateNull() { return IsNull(_table.ForexRateColumn); }

            public void SetForexRateNull() { this[_table.ForexRateColumn] = Convert.DBNull; }

            public decimal ForexTender
            {
                get { return (decimal)this[_table.ForexTenderColumn]; }
                set { this[_table.ForexTenderColumn] = value; }
            }

            public bool IsForexTenderNull() { return IsNull(_table.ForexTenderColumn); }

            public void SetForexTenderNull() { this[_table.ForexTenderColumn] = Convert.DBNull; }

            public string MOPStlmDesc
            {
                get { return (string)this[_table.MOPStlmDescColumn]; }
                set { this[_table.MOPStlmDescColumn] = value; }
            }

            public bool IsMOPStlmDescNull() { return IsNull(_table.MOPStlmDescColumn); }

            public void SetMOPStlmDescNull() { this[_table.MOPStlmDescColumn] = Convert.DBNull; }

            public string GlobalPOSBillCNId
            {
                get { return (string)this[_table.GlobalPOSBillCNIdColumn]; }
                set { this[_table.GlobalPOSBillCNIdColumn] = value; }
            }

            public bool IsGlobalPOSBillCNIdNull() { return IsNull(_table.GlobalPOSBillCNIdColumn); }

            public void SetGlobalPOSBillCNIdNull() { this[_table.GlobalPOSBillCNIdColumn] = Convert.DBNull; }

            public string GlobalPOSBillCNNo
            {
                get { return (string)this[_table.GlobalPOSBillCNNoColumn]; }
                set { this[_table.GlobalPOSBillCNNoColumn] = value; }
            }

            public bool IsGlobalPOSBillCNNoNull() { return IsNull(_table.GlobalPOSBillCNNoColumn); }

            public void SetGlobalPOSBillCNNoNull() { this[_table.GlobalPOSBillCNNoColumn] = Convert.DBNull; }

            public int IsDenoApplicable
            {
                get { return (int)this[_table.IsDenoApplicableColumn]; }
                set { this[_table.IsDenoApplicableColumn] = value; }
            }

            public bool IsIsDenoApplicableNull() { return IsNull(_table.IsDenoApplicableColumn); }

            public void SetIsDenoApplicableNull() { this[_table.IsDenoApplicableColumn] = Convert.DBNull; }

            public int RefPOSBillId
            {
                get { return (int)this[_table.RefPOSBillIdColumn]; }
                set { this[_table.RefPOSBillIdColumn] = value; }
            }

            public bool IsRefPOSBillIdNull() { return IsNull(_table.RefPOSBillIdColumn); }

            public void SetRefPOSBillIdNull() { this[_table.RefPOSBillIdColumn] = Convert.DBNull; }

            public int RefPOSBillMOPId
            {
                get { return (int)this[_table.RefPOSBillMOPIdColumn]; }
                set { this[_table.RefPOSBillMOPIdColumn] = value; }
            }

            public bool IsRefPOSBillMOPIdNull() { return IsNull(_table.RefPOSBillMOPIdColumn); }

            public void SetRefPOSBillMOPIdNull() { this[_table.RefPOSBillMOPIdColumn] = Convert.DBNull; }

            public decimal Tender
            {
                get { return (decimal)this[_table.TenderColumn]; }
                set { this[_table.TenderColumn] = value; }
            }

            public bool IsTenderNull() { return IsNull(_table.TenderColumn); }

            public void SetTenderNull() { this[_table.TenderColumn] = Convert.DBNull; }

            public int POSBillCNId
            {
                get { return (int)this[_table.POSBillCNIdColumn]; }
                set { this[_table.POSBillCNIdColumn] = value; }
            }

            public bool IsPOSBillCNIdNull() { return IsNull(_table.POSBillCNIdColumn); }

            public void SetPOSBillCNIdNull() { this[_table.POSBillCNIdColumn] = Convert.DBNull; }

            public string CreditNoteNumber
            {
                get { return (string)this[_table.CreditNoteNumberColumn]; }
                set { this[_table.CreditNoteNumberColumn] = value; }
            }

            public bool IsCreditNoteNumberNull() { return IsNull(_table.CreditNoteNumberColumn); }

            public void SetCreditNoteNumberNull() { this[_table.CreditNoteNumberColumn] = Convert.DBNull; }

            public DateTime CNDate
            {
                get { return (DateTime)this[_table.CNDateColumn]; }
                set { this[_table.CNDateColumn] = value; }
            }

            public bool IsCNDateNull() { return IsNull(_table.CNDateColumn); }

            public void SetCNDateNull() { this[_table.CNDateColumn] = Convert.DBNull; }

            public long POSBillCNDataVersion
            {
                get { return (long)this[_table.POSBillCNDataVersionColumn]; }
                set { this[_table.POSBillCNDataVersionColumn] = value; }
            }

            public bool IsPOSBillCNDataVersionNull() { return IsNull(_table.POSBillCNDataVersionColumn); }

            public void SetPOSBillCNDataVersionNull() { this[_table.POSBillCNDataVersionColumn] = Convert.DBNull; }

            public int POSBillDNId
            {
                get { return (int)this[_table.POSBillDNIdColumn]; }
                set { this[_table.POSBillDNIdColumn] = value; }
            }

            public bool IsPOSBillDNIdNull() { return IsNull(_table.POSBillDNIdColumn); }

            public void SetPOSBillDNIdNull() { this[_table.POSBillDNIdColumn] = Convert.DBNull; }

            public string DebitNoteNumber
            {
                get { return (string)this[_table.DebitNoteNumberColumn]; }
                set { this[_table.DebitNoteNumberColumn] = value; }
            }

            public bool IsDebitNoteNumberNull() { return IsNull(_table.DebitNoteNumberColumn); }

            public void SetDebitNoteNumberNull() { this[_table.DebitNoteNumberColumn] = Convert.DBNull; }

            public DateTime DNDate
            {
                get { return (DateTime)this[_table.DNDateColumn]; }
                set { this[_table.DNDateColumn] = value; }
            }

            public bool IsDNDateNull() { return IsNull(_table.DNDateColumn); }

            public void SetDNDateNull() { this[_table.DNDateColumn] = Convert.DBNull; }

            public long POSBillDNDataVersion
            {
                get { return (long)this[_table.POSBillDNDataVersionColumn]; }
                set { this[_table.POSBillDNDataVersionColumn] = value; }
            }

            public bool IsPOSBillDNDataVersionNull() { return IsNull(_table.POSBillDNDataVersionColumn); }

            public void SetPOSBillDNDataVersionNull() { this[_table.POSBillDNDataVersionColumn] = Convert.DBNull; }

            public int LPRedemptionTokenId
            {
                get { return (int)this[_table.LPRedemptionTokenIdColumn]; }
                set { this[_table.LPRedemptionTokenIdColumn] = value; }
            }

            public bool IsLPRedemptionTokenIdNull() { return IsNull(_table.LPRedemptionTokenIdColumn); }

            public void SetLPRedemptionTokenIdNull() { this[_table.LPRedemptionTokenIdColumn] = Convert.DBNull; }

            public string LPRedemptionTokenNo
            {
                get { return (string)this[_table.LPRedemptionTokenNoColumn]; }
                set { this[_table.LPRedemptionTokenNoColumn] = value; }
            }

            public bool IsLPRedemptionTokenNoNull() { return IsNull(_table.LPRedemptionTokenNoColumn); }

            public void SetLPRedemptionTokenNoNull() { this[_table.LPRedemptionTokenNoColumn] = Convert.DBNull; }

            public DateTime RedeemOn
            {
                get { return (DateTime)this[_table.RedeemOnColumn]; }
                set { this[_table.RedeemOnColumn] = value; }
            }

            public bool IsRedeemOnNull() { return IsNull(_table.RedeemOnColumn); }

            public void SetRedeemOnNull() { this[_table.RedeemOnColumn] = Convert.DBNull; }

            public decimal RedeemPoint
            {
                get { return (decimal)this[_table.RedeemPointColumn]; }
                set { this[_table.RedeemPointColumn] = value; }
            }

            public bool IsRedeemPointNull() { return IsNull(_table.RedeemPointColumn); }

            public void SetRedeemPointNull() { this[_table.RedeemPointColumn] = Convert.DBNull; }

            public string LPRedemptionTokenMemberCardNo
            {
                get { return (string)this[_table.LPRedemptionTokenMemberCardNoColumn]; }
                set { this[_table.LPRedemptionTokenMemberCardNoColumn] = value; }
            }

            public bool IsLPRedemptionTokenMemberCardNoNull() { return IsNull(_table.LPRedemptionTokenMemberCardNoColumn); }

            public void SetLPRedemptionTokenMemberCardNoNull() { this[_table.LPRedemptionTokenMemberCardNoColumn] = Convert.DBNull; }

            public long POSBillRedemptionTokenDataVersion
            {
                get { return (long)this[_table.POSBillRedemptionTokenDataVersionColumn]; }
                set { this[_table.POSBillRedemptionTokenDataVersionColumn] = value; }
            }

            public bool IsPOSBillRedemptionTokenDataVersionNull() { return IsNull(_table.POSBillRedemptionTokenDataVersionColumn); }

            public void SetPOSBillRedemptionTokenDataVersionNull() { this[_table.POSBillRedemptionTokenDataVersionColumn] = Convert.DBNull; }

            public string WalletRefNumber
            {
                get { return (string)this[_table.WalletRefNumberColumn]; }
                set { this[_table.WalletRefNumberColumn] = value; }
            }

            public bool IsWalletRefNumberNull() { return IsNull(_table.WalletRefNumberColumn); }

            public void SetWalletRefNumberNull() { this[_table.WalletRefNumberColumn] = Convert.DBNull; }

            public string WLTMobile
            {
                get { return (string)this[_table.WLTMobileColumn]; }
                set { this[_table.WLTMobileColumn] = value; }
            }

            public bool IsWLTMobileNull() { return IsNull(_table.WLTMobileColumn); }

            public void SetWLTMobileNull() { this[_table.WLTMobileColumn] = Convert.DBNull; }

            public string WLTOTPCode
            {
                get { return (string)this[_table.WLTOTPCodeColumn]; }
                set { this[_table.WLTOTPCodeColumn] = value; }
            }

            public bool IsWLTOTPCodeNull() { return IsNull(_table.WLTOTPCodeColumn); }

            public void SetWLTOTPCodeNull() { this[_table.WLTOTPCodeColumn] = Convert.DBNull; }

            public string WLTResponse
            {
                get { return (string)this[_table.WLTResponseColumn]; }
                set { this[_table.WLTResponseColumn] = value; }
            }

            public bool IsWLTResponseNull() { return IsNull(_table.WLTResponseColumn); }

            public void SetWLTResponseNull() { this[_table.WLTResponseColumn] = Convert.DBNull; }

            public int AllowNegativeTender
            {
                get { return (int)this[_table.AllowNegativeTenderColumn]; }
                set { this[_table.AllowNegativeTenderColumn] = value; }
            }

            public bool IsAllowNegativeTenderNull() { return IsNull(_table.AllowNegativeTenderColumn); }

            public void SetAllowNegativeTenderNull() { this[_table.AllowNegativeTenderColumn] = Convert.DBNull; }

            public decimal CCCommAmt
            {
                get { return (decimal)this[_table.CCCommAmtColumn]; }
                set { this[_table.CCCommAmtColumn] = value; }
            }

            public bool IsCCCommAmtNull() { return IsNull(_table.CCCommAmtColumn); }

            public void SetCCCommAmtNull() { this[_table.CCCommAmtColumn] = Convert.DBNull; }

            public decimal CCCommPercent
            {
                get { return (decimal)this[_table.CCCommPercentColumn]; }
                set { this[_table.CCCommPercentColumn] = value; }
            }

            public bool IsCCCommPercentNull() { return IsNull(_table.CCCommPercentColumn); }

            public void SetCCCommPercentNull() { this[_table.CCCommPercentColumn] = Convert.DBNull; }

            public int AllowGlobalIssueReceive
            {
                get { return (int)this[_table.AllowGlobalIssueReceiveColumn]; }
                set { this[_table.AllowGlobalIssueReceiveColumn] = value; }
            }

            public bool IsAllowGlobalIssueReceiveNull() { return IsNull(_table.AllowGlobalIssueReceiveColumn); }

            public void SetAllowGlobalIssueReceiveNull() { this[_table.AllowGlobalIssueReceiveColumn] = Convert.DBNull; }

            public int IsBaseCurrency
            {
                get { return (int)this[_table.IsBaseCurrencyColumn]; }
                set { this[_table.IsBaseCurrencyColumn] = value; }
            }

            public bool IsIsBaseCurrencyNull() { return IsNull(_table.IsBaseCurrencyColumn); }

            public void SetIsBaseCurrencyNull() { this[_table.IsBaseCurrencyColumn] = Convert.DBNull; }

            public string MOPId
            {
                get { return (string)this[_table.MOPIdColumn]; }
                set { this[_table.MOPIdColumn] = value; }
            }

            public bool IsMOPIdNull() { return IsNull(_table.MOPIdColumn); }

            public void SetMOPIdNull() { this[_table.MOPIdColumn] = Convert.DBNull; }

            public string MOPDesc
            {
                get { return (string)this[_table.MOPDescColumn]; }
                set { this[_table.MOPDescColumn] = value; }
            }

            public bool IsMOPDescNull() { return IsNull(_table.MOPDescColumn); }

            public void SetMOPDescNull() { this[_table.MOPDescColumn] = Convert.DBNull; }

            public string MOPSign
            {
                get { return (string)this[_table.MOPSignColumn]; }
                set { this[_table.MOPSignColumn] = value; }
            }

            public bool IsMOPSignNull() { return IsNull(_table.MOPSignColumn); }

            public void SetMOPSignNull() { this[_table.MOPSignColumn] = Convert.DBNull; }

            public int DisplayOrder
            {
                get { return (int)this[_table.DisplayOrderColumn]; }
                set { this[_table.DisplayOrderColumn] = value; }
            }

            public bool IsDisplayOrderNull() { return IsNull(_table.DisplayOrderColumn); }

            public void SetDisplayOrderNull() { this[_table.DisplayOrderColumn] = Convert.DBNull; }

            public string CurrencyId
            {
                get { return (string)this[_table.CurrencyIdColumn]; }
                set { this[_table.CurrencyIdColumn] = value; }
            }

            public bool IsCurrencyIdNull() { return IsNull(_table.CurrencyIdColumn); }

            public void SetCurrencyIdNull() { this[_table.CurrencyIdColumn] = Convert.DBNull; }

            public string CurrencyName
            {
                get { return (string)this[_table.CurrencyNameColumn]; }
                set { this[_table.CurrencyNameColumn] = value; }
            }

            public bool IsCurrencyNameNull() { return IsNull(_table.CurrencyNameColumn); }

            public void SetCurrencyNameNull() { this[_table.CurrencyNameColumn] = Convert.DBNull; }

            public string CurrencySymbol
            {
                get { return (string)this[_table.CurrencySymbolColumn]; }
                set { this[_table.CurrencySymbolColumn] = value; }
            }

            public bool IsCurrencySymbolNull() { return IsNull(_table.CurrencySymbolColumn); }

            public void SetCurrencySymbolNull() { this[_table.CurrencySymbolColumn] = Convert.DBNull; }

            public string BlockPromotionMode
            {
                get { return (string)this[_table.BlockPromotionModeColumn]; }
                set { this[_table.BlockPromotionModeColumn] = value; }
            }

            public bool IsBlockPromotionModeNull() { return IsNull(_table.BlockPromotionModeColumn); }

            public void SetBlockPromotionModeNull() { this[_table.BlockPromotionModeColumn] = Convert.DBNull; }

            public int AllowMultiLine
            {
                get { return (int)this[_table.AllowMultiLineColumn]; }
                set { this[_table.AllowMultiLineColumn] = value; }
            }

            public bool IsAllowMultiLineNull() { return IsNull(_table.AllowMultiLineColumn); }

            public void SetAllowMultiLineNull() { this[_table.AllowMultiLineColumn] = Convert.DBNull; }

            public string RecordType
            {
                get { return (string)this[_table.RecordTypeColumn]; }
                set { this[_table.RecordTypeColumn] = value; }
            }

            public bool IsRecordTypeNull() { return IsNull(_table.RecordTypeColumn); }

            public void SetRecordTypeNull() { this[_table.RecordTypeColumn] = Convert.DBNull; }

            public string DebitNoteCustomerId
            {
                get { return (string)this[_table.DebitNoteCustomerIdColumn]; }
                set { this[_table.DebitNoteCustomerIdColumn] = value; }
            }

            public bool IsDebitNoteCustomerIdNull() { return IsNull(_table.DebitNoteCustomerIdColumn); }

            public void SetDebitNoteCustomerIdNull() { this[_table.DebitNoteCustomerIdColumn] = Convert.DBNull; }

            public string CreditNoteCustomerId
            {
                get { return (string)this[_table.CreditNoteCustomerIdColumn]; }
                set { this[_table.CreditNoteCustomerIdColumn] = value; }
            }

            public bool IsCreditNoteCustomerIdNull() { return IsNull(_table.CreditNoteCustomerIdColumn); }

            public void SetCreditNoteCustomerIdNull() { this[_table.CreditNoteCustomerIdColumn] = Convert.DBNull; }

            public int TPEDC
            {
                get { return (int)this[_table.TPEDCColumn]; }
                set { this[_table.TPEDCColumn] = value; }
            }

            public bool IsTPEDCNull() { return IsNull(_table.TPEDCColumn); }

            public void SetTPEDCNull() { this[_table.TPEDCColumn] = Convert.DBNull; }

            public string TPEDCResponse
            {
                get { return (string)this[_table.TPEDCResponseColumn]; }
                set { this[_table.TPEDCResponseColumn] = value; }
            }

            public bool IsTPEDCResponseNull() { return IsNull(_table.TPEDCResponseColumn); }

            public void SetTPEDCResponseNull() { this[_table.TPEDCResponseColumn] = Convert.DBNull; }

            public string TpEDCCardType
            {
                get { return (string)this[_table.TpEDCCardTypeColumn]; }
                set { this[_table.TpEDCCardTypeColumn] = value; }
            }

            public bool IsTpEDCCardTypeNull() { return IsNull(_table.TpEDCCardTypeColumn); }

            public void SetTpEDCCardTypeNull() { this[_table.TpEDCCardTypeColumn] = Convert.DBNull; }

            public string TpEDCBankName
            {
                get { return (string)this[_table.TpEDCBankNameColumn]; }
                set { this[_table.TpEDCBankNameColumn] = value; }
            }

            public bool IsTpEDCBankNameNull() { return IsNull(_table.TpEDCBankNameColumn); }

            public void SetTpEDCBankNameNull() { this[_table.TpEDCBankNameColumn] = Convert.DBNull; }

            public string TpBillRefNumber
            {
                get { return (string)this[_table.TpBillRefNumberColumn]; }
                set { this[_table.TpBillRefNumberColumn] = value; }
            }

            public bool IsTpBillRefNumberNull() { return IsNull(_table.TpBillRefNumberColumn); }

            public void SetTpBillRefNumberNull() { this[_table.TpBillRefNumberColumn] = Convert.DBNull; }
        }

        /// <summary>The GlobalDepRefBillCN table.</summary>
        [Serializable]
        public partial class GlobalDepRefBillCNDataTable : TypedTableBase<GlobalDepRefBillCNRow>
        {
            private DataColumn _columnGlobalPOSBillCNId;

            public GlobalDepRefBillCNDataTable()
            {
                TableName = "GlobalDepRefBillCN";
                _columnGlobalPOSBillCNId = new DataColumn("GlobalPOSBillCNId", typeof(string));
                Columns.Add(_columnGlobalPOSBillCNId);
                // The credit note's columns that the bill selects on and saves from.
                Columns.Add("GlobalPOSBillCNNo", typeof(string));
                Columns.Add("CNDate", typeof(DateTime));
                Columns.Add("CustomerId", typeof(string));
                Columns.Add("Remarks", typeof(string));
                Columns.Add("Amount", typeof(decimal));
                Columns.Add("CNIPOSBillId", typeof(int));
                Columns.Add("CNIBillType", typeof(string));
                Columns.Add("CNIStoreId", typeof(int));
            }

            protected GlobalDepRefBillCNDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
                _columnGlobalPOSBillCNId = Columns["GlobalPOSBillCNId"];
            }

            public DataColumn GlobalPOSBillCNIdColumn { get { return _columnGlobalPOSBillCNId; } }

            public int Count { get { return Rows.Count; } }

            public GlobalDepRefBillCNRow this[int index] { get { return (GlobalDepRefBillCNRow)Rows[index]; } }

            public GlobalDepRefBillCNRow NewGlobalDepRefBillCNRow() { return (GlobalDepRefBillCNRow)NewRow(); }

            public void AddGlobalDepRefBillCNRow(GlobalDepRefBillCNRow row) { Rows.Add(row); }

            public void RemoveGlobalDepRefBillCNRow(GlobalDepRefBillCNRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                GlobalDepRefBillCNDataTable clone = (GlobalDepRefBillCNDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new GlobalDepRefBillCNDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new GlobalDepRefBillCNRow(builder); }

            protected override Type GetRowType() { return typeof(GlobalDepRefBillCNRow); }
        }

        /// <summary>A row of the GlobalDepRefBillCN table.</summary>
        public partial class GlobalDepRefBillCNRow : DataRow
        {
            private readonly GlobalDepRefBillCNDataTable _table;

            internal GlobalDepRefBillCNRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (GlobalDepRefBillCNDataTable)Table;
            }

            public string GlobalPOSBillCNId
            {
                get { return (string)this[_table.GlobalPOSBillCNIdColumn]; }
                set { this[_table.GlobalPOSBillCNIdColumn] = value; }
            }

            public bool IsGlobalPOSBillCNIdNull() { return IsNull(_table.GlobalPOSBillCNIdColumn); }

            public void SetGlobalPOSBillCNIdNull() { this[_table.GlobalPOSBillCNIdColumn] = Convert.DBNull; }
        }

        /// <summary>The DebitNotes table.</summary>
        [Serializable]
        public partial class DebitNotesDataTable : TypedTableBase<DebitNotesRow>
        {
            private DataColumn _columnDNNo;
            private DataColumn _columnDNDate;
            private DataColumn _columnAmount;
            private DataColumn _columnDNIBillNo;
            private DataColumn _columnCustomerName;
            private DataColumn _columnDNIBillType;
            private DataColumn _columnDNIBillTypeDisplay;
            private DataColumn _columnDNADate;
            private DataColumn _columnDNABillId;
            private DataColumn _columnCustomerId;
            private DataColumn _columnIsAdjusted;
            private DataColumn _columnPOSBillDNId;
            private DataColumn _columnRemarks;

            public DebitNotesDataTable()
            {
                TableName = "DebitNotes";
                _columnDNNo = new DataColumn("DNNo", typeof(string));
                Columns.Add(_columnDNNo);
                _columnDNDate = new DataColumn("DNDate", typeof(DateTime));
                Columns.Add(_columnDNDate);
                _columnAmount = new DataColumn("Amount", typeof(decimal));
                Columns.Add(_columnAmount);
                _columnDNIBillNo = new DataColumn("DNIBillNo", typeof(string));
                Columns.Add(_columnDNIBillNo);
                _columnCustomerName = new DataColumn("CustomerName", typeof(string));
                Columns.Add(_columnCustomerName);
                _columnDNIBillType = new DataColumn("DNIBillType", typeof(string));
                Columns.Add(_columnDNIBillType);
                _columnDNIBillTypeDisplay = new DataColumn("DNIBillTypeDisplay", typeof(string));
                Columns.Add(_columnDNIBillTypeDisplay);
                _columnDNADate = new DataColumn("DNADate", typeof(DateTime));
                Columns.Add(_columnDNADate);
                _columnDNABillId = new DataColumn("DNABillId", typeof(int));
                Columns.Add(_columnDNABillId);
                _columnCustomerId = new DataColumn("CustomerId", typeof(string));
                Columns.Add(_columnCustomerId);
                _columnIsAdjusted = new DataColumn("IsAdjusted", typeof(bool));
                Columns.Add(_columnIsAdjusted);
                _columnPOSBillDNId = new DataColumn("POSBillDNId", typeof(int));
                Columns.Add(_columnPOSBillDNId);
                _columnRemarks = new DataColumn("Remarks", typeof(string));
                Columns.Add(_columnRemarks);
            }

            protected DebitNotesDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
                _columnDNNo = Columns["DNNo"];
                _columnDNDate = Columns["DNDate"];
                _columnAmount = Columns["Amount"];
                _columnDNIBillNo = Columns["DNIBillNo"];
                _columnCustomerName = Columns["CustomerName"];
                _columnDNIBillType = Columns["DNIBillType"];
                _columnDNIBillTypeDisplay = Columns["DNIBillTypeDisplay"];
                _columnDNADate = Columns["DNADate"];
                _columnDNABillId = Columns["DNABillId"];
                _columnCustomerId = Columns["CustomerId"];
                _columnIsAdjusted = Columns["IsAdjusted"];
                _columnPOSBillDNId = Columns["POSBillDNId"];
                _columnRemarks = Columns["Remarks"];
            }

            public DataColumn DNNoColumn { get { return _columnDNNo; } }
            public DataColumn DNDateColumn { get { return _columnDNDate; } }
            public DataColumn AmountColumn { get { return _columnAmount; } }
            public DataColumn DNIBillNoColumn { get { return _columnDNIBillNo; } }
            public DataColumn CustomerNameColumn { get { return _columnCustomerName; } }
            public DataColumn DNIBillTypeColumn { get { return _columnDNIBillType; } }
            public DataColumn DNIBillTypeDisplayColumn { get { return _columnDNIBillTypeDisplay; } }
            public DataColumn DNADateColumn { get { return _columnDNADate; } }
            public DataColumn DNABillIdColumn { get { return _columnDNABillId; } }
            public DataColumn CustomerIdColumn { get { return _columnCustomerId; } }
            public DataColumn IsAdjustedColumn { get { return _columnIsAdjusted; } }
            public DataColumn POSBillDNIdColumn { get { return _columnPOSBillDNId; } }
            public DataColumn RemarksColumn { get { return _columnRemarks; } }

            public int Count { get { return Rows.Count; } }

            public DebitNotesRow this[int index] { get { return (DebitNotesRow)Rows[index]; } }

            public DebitNotesRow NewDebitNotesRow() { return (DebitNotesRow)NewRow(); }

            public void AddDebitNotesRow(DebitNotesRow row) { Rows.Add(row); }

            public void RemoveDebitNotesRow(DebitNotesRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                DebitNotesDataTable clone = (DebitNotesDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new DebitNotesDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new DebitNotesRow(builder); }

            protected override Type GetRowType() { return typeof(DebitNotesRow); }
        }

        /// <summary>A row of the DebitNotes table.</summary>
        public partial class DebitNotesRow : DataRow
        {
            private readonly DebitNotesDataTable _table;

            internal DebitNotesRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (DebitNotesDataTable)Table;
            }

            public string DNNo
            {
                get { return (string)this[_table.DNNoColumn]; }
                set { this[_table.DNNoColumn] = value; }
            }

            public bool IsDNNoNull() { return IsNull(_table.DNNoColumn); }

            public void SetDNNoNull() { this[_table.DNNoColumn] = Convert.DBNull; }

            public DateTime DNDate
            {
                get { return (DateTime)this[_table.DNDateColumn]; }
                set { this[_table.DNDateColumn] = value; }
            }

            public bool IsDNDateNull() { return IsNull(_table.DNDateColumn); }

            public void SetDNDateNull() { this[_table.DNDateColumn] = Convert.DBNull; }

            public decimal Amount
            {
                get { return (decimal)this[_table.AmountColumn]; }
                set { this[_table.AmountColumn] = value; }
            }

            public bool IsAmountNull() { return IsNull(_table.AmountColumn); }

            public void SetAmountNull() { this[_table.AmountColumn] = Convert.DBNull; }

            public string DNIBillNo
            {
                get { return (string)this[_table.DNIBillNoColumn]; }
                set { this[_table.DNIBillNoColumn] = value; }
            }

            public bool IsDNIBillNoNull() { return IsNull(_table.DNIBillNoColumn); }

            public void SetDNIBillNoNull() { this[_table.DNIBillNoColumn] = Convert.DBNull; }

            public string CustomerName
            {
                get { return (string)this[_table.CustomerNameColumn]; }
                set { this[_table.CustomerNameColumn] = value; }
            }

            public bool IsCustomerNameNull() { return IsNull(_table.CustomerNameColumn); }

            public void SetCustomerNameNull() { this[_table.CustomerNameColumn] = Convert.DBNull; }

            public string DNIBillType
            {
                get { return (string)this[_table.DNIBillTypeColumn]; }
                set { this[_table.DNIBillTypeColumn] = value; }
            }

            public bool IsDNIBillTypeNull() { return IsNull(_table.DNIBillTypeColumn); }

            public void SetDNIBillTypeNull() { this[_table.DNIBillTypeColumn] = Convert.DBNull; }

            public string DNIBillTypeDisplay
            {
                get { return (string)this[_table.DNIBillTypeDisplayColumn]; }
                set { this[_table.DNIBillTypeDisplayColumn] = value; }
            }

            public bool IsDNIBillTypeDisplayNull() { return IsNull(_table.DNIBillTypeDisplayColumn); }

            public void SetDNIBillTypeDisplayNull() { this[_table.DNIBillTypeDisplayColumn] = Convert.DBNull; }

            public DateTime DNADate
            {
                get { return (DateTime)this[_table.DNADateColumn]; }
                set { this[_table.DNADateColumn] = value; }
            }

            public bool IsDNADateNull() { return IsNull(_table.DNADateColumn); }

            public void SetDNADateNull() { this[_table.DNADateColumn] = Convert.DBNull; }

            public int DNABillId
            {
                get { return (int)this[_table.DNABillIdColumn]; }
                set { this[_table.DNABillIdColumn] = value; }
            }

            public bool IsDNABillIdNull() { return IsNull(_table.DNABillIdColumn); }

            public void SetDNABillIdNull() { this[_table.DNABillIdColumn] = Convert.DBNull; }

            public string CustomerId
            {
                get { return (string)this[_table.CustomerIdColumn]; }
                set { this[_table.CustomerIdColumn] = value; }
            }

            public bool IsCustomerIdNull() { return IsNull(_table.CustomerIdColumn); }

            public void SetCustomerIdNull() { this[_table.CustomerIdColumn] = Convert.DBNull; }

            public bool IsAdjusted
            {
                get { return (bool)this[_table.IsAdjustedColumn]; }
                set { this[_table.IsAdjustedColumn] = value; }
            }

            public bool IsIsAdjustedNull() { return IsNull(_table.IsAdjustedColumn); }

            public void SetIsAdjustedNull() { this[_table.IsAdjustedColumn] = Convert.DBNull; }

            public int POSBillDNId
            {
                get { return (int)this[_table.POSBillDNIdColumn]; }
                set { this[_table.POSBillDNIdColumn] = value; }
            }

            public bool IsPOSBillDNIdNull() { return IsNull(_table.POSBillDNIdColumn); }

            public void SetPOSBillDNIdNull() { this[_table.POSBillDNIdColumn] = Convert.DBNull; }

            public string Remarks
            {
                get { return (string)this[_table.RemarksColumn]; }
                set { this[_table.RemarksColumn] = value; }
            }

            public bool IsRemarksNull() { return IsNull(_table.RemarksColumn); }

            public void SetRemarksNull() { this[_table.RemarksColumn] = Convert.DBNull; }
        }

        /// <summary>The RedemptionTokens table.</summary>
        [Serializable]
        public partial class RedemptionTokensDataTable : TypedTableBase<RedemptionTokensRow>
        {
            private DataColumn _columnLPRedemptionTokenId;
            private DataColumn _columnTokenNo;
            private DataColumn _columnCardNo;
            private DataColumn _columnRedeemOn;
            private DataColumn _columnRedeemPoint;
            private DataColumn _columnRewardAmount;

            public RedemptionTokensDataTable()
            {
                TableName = "RedemptionTokens";
                _columnLPRedemptionTokenId = new DataColumn("LPRedemptionTokenId", typeof(int));
                Columns.Add(_columnLPRedemptionTokenId);
                _columnTokenNo = new DataColumn("TokenNo", typeof(string));
                Columns.Add(_columnTokenNo);
                _columnCardNo = new DataColumn("CardNo", typeof(string));
                Columns.Add(_columnCardNo);
                _columnRedeemOn = new DataColumn("RedeemOn", typeof(DateTime));
                Columns.Add(_columnRedeemOn);
                _columnRedeemPoint = new DataColumn("RedeemPoint", typeof(decimal));
                Columns.Add(_columnRedeemPoint);
                _columnRewardAmount = new DataColumn("RewardAmount", typeof(decimal));
                Columns.Add(_columnRewardAmount);
            }

            protected RedemptionTokensDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
                _columnLPRedemptionTokenId = Columns["LPRedemptionTokenId"];
                _columnTokenNo = Columns["TokenNo"];
                _columnCardNo = Columns["CardNo"];
                _columnRedeemOn = Columns["RedeemOn"];
                _columnRedeemPoint = Columns["RedeemPoint"];
                _columnRewardAmount = Columns["RewardAmount"];
            }

            public DataColumn LPRedemptionTokenIdColumn { get { return _columnLPRedemptionTokenId; } }
            public DataColumn TokenNoColumn { get { return _columnTokenNo; } }
            public DataColumn CardNoColumn { get { return _columnCardNo; } }
            public DataColumn RedeemOnColumn { get { return _columnRedeemOn; } }
            public DataColumn RedeemPointColumn { get { return _columnRedeemPoint; } }
            public DataColumn RewardAmountColumn { get { return _columnRewardAmount; } }

            public int Count { get { return Rows.Count; } }

            public RedemptionTokensRow this[int index] { get { return (RedemptionTokensRow)Rows[index]; } }

            public RedemptionTokensRow NewRedemptionTokensRow() { return (RedemptionTokensRow)NewRow(); }

            public void AddRedemptionTokensRow(RedemptionTokensRow row) { Rows.Add(row); }

            public void RemoveRedemptionTokensRow(RedemptionTokensRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                RedemptionTokensDataTable clone = (RedemptionTokensDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new RedemptionTokensDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new RedemptionTokensRow(builder); }

            protected override Type GetRowType() { return typeof(RedemptionTokensRow); }
        }

        /// <summary>A row of the RedemptionTokens table.</summary>
        public partial class RedemptionTokensRow : DataRow
        {
            private readonly RedemptionTokensDataTable _table;

            internal RedemptionTokensRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (RedemptionTokensDataTable)Table;
            }

            public int LPRedemptionTokenId
            {
                get { return (int)this[_table.LPRedemptionTokenIdColumn]; }
                set { this[_table.LPRedemptionTokenIdColumn] = value; }
            }

            public bool IsLPRedemptionTokenIdNull() { return IsNull(_table.LPRedemptionTokenIdColumn); }

            public void SetLPRedemptionTokenIdNull() { this[_table.LPRedemptionTokenIdColumn] = Convert.DBNull; }

            public string TokenNo
            {
                get { return (string)this[_table.TokenNoColumn]; }
                set { this[_table.TokenNoColumn] = value; }
            }

            public bool IsTokenNoNull() { return IsNull(_table.TokenNoColumn); }

            public void SetTokenNoNull() { this[_table.TokenNoColumn] = Convert.DBNull; }

            public string CardNo
            {
                get { return (string)this[_table.CardNoColumn]; }
                set { this[_table.CardNoColumn] = value; }
            }

            public bool IsCardNoNull() { return IsNull(_table.CardNoColumn); }

            public void SetCardNoNull() { this[_table.CardNoColumn] = Convert.DBNull; }

            public DateTime RedeemOn
            {
                get { return (DateTime)this[_table.RedeemOnColumn]; }
                set { this[_table.RedeemOnColumn] = value; }
            }

            public bool IsRedeemOnNull() { return IsNull(_table.RedeemOnColumn); }

            public void SetRedeemOnNull() { this[_table.RedeemOnColumn] = Convert.DBNull; }

            public decimal RedeemPoint
            {
                get { return (decimal)this[_table.RedeemPointColumn]; }
                set { this[_table.RedeemPointColumn] = value; }
            }

            public bool IsRedeemPointNull() { return IsNull(_table.RedeemPointColumn); }

            public void SetRedeemPointNull() { this[_table.RedeemPointColumn] = Convert.DBNull; }

            public decimal RewardAmount
            {
                get { return (decimal)this[_table.RewardAmountColumn]; }
                set { this[_table.RewardAmountColumn] = value; }
            }

            public bool IsRewardAmountNull() { return IsNull(_table.RewardAmountColumn); }

            public void SetRewardAmountNull() { this[_table.RewardAmountColumn] = Convert.DBNull; }
        }

        /// <summary>The CreditNotes table.</summary>
        [Serializable]
        public partial class CreditNotesDataTable : TypedTableBase<CreditNotesRow>
        {
            private DataColumn _columnCNNo;
            private DataColumn _columnCNDate;
            private DataColumn _columnAmount;
            private DataColumn _columnCNIPOSBillNo;
            private DataColumn _columnCustomerName;
            private DataColumn _columnCNIPOSBillId;
            private DataColumn _columnCNIBillType;
            private DataColumn _columnCNIBillTypeDisplay;
            private DataColumn _columnCNRDate;
            private DataColumn _columnCNRPOSBillId;
            private DataColumn _columnCustomerId;
            private DataColumn _columnIsReceived;
            private DataColumn _columnPOSBillCNId;
            private DataColumn _columnRemarks;
            private DataColumn _columnPOSOrderId;
            private DataColumn _columnOrderNo;
            private DataColumn _columnCNRAdjAmt;
            private DataColumn _columnPendingAmount;

            public CreditNotesDataTable()
            {
                TableName = "CreditNotes";
                _columnCNNo = new DataColumn("CNNo", typeof(string));
                Columns.Add(_columnCNNo);
                _columnCNDate = new DataColumn("CNDate", typeof(DateTime));
                Columns.Add(_columnCNDate);
                _columnAmount = new DataColumn("Amount", typeof(decimal));
                Columns.Add(_columnAmount);
                _columnCNIPOSBillNo = new DataColumn("CNIPOSBillNo", typeof(string));
                Columns.Add(_columnCNIPOSBillNo);
                _columnCustomerName = new DataColumn("CustomerName", typeof(string));
                Columns.Add(_columnCustomerName);
                _columnCNIPOSBillId = new DataColumn("CNIPOSBillId", typeof(int));
                Columns.Add(_columnCNIPOSBillId);
                _columnCNIBillType = new DataColumn("CNIBillType", typeof(string));
                Columns.Add(_columnCNIBillType);
                _columnCNIBillTypeDisplay = new DataColumn("CNIBillTypeDisplay", typeof(string));
                Columns.Add(_columnCNIBillTypeDisplay);
                _columnCNRDate = new DataColumn("CNRDate", typeof(DateTime));
                Columns.Add(_columnCNRDate);
                _columnCNRPOSBillId = new DataColumn("CNRPOSBillId", typeof(int));
                Columns.Add(_columnCNRPOSBillId);
                _columnCustomerId = new DataColumn("CustomerId", typeof(string));
                Columns.Add(_columnCustomerId);
                _columnIsReceived = new DataColumn("IsReceived", typeof(bool));
                Columns.Add(_columnIsReceived);
                _columnPOSBillCNId = new DataColumn("POSBillCNId", typeof(int));
                Columns.Add(_columnPOSBillCNId);
                _columnRemarks = new DataColumn("Remarks", typeof(string));
                Columns.Add(_columnRemarks);
                _columnPOSOrderId = new DataColumn("POSOrderId", typeof(int));
                Columns.Add(_columnPOSOrderId);
                _columnOrderNo = new DataColumn("OrderNo", typeof(string));
                Columns.Add(_columnOrderNo);
                _columnCNRAdjAmt = new DataColumn("CNRAdjAmt", typeof(decimal));
                Columns.Add(_columnCNRAdjAmt);
                _columnPendingAmount = new DataColumn("PendingAmount", typeof(decimal));
                Columns.Add(_columnPendingAmount);
            }

            protected CreditNotesDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
                _columnCNNo = Columns["CNNo"];
                _columnCNDate = Columns["CNDate"];
                _columnAmount = Columns["Amount"];
                _columnCNIPOSBillNo = Columns["CNIPOSBillNo"];
                _columnCustomerName = Columns["CustomerName"];
                _columnCNIPOSBillId = Columns["CNIPOSBillId"];
                _columnCNIBillType = Columns["CNIBillType"];
                _columnCNIBillTypeDisplay = Columns["CNIBillTypeDisplay"];
                _columnCNRDate = Columns["CNRDate"];
                _columnCNRPOSBillId = Columns["CNRPOSBillId"];
                _columnCustomerId = Columns["CustomerId"];
                _columnIsReceived = Columns["IsReceived"];
                _columnPOSBillCNId = Columns["POSBillCNId"];
                _columnRemarks = Columns["Remarks"];
                _columnPOSOrderId = Columns["POSOrderId"];
                _columnOrderNo = Columns["OrderNo"];
                _columnCNRAdjAmt = Columns["CNRAdjAmt"];
                _columnPendingAmount = Columns["PendingAmount"];
            }

            public DataColumn CNNoColumn { get { return _columnCNNo; } }
            public DataColumn CNDateColumn { get { return _columnCNDate; } }
            public DataColumn AmountColumn { get { return _columnAmount; } }
            public DataColumn CNIPOSBillNoColumn { get { return _columnCNIPOSBillNo; } }
            public DataColumn CustomerNameColumn { get { return _columnCustomerName; } }
            public DataColumn CNIPOSBillIdColumn { get { return _columnCNIPOSBillId; } }
            public DataColumn CNIBillTypeColumn { get { return _columnCNIBillType; } }
            public DataColumn CNIBillTypeDisplayColumn { get { return _columnCNIBillTypeDisplay; } }
            public DataColumn CNRDateColumn { get { return _columnCNRDate; } }
            public DataColumn CNRPOSBillIdColumn { get { return _columnCNRPOSBillId; } }
            public DataColumn CustomerIdColumn { get { return _columnCustomerId; } }
            public DataColumn IsReceivedColumn { get { return _columnIsReceived; } }
            public DataColumn POSBillCNIdColumn { get { return _columnPOSBillCNId; } }
            public DataColumn RemarksColumn { get { return _columnRemarks; } }
            public DataColumn POSOrderIdColumn { get { return _columnPOSOrderId; } }
            public DataColumn OrderNoColumn { get { return _columnOrderNo; } }
            public DataColumn CNRAdjAmtColumn { get { return _columnCNRAdjAmt; } }
            public DataColumn PendingAmountColumn { get { return _columnPendingAmount; } }

            public int Count { get { return Rows.Count; } }

            public CreditNotesRow this[int index] { get { return (CreditNotesRow)Rows[index]; } }

            public CreditNotesRow NewCreditNotesRow() { return (CreditNotesRow)NewRow(); }

            public void AddCreditNotesRow(CreditNotesRow row) { Rows.Add(row); }

            public void RemoveCreditNotesRow(CreditNotesRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                CreditNotesDataTable clone = (CreditNotesDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new CreditNotesDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new CreditNotesRow(builder); }

            protected override Type GetRowType() { return typeof(CreditNotesRow); }
        }

        /// <summary>A row of the CreditNotes table.</summary>
        public partial class CreditNotesRow : DataRow
        {
            private readonly CreditNotesDataTable _table;

            internal CreditNotesRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (CreditNotesDataTable)Table;
            }

            public string CNNo
            {
                get { return (string)this[_table.CNNoColumn]; }
                set { this[_table.CNNoColumn] = value; }
            }

            public bool IsCNNoNull() { return IsNull(_table.CNNoColumn); }

            public void SetCNNoNull() { this[_table.CNNoColumn] = Convert.DBNull; }

            public DateTime CNDate
            {
                get { return (DateTime)this[_table.CNDateColumn]; }
                set { this[_table.CNDateColumn] = value; }
            }

            public bool IsCNDateNull() { return IsNull(_table.CNDateColumn); }

            public void SetCNDateNull() { this[_table.CNDateColumn] = Convert.DBNull; }

            public decimal Amount
            {
                get { return (decimal)this[_table.AmountColumn]; }
                set { this[_table.AmountColumn] = value; }
            }

            public bool IsAmountNull() { return IsNull(_table.AmountColumn); }

            public void SetAmountNull() { this[_table.AmountColumn] = Convert.DBNull; }

            public string CNIPOSBillNo
            {
                get { return (string)this[_table.CNIPOSBillNoColumn]; }
                set { this[_table.CNIPOSBillNoColumn] = value; }
            }

            public bool IsCNIPOSBillNoNull() { return IsNull(_table.CNIPOSBillNoColumn); }

            public void SetCNIPOSBillNoNull() { this[_table.CNIPOSBillNoColumn] = Convert.DBNull; }

            public string CustomerName
            {
                get { return (string)this[_table.CustomerNameColumn]; }
                set { this[_table.CustomerNameColumn] = value; }
            }

            public bool IsCustomerNameNull() { return IsNull(_table.CustomerNameColumn); }

            public void SetCustomerNameNull() { this[_table.CustomerNameColumn] = Convert.DBNull; }

            public int CNIPOSBillId
            {
                get { return (int)this[_table.CNIPOSBillIdColumn]; }
                set { this[_table.CNIPOSBillIdColumn] = value; }
            }

            public bool IsCNIPOSBillIdNull() { return IsNull(_table.CNIPOSBillIdColumn); }

            public void SetCNIPOSBillIdNull() { this[_table.CNIPOSBillIdColumn] = Convert.DBNull; }

            public string CNIBillType
            {
                get { return (string)this[_table.CNIBillTypeColumn]; }
                set { this[_table.CNIBillTypeColumn] = value; }
            }

            public bool IsCNIBillTypeNull() { return IsNull(_table.CNIBillTypeColumn); }

            public void SetCNIBillTypeNull() { this[_table.CNIBillTypeColumn] = Convert.DBNull; }

            public string CNIBillTypeDisplay
            {
                get { return (string)this[_table.CNIBillTypeDisplayColumn]; }
                set { this[_table.CNIBillTypeDisplayColumn] = value; }
            }

            public bool IsCNIBillTypeDisplayNull() { return IsNull(_table.CNIBillTypeDisplayColumn); }

            public void SetCNIBillTypeDisplayNull() { this[_table.CNIBillTypeDisplayColumn] = Convert.DBNull; }

            public DateTime CNRDate
            {
                get { return (DateTime)this[_table.CNRDateColumn]; }
                set { this[_table.CNRDateColumn] = value; }
            }

            public bool IsCNRDateNull() { return IsNull(_table.CNRDateColumn); }

            public void SetCNRDateNull() { this[_table.CNRDateColumn] = Convert.DBNull; }

            public int CNRPOSBillId
            {
                get { return (int)this[_table.CNRPOSBillIdColumn]; }
                set { this[_table.CNRPOSBillIdColumn] = value; }
            }

            public bool IsCNRPOSBillIdNull() { return IsNull(_table.CNRPOSBillIdColumn); }

            public void SetCNRPOSBillIdNull() { this[_table.CNRPOSBillIdColumn] = Convert.DBNull; }

            public string CustomerId
            {
                get { return (string)this[_table.CustomerIdColumn]; }
                set { this[_table.CustomerIdColumn] = value; }
            }

            public bool IsCustomerIdNull() { return IsNull(_table.CustomerIdColumn); }

            public void SetCustomerIdNull() { this[_table.CustomerIdColumn] = Convert.DBNull; }

            public bool IsReceived
            {
                get { return (bool)this[_table.IsReceivedColumn]; }
                set { this[_table.IsReceivedColumn] = value; }
            }

            public bool IsIsReceivedNull() { return IsNull(_table.IsReceivedColumn); }

            public void SetIsReceivedNull() { this[_table.IsReceivedColumn] = Convert.DBNull; }

            public int POSBillCNId
            {
                get { return (int)this[_table.POSBillCNIdColumn]; }
                set { this[_table.POSBillCNIdColumn] = value; }
            }

            public bool IsPOSBillCNIdNull() { return IsNull(_table.POSBillCNIdColumn); }

            public void SetPOSBillCNIdNull() { this[_table.POSBillCNIdColumn] = Convert.DBNull; }

            public string Remarks
            {
                get { return (string)this[_table.RemarksColumn]; }
                set { this[_table.RemarksColumn] = value; }
            }

            public bool IsRemarksNull() { return IsNull(_table.RemarksColumn); }

            public void SetRemarksNull() { this[_table.RemarksColumn] = Convert.DBNull; }

            public int POSOrderId
            {
                get { return (int)this[_table.POSOrderIdColumn]; }
                set { this[_table.POSOrderIdColumn] = value; }
            }

            public bool IsPOSOrderIdNull() { return IsNull(_table.POSOrderIdColumn); }

            public void SetPOSOrderIdNull() { this[_table.POSOrderIdColumn] = Convert.DBNull; }

            public string OrderNo
            {
                get { return (string)this[_table.OrderNoColumn]; }
                set { this[_table.OrderNoColumn] = value; }
            }

            public bool IsOrderNoNull() { return IsNull(_table.OrderNoColumn); }

            public void SetOrderNoNull() { this[_table.OrderNoColumn] = Convert.DBNull; }

            public decimal CNRAdjAmt
            {
                get { return (decimal)this[_table.CNRAdjAmtColumn]; }
                set { this[_table.CNRAdjAmtColumn] = value; }
            }

            public bool IsCNRAdjAmtNull() { return IsNull(_table.CNRAdjAmtColumn); }

            public void SetCNRAdjAmtNull() { this[_table.CNRAdjAmtColumn] = Convert.DBNull; }

            public decimal PendingAmount
            {
                get { return (decimal)this[_table.PendingAmountColumn]; }
                set { this[_table.PendingAmountColumn] = value; }
            }

            public bool IsPendingAmountNull() { return IsNull(_table.PendingAmountColumn); }

            public void SetPendingAmountNull() { this[_table.PendingAmountColumn] = Convert.DBNull; }
        }
    }
}
