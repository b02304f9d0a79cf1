-- The head office's masters as the store receives them (084's handlers of CHARGECHANGE, MOPCHANGE,
-- MOPASSIGN, MOPASSIGNCHANGE, MOPREMOVE, VATCHANGE, VATASSIGN, DISCOUNTCHANGE, DOCSCHEMECHANGE,
-- CURRENCYCHANGE, PIVOTLAYOUTCHANGE, and of the site events for PTC heads, sales persons, extra
-- fields and mail templates): each row under the head office's id, which the handler looks up
-- first to choose Ins or Upd; flags come as 1/0. A table with an identity id follows the ids taken.

-- Charges
CREATE FUNCTION spDxChargeIns(ChargeId citext, ChargeName citext, Basis citext, Factor numeric, Sign citext, IsRoundOff int,
                              IsTax int, OperationLevel citext, IsExtinct int, Source citext, LastModifiedOn timestamp,
                              GSTComponent citext) RETURNS void
    LANGUAGE sql AS $$
    INSERT INTO Charge (Id, ChargeName, Basis, Factor, Sign, IsRoundOff, IsTax, OperationLevel, IsExtinct, Source,
                        CreatedOn, LastModifiedOn, GSTComponent)
    VALUES ($1::int, $2, $3, $4, $5, $6 <> 0, $7 <> 0, $8, $9 <> 0, $10, $11, $11, $12);
    SELECT setval(pg_get_serial_sequence('charge', 'id'), (SELECT max(Id) FROM Charge));
$$;
CREATE FUNCTION spDxChargeUpd(ChargeId citext, ChargeName citext, Basis citext, Factor numeric, Sign citext, IsRoundOff int,
                              IsTax int, OperationLevel citext, IsExtinct int, Source citext, LastModifiedOn timestamp,
                              GSTComponent citext) RETURNS void
    LANGUAGE sql AS $$
    UPDATE Charge SET ChargeName = $2, Basis = $3, Factor = $4, Sign = $5, IsRoundOff = $6 <> 0, IsTax = $7 <> 0,
           OperationLevel = $8, IsExtinct = $9 <> 0, Source = $10, LastModifiedOn = $11, GSTComponent = $12,
           DataVersion = DataVersion + 1
     WHERE Id = $1::int;
$$;

-- Currencies and their denominations (the denominations are written by currency and denomination
-- either way).
CREATE FUNCTION spDxCurrencyIns(CurrencyId citext, CurrencyName citext, Shortcode citext, Symbol citext, IsBase int,
                                DecimalSymbol citext, DecimalPlace int, ShowInMillions int, ExchangeRate numeric,
                                IsExtinct int, LastModifiedOn timestamp, LastModifiedById int) RETURNS void
    LANGUAGE sql AS $$
    INSERT INTO Currency (Id, CurrencyName, ShortCode, Symbol, IsBase, DecimalSymbol, DecimalPlace, ShowInMillions,
                          ExchangeRate, IsExtinct, CreatedById, CreatedOn, LastModifiedById, LastModifiedOn)
    VALUES ($1::int, $2, $3, $4, $5 <> 0, $6, $7, $8 <> 0, $9, $10 <> 0, $12, $11, $12, $11);
    SELECT setval(pg_get_serial_sequence('currency', 'id'), (SELECT max(Id) FROM Currency));
$$;
CREATE FUNCTION spDxCurrencyUpd(CurrencyId citext, CurrencyName citext, Shortcode citext, Symbol citext, IsBase int,
                                DecimalSymbol citext, DecimalPlace int, ShowInMillions int, ExchangeRate numeric,
                                IsExtinct int, LastModifiedOn timestamp, LastModifiedById int) RETURNS void
    LANGUAGE sql AS $$
    UPDATE Currency SET CurrencyName = $2, ShortCode = $3, Symbol = $4, IsBase = $5 <> 0, DecimalSymbol = $6,
           DecimalPlace = $7, ShowInMillions = $8 <> 0, ExchangeRate = $9, IsExtinct = $10 <> 0, LastModifiedById = $12,
           LastModifiedOn = $11, DataVersion = DataVersion + 1
     WHERE Id = $1::int;
$$;
CREATE FUNCTION spDxCurrencyExtUpd(CurrencyId citext, IsExtinct int, LastModifiedOn timestamp, LastModifiedById int) RETURNS void
    LANGUAGE sql AS $$
    UPDATE Currency SET IsExtinct = $2 <> 0, LastModifiedOn = $3, LastModifiedById = $4, DataVersion = DataVersion + 1
     WHERE Id = $1::int;
$$;
CREATE TABLE IF NOT EXISTS CurrencyDeno (
    CurrencyId int NOT NULL REFERENCES Currency (Id),
    Denomination citext NOT NULL,
    PerUnitValue numeric(18,4),
    PRIMARY KEY (CurrencyId, Denomination)
);
CREATE FUNCTION spDxCurrencyDenoIns(CurrencyId citext, Denomination citext, PerUnitValue numeric) RETURNS void
    LANGUAGE sql AS $$
    INSERT INTO CurrencyDeno (CurrencyId, Denomination, PerUnitValue) VALUES ($1::int, $2, $3)
        ON CONFLICT (CurrencyId, Denomination) DO UPDATE SET PerUnitValue = EXCLUDED.PerUnitValue;
$$;
CREATE FUNCTION spDxCurrencyDenoUpd(CurrencyId citext, Denomination citext, PerUnitValue numeric) RETURNS void
    LANGUAGE sql AS $$ SELECT spDxCurrencyDenoIns($1, $2, $3); $$;

-- Modes of payment (the plug-in names come with a trailing space, as 084 names them)
CREATE FUNCTION spDxMOPIns(MOPId citext, MOPName citext, Shortcode citext, Type citext, CurrencyId citext, AllowMultiLine int,
                           PreventOverTendering int, DisplayOrder int, IsDenoApplicable int, IsCountApplicable int,
                           IsSettlementApplicable int, MOPCCCommPercent numeric, BlockPromotionMode citext, IsExtinct int,
                           LastModifiedOn timestamp, RestrictBenefit int, AllowNegativeTender int, AllowGlobalIssueReceive int,
                           WalletMOPConfig citext, WalletSiteConfig citext, "PluginAssemblyName " citext,
                           "PlugInClassName " citext, "PlugInMethodName " citext) RETURNS void
    LANGUAGE sql AS $$
    INSERT INTO MOP (Id, MOPName, ShortCode, Type, CurrencyId, AllowMultiline, PreventOverTendering, DisplayOrder,
                     IsDenoApplicable, IsCountApplicable, IsSettlementApplicable, MOPCCCommPercent, BlockPromotionMode,
                     IsExtinct, CreatedOn, LastModifiedOn, RestrictBenefit, AllowNegativeTender, AllowGlobalIssueReceive,
                     WalletMOPConfig, WalletSiteConfig, PluginAssemblyName, PlugInClassName, PlugInMethodName)
    VALUES ($1::int, $2, $3, $4, nullif($5, '')::int, $6 <> 0, $7 <> 0, $8, $9 <> 0, $10 <> 0, $11 <> 0, $12, $13,
            $14 <> 0, $15, $15, $16 <> 0, $17 <> 0, $18 <> 0, $19, $20, $21, $22, $23);
    SELECT setval(pg_get_serial_sequence('mop', 'id'), (SELECT max(Id) FROM MOP));
$$;
CREATE FUNCTION spDxMOPUpd(MOPId citext, MOPName citext, Shortcode citext, Type citext, CurrencyId citext, AllowMultiLine int,
                           PreventOverTendering int, DisplayOrder int, IsDenoApplicable int, IsCountApplicable int,
                           IsSettlementApplicable int, MOPCCCommPercent numeric, BlockPromotionMode citext, IsExtinct int,
                           LastModifiedOn timestamp, RestrictBenefit int, AllowNegativeTender int, AllowGlobalIssueReceive int,
                           WalletMOPConfig citext, WalletSiteConfig citext, "PluginAssemblyName " citext,
                           "PlugInClassName " citext, "PlugInMethodName " citext) RETURNS void
    LANGUAGE sql AS $$
    UPDATE MOP SET MOPName = $2, ShortCode = $3, Type = $4, CurrencyId = nullif($5, '')::int, AllowMultiline = $6 <> 0,
           PreventOverTendering = $7 <> 0, DisplayOrder = $8, IsDenoApplicable = $9 <> 0, IsCountApplicable = $10 <> 0,
           IsSettlementApplicable = $11 <> 0, MOPCCCommPercent = $12, BlockPromotionMode = $13, IsExtinct = $14 <> 0,
           LastModifiedOn = $15, RestrictBenefit = $16 <> 0, AllowNegativeTender = $17 <> 0,
           AllowGlobalIssueReceive = $18 <> 0, WalletMOPConfig = $19, WalletSiteConfig = $20, PluginAssemblyName = $21,
           PlugInClassName = $22, PlugInMethodName = $23, DataVersion = DataVersion + 1
     WHERE Id = $1::int;
$$;
CREATE FUNCTION spDxMOPExtUpd(MOPId citext, IsExtinct int, LastModifiedOn timestamp) RETURNS void
    LANGUAGE sql AS $$
    UPDATE MOP SET IsExtinct = $2 <> 0, LastModifiedOn = $3, DataVersion = DataVersion + 1 WHERE Id = $1::int;
$$;

-- VAT codes and their slabs
CREATE FUNCTION spDxVATIns(VATId citext, VATCode citext, VATName citext, Description citext, EffectiveDate timestamp,
                           Rate numeric, IsExtinct int, RangeAppl int, Basis citext, LastModifiedOn timestamp) RETURNS void
    LANGUAGE sql AS $$
    INSERT INTO VAT (Id, VATCode, VATName, Description, EffectiveDate, Rate, IsExtinct, RangeAppl, Basis, CreatedOn, LastModifiedOn)
    VALUES ($1, $2, $3, $4, $5, $6, $7 <> 0, $8, $9, $10, $10);
$$;
CREATE FUNCTION spDxVATUpd(VATId citext, VATCode citext, VATName citext, Description citext, EffectiveDate timestamp,
                           Rate numeric, IsExtinct int, RangeAppl int, Basis citext, LastModifiedOn timestamp) RETURNS void
    LANGUAGE sql AS $$
    UPDATE VAT SET VATCode = $2, VATName = $3, Description = $4, EffectiveDate = $5, Rate = $6, IsExtinct = $7 <> 0,
           RangeAppl = $8, Basis = $9, LastModifiedOn = $10, DataVersion = DataVersion + 1
     WHERE Id = $1;
$$;
CREATE FUNCTION spDxVATExtUpd(VATId citext, IsExtinct int, LastModifiedOn timestamp) RETURNS void
    LANGUAGE sql AS $$
    UPDATE VAT SET IsExtinct = $2 <> 0, LastModifiedOn = $3, DataVersion = DataVersion + 1 WHERE Id = $1;
$$;
CREATE FUNCTION spDxVATRangeDel(VATId citext) RETURNS void
    LANGUAGE sql AS $$ DELETE FROM VATRange WHERE VATId = $1; $$;
CREATE FUNCTION spDxVATRangeIns(VATId citext, RangeDesc citext, RangeFrom numeric, RangeTo numeric, Rate numeric) RETURNS void
    LANGUAGE sql AS $$
    INSERT INTO VATRange (VATId, RangeDesc, RangeFrom, RangeTo, Rate) VALUES ($1, $2, $3, $4, $5);
$$;

-- Other taxes and their slabs
ALTER TABLE OtherTax ADD COLUMN IF NOT EXISTS LastModifiedOn timestamp;
CREATE FUNCTION spDxOtherTaxIns(TaxId citext, TaxCode citext, Name citext, Description citext, EffectiveDate timestamp,
                                Rate numeric, IsExtinct int, LastModifiedOn timestamp, RangeAppl int, Basis citext,
                                FormApplicable int, TaxGroupId citext, TradeGroupId citext) RETURNS void
    LANGUAGE sql AS $$
    INSERT INTO OtherTax (Id, TaxCode, OtherTaxName, Description, EffectiveDate, Rate, IsExtinct, LastModifiedOn, RangeAppl,
                          Basis, FormApplicable, TaxGroupId, TradeGroupId)
    VALUES ($1, $2, $3, $4, $5, $6, $7, $8, $9, $10, $11, $12, $13);
$$;
CREATE FUNCTION spDxOtherTaxUpd(TaxId citext, TaxCode citext, Name citext, Description citext, EffectiveDate timestamp,
                                Rate numeric, IsExtinct int, LastModifiedOn timestamp, RangeAppl int, Basis citext,
                                FormApplicable int, TaxGroupId citext, TradeGroupId citext) RETURNS void
    LANGUAGE sql AS $$
    UPDATE OtherTax SET TaxCode = $2, OtherTaxName = $3, Description = $4, EffectiveDate = $5, Rate = $6, IsExtinct = $7,
           LastModifiedOn = $8, RangeAppl = $9, Basis = $10, FormApplicable = $11, TaxGroupId = $12, TradeGroupId = $13
     WHERE Id = $1;
$$;
CREATE FUNCTION spDxOtherTaxExtUpd(TAXId citext, IsExtinct int, LastModifiedOn timestamp) RETURNS void
    LANGUAGE sql AS $$ UPDATE OtherTax SET IsExtinct = $2, LastModifiedOn = $3 WHERE Id = $1; $$;
CREATE TABLE IF NOT EXISTS OtherTaxRange (
    Id int GENERATED BY DEFAULT AS IDENTITY PRIMARY KEY,
    TaxId citext NOT NULL REFERENCES OtherTax (Id) ON DELETE CASCADE,
    RangeDesc citext,
    RangeFrom numeric(18,4),
    RangeTo numeric(18,4),
    Rate numeric(18,4)
);
-- read by 096's OtherTaxInfo for a tax whose slabs apply
CREATE VIEW v_OtherTaxRange AS SELECT r.* FROM OtherTaxRange r;
CREATE FUNCTION spDxOtherTaxRangeDel(TaxId citext) RETURNS void
    LANGUAGE sql AS $$ DELETE FROM OtherTaxRange WHERE TaxId = $1; $$;
CREATE FUNCTION spDxOtherTaxRangeIns(TaxId citext, RangeDesc citext, RangeFrom numeric, RangeTo numeric, Rate numeric) RETURNS void
    LANGUAGE sql AS $$
    INSERT INTO OtherTaxRange (TaxId, RangeDesc, RangeFrom, RangeTo, Rate) VALUES ($1, $2, $3, $4, $5);
$$;

-- Discounts and their block lists
CREATE FUNCTION spDxDiscountIns(DiscountId citext, DiscountName citext, Factor numeric, Basis citext, IsChangeableAtPOS int,
                                ApplicableAt citext, IsExtinct int, AppliesTo citext, MaxDiscAmt numeric,
                                DiscApplMinBillValue numeric, LastModifiedOn timestamp) RETURNS void
    LANGUAGE sql AS $$
    INSERT INTO Discount (Id, DiscountName, Factor, Basis, IsChangeableAtPOS, ApplicableAt, IsExtinct, AppliesTo, MaxDiscAmt,
                          DiscApplMinBillValue, CreatedOn, LastModifiedOn)
    VALUES ($1::int, $2, $3, $4, $5 <> 0, $6, $7 <> 0, $8, $9, $10, $11, $11);
    SELECT setval(pg_get_serial_sequence('discount', 'id'), (SELECT max(Id) FROM Discount));
$$;
CREATE FUNCTION spDxDiscountUpd(DiscountId citext, DiscountName citext, Factor numeric, Basis citext, IsChangeableAtPOS int,
                                ApplicableAt citext, IsExtinct int, AppliesTo citext, MaxDiscAmt numeric,
                                DiscApplMinBillValue numeric, LastModifiedOn timestamp) RETURNS void
    LANGUAGE sql AS $$
    UPDATE Discount SET DiscountName = $2, Factor = $3, Basis = $4, IsChangeableAtPOS = $5 <> 0, ApplicableAt = $6,
           IsExtinct = $7 <> 0, AppliesTo = $8, MaxDiscAmt = $9, DiscApplMinBillValue = $10, LastModifiedOn = $11,
           DataVersion = DataVersion + 1
     WHERE Id = $1::int;
$$;
CREATE FUNCTION spDxDiscountExtUpd(DiscountId citext, IsExtinct int, LastModifiedOn timestamp) RETURNS void
    LANGUAGE sql AS $$
    UPDATE Discount SET IsExtinct = $2 <> 0, LastModifiedOn = $3, DataVersion = DataVersion + 1 WHERE Id = $1::int;
$$;
ALTER TABLE DiscountBlockList ADD COLUMN IF NOT EXISTS Desc1 citext, ADD COLUMN IF NOT EXISTS Desc2 citext,
    ADD COLUMN IF NOT EXISTS Desc3 citext, ADD COLUMN IF NOT EXISTS Desc4 citext, ADD COLUMN IF NOT EXISTS Desc5 citext,
    ADD COLUMN IF NOT EXISTS Desc6 citext;
CREATE FUNCTION spDxDiscountBlockListDel(DiscountId citext) RETURNS void
    LANGUAGE sql AS $$ DELETE FROM DiscountBlockList WHERE DiscountId = $1::int; $$;
CREATE FUNCTION spDxDiscountBlockListIns(DiscountBlockListId citext, DiscountId citext, Division citext, Section citext,
                                         Department citext, Article citext, Cat1 citext, Cat2 citext, Cat3 citext,
                                         Cat4 citext, Cat5 citext, Cat6 citext, Desc1 citext, Desc2 citext, Desc3 citext,
                                         Desc4 citext, Desc5 citext, Desc6 citext, ItemId citext) RETURNS void
    LANGUAGE sql AS $$
    INSERT INTO DiscountBlockList (Id, DiscountId, Division, Section, Department, Article, Cat1, Cat2, Cat3, Cat4, Cat5, Cat6,
                                   Desc1, Desc2, Desc3, Desc4, Desc5, Desc6, ItemId)
    VALUES ($1::int, $2::int, $3, $4, $5, $6, $7, $8, $9, $10, $11, $12, $13, $14, $15, $16, $17, $18, $19);
    SELECT setval(pg_get_serial_sequence('discountblocklist', 'id'), (SELECT max(Id) FROM DiscountBlockList));
$$;

-- Document numbering schemes
CREATE FUNCTION spDxDocSchemeIns(DocSchemeId citext, DocSchemeName citext, PrefixFormat citext, SuffixFormat citext,
                                 SeqStartFrom int, SeqSegmentLength int, SeqPaddingChar citext, ResetType citext,
                                 ResetDay int, ResetMonth int, IsExtinct int, SampleNo citext, MenuName citext,
                                 LastModifiedOn timestamp, isGlobalUnique int) RETURNS void
    LANGUAGE sql AS $$
    INSERT INTO DocScheme (Id, DocSchemeName, PrefixFormat, SuffixFormat, SeqStartFrom, SeqSegmentLength, SeqPaddingChar,
                           ResetType, ResetDay, ResetMonth, IsExtinct, SampleNo, MenuName, CreatedOn, LastModifiedOn,
                           IsGlobalUnique)
    VALUES ($1::int, $2, $3, $4, $5, $6, $7, $8, $9, $10, $11 <> 0, $12, $13, $14, $14, $15 <> 0);
    SELECT setval(pg_get_serial_sequence('docscheme', 'id'), (SELECT max(Id) FROM DocScheme));
$$;
CREATE FUNCTION spDxDocSchemeUpd(DocSchemeId citext, DocSchemeName citext, PrefixFormat citext, SuffixFormat citext,
                                 SeqStartFrom int, SeqSegmentLength int, SeqPaddingChar citext, ResetType citext,
                                 ResetDay int, ResetMonth int, IsExtinct int, SampleNo citext, MenuName citext,
                                 LastModifiedOn timestamp, isGlobalUnique int) RETURNS void
    LANGUAGE sql AS $$
    UPDATE DocScheme SET DocSchemeName = $2, PrefixFormat = $3, SuffixFormat = $4, SeqStartFrom = $5, SeqSegmentLength = $6,
           SeqPaddingChar = $7, ResetType = $8, ResetDay = $9, ResetMonth = $10, IsExtinct = $11 <> 0, SampleNo = $12,
           MenuName = $13, LastModifiedOn = $14, IsGlobalUnique = $15 <> 0, DataVersion = DataVersion + 1
     WHERE Id = $1::int;
$$;
CREATE FUNCTION spDxDocSchemeExtUpd(DocSchemeId citext, IsExtinct int, LastModifiedOn timestamp) RETURNS void
    LANGUAGE sql AS $$
    UPDATE DocScheme SET IsExtinct = $2 <> 0, LastModifiedOn = $3, DataVersion = DataVersion + 1 WHERE Id = $1::int;
$$;

-- Analytics (pivot) layouts under the head office's layout id; a layout's sub category names its report type.
CREATE FUNCTION spDxPivotReportLayoutIns(ParentLayoutId int, SubCategory citext, LayoutName citext, LayoutData citext,
                                         pageorientation citext, pagesize citext, lastmodifiedbyid int,
                                         lastmodifiedon timestamp, ShowGraph int, ChartLayoutData citext) RETURNS void
    LANGUAGE sql AS $$
    INSERT INTO PivotReportLayout (ParentLayoutId, ReportType, LayoutName, LayoutData, PageOrientation, PageSize,
                                   LastModifiedById, LastModifiedOn, ShowGraph, ChartLayoutData)
    VALUES ($1, coalesce((SELECT t.ReportType FROM PivotReportType t WHERE t.SubCategory = $2 LIMIT 1), $2), $3, $4, $5, $6,
            $7, $8, $9 <> 0, $10);
$$;
CREATE FUNCTION spDxPivotReportLayoutUpd(ParentLayoutId int, SubCategory citext, LayoutName citext, LayoutData citext,
                                         pageorientation citext, pagesize citext, lastmodifiedbyid int,
                                         lastmodifiedon timestamp, ShowGraph int, ChartLayoutData citext) RETURNS void
    LANGUAGE sql AS $$
    UPDATE PivotReportLayout
       SET ReportType = coalesce((SELECT t.ReportType FROM PivotReportType t WHERE t.SubCategory = $2 LIMIT 1), $2),
           LayoutName = $3, LayoutData = $4, PageOrientation = $5, PageSize = $6, LastModifiedById = $7,
           LastModifiedOn = $8, ShowGraph = $9 <> 0, ChartLayoutData = $10
     WHERE ParentLayoutId = $1;
$$;

-- Mail templates by event (read by 093's GetPOSMailEvents)
CREATE TABLE IF NOT EXISTS MailEventConfig (
    EventName citext PRIMARY KEY,
    MailSubject citext,
    MailBody citext,
    CC citext,
    BCC citext,
    ReplyTo citext
);
CREATE FUNCTION spDxMailEventConfigDel(EventName citext) RETURNS void
    LANGUAGE sql AS $$ DELETE FROM MailEventConfig WHERE EventName = $1; $$;
CREATE FUNCTION spDxMailEventConfigIns(EventName citext, MailSubject citext, MailBody citext, CC citext, BCC citext,
                                       ReplyTo citext) RETURNS void
    LANGUAGE sql AS $$
    INSERT INTO MailEventConfig (EventName, MailSubject, MailBody, CC, BCC, ReplyTo) VALUES ($1, $2, $3, $4, $5, $6);
$$;

-- Petty cash heads
CREATE FUNCTION spDxPTCHeadIns(PTCHeadId citext, PTCHeadName citext, PTCHeadMode citext, Description citext, IsExtinct int,
                               LastModifiedOn timestamp) RETURNS void
    LANGUAGE sql AS $$
    INSERT INTO PTCHead (Id, PTCHeadName, PTCHeadMode, Description, IsExtinct, LastModifiedOn) VALUES ($1, $2, $3, $4, $5, $6);
$$;
CREATE FUNCTION spDxPTCHeadUpd(PTCHeadId citext, PTCHeadName citext, PTCHeadMode citext, Description citext, IsExtinct int,
                               LastModifiedOn timestamp) RETURNS void
    LANGUAGE sql AS $$
    UPDATE PTCHead SET PTCHeadName = $2, PTCHeadMode = $3, Description = $4, IsExtinct = $5, LastModifiedOn = $6
     WHERE Id = $1;
$$;

-- Sales persons by number
CREATE FUNCTION spDXSalesPersonInsUpd(SpNo citext, FName citext, MName citext, LName citext, Address1 citext,
                                      Address2 citext, Address3 citext, CityId int, Pin citext, Phone1 citext,
                                      Phone2 citext, Mobile citext, Email citext, DOB timestamp, Gender citext,
                                      IsExtinct int, INOUT NewId int DEFAULT NULL)
    LANGUAGE sql AS $$
    INSERT INTO SalesPerson (SPNo, FName, MName, LName, Address1, Address2, Address3, CityId, PIN, Phone1, Phone2, Mobile,
                             Email, DOB, Gender, IsExtinct, CreatedOn, LastModifiedOn)
    VALUES ($1, $2, $3, $4, $5, $6, $7, $8, $9, $10, $11, $12, $13, $14, $15, $16 <> 0, localtimestamp(0), localtimestamp(0))
        ON CONFLICT (SPNo) DO UPDATE SET FName = $2, MName = $3, LName = $4, Address1 = $5, Address2 = $6, Address3 = $7,
           CityId = $8, PIN = $9, Phone1 = $10, Phone2 = $11, Mobile = $12, Email = $13, DOB = $14, Gender = $15,
           IsExtinct = $16 <> 0, LastModifiedOn = localtimestamp(0), DataVersion = SalesPerson.DataVersion + 1
    RETURNING Id;
$$;

-- Extra fields of the documents, by table and column
CREATE FUNCTION spDxUDFConfigDetailIns(DataType citext, TableName citext, ColumnName citext, UDFId int, Prompt citext,
                                       IsUnique int, IsMandatory int, ListValue citext, IsEnabled int, DefaultValue citext,
                                       Description citext, InputMask citext, LookUpQuery citext) RETURNS void
    LANGUAGE sql AS $$
    INSERT INTO UDFConfigDetail (DataType, TableName, ColumnName, UDFId, Prompt, IsUnique, IsMandatory, ListValue, IsEnabled,
                                 DefaultValue, Description, InputMask, LookUpQuery)
    VALUES ($1, $2, $3, $4, $5, $6, $7, $8, $9, $10, $11, $12, $13);
$$;
CREATE FUNCTION spDxUDFConfigDetailUpd(TableName citext, ColumnName citext, UDFId int, Prompt citext, IsUnique int,
                                       IsMandatory int, ListValue citext, IsEnabled int, DefaultValue citext,
                                       Description citext, InputMask citext, LookUpQuery citext) RETURNS void
    LANGUAGE sql AS $$
    UPDATE UDFConfigDetail SET UDFId = $3, Prompt = $4, IsUnique = $5, IsMandatory = $6, ListValue = $7, IsEnabled = $8,
           DefaultValue = $9, Description = $10, InputMask = $11, LookUpQuery = $12
     WHERE TableName = $1 AND ColumnName = $2;
$$;
