-- Applicable promotions screen (part 110 IXLEDEX.Promotion.UI, Back Office menu "ApplicablePromoListView").
-- A promotion's benefit lines carry their text (LineBenefit, sent by the head office with each line:
-- 084 DXSitePublishHandler.UpdatePromoDetail); the screens show them numbered by Seq.
ALTER TABLE PromoDetail ADD COLUMN IF NOT EXISTS LineBenefit citext;
CREATE OR REPLACE VIEW v_PromoDetail AS
    SELECT d.Id, d.PromoMasterId, d.Seq, d.BuyAssortmentId, d.BuyQty, d.BuyValue, d.GetAssortmentId, d.GetQty,
           d.DiscountBasis, d.DiscountFactor, d.DiscountPriceBasis, d.Id AS PromoDetailId, d.LineBenefit
      FROM PromoDetail d;

-- The list of applicable promotions (ApplicablePromoListPresentation reads PromoApplicableId and
-- PromoMasterId of the current row).
INSERT INTO MDList (ListShortCode, ListName, ViewName) VALUES ('ApplicablePromoList', 'Applicable Promotions', 'v_PromoApplicable_List');
INSERT INTO MDListDetail (MDListId, FieldName, DisplayName, DataType, DisplayOrder, AllowDisplay, Mandatory, ShowCheckbox, SortSequence, Width)
    SELECT l.Id, v.* FROM MDList l, (VALUES
        ('PromoApplicableId', 'Promo Applicable Id', 'int', 0, 0, 1, 0, NULL, 0),
        ('PromoMasterId', 'Promo Master Id', 'int', 1, 0, 1, 0, NULL, 0),
        ('PromoNo', 'Promo No', 'varchar', 2, 1, 0, 0, NULL, 12),
        ('PromoName', 'Promo Name', 'varchar', 3, 1, 0, 0, NULL, 28),
        ('PromoTypeDisplay', 'Promo Type', 'varchar', 4, 1, 0, 0, NULL, 12),
        ('Priority', 'Priority', 'int', 5, 1, 0, 0, 1, 8),
        ('StartDate', 'Start Date', 'datetime', 6, 1, 0, 0, NULL, 12),
        ('EndDate', 'End Date', 'datetime', 7, 1, 0, 0, NULL, 12),
        ('Status', 'Status', 'varchar', 8, 1, 0, 0, NULL, 8)
    ) AS v (FieldName, DisplayName, DataType, DisplayOrder, AllowDisplay, Mandatory, ShowCheckbox, SortSequence, Width)
     WHERE l.ListShortCode = 'ApplicablePromoList';

-- The assortments screen shows an assortment line's price basis by name (R LRP, M RSP, L MRP).
CREATE OR REPLACE VIEW v_PromoAssmtInclude AS
    SELECT i.*, i.Id AS PromoAssmtIncludeId,
           CASE i.PriceRangeBasis WHEN 'R' THEN 'LRP' WHEN 'M' THEN 'RSP' WHEN 'L' THEN 'MRP' ELSE i.PriceRangeBasis END AS PriceRangeBasisDisplay
      FROM PromoAssmtInclude i;
CREATE OR REPLACE VIEW v_PromoAssmtExclude AS
    SELECT e.*, e.Id AS PromoAssmtExcludeId,
           CASE e.PriceRangeBasis WHEN 'R' THEN 'LRP' WHEN 'M' THEN 'RSP' WHEN 'L' THEN 'MRP' ELSE e.PriceRangeBasis END AS PriceRangeBasisDisplay
      FROM PromoAssmtExclude e;
