-- A goods return takes a packet of taxed items (103 GoodReturnModel.AddItem reads the item's
-- other tax through 096 OtherTaxInfo and GoodReturnDataAccess.GetOtherTax). Other taxes by tax code,
-- form, tax group and trade group, with their effective date, as the head office sends them.
CREATE TABLE OtherTax (
    Id citext PRIMARY KEY,
    TaxCode citext NOT NULL,
    OtherTaxName citext,
    Description citext,
    EffectiveDate date,
    Rate numeric(18,4) NOT NULL DEFAULT 0,
    RangeAppl int,
    Basis citext NOT NULL DEFAULT 'R',
    IsExtinct int NOT NULL DEFAULT 0,
    FormApplicable int NOT NULL DEFAULT 0,
    TaxGroupId citext,
    TradeGroupId citext,
    TradeGroup citext
);
CREATE VIEW v_OtherTax AS
    SELECT t.*, t.Id AS TaxId,
           CASE t.Basis WHEN 'R' THEN 'RSP' WHEN 'N' THEN 'Net' ELSE t.Basis END::citext AS BasisDisplay
      FROM OtherTax t;
