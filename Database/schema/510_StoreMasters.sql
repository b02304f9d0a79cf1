-- Store masters: the item selection's function, the price chart's extinct flag, the
-- customer's card validity, and what the head office's sync brings a fresh store: the telephone
-- country codes (MDISD), product groups, items and their price chart. The store's own ISD is set
-- at the end of seed.sql (its row is made there).

-- The item selection (parts 003 and 096: stock point transfer, packets, barcode printing, item
-- price management): "Select * From sfGetItemList(<26 arguments in this order>)". Empty criteria
-- come as null and filter nothing. Ids match exactly; the category texts match exactly when
-- IsExactSearch is 1, else as a part of the text. A barcode is a scan: it matches the barcode or
-- the item id. With a document (type and id) only its items come, and with
-- IsPopulateQTYFromSelectedDocument 1 their quantities in the document as EntryQty. TaxName is
-- the item's VAT description; IsNonTaxable 1 keeps the items without one. The rows are v_Item's
-- with Selected (0) first and EntryQty, EntryRate (the RSP) after, as the selection grids read.
CREATE VIEW v_ItemListRow AS
    SELECT 0 AS Selected, i.*, 0.000::numeric(18,3) AS EntryQty, i.RSP AS EntryRate FROM v_Item i;

CREATE FUNCTION sfGetItemList(DivisionId int, SectionId int, DepartmentId int, ArticleId citext,
                              Cat1 citext, Cat2 citext, Cat3 citext, Cat4 citext, Cat5 citext, Cat6 citext,
                              Cat7 citext, Cat8 citext, IsExactSearch int, MRPRangeFrom numeric,
                              MRPRangeTo numeric, RSPRangeFrom numeric, RSPRangeTo numeric, DocumentType citext,
                              DocumentId int, IsPopulateQTYFromSelectedDocument int, Barcode citext,
                              IsInventoryItem int, NegativeStockMethod citext, UnitOfMeasurement citext,
                              TaxName citext, IsNonTaxable int)
RETURNS SETOF v_ItemListRow
LANGUAGE sql STABLE AS $$
    WITH doc AS (
        SELECT d.ItemId, sum(d.Qty) AS Qty FROM (
            SELECT g.ItemId, g.ReceiveQty AS Qty FROM GRCItem g WHERE upper($18) = 'GRC' AND g.GRCDocId = $19
            UNION ALL SELECT g.ItemId, g.ReturnQty FROM GRTItem g WHERE upper($18) = 'GRT' AND g.GRTDocId = $19
            UNION ALL SELECT p.ItemId, p.Qty FROM PurDocItem p WHERE upper($18) = 'PUR' AND p.PurDocId = $19
            UNION ALL SELECT p.ItemId, p.Qty FROM PurRTDocItem p WHERE upper($18) = 'PURRT' AND p.PurRTDocId = $19
            UNION ALL SELECT p.ItemId, p.Qty FROM PacketItem p WHERE upper($18) = 'PKT' AND p.PacketDocId = $19
        ) d GROUP BY d.ItemId
    )
    SELECT (jsonb_populate_record(r, jsonb_build_object('entryqty', CASE WHEN $20 = 1 THEN coalesce(doc.Qty, 0) ELSE 0 END))).*
      FROM v_ItemListRow r
      LEFT JOIN doc ON doc.ItemId = r.ItemId
     WHERE ($1 IS NULL OR r.DivisionId = $1) AND ($2 IS NULL OR r.SectionId = $2)
       AND ($3 IS NULL OR r.DepartmentId = $3) AND ($4 IS NULL OR r.ArticleId = $4)
       AND ($5 IS NULL OR r.Cat1 = $5 OR ($13 = 0 AND strpos(r.Cat1, $5) > 0))
       AND ($6 IS NULL OR r.Cat2 = $6 OR ($13 = 0 AND strpos(r.Cat2, $6) > 0))
       AND ($7 IS NULL OR r.Cat3 = $7 OR ($13 = 0 AND strpos(r.Cat3, $7) > 0))
       AND ($8 IS NULL OR r.Cat4 = $8 OR ($13 = 0 AND strpos(r.Cat4, $8) > 0))
       AND ($9 IS NULL OR r.Cat5 = $9 OR ($13 = 0 AND strpos(r.Cat5, $9) > 0))
       AND ($10 IS NULL OR r.Cat6 = $10 OR ($13 = 0 AND strpos(r.Cat6, $10) > 0))
       AND ($11 IS NULL OR r.Cat7 = $11 OR ($13 = 0 AND strpos(r.Cat7, $11) > 0))
       AND ($12 IS NULL OR r.Cat8 = $12 OR ($13 = 0 AND strpos(r.Cat8, $12) > 0))
       AND ($14 IS NULL OR r.MRP >= $14) AND ($15 IS NULL OR r.MRP <= $15)
       AND ($16 IS NULL OR r.RSP >= $16) AND ($17 IS NULL OR r.RSP <= $17)
       AND ($18 IS NULL OR $19 IS NULL OR doc.ItemId IS NOT NULL)
       AND ($21 IS NULL OR r.Barcode = $21 OR r.ItemId = $21)
       AND ($22 IS NULL OR r.IsInventoryItem = $22)
       AND ($23 IS NULL OR r.NegativeStockAlert = $23)
       AND ($24 IS NULL OR r.UOM = $24)
       AND (CASE WHEN $26 = 1 THEN r.VatDesc IS NULL ELSE $25 IS NULL OR r.VatDesc = $25 END)
     ORDER BY r.ItemName, r.ItemId;
$$;

-- A price the head office has retired (IsExtinct 1) stays in the chart but is no longer listed
-- (ItemPriceMgmtModel loads "IsExtinct = 0").
ALTER TABLE ItemPrice ADD COLUMN IsExtinct int NOT NULL DEFAULT 0;
CREATE OR REPLACE VIEW v_ItemPrice AS
    SELECT p.Id, p.Id AS ItemPriceId, p.ItemId, i.ItemName, i.Barcode, p.EffectiveDate, p.MRP, p.RSP,
           p.Applicable, p.LastModifiedById, p.LastModifiedOn, int8send(p.DataVersion) AS DataVersion,
           p.IsExtinct
      FROM ItemPrice p
      JOIN Item i ON i.Id = p.ItemId;

-- The customer's loyalty card's validity (the reports' customer lookup reads it); a middle name
-- left empty by the customer screen adds no space to the name; the ISD's country (the till's
-- customer reads it).
CREATE OR REPLACE VIEW v_Customer AS
    SELECT c.*, c.Id AS CustomerId,
           trim(concat_ws(' ', c.FName, nullif(c.MName, ''), c.LName))::citext AS CustomerName,
           i.ISDCode, g.StateName AS GSTStateName, g.Abbreviation, lc.ValidUpto AS LPCardValidUpto, i.CountryName
      FROM Customer c
      LEFT JOIN MDISD i ON i.Id = c.MDISDId
      LEFT JOIN GSTState g ON g.StateCode = c.GSTStateCode
      LEFT JOIN LPCard lc ON lc.Id = c.LPCardNo;

-- The telephone country codes as the head office sends them; AllowMobileNoDigit is the length a
-- mobile number of the country has.
INSERT INTO MDISD (CountryName, ISDCode, AllowMobileNoDigit) VALUES
    ('India', '91', 10),
    ('United Arab Emirates', '971', 9),
    ('United Kingdom', '44', 10),
    ('United States', '1', 10);

-- Product groups, an HSN code, items and their price chart as the head office's sync brings them:
-- each item has an older price and the current one; the current one is applicable in billing.
INSERT INTO Division (Id, DivisionName, Alias) VALUES ('71', 'Apparel', 'APP');
INSERT INTO Section (Id, DivisionId, SectionName, Alias) VALUES ('711', '71', 'Menswear', 'MEN');
INSERT INTO Department (Id, SectionId, DepartmentName, Alias) VALUES ('7111', '711', 'Shirts', 'SHT');
INSERT INTO Article (Id, DepartmentId, ArticleName) VALUES ('71111', '7111', 'Cotton shirt');
INSERT INTO HSNSACMaster (HSNSACMasterId, HSNSACCode, Description) VALUES ('6205', '6205', 'Shirts of cotton');
INSERT INTO Item (Id, Barcode, ItemName, ShortName, DivisionId, SectionId, DepartmentId, ArticleId, Cat1, MRP, RSP,
                  UOM, MultiPriceActionInPOS, HSNSACMasterId, Generated, LastModifiedOn) VALUES
    ('HOITM0001', '8900000000011', 'Cotton Shirt Blue', 'Shirt Blue', '71', '711', '7111', '71111', 'Blue',
     799, 749, 'PCS', 'L', '6205', timestamp '2026-01-01', timestamp '2026-01-01'),
    ('HOITM0002', '8900000000028', 'Cotton Shirt White', 'Shirt White', '71', '711', '7111', '71111', 'White',
     899, 849, 'PCS', 'L', '6205', timestamp '2026-01-01', timestamp '2026-01-01'),
    ('HOITM0003', '8900000000035', 'Cotton Shirt Black', 'Shirt Black', '71', '711', '7111', '71111', 'Black',
     999, 949, 'PCS', 'L', '6205', timestamp '2026-01-01', timestamp '2026-01-01');
INSERT INTO ItemPrice (Id, ItemId, EffectiveDate, MRP, RSP, Applicable, LastModifiedOn) VALUES
    ('HOPRC0001', 'HOITM0001', timestamp '2026-01-01', 749, 699, 0, timestamp '2026-01-01'),
    ('HOPRC0002', 'HOITM0001', timestamp '2026-06-01', 799, 749, 1, timestamp '2026-06-01'),
    ('HOPRC0003', 'HOITM0002', timestamp '2026-01-01', 849, 799, 0, timestamp '2026-01-01'),
    ('HOPRC0004', 'HOITM0002', timestamp '2026-06-01', 899, 849, 1, timestamp '2026-06-01'),
    ('HOPRC0005', 'HOITM0003', timestamp '2026-01-01', 949, 899, 0, timestamp '2026-01-01'),
    ('HOPRC0006', 'HOITM0003', timestamp '2026-06-01', 999, 949, 1, timestamp '2026-06-01');
