-- What the invoice model's void bill and delivery slip members (part 093 IXLEDEX.POS.Invoice,
-- InvoiceModel.Members.cs) reach through the invoice's data access (InvoiceDataAccess.VoidBill /
-- .DeliverySlip / .VoidSlipAndOrders): a voided bill goes into the void tables (bill, items,
-- payments and their denominations,
-- reprints, the credit / debit note it issued), its stock rows go (spStockDel) and the bill is
-- deleted (spPOSDel); a delivery slip is saved with its items (spDeliverySlipIns /
-- spDeliverySlipItemIns, its stock out as StockType DS from v_DeliverySlipItem), and a voided
-- slip goes into its void tables, its stock back and the slip deleted. The void tables keep the
-- columns their procedures are given.

CREATE TABLE POSBillVoid (
    POSBillVoidId int,
    VoidBillNo citext,
    VoidBillDate timestamp,
    POSSessionId int,
    TerminalId int,
    CustomerId citext,
    StockPointId int,
    Remarks citext,
    NoOfPrints int,
    MDiscountId citext,
    MDiscountDesc citext,
    MDiscountProcess citext,
    MRPAmt numeric(18, 4),
    BasicAmt numeric(18, 4),
    PromoAmt numeric(18, 4),
    SaleAmt numeric(18, 4),
    ReturnAmt numeric(18, 4),
    GrossAmt numeric(18, 4),
    IDiscountAmt numeric(18, 4),
    MDiscountAmt numeric(18, 4),
    DiscountAmt numeric(18, 4),
    NetAmt numeric(18, 4),
    ChargeAmt numeric(18, 4),
    NetPayable numeric(18, 4),
    RoundOff numeric(18, 4),
    PromoCode citext,
    PromoNo citext,
    PromoName citext,
    PromoStartDate date,
    PromoEndDate date,
    PromoStartTime timestamp,
    PromoEndTime timestamp,
    PromoAdvtMedia citext,
    PromoSlabRangeFrom numeric(18, 4),
    PromoSlabRangeTo numeric(18, 4),
    PromoBenefit citext,
    PromoCleared citext,
    LPCardNo citext,
    LPDiscountAmt numeric(18, 4),
    LPPointsEarned numeric(18, 4),
    LPDiscountBenefitId citext,
    LPDiscountBenefitDetailId citext,
    LPDiscountBenefit citext,
    LPPointBenefitId citext,
    LPPointBenefitDetailId citext,
    LPPointBenefit citext,
    ExTaxAmt numeric(18, 4),
    CreatedOn timestamp,
    CreatedById int,
    VoidOn timestamp,
    VoidById int,
    UDFString1 citext,
    UDFString2 citext,
    UDFString3 citext,
    UDFString4 citext,
    UDFString5 citext,
    VoidReasonId citext,
    VoidRemarks citext,
    POSMode citext,
    RoundBasis citext,
    RoundMultiples numeric(18, 4),
    RoundLimit int,
    TpCRMCustomerName citext,
    TpCRMCustomerMobile citext,
    TpCRMRefNumber citext,
    TpCRMRedType citext,
    TpCRMRedFactor numeric(18, 4),
    TpCRMDiscValidationCode citext,
    TpCRMCouponType citext,
    TpCRMCouponCode citext,
    CouponOfferId int,
    UDFString6 citext,
    UDFString7 citext,
    UDFString8 citext,
    UDFString9 citext,
    UDFString10 citext,
    UDFNUM01 int,
    UDFNUM02 int,
    UDFNUM03 int,
    UDFNUM04 int,
    UDFNUM05 int,
    UDFDATE01 timestamp,
    UDFDATE02 timestamp,
    UDFDATE03 timestamp,
    UDFDATE04 timestamp,
    UDFDATE05 timestamp,
    CustomerPANNo citext,
    GUID citext,
    TradeGroupID citext,
    OwnerGSTINNo citext,
    OwnerGSTINStateCode citext,
    CpGSTINNo citext,
    CpGSTStateCode citext,
    GSTDOCno citext,
    GSTDOCSeq bigint,
    EMRBillSubmitRef citext,
    EMRREDPointRef citext,
    EMRREDCouponRef citext,
    AllowPointAccrual citext,
    TPLoyaltyProvider citext,
    EMRSubmitStatus bigint
);
-- More arguments than PostgreSQL's 100: the last ones come by name in "more" (the SQL Server
-- stand-in puts there what a function's arguments lack).
CREATE FUNCTION spPOSBillVoidIns(POSBillVoidId int, VoidBillNo citext, VoidBillDate timestamp, POSSessionId int, TerminalId int, CustomerId citext, StockPointId int, Remarks citext, NoOfPrints int, MDiscountId citext, MDiscountDesc citext, MDiscountProcess citext, MRPAmt numeric, BasicAmt numeric, PromoAmt numeric, SaleAmt numeric, ReturnAmt numeric, GrossAmt numeric, IDiscountAmt numeric, MDiscountAmt numeric, DiscountAmt numeric, NetAmt numeric, ChargeAmt numeric, NetPayable numeric, RoundOff numeric, PromoCode citext, PromoNo citext, PromoName citext, PromoStartDate date, PromoEndDate date, PromoStartTime timestamp, PromoEndTime timestamp, PromoAdvtMedia citext, PromoSlabRangeFrom numeric, PromoSlabRangeTo numeric, PromoBenefit citext, PromoCleared citext, LPCardNo citext, LPDiscountAmt numeric, LPPointsEarned numeric, LPDiscountBenefitId citext, LPDiscountBenefitDetailId citext, LPDiscountBenefit citext, LPPointBenefitId citext, LPPointBenefitDetailId citext, LPPointBenefit citext, ExTaxAmt numeric, CreatedOn timestamp, CreatedById int, VoidOn timestamp, VoidById int, UDFString1 citext, UDFString2 citext, UDFString3 citext, UDFString4 citext, UDFString5 citext, VoidReasonId citext, VoidRemarks citext, POSMode citext, RoundBasis citext, RoundMultiples numeric, RoundLimit int, TpCRMCustomerName citext, TpCRMCustomerMobile citext, TpCRMRefNumber citext, TpCRMRedType citext, TpCRMRedFactor numeric, TpCRMDiscValidationCode citext, TpCRMCouponType citext, TpCRMCouponCode citext, CouponOfferId int, UDFString6 citext, UDFString7 citext, UDFString8 citext, UDFString9 citext, UDFString10 citext, UDFNUM01 int, UDFNUM02 int, UDFNUM03 int, UDFNUM04 int, UDFNUM05 int, UDFDATE01 timestamp, UDFDATE02 timestamp, UDFDATE03 timestamp, UDFDATE04 timestamp, UDFDATE05 timestamp, CustomerPANNo citext, GUID citext, TradeGroupID citext, OwnerGSTINNo citext, OwnerGSTINStateCode citext, CpGSTINNo citext, CpGSTStateCode citext, GSTDOCno citext, GSTDOCSeq bigint, EMRBillSubmitRef citext, EMRREDPointRef citext, EMRREDCouponRef citext, AllowPointAccrual citext, more jsonb) RETURNS void
    LANGUAGE sql AS $$
    INSERT INTO POSBillVoid (POSBillVoidId, VoidBillNo, VoidBillDate, POSSessionId, TerminalId, CustomerId, StockPointId, Remarks, NoOfPrints, MDiscountId, MDiscountDesc, MDiscountProcess, MRPAmt, BasicAmt, PromoAmt, SaleAmt, ReturnAmt, GrossAmt, IDiscountAmt, MDiscountAmt, DiscountAmt, NetAmt, ChargeAmt, NetPayable, RoundOff, PromoCode, PromoNo, PromoName, PromoStartDate, PromoEndDate, PromoStartTime, PromoEndTime, PromoAdvtMedia, PromoSlabRangeFrom, PromoSlabRangeTo, PromoBenefit, PromoCleared, LPCardNo, LPDiscountAmt, LPPointsEarned, LPDiscountBenefitId, LPDiscountBenefitDetailId, LPDiscountBenefit, LPPointBenefitId, LPPointBenefitDetailId, LPPointBenefit, ExTaxAmt, CreatedOn, CreatedById, VoidOn, VoidById, UDFString1, UDFString2, UDFString3, UDFString4, UDFString5, VoidReasonId, VoidRemarks, POSMode, RoundBasis, RoundMultiples, RoundLimit, TpCRMCustomerName, TpCRMCustomerMobile, TpCRMRefNumber, TpCRMRedType, TpCRMRedFactor, TpCRMDiscValidationCode, TpCRMCouponType, TpCRMCouponCode, CouponOfferId, UDFString6, UDFString7, UDFString8, UDFString9, UDFString10, UDFNUM01, UDFNUM02, UDFNUM03, UDFNUM04, UDFNUM05, UDFDATE01, UDFDATE02, UDFDATE03, UDFDATE04, UDFDATE05, CustomerPANNo, GUID, TradeGroupID, OwnerGSTINNo, OwnerGSTINStateCode, CpGSTINNo, CpGSTStateCode, GSTDOCno, GSTDOCSeq, EMRBillSubmitRef, EMRREDPointRef, EMRREDCouponRef, AllowPointAccrual, TPLoyaltyProvider, EMRSubmitStatus)
    VALUES ($1, $2, $3, $4, $5, $6, $7, $8, $9, $10, $11, $12, $13, $14, $15, $16, $17, $18, $19, $20, $21, $22, $23, $24, $25, $26, $27, $28, $29, $30, $31, $32, $33, $34, $35, $36, $37, $38, $39, $40, $41, $42, $43, $44, $45, $46, $47, $48, $49, $50, $51, $52, $53, $54, $55, $56, $57, $58, $59, $60, $61, $62, $63, $64, $65, $66, $67, $68, $69, $70, $71, $72, $73, $74, $75, $76, $77, $78, $79, $80, $81, $82, $83, $84, $85, $86, $87, $88, $89, $90, $91, $92, $93, $94, $95, $96, $97, $98, $99, ($100 ->> 'tployaltyprovider')::citext, ($100 ->> 'emrsubmitstatus')::bigint);
$$;

CREATE TABLE POSBillItemVoid (
    POSBillItemVoidId int,
    POSBillVoidId int,
    SerialNo int,
    POSSessionId int,
    ItemId citext,
    Qty numeric(18, 4),
    MRP numeric(18, 4),
    RSP numeric(18, 4),
    IPP numeric(18, 4),
    IPA numeric(18, 4),
    ESP numeric(18, 4),
    MRPAmt numeric(18, 4),
    BasicAmt numeric(18, 4),
    PromoAmt numeric(18, 4),
    GrossAmt numeric(18, 4),
    IDiscountAmt numeric(18, 4),
    IGrossAmt numeric(18, 4),
    MDiscountAmt numeric(18, 4),
    DiscountAmt numeric(18, 4),
    NetAmt numeric(18, 4),
    IsPriceIncludesTax int,
    TaxDescription citext,
    TaxPercent numeric(18, 4),
    VATId citext,
    TaxAmt numeric(18, 4),
    TaxableAmt numeric(18, 4),
    IDiscountId citext,
    IDiscountDesc citext,
    IDiscountBasis citext,
    IDiscountFactor numeric(18, 4),
    MDiscountBasis citext,
    MDiscountFactor numeric(18, 4),
    SalesPersonId int,
    Remarks citext,
    PromoCode citext,
    PromoNo citext,
    PromoName citext,
    PromoStartDate date,
    PromoEndDate date,
    PromoStartTime timestamp,
    PromoEndTime timestamp,
    PromoAdvtMedia citext,
    PromoSlabRangeFrom numeric(18, 4),
    PromoSlabRangeTo numeric(18, 4),
    PromoBenefit citext,
    PromoDiscountType citext,
    PromoDiscountFactor numeric(18, 4),
    PromoDiscountPriceBasis citext,
    PromoBuySatisfied int,
    PromoGetSatisfied int,
    LPDiscountFactor numeric(18, 4),
    MGrossAmt numeric(18, 4),
    LPDiscountAmt numeric(18, 4),
    LPAmountSpendFactor numeric(18, 4),
    LPPointEarnedFactor numeric(18, 4),
    ChargeTaxExtra int,
    ExTaxAmt numeric(18, 4),
    DeliverySlipNo citext,
    DSHeaderRemarks citext,
    POSOrderId int,
    POSOrderItemId int,
    OrderItemId citext,
    ReturnReason citext,
    TaxRegime citext,
    HSNSACCode citext,
    IGSTRate numeric(18, 4),
    IGSTAmt numeric(18, 4),
    CGSTRate numeric(18, 4),
    CGSTAmt numeric(18, 4),
    SGSTRate numeric(18, 4),
    SGSTAmt numeric(18, 4),
    CESSRate numeric(18, 4),
    CESSAmt numeric(18, 4),
    ExtraChgFactor numeric(18, 4),
    RefStoreCUID citext,
    RefBillNo citext,
    RefBillDate timestamp,
    RefPOSBillID int,
    RefPOSBillItemId int
);
CREATE FUNCTION spPOSBillItemVoidIns(POSBillItemVoidId int, POSBillVoidId int, SerialNo int, POSSessionId int, ItemId citext, Qty numeric, MRP numeric, RSP numeric, IPP numeric, IPA numeric, ESP numeric, MRPAmt numeric, BasicAmt numeric, PromoAmt numeric, GrossAmt numeric, IDiscountAmt numeric, IGrossAmt numeric, MDiscountAmt numeric, DiscountAmt numeric, NetAmt numeric, IsPriceIncludesTax int, TaxDescription citext, TaxPercent numeric, VATId citext, TaxAmt numeric, TaxableAmt numeric, IDiscountId citext, IDiscountDesc citext, IDiscountBasis citext, IDiscountFactor numeric, MDiscountBasis citext, MDiscountFactor numeric, SalesPersonId int, Remarks citext, PromoCode citext, PromoNo citext, PromoName citext, PromoStartDate date, PromoEndDate date, PromoStartTime timestamp, PromoEndTime timestamp, PromoAdvtMedia citext, PromoSlabRangeFrom numeric, PromoSlabRangeTo numeric, PromoBenefit citext, PromoDiscountType citext, PromoDiscountFactor numeric, PromoDiscountPriceBasis citext, PromoBuySatisfied int, PromoGetSatisfied int, LPDiscountFactor numeric, MGrossAmt numeric, LPDiscountAmt numeric, LPAmountSpendFactor numeric, LPPointEarnedFactor numeric, ChargeTaxExtra int, ExTaxAmt numeric, DeliverySlipNo citext, DSHeaderRemarks citext, POSOrderId int, POSOrderItemId int, OrderItemId citext, ReturnReason citext, TaxRegime citext, HSNSACCode citext, IGSTRate numeric, IGSTAmt numeric, CGSTRate numeric, CGSTAmt numeric, SGSTRate numeric, SGSTAmt numeric, CESSRate numeric, CESSAmt numeric, ExtraChgFactor numeric, RefStoreCUID citext, RefBillNo citext, RefBillDate timestamp, RefPOSBillID int, RefPOSBillItemId int) RETURNS void
    LANGUAGE sql AS $$
    INSERT INTO POSBillItemVoid (POSBillItemVoidId, POSBillVoidId, SerialNo, POSSessionId, ItemId, Qty, MRP, RSP, IPP, IPA, ESP, MRPAmt, BasicAmt, PromoAmt, GrossAmt, IDiscountAmt, IGrossAmt, MDiscountAmt, DiscountAmt, NetAmt, IsPriceIncludesTax, TaxDescription, TaxPercent, VATId, TaxAmt, TaxableAmt, IDiscountId, IDiscountDesc, IDiscountBasis, IDiscountFactor, MDiscountBasis, MDiscountFactor, SalesPersonId, Remarks, PromoCode, PromoNo, PromoName, PromoStartDate, PromoEndDate, PromoStartTime, PromoEndTime, PromoAdvtMedia, PromoSlabRangeFrom, PromoSlabRangeTo, PromoBenefit, PromoDiscountType, PromoDiscountFactor, PromoDiscountPriceBasis, PromoBuySatisfied, PromoGetSatisfied, LPDiscountFactor, MGrossAmt, LPDiscountAmt, LPAmountSpendFactor, LPPointEarnedFactor, ChargeTaxExtra, ExTaxAmt, DeliverySlipNo, DSHeaderRemarks, POSOrderId, POSOrderItemId, OrderItemId, ReturnReason, TaxRegime, HSNSACCode, IGSTRate, IGSTAmt, CGSTRate, CGSTAmt, SGSTRate, SGSTAmt, CESSRate, CESSAmt, ExtraChgFactor, RefStoreCUID, RefBillNo, RefBillDate, RefPOSBillID, RefPOSBillItemId)
    VALUES ($1, $2, $3, $4, $5, $6, $7, $8, $9, $10, $11, $12, $13, $14, $15, $16, $17, $18, $19, $20, $21, $22, $23, $24, $25, $26, $27, $28, $29, $30, $31, $32, $33, $34, $35, $36, $37, $38, $39, $40, $41, $42, $43, $44, $45, $46, $47, $48, $49, $50, $51, $52, $53, $54, $55, $56, $57, $58, $59, $60, $61, $62, $63, $64, $65, $66, $67, $68, $69, $70, $71, $72, $73, $74, $75, $76, $77, $78, $79);
$$;

CREATE TABLE POSBillMOPVoid (
    POSBillVoidId int,
    POSSessionId int,
    VoidBillDate timestamp,
    POSBillMOPVoidId int,
    MOPId int,
    MOPDesc citext,
    MOPStlmDesc citext,
    MOPShortCode citext,
    MOPType citext,
    CurrencyId citext,
    DisplayOrder int,
    BaseTender numeric(18, 4),
    BaseBalance numeric(18, 4),
    BaseAmt numeric(18, 4),
    ForexRate numeric(18, 4),
    ForexTender numeric(18, 4),
    ForexBalance numeric(18, 4),
    ForexAmt numeric(18, 4),
    AdjBaseAmt numeric(18, 4),
    CCNo citext,
    CCHolderName citext,
    CCValidUpto citext,
    CCType citext,
    POSBillCNVoidId int,
    POSBillDNVoidId int,
    LPRedemptionTokenId int,
    RestrictBenefit int,
    TpEDC int,
    TpEDCResponse citext,
    TpEDCBankName citext,
    TpEDCCardType citext,
    TpBillRefNumber citext,
    WLTMobile citext,
    WLTOTPCode citext,
    WalletRefNumber citext,
    WLTResponse citext,
    WLTRefundRefNumber citext,
    WLTRefundResponse citext
);
CREATE FUNCTION spPOSBillMOPVoidIns(POSBillVoidId int, POSSessionId int, VoidBillDate timestamp, POSBillMOPVoidId int, MOPId int, MOPDesc citext, MOPStlmDesc citext, MOPShortCode citext, MOPType citext, CurrencyId citext, DisplayOrder int, BaseTender numeric, BaseBalance numeric, BaseAmt numeric, ForexRate numeric, ForexTender numeric, ForexBalance numeric, ForexAmt numeric, AdjBaseAmt numeric, CCNo citext, CCHolderName citext, CCValidUpto citext, CCType citext, POSBillCNVoidId int, POSBillDNVoidId int, LPRedemptionTokenId int, RestrictBenefit int, TpEDC int, TpEDCResponse citext, TpEDCBankName citext, TpEDCCardType citext, TpBillRefNumber citext, WLTMobile citext, WLTOTPCode citext, WalletRefNumber citext, WLTResponse citext, WLTRefundRefNumber citext, WLTRefundResponse citext) RETURNS void
    LANGUAGE sql AS $$
    INSERT INTO POSBillMOPVoid (POSBillVoidId, POSSessionId, VoidBillDate, POSBillMOPVoidId, MOPId, MOPDesc, MOPStlmDesc, MOPShortCode, MOPType, CurrencyId, DisplayOrder, BaseTender, BaseBalance, BaseAmt, ForexRate, ForexTender, ForexBalance, ForexAmt, AdjBaseAmt, CCNo, CCHolderName, CCValidUpto, CCType, POSBillCNVoidId, POSBillDNVoidId, LPRedemptionTokenId, RestrictBenefit, TpEDC, TpEDCResponse, TpEDCBankName, TpEDCCardType, TpBillRefNumber, WLTMobile, WLTOTPCode, WalletRefNumber, WLTResponse, WLTRefundRefNumber, WLTRefundResponse)
    VALUES ($1, $2, $3, $4, $5, $6, $7, $8, $9, $10, $11, $12, $13, $14, $15, $16, $17, $18, $19, $20, $21, $22, $23, $24, $25, $26, $27, $28, $29, $30, $31, $32, $33, $34, $35, $36, $37, $38);
$$;

CREATE TABLE POSBillMOPDenoVoid (
    POSBillVoidId int,
    POSBillMOPDenoVoidId int,
    POSSessionId int,
    POSBillMOPVoidId int,
    DenoNo citext,
    Description citext,
    PerUnitValue numeric(18, 4),
    NoOfUnit int,
    DenoAmt numeric(18, 4)
);
CREATE FUNCTION spPOSBillMOPDenoVoidIns(POSBillVoidId int, POSBillMOPDenoVoidId int, POSSessionId int, POSBillMOPVoidId int, DenoNo citext, Description citext, PerUnitValue numeric, NoOfUnit int, DenoAmt numeric) RETURNS void
    LANGUAGE sql AS $$
    INSERT INTO POSBillMOPDenoVoid (POSBillVoidId, POSBillMOPDenoVoidId, POSSessionId, POSBillMOPVoidId, DenoNo, Description, PerUnitValue, NoOfUnit, DenoAmt)
    VALUES ($1, $2, $3, $4, $5, $6, $7, $8, $9);
$$;

CREATE TABLE POSBillCNVoid (
    POSBillCNVoidId int,
    CNNo citext,
    CNDate timestamp,
    CustomerId citext,
    Remarks citext,
    Amount numeric(18, 4),
    CNIPOSBillVoidId int,
    IsGlobalCN int,
    GlobalPOSBillCNVoidId citext,
    GlobalPOSBillCNVoidNo citext,
    IsDownloaded int,
    CNIStoreId int,
    CNIVoidBillNo citext
);
CREATE FUNCTION spPOSBillCNVoidIns(POSBillCNVoidId int, CNNo citext, CNDate timestamp, CustomerId citext, Remarks citext, Amount numeric, CNIPOSBillVoidId int, IsGlobalCN int, GlobalPOSBillCNVoidId citext, GlobalPOSBillCNVoidNo citext, IsDownloaded int, CNIStoreId int, CNIVoidBillNo citext) RETURNS void
    LANGUAGE sql AS $$
    INSERT INTO POSBillCNVoid (POSBillCNVoidId, CNNo, CNDate, CustomerId, Remarks, Amount, CNIPOSBillVoidId, IsGlobalCN, GlobalPOSBillCNVoidId, GlobalPOSBillCNVoidNo, IsDownloaded, CNIStoreId, CNIVoidBillNo)
    VALUES ($1, $2, $3, $4, $5, $6, $7, $8, $9, $10, $11, $12, $13);
$$;

CREATE TABLE POSBillDNVoid (
    POSBillDNVoidId int,
    DNNo citext,
    DNDate timestamp,
    CustomerId citext,
    Remarks citext,
    Amount numeric(18, 4),
    DNIBillVoidId int
);
CREATE FUNCTION spPOSBillDNVoidIns(POSBillDNVoidId int, DNNo citext, DNDate timestamp, CustomerId citext, Remarks citext, Amount numeric, DNIBillVoidId int) RETURNS void
    LANGUAGE sql AS $$
    INSERT INTO POSBillDNVoid (POSBillDNVoidId, DNNo, DNDate, CustomerId, Remarks, Amount, DNIBillVoidId)
    VALUES ($1, $2, $3, $4, $5, $6, $7);
$$;

CREATE TABLE DeliverySlipVoid (
    Id int,
    VoidSlipNo citext,
    VoidSlipDate timestamp,
    TerminalId int,
    StockPointId int,
    Remarks citext,
    NoOfPrints int,
    BasicAmt numeric(18, 4),
    MRPAmt numeric(18, 4),
    PromoAmt numeric(18, 4),
    GrossAmt numeric(18, 4),
    IDiscountAmt numeric(18, 4),
    ExTaxAmt numeric(18, 4),
    DSNetAmt numeric(18, 4),
    PromoCleared citext,
    CreatedOn timestamp,
    CreatedBy int,
    CustomerId citext,
    VoidReasonId citext,
    VoidRemarks citext,
    VoidOn timestamp,
    VoidBy int
);
CREATE FUNCTION spDeliverySlipVoidIns(Id int, VoidSlipNo citext, VoidSlipDate timestamp, TerminalId int, StockPointId int, Remarks citext, NoOfPrints int, BasicAmt numeric, MRPAmt numeric, PromoAmt numeric, GrossAmt numeric, IDiscountAmt numeric, ExTaxAmt numeric, DSNetAmt numeric, PromoCleared citext, CreatedOn timestamp, CreatedBy int, CustomerId citext, VoidReasonId citext, VoidRemarks citext, VoidOn timestamp, VoidBy int) RETURNS void
    LANGUAGE sql AS $$
    INSERT INTO DeliverySlipVoid (Id, VoidSlipNo, VoidSlipDate, TerminalId, StockPointId, Remarks, NoOfPrints, BasicAmt, MRPAmt, PromoAmt, GrossAmt, IDiscountAmt, ExTaxAmt, DSNetAmt, PromoCleared, CreatedOn, CreatedBy, CustomerId, VoidReasonId, VoidRemarks, VoidOn, VoidBy)
    VALUES ($1, $2, $3, $4, $5, $6, $7, $8, $9, $10, $11, $12, $13, $14, $15, $16, $17, $18, $19, $20, $21, $22);
$$;

CREATE TABLE DeliverySlipItemVoid (
    Id int,
    DeliverySlipVoidId int,
    SerialNo int,
    ItemId citext,
    Qty numeric(18, 4),
    MRP numeric(18, 4),
    RSP numeric(18, 4),
    ESP numeric(18, 4),
    MRPAmt numeric(18, 4),
    BasicAmt numeric(18, 4),
    PromoCode citext,
    PromoNo citext,
    PromoName citext,
    PromoStartDate date,
    PromoEndDate date,
    PromoStartTime timestamp,
    PromoEndTime timestamp,
    PromoAdvtMedia citext,
    PromoSlabRangeFrom numeric(18, 4),
    PromoSlabRangeTo numeric(18, 4),
    PromoBenefit citext,
    PromoDiscountType citext,
    PromoDiscountFactor numeric(18, 4),
    PromoDiscountPriceBasis citext,
    PromoBuySatisfied int,
    PromoGetSatisfied int,
    PromoAmt numeric(18, 4),
    GrossAmt numeric(18, 4),
    IDiscountId citext,
    IDiscountDesc citext,
    IDiscountBasis citext,
    IDiscountFactor numeric(18, 4),
    IDiscountAmt numeric(18, 4),
    IGrossAmt numeric(18, 4),
    ExTaxAmt numeric(18, 4),
    DSNetAmt numeric(18, 4),
    TaxableAmt numeric(18, 4),
    TaxDescription citext,
    VATId citext,
    TaxPercent numeric(18, 4),
    TaxAmt numeric(18, 4),
    ChargeTaxExtra int,
    SalesPersonId int,
    Remarks citext,
    TaxRegime citext,
    HSNSACCode citext,
    IGSTRate numeric(18, 4),
    IGSTAmt numeric(18, 4),
    CGSTRate numeric(18, 4),
    CGSTAmt numeric(18, 4),
    SGSTRate numeric(18, 4),
    SGSTAmt numeric(18, 4),
    CESSRate numeric(18, 4),
    CESSAmt numeric(18, 4),
    ExtraChgFactor numeric(18, 4)
);
CREATE FUNCTION spDeliverySlipItemVoidIns(Id int, DeliverySlipVoidId int, SerialNo int, ItemId citext, Qty numeric, MRP numeric, RSP numeric, ESP numeric, MRPAmt numeric, BasicAmt numeric, PromoCode citext, PromoNo citext, PromoName citext, PromoStartDate date, PromoEndDate date, PromoStartTime timestamp, PromoEndTime timestamp, PromoAdvtMedia citext, PromoSlabRangeFrom numeric, PromoSlabRangeTo numeric, PromoBenefit citext, PromoDiscountType citext, PromoDiscountFactor numeric, PromoDiscountPriceBasis citext, PromoBuySatisfied int, PromoGetSatisfied int, PromoAmt numeric, GrossAmt numeric, IDiscountId citext, IDiscountDesc citext, IDiscountBasis citext, IDiscountFactor numeric, IDiscountAmt numeric, IGrossAmt numeric, ExTaxAmt numeric, DSNetAmt numeric, TaxableAmt numeric, TaxDescription citext, VATId citext, TaxPercent numeric, TaxAmt numeric, ChargeTaxExtra int, SalesPersonId int, Remarks citext, TaxRegime citext, HSNSACCode citext, IGSTRate numeric, IGSTAmt numeric, CGSTRate numeric, CGSTAmt numeric, SGSTRate numeric, SGSTAmt numeric, CESSRate numeric, CESSAmt numeric, ExtraChgFactor numeric) RETURNS void
    LANGUAGE sql AS $$
    INSERT INTO DeliverySlipItemVoid (Id, DeliverySlipVoidId, SerialNo, ItemId, Qty, MRP, RSP, ESP, MRPAmt, BasicAmt, PromoCode, PromoNo, PromoName, PromoStartDate, PromoEndDate, PromoStartTime, PromoEndTime, PromoAdvtMedia, PromoSlabRangeFrom, PromoSlabRangeTo, PromoBenefit, PromoDiscountType, PromoDiscountFactor, PromoDiscountPriceBasis, PromoBuySatisfied, PromoGetSatisfied, PromoAmt, GrossAmt, IDiscountId, IDiscountDesc, IDiscountBasis, IDiscountFactor, IDiscountAmt, IGrossAmt, ExTaxAmt, DSNetAmt, TaxableAmt, TaxDescription, VATId, TaxPercent, TaxAmt, ChargeTaxExtra, SalesPersonId, Remarks, TaxRegime, HSNSACCode, IGSTRate, IGSTAmt, CGSTRate, CGSTAmt, SGSTRate, SGSTAmt, CESSRate, CESSAmt, ExtraChgFactor)
    VALUES ($1, $2, $3, $4, $5, $6, $7, $8, $9, $10, $11, $12, $13, $14, $15, $16, $17, $18, $19, $20, $21, $22, $23, $24, $25, $26, $27, $28, $29, $30, $31, $32, $33, $34, $35, $36, $37, $38, $39, $40, $41, $42, $43, $44, $45, $46, $47, $48, $49, $50, $51, $52, $53, $54, $55);
$$;

-- A bill's reprints (read back when it is voided) and their void copies; the reprint of a void
-- bill is written without an id of its own.
CREATE TABLE POSReprintBillAudit (
    Id int GENERATED BY DEFAULT AS IDENTITY PRIMARY KEY,
    POSBillId int,
    ReprintBy int,
    ReprintOn timestamp,
    NoOfPrints int
);
CREATE TABLE POSReprintBillAuditVoid (
    Id int GENERATED BY DEFAULT AS IDENTITY PRIMARY KEY,
    POSReprintBillAuditVoidId int,
    POSBillVoidId int,
    ReprintBy int,
    ReprintOn timestamp,
    NoOfPrints int
);
CREATE FUNCTION spPOSReprintBillAuditVoidIns(POSBillVoidId int, ReprintBy int, ReprintOn timestamp, NoOfPrints int, POSReprintBillAuditVoidId int DEFAULT NULL) RETURNS void
    LANGUAGE sql AS $$
    INSERT INTO POSReprintBillAuditVoid (POSReprintBillAuditVoidId, POSBillVoidId, ReprintBy, ReprintOn, NoOfPrints)
    VALUES ($5, $1, $2, $3, $4);
$$;

-- The bill's item tracking rows, which a void deletes by bill id (its payment tracking rows,
-- POSBillMOPTrack, are bill modification's, 530).
CREATE TABLE POSBillItemTrack (
    Id int GENERATED BY DEFAULT AS IDENTITY PRIMARY KEY,
    POSBillId int,
    POSBillItemId int
);

-- Deletes a bill with its items, payments and their denominations.
CREATE FUNCTION spPOSDel(POSBillId int) RETURNS void
    LANGUAGE sql AS $$
    DELETE FROM POSBillMOPDeno d WHERE d.PaymentSource = 'POSBill' AND d.POSBillId = $1;
    DELETE FROM POSBillMOP m WHERE m.PaymentSource = 'POSBill' AND m.POSBillId = $1;
    DELETE FROM POSBillItem i WHERE i.POSBillId = $1;
    DELETE FROM POSBill b WHERE b.Id = $1;
$$;

-- A voided return line gives its quantity back to the line it returned (RtQty of the sold line).
CREATE FUNCTION spPOSBillItemReturnDel(RetPOSBillitemId int, StoreCUID citext) RETURNS void
    LANGUAGE sql AS $$
    UPDATE POSBillItem o SET RtQty = coalesce(o.RtQty, 0) - abs(r.Qty)
      FROM POSBillItem r
     WHERE r.Id = $1 AND o.Id = r.RefPOSBillItemId;
$$;

-- A delivery slip's header as spDeliverySlipIns writes it, and the held bill it is tagged to.
ALTER TABLE DeliverySlip
    ADD COLUMN MRPAmt numeric(18, 4),
    ADD COLUMN BasicAmt numeric(18, 4),
    ADD COLUMN PromoAmt numeric(18, 4),
    ADD COLUMN GrossAmt numeric(18, 4),
    ADD COLUMN IDiscountAmt numeric(18, 4),
    ADD COLUMN ExTaxAmt numeric(18, 4),
    ADD COLUMN DSNetAmt numeric(18, 4),
    ADD COLUMN PromoCleared citext,
    ADD COLUMN CreatedOn timestamp,
    ADD COLUMN CreatedById int,
    ADD COLUMN DocSchemeId citext,
    ADD COLUMN CustomerId citext,
    ADD COLUMN POSBillHoldId int;
DROP VIEW v_DeliverySlip;
CREATE VIEW v_DeliverySlip AS
    SELECT d.*, d.Id AS DeliverySlipId FROM DeliverySlip d;

CREATE FUNCTION spDeliverySlipIns(SlipNo citext, SlipDate timestamp, TerminalId int, StockPointId int, Remarks citext, NoOfPrints int, MRPAmt numeric, BasicAmt numeric, PromoAmt numeric, GrossAmt numeric, IDiscountAmt numeric, ExTaxAmt numeric, DSNetAmt numeric, PromoCleared citext, CreatedOn timestamp, CreatedBy int, DocSchemeId citext, CustomerId citext, INOUT NewId int)
    LANGUAGE sql AS $$
    INSERT INTO DeliverySlip (SlipNo, SlipDate, TerminalId, StockPointId, Remarks, NoOfPrints, MRPAmt, BasicAmt, PromoAmt, GrossAmt, IDiscountAmt, ExTaxAmt, DSNetAmt, PromoCleared, CreatedOn, CreatedById, DocSchemeId, CustomerId)
    VALUES ($1, $2, $3, $4, $5, coalesce($6, 0), $7, $8, $9, $10, $11, $12, $13, $14, $15, $16, $17, $18)
    RETURNING Id;
$$;

-- A delivery slip's items (spDeliverySlipItemIns; the slip's NetQty adds up their quantities),
-- read back with the item's barcode and whether it is kept in stock.
CREATE TABLE DeliverySlipItem (
    Id int GENERATED BY DEFAULT AS IDENTITY PRIMARY KEY,
    DeliverySlipId int,
    SerialNo int,
    ItemId citext,
    Qty numeric(18, 4),
    MRP numeric(18, 4),
    RSP numeric(18, 4),
    ESP numeric(18, 4),
    MRPAmt numeric(18, 4),
    BasicAmt numeric(18, 4),
    PromoCode citext,
    PromoNo citext,
    PromoName citext,
    PromoStartDate date,
    PromoEndDate date,
    PromoStartTime timestamp,
    PromoEndTime timestamp,
    PromoAdvtMedia citext,
    PromoSlabRangeFrom numeric(18, 4),
    PromoSlabRangeTo numeric(18, 4),
    PromoBenefit citext,
    PromoDiscountType citext,
    PromoDiscountFactor numeric(18, 4),
    PromoDiscountPriceBasis citext,
    PromoBuySatisfied int,
    PromoGetSatisfied int,
    PromoAmt numeric(18, 4),
    GrossAmt numeric(18, 4),
    IDiscountId citext,
    IDiscountDesc citext,
    IDiscountBasis citext,
    IDiscountFactor numeric(18, 4),
    IDiscountAmt numeric(18, 4),
    IGrossAmt numeric(18, 4),
    ExTaxAmt numeric(18, 4),
    DSNetAmt numeric(18, 4),
    TaxableAmt numeric(18, 4),
    TaxDescription citext,
    VATId citext,
    TaxPercent numeric(18, 4),
    TaxAmt numeric(18, 4),
    ChargeTaxExtra int,
    SalesPersonId int,
    Remarks citext,
    TaxRegime citext,
    HSNSACCode citext,
    IGSTRate numeric(18, 4),
    IGSTAmt numeric(18, 4),
    CGSTRate numeric(18, 4),
    CGSTAmt numeric(18, 4),
    SGSTRate numeric(18, 4),
    SGSTAmt numeric(18, 4),
    CESSRate numeric(18, 4),
    CESSAmt numeric(18, 4),
    ExtraChgFactor numeric(18, 4)
);
CREATE FUNCTION spDeliverySlipItemIns(DeliverySlipId int, SerialNo int, ItemId citext, Qty numeric, MRP numeric, RSP numeric, ESP numeric, MRPAmt numeric, BasicAmt numeric, PromoCode citext, PromoNo citext, PromoName citext, PromoStartDate date, PromoEndDate date, PromoStartTime timestamp, PromoEndTime timestamp, PromoAdvtMedia citext, PromoSlabRangeFrom numeric, PromoSlabRangeTo numeric, PromoBenefit citext, PromoDiscountType citext, PromoDiscountFactor numeric, PromoDiscountPriceBasis citext, PromoBuySatisfied int, PromoGetSatisfied int, PromoAmt numeric, GrossAmt numeric, IDiscountId citext, IDiscountDesc citext, IDiscountBasis citext, IDiscountFactor numeric, IDiscountAmt numeric, IGrossAmt numeric, ExTaxAmt numeric, DSNetAmt numeric, TaxableAmt numeric, TaxDescription citext, VATId citext, TaxPercent numeric, TaxAmt numeric, ChargeTaxExtra int, SalesPersonId int, Remarks citext, TaxRegime citext, HSNSACCode citext, IGSTRate numeric, IGSTAmt numeric, CGSTRate numeric, CGSTAmt numeric, SGSTRate numeric, SGSTAmt numeric, CESSRate numeric, CESSAmt numeric, ExtraChgFactor numeric, INOUT NewId int)
    LANGUAGE sql AS $$
    UPDATE DeliverySlip d SET NetQty = coalesce(d.NetQty, 0) + $4 WHERE d.Id = $1;
    INSERT INTO DeliverySlipItem (DeliverySlipId, SerialNo, ItemId, Qty, MRP, RSP, ESP, MRPAmt, BasicAmt, PromoCode, PromoNo, PromoName, PromoStartDate, PromoEndDate, PromoStartTime, PromoEndTime, PromoAdvtMedia, PromoSlabRangeFrom, PromoSlabRangeTo, PromoBenefit, PromoDiscountType, PromoDiscountFactor, PromoDiscountPriceBasis, PromoBuySatisfied, PromoGetSatisfied, PromoAmt, GrossAmt, IDiscountId, IDiscountDesc, IDiscountBasis, IDiscountFactor, IDiscountAmt, IGrossAmt, ExTaxAmt, DSNetAmt, TaxableAmt, TaxDescription, VATId, TaxPercent, TaxAmt, ChargeTaxExtra, SalesPersonId, Remarks, TaxRegime, HSNSACCode, IGSTRate, IGSTAmt, CGSTRate, CGSTAmt, SGSTRate, SGSTAmt, CESSRate, CESSAmt, ExtraChgFactor)
    VALUES ($1, $2, $3, $4, $5, $6, $7, $8, $9, $10, $11, $12, $13, $14, $15, $16, $17, $18, $19, $20, $21, $22, $23, $24, $25, $26, $27, $28, $29, $30, $31, $32, $33, $34, $35, $36, $37, $38, $39, $40, $41, $42, $43, $44, $45, $46, $47, $48, $49, $50, $51, $52, $53, $54)
    RETURNING Id;
$$;
CREATE VIEW v_DeliverySlipItem AS
    SELECT di.*, di.Id AS DeliverySlipItemId, i.Barcode AS BarCode, i.ItemName, i.IsInventoryItem
      FROM DeliverySlipItem di
      LEFT JOIN v_Item i ON i.ItemId = di.ItemId;

-- Deletes a slip with its items.
CREATE FUNCTION spDeliverySlipDel(DeliverySlipId int) RETURNS void
    LANGUAGE sql AS $$
    DELETE FROM DeliverySlipItem i WHERE i.DeliverySlipId = $1;
    DELETE FROM DeliverySlip d WHERE d.Id = $1;
$$;

-- A bill's items read back with the number of the delivery slip each came from (a void copies it).
CREATE OR REPLACE VIEW v_POSBillItem AS
    SELECT bi.*, bi.Id AS POSBillItemId, i.Barcode AS BarCode, i.ItemName, i.ShortName AS ItemShortName,
           i.IsInventoryItem, i.Division, i.Section, i.Department, i.Article,
           i.Cat1, i.Cat2, i.Cat3, i.Cat4, i.Cat5, i.Cat6, b.BillNo, b.BillDate, ds.SlipNo
      FROM POSBillItem bi
      JOIN POSBill b ON b.Id = bi.POSBillId
      LEFT JOIN v_Item i ON i.ItemId = bi.ItemId
      LEFT JOIN DeliverySlip ds ON ds.Id = bi.DeliverySlipId;

-- The bill's loyalty service references (UpdateEMRInfoInPOSBill writes them), which a void copies.
ALTER TABLE POSBill
    ADD COLUMN EMRBillSubmitRef citext,
    ADD COLUMN EMRREDPointRef citext,
    ADD COLUMN EMRREDCouponRef citext,
    ADD COLUMN AllowPointAccrual int,
    ADD COLUMN EMRSubmitStatus int;
DROP VIEW v_POSBill;
CREATE VIEW v_POSBill AS
    SELECT b.*, b.Id AS POSBillId, t.TerminalName, sp.StockPointName, u.UserName AS CreatedBy
      FROM POSBill b
      LEFT JOIN Terminal t ON t.Id = b.TerminalId
      LEFT JOIN StockPoint sp ON sp.Id = b.StockPointId
      LEFT JOIN AppUser u ON u.Id = b.CreatedById;
