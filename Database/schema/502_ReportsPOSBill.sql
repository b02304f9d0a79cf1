-- Back Office reports over the POS bills (POSBill, POSBillItem, POSBillMOP of 480/444) and the
-- other bills of the till (gift voucher bills, petty cash bills, POS orders). Void, held, deposit /
-- refund bills and delivery slip voids are written by no part of this build (their screens are
-- out), so their report views list none.

-- One row per bill line with the item's tree, for the day-wise and tree reports.
CREATE VIEW v_ReportBillLine AS
    SELECT b.Id AS POSBillId, b.BillNo, b.BillDate, b.POSSessionId, b.TerminalId, b.CreatedById AS CashierId,
           bi.ItemId, i.Barcode, i.ItemName, i.UOM, i.DivisionId, i.SectionId, i.DepartmentId,
           dv.Division, sc.Section, dp.Department,
           coalesce(bi.Qty, 0) AS Qty, coalesce(bi.RtQty, 0) AS RtQty,
           coalesce(bi.Qty, 0) - coalesce(bi.RtQty, 0) AS NetQty,
           coalesce(bi.NetAmt, 0) AS NetAmt, coalesce(bi.DiscountAmt, 0) AS DiscountAmt,
           coalesce(bi.TaxAmt, 0) AS TaxAmt, coalesce(bi.TaxableAmt, 0) AS TaxableAmt,
           bi.TaxDescription, coalesce(bi.TaxPercent, 0) AS TaxPercent
      FROM POSBillItem bi
      JOIN POSBill b ON b.Id = bi.POSBillId
      LEFT JOIN Item i ON i.Id = bi.ItemId
      LEFT JOIN v_Division dv ON dv.DivisionId = i.DivisionId
      LEFT JOIN v_Section sc ON sc.SectionId = i.SectionId
      LEFT JOIN v_Department dp ON dp.DepartmentId = i.DepartmentId;

-- Sale tree: quantity and net sale by division, section and department and day.
CREATE VIEW v_SaleTree AS
    SELECT l.BillDate::date AS SaleDate, l.Division, l.Section, l.Department, l.DivisionId, l.SectionId,
           l.DepartmentId, l.NetQty AS qty, l.NetAmt AS NetSale
      FROM v_ReportBillLine l;

-- Bill register: the bills with their cashier and terminal; their lines; their payments.
CREATE VIEW v_BillRegister AS
    SELECT b.Id AS POSBillId, b.BillNo, b.BillDate::date AS BillDate, b.BillDate AS BillTime, b.TerminalId,
           t.TerminalName, b.CreatedById AS CashierId, u.UserName AS CashierName, b.CustomerId,
           b.GrossAmt, b.DiscountAmt, b.ChargeAmt, b.RoundOff, b.NetAmt, b.NetPayable, b.ExTaxAmt
      FROM POSBill b
      LEFT JOIN Terminal t ON t.Id = b.TerminalId
      LEFT JOIN AppUser u ON u.Id = b.CreatedById;
CREATE VIEW v_BillRegisterDetail AS
    SELECT l.POSBillId, l.BillNo, l.Barcode, l.ItemName, l.Qty, l.RtQty, l.NetQty, l.DiscountAmt, l.TaxAmt, l.NetAmt
      FROM v_ReportBillLine l;
CREATE VIEW v_BillRegisterPaymentDetail AS
    SELECT m.POSBillId, m.MOPDesc, m.MOPType, m.BaseTender, m.BaseBalance, m.BaseAmt
      FROM POSBillMOP m WHERE m.PaymentSource = 'POSBill';

-- Store performance by day (with its week, month and quarter): net sale, bills (memos), units.
CREATE VIEW v_StorePerformance AS
    SELECT d.BillDate, d.NetAmt, d.NoOfMemo, d.NoOfMemo AS FootFall, 100::numeric AS Conversionperc,
           d.NoOfItem / nullif(d.NoOfMemo, 0) AS BasketSize, d.NetAmt / nullif(d.NoOfMemo, 0) AS TicketSize,
           0::numeric AS SalePerSqFt, d.NoOfItem / nullif(d.NoOfMemo, 0) AS UnitPerMemo, 0::numeric AS SQFTSize,
           d.NoOfItem, extract(week FROM d.BillDate)::int AS week, extract(month FROM d.BillDate)::int AS Month,
           extract(quarter FROM d.BillDate)::int AS Quater
      FROM (SELECT b.BillDate::date AS BillDate, sum(coalesce(b.NetPayable, 0)) AS NetAmt, count(*)::numeric AS NoOfMemo,
                   sum((SELECT coalesce(sum(bi.Qty), 0) FROM POSBillItem bi WHERE bi.POSBillId = b.Id)) AS NoOfItem
              FROM POSBill b GROUP BY b.BillDate::date) d;

-- Tax by bill day and tax (tax summary, daily summary).
CREATE VIEW v_DayWiseTaxSummary AS
    SELECT l.BillDate::date AS BillDate, l.TaxDescription, l.TaxPercent, sum(l.TaxableAmt) AS TaxableAmt,
           sum(l.TaxAmt) AS TaxAmt, sum(l.NetAmt) AS NetAmt
      FROM v_ReportBillLine l
     GROUP BY l.BillDate::date, l.TaxDescription, l.TaxPercent;
CREATE VIEW v_BillWiseTaxSummary AS
    SELECT l.POSBillId, l.BillNo, l.BillDate, l.TaxDescription, l.TaxPercent, sum(l.TaxableAmt) AS TaxableAmt,
           sum(l.TaxAmt) AS TaxAmt
      FROM v_ReportBillLine l
     GROUP BY l.POSBillId, l.BillNo, l.BillDate, l.TaxDescription, l.TaxPercent;

-- Daily summary: the day's bills.
CREATE VIEW v_DayWiseBillStatistics AS
    SELECT b.BillDate::date AS CalendarDate, count(*) AS NoOfBills, sum(coalesce(b.SaleAmt, 0)) AS SaleAmt,
           sum(coalesce(b.ReturnAmt, 0)) AS ReturnAmt, sum(coalesce(b.DiscountAmt, 0)) AS DiscountAmt,
           sum(coalesce(b.ChargeAmt, 0)) AS ChargeAmt, sum(coalesce(b.RoundOff, 0)) AS RoundOff,
           sum(coalesce(b.NetPayable, 0)) AS NetPayable,
           sum((SELECT coalesce(sum(bi.Qty), 0) FROM POSBillItem bi WHERE bi.POSBillId = b.Id)) AS NoOfItemsSold
      FROM POSBill b GROUP BY b.BillDate::date;
CREATE VIEW v_DayWiseCollectionSummary AS
    SELECT m.BillDate::date AS CalendarDate, m.MOPDesc, m.MOPType, m.DisplayOrder, sum(m.BaseAmt) AS Amount,
           count(*) AS NoOfTenders
      FROM POSBillMOP m WHERE m.PaymentSource = 'POSBill'
     GROUP BY m.BillDate::date, m.MOPDesc, m.MOPType, m.DisplayOrder;
CREATE VIEW v_DayWiseBillCollection AS
    SELECT m.BillDate::date AS BillDate, m.MOPDesc AS Particulars, sum(m.BaseAmt) AS Amount
      FROM POSBillMOP m WHERE m.PaymentSource = 'POSBill'
     GROUP BY m.BillDate::date, m.MOPDesc;
CREATE VIEW v_DayWiseUOMWiseDetail AS
    SELECT l.BillDate::date AS BillDate, coalesce(l.UOM, '') AS UOM, l.Qty AS SaleQty, l.RtQty AS ReturnQty, l.NetQty
      FROM v_ReportBillLine l;
CREATE VIEW v_DayWiseCashierBillSummary AS
    SELECT b.BillDate::date AS CalendarDate, b.CreatedById AS CashierId, u.UserName AS CashierName, b.POSSessionId,
           count(*) AS NoOfBills, sum(coalesce(b.NetPayable, 0)) AS NetPayable
      FROM POSBill b LEFT JOIN AppUser u ON u.Id = b.CreatedById
     GROUP BY b.BillDate::date, b.CreatedById, u.UserName, b.POSSessionId;
CREATE VIEW v_DayWiseDiscountedBills AS
    SELECT b.BillDate::date AS BillDate, b.BillNo, b.GrossAmt, b.DiscountAmt, b.NetPayable
      FROM POSBill b WHERE coalesce(b.DiscountAmt, 0) <> 0;
CREATE VIEW v_DayWiseDuplicateBills AS
    SELECT b.BillDate::date AS BillDate, b.BillNo, b.NoOfPrints, b.NetPayable FROM POSBill b WHERE coalesce(b.NoOfPrints, 0) > 1;
CREATE VIEW v_DayWiseDiscountSummary AS
    SELECT b.BillDate::date AS BillDate, coalesce(sum(b.IDiscountAmt), 0) AS ItemDiscount,
           coalesce(sum(b.MDiscountAmt), 0) AS ManualDiscount, coalesce(sum(b.LPDiscountAmt), 0) AS LoyaltyDiscount,
           coalesce(sum(b.PromoAmt), 0) AS PromoAmt
      FROM POSBill b GROUP BY b.BillDate::date;
-- Discounts given, by kind: I item, M bill (manual), L loyalty.
CREATE VIEW v_DayWiseDiscountDetail AS
    SELECT b.BillDate::date AS BillDate, 'I'::citext AS Type, b.BillNo, bi.IDiscountDesc AS DiscountDesc, bi.IDiscountAmt AS Amount
      FROM POSBillItem bi JOIN POSBill b ON b.Id = bi.POSBillId WHERE coalesce(bi.IDiscountAmt, 0) <> 0
    UNION ALL
    SELECT b.BillDate::date, 'M', b.BillNo, b.MDiscountDesc, b.MDiscountAmt FROM POSBill b WHERE coalesce(b.MDiscountAmt, 0) <> 0
    UNION ALL
    SELECT b.BillDate::date, 'L', b.BillNo, b.LPDiscountBenefit, b.LPDiscountAmt FROM POSBill b WHERE coalesce(b.LPDiscountAmt, 0) <> 0;
-- Sale by hour of the day.
CREATE VIEW v_DayWiseSaleOverTime AS
    SELECT b.BillDate::date AS CalendarDate, extract(hour FROM b.BillDate)::int AS SaleHour, count(*) AS NoOfBills,
           sum(coalesce(b.NetPayable, 0)) AS NetPayable
      FROM POSBill b GROUP BY b.BillDate::date, extract(hour FROM b.BillDate);
-- Credit notes issued and received in bills; debit notes (none written in this build).
CREATE VIEW v_DayWiseCreditNoteSummary AS
    SELECT 'Issued'::citext AS CNType, c.CNDate AS IssueBillDate, NULL::timestamp AS ReceivedBillDate, c.CNNo,
           c.CNIBillNo AS BillNo, c.Amount
      FROM POSBillCN c
    UNION ALL
    SELECT 'Received', c.CNDate, a.CNRDate, c.CNNo, a.CNRBillNo, a.CNRAmount
      FROM POSBillCNAdj a JOIN POSBillCN c ON c.Id = a.POSBillCNId;
CREATE VIEW v_DayWiseDebitNoteSummary AS
    SELECT ''::citext AS DNType, NULL::timestamp AS IssueBillDate, NULL::timestamp AS AdjustedBillDate,
           ''::citext AS DNNo, 0::numeric AS Amount WHERE false;

-- The other bills of the day: gift voucher, petty cash, POS orders.
CREATE VIEW v_DayWiseGVBillSummary AS
    SELECT g.BillDate::date AS CalendarDate, count(*) AS NoOfBills, sum(g.NetAmt) AS NetAmt
      FROM POSGVBill g GROUP BY g.BillDate::date;
CREATE VIEW v_DayWiseGVBillCollection AS
    SELECT m.BillDate::date AS BillDate, m.MOPDesc AS Particulars, sum(m.BaseAmt) AS Amount
      FROM POSBillMOP m WHERE m.PaymentSource = 'POSGVBill'
     GROUP BY m.BillDate::date, m.MOPDesc;
CREATE VIEW v_DayWiseDuplicateGVBills AS
    SELECT g.BillDate::date AS BillDate, g.BillNo, g.NoOfPrints, g.NetAmt FROM POSGVBill g WHERE g.NoOfPrints > 1;
CREATE VIEW v_DayWisePTCBillSummary AS
    SELECT p.BillDate::date AS CalendarDate, count(*) AS NoOfBills, sum(p.Amount) AS Amount
      FROM PTCBill p GROUP BY p.BillDate::date;
CREATE VIEW v_DayWiseDuplicatePTCBills AS
    SELECT p.BillDate::date AS BillDate, p.BillNo, p.NoOfPrints, p.Amount FROM PTCBill p WHERE p.NoOfPrints > 1;
CREATE VIEW v_DayWisePOSOrder AS
    SELECT o.OrderDate::date AS CalendarDate, o.OrderNo, o.CustomerId, o.Status, o.MinDeposit FROM POSOrder o;
CREATE VIEW v_DayWisePOSOrderSummary AS
    SELECT o.OrderDate::date AS CalendarDate, count(*) AS NoOfOrders, sum(o.MinDeposit) AS MinDeposit
      FROM POSOrder o GROUP BY o.OrderDate::date;
-- Online sales (none at this store's tills).
CREATE VIEW v_DayWiseOnlineSaleSummary AS
    SELECT b.BillDate::date AS CalendarDate, 0 AS NoOfBills, 0::numeric AS NetPayable FROM POSBill b WHERE false;
CREATE VIEW v_DayWiseOnlineSaleDetails AS
    SELECT b.BillDate::date AS CalendarDate, b.BillNo, b.NetPayable FROM POSBill b WHERE false;

-- A voided bill (InvoiceModel.VoidBill moves the bill into POSBillVoid) with its terminal.
CREATE VIEW v_POSBillVoid AS
    SELECT v.*, t.TerminalName FROM POSBillVoid v LEFT JOIN Terminal t ON t.Id = v.TerminalId;
-- Bills no part of this build writes: held, delivery slip voids.
CREATE VIEW v_POSBillHold AS
    SELECT b.Id AS POSBillHoldId, b.BillNo, b.BillDate AS HeldBillDate, b.TerminalId, NULL::citext AS TerminalName,
           b.NetPayable, 0::numeric AS NetQty
      FROM POSBill b WHERE false;
CREATE VIEW v_DayWiseVoidBillCollection AS
    SELECT b.BillDate, ''::citext AS Particulars, 0::numeric AS Amount FROM POSBill b WHERE false;
CREATE VIEW v_DayWiseVoidDepRefBillCollection AS SELECT * FROM v_DayWiseVoidBillCollection;
CREATE VIEW v_DayWiseDepRefBillCollection AS SELECT * FROM v_DayWiseVoidBillCollection;
-- Deposit / refund bills (499).
CREATE VIEW v_DayWiseDepRefBillSummary AS
    SELECT v.BillDate::date AS CalendarDate, count(*)::int AS NoOfBills, sum(v.Amount) AS Amount
      FROM v_POSDepRefBill v GROUP BY v.BillDate::date;
CREATE VIEW v_DayWiseDuplicateDepRefBills AS
    SELECT v.BillDate, v.BillNo, v.NoOfPrints, v.Amount FROM v_POSDepRefBill v WHERE v.NoOfPrints > 1;
CREATE VIEW v_DaywiseDeliverySlipSummary AS
    SELECT d.SlipDate, d.SlipNo, d.NetQty, d.NoOfPrints FROM DeliverySlip d;
CREATE VIEW v_DaywiseDeliverySlipVoidSummary AS
    SELECT d.SlipDate AS VoidSlipDate, d.SlipNo, d.NetQty FROM DeliverySlip d WHERE false;

-- The day's other bills in one list (GV and petty cash bills).
CREATE FUNCTION sfGetDayWiseOTHStatistics(ForDate timestamp)
    RETURNS TABLE (BillType citext, NoOfBills bigint, Amount numeric) LANGUAGE sql STABLE AS $$
    SELECT 'GVBill'::citext, count(*), coalesce(sum(g.NetAmt), 0) FROM POSGVBill g WHERE g.BillDate::date = $1::date
    UNION ALL
    SELECT 'PTCBill', count(*), coalesce(sum(p.Amount), 0) FROM PTCBill p WHERE p.BillDate::date = $1::date;
$$;
-- The sessions that were open on the day, by terminal.
CREATE FUNCTION sfGetDayWiseTerminalSession(ForDate timestamp)
    RETURNS TABLE (TerminalName citext, POSSessionId int, OpenOn timestamp, OpenBy citext, ClosedOn timestamp,
                   ClosedBy citext, OpeningAmt numeric, ClosingAmt numeric) LANGUAGE sql STABLE AS $$
    SELECT t.TerminalName, s.POSSessionId, s.OpenOn, s.OpenBy, s.ClosedOn, s.ClosedBy, s.OpeningAmt, s.ClosingAmt
      FROM v_POSSession s LEFT JOIN Terminal t ON t.Id = s.TerminalId
     WHERE s.OpenOn::date <= $1::date AND coalesce(s.ClosedOn::date, $1::date) >= $1::date;
$$;
CREATE FUNCTION sfGetDayWiseTerminalBillSummary(ForDate timestamp)
    RETURNS TABLE (TerminalName citext, POSSessionId int, NoOfBills bigint, NetPayable numeric) LANGUAGE sql STABLE AS $$
    SELECT t.TerminalName, b.POSSessionId, count(*), coalesce(sum(b.NetPayable), 0)
      FROM POSBill b LEFT JOIN Terminal t ON t.Id = b.TerminalId
     WHERE b.BillDate::date = $1::date
     GROUP BY t.TerminalName, b.POSSessionId;
$$;
CREATE FUNCTION sfGetDayWiseCashierMOPSummary(ForDate timestamp)
    RETURNS TABLE (CashierName citext, SessionId int, MOPDesc citext, Amount numeric) LANGUAGE sql STABLE AS $$
    SELECT u.UserName, b.POSSessionId, m.MOPDesc, coalesce(sum(m.BaseAmt), 0)
      FROM POSBillMOP m JOIN POSBill b ON b.Id = m.POSBillId AND m.PaymentSource = 'POSBill'
      LEFT JOIN AppUser u ON u.Id = b.CreatedById
     WHERE b.BillDate::date = $1::date
     GROUP BY u.UserName, b.POSSessionId, m.MOPDesc;
$$;

-- Drawer summary: one row per session (Source 'Session', the opening and closing), per pay in /
-- out, per payment drop and per bill, with the figures the report sums.
CREATE VIEW v_DSBillSummaryStatistics AS
    SELECT h.*, d.Source::citext AS Source, d.SourceSubType::citext AS SourceSubType, d.CashierId,
           u.UserName AS CashierName,
           d.NoofBill, d.NoOfItemSold, d.NoOfItemReturned, 0 AS BillWithoutItem, 0 AS BillOnHold,
           0 AS void, 0 AS NoofReprints, 0 AS NoofCreditNoteIssued, 0 AS NoofCreditNoteReceived,
           d.BasicAmt, d.ItemSales, d.ItemReturns, d.Discount, d.NetSale, d.Charge, d.Roundoff, d.NetPayable,
           d.ExTaxAmt, d.Tender, d.Change, 0::numeric AS Refund,
           d.PayIn, d.PayOut, d.PayDrop, 0::numeric AS Receipt, 0::numeric AS Payment
      FROM v_DSSessionHead h
      JOIN (SELECT s.Id AS SessionId, 'Session' AS Source, '' AS SourceSubType, s.OpenById AS CashierId,
                   0 AS NoofBill, 0::numeric AS NoOfItemSold, 0::numeric AS NoOfItemReturned, 0::numeric AS BasicAmt,
                   0::numeric AS ItemSales, 0::numeric AS ItemReturns, 0::numeric AS Discount, 0::numeric AS NetSale,
                   0::numeric AS Charge, 0::numeric AS Roundoff, 0::numeric AS NetPayable, 0::numeric AS ExTaxAmt,
                   0::numeric AS Tender, 0::numeric AS Change,
                   0::numeric AS PayIn, 0::numeric AS PayOut, 0::numeric AS PayDrop
              FROM POSSession s
            UNION ALL
            SELECT b.POSSessionId, 'PayInOut', b.Type, b.CreatedById, 1, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0,
                   CASE WHEN b.Type = 'I' THEN b.Amount ELSE 0 END, CASE WHEN b.Type = 'O' THEN b.Amount ELSE 0 END, 0
              FROM BelroZaInOut b
            UNION ALL
            SELECT p.POSSessionId, 'PayDrop', '', p.CreatedById, 1, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, abs(p.Amount)
              FROM BelroZaDrop p
            UNION ALL
            SELECT b.POSSessionId, 'POSBill', coalesce(b.POSMode, ''), b.CreatedById, 1,
                   (SELECT coalesce(sum(bi.Qty), 0) FROM POSBillItem bi WHERE bi.POSBillId = b.Id),
                   (SELECT coalesce(sum(bi.RtQty), 0) FROM POSBillItem bi WHERE bi.POSBillId = b.Id),
                   coalesce(b.BasicAmt, 0), coalesce(b.SaleAmt, 0), coalesce(b.ReturnAmt, 0), coalesce(b.DiscountAmt, 0),
                   coalesce(b.NetAmt, 0), coalesce(b.ChargeAmt, 0), coalesce(b.RoundOff, 0), coalesce(b.NetPayable, 0),
                   coalesce(b.ExTaxAmt, 0),
                   (SELECT coalesce(sum(m.BaseTender), 0) FROM POSBillMOP m WHERE m.POSBillId = b.Id AND m.PaymentSource = 'POSBill'),
                   (SELECT coalesce(sum(m.BaseBalance), 0) FROM POSBillMOP m WHERE m.POSBillId = b.Id AND m.PaymentSource = 'POSBill'),
                   0, 0, 0
              FROM POSBill b) d ON d.SessionId = h.SessionId
      LEFT JOIN AppUser u ON u.Id = d.CashierId;

-- Discounts given in the session's bills, by kind.
CREATE VIEW v_DSDiscountSummary AS
    SELECT b.POSSessionId AS SessionId, f.FieldName::citext AS FieldName, f.Value
      FROM POSBill b
     CROSS JOIN LATERAL (VALUES ('Item Discount', coalesce(b.IDiscountAmt, 0)), ('Bill Discount', coalesce(b.MDiscountAmt, 0)),
                                ('Loyalty Discount', coalesce(b.LPDiscountAmt, 0)), ('Promotion', coalesce(b.PromoAmt, 0)))
           AS f (FieldName, Value);

-- The session's figures in the order the report lists them.
CREATE VIEW v_DSTenderSummary AS
    SELECT s.SessionId, f.FieldName::citext AS FieldName, f.Value, f.Seq
      FROM (SELECT SessionId, sum(PayIn) AS PayIn, sum(PayOut) AS PayOut, sum(PayDrop) AS PayDrop,
                   sum(NetPayable) AS NetPayable, max(OpeningAmt) AS OpeningAmt, max(ClosingAmt) AS ClosingAmt
              FROM v_DSBillSummaryStatistics GROUP BY SessionId) s
     CROSS JOIN LATERAL (VALUES ('Opening', s.OpeningAmt, 1), ('Sales', s.NetPayable, 2), ('Pay In', s.PayIn, 3),
                                ('Pay Out', s.PayOut, 4), ('Payment Drop', s.PayDrop, 5), ('Closing', s.ClosingAmt, 6))
           AS f (FieldName, Value, Seq);
