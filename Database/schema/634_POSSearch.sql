-- The invoice screen's older bill search (part 104: Ctrl 2's BillSearchPresentation, the reprint and
-- void search BillSearchPresenter) and its return of a found bill's items (BillReturnPresentation,
-- ReturnItemListPresentation, 093's GetBillItemsForReturn): a bill is listed from v_POSBill (with
-- its customer's name) when one of its lines in v_POSBillItemSearch matches the search's bill
-- number, dates, item, customer and amounts; its lines are read back from v_POSBillItem with the
-- item's return behaviour.

-- One row a bill line: the bill's number, date, customer (a bill without one has an empty name, as
-- the search compares the name with itself), the line's item and barcode and the quantity not yet
-- returned.
CREATE VIEW v_POSBillItemSearch AS
    SELECT b.Id AS POSBillId, b.BillNo, b.BillDate, b.CustomerId, COALESCE(c.CustomerName, '')::citext AS CustomerName,
           bi.Id AS POSBillItemId, bi.ItemId, i.Barcode, bi.Qty, bi.RtQty, bi.Qty - COALESCE(bi.RtQty, 0) AS PendingQty,
           b.NetPayable AS NetAmt
      FROM POSBill b
      JOIN POSBillItem bi ON bi.POSBillId = b.Id
      LEFT JOIN v_Item i ON i.ItemId = bi.ItemId
      LEFT JOIN v_Customer c ON c.CustomerId = b.CustomerId;

CREATE OR REPLACE VIEW v_POSBill AS
    SELECT b.*, b.Id AS POSBillId, t.TerminalName, sp.StockPointName, u.UserName AS CreatedBy,
           mu.UserName AS LastModifiedBy,
           CASE b.PromoCleared WHEN 'I' THEN 'Item level promotions cleared.' WHEN 'M' THEN 'Bill level promotions cleared'
                               WHEN 'B' THEN 'All promotions cleared' ELSE '' END::citext AS PromoClearedDisplay,
           (SELECT s.Id FROM POSStlm s WHERE s.Status = 'S' AND CAST(s.StlmFor AS date) = CAST(b.BillDate AS date)) AS POSStlmId,
           c.CustomerName
      FROM POSBill b
      LEFT JOIN Terminal t ON t.Id = b.TerminalId
      LEFT JOIN StockPoint sp ON sp.Id = b.StockPointId
      LEFT JOIN AppUser u ON u.Id = b.CreatedById
      LEFT JOIN AppUser mu ON mu.Id = b.LastModifiedById
      LEFT JOIN v_Customer c ON c.CustomerId = b.CustomerId;

CREATE OR REPLACE VIEW v_POSBillItem AS
    SELECT bi.*, bi.Id AS POSBillItemId, i.Barcode AS BarCode, i.ItemName, i.ShortName AS ItemShortName,
           i.IsInventoryItem, i.Division, i.Section, i.Department, i.Article,
           i.Cat1, i.Cat2, i.Cat3, i.Cat4, i.Cat5, i.Cat6, b.BillNo, b.BillDate, ds.SlipNo,
           i.POSReturnBehavior
      FROM POSBillItem bi
      JOIN POSBill b ON b.Id = bi.POSBillId
      LEFT JOIN v_Item i ON i.ItemId = bi.ItemId
      LEFT JOIN DeliverySlip ds ON ds.Id = bi.DeliverySlipId;

-- A reprint (BillSearchPresenter.ReprintPOSBill) counts the bill's printed copies and records who
-- reprinted it, when and how many copies.
CREATE FUNCTION spPOSBillPrintCountUpd(POSBillId int, Count int) RETURNS void
    LANGUAGE sql AS $$
    UPDATE POSBill b SET PrintCount = b.PrintCount + $2 WHERE b.Id = $1;
$$;

CREATE FUNCTION spPOSReprintBillAuditIns(POSBillId int, ReprintBy int, ReprintOn timestamp, NoOfPrints int, INOUT NewId int)
    LANGUAGE sql AS $$
    INSERT INTO POSReprintBillAudit (POSBillId, ReprintBy, ReprintOn, NoOfPrints) VALUES ($1, $2, $3, $4) RETURNING Id;
$$;

-- Ctrl 9's void choice (radVoidPOSBill) lists a voided bill (v_POSBillVoid, 502) when one of its
-- lines in v_POSBillItemVoid matches the item.
CREATE VIEW v_POSBillItemVoid AS
    SELECT vi.*, i.Barcode FROM POSBillItemVoid vi LEFT JOIN v_Item i ON i.ItemId = vi.ItemId;
