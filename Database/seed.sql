-- The program's own database: the first data of a store - its head office, the store, this
-- machine's terminal (psql variable machine, the machine name, set by create.sh), an
-- administrator, the module menus and the policies the start reads. The data version is the
-- psql variable version (create.sh: NPOS_DATA_VERSION); it must equal the program's NPOS.version.

INSERT INTO SysInfo (Version, CP, InstalledVersion, InstalledCP, EnforcedVersion, LastModifiedOn)
VALUES (:'version', '000', :'version', '000', NULL, localtimestamp(0));

INSERT INTO City (CityName, District, State, Country) VALUES ('Pune', 'Pune', 'Maharashtra', 'India');

-- PasswordExpiryDays NULL: passwords do not expire.
INSERT INTO StoreParent (CUID, Name, ShortName, CP, PasswordExpiryDays, IsStrongPassEnforced)
VALUES ('HO000001', 'Head Office', 'HO', '000', NULL, 'No');

-- The store starts operating the day its database is made, as Setup sets it (the pending
-- settlement threshold counts the unsettled days from it).
INSERT INTO Store (CUID, StoreName, ShortName, ParentCUID, ParentName, ModeOfOperation, ModeOfOperationDisplay, OperationStartDate,
                   StartDate, IsFirstSyncDone, PriceType, PriceTypeDisplay, CityId, City, District, State,
                   Country, CountryName, CreatedOn, LastModifiedOn, SiteDocIN)
VALUES ('ST000001', 'Main Store', 'MAIN', 'HO000001', 'Head Office', 'Online', 'Online', CAST(localtimestamp AS date),
        date '2026-01-01', true, 'M', 'MRP', 1, 'Pune', 'Pune', 'Maharashtra', 'India', 'India',
        localtimestamp(0), localtimestamp(0), 'S01');

-- This machine's till, the server of the store.
INSERT INTO Terminal (TerminalName, TerminalInitial, IsActive, IsServer, POSMode, CreatedOn, LastModifiedOn)
VALUES (:'machine', 'T1', 1, 1, 'P', localtimestamp(0), localtimestamp(0));

-- Document numbering schemes of a fresh store (part 035 reads them, part 066 numbers by them).
-- Each scheme numbers one kind of document (MenuName, the names of the scheme screen's menu
-- list) with a prefix of its kind and the financial year ([FY]: 26-27), five digits, starting
-- again every 1 April (ResetType S). Ids 1000000 to 1000002 are the program's own GST series
-- (the numbers a bill or goods return gets beside its own when the store has a SiteDocIN):
-- 1000000 POS bills (InvoiceModel), 1000001 goods returns to a GST-registered party and 1000002
-- the others (GoodReturnModel, which loads both when it is made). The other schemes take ids from
-- the sequence; the till's columns below point at its bill schemes.
INSERT INTO DocScheme (Id, DocSchemeName, PrefixFormat, SuffixFormat, SeqStartFrom, SeqSegmentLength, SeqPaddingChar,
                       ResetType, ResetDay, ResetMonth, SampleNo, MenuName, CreatedOn) VALUES
    (1000000, 'GST Invoice', '[SDI][FY1]', '', 1, 6, '0', 'S', 1, 4, '2627000001', 'POS Bill', localtimestamp(0)),
    (1000001, 'GST Goods Return', '[SDI]R[FY1]', '', 1, 6, '0', 'S', 1, 4, 'R2627000001', 'Goods Return', localtimestamp(0)),
    (1000002, 'Non-GST Goods Return', '[SDI]C[FY1]', '', 1, 6, '0', 'S', 1, 4, 'C2627000001', 'Goods Return', localtimestamp(0));
INSERT INTO DocScheme (DocSchemeName, PrefixFormat, SuffixFormat, SeqStartFrom, SeqSegmentLength, SeqPaddingChar,
                       ResetType, ResetDay, ResetMonth, SampleNo, MenuName, CreatedOn)
SELECT v.Name, v.Prefix || '/[FY]/', '', 1, 5, '0', 'S', 1, 4, v.Prefix || '/26-27/00001', v.MenuName, localtimestamp(0)
  FROM (VALUES
    ('POS Bill', 'B', 'POS Bill'),
    ('Delivery Slip', 'DS', 'Delivery Slip'),
    ('Gift Voucher Bill', 'GV', 'POS GV Bill'),
    ('Deposit Bill', 'DB', 'Deposit Bill'),
    ('Refund Bill', 'RB', 'Refund Bill'),
    ('Petty Cash Bill', 'PC', 'Petty Cash Bill'),
    ('POS Order', 'PO', 'POS Order'),
    ('Pay In / Out', 'PIO', 'POS Payout'),
    ('Payment Drop', 'PD', 'Payment Drop'),
    ('Credit Note', 'CN', 'Credit Note'),
    ('Debit Note', 'DN', 'Debit Note'),
    ('Goods Receive', 'GRC', 'Goods Receive'),
    ('Goods Return', 'GRT', 'Goods Return'),
    ('Stock Point Transfer', 'STF', 'Stock Point Transfer'),
    ('Packet', 'PKT', 'Packet')
  ) AS v (Name, Prefix, MenuName);
-- The till's schemes for the documents it numbers by its own choice (TerminalInfo, the bill
-- models' GetDocScheme); goods receive, return, transfer and packets choose theirs on the screen.
UPDATE Terminal t
   SET DocSchemeId = s.Bill, DeliverySlipDocSchemeId = s.Slip, GVDocSchemeId = s.GV, DepositBillDocSchemeId = s.Deposit,
       RefundBillDocSchemeId = s.Refund, PTCBillDocSchemeId = s.PettyCash, POSOrderDocSchemeId = s.POSOrder,
       PayInOutDocSchemeId = s.PayInOut, PayDropDocSchemeId = s.PayDrop
  FROM (SELECT max(Id) FILTER (WHERE DocSchemeName = 'POS Bill')::text AS Bill,
               max(Id) FILTER (WHERE DocSchemeName = 'Delivery Slip')::text AS Slip,
               max(Id) FILTER (WHERE DocSchemeName = 'Gift Voucher Bill')::text AS GV,
               max(Id) FILTER (WHERE DocSchemeName = 'Deposit Bill')::text AS Deposit,
               max(Id) FILTER (WHERE DocSchemeName = 'Refund Bill')::text AS Refund,
               max(Id) FILTER (WHERE DocSchemeName = 'Petty Cash Bill')::text AS PettyCash,
               max(Id) FILTER (WHERE DocSchemeName = 'POS Order')::text AS POSOrder,
               max(Id) FILTER (WHERE DocSchemeName = 'Pay In / Out')::text AS PayInOut,
               max(Id) FILTER (WHERE DocSchemeName = 'Payment Drop')::text AS PayDrop
          FROM DocScheme) s
 WHERE t.TerminalName = :'machine';

-- Modules (menus rights are given on), all in this one list: the top areas (Admin, BackOffice,
-- POS and the till modes DeliverySlip, CollectionCentre), every ShortCode of the Back Office menu
-- (017 NPOSBackOffice.Designer.cs: the menu strip's Tags and the command bar's UserData) and the
-- modules that the business objects' rights readers ask for (their ModuleShortCode and the
-- literal module names of NPOSModuleRightsReader's callers). IndentLevel and DisplayOrder lay
-- them out as the menus nest, for the role screen. A schema file that adds a module row is
-- overruled here (same short code: this name and place win).
INSERT INTO MDMenu (MenuShortCode, MenuName, IndentLevel, DisplayOrder) VALUES
    ('Admin', 'Administration', 0, 1),
    ('AppUser', 'Users', 1, 2),
    ('SecurityRole', 'Roles', 1, 3),
    ('MasterPolicy', 'Master Policy', 1, 4),
    ('LocalPolicy', 'Role Policies', 1, 5),
    ('AppSettings', 'Settings', 1, 6),
    ('BusinessList', 'Lists', 1, 7),
    ('ServiceConfig', 'Services', 1, 8),
    ('VFDSettings', 'VFD Settings', 1, 9),
    ('ReportLayout', 'Report Layouts', 1, 10),
    ('PivotLayoutManager', 'Pivot Layouts', 1, 11),
    ('GlobalSiteFiltration', 'Global Site Filtration', 1, 12),
    ('Alert', 'Alerts', 1, 13),
    ('About', 'About', 1, 14),
    ('BackOffice', 'Back Office', 0, 20),
    ('HOControl', 'HO Control', 1, 21),
    ('MyStore', 'My Store', 2, 22),
    ('ItemMaster', 'Item Master', 2, 23),
    ('MOP', 'Mode of Payment', 2, 24),
    ('VAT', 'VAT', 2, 25),
    ('Charge', 'Charge', 2, 26),
    ('Discount', 'Discount', 2, 27),
    ('Promotion', 'Promotion', 2, 28),
    ('DocumentNumberingScheme', 'Document Numbering Scheme', 2, 29),
    ('Reason', 'Reason', 2, 30),
    ('ItemPriceManagement', 'Item Price Management', 2, 31),
    ('ItemPrice', 'Item Price', 2, 32),
    ('SMSNotification', 'SMS Notification', 2, 33),
    ('StoreControl', 'Store Control', 1, 40),
    ('Customer', 'Customer', 2, 41),
    ('SalesPerson', 'Sales Person', 2, 42),
    ('StockPoint', 'Stock Point', 2, 43),
    ('Currency', 'Currency', 2, 44),
    ('BarcodePrinting', 'Barcode Printing', 2, 45),
    ('GVRevert', 'Gift Voucher Revert', 2, 46),
    ('POSControl', 'POS Control', 1, 50),
    ('POSSetting', 'POS Setting', 2, 51),
    ('POSBillModification', 'Bill Modification', 2, 52),
    ('POSSessionManager', 'Session Manager', 2, 53),
    ('BelroZaInOut', 'Pay In / Out', 2, 54),
    ('PayDrop', 'Payment Drop', 2, 55),
    ('Transaction', 'Transactions', 1, 60),
    ('GRAdvice', 'Goods Receive Advice', 2, 61),
    ('GRC', 'Goods Receive', 2, 62),
    ('GRTADVICE', 'Goods Return Advice', 2, 63),
    ('Packet', 'Packet', 2, 64),
    ('GRT', 'Goods Return', 2, 65),
    ('Settlement', 'Settlement', 2, 66),
    ('StockTransfer', 'Stock Point Transfer', 2, 67),
    ('StockAudit', 'Physical Stock Audit', 2, 68),
    ('StockAuditPlan', 'Audit Plan', 3, 69),
    ('StockAuditJournal', 'Audit Journal', 3, 70),
    ('StockAuditCount', 'Cycle Count', 3, 71),
    ('GVIssue', 'Gift Voucher Issue', 2, 72),
    ('DepositRefund', 'Deposit / Refund', 2, 73),
    ('PettyCash', 'Petty Cash', 2, 74),
    ('Purchase', 'Purchase', 2, 75),
    ('PurchaseReturn', 'Purchase Return', 2, 76),
    ('POSOrder', 'POS Order', 2, 77),
    ('Report', 'Report', 1, 80),
    ('SaleTreeReport', 'Sale Tree', 2, 81),
    ('DailySummaryReport', 'Daily Summary', 2, 82),
    ('DrawerSummaryReport', 'POS Drawer Summary', 2, 83),
    ('SaleStockReport', 'Sale Stock', 2, 84),
    ('GRAdviceRegisterReport', 'Goods Receive Advice Register', 2, 85),
    ('SettlementReport', 'Settlement Summary', 2, 86),
    ('StorePerformanceReport', 'Store Performance', 2, 87),
    ('BillRegisterReport', 'POS Bill Register', 2, 88),
    ('BarcodeHistoryReport', 'Barcode History', 2, 89),
    ('CustomerOutStandingReport', 'Customer Outstanding Statement', 2, 90),
    ('TaxSummaryReport', 'Tax Summary', 2, 91),
    ('DaySettlement', 'Day Settlement', 2, 92),
    ('AnalyticReport', 'Analytic Reports', 2, 93),
    ('Analytics', 'Analysis', 2, 94),
    ('SaleAnalysis', 'Sale Analysis', 2, 95),
    ('StockMatrixReport', 'Stock Register Matrix', 2, 96),
    ('SaleMatrixReport', 'Sale Register Matrix', 2, 97),
    ('GRCMatrixReport', 'Goods Receive Register Matrix', 2, 98),
    ('SaleMOPReport', 'Sale MOP Register', 2, 99),
    ('EMR', 'EMR', 1, 100),
    ('EMRTransactionHistory', 'EMR Transaction History', 2, 101),
    ('POS', 'POS', 0, 110),
    ('DeliverySlip', 'Delivery Slip', 0, 111),
    ('CollectionCentre', 'Collection Centre', 0, 112)
    ON CONFLICT (MenuShortCode) DO UPDATE
        SET MenuName = EXCLUDED.MenuName, IndentLevel = EXCLUDED.IndentLevel, DisplayOrder = EXCLUDED.DisplayOrder;
-- The operations on a module: Add, Modify, Delete (the object rights) and every operation that
-- NPOSModuleRightsReader (part 033) asks the roles of (GetAppOperationAllowedRoles).
INSERT INTO MDAppOperation (AppOperationShortCode, AppOperationName, DisplayOrder) VALUES
    ('Add', 'Add', 1),
    ('Modify', 'Modify', 2),
    ('Delete', 'Delete', 3),
    ('Post', 'Post', 4),
    ('Revert', 'Revert', 5),
    ('Complete', 'Complete', 6),
    ('Cancel', 'Cancel', 7),
    ('Lock', 'Lock', 8),
    ('Activate', 'Activate', 9),
    ('UpdateClose', 'Verify and close', 10),
    ('ChangePostStock', 'Change post stock', 11),
    ('Void', 'Void', 12),
    ('Print', 'Print', 13),
    ('Reprint', 'Reprint', 14),
    ('ReprintLast', 'Reprint last bill', 15),
    ('Settle', 'Settle', 16),
    ('Deposit', 'Deposit', 17),
    ('Refund', 'Refund', 18),
    ('AllowSale', 'Sale', 19),
    ('AllowAdhocSale', 'Adhoc sale', 20),
    ('AllowReturn', 'Return', 21),
    ('Hold', 'Hold', 22),
    ('HoldBillCancel', 'Cancel held bill', 23),
    ('DeliverySlipHold', 'Hold delivery slip', 24),
    ('DeliverySlipHoldCancel', 'Cancel held delivery slip', 25),
    ('AddCustomer', 'Add customer', 26),
    ('ModifyCustomer', 'Modify customer', 27),
    ('AssignCustomer', 'Assign customer', 28),
    ('ItemListSearch', 'Item list search', 29),
    ('CNListSearch', 'Credit note list search', 30),
    ('CreateDN', 'Create debit note', 31),
    ('CashRefundAgainstGV', 'Cash refund against gift voucher', 32),
    ('CashRefundAgainstLoyaltyRedemption', 'Cash refund against loyalty redemption', 33),
    ('OpeningAmtEntry', 'Opening amount entry', 34),
    ('ClosingAmtEntry', 'Closing amount entry', 35),
    ('PrinterOnOff', 'Printer on / off', 36),
    ('POSOrder', 'POS order', 37),
    ('PayInOut', 'Pay in / out', 38),
    ('PayDrop', 'Payment drop', 39),
    ('POSBillVoid', 'POS: void bill', 40),
    ('POSBillReprint', 'POS: reprint bill', 41),
    ('POSBillHold', 'POS: hold bill', 42),
    ('POSHoldBillCancel', 'POS: cancel held bill', 43),
    ('POSAssignCustomer', 'POS: assign customer', 44),
    ('POSItemListSearch', 'POS: item list search', 45),
    ('POSPromotionClear', 'POS: clear promotion', 46),
    ('POSPrinterOnOff', 'POS: printer on / off', 47),
    ('POSOpeningAmtEntry', 'POS: opening amount entry', 48),
    ('POSClosingAmtEntry', 'POS: closing amount entry', 49)
    ON CONFLICT (AppOperationShortCode) DO UPDATE
        SET AppOperationName = EXCLUDED.AppOperationName, DisplayOrder = EXCLUDED.DisplayOrder;
INSERT INTO MDMenuAppOperation (MenuId, AppOperationId)
    SELECT m.Id, o.Id FROM MDMenu m CROSS JOIN MDAppOperation o;

-- The administrator's role: every right on every module (Admin, BackOffice, POS and the
-- modules of their screens).
INSERT INTO Role (RoleName, Description, IsExtinct, CreatedOn) VALUES ('Administrator', 'All rights', false, localtimestamp(0));
INSERT INTO RoleMenu (RoleId, MenuId)
    SELECT r.Id, m.Id FROM Role r, MDMenu m
     WHERE r.RoleName = 'Administrator';
INSERT INTO RoleMenuOperation (RoleMenuId, AppOperationId)
    SELECT rm.Id, o.Id FROM RoleMenu rm CROSS JOIN MDAppOperation o;

-- Users. Password holds what the program's IEncryptionProvider (NPOSEncryptionProvider,
-- part 055) gives for the password: 'js%!^' is its Encrypt("admin"). SYSTEM is the program's
-- own user: inactive, and its stored text (a space) is no output of Encrypt, so nobody logs in
-- as SYSTEM.
INSERT INTO AppUser (UserName, FullName, Password, IsActive, IsExtinct, RoleId, CreatedOn, LastModifiedOn)
    SELECT 'SYSTEM', 'System', ' ', false, false, r.Id, localtimestamp(0), localtimestamp(0)
      FROM Role r WHERE r.RoleName = 'Administrator';
INSERT INTO AppUser (UserName, FullName, Password, IsActive, IsExtinct, EmployeeNo, RoleId, CreatedOn, LastModifiedOn)
    SELECT 'admin', 'Administrator', 'js%!^', true, false, 'E0001', r.Id, localtimestamp(0), localtimestamp(0)
      FROM Role r WHERE r.RoleName = 'Administrator';

-- Policies: every policy setting code the program reads (VeldeBex.Security's PolicySettingReader
-- callers, and the start and backup programs' direct reads of MDMasterPolicy), all in this one
-- list with the plainest working value; a schema file that adds a policy row is overruled here.
-- PolicyType S: the store's; U: a role's policy may override it (CanDelegate 1). DataType B
-- (boolean: True/False), N (a number; Precision 0 gives an int, above 0 a decimal), P
-- (percentage, a decimal), L (one of ValidateFromList, '|' between the choices), S (text). An
-- empty value reads as null (numbers) or '' (text). The rules for the values:
--   * features and integrations off: no third-party loyalty, no OTP on credit notes, no RFID
--     service, no custom points redeemer, no e-mail-to-SMS domain, no item images, no bill
--     rounding, no promotions on POS-order items;
--   * checks off: nothing made mandatory (customer, reasons, due date, sales person, footfall),
--     no negative stock check, no sale-factor multiple check, no open-document check at
--     settlement, no goods return restriction, no discount cap beyond the discount's own;
--   * limits open where the callers read empty as "no limit" (cash, cash drawer, PAN threshold,
--     bill expiry, back-dated reprint), tolerances 0, back-dated entry 0 days (today only);
--   * the till's ordinary operations allowed (cash refund, item and bill discounts, the drawer
--     summary, sales person tagging); what loosens a control refused (price overwrite, adhoc
--     returns, blind session close, changing a credit note amount, customer after settlement,
--     damaged goods, gift voucher discount, MOP change, B2B returns, voiding against an issued
--     credit note, printing void documents);
--   * counts and thresholds as their callers' comments or other code give them (copies 1, pending
--     settlement 7 days, full backup 7 days).
INSERT INTO MDMasterPolicy (PolicySettingCode, SYS_PolicySettingCode, PolicySettingName, PolicyGroup, PolicyType,
                            DataType, Precision, ValidateFromList, CanDelegate, Value)
SELECT Code, Code, Name, PolicyGroup, PolicyType, DataType, Prec, List, CASE PolicyType WHEN 'U' THEN 1 ELSE 0 END, Value
  FROM (VALUES
    -- System: the start (017 Program) and the backup program (079).
    ('POSActionAfterAbnormalShutdown', 'Action after abnormal shutdown', 'System', 'S', 'L', 0, 'NONE|BASIC|RESTRICT', 'NONE'),
    ('FullBackupThreshold', 'Full backup threshold (days)', 'System', 'S', 'N', 0, NULL, '7'),
    ('AutoStartSyncPostBackUp', 'Start the data sync after a backup', 'System', 'S', 'B', 0, NULL, 'False'),
    -- Days a business day may stay unsettled before the documents refuse changes (7, as 432 had).
    ('PendingSettlementThreshold', 'Pending settlement threshold (days)', 'System', 'S', 'N', 0, NULL, '7'),
    -- Days back a document date may go (DocumentDateValidator: 0 = today only).
    ('AllowBackDatedEntryUpto', 'Back-dated entry allowed up to (days)', 'System', 'S', 'N', 0, NULL, '0'),
    -- 1 (allow): a new audit journal's book stock date is entered (today by default), as 432 had.
    ('AllowBookStockDateEntry', 'Allow book stock date entry', 'Inventory', 'S', 'N', 0, NULL, '1'),
    -- The head office's item service (online stock); nothing answers there, so a fetch fails
    -- into the online stock view's own message (as 255 had).
    ('ItemService', 'Item service address', 'System', 'S', 'S', 0, NULL, 'http://localhost/ItemService/ItemService.svc'),
    ('ItemImageView', 'Item image source', 'System', 'S', 'L', 0, 'None|Local|HOAPI', 'None'),
    ('Email2SMSDomain', 'E-mail to SMS domain', 'System', 'S', 'S', 0, NULL, ''),
    -- Customers and loyalty.
    ('ThirdPartyLoyalty', 'Third-party loyalty', 'Customer', 'S', 'L', 0, 'None|Easy Rewardz Direct|Easemyretail (EMR)', 'None'),
    ('CRMRFIDService', 'CRM RFID service', 'Customer', 'S', 'S', 0, NULL, ''),
    ('CustomCRMRedeemer', 'Custom CRM points redeemer (type name)', 'Customer', 'S', 'S', 0, NULL, ''),
    -- Never: no customer needed; No: needed only when a credit note is issued (the validators
    -- compare the text with Never); Yes: needed on every bill (they read it as a boolean).
    ('CustomerMandatoryPOSBill', 'Customer mandatory in POS bill', 'Customer', 'S', 'L', 0, 'Never|No|Yes', 'Never'),
    ('CustomerMandatoryGVBill', 'Customer mandatory in gift voucher bill', 'Customer', 'S', 'L', 0, 'Never|No|Yes', 'Never'),
    ('CustomerMandatoryDepRefBill', 'Customer mandatory in deposit / refund bill', 'Customer', 'S', 'L', 0, 'Never|No|Yes', 'Never'),
    ('CustomerMandatoryInDS', 'Customer mandatory in delivery slip', 'Customer', 'S', 'B', 0, NULL, 'False'),
    -- Credit notes: 0 days = no expiry (as 255 had).
    ('CreditNoteExpiryDays', 'Credit note expiry (days), POS bills', 'Credit Note', 'S', 'N', 0, NULL, '0'),
    ('CreditNoteExpiryDaysOthers', 'Credit note expiry (days), other bills', 'Credit Note', 'S', 'N', 0, NULL, '0'),
    ('OTPAuthenticationForCNRInPOS', 'OTP for credit note redemption',  'Credit Note', 'S', 'L', 0,
     'No|Yes (Generate at the time of issue)|Yes (Generate at the time of adjustment)', 'No'),
    -- POS billing.
    ('AllowCashRefund', 'Allow cash refund', 'POS', 'U', 'B', 0, NULL, 'True'),
    ('AllowItemLevelDiscounting', 'Allow item level discounting', 'POS', 'U', 'B', 0, NULL, 'True'),
    ('AllowBillLevelDiscounting', 'Allow bill level discounting', 'POS', 'U', 'B', 0, NULL, 'True'),
    ('AllowSalesPersonTagging', 'Allow sales person tagging', 'POS', 'U', 'B', 0, NULL, 'True'),
    ('AllowDrawerSummaryView', 'Allow drawer summary view', 'POS', 'U', 'B', 0, NULL, 'True'),
    ('AllowBlindSessionClosure', 'Allow blind session closure', 'POS', 'U', 'B', 0, NULL, 'False'),
    ('AllowPriceOverwrite', 'Allow price overwrite', 'POS', 'U', 'B', 0, NULL, 'False'),
    ('AllowAdhocReturn', 'Allow adhoc return', 'POS', 'U', 'B', 0, NULL, 'False'),
    ('AllowChangeCNAmount', 'Allow change of credit note amount', 'POS', 'U', 'B', 0, NULL, 'False'),
    ('AllowCustomerAddAfterStlm', 'Allow customer tagging after settlement', 'POS', 'U', 'B', 0, NULL, 'False'),
    ('AllowGVIssueDiscount', 'Allow discount on gift voucher issue', 'POS', 'U', 'B', 0, NULL, 'False'),
    ('AllowMOPModification', 'Allow MOP modification', 'POS', 'U', 'B', 0, NULL, 'False'),
    ('AllowPOSreturnForB2BSale', 'Allow POS return for B2B sale', 'POS', 'U', 'B', 0, NULL, 'False'),
    ('AllowVoidPOSBillagnstCNissued', 'Allow void of a bill whose credit note is issued', 'POS', 'U', 'B', 0, NULL, 'False'),
    ('AllowVoidBillPrinting', 'Allow void bill printing', 'POS', 'U', 'B', 0, NULL, 'False'),
    ('AllowVoidSlipPrinting', 'Allow void delivery slip printing', 'POS', 'U', 'B', 0, NULL, 'False'),
    -- Empty: bills of any date may be reprinted (the callers read null as no limit).
    ('AllowBackDatedReprintPosBill', 'Back-dated bill reprint allowed up to (days)', 'POS', 'U', 'N', 0, NULL, ''),
    ('AcceptSaleFactorMultipleQty', 'Accept only sale factor multiples as quantity', 'POS', 'S', 'B', 0, NULL, 'False'),
    ('NegativeStockCheckMode', 'Negative stock check', 'POS', 'S', 'L', 0, 'Ignore|Warn|Stop', 'Ignore'),
    -- Only "Whichever is lower" is read (it checks both caps); any other value leaves the
    -- discount's own limit. Empty caps: none.
    ('MaxDiscountValidationMode', 'Maximum discount validation', 'POS', 'U', 'L', 0, 'None|Whichever is lower', 'None'),
    ('MaxAllowableDiscountPercent', 'Maximum allowable discount (%)', 'POS', 'U', 'P', 2, NULL, ''),
    ('MaxAllowableDiscountAmt', 'Maximum allowable discount amount', 'POS', 'U', 'N', 2, NULL, ''),
    ('ApplyPromoOnPOSOrderItems', 'Promotions on POS order items', 'POS', 'S', 'L', 0,
     'Do not apply|Only item level promotion|Only memo level promotion|Both, item and memo level promotion', 'Do not apply'),
    ('POSBillRoundingBehavior', 'POS bill rounding', 'POS', 'S', 'L', 0, 'None|Lower|Upper|Round', 'None'),
    ('POSBillRoundingLimit', 'POS bill rounding to (multiple)', 'POS', 'S', 'N', 0, NULL, '0'),
    -- Interstate: a B2C customer of another state pays IGST, no question asked.
    ('AllowToApplyGSTStateFromStore', 'Apply the store''s GST state to B2C customers', 'POS', 'S', 'L', 0,
     'Interstate|Local|Prompt user', 'Interstate'),
    -- 0: no card digits are asked for (the validators ask only above 0).
    ('CreditCardDigitsToCapture', 'Credit card digits to capture', 'POS', 'S', 'N', 0, NULL, '0'),
    ('RestrictCashTransactions', 'Cash transaction limit', 'POS', 'S', 'N', 2, NULL, ''),
    ('CashDrawerLimitPOSBill', 'Cash drawer limit', 'POS', 'S', 'N', 2, NULL, ''),
    ('PANNoMandatoryFromPOSBillValue', 'PAN mandatory from bill value', 'POS', 'S', 'N', 2, NULL, ''),
    ('BillExpiry', 'Bill expiry (days)', 'POS', 'S', 'N', 0, NULL, ''),
    ('SalesPersonTaggingMandatory', 'Sales person tagging mandatory', 'POS', 'S', 'B', 0, NULL, 'False'),
    ('POSReturnReasonEntryRequired', 'Reason required on POS return', 'POS', 'S', 'B', 0, NULL, 'False'),
    ('IsVoidBillReasonRequired', 'Reason required on void bill', 'POS', 'S', 'B', 0, NULL, 'False'),
    ('VoidSlipReasonRequired', 'Reason required on void delivery slip', 'POS', 'S', 'B', 0, NULL, 'False'),
    ('VoidDepositBillReasonRequired', 'Reason required on void deposit bill', 'POS', 'S', 'B', 0, NULL, 'False'),
    ('VoidRefundBillReasonRequired', 'Reason required on void refund bill', 'POS', 'S', 'B', 0, NULL, 'False'),
    ('NoOfBillCopiesToPrint', 'Bill copies to print', 'POS', 'S', 'N', 0, NULL, '1'),
    ('NoOfSaleBillCopiesToPrint', 'Sale bill copies to print', 'POS', 'S', 'N', 0, NULL, '1'),
    ('NoOfReturnBillCopiesToPrint', 'Return bill copies to print', 'POS', 'S', 'N', 0, NULL, '1'),
    ('NoOfDeliverySlipCopiesToPrint', 'Delivery slip copies to print', 'POS', 'S', 'N', 0, NULL, '1'),
    -- POS orders: 0 % advance (an order is confirmed without one).
    ('NoOfPOSOrderCopiesToPrint', 'POS order copies to print', 'POS Order', 'S', 'N', 0, NULL, '1'),
    ('MinRateofAdvanceAgainstPOSOrd', 'Minimum advance against POS order (%)', 'POS Order', 'S', 'N', 0, NULL, '0'),
    ('DueDateMandatoryPOSOrder', 'Due date mandatory in POS order', 'POS Order', 'S', 'B', 0, NULL, 'False'),
    ('POSOrderCancelReasonRequired', 'Reason required on POS order cancel', 'POS Order', 'S', 'B', 0, NULL, 'False'),
    -- Settlement: Ignore settles the day without asking about unposted documents.
    ('SettleWithOpenDocumentsMode', 'Settle with open documents', 'Settlement', 'S', 'L', 0, 'Ignore|Warn|Stop', 'Ignore'),
    ('FootfallEntryRequired', 'Footfall entry required at settlement', 'Settlement', 'S', 'B', 0, NULL, 'False'),
    -- Inventory. Rates are shown (as 434 had).
    ('DisplayTransactionRate', 'Display transaction rate', 'Inventory', 'U', 'B', 0, NULL, 'True'),
    ('ShortGoodsReceiveTolerance', 'Short goods receive tolerance (%)', 'Inventory', 'S', 'P', 2, NULL, '0'),
    ('ExcessGoodsReceiveTolerance', 'Excess goods receive tolerance (%)', 'Inventory', 'S', 'P', 2, NULL, '0'),
    ('AllowDamagedGoodsReceive', 'Allow damaged goods receive', 'Inventory', 'U', 'B', 0, NULL, 'False'),
    -- Both: packets and items may be reconciled, with manual entry.
    ('ReconciliationModeGRC', 'Goods receive reconciliation', 'Inventory', 'S', 'L', 0,
     'Both Packet and Item reconciliation|Only Item reconciliation|Only Item reconciliation without manual entry',
     'Both Packet and Item reconciliation'),
    ('RestrictGoodsReturnEntry', 'Restrict goods return entry', 'Inventory', 'S', 'B', 0, NULL, 'False'),
    -- Any: a packet may be made adhoc or against a document.
    ('PacketCreationMode', 'Packet creation mode', 'Inventory', 'S', 'L', 0, 'Any|Adhoc|Against', 'Any')
  ) AS v (Code, Name, PolicyGroup, PolicyType, DataType, Prec, List, Value)
    ON CONFLICT (PolicySettingCode) DO UPDATE
        SET SYS_PolicySettingCode = EXCLUDED.SYS_PolicySettingCode, PolicySettingName = EXCLUDED.PolicySettingName,
            PolicyGroup = EXCLUDED.PolicyGroup, PolicyType = EXCLUDED.PolicyType, DataType = EXCLUDED.DataType,
            Precision = EXCLUDED.Precision, ValidateFromList = EXCLUDED.ValidateFromList,
            CanDelegate = EXCLUDED.CanDelegate, Value = EXCLUDED.Value;

-- The store's first synchronization with its parent has been received (step 3 of Setup):
-- DXReceive row 1 carries the signature of the status "uploaded" (MD5 of '10' and its id).
INSERT INTO DXReceive (Id, Signature, CreatedOn) VALUES (1, decode(md5('101'), 'hex'), localtimestamp(0));
ALTER TABLE DXReceive ALTER COLUMN Id RESTART WITH 2;

-- The licence server (the service of part 137) runs on this machine, on the loopback address,
-- at its default port.
INSERT INTO LICSSettings (MachineName, Port, Domain, DomainUserName, DomainPassword)
    VALUES ('localhost', '9000', '', '', '');


-- Where a copy of each backup goes besides the primary backup folder: none.
INSERT INTO MDAppSetting (AppSettingShortCode, AppSettingName, Description, SettingGroup, DataType, Value)
    VALUES ('BackupCopyLocation', 'Backup copy location', 'Folder that receives a copy of each backup', 'Backup', 'S', '');

-- The backup copy location is a setting of the BACKUP category (the settings screen's
-- backup tab).
UPDATE MDAppSetting SET AppSettingCategory = 'BACKUP' WHERE AppSettingShortCode = 'BackupCopyLocation';

-- The store's telephone country code, as the head office's sync sets it (MDISD, 510);
-- a new customer takes it. My Store shows the code itself (ISDCode).
UPDATE Store SET MDISDId = (SELECT Id FROM MDISD WHERE ISDCode = '91'), ISDCode = '91';

-- The web database's sites (served by this database): the head office and this store,
-- which the Web DB Status Updater's sender and receiver lookups list; the store's site names its
-- parent, which sends it the head office's packages. The head office publishes the
-- store's site with the store's own values in the columns Setup's step 1 reads (630_Setup.sql),
-- and the site's parent (v_SiteParent) as the store's parent.
INSERT INTO Site (SiteKey, CUID, Name, Version, CP, ParentCUID, StoreId, ShortName, StoreStartDate, GSTStateCode,
                  GSTINNo, GSTINDate, SiteDocIN, MDISDId)
    SELECT 'HO', p.CUID, p.Name, si.Version, p.CP, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL
      FROM StoreParent p, SysInfo si
    UNION ALL SELECT 'MAIN', s.CUID, s.StoreName, si.Version, si.CP, s.ParentCUID, s.Id, s.ShortName, s.StartDate,
                     s.GSTStateCode, s.GSTIN, s.GSTINDate, s.SiteDocIN, s.MDISDId FROM Store s, SysInfo si;
INSERT INTO SiteParent (CUID, Name, CP, Version) SELECT p.CUID, p.Name, p.CP, si.Version FROM StoreParent p, SysInfo si;

-- The till sells from the shop floor, which holds stock of the two items
-- of 489_IXLEDEXPOSBillSeed.sql (an opening stock entry); the stock postings go in to and
-- damaged stock to the shop floor.
INSERT INTO StockPoint (StockPointName, Type, CreatedOn) VALUES ('Shop Floor', 'S', localtimestamp(0));
UPDATE Terminal SET POSStockPointId = (SELECT Id FROM StockPoint WHERE StockPointName = 'Shop Floor')
 WHERE TerminalName = :'machine';
INSERT INTO Stock (StockType, EntryDocNo, EntryDocDate, StockPointId, ItemId, Qty, Rate, Amount, LastModifiedOn)
    SELECT 'OPN', 'OPENING', localtimestamp(0), p.Id, i.Id, 100, i.RSP, 100 * i.RSP, localtimestamp(0)
      FROM StockPoint p CROSS JOIN Item i
     WHERE p.StockPointName = 'Shop Floor' AND i.Id IN ('POSITEM01', 'POSITEM02');
INSERT INTO MDAppSetting (AppSettingShortCode, AppSettingName, Description, SettingGroup, DataType, Value)
    SELECT v.Code, v.Name, v.Name, 'Inventory', 'S', p.Id::text
      FROM StockPoint p, (VALUES ('StockInLocation', 'Default stock in location'),
                                 ('DamagedStockInLocation', 'Default damaged stock location')) AS v (Code, Name)
     WHERE p.StockPointName = 'Shop Floor';

-- This till prints its POS bills in graphics mode with the invoice layout of
-- 540_POSInvoiceLayout.sql.
INSERT INTO TerminalReport (TerminalId, Category, PrintingMode, ReportLayoutId)
    SELECT t.Id, 'Invoice', 'G', l.Id FROM Terminal t, ReportLayout l
     WHERE t.TerminalName = :'machine' AND l.LayoutName = 'POSInvoice';

-- The text policies (DataType S) come from the head office with the length their
-- value may take (the master policy page refuses a longer text, and any text under MaxLength 0).
UPDATE MDMasterPolicy SET MaxLength = 250 WHERE DataType = 'S' AND MaxLength = 0;
