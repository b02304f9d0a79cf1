-- Analytics (115 Common.PivotLayout.UI over 123 and 109's AnalysisReportDataAccess) and Report
-- Layouts (083): the lists' configurations, and for each analytics category (the Back Office's
-- Sale, Stock and POS buttons) a pivot report type over a view with a ReportDate, with one plain
-- layout, as the head office sends them.

-- The analytics read the store's name as Name (123's PivotLayoutDataAccess.GetStore).
ALTER TABLE Store ADD COLUMN Name citext GENERATED ALWAYS AS (StoreName) STORED;

-- Sales of items: the POS bills' stock ledger rows (sold quantity and amount positive).
CREATE VIEW v_AnalyticsSale AS
    SELECT s.EntryDocDate::date AS ReportDate, s.EntryDocNo AS BillNo, p.StockPointName, i.Barcode, i.ItemName,
           dv.Division, sc.Section, dp.Department, -s.Qty AS SaleQty, -s.Amount AS SaleAmt
      FROM Stock s
      LEFT JOIN StockPoint p ON p.Id = s.StockPointId
      LEFT JOIN Item i ON i.Id = s.ItemId
      LEFT JOIN v_Division dv ON dv.DivisionId = i.DivisionId
      LEFT JOIN v_Section sc ON sc.SectionId = i.SectionId
      LEFT JOIN v_Department dp ON dp.DepartmentId = i.DepartmentId
     WHERE s.StockType = 'POS';

-- Stock movements: every stock ledger row by document kind.
CREATE VIEW v_AnalyticsStock AS
    SELECT s.EntryDocDate::date AS ReportDate, s.StockType, s.EntryDocNo AS DocNo, p.StockPointName, i.Barcode,
           i.ItemName, dv.Division, sc.Section, dp.Department, s.Qty, s.Amount
      FROM Stock s
      LEFT JOIN StockPoint p ON p.Id = s.StockPointId
      LEFT JOIN Item i ON i.Id = s.ItemId
      LEFT JOIN v_Division dv ON dv.DivisionId = i.DivisionId
      LEFT JOIN v_Section sc ON sc.SectionId = i.SectionId
      LEFT JOIN v_Department dp ON dp.DepartmentId = i.DepartmentId;

-- The tills' money: each session's entries (opening, pay in / out, drops, bills' payments) by
-- terminal, source and mode of payment.
CREATE VIEW v_AnalyticsPOS AS
    SELECT coalesce(m.EntryDate, s.OpenOn)::date AS ReportDate, t.TerminalName, m.POSSessionId AS SessionId,
           m.Source, m.EntryNo, m.MOPDesc, m.Amount
      FROM BelroZaMOP m
      JOIN POSSession s ON s.Id = m.POSSessionId
      LEFT JOIN Terminal t ON t.Id = s.TerminalId
    UNION ALL
    SELECT coalesce(m.BillDate, s.OpenOn)::date, t.TerminalName, m.POSSessionId, m.PaymentSource,
           coalesce(b.BillNo, g.BillNo, d.BillNo), m.MOPDesc, m.BaseAmt
      FROM POSBillMOP m
      JOIN POSSession s ON s.Id = m.POSSessionId
      LEFT JOIN Terminal t ON t.Id = s.TerminalId
      LEFT JOIN POSBill b ON b.Id = m.POSBillId AND m.PaymentSource = 'POSBill'
      LEFT JOIN POSGVBill g ON g.Id = m.POSBillId AND m.PaymentSource = 'POSGVBill'
      LEFT JOIN POSDepRefBill d ON d.Id = m.POSBillId AND m.PaymentSource = 'POSDepRefBill';

-- The report type's filter codes (comma separated: I item, S site), which the parameter screen reads.
ALTER TABLE PivotReportType ADD COLUMN Filter citext;
DROP VIEW v_PivotReportType;
CREATE VIEW v_PivotReportType AS
    SELECT t.*, t.Id AS PivotReportTypeId FROM PivotReportType t;

INSERT INTO PivotReportType (ReportType, Category, SubCategory, SourceType, SourceName, DisplayName) VALUES
    ('SaleAnalysis', 'Sale', 'SaleAnalysis', 'V', 'v_AnalyticsSale', 'Sale Analysis'),
    ('StockAnalysis', 'Stock', 'StockAnalysis', 'V', 'v_AnalyticsStock', 'Stock Analysis'),
    ('POSAnalysis', 'POS', 'POSAnalysis', 'V', 'v_AnalyticsPOS', 'POS Analysis');
-- Each layout's fields (rows and the figure summed), in the pivot grid stand-in's layout XML.
INSERT INTO PivotReportLayout (ReportType, LayoutName, LayoutOwner, PageOrientation, PageSize, ShowGraph, LastModifiedOn, LayoutData) VALUES
    ('SaleAnalysis', 'Sale by Item', 'HO', 'Landscape', 'A4', false, TIMESTAMP '2026-01-01',
     '<PivotLayout><Field Name="fItemName" FieldName="ItemName" Caption="Item" Area="RowArea" AreaIndex="0" /><Field Name="fSaleQty" FieldName="SaleQty" Caption="Quantity" Area="DataArea" AreaIndex="0" /><Field Name="fSaleAmt" FieldName="SaleAmt" Caption="Amount" Area="DataArea" AreaIndex="1" /></PivotLayout>'),
    ('StockAnalysis', 'Stock Movement', 'HO', 'Landscape', 'A4', false, TIMESTAMP '2026-01-01',
     '<PivotLayout><Field Name="fStockType" FieldName="StockType" Caption="Document" Area="RowArea" AreaIndex="0" /><Field Name="fQty" FieldName="Qty" Caption="Quantity" Area="DataArea" AreaIndex="0" /><Field Name="fAmount" FieldName="Amount" Caption="Amount" Area="DataArea" AreaIndex="1" /></PivotLayout>'),
    ('POSAnalysis', 'Till Collection', 'HO', 'Landscape', 'A4', false, TIMESTAMP '2026-01-01',
     '<PivotLayout><Field Name="fSource" FieldName="Source" Caption="Source" Area="RowArea" AreaIndex="0" /><Field Name="fMOPDesc" FieldName="MOPDesc" Caption="Mode of payment" Area="ColumnArea" AreaIndex="0" /><Field Name="fAmount" FieldName="Amount" Caption="Amount" Area="DataArea" AreaIndex="0" /></PivotLayout>');

INSERT INTO MDList (ListShortCode, ListName, ViewName) VALUES ('PivotLayoutList', 'Analytic Layouts', 'v_PivotReportLayout');
INSERT INTO MDListDetail (MDListId, FieldName, DisplayName, DataType, DisplayOrder, AllowDisplay, Mandatory, ShowCheckbox, SortSequence, Width)
    SELECT l.Id, v.* FROM MDList l, (VALUES
        ('PivotReportLayoutId', 'Layout Id', 'int', 0, 0, 1, 0, NULL, 0),
        ('LayoutName', 'Layout', 'varchar', 1, 1, 0, 0, 1, 35),
        ('DisplayName', 'Report', 'varchar', 2, 1, 0, 0, NULL, 30),
        ('SubCategory', 'Sub Category', 'varchar', 3, 1, 1, 0, NULL, 20),
        ('LayoutOwner', 'Owner', 'varchar', 4, 1, 0, 0, NULL, 10),
        ('LastModifiedOn', 'Last Modified On', 'datetime', 5, 1, 0, 0, NULL, 20)
    ) AS v (FieldName, DisplayName, DataType, DisplayOrder, AllowDisplay, Mandatory, ShowCheckbox, SortSequence, Width)
    WHERE l.ListShortCode = 'PivotLayoutList';

INSERT INTO MDList (ListShortCode, ListName, ViewName) VALUES ('ReportLayoutList', 'Report Layouts', 'v_ReportLayout');
INSERT INTO MDListDetail (MDListId, FieldName, DisplayName, DataType, DisplayOrder, AllowDisplay, Mandatory, ShowCheckbox, SortSequence, Width)
    SELECT l.Id, v.* FROM MDList l, (VALUES
        ('LayoutId', 'Layout Id', 'int', 0, 0, 1, 0, NULL, 0),
        ('LayoutName', 'Layout', 'varchar', 1, 1, 0, 0, 1, 35),
        ('Category', 'Category', 'varchar', 2, 1, 0, 0, NULL, 20),
        ('PrintingMode', 'Printing Mode', 'varchar', 3, 1, 0, 0, NULL, 12),
        ('LayoutOwner', 'Owner', 'varchar', 4, 1, 0, 0, NULL, 10),
        ('LastModifiedOn', 'Last Modified On', 'datetime', 5, 1, 0, 0, NULL, 20)
    ) AS v (FieldName, DisplayName, DataType, DisplayOrder, AllowDisplay, Mandatory, ShowCheckbox, SortSequence, Width)
    WHERE l.ListShortCode = 'ReportLayoutList';

-- The report header and footer of the Back Office reports (category '' as 076 asks for it).
INSERT INTO ReportHeaderFooter (Category, Header1, Footer1, Header2, Footer2) VALUES
    ('', 'TORDARIX POS', 'Thank you', NULL, NULL);
