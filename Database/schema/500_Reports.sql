-- Back Office reports (109 IXLEDEX.Report, 076 IXLEDEX.Reporting) over the documents of the
-- store: sessions, pay in / out, payment drops, goods receive advices, the stock ledger.

-- Report headers and footers by layout category, as the head office sends them (084's site
-- publish handler writes them; 076's CommonDataLoader reads them).
CREATE TABLE ReportHeaderFooter (
    Category citext NOT NULL DEFAULT '',
    Header1 citext,
    Footer1 citext,
    Header2 citext,
    Footer2 citext
);

-- Drawer summary (POS Drawer Summary): the session's head; v_DSBillSummaryStatistics
-- (502_ReportsPOSBill.sql) gives one row per session, pay in / out, payment drop and bill.
CREATE VIEW v_DSSessionHead AS
    SELECT s.Id AS SessionId, t.TerminalInitial, s.Status AS SessionStatus, s.OpenOn, s.OpenBy,
           s.ClosedOn, s.ClosedBy, coalesce(s.OpeningAmt, 0) AS OpeningAmt, coalesce(s.ClosingAmt, 0) AS ClosingAmt
      FROM v_POSSession s
      LEFT JOIN Terminal t ON t.Id = s.TerminalId;

-- The note counts of a session's closing.
CREATE VIEW v_DSClosingCashCount AS
    SELECT m.POSSessionId, c.PerUnitValue, c.NoOfUnit, c.CountAmount
      FROM BelroZaMOPCount c
      JOIN BelroZaMOP m ON m.Id = c.BelroZaMOPId
     WHERE m.Source = 'Closing';

-- The numbers of the documents a session issued, by kind.
CREATE VIEW v_DSBillSeries AS
    SELECT b.POSSessionId, 'PayInOut'::citext AS BillType,
           (CASE b.Type WHEN 'I' THEN 'Pay In' ELSE 'Pay Out' END)::citext AS SubType,
           (CASE b.Type WHEN 'I' THEN 'Pay In' ELSE 'Pay Out' END)::citext AS BillDisplay,
           min(b.DocNo) AS FromNo, max(b.DocNo) AS ToNo
      FROM BelroZaInOut b GROUP BY b.POSSessionId, b.Type
    UNION ALL
    SELECT d.POSSessionId, 'PayDrop', '', 'Payment Drop', min(d.DocNo), max(d.DocNo)
      FROM BelroZaDrop d GROUP BY d.POSSessionId;

-- The session's money by mode of payment (opening, pay in / out, drops, bills' payments).
CREATE VIEW v_DSMOPSummary AS
    SELECT m.POSSessionId AS SessionId, m.MOPDesc, m.Amount, 1 AS MOPCount,
           coalesce(o.MOPName, m.MOPDesc) AS MOPName, coalesce(m.DisplayOrder, o.DisplayOrder, 0) AS DisplayOrder
      FROM BelroZaMOP m
      LEFT JOIN MOP o ON o.Id = m.MOPId
     WHERE m.Source <> 'Closing';

CREATE VIEW v_DSPayInOutDetails AS
    SELECT b.POSSessionId, b.DocNo, (CASE b.Type WHEN 'I' THEN 'Pay In' ELSE 'Pay Out' END)::citext AS Type,
           coalesce(r.Reason, b.Remarks) AS Description, b.Amount AS Value
      FROM BelroZaInOut b
      LEFT JOIN Reason r ON r.Id = b.ReasonId;

CREATE VIEW v_DSPayDropDetails AS
    SELECT d.POSSessionId, d.DocNo, d.Remarks AS Description, abs(d.Amount) AS Value
      FROM BelroZaDrop d;

-- What the till should hold by mode of payment against what was counted at the closing.
CREATE VIEW v_DSActualvsClosing AS
    SELECT m.POSSessionId, sum(CASE WHEN m.Source <> 'Closing' THEN m.Amount ELSE 0 END) AS ProjectedAmt,
           sum(CASE WHEN m.Source = 'Closing' THEN m.Amount ELSE 0 END) AS ActualAmt, m.MOPDesc AS MOPName
      FROM BelroZaMOP m
     GROUP BY m.POSSessionId, m.MOPDesc;

-- Goods receive advice register: the advices' items, DocStatus GIT while nothing is received yet
-- (goods in transit), GRC once received.
CREATE VIEW v_GoodsReceiveAdviceRegister AS
    SELECT d.GRCAdviceDocId, d.DocNo AS GRCAdviceNo, d.DocDate::date AS GRCAdviceDate,
           nullif(d.StoreReplnSourceId, '')::int AS StoreReplnSourceId, d.StoreReplnSourceName,
           (CASE WHEN d.Status = 'N' THEN 'GIT' ELSE 'GRC' END)::citext AS DocStatus, d.Status,
           d.NetAmt AS AdviceNetAmt, d.Remarks,
           (SELECT max(g.DocNo) FROM GRCDoc g WHERE g.GRCAdviceDocId = d.GRCAdviceDocId) AS GRCNo,
           (SELECT max(g.DocDate) FROM GRCDoc g WHERE g.GRCAdviceDocId = d.GRCAdviceDocId) AS GRCDate,
           i.ItemId, i.BarCode, i.ItemName, i.Division, i.Section, i.Department, i.SendQty, i.ReceiveQty,
           i.DamageQty, i.AdviceRate, i.AdviceAmt, i.AdviceChgAmt, i.AdviceTaxAmt
      FROM GRCAdviceDoc d
      JOIN GRCAdviceItem i ON i.GRCAdviceDocId = d.GRCAdviceDocId;

-- Sale and stock by item for a stock point (0: every one): the quantity and amount sold between
-- the dates (stock ledger rows of the POS bills) and the stock in hand as on the date.
CREATE FUNCTION sfSaleStockAnalysis(FromDate timestamp, ToDate timestamp, StockAsOn timestamp, StockPointId int)
    RETURNS TABLE (ItemId citext, Barcode citext, ItemName citext, Division citext, Section citext,
                   Department citext, StockPointId int, StockPointName citext, SaleQty numeric,
                   SaleAmt numeric, StockQty numeric, StockAmt numeric)
    LANGUAGE sql STABLE AS $$
    SELECT s.ItemId, i.Barcode, i.ItemName, dv.Division, sc.Section, dp.Department, s.StockPointId, p.StockPointName,
           -sum(CASE WHEN s.StockType = 'POS' AND s.EntryDocDate::date BETWEEN $1::date AND $2::date THEN s.Qty ELSE 0 END),
           -sum(CASE WHEN s.StockType = 'POS' AND s.EntryDocDate::date BETWEEN $1::date AND $2::date THEN s.Amount ELSE 0 END),
           sum(CASE WHEN s.EntryDocDate::date <= $3::date THEN s.Qty ELSE 0 END),
           sum(CASE WHEN s.EntryDocDate::date <= $3::date THEN s.Amount ELSE 0 END)
      FROM Stock s
      LEFT JOIN Item i ON i.Id = s.ItemId
      LEFT JOIN v_Division dv ON dv.DivisionId = i.DivisionId
      LEFT JOIN v_Section sc ON sc.SectionId = i.SectionId
      LEFT JOIN v_Department dp ON dp.DepartmentId = i.DepartmentId
      LEFT JOIN StockPoint p ON p.Id = s.StockPointId
     WHERE $4 = 0 OR s.StockPointId = $4
     GROUP BY s.ItemId, i.Barcode, i.ItemName, dv.Division, sc.Section, dp.Department, s.StockPointId, p.StockPointName;
$$;

-- Barcode history: the stock ledger rows of the item of a barcode, in one stock point or all (NULL),
-- oldest first, with the running balance.
CREATE FUNCTION sfp_BarcodeHistory(Barcode citext, StockPointId int)
    RETURNS TABLE (ItemId citext, Barcode citext, ItemName citext, StockPointId int, StockPointName citext,
                   StockType citext, SubStockType citext, EntryDocNo citext, EntryDocDate timestamp,
                   Qty numeric, Rate numeric, Amount numeric, Balance numeric)
    LANGUAGE sql STABLE AS $$
    SELECT s.ItemId, i.Barcode, i.ItemName, s.StockPointId, p.StockPointName, s.StockType, s.SubStockType,
           s.EntryDocNo, s.EntryDocDate, s.Qty, s.Rate, s.Amount,
           sum(s.Qty) OVER (PARTITION BY s.StockPointId ORDER BY s.EntryDocDate, s.Id)
      FROM Stock s
      LEFT JOIN Item i ON i.Id = s.ItemId
      LEFT JOIN StockPoint p ON p.Id = s.StockPointId
     WHERE i.Barcode = $1 AND ($2 IS NULL OR s.StockPointId = $2)
     ORDER BY s.EntryDocDate, s.Id;
$$;

-- Customer outstanding statement: the credit notes issued to the customer (what the store owes
-- the customer) between the dates. First result: an opening row (the balance of the credit notes
-- issued before the range), then each credit note with its adjustments; second result: the credit
-- notes of the range not yet fully adjusted.
CREATE FUNCTION spGetCustomerOutStanding(STARTDATE timestamp, ENDDATE timestamp, CUSTOMERID citext)
    RETURNS SETOF refcursor LANGUAGE plpgsql AS $$
DECLARE
    adjusted refcursor := 'adjusted';
    unadjusted refcursor := 'unadjusted';
BEGIN
    OPEN adjusted FOR
        SELECT 'Opening'::citext AS EntryType, NULL::citext AS CNNo, $1 AS CNDate, NULL::int AS CashierId,
               NULL::int AS TerminalId, sum(c.Amount) AS Amount, sum(c.CNRAdjAmount) AS AdjustedAmount,
               sum(c.Amount - c.CNRAdjAmount) AS Balance, NULL::citext AS Remarks
          FROM POSBillCN c
         WHERE c.CustomerId = $3 AND c.CNDate::date < $1::date
        UNION ALL
        SELECT 'CreditNote', c.CNNo, c.CNDate, NULL, c.TerminalId, c.Amount, c.CNRAdjAmount,
               c.Amount - c.CNRAdjAmount, c.Remarks
          FROM POSBillCN c
         WHERE c.CustomerId = $3 AND c.CNDate::date BETWEEN $1::date AND $2::date;
    RETURN NEXT adjusted;
    OPEN unadjusted FOR
        SELECT c.CNNo, c.CNDate, c.TerminalId, c.Amount, c.CNRAdjAmount AS AdjustedAmount,
               c.Amount - c.CNRAdjAmount AS Balance, c.Remarks
          FROM POSBillCN c
         WHERE c.CustomerId = $3 AND c.CNDate::date BETWEEN $1::date AND $2::date AND c.Amount > c.CNRAdjAmount;
    RETURN NEXT unadjusted;
END;
$$;
