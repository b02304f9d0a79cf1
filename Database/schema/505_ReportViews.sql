-- The views that the document print services of part 076 (IXLEDEX.Reporting) read,
-- over the documents' own views: goods return, stock point transfer, packet, petty cash,
-- gift voucher bill, deposit/refund bill, and the items/groups/charges they list.

CREATE VIEW v_Report_Item AS SELECT i.* FROM v_Item i;
CREATE VIEW v_Report_ItemGroup AS
    SELECT a.Id AS ArticleId, a.ArticleName AS Article, dp.Id AS DepartmentId, dp.DepartmentName AS Department,
           sc.Id AS SectionId, sc.SectionName AS Section, dv.Id AS DivisionId, dv.DivisionName AS Division
      FROM Article a
      LEFT JOIN Department dp ON dp.Id = a.DepartmentId
      LEFT JOIN Section sc ON sc.Id = dp.SectionId
      LEFT JOIN Division dv ON dv.Id = sc.DivisionId;
CREATE VIEW v_Report_Charge AS SELECT c.* FROM v_Charge c;

-- Goods return: its items carry the source of the packet they were packed in.
CREATE VIEW v_Report_GRTDoc AS SELECT d.* FROM v_GRTDoc d;
CREATE VIEW v_Report_GRTItem AS
    SELECT i.*, p.StoreReplnSourceId AS Packet_StoreReplnSourceId
      FROM v_GRTItem i LEFT JOIN PacketDoc p ON p.Id = i.PacketDocId;
CREATE VIEW v_Report_GRTCharge AS SELECT c.* FROM v_GRTCharge c;
CREATE VIEW v_Report_GRTChargeItem AS SELECT c.* FROM v_GRTChargeItem c;
-- The document's taxes by charge, and by GST component.
CREATE VIEW v_Report_GrtTax AS
    SELECT c.GRTDocId, c.ChargeId, c.ChargeName, c.Factor, sum(c.ChargeAppAmt) AS TaxableAmt, sum(c.ChargeAmt) AS TaxAmt
      FROM v_GRTChargeItem c WHERE c.IsTax = 1
     GROUP BY c.GRTDocId, c.ChargeId, c.ChargeName, c.Factor;
CREATE VIEW v_Report_GRTGSTChargeSummary AS
    SELECT c.GRTDocId, c.GSTComponent, c.Factor, sum(c.ChargeAppAmt) AS TaxableAmt, sum(c.ChargeAmt) AS ChargeAmt
      FROM v_GRTChargeItem c WHERE c.IsTax = 1
     GROUP BY c.GRTDocId, c.GSTComponent, c.Factor;

CREATE VIEW v_Report_STFDoc AS SELECT d.*, d.DocNo AS TransferNo, d.DocDate AS TransferDate FROM v_STFDoc d;
CREATE VIEW v_Report_STFItem AS SELECT i.* FROM v_STFItem i;

CREATE VIEW v_Report_PacketDoc AS SELECT d.* FROM v_PacketDoc d;
CREATE VIEW v_Report_PacketItem AS SELECT i.* FROM v_PacketItem i;

CREATE VIEW v_Report_PTCBill AS SELECT b.* FROM v_PTCBill b;

CREATE VIEW v_Report_POSGVBill AS SELECT b.* FROM v_POSGVBill b;
CREATE VIEW v_Report_POSGVBillDetail AS SELECT d.* FROM v_POSGVBillDetail d;
CREATE VIEW v_Report_POSGVBillMOP AS SELECT m.* FROM v_POSGVBillMOP m;

CREATE VIEW v_Report_POSDepRefBill AS SELECT b.* FROM v_POSDepRefBill b;
CREATE VIEW v_Report_POSDepRefBillMOP AS SELECT m.* FROM v_POSDepRefBillMOP m;

-- POS documents: a bill's lines and tenders, a void bill, a POS order with its deposits, a
-- delivery slip and its void.
CREATE VIEW v_Report_POSBillItem AS SELECT i.* FROM v_POSBillItem i;
CREATE VIEW v_Report_POSBillMOP AS SELECT m.* FROM v_POSBillMOP m;
CREATE VIEW v_Report_POSVoidBill AS
    SELECT v.*, v.POSBillVoidId AS POSVoidBillId, t.TerminalName
      FROM POSBillVoid v LEFT JOIN Terminal t ON t.Id = v.TerminalId;
CREATE VIEW v_Report_POSBillItemVoid AS SELECT i.* FROM POSBillItemVoid i;
CREATE VIEW v_Report_POSOrder AS SELECT o.* FROM v_POSOrder o;
CREATE VIEW v_Report_POSOrderItem AS SELECT i.* FROM v_POSOrderItem i;
CREATE VIEW v_Report_POSOrder_Deposit AS
    SELECT b.* FROM v_POSDepRefBill b WHERE b.POSOrderId IS NOT NULL;
CREATE VIEW v_Report_DeliverySlip AS SELECT s.* FROM v_DeliverySlip s;
CREATE VIEW v_Report_DeliverySlipItem AS SELECT i.* FROM v_DeliverySlipItem i;
CREATE VIEW v_Report_DeliverySlipVoid AS SELECT s.*, s.Id AS DeliverySlipVoidId FROM DeliverySlipVoid s;
CREATE VIEW v_Report_DeliverySlipItemVoid AS SELECT i.* FROM DeliverySlipItemVoid i;

-- A delivery slip's result sets, in the order the data access maps them (items, items, item
-- groups, stock point, sales persons, till, customer, distinct sales persons).
CREATE FUNCTION spGetDeliverySlipReportData(DeliverySlipId int, StockPointId int, TerminalId int, CustomerId citext)
    RETURNS SETOF refcursor LANGUAGE plpgsql AS $$
DECLARE
    c refcursor;
BEGIN
    c := 'rs0';
    OPEN c FOR SELECT i.* FROM v_Report_DeliverySlipItem i WHERE i.DeliverySlipId = $1 ORDER BY i.SerialNo;
    RETURN NEXT c;
    c := 'rs1';
    OPEN c FOR SELECT i.* FROM v_Report_Item i WHERE i.ItemId IN (SELECT d.ItemId FROM DeliverySlipItem d WHERE d.DeliverySlipId = $1);
    RETURN NEXT c;
    c := 'rs2';
    OPEN c FOR SELECT DISTINCT g.* FROM v_Report_ItemGroup g
                WHERE g.ArticleId IN (SELECT i.ArticleId FROM Item i JOIN DeliverySlipItem d ON d.ItemId = i.Id WHERE d.DeliverySlipId = $1);
    RETURN NEXT c;
    c := 'rs3';
    OPEN c FOR SELECT p.* FROM v_StockPoint p WHERE p.StockPointId = $2;
    RETURN NEXT c;
    c := 'rs4';
    OPEN c FOR SELECT s.* FROM v_SalesPerson s WHERE s.SalesPersonId IN (SELECT d.SalesPersonId FROM DeliverySlipItem d WHERE d.DeliverySlipId = $1);
    RETURN NEXT c;
    c := 'rs5';
    OPEN c FOR SELECT t.* FROM v_Terminal t WHERE t.TerminalId = $3;
    RETURN NEXT c;
    c := 'rs6';
    OPEN c FOR SELECT cu.* FROM v_Customer cu WHERE cu.CustomerId = $4;
    RETURN NEXT c;
    c := 'rs7';
    OPEN c FOR SELECT DISTINCT d.SalesPersonId FROM DeliverySlipItem d WHERE d.DeliverySlipId = $1 AND d.SalesPersonId IS NOT NULL;
    RETURN NEXT c;
END $$;
