-- Views the first commit's code reads that no file held.
-- v_POSBillItemHold: the held bills' items, read by the hold bill print (076 HoldPosBillReportDataService:
-- by POSBillHoldId, its SalesPersonId) and the invoice (093: recall by POSBillHoldId, RefPOSBillItemId,
-- DeliverySlipId). Held bills are written by no part of this build (v_POSBillHold, 502, is empty), so its
-- items are the bill item's columns with none listed.
CREATE VIEW v_POSBillItemHold AS
    SELECT i.*, i.POSBillId AS POSBillHoldId, i.Id AS POSBillItemHoldId
      FROM POSBillItem i WHERE false;

-- v_Item_Lang: the items' names by language, the bill print's result set of that name (076 ReportDataAccess).
-- The store holds one name an item.
CREATE VIEW v_Item_Lang AS
    SELECT i.Id AS ItemId, i.Barcode, i.ItemName, i.ShortName FROM Item i;
