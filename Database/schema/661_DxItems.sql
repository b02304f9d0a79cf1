-- The item masters as the head office sends them (084: ITEMCHANGE, ARTICLECHANGE, ALLOCATEITEM,
-- SITERESETITEM, SITERESETITEMGROUP, DIVISIONCHANGE/REMOVE, SECTIONCHANGE/REMOVE,
-- DEPARTMENTCHANGE/REMOVE; the GST rates, HSN/SAC codes and price lists of SITEPUBLISH,
-- SITERESETMASTER and SITECHANGE). Ids come as text; the product groups' ids are numbers here.

-- Product groups: one row each, by the head office's id.
ALTER TABLE Division ADD COLUMN IF NOT EXISTS DisplayOrder int;
ALTER TABLE Section ADD COLUMN IF NOT EXISTS DisplayOrder int;
ALTER TABLE Department ADD COLUMN IF NOT EXISTS DisplayOrder int;
ALTER TABLE Department ADD COLUMN IF NOT EXISTS ImgConvention citext;

CREATE FUNCTION spDxDivisionIns(DivisionId citext, DivisionName citext, DivisionAlias citext, DisplayOrder int) RETURNS void
    LANGUAGE sql AS $$
    INSERT INTO Division (Id, DivisionName, Alias, DisplayOrder) VALUES ($1::int, $2, $3, $4);
$$;
CREATE FUNCTION spDxDivisionUpd(DivisionId citext, DivisionName citext, DivisionAlias citext, DisplayOrder int) RETURNS void
    LANGUAGE sql AS $$
    UPDATE Division SET DivisionName = $2, Alias = $3, DisplayOrder = $4 WHERE Id = $1::int;
$$;
CREATE FUNCTION spDxDivisionDel(DivisionId citext) RETURNS void
    LANGUAGE sql AS $$ DELETE FROM Division WHERE Id = $1::int; $$;

CREATE FUNCTION spDxSectionIns(SectionId citext, SectionName citext, SectionAlias citext, DivisionId citext, DisplayOrder int) RETURNS void
    LANGUAGE sql AS $$
    INSERT INTO Section (Id, SectionName, Alias, DivisionId, DisplayOrder) VALUES ($1::int, $2, $3, $4::int, $5);
$$;
CREATE FUNCTION spDxSectionUpd(SectionId citext, SectionName citext, SectionAlias citext, DivisionId citext, DisplayOrder int) RETURNS void
    LANGUAGE sql AS $$
    UPDATE Section SET SectionName = $2, Alias = $3, DivisionId = $4::int, DisplayOrder = $5 WHERE Id = $1::int;
$$;
CREATE FUNCTION spDxSectionDel(SectionId citext) RETURNS void
    LANGUAGE sql AS $$ DELETE FROM Section WHERE Id = $1::int; $$;

CREATE FUNCTION spDxDepartmentIns(DepartmentId citext, DepartmentName citext, DepartmentAlias citext, SectionId citext,
                                  DisplayOrder int, ImgConvention citext) RETURNS void
    LANGUAGE sql AS $$
    INSERT INTO Department (Id, DepartmentName, Alias, SectionId, DisplayOrder, ImgConvention) VALUES ($1::int, $2, $3, $4::int, $5, $6);
$$;
CREATE FUNCTION spDxDepartmentUpd(DepartmentId citext, DepartmentName citext, DepartmentAlias citext, SectionId citext,
                                  DisplayOrder int, ImgConvention citext) RETURNS void
    LANGUAGE sql AS $$
    UPDATE Department SET DepartmentName = $2, Alias = $3, SectionId = $4::int, DisplayOrder = $5, ImgConvention = $6 WHERE Id = $1::int;
$$;
CREATE FUNCTION spDxDepartmentDel(DepartmentId citext) RETURNS void
    LANGUAGE sql AS $$ DELETE FROM Department WHERE Id = $1::int; $$;

-- The bulk steps take the package's tables whole (table-valued parameters, each row an array of
-- its values in the package's column order):
--   Article   ArticleId, Name, DepartmentId (as the single upsert passes them)
--   Item      ItemId, Barcode, Name, ShortName, ArticleId, Cat1..Cat8, IsInventoryItem,
--             AllowPriceChangeInPOS, UOM, SaleFactor, AutoQtyPopup, VatCode, MRP, RSP, BlockSale,
--             BlockSaleBefore, BlockSaleAfter, BlockSaleReason, NegativeStockAlert,
--             IsPriceIncludesTax, MultiPriceActionInPOS, then the metal and stone columns (28-52)
--             and PriceChangeLimit (53), as the handlers' single-row reads take them
--   ItemPrice ItemPriceId, ItemId, EffectiveDate, MRP, RSP, IsExtinct
-- A row inserts or updates by its id; an item takes its groups from its article; a price the
-- head office retires comes with IsExtinct 1.
CREATE FUNCTION spDxArticleUpsrtBatch(ArticleTableVar jsonb) RETURNS void
    LANGUAGE sql AS $$
    INSERT INTO Article (Id, ArticleName, DepartmentId)
    SELECT r ->> 0, r ->> 1, (r ->> 2)::int FROM jsonb_array_elements($1) r
    ON CONFLICT (Id) DO UPDATE SET ArticleName = EXCLUDED.ArticleName, DepartmentId = EXCLUDED.DepartmentId;
$$;

CREATE FUNCTION spDxItemUpdBatch(ItemTableVar jsonb) RETURNS void
    LANGUAGE sql AS $$
    INSERT INTO Item (Id, Barcode, ItemName, ShortName, ArticleId, DepartmentId, SectionId, DivisionId,
                      Cat1, Cat2, Cat3, Cat4, Cat5, Cat6, Cat7, Cat8, IsInventoryItem, AllowPriceChangeInPOS, UOM,
                      SaleFactor, AutoQtyPopup, VatCode, VatDesc, MRP, RSP, NegativeStockAlert, IsPriceIncludesTax,
                      MultiPriceActionInPOS, PriceChangeLimit, Generated, LastModifiedOn)
    SELECT r ->> 0, r ->> 1, r ->> 2, r ->> 3, a.Id, dp.Id, sc.Id, sc.DivisionId,
           r ->> 5, r ->> 6, r ->> 7, r ->> 8, r ->> 9, r ->> 10, r ->> 11, r ->> 12,
           coalesce((r ->> 13)::int, 1), coalesce((r ->> 14)::int, 0), r ->> 15,
           coalesce((r ->> 16)::numeric, 1), coalesce((r ->> 17)::int, 0), r ->> 18,
           (SELECT v.VATName FROM VAT v WHERE v.VATCode = r ->> 18 LIMIT 1),
           (r ->> 19)::numeric, (r ->> 20)::numeric, r ->> 25, coalesce((r ->> 26)::int, 1),
           coalesce(r ->> 27, 'N'), (r ->> 53)::numeric, localtimestamp(0), localtimestamp(0)
      FROM jsonb_array_elements($1) r
      LEFT JOIN Article a ON a.Id = r ->> 4
      LEFT JOIN Department dp ON dp.Id = a.DepartmentId
      LEFT JOIN Section sc ON sc.Id = dp.SectionId
    ON CONFLICT (Id) DO UPDATE SET
           Barcode = EXCLUDED.Barcode, ItemName = EXCLUDED.ItemName, ShortName = EXCLUDED.ShortName,
           ArticleId = EXCLUDED.ArticleId, DepartmentId = EXCLUDED.DepartmentId, SectionId = EXCLUDED.SectionId,
           DivisionId = EXCLUDED.DivisionId, Cat1 = EXCLUDED.Cat1, Cat2 = EXCLUDED.Cat2, Cat3 = EXCLUDED.Cat3,
           Cat4 = EXCLUDED.Cat4, Cat5 = EXCLUDED.Cat5, Cat6 = EXCLUDED.Cat6, Cat7 = EXCLUDED.Cat7, Cat8 = EXCLUDED.Cat8,
           IsInventoryItem = EXCLUDED.IsInventoryItem, AllowPriceChangeInPOS = EXCLUDED.AllowPriceChangeInPOS,
           UOM = EXCLUDED.UOM, SaleFactor = EXCLUDED.SaleFactor, AutoQtyPopup = EXCLUDED.AutoQtyPopup,
           VatCode = EXCLUDED.VatCode, VatDesc = EXCLUDED.VatDesc, MRP = EXCLUDED.MRP, RSP = EXCLUDED.RSP,
           NegativeStockAlert = EXCLUDED.NegativeStockAlert, IsPriceIncludesTax = EXCLUDED.IsPriceIncludesTax,
           MultiPriceActionInPOS = EXCLUDED.MultiPriceActionInPOS, PriceChangeLimit = EXCLUDED.PriceChangeLimit,
           LastModifiedOn = EXCLUDED.LastModifiedOn;
$$;

-- A price of an item the store does not hold yet waits for a later call (SITEPUBLISH passes all its
-- prices after each of its item passes).
CREATE FUNCTION spDxItemPriceInsUpdBatch(ItemPriceTableVar jsonb) RETURNS void
    LANGUAGE sql AS $$
    INSERT INTO ItemPrice (Id, ItemId, EffectiveDate, MRP, RSP, IsExtinct, LastModifiedOn)
    SELECT r ->> 0, r ->> 1, (r ->> 2)::timestamp, (r ->> 3)::numeric, (r ->> 4)::numeric,
           coalesce((r ->> 5)::int, 0), localtimestamp(0)
      FROM jsonb_array_elements($1) r
     WHERE EXISTS (SELECT 1 FROM Item i WHERE i.Id = r ->> 1)
    ON CONFLICT (Id) DO UPDATE SET
           ItemId = EXCLUDED.ItemId, EffectiveDate = EXCLUDED.EffectiveDate, MRP = EXCLUDED.MRP, RSP = EXCLUDED.RSP,
           IsExtinct = EXCLUDED.IsExtinct, LastModifiedOn = EXCLUDED.LastModifiedOn, DataVersion = ItemPrice.DataVersion + 1;
$$;

-- GST: a rate, its additional cess by state, the HSN/SAC codes with their rates by date and slabs.
ALTER TABLE GSTRate ADD COLUMN IF NOT EXISTS Remarks citext;
ALTER TABLE GSTRate ADD COLUMN IF NOT EXISTS IsExtinct int NOT NULL DEFAULT 0;
ALTER TABLE GSTRate ADD COLUMN IF NOT EXISTS CreatedOn timestamp;
ALTER TABLE GSTRate ADD COLUMN IF NOT EXISTS LastModifiedOn timestamp;
CREATE VIEW v_GSTRate AS SELECT g.* FROM GSTRate g;

CREATE FUNCTION spDxGSTRateIns(GSTRateId citext, TaxName citext, Remarks citext, IGSTRate numeric, CGSTRate numeric, SGSTRate numeric,
                               CessRate numeric, IsExtinct int, CreatedOn timestamp, LastModifiedon timestamp) RETURNS void
    LANGUAGE sql AS $$
    INSERT INTO GSTRate (GSTRateId, TaxName, Remarks, IGSTRate, CGSTRate, SGSTRate, CessRate, IsExtinct, CreatedOn, LastModifiedOn)
    VALUES ($1, $2, $3, $4, $5, $6, $7, $8, $9, $10);
$$;
CREATE FUNCTION spDxGSTRateUpd(GSTRateId citext, TaxName citext, Remarks citext, IGSTRate numeric, CGSTRate numeric, SGSTRate numeric,
                               CessRate numeric, IsExtinct int, CreatedOn timestamp, LastModifiedon timestamp) RETURNS void
    LANGUAGE sql AS $$
    UPDATE GSTRate SET TaxName = $2, Remarks = $3, IGSTRate = $4, CGSTRate = $5, SGSTRate = $6, CessRate = $7, IsExtinct = $8,
           LastModifiedOn = $10
     WHERE GSTRate.GSTRateId = $1;
$$;

CREATE TABLE IF NOT EXISTS GSTAddCessRate (
    GSTAddCessRateID citext PRIMARY KEY,
    EffectiveDate timestamp,
    GSTStateCode citext,
    GSTRateID citext,
    AddCessRate numeric(9,3) NOT NULL DEFAULT 0
);
CREATE FUNCTION spDxGSTAddCessRateIns(GSTAddCessRateID citext, effectiveDate timestamp, GSTStateCode citext, GSTRateID citext,
                                      addCessRate numeric) RETURNS void
    LANGUAGE sql AS $$ INSERT INTO GSTAddCessRate VALUES ($1, $2, $3, $4, $5); $$;
CREATE FUNCTION spDxGSTAddCessRateUpd(GSTAddCessRateID citext, effectiveDate timestamp, GSTStateCode citext, GSTRateID citext,
                                      addCessRate numeric) RETURNS void
    LANGUAGE sql AS $$
    UPDATE GSTAddCessRate g SET EffectiveDate = $2, GSTStateCode = $3, GSTRateID = $4, AddCessRate = $5 WHERE g.GSTAddCessRateID = $1;
$$;

ALTER TABLE HSNSACMaster ADD COLUMN IF NOT EXISTS IsExtinct int NOT NULL DEFAULT 0;
ALTER TABLE HSNSACMaster ADD COLUMN IF NOT EXISTS CreatedOn timestamp;
ALTER TABLE HSNSACMaster ADD COLUMN IF NOT EXISTS LastModifiedOn timestamp;
CREATE FUNCTION spDxHSNSACMasterIns(HSNSACMasterId citext, HSNSACCode citext, Description citext, IsExtinct int,
                                    CreatedOn timestamp, LastModifiedon timestamp) RETURNS void
    LANGUAGE sql AS $$
    INSERT INTO HSNSACMaster (HSNSACMasterId, HSNSACCode, Description, IsExtinct, CreatedOn, LastModifiedOn)
    VALUES ($1::int, $2, $3, $4, $5, $6);
$$;
CREATE FUNCTION spDxHSNSACMasterUpd(HSNSACMasterId citext, HSNSACCode citext, Description citext, IsExtinct int,
                                    CreatedOn timestamp, LastModifiedon timestamp) RETURNS void
    LANGUAGE sql AS $$
    UPDATE HSNSACMaster m SET HSNSACCode = $2, Description = $3, IsExtinct = $4, LastModifiedOn = $6 WHERE m.HSNSACMasterId = $1::int;
$$;

CREATE FUNCTION spDxHSNSACDetailIns(HSNSACDetailId citext, HSNSACMasterId citext, EffectiveDate timestamp, GSTRateId citext,
                                    Remarks citext, SlabAppl int, SlabBasis citext) RETURNS void
    LANGUAGE sql AS $$
    INSERT INTO HSNSACDetail (HSNSACDetailId, HSNSACMasterId, EffectiveDate, GSTRateId, Remarks, SlabAppl, SlabBasis)
    VALUES ($1, $2::int, $3, $4, $5, $6, $7);
$$;
CREATE FUNCTION spDxHSNSACDetailUpd(HSNSACDetailId citext, HSNSACMasterId citext, EffectiveDate timestamp, GSTRateId citext,
                                    Remarks citext, SlabAppl int, SlabBasis citext) RETURNS void
    LANGUAGE sql AS $$
    UPDATE HSNSACDetail d SET HSNSACMasterId = $2::int, EffectiveDate = $3, GSTRateId = $4, Remarks = $5, SlabAppl = $6, SlabBasis = $7
     WHERE d.HSNSACDetailId = $1;
$$;

-- A code's slabs are replaced whole: deleted by the code, then inserted under the head office's ids.
ALTER TABLE HSNSACSlab ADD COLUMN IF NOT EXISTS HSNSACMasterId int;
ALTER TABLE HSNSACSlab ADD COLUMN IF NOT EXISTS Remarks citext;
CREATE FUNCTION spDxHSNSACSlabDel(HSNSACMasterId citext) RETURNS void
    LANGUAGE sql AS $$ DELETE FROM HSNSACSlab s WHERE s.HSNSACMasterId = $1::int; $$;
CREATE FUNCTION spDxHSNSACSlabIns(HSNSACSlabId citext, HSNSACDetailId citext, HSNSACMasterId citext, AmountFrom numeric,
                                  GSTRateId citext, Remarks citext) RETURNS void
    LANGUAGE sql AS $$
    INSERT INTO HSNSACSlab (Id, HSNSACDetailId, HSNSACMasterId, AmountFrom, GSTRateId, Remarks) VALUES ($1::int, $2, $3::int, $4, $5, $6);
$$;

-- Price lists (of the replenishment sources' returns) and their assortment exceptions; a list the
-- head office no longer sends is extinct, and a list's assortments are deleted and sent again.
CREATE TABLE IF NOT EXISTS PriceList (
    PriceListId int PRIMARY KEY,
    PriceListName citext,
    Remarks citext,
    PriceType citext,
    DiscountMode citext,
    IncludeTaxInDiscount citext,
    DiscountBasis citext,
    DiscountFactor numeric(18,4),
    MultiplesOf numeric(18,4),
    RoundLimit citext,
    TaxRateBasis citext,
    IsExtinct int NOT NULL DEFAULT 0,
    LastModifiedOn timestamp
);
CREATE VIEW v_PriceList AS SELECT p.* FROM PriceList p;
CREATE TABLE IF NOT EXISTS PriceListAssortment (
    PriceListAssortmentId int,
    PriceListId int NOT NULL,
    Division citext, Section citext, Department citext, Article citext,
    Cat1 citext, Cat2 citext, Cat3 citext, Cat4 citext, Cat5 citext, Cat6 citext,
    DateFrom date,
    DateTo date,
    DiscountFactor numeric(18,4),
    ItemId citext,
    ExceptionBasis citext,
    PriceFrom numeric(18,2),
    PriceTo numeric(18,2),
    Priority numeric(18,2)
);

CREATE FUNCTION spDxPriceListIns(PriceListId int, PriceListName citext, Remarks citext, LastModifiedon timestamp, PriceType citext,
                                 DiscountMode citext, IncludeTaxInDiscount citext, DiscountBasis citext, DiscountFactor numeric,
                                 MultiplesOf numeric, RoundLimit citext, TaxRateBasis citext) RETURNS void
    LANGUAGE sql AS $$
    INSERT INTO PriceList (PriceListId, PriceListName, Remarks, LastModifiedOn, PriceType, DiscountMode, IncludeTaxInDiscount,
                           DiscountBasis, DiscountFactor, MultiplesOf, RoundLimit, TaxRateBasis)
    VALUES ($1, $2, $3, $4, $5, $6, $7, $8, $9, $10, $11, $12);
$$;
CREATE FUNCTION spDxPriceListUpd(IsExtinct int, PriceListId int, PriceListName citext, Remarks citext, LastModifiedon timestamp,
                                 PriceType citext, DiscountMode citext, IncludeTaxInDiscount citext, DiscountBasis citext,
                                 DiscountFactor numeric, MultiplesOf numeric, RoundLimit citext, TaxRateBasis citext) RETURNS void
    LANGUAGE sql AS $$
    UPDATE PriceList p SET IsExtinct = $1, PriceListName = $3, Remarks = $4, LastModifiedOn = $5, PriceType = $6, DiscountMode = $7,
           IncludeTaxInDiscount = $8, DiscountBasis = $9, DiscountFactor = $10, MultiplesOf = $11, RoundLimit = $12, TaxRateBasis = $13
     WHERE p.PriceListId = $2;
$$;
CREATE FUNCTION spDxPriceListExtinctUpd(PriceListId int, IsExtinct int, LastModifiedOn timestamp) RETURNS void
    LANGUAGE sql AS $$ UPDATE PriceList p SET IsExtinct = $2, LastModifiedOn = $3 WHERE p.PriceListId = $1; $$;
CREATE FUNCTION spDxPriceListAssortmentIns(PlAssrtId int, PriceListId int, Division citext, Section citext, Department citext,
                                           Article citext, Cat1 citext, Cat2 citext, Cat3 citext, Cat4 citext, Cat5 citext,
                                           Cat6 citext, DateFrom date, DateTo date, DiscountFactor numeric, ItemId citext,
                                           ExceptionBasis citext, PriceFrom numeric, PriceTo numeric, Priority numeric) RETURNS void
    LANGUAGE sql AS $$
    INSERT INTO PriceListAssortment VALUES ($1, $2, $3, $4, $5, $6, $7, $8, $9, $10, $11, $12, $13, $14, $15, $16, $17, $18, $19, $20);
$$;
