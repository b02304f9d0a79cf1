-- issue 18: the plainest invoice layout for the POS bill: a graphics layout (printing version 2.0, the
-- report manager's path) whose data is a zip of one layout file, POSInvoice.repx, empty: the report
-- stand-in prints the bill's data as text whatever the file holds. Program.Main extracts it into the
-- report layout folder; seed.sql assigns it to this machine's till (TerminalReport, category Invoice).
INSERT INTO ReportLayout (LayoutName, Category, PrintingMode, LayoutOwner, PrintingVersion, Extinct, CreatedOn, LastModifiedOn)
VALUES ('POSInvoice', 'Invoice', 'G', 'Store', '2.0', 0, localtimestamp(0), localtimestamp(0));
INSERT INTO ReportLayoutData (LayoutId, LayoutData)
    SELECT Id, decode('504b03041400000000000000215c0000000000000000000000000f000000504f53496e766f6963652e72657078504b010214031400000000000000215c0000000000000000000000000f0000000000000000000000800100000000504f53496e766f6963652e72657078504b050600000000010001003d0000002d0000000000', 'hex') FROM ReportLayout WHERE LayoutName = 'POSInvoice';
