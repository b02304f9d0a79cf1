-- The POS bill's print data (part 076, POSBillReportDataService and ReportDataAccess):
-- the bill's header row, and spGetPOSBillReportData's result sets in the order the data access
-- maps them (items, tenders, denominations, tax summary, redemption tokens, POS order, items,
-- item groups, stock point, sales persons, till, distinct sales persons, counts by unit,
-- delivery slips and their items, customer, loyalty card, item names by language, order items).
-- What a standard till's bill has none of is returned empty.
CREATE VIEW v_Report_POSBill AS
    SELECT b.*, b.Id AS POSBillId, 0::numeric(18, 4) AS CNR, 0::numeric(18, 4) AS DNA,
           t.TerminalName, sp.StockPointName, u.UserName AS CreatedBy
      FROM POSBill b
      LEFT JOIN Terminal t ON t.Id = b.TerminalId
      LEFT JOIN StockPoint sp ON sp.Id = b.StockPointId
      LEFT JOIN AppUser u ON u.Id = b.CreatedById;

CREATE FUNCTION spGetPOSBillReportData(POSBillId int, CustomerId citext, LPCardNo citext, StockPointId int,
                                       TerminalId int, POSMode citext)
    RETURNS SETOF refcursor LANGUAGE plpgsql AS $$
DECLARE
    c refcursor;
    n int := 0;
BEGIN
    c := 'rs' || n; n := n + 1;
    OPEN c FOR SELECT i.* FROM v_POSBillItem i WHERE i.POSBillId = $1 ORDER BY i.SerialNo;
    RETURN NEXT c;
    c := 'rs' || n; n := n + 1;
    OPEN c FOR SELECT m.*, CASE WHEN m.MOPType = 'CNR' THEN m.BaseAmt ELSE 0 END AS CNAMT,
                      CASE WHEN m.MOPType = 'DNA' THEN m.BaseAmt ELSE 0 END AS DNAMT
                 FROM v_POSBillMOP m WHERE m.POSBillId = $1;
    RETURN NEXT c;
    c := 'rs' || n; n := n + 1;
    OPEN c FOR SELECT d.* FROM v_POSBillMOPDeno d JOIN POSBillMOP m ON m.Id = d.POSBillMOPId WHERE m.POSBillId = $1;
    RETURN NEXT c;
    c := 'rs' || n; n := n + 1;
    OPEN c FOR SELECT i.TaxDescription, i.TaxPercent, sum(i.TaxableAmt) AS TaxableAmt, sum(i.TaxAmt) AS TaxAmt
                 FROM POSBillItem i WHERE i.POSBillId = $1 GROUP BY i.TaxDescription, i.TaxPercent;
    RETURN NEXT c;
    c := 'rs' || n; n := n + 1;
    OPEN c FOR SELECT NULL::citext AS TokenNo WHERE false;
    RETURN NEXT c;
    c := 'rs' || n; n := n + 1;
    OPEN c FOR SELECT o.* FROM v_POSOrder o WHERE false;
    RETURN NEXT c;
    c := 'rs' || n; n := n + 1;
    OPEN c FOR SELECT i.* FROM v_Item i WHERE i.ItemId IN (SELECT b.ItemId FROM POSBillItem b WHERE b.POSBillId = $1);
    RETURN NEXT c;
    c := 'rs' || n; n := n + 1;
    OPEN c FOR SELECT NULL::citext AS ItemGroupId WHERE false;
    RETURN NEXT c;
    c := 'rs' || n; n := n + 1;
    OPEN c FOR SELECT p.* FROM v_StockPoint p WHERE p.StockPointId = $4;
    RETURN NEXT c;
    c := 'rs' || n; n := n + 1;
    OPEN c FOR SELECT s.* FROM v_SalesPerson s WHERE s.SalesPersonId IN (SELECT b.SalesPersonId FROM POSBillItem b WHERE b.POSBillId = $1);
    RETURN NEXT c;
    c := 'rs' || n; n := n + 1;
    OPEN c FOR SELECT t.* FROM v_Terminal t WHERE t.TerminalId = $5;
    RETURN NEXT c;
    c := 'rs' || n; n := n + 1;
    OPEN c FOR SELECT DISTINCT b.SalesPersonId FROM POSBillItem b WHERE b.POSBillId = $1 AND b.SalesPersonId IS NOT NULL;
    RETURN NEXT c;
    c := 'rs' || n; n := n + 1;
    OPEN c FOR SELECT NULL::citext AS UOM, 0::numeric AS Qty WHERE false;
    RETURN NEXT c;
    c := 'rs' || n; n := n + 1;
    OPEN c FOR SELECT NULL::int AS DeliverySlipId WHERE false;
    RETURN NEXT c;
    c := 'rs' || n; n := n + 1;
    OPEN c FOR SELECT NULL::int AS DeliverySlipItemId WHERE false;
    RETURN NEXT c;
    c := 'rs' || n; n := n + 1;
    OPEN c FOR SELECT cu.* FROM v_Customer cu WHERE cu.CustomerId = $2;
    RETURN NEXT c;
    c := 'rs' || n; n := n + 1;
    OPEN c FOR SELECT l.* FROM v_LPCard l WHERE l.CardNo = $3;
    RETURN NEXT c;
    c := 'rs' || n; n := n + 1;
    OPEN c FOR SELECT il.* FROM v_Item_Lang il WHERE il.ItemId IN (SELECT b.ItemId FROM POSBillItem b WHERE b.POSBillId = $1);
    RETURN NEXT c;
    c := 'rs' || n; n := n + 1;
    OPEN c FOR SELECT oi.* FROM v_POSOrderItem oi WHERE false;
    RETURN NEXT c;
END;
$$;
