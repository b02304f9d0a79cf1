-- Type registrations read at start by VeldeBex.Types.TypeRegistrar (part 132) from v_MDType:
-- each row maps InterfaceType, InterfaceAssembly to ConcreteType, ConcreteAssembly in the Unity
-- container, under RegisteredName when one is given. The rows cover what the program resolves by
-- interface or by name (views by their menu Tag ViewName, presenters by ShortCode, lookups by
-- name) and the interfaces the registered classes take in their constructors, grouped by the part
-- of the class. Where one interface has an SQL and an Oracle class, the SQL class (the program
-- runs on SQL Server). Where 058 RegistrarNPOS.cs names a class under a namespace no part
-- declares, the row gives the class that exists (Remarks says which name the code has). What the
-- code's own registrars list (which nothing calls at start) is at the end. ThrowOnFailure 0: a row whose
-- assembly is not built is logged and skipped, and the rows after it still register.

-- IXLEDEX.Security
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('NPOS.Types.Security.INPOSModuleRightsReader', 'NPOS.Types', 'IXLEDEX.Security.Business.NPOSModuleRightsReader', 'IXLEDEX.Security', NULL, 'TRANSIENT', 0, 'NPOS', NULL),
    ('NPOS.Types.Security.INPOSSecurityDataAccess', 'NPOS.Types', 'IXLEDEX.Security.DataAccess.SQL.NPOSSecurityDataAccess', 'IXLEDEX.Security', NULL, 'TRANSIENT', 0, 'NPOS', NULL),
    ('VeldeBex.Core.IServerMachineDetectionService', 'VeldeBex', 'IXLEDEX.Security.Business.ServerMachineDetector', 'IXLEDEX.Security', NULL, 'TRANSIENT', 0, 'NPOS', 'RegistrarNPOS names NPOS.Security.Business.ServerMachineDetector'),
    ('VeldeBex.Security.IModuleRightsReader', 'VeldeBex', 'IXLEDEX.Security.Business.NPOSModuleRightsReader', 'IXLEDEX.Security', NULL, 'TRANSIENT', 0, 'NPOS', NULL),
    ('VeldeBex.Security.IParentChildDetectionService', 'VeldeBex', 'IXLEDEX.Security.Business.ParentChildDetector', 'IXLEDEX.Security', NULL, 'TRANSIENT', 0, 'NPOS', 'RegistrarNPOS names NPOS.Security.Business.ParentChildDetector');

-- IXLEDEX.POSSessionManager
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('IXLEDEX.POSSessionManager.Business.IPOSSessionManagerModel', 'IXLEDEX.POSSessionManager', 'IXLEDEX.POSSessionManager.Business.POSSessionManagerModel', 'IXLEDEX.POSSessionManager', NULL, 'TRANSIENT', 0, 'NPOS', NULL),
    ('IXLEDEX.POSSessionManager.DataAccess.SQL.IPOSSessionManagerDataAccess', 'IXLEDEX.POSSessionManager', 'IXLEDEX.POSSessionManager.DataAccess.SQL.POSSessionManagerDataAccess', 'IXLEDEX.POSSessionManager', NULL, 'TRANSIENT', 0, 'NPOS', NULL);

-- IXLEDEX.Common
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('VeldeBex.Security.IEncryptionProvider', 'VeldeBex', 'IXLEDEX.Common.NPOSEncryptionProvider', 'IXLEDEX.Common', NULL, 'TRANSIENT', 0, 'NPOS', NULL);

-- IXLEDEX.SQLDBManager
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('Common.Types.DataSync.IDXSyncCompletedHandler', 'Common.Types', 'IXLEDEX.SQLDBManager.Backup', 'IXLEDEX.SQLDBManager', NULL, 'TRANSIENT', 0, 'NPOS', 'RegistrarNPOS names NPOS.SQLDBManager.Backup');

-- IXLEDEX.SharedBusiness
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('VeldeBex.Types.Lookup.ILookupReader', 'VeldeBex.Types', 'IXLEDEX.SharedBusiness.Business.DocumentLookupReader', 'IXLEDEX.SharedBusiness', 'DocumentLookup', 'TRANSIENT', 0, 'NPOS', NULL),
    ('VeldeBex.Types.Lookup.ILookupReader', 'VeldeBex.Types', 'IXLEDEX.SharedBusiness.Business.UnitOfMeasurementLookupReader', 'IXLEDEX.SharedBusiness', 'UOMLookup', 'TRANSIENT', 0, 'NPOS', NULL);

-- IXLEDEX.Terminal
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('NPOS.Types.Terminal.ITerminalDataAccess', 'NPOS.Types', 'IXLEDEX.Terminal.DataAccess.SQL.TerminalDataAccess', 'IXLEDEX.Terminal', NULL, 'TRANSIENT', 0, 'NPOS', NULL);

-- IXLEDEX.POS.Terminal
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('IXLEDEX.POS.Terminal.Business.ICurrentTerminal', 'IXLEDEX.POS.Terminal', 'IXLEDEX.POS.Terminal.Business.CurrentTerminalModel', 'IXLEDEX.POS.Terminal', NULL, 'CONTAINERCONTROLLED', 0, 'NPOS', NULL),
    ('IXLEDEX.POS.Terminal.DataAccess.ITerminalDataAccess', 'IXLEDEX.POS.Terminal', 'IXLEDEX.POS.Terminal.DataAccess.SQL.TerminalDataAccess', 'IXLEDEX.POS.Terminal', NULL, 'TRANSIENT', 0, 'NPOS', NULL);

-- IXLEDEX.Report.UI
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('VeldeBex.Windows.Forms.Composite.ViewPart', 'VeldeBex.Windows.Forms', 'IXLEDEX.Report.UI.BarcodeHistory', 'IXLEDEX.Report.UI', 'BarcodeHistoryView', 'TRANSIENT', 0, 'NPOS', NULL),
    ('VeldeBex.Windows.Forms.Composite.ViewPart', 'VeldeBex.Windows.Forms', 'IXLEDEX.Report.UI.DailySummary', 'IXLEDEX.Report.UI', 'DailySummaryReportView', 'TRANSIENT', 0, 'NPOS', NULL),
    ('VeldeBex.Windows.Forms.Composite.ViewPart', 'VeldeBex.Windows.Forms', 'IXLEDEX.Report.UI.SaleTreeOptions', 'IXLEDEX.Report.UI', 'SaleTreeReportView', 'TRANSIENT', 0, 'NPOS', NULL),
    ('VeldeBex.Windows.Forms.CompositeUI.PresenterBase', 'VeldeBex.Windows.Forms', 'IXLEDEX.Report.UI.Presenter.CustomerOutStandingPresenter', 'IXLEDEX.Report.UI', 'CustomerOutStandingReport', 'TRANSIENT', 0, 'NPOS', NULL),
    ('VeldeBex.Windows.Forms.CompositeUI.PresenterBase', 'VeldeBex.Windows.Forms', 'IXLEDEX.Report.UI.Presenter.TaxSummaryPresenter', 'IXLEDEX.Report.UI', 'TaxSummaryReport', 'TRANSIENT', 0, 'NPOS', NULL);

-- VeldeBex.Lists
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('VeldeBex.Types.Lists.IFilterCriteriaBuilder', 'VeldeBex.Types', 'VeldeBex.Lists.Business.FilterCriteriaBuilderModel', 'VeldeBex.Lists', NULL, 'TRANSIENT', 0, 'NPOS', NULL);

-- IXLEDEX.Reason
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('NPOS.Types.Reason.IReasonDataAccess', 'NPOS.Types', 'IXLEDEX.Reason.DataAccess.SQL.ReasonDataAccess', 'IXLEDEX.Reason', NULL, 'TRANSIENT', 0, 'NPOS', NULL),
    ('NPOS.Types.Reason.IReasonModel', 'NPOS.Types', 'IXLEDEX.Reason.Business.ReasonModel', 'IXLEDEX.Reason', NULL, 'TRANSIENT', 0, 'NPOS', NULL),
    ('VeldeBex.Types.Lookup.ILookupReader', 'VeldeBex.Types', 'IXLEDEX.Reason.Business.ReasonLookupReader', 'IXLEDEX.Reason', 'ReasonLookup', 'TRANSIENT', 0, 'NPOS', NULL);

-- IXLEDEX.Reason.UI.WinForm
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('VeldeBex.Windows.Forms.Composite.ViewPart', 'VeldeBex.Windows.Forms', 'IXLEDEX.Reason.UI.WinForm.ReasonList', 'IXLEDEX.Reason.UI.WinForm', 'ReasonListView', 'TRANSIENT', 0, 'NPOS', NULL);

-- IXLEDEX.Charge
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('NPOS.Types.Charge.ICharge', 'NPOS.Types', 'IXLEDEX.Charge.Business.ChargeModel', 'IXLEDEX.Charge', NULL, 'TRANSIENT', 0, 'NPOS', NULL),
    ('NPOS.Types.Charge.IChargeDataAccess', 'NPOS.Types', 'IXLEDEX.Charge.DataAccess.SQL.ChargeDataAccess', 'IXLEDEX.Charge', NULL, 'TRANSIENT', 0, 'NPOS', NULL),
    ('VeldeBex.Types.Lookup.ILookupReader', 'VeldeBex.Types', 'IXLEDEX.Charge.Business.ChargeLookupReader', 'IXLEDEX.Charge', 'ChargeLookup', 'TRANSIENT', 0, 'NPOS', NULL);

-- IXLEDEX.Charge.UI.WinForm
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('VeldeBex.Windows.Forms.Composite.ViewPart', 'VeldeBex.Windows.Forms', 'IXLEDEX.Charge.UI.WinForm.ChargeList', 'IXLEDEX.Charge.UI.WinForm', 'ChargeListView', 'TRANSIENT', 0, 'NPOS', NULL);

-- IXLEDEX.Currency
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('NPOS.Types.Currency.ICurrencyDataAccess', 'NPOS.Types', 'IXLEDEX.Currency.DataAccess.SQL.CurrencyDataAccess', 'IXLEDEX.Currency', NULL, 'TRANSIENT', 0, 'NPOS', NULL),
    ('NPOS.Types.Currency.ICurrencyModel', 'NPOS.Types', 'IXLEDEX.Currency.Business.CurrencyModel', 'IXLEDEX.Currency', NULL, 'TRANSIENT', 0, 'NPOS', NULL);

-- IXLEDEX.SalesPerson
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('NPOS.Types.SalesPerson.ISalesPersonDataAccess', 'NPOS.Types', 'IXLEDEX.SalesPerson.DataAccess.SQL.SalesPersonDataAccess', 'IXLEDEX.SalesPerson', NULL, 'TRANSIENT', 0, 'NPOS', NULL),
    ('VeldeBex.Types.Lookup.ILookupReader', 'VeldeBex.Types', 'IXLEDEX.SalesPerson.Business.SalesPersonLookupReader', 'IXLEDEX.SalesPerson', 'SalesPersonLookup', 'TRANSIENT', 0, 'NPOS', NULL);

-- IXLEDEX.SalesPerson.UI.WinForm
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('VeldeBex.Windows.Forms.Composite.ViewPart', 'VeldeBex.Windows.Forms', 'IXLEDEX.SalesPerson.UI.WinForm.SalesPersonList', 'IXLEDEX.SalesPerson.UI.WinForm', 'SalesPersonListView', 'TRANSIENT', 0, 'NPOS', NULL);

-- IXLEDEX.MOP
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('NPOS.Types.MOP.IMOPDataAccess', 'NPOS.Types', 'IXLEDEX.MOP.DataAccess.SQL.MOPDataAccess', 'IXLEDEX.MOP', NULL, 'TRANSIENT', 0, 'NPOS', NULL),
    ('NPOS.Types.MOP.IMOPModel', 'NPOS.Types', 'IXLEDEX.MOP.Business.MOPModel', 'IXLEDEX.MOP', NULL, 'TRANSIENT', 0, 'NPOS', NULL);

-- IXLEDEX.LocalVAT
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('NPOS.Types.LocalVAT.ILocalVAT', 'NPOS.Types', 'IXLEDEX.LocalVAT.Business.LocalVATModel', 'IXLEDEX.LocalVAT', NULL, 'TRANSIENT', 0, 'NPOS', NULL),
    ('NPOS.Types.LocalVAT.ILocalVATDataAccess', 'NPOS.Types', 'IXLEDEX.LocalVAT.DataAccess.SQL.LocalVATDataAccess', 'IXLEDEX.LocalVAT', NULL, 'TRANSIENT', 0, 'NPOS', NULL);

-- IXLEDEX.LocalVAT.UI.WinForm
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('VeldeBex.Windows.Forms.Composite.ViewPart', 'VeldeBex.Windows.Forms', 'IXLEDEX.LocalVAT.UI.WinForm.LocalVATList', 'IXLEDEX.LocalVAT.UI.WinForm', 'VATListView', 'TRANSIENT', 0, 'NPOS', NULL);

-- IXLEDEX.Discount
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('NPOS.Types.Discount.IDiscountDataAccess', 'NPOS.Types', 'IXLEDEX.Discount.DataAccess.SQL.DiscountDataAccess', 'IXLEDEX.Discount', NULL, 'TRANSIENT', 0, 'NPOS', NULL),
    ('VeldeBex.Types.Lookup.ILookupReader', 'VeldeBex.Types', 'IXLEDEX.Discount.Business.DiscountLookupReader', 'IXLEDEX.Discount', 'DiscountLookup', 'TRANSIENT', 0, 'NPOS', NULL);

-- IXLEDEX.DocNumberingScheme
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('NPOS.Types.DocNumberingScheme.IDocNumberingScheme', 'NPOS.Types', 'IXLEDEX.DocNumberingScheme.Business.DocNumberingSchemeModel', 'IXLEDEX.DocNumberingScheme', NULL, 'TRANSIENT', 0, 'NPOS', NULL),
    ('NPOS.Types.DocNumberingScheme.IDocNumberingSchemeDataAccess', 'NPOS.Types', 'IXLEDEX.DocNumberingScheme.DataAccess.SQL.DocNumberingSchemeDataAccess', 'IXLEDEX.DocNumberingScheme', NULL, 'TRANSIENT', 0, 'NPOS', NULL),
    ('VeldeBex.Types.Lookup.ILookupReader', 'VeldeBex.Types', 'IXLEDEX.DocNumberingScheme.Business.DocNumberingSchemeLookupReader', 'IXLEDEX.DocNumberingScheme', 'DocNumberingSchemeLookup', 'TRANSIENT', 0, 'NPOS', NULL);

-- IXLEDEX.DocNumbering
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('NPOS.Types.DocNumbering.IDocNumberGenerator', 'NPOS.Types', 'IXLEDEX.DocNumbering.Business.DocNumberGenerator', 'IXLEDEX.DocNumbering', NULL, 'TRANSIENT', 0, 'NPOS', NULL);

-- IXLEDEX.DocNumberingScheme.UI.WinForm
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('VeldeBex.Windows.Forms.Composite.ViewPart', 'VeldeBex.Windows.Forms', 'IXLEDEX.DocNumberingScheme.UI.WinForm.DocNumberingSchemeList', 'IXLEDEX.DocNumberingScheme.UI.WinForm', 'DocumentNumberingSchemeListView', 'TRANSIENT', 0, 'NPOS', NULL);

-- IXLEDEX.StockPoint
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('NPOS.Types.StockPoint.IStockPointDataAccess', 'NPOS.Types', 'IXLEDEX.StockPoint.DataAccess.SQL.StockPointDataAccess', 'IXLEDEX.StockPoint', NULL, 'TRANSIENT', 0, 'NPOS', NULL),
    ('NPOS.Types.StockPoint.IStockPointModel', 'NPOS.Types', 'IXLEDEX.StockPoint.Business.StockPointModel', 'IXLEDEX.StockPoint', NULL, 'TRANSIENT', 0, 'NPOS', NULL),
    ('VeldeBex.Types.Lookup.ILookupReader', 'VeldeBex.Types', 'IXLEDEX.StockPoint.Business.StockPointLookupReader', 'IXLEDEX.StockPoint', 'StockPointLookup', 'TRANSIENT', 0, 'NPOS', NULL);

-- Common.Alerts.UI.WinForm
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('VeldeBex.Windows.Forms.Composite.ViewPart', 'VeldeBex.Windows.Forms', 'Common.Alerts.UI.WinForm.AlertUI', 'Common.Alerts.UI.WinForm', 'Alerts', 'TRANSIENT', 0, 'NPOS', 'RegistrarNPOS names Common.Alerts.UI.AlertUI');

-- Common.DataExchangeDashboard.UI.WinForm
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('VeldeBex.Windows.Forms.Composite.ViewPart', 'VeldeBex.Windows.Forms', 'Common.DataExchangeDashboard.UI.WinForm.DataExchangeDashboard', 'Common.DataExchangeDashboard.UI.WinForm', 'DataExchange', 'TRANSIENT', 0, 'NPOS', NULL);

-- Common.ItemSelection
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('Common.Types.ItemSelection.IItemSelectionDataAccess', 'Common.Types', 'Common.ItemSelection.DataAccess.SQL.ItemSelectionDataAccess', 'Common.ItemSelection', NULL, 'TRANSIENT', 0, 'NPOS', NULL),
    ('VeldeBex.Types.Lookup.ILookupReader', 'VeldeBex.Types', 'Common.ItemSelection.Business.TaxNameLookupReader', 'Common.ItemSelection', 'TaxNameLookup', 'TRANSIENT', 0, 'NPOS', NULL);

-- IXLEDEX.ItemMaster
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('NPOS.Types.ItemMaster.IItemMasterModel', 'NPOS.Types', 'IXLEDEX.ItemMaster.Business.ItemMasterModel', 'IXLEDEX.ItemMaster', NULL, 'TRANSIENT', 0, 'NPOS', NULL),
    ('VeldeBex.ICacheLoader', 'VeldeBex', 'IXLEDEX.ItemMaster.Business.POSItemListCacheLoader', 'IXLEDEX.ItemMaster', 'ItemCache', 'TRANSIENT', 0, 'NPOS', NULL),
    ('VeldeBex.Types.Lookup.ILookupReader', 'VeldeBex.Types', 'IXLEDEX.ItemMaster.Business.ItemLookupReader', 'IXLEDEX.ItemMaster', 'ItemLookup', 'TRANSIENT', 0, 'NPOS', NULL);

-- IXLEDEX.StockAudit
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('NPOS.Types.StockAudit.IOpenJournalAssortments', 'NPOS.Types', 'IXLEDEX.StockAudit.Business.OpenJournalAssortments', 'IXLEDEX.StockAudit', NULL, 'TRANSIENT', 0, 'NPOS', NULL),
    ('NPOS.Types.StockAudit.IStockAuditDataAccess', 'NPOS.Types', 'IXLEDEX.StockAudit.DataAccess.SQL.StockAuditDataAccess', 'IXLEDEX.StockAudit', NULL, 'TRANSIENT', 0, 'NPOS', NULL),
    ('NPOS.Types.StockAudit.IStockAuditPlan', 'NPOS.Types', 'IXLEDEX.StockAudit.Business.StockAuditPlanModel', 'IXLEDEX.StockAudit', NULL, 'TRANSIENT', 0, 'NPOS', NULL),
    ('NPOS.Types.StockAudit.IStockAuditPlanDataAccess', 'NPOS.Types', 'IXLEDEX.StockAudit.DataAccess.SQL.StockAuditPlanDataAccess', 'IXLEDEX.StockAudit', NULL, 'TRANSIENT', 0, 'NPOS', NULL),
    ('VeldeBex.Types.Lookup.ILookupReader', 'VeldeBex.Types', 'IXLEDEX.StockAudit.Business.AuditJournalLookupReader', 'IXLEDEX.StockAudit', 'AuditJournalLookup', 'TRANSIENT', 0, 'NPOS', NULL);

-- IXLEDEX.GoodReturn.UI
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('VeldeBex.Windows.Forms.Composite.ViewPart', 'VeldeBex.Windows.Forms', 'IXLEDEX.GoodReturn.UI.GoodReturnList', 'IXLEDEX.GoodReturn.UI', 'GRTListView', 'TRANSIENT', 0, 'NPOS', NULL);

-- IXLEDEX.DepRefBill.Business
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('NPOS.Types.DepRefBill.IDepRefBillDataAccess', 'NPOS.Types', 'IXLEDEX.DepRefBill.DataAccess.SQL.DepRefBillDataAccess', 'IXLEDEX.DepRefBill.Business', NULL, 'TRANSIENT', 0, 'NPOS', NULL),
    ('NPOS.Types.DepRefBill.IDepositBillBackOffice', 'NPOS.Types', 'IXLEDEX.DepRefBill.Business.DepositBillBackOffice', 'IXLEDEX.DepRefBill.Business', NULL, 'TRANSIENT', 0, 'NPOS', NULL),
    ('NPOS.Types.DepRefBill.IDepositBillPOS', 'NPOS.Types', 'IXLEDEX.DepRefBill.Business.DepositBillPOS', 'IXLEDEX.DepRefBill.Business', NULL, 'TRANSIENT', 0, 'NPOS', NULL),
    ('NPOS.Types.DepRefBill.IRefundBillBackOffice', 'NPOS.Types', 'IXLEDEX.DepRefBill.Business.RefundBillBackOffice', 'IXLEDEX.DepRefBill.Business', NULL, 'TRANSIENT', 0, 'NPOS', NULL);

-- IXLEDEX.BarcodePrinting
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('NPOS.Types.BarcodePrinting.IBarcodePrintingModel', 'NPOS.Types', 'IXLEDEX.BarcodePrinting.Business.BarcodePrintingModel', 'IXLEDEX.BarcodePrinting', NULL, 'TRANSIENT', 0, 'NPOS', NULL),
    ('NPOS.Types.DataAccess.IBarcodePrintingDataAccess', 'NPOS.Types', 'IXLEDEX.BarcodePrinting.DataAccess.SQL.BarcodePrintingDataAccess', 'IXLEDEX.BarcodePrinting', NULL, 'TRANSIENT', 0, 'NPOS', NULL);

-- IXLEDEX.Promotion
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('NPOS.Types.Promotion.IPromotion', 'NPOS.Types', 'IXLEDEX.Promotion.Business.PromotionModel', 'IXLEDEX.Promotion', NULL, 'TRANSIENT', 0, 'NPOS', NULL),
    ('NPOS.Types.Promotion.IPromotionDataAccess', 'NPOS.Types', 'IXLEDEX.Promotion.DataAccess.SQL.PromotionDataAccess', 'IXLEDEX.Promotion', NULL, 'TRANSIENT', 0, 'NPOS', NULL);

-- IXLEDEX.Promotion.UI
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('VeldeBex.Windows.Forms.Composite.ViewPart', 'VeldeBex.Windows.Forms', 'IXLEDEX.Promotion.UI.ApplicablePromoList', 'IXLEDEX.Promotion.UI', 'ApplicablePromoListView', 'TRANSIENT', 0, 'NPOS', NULL);

-- IXLEDEX.GiftVoucher
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('NPOS.Types.GiftVoucher.IGVBill', 'NPOS.Types', 'IXLEDEX.GiftVoucher.Business.GVBillModel', 'IXLEDEX.GiftVoucher', NULL, 'TRANSIENT', 0, 'NPOS', NULL),
    ('NPOS.Types.GiftVoucher.IGVBillDataAccess', 'NPOS.Types', 'IXLEDEX.GiftVoucher.DataAccess.SQL.GVBillDataAccess', 'IXLEDEX.GiftVoucher', NULL, 'TRANSIENT', 0, 'NPOS', NULL);

-- Common.ReportLayout
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('Common.Types.ReportLayout.IReportLayout', 'Common.Types', 'Common.ReportLayout.Business.ReportLayoutModel', 'Common.ReportLayout', NULL, 'TRANSIENT', 0, 'NPOS', NULL),
    ('Common.Types.ReportLayout.IReportLayoutDataAccess', 'Common.Types', 'Common.ReportLayout.DataAccess.SQL.ReportLayoutDataAccess', 'Common.ReportLayout', NULL, 'TRANSIENT', 0, 'NPOS', NULL);

-- Common.Lookups
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('Common.Types.Lookups.ILookupDataAccess', 'Common.Types', 'Common.Lookups.DataAccess.SQL.LookupDataAccess', 'Common.Lookups', NULL, 'TRANSIENT', 0, 'NPOS', NULL);

-- IXLEDEX.Purchase.Business
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('NPOS.Types.Purchase.IPurchaseDocumentViewModel', 'NPOS.Types', 'IXLEDEX.Purchase.Business.PurchaseDocumentViewModel', 'IXLEDEX.Purchase.Business', NULL, 'TRANSIENT', 0, 'NPOS', NULL),
    ('NPOS.Types.Purchase.IPurchaseReturnDocumentViewModel', 'NPOS.Types', 'IXLEDEX.Purchase.Business.PurchaseReturnDocumentViewModel', 'IXLEDEX.Purchase.Business', NULL, 'TRANSIENT', 0, 'NPOS', NULL);

-- IXLEDEX.Customer
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('NPOS.Types.Customer.ICustomer', 'NPOS.Types', 'IXLEDEX.Customer.Business.CustomerModel', 'IXLEDEX.Customer', NULL, 'TRANSIENT', 0, 'NPOS', NULL),
    ('NPOS.Types.Customer.ICustomerDataAccess', 'NPOS.Types', 'IXLEDEX.Customer.DataAccess.SQL.CustomerDataAccess', 'IXLEDEX.Customer', NULL, 'TRANSIENT', 0, 'NPOS', NULL),
    ('VeldeBex.Types.Lookup.ILookupReader', 'VeldeBex.Types', 'IXLEDEX.Customer.Business.CardLookupReader', 'IXLEDEX.Customer', 'CardLookup', 'TRANSIENT', 0, 'NPOS', NULL),
    ('VeldeBex.Types.Lookup.ILookupReader', 'VeldeBex.Types', 'IXLEDEX.Customer.Business.CustomerLookupReader', 'IXLEDEX.Customer', 'CustomerLookup', 'TRANSIENT', 0, 'NPOS', NULL);

-- IXLEDEX.StockPointTransfer
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('NPOS.Types.StockPointTransfer.IStockPointTransferDataAccess', 'NPOS.Types', 'IXLEDEX.StockPointTransfer.DataAccess.SQL.StockPointTransferDataAccess', 'IXLEDEX.StockPointTransfer', NULL, 'TRANSIENT', 0, 'NPOS', NULL);

-- IXLEDEX.PaymentDrop.UI
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('VeldeBex.Windows.Forms.Composite.ViewPart', 'VeldeBex.Windows.Forms', 'IXLEDEX.PaymentDrop.UI.PayDropList', 'IXLEDEX.PaymentDrop.UI', 'PayDropList', 'TRANSIENT', 0, 'NPOS', NULL);

-- IXLEDEX.PayInPayOut.UI
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('VeldeBex.Windows.Forms.Composite.ViewPart', 'VeldeBex.Windows.Forms', 'IXLEDEX.PayInPayOut.UI.BelroZaInOutList', 'IXLEDEX.PayInPayOut.UI', 'BelroZaInOutList', 'TRANSIENT', 0, 'NPOS', NULL);

-- IXLEDEX.Reporting
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('NPOS.Types.Reporting.IReportingModel', 'NPOS.Types', 'IXLEDEX.Reporting.ReportingModel', 'IXLEDEX.Reporting', NULL, 'TRANSIENT', 0, 'NPOS', NULL),
    ('VeldeBex.Reporting.IReportDataService', 'VeldeBex', 'IXLEDEX.Reporting.Services.BelroZaDropDataService', 'IXLEDEX.Reporting', 'BelroZaDropReport', 'TRANSIENT', 0, 'NPOS', NULL),
    ('VeldeBex.Reporting.IReportDataService', 'VeldeBex', 'IXLEDEX.Reporting.Services.BelroZaInOutDataService', 'IXLEDEX.Reporting', 'BelroZaInOutReport', 'TRANSIENT', 0, 'NPOS', NULL),
    ('VeldeBex.Reporting.IReportDataService', 'VeldeBex', 'IXLEDEX.Reporting.Services.CustomerOutStandingReportDataService', 'IXLEDEX.Reporting', 'CustomerOutstandingReport', 'TRANSIENT', 0, 'NPOS', NULL),
    ('VeldeBex.Reporting.IReportDataService', 'VeldeBex', 'IXLEDEX.Reporting.Services.DailySummaryReportDataService', 'IXLEDEX.Reporting', 'DailySummaryReport', 'TRANSIENT', 0, 'NPOS', NULL),
    ('VeldeBex.Reporting.IReportDataService', 'VeldeBex', 'IXLEDEX.Reporting.Services.DeliverySlipReportDataService', 'IXLEDEX.Reporting', 'DeliverySlipReport', 'TRANSIENT', 0, 'NPOS', NULL),
    ('VeldeBex.Reporting.IReportDataService', 'VeldeBex', 'IXLEDEX.Reporting.Services.DeliverySlipVoidReportDataService', 'IXLEDEX.Reporting', 'DeliverySlipVoidReport', 'TRANSIENT', 0, 'NPOS', NULL),
    ('VeldeBex.Reporting.IReportDataService', 'VeldeBex', 'IXLEDEX.Reporting.Services.DepositBillReportDataService', 'IXLEDEX.Reporting', 'DepositBillReport', 'TRANSIENT', 0, 'NPOS', NULL),
    ('VeldeBex.Reporting.IReportDataService', 'VeldeBex', 'IXLEDEX.Reporting.Services.GRTReportDataService', 'IXLEDEX.Reporting', 'GRTReport', 'TRANSIENT', 0, 'NPOS', NULL),
    ('VeldeBex.Reporting.IReportDataService', 'VeldeBex', 'IXLEDEX.Reporting.Services.GVBillReportDataService', 'IXLEDEX.Reporting', 'GVInvoiceReport', 'TRANSIENT', 0, 'NPOS', NULL),
    ('VeldeBex.Reporting.IReportDataService', 'VeldeBex', 'IXLEDEX.Reporting.Services.GRCReportDataService', 'IXLEDEX.Reporting', 'GoodsReceiveReport', 'TRANSIENT', 0, 'NPOS', NULL),
    ('VeldeBex.Reporting.IReportDataService', 'VeldeBex', 'IXLEDEX.Reporting.Services.HoldPosBillReportDataService', 'IXLEDEX.Reporting', 'HoldPosBillReport', 'TRANSIENT', 0, 'NPOS', NULL),
    ('VeldeBex.Reporting.IReportDataService', 'VeldeBex', 'IXLEDEX.Reporting.Services.POSBillReportDataService', 'IXLEDEX.Reporting', 'POSInvoiceReport', 'TRANSIENT', 0, 'NPOS', NULL),
    ('VeldeBex.Reporting.IReportDataService', 'VeldeBex', 'IXLEDEX.Reporting.Services.POSOrderReportDataService', 'IXLEDEX.Reporting', 'POSOrder', 'TRANSIENT', 0, 'NPOS', NULL),
    ('VeldeBex.Reporting.IReportDataService', 'VeldeBex', 'IXLEDEX.Reporting.Services.POSOrderReportDataService', 'IXLEDEX.Reporting', 'POSOrderReport', 'TRANSIENT', 0, 'NPOS', NULL),
    ('VeldeBex.Reporting.IReportDataService', 'VeldeBex', 'IXLEDEX.Reporting.Services.POSVoidBillReportDataService', 'IXLEDEX.Reporting', 'POSVoidBillReport', 'TRANSIENT', 0, 'NPOS', NULL),
    ('VeldeBex.Reporting.IReportDataService', 'VeldeBex', 'IXLEDEX.Reporting.Services.PTCBillDataService', 'IXLEDEX.Reporting', 'PTCBillReport', 'TRANSIENT', 0, 'NPOS', NULL),
    ('VeldeBex.Reporting.IReportDataService', 'VeldeBex', 'IXLEDEX.Reporting.Services.PacketDocumentDataService', 'IXLEDEX.Reporting', 'PacketReport', 'TRANSIENT', 0, 'NPOS', NULL),
    ('VeldeBex.Reporting.IReportDataService', 'VeldeBex', 'IXLEDEX.Reporting.Services.RefundBillReportDataService', 'IXLEDEX.Reporting', 'RefundBillReport', 'TRANSIENT', 0, 'NPOS', NULL),
    ('VeldeBex.Reporting.IReportDataService', 'VeldeBex', 'IXLEDEX.Reporting.Services.SettlementReportDataService', 'IXLEDEX.Reporting', 'SettlementReport', 'TRANSIENT', 0, 'NPOS', NULL),
    ('VeldeBex.Reporting.IReportDataService', 'VeldeBex', 'IXLEDEX.Reporting.Services.SPTReportDataServices', 'IXLEDEX.Reporting', 'StockPointTransferReport', 'TRANSIENT', 0, 'NPOS', NULL),
    ('VeldeBex.Reporting.IReportDataService', 'VeldeBex', 'IXLEDEX.Reporting.Services.TaxSummaryReportDataService', 'IXLEDEX.Reporting', 'TaxSummaryReport', 'TRANSIENT', 0, 'NPOS', NULL);

-- IXLEDEX.MyStore
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('NPOS.Types.MyStore.IMyStoreDataAccess', 'NPOS.Types', 'IXLEDEX.MyStore.DataAccess.SQL.MyStoreDataAccess', 'IXLEDEX.MyStore', NULL, 'TRANSIENT', 0, 'NPOS', NULL),
    ('VeldeBex.Types.Lookup.ILookupReader', 'VeldeBex.Types', 'IXLEDEX.MyStore.Business.ReplenishmentSourceLookupReader', 'IXLEDEX.MyStore', 'ReplenishmentSourceLookup', 'TRANSIENT', 0, 'NPOS', NULL),
    ('NPOS.Types.MyStore.IMyStore', 'NPOS.Types', 'IXLEDEX.MyStore.Business.MyStoreModel', 'IXLEDEX.MyStore', NULL, 'TRANSIENT', 0, 'NPOS', NULL);

-- IXLEDEX.MyStore.UI.Presentation
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('VeldeBex.Windows.Forms.Composite.ViewPart', 'VeldeBex.Windows.Forms', 'IXLEDEX.MyStore.UI.Presentation.MyStoreView', 'IXLEDEX.MyStore.UI.Presentation', 'MyStoreView', 'TRANSIENT', 0, 'NPOS', NULL);

-- IXLEDEX.PayInPayOut
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('NPOS.Types.PayInPayOut.IPayInPayOut', 'NPOS.Types', 'IXLEDEX.PayInPayOut.Business.PayInPayOutBase', 'IXLEDEX.PayInPayOut', NULL, 'TRANSIENT', 0, 'NPOS', NULL),
    ('NPOS.Types.PayInPayOut.IPayInPayOutBackOffice', 'NPOS.Types', 'IXLEDEX.PayInPayOut.Business.PayInPayOutBackOffice', 'IXLEDEX.PayInPayOut', NULL, 'TRANSIENT', 0, 'NPOS', NULL),
    ('NPOS.Types.PayInPayOut.IPayInPayOutDataAccess', 'NPOS.Types', 'IXLEDEX.PayInPayOut.DataAccess.PayInPayOutDataAccess', 'IXLEDEX.PayInPayOut', NULL, 'TRANSIENT', 0, 'NPOS', NULL),
    ('NPOS.Types.PayInPayOut.IPayInPayOutPOS', 'NPOS.Types', 'IXLEDEX.PayInPayOut.Business.PayInPayOutPOS', 'IXLEDEX.PayInPayOut', NULL, 'TRANSIENT', 0, 'NPOS', NULL);

-- IXLEDEX.Settlement
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('NPOS.Types.Settlement.ISettlementDataAccess', 'NPOS.Types', 'IXLEDEX.Settlement.DataAccess.SQL.SettlementDataAccess', 'IXLEDEX.Settlement', NULL, 'TRANSIENT', 0, 'NPOS', NULL);

-- Common.ReportLayout.UI
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('VeldeBex.Windows.Forms.Composite.ViewPart', 'VeldeBex.Windows.Forms', 'Common.ReportLayout.UI.ReportLayoutList', 'Common.ReportLayout.UI', 'ReportLayoutListView', 'TRANSIENT', 0, 'NPOS', NULL);

-- IXLEDEX.DataSync.EventHandler
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('Common.Types.DataSync.IDXEventPublishedHandler', 'Common.Types', 'IXLEDEX.DataSync.EventHandler.Business.DXEventPublishedHandler', 'IXLEDEX.DataSync.EventHandler', NULL, 'TRANSIENT', 0, 'NPOS', 'RegistrarNPOS names NPOS.DataSync.EventHandler.Business.DXEventPublishedHandler'),
    ('NPOS.Types.DataSync.IDataSyncEventHandlerDataAccess', 'NPOS.Types', 'IXLEDEX.DataSync.EventHandler.DataAccess.SQL.DataSyncEventHandlerDataAccess', 'IXLEDEX.DataSync.EventHandler', NULL, 'TRANSIENT', 0, 'NPOS', 'RegistrarNPOS names NPOS.DataSync.EventHandler.DataAccess.SQL.DataSyncEventHandlerDataAccess'),
    ('Common.Types.DataSync.IDXEventHandler', 'Common.Types', 'IXLEDEX.DataSync.EventHandler.Business.DXAllocateItemHandler', 'IXLEDEX.DataSync.EventHandler', 'ALLOCATEITEM', 'TRANSIENT', 0, 'NPOS', 'RegistrarNPOS names NPOS.DataSync.EventHandler.Business.DXAllocateItemHandler'),
    ('Common.Types.DataSync.IDXEventHandler', 'Common.Types', 'IXLEDEX.DataSync.EventHandler.Business.DXAllocationAssignHandler', 'IXLEDEX.DataSync.EventHandler', 'ALLOCATIONASSIGN', 'TRANSIENT', 0, 'NPOS', 'RegistrarNPOS names NPOS.DataSync.EventHandler.Business.DXAllocationAssignHandler'),
    ('Common.Types.DataSync.IDXEventHandler', 'Common.Types', 'IXLEDEX.DataSync.EventHandler.Business.DXAllocationChangeHandler', 'IXLEDEX.DataSync.EventHandler', 'ALLOCATIONCHANGE', 'TRANSIENT', 0, 'NPOS', 'RegistrarNPOS names NPOS.DataSync.EventHandler.Business.DXAllocationChangeHandler'),
    ('Common.Types.DataSync.IDXEventHandler', 'Common.Types', 'IXLEDEX.DataSync.EventHandler.Business.DXArticleChangeHandler', 'IXLEDEX.DataSync.EventHandler', 'ARTICLECHANGE', 'TRANSIENT', 0, 'NPOS', 'RegistrarNPOS names NPOS.DataSync.EventHandler.Business.DXArticleChangeHandler'),
    ('Common.Types.DataSync.IDXEventHandler', 'Common.Types', 'IXLEDEX.DataSync.EventHandler.Business.DXAuditPlanAssignHandler', 'IXLEDEX.DataSync.EventHandler', 'AUDITPLANASSIGN', 'TRANSIENT', 0, 'NPOS', 'RegistrarNPOS names NPOS.DataSync.EventHandler.Business.DXAuditPlanAssignHandler'),
    ('Common.Types.DataSync.IDXEventHandler', 'Common.Types', 'IXLEDEX.DataSync.EventHandler.Business.DXAuditPlanChangeHandler', 'IXLEDEX.DataSync.EventHandler', 'AUDITPLANCHANGE', 'TRANSIENT', 0, 'NPOS', 'RegistrarNPOS names NPOS.DataSync.EventHandler.Business.DXAuditPlanChangeHandler'),
    ('Common.Types.DataSync.IDXEventHandler', 'Common.Types', 'IXLEDEX.DataSync.EventHandler.Business.DXAuditPlanRemoveHandler', 'IXLEDEX.DataSync.EventHandler', 'AUDITPLANREMOVE', 'TRANSIENT', 0, 'NPOS', 'RegistrarNPOS names NPOS.DataSync.EventHandler.Business.DXAuditPlanRemoveHandler'),
    ('Common.Types.DataSync.IDXEventHandler', 'Common.Types', 'IXLEDEX.DataSync.EventHandler.Business.DXAutoTransferHandler', 'IXLEDEX.DataSync.EventHandler', 'AUTOTRANSFER', 'TRANSIENT', 0, 'NPOS', 'RegistrarNPOS names NPOS.DataSync.EventHandler.Business.DXAutoTransferHandler'),
    ('Common.Types.DataSync.IDXEventHandler', 'Common.Types', 'IXLEDEX.DataSync.EventHandler.Business.DXBenefitChangeHandler', 'IXLEDEX.DataSync.EventHandler', 'BENEFITCHANGE', 'TRANSIENT', 0, 'NPOS', 'RegistrarNPOS names NPOS.DataSync.EventHandler.Business.DXBenefitChangeHandler'),
    ('Common.Types.DataSync.IDXEventHandler', 'Common.Types', 'IXLEDEX.DataSync.EventHandler.Business.DXCardInfoChangeHandler', 'IXLEDEX.DataSync.EventHandler', 'CARDINFOCHANGE', 'TRANSIENT', 0, 'NPOS', 'RegistrarNPOS names NPOS.DataSync.EventHandler.Business.DXCardInfoChangeHandler'),
    ('Common.Types.DataSync.IDXEventHandler', 'Common.Types', 'IXLEDEX.DataSync.EventHandler.Business.DXCardSendHandler', 'IXLEDEX.DataSync.EventHandler', 'CARDSEND', 'TRANSIENT', 0, 'NPOS', 'RegistrarNPOS names NPOS.DataSync.EventHandler.Business.DXCardSendHandler'),
    ('Common.Types.DataSync.IDXEventHandler', 'Common.Types', 'IXLEDEX.DataSync.EventHandler.Business.DXChargeChangeHandler', 'IXLEDEX.DataSync.EventHandler', 'CHARGECHANGE', 'TRANSIENT', 0, 'NPOS', 'RegistrarNPOS names NPOS.DataSync.EventHandler.Business.DXChargeChangeHandler'),
    ('Common.Types.DataSync.IDXEventHandler', 'Common.Types', 'IXLEDEX.DataSync.EventHandler.Business.DXCurrencyChangeHandler', 'IXLEDEX.DataSync.EventHandler', 'CURRENCYCHANGE', 'TRANSIENT', 0, 'NPOS', 'RegistrarNPOS names NPOS.DataSync.EventHandler.Business.DXCurrencyChangeHandler'),
    ('Common.Types.DataSync.IDXEventHandler', 'Common.Types', 'IXLEDEX.DataSync.EventHandler.Business.DXDepartmentChangeHandler', 'IXLEDEX.DataSync.EventHandler', 'DEPARTMENTCHANGE', 'TRANSIENT', 0, 'NPOS', 'RegistrarNPOS names NPOS.DataSync.EventHandler.Business.DXDepartmentChangeHandler'),
    ('Common.Types.DataSync.IDXEventHandler', 'Common.Types', 'IXLEDEX.DataSync.EventHandler.Business.DXDepartmentRemoveHandler', 'IXLEDEX.DataSync.EventHandler', 'DEPARTMENTREMOVE', 'TRANSIENT', 0, 'NPOS', 'RegistrarNPOS names NPOS.DataSync.EventHandler.Business.DXDepartmentRemoveHandler'),
    ('Common.Types.DataSync.IDXEventHandler', 'Common.Types', 'IXLEDEX.DataSync.EventHandler.Business.DXDiscountChangeHandler', 'IXLEDEX.DataSync.EventHandler', 'DISCOUNTCHANGE', 'TRANSIENT', 0, 'NPOS', 'RegistrarNPOS names NPOS.DataSync.EventHandler.Business.DXDiscountChangeHandler'),
    ('Common.Types.DataSync.IDXEventHandler', 'Common.Types', 'IXLEDEX.DataSync.EventHandler.Business.DXDivisionChangeHandler', 'IXLEDEX.DataSync.EventHandler', 'DIVISIONCHANGE', 'TRANSIENT', 0, 'NPOS', 'RegistrarNPOS names NPOS.DataSync.EventHandler.Business.DXDivisionChangeHandler'),
    ('Common.Types.DataSync.IDXEventHandler', 'Common.Types', 'IXLEDEX.DataSync.EventHandler.Business.DXDivisionRemoveHandler', 'IXLEDEX.DataSync.EventHandler', 'DIVISIONREMOVE', 'TRANSIENT', 0, 'NPOS', 'RegistrarNPOS names NPOS.DataSync.EventHandler.Business.DXDivisionRemoveHandler'),
    ('Common.Types.DataSync.IDXEventHandler', 'Common.Types', 'IXLEDEX.DataSync.EventHandler.Business.DXDocSchemeChangeHandler', 'IXLEDEX.DataSync.EventHandler', 'DOCSCHEMECHANGE', 'TRANSIENT', 0, 'NPOS', 'RegistrarNPOS names NPOS.DataSync.EventHandler.Business.DXDocSchemeChangeHandler'),
    ('Common.Types.DataSync.IDXEventHandler', 'Common.Types', 'IXLEDEX.DataSync.EventHandler.Business.DXGVAllocationHandler', 'IXLEDEX.DataSync.EventHandler', 'GVALLOCATE', 'TRANSIENT', 0, 'NPOS', 'RegistrarNPOS names NPOS.DataSync.EventHandler.Business.DXGVAllocationHandler'),
    ('Common.Types.DataSync.IDXEventHandler', 'Common.Types', 'IXLEDEX.DataSync.EventHandler.Business.DXItemChangeHandler', 'IXLEDEX.DataSync.EventHandler', 'ITEMCHANGE', 'TRANSIENT', 0, 'NPOS', 'RegistrarNPOS names NPOS.DataSync.EventHandler.Business.DXItemChangeHandler'),
    ('Common.Types.DataSync.IDXEventHandler', 'Common.Types', 'IXLEDEX.DataSync.EventHandler.Business.DXMOPAssignHandler', 'IXLEDEX.DataSync.EventHandler', 'MOPASSIGN', 'TRANSIENT', 0, 'NPOS', 'RegistrarNPOS names NPOS.DataSync.EventHandler.Business.DXMOPAssignHandler'),
    ('Common.Types.DataSync.IDXEventHandler', 'Common.Types', 'IXLEDEX.DataSync.EventHandler.Business.DXMOPAssignChangeHandler', 'IXLEDEX.DataSync.EventHandler', 'MOPASSIGNCHANGE', 'TRANSIENT', 0, 'NPOS', 'RegistrarNPOS names NPOS.DataSync.EventHandler.Business.DXMOPAssignChangeHandler'),
    ('Common.Types.DataSync.IDXEventHandler', 'Common.Types', 'IXLEDEX.DataSync.EventHandler.Business.DXMOPChangeHandler', 'IXLEDEX.DataSync.EventHandler', 'MOPCHANGE', 'TRANSIENT', 0, 'NPOS', 'RegistrarNPOS names NPOS.DataSync.EventHandler.Business.DXMOPChangeHandler'),
    ('Common.Types.DataSync.IDXEventHandler', 'Common.Types', 'IXLEDEX.DataSync.EventHandler.Business.DXMOPRemoveHandler', 'IXLEDEX.DataSync.EventHandler', 'MOPREMOVE', 'TRANSIENT', 0, 'NPOS', 'RegistrarNPOS names NPOS.DataSync.EventHandler.Business.DXMOPRemoveHandler'),
    ('Common.Types.DataSync.IDXEventHandler', 'Common.Types', 'IXLEDEX.DataSync.EventHandler.Business.DXOPNStockHandler', 'IXLEDEX.DataSync.EventHandler', 'OPNSTOCK', 'TRANSIENT', 0, 'NPOS', 'RegistrarNPOS names NPOS.DataSync.EventHandler.Business.DXOPNStockHandler'),
    ('Common.Types.DataSync.IDXEventHandler', 'Common.Types', 'IXLEDEX.DataSync.EventHandler.Business.DXLayoutChangeHandler', 'IXLEDEX.DataSync.EventHandler', 'PIVOTLAYOUTCHANGE', 'TRANSIENT', 0, 'NPOS', 'RegistrarNPOS names NPOS.DataSync.EventHandler.Business.DXLayoutChangeHandler'),
    ('Common.Types.DataSync.IDXEventHandler', 'Common.Types', 'IXLEDEX.DataSync.EventHandler.Business.DXPolicyAssignHandler', 'IXLEDEX.DataSync.EventHandler', 'POLICYASSIGN', 'TRANSIENT', 0, 'NPOS', 'RegistrarNPOS names NPOS.DataSync.EventHandler.Business.DXPolicyAssignHandler'),
    ('Common.Types.DataSync.IDXEventHandler', 'Common.Types', 'IXLEDEX.DataSync.EventHandler.Business.DXPolicyChangeHandler', 'IXLEDEX.DataSync.EventHandler', 'POLICYCHANGE', 'TRANSIENT', 0, 'NPOS', 'RegistrarNPOS names NPOS.DataSync.EventHandler.Business.DXPolicyChangeHandler'),
    ('Common.Types.DataSync.IDXEventHandler', 'Common.Types', 'IXLEDEX.DataSync.EventHandler.Business.DXPolicyRemoveHandler', 'IXLEDEX.DataSync.EventHandler', 'POLICYREMOVE', 'TRANSIENT', 0, 'NPOS', 'RegistrarNPOS names NPOS.DataSync.EventHandler.Business.DXPolicyRemoveHandler'),
    ('Common.Types.DataSync.IDXEventHandler', 'Common.Types', 'IXLEDEX.DataSync.EventHandler.Business.DXPromoChangeHandler', 'IXLEDEX.DataSync.EventHandler', 'PROMOCHANGE', 'TRANSIENT', 0, 'NPOS', 'RegistrarNPOS names NPOS.DataSync.EventHandler.Business.DXPromoChangeHandler'),
    ('Common.Types.DataSync.IDXEventHandler', 'Common.Types', 'IXLEDEX.DataSync.EventHandler.Business.DXReasonHandler', 'IXLEDEX.DataSync.EventHandler', 'REASON', 'TRANSIENT', 0, 'NPOS', 'RegistrarNPOS names NPOS.DataSync.EventHandler.Business.DXReasonHandler'),
    ('Common.Types.DataSync.IDXEventHandler', 'Common.Types', 'IXLEDEX.DataSync.EventHandler.Business.DXReportLayoutChangeHandler', 'IXLEDEX.DataSync.EventHandler', 'REPORTLAYOUTCHANGE', 'TRANSIENT', 0, 'NPOS', 'RegistrarNPOS names NPOS.DataSync.EventHandler.Business.DXReportLayoutChangeHandler'),
    ('Common.Types.DataSync.IDXEventHandler', 'Common.Types', 'IXLEDEX.DataSync.EventHandler.Business.DXSectionChangeHandler', 'IXLEDEX.DataSync.EventHandler', 'SECTIONCHANGE', 'TRANSIENT', 0, 'NPOS', 'RegistrarNPOS names NPOS.DataSync.EventHandler.Business.DXSectionChangeHandler'),
    ('Common.Types.DataSync.IDXEventHandler', 'Common.Types', 'IXLEDEX.DataSync.EventHandler.Business.DXSectionRemoveHandler', 'IXLEDEX.DataSync.EventHandler', 'SECTIONREMOVE', 'TRANSIENT', 0, 'NPOS', 'RegistrarNPOS names NPOS.DataSync.EventHandler.Business.DXSectionRemoveHandler'),
    ('Common.Types.DataSync.IDXEventHandler', 'Common.Types', 'IXLEDEX.DataSync.EventHandler.Business.DXSiteChangeHandler', 'IXLEDEX.DataSync.EventHandler', 'SITECHANGE', 'TRANSIENT', 0, 'NPOS', 'RegistrarNPOS names NPOS.DataSync.EventHandler.Business.DXSiteChangeHandler'),
    ('Common.Types.DataSync.IDXEventHandler', 'Common.Types', 'IXLEDEX.DataSync.EventHandler.Business.DXSitePublishHandler', 'IXLEDEX.DataSync.EventHandler', 'SITEPUBLISH', 'TRANSIENT', 0, 'NPOS', 'RegistrarNPOS names NPOS.DataSync.EventHandler.Business.DXSitePublishHandler'),
    ('Common.Types.DataSync.IDXEventHandler', 'Common.Types', 'IXLEDEX.DataSync.EventHandler.Business.DXSiteResetItemHandler', 'IXLEDEX.DataSync.EventHandler', 'SITERESETITEM', 'TRANSIENT', 0, 'NPOS', 'RegistrarNPOS names NPOS.DataSync.EventHandler.Business.DXSiteResetItemHandler'),
    ('Common.Types.DataSync.IDXEventHandler', 'Common.Types', 'IXLEDEX.DataSync.EventHandler.Business.DXSiteResetItemGroupHandler', 'IXLEDEX.DataSync.EventHandler', 'SITERESETITEMGROUP', 'TRANSIENT', 0, 'NPOS', 'RegistrarNPOS names NPOS.DataSync.EventHandler.Business.DXSiteResetItemGroupHandler'),
    ('Common.Types.DataSync.IDXEventHandler', 'Common.Types', 'IXLEDEX.DataSync.EventHandler.Business.DXSiteResetMasterHandler', 'IXLEDEX.DataSync.EventHandler', 'SITERESETMASTER', 'TRANSIENT', 0, 'NPOS', 'RegistrarNPOS names NPOS.DataSync.EventHandler.Business.DXSiteResetMasterHandler'),
    ('Common.Types.DataSync.IDXEventHandler', 'Common.Types', 'IXLEDEX.DataSync.EventHandler.Business.DXSiteResetPromoHandler', 'IXLEDEX.DataSync.EventHandler', 'SITERESETPROMO', 'TRANSIENT', 0, 'NPOS', 'RegistrarNPOS names NPOS.DataSync.EventHandler.Business.DXSiteResetPromoHandler'),
    ('Common.Types.DataSync.IDXEventHandler', 'Common.Types', 'IXLEDEX.DataSync.EventHandler.Business.DXStlmParamAccHandler', 'IXLEDEX.DataSync.EventHandler', 'STLMPARAMACC', 'TRANSIENT', 0, 'NPOS', 'RegistrarNPOS names NPOS.DataSync.EventHandler.Business.DXStlmParamAccHandler'),
    ('Common.Types.DataSync.IDXEventHandler', 'Common.Types', 'IXLEDEX.DataSync.EventHandler.Business.DXStlmParamOthHandler', 'IXLEDEX.DataSync.EventHandler', 'STLMPARAMOTH', 'TRANSIENT', 0, 'NPOS', 'RegistrarNPOS names NPOS.DataSync.EventHandler.Business.DXStlmParamOthHandler'),
    ('Common.Types.DataSync.IDXEventHandler', 'Common.Types', 'IXLEDEX.DataSync.EventHandler.Business.DXStlmRemoveHandler', 'IXLEDEX.DataSync.EventHandler', 'STLMREMOVE', 'TRANSIENT', 0, 'NPOS', 'RegistrarNPOS names NPOS.DataSync.EventHandler.Business.DXStlmRemoveHandler'),
    ('Common.Types.DataSync.IDXEventHandler', 'Common.Types', 'IXLEDEX.DataSync.EventHandler.Business.DXTermChangeHandler', 'IXLEDEX.DataSync.EventHandler', 'TERMCHANGE', 'TRANSIENT', 0, 'NPOS', 'RegistrarNPOS names NPOS.DataSync.EventHandler.Business.DXTermChangeHandler'),
    ('Common.Types.DataSync.IDXEventHandler', 'Common.Types', 'IXLEDEX.DataSync.EventHandler.Business.DXTransferHandler', 'IXLEDEX.DataSync.EventHandler', 'TRANSFER', 'TRANSIENT', 0, 'NPOS', 'RegistrarNPOS names NPOS.DataSync.EventHandler.Business.DXTransferHandler'),
    ('Common.Types.DataSync.IDXEventHandler', 'Common.Types', 'IXLEDEX.DataSync.EventHandler.Business.DXVATAssignHandler', 'IXLEDEX.DataSync.EventHandler', 'VATASSIGN', 'TRANSIENT', 0, 'NPOS', 'RegistrarNPOS names NPOS.DataSync.EventHandler.Business.DXVATAssignHandler'),
    ('Common.Types.DataSync.IDXEventHandler', 'Common.Types', 'IXLEDEX.DataSync.EventHandler.Business.DXVATChangeHandler', 'IXLEDEX.DataSync.EventHandler', 'VATCHANGE', 'TRANSIENT', 0, 'NPOS', 'RegistrarNPOS names NPOS.DataSync.EventHandler.Business.DXVATChangeHandler');

-- IXLEDEX.Terminal.UI
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('VeldeBex.Windows.Forms.Composite.ViewPart', 'VeldeBex.Windows.Forms', 'IXLEDEX.Terminal.UI.TerminalUI', 'IXLEDEX.Terminal.UI', 'TerminalView', 'TRANSIENT', 0, 'NPOS', NULL),
    ('VeldeBex.Windows.Forms.Composite.ViewPart', 'VeldeBex.Windows.Forms', 'IXLEDEX.Terminal.UI.POSSettingView', 'IXLEDEX.Terminal.UI', 'POSSettingView', 'TRANSIENT', 0, 'NPOS', 'Back Office POS Setting: this machine''s terminal screen');

-- IXLEDEX.GoodReceive
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('NPOS.Types.GoodReceive.IGoodReceive', 'NPOS.Types', 'IXLEDEX.GoodReceive.Business.GoodReceiveModel', 'IXLEDEX.GoodReceive', NULL, 'TRANSIENT', 0, 'NPOS', NULL),
    ('VeldeBex.Types.Lookup.ILookupReader', 'VeldeBex.Types', 'IXLEDEX.GoodReceive.Business.UnreconciledAdviceItemLookupReader', 'IXLEDEX.GoodReceive', 'UnreconciledAdviceItemLookup', 'TRANSIENT', 0, 'NPOS', NULL),
    ('VeldeBex.Types.Lookup.ILookupReader', 'VeldeBex.Types', 'IXLEDEX.GoodReceive.Business.UnreconciledAdvicePacketLookupReader', 'IXLEDEX.GoodReceive', 'UnreconciledAdvicePacketLookup', 'TRANSIENT', 0, 'NPOS', NULL);

-- IXLEDEX.POS.Invoice
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('IXLEDEX.POS.Invoice.Business.IInvoice', 'IXLEDEX.POS.Invoice', 'IXLEDEX.POS.Invoice.Business.InvoiceModel', 'IXLEDEX.POS.Invoice', NULL, 'CONTAINERCONTROLLED', 0, 'NPOS', NULL),
    ('IXLEDEX.POS.Invoice.Business.IPOSCustomer', 'IXLEDEX.POS.Invoice', 'IXLEDEX.POS.Invoice.Business.POSCustomer', 'IXLEDEX.POS.Invoice', NULL, 'TRANSIENT', 0, 'NPOS', NULL),
    ('IXLEDEX.POS.Invoice.DataAccess.IInvoiceDataAccess', 'IXLEDEX.POS.Invoice', 'IXLEDEX.POS.Invoice.DataAccess.SQL.InvoiceDataAccess', 'IXLEDEX.POS.Invoice', NULL, 'TRANSIENT', 0, 'NPOS', NULL),
    ('IXLEDEX.POS.Invoice.DataAccess.IPOSCustomerDataAccess', 'IXLEDEX.POS.Invoice', 'IXLEDEX.POS.Invoice.DataAccess.SQL.POSCustomerDataAccess', 'IXLEDEX.POS.Invoice', NULL, 'TRANSIENT', 0, 'NPOS', NULL),
    ('VeldeBex.Types.Lookup.ILookupReader', 'VeldeBex.Types', 'IXLEDEX.POS.Invoice.Business.POSLPCardLookupReader', 'IXLEDEX.POS.Invoice', 'POSCardLookup', 'TRANSIENT', 0, 'NPOS', NULL);

-- IXLEDEX.SMSNotification
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('VeldeBex.Windows.Forms.CompositeUI.PresenterBase', 'VeldeBex.Windows.Forms', 'IXLEDEX.SMSNotification.UI.Presenter.SMSNotificationPresenter', 'IXLEDEX.SMSNotification', 'SMSNotification', 'TRANSIENT', 0, 'NPOS', NULL);

-- IXLEDEX.GoodReturn
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('NPOS.Types.GoodReturn.IGoodReturn', 'NPOS.Types', 'IXLEDEX.GoodReturn.Business.GoodReturnModel', 'IXLEDEX.GoodReturn', NULL, 'TRANSIENT', 0, 'NPOS', NULL),
    ('NPOS.Types.GoodReturn.IGoodReturnDataAccess', 'NPOS.Types', 'IXLEDEX.GoodReturn.DataAccess.SQL.GoodReturnDataAccess', 'IXLEDEX.GoodReturn', NULL, 'TRANSIENT', 0, 'NPOS', NULL);

-- IXLEDEX.POS.Invoice.UI
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('VeldeBex.Windows.Forms.Composite.ViewPart', 'VeldeBex.Windows.Forms', 'IXLEDEX.POS.Invoice.UI.Invoice', 'IXLEDEX.POS.Invoice.UI', 'POS', 'TRANSIENT', 0, 'NPOS', NULL),
    ('VeldeBex.Windows.Forms.Composite.ViewPart', 'VeldeBex.Windows.Forms', 'IXLEDEX.POS.Invoice.UI.Invoice', 'IXLEDEX.POS.Invoice.UI', 'DELIVERYSLIP', 'TRANSIENT', 0, 'NPOS', 'the invoice screen on a delivery slip till (its task pad for slips)'),
    ('IXLEDEX.POS.Invoice.UI.Presentation.InvoicePresentation', 'IXLEDEX.POS.Invoice.UI', 'IXLEDEX.POS.Invoice.UI.Presentation.InvoicePresentation', 'IXLEDEX.POS.Invoice.UI', NULL, 'CONTAINERCONTROLLED', 0, 'NPOS', 'one presentation for the invoice screen and its action panels');

-- IXLEDEX.ItemPriceMgmt
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('VeldeBex.Types.Lookup.ILookupReader', 'VeldeBex.Types', 'IXLEDEX.ItemPriceMgmt.Business.MultiPriceItemLookupReader', 'IXLEDEX.ItemPriceMgmt', 'MultiPriceItemLookup', 'TRANSIENT', 0, 'NPOS', NULL);

-- IXLEDEX.Report
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('Common.Types.Analytics.IAnalysisReportModel', 'Common.Types', 'IXLEDEX.Report.Business.AnalysisReportModel', 'IXLEDEX.Report', NULL, 'TRANSIENT', 0, 'NPOS', NULL),
    ('NPOS.Types.Analytics.IAnalysisReportDataAccess', 'NPOS.Types', 'IXLEDEX.Report.DataAccess.SQL.AnalysisReportDataAccess', 'IXLEDEX.Report', NULL, 'TRANSIENT', 0, 'NPOS', NULL),
    ('NPOS.Types.Report.BackOffice.IBackOfficeReportDataAccess', 'NPOS.Types', 'IXLEDEX.Report.DataAccess.SQL.BackOfficeReportDataAccess', 'IXLEDEX.Report', NULL, 'TRANSIENT', 0, 'NPOS', NULL),
    ('NPOS.Types.Report.BackOffice.IBackOfficeReportModel', 'NPOS.Types', 'IXLEDEX.Report.Business.BackOfficeReportModel', 'IXLEDEX.Report', NULL, 'TRANSIENT', 0, 'NPOS', NULL),
    ('NPOS.Types.Report.Common.ICommonReportModel', 'NPOS.Types', 'IXLEDEX.Report.Business.CommonReportModel', 'IXLEDEX.Report', NULL, 'TRANSIENT', 0, 'NPOS', NULL),
    ('NPOS.Types.Report.IPOSReportDataAccess', 'NPOS.Types', 'IXLEDEX.Report.DataAccess.SQL.POSReportDataAccess', 'IXLEDEX.Report', NULL, 'TRANSIENT', 0, 'NPOS', NULL),
    ('NPOS.Types.Report.POS.IPOSReportModel', 'NPOS.Types', 'IXLEDEX.Report.Business.POSReportModel', 'IXLEDEX.Report', NULL, 'TRANSIENT', 0, 'NPOS', NULL);

-- IXLEDEX.PTCBill
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('NPOS.Types.PettyCash.IPTCBillDataAccess', 'NPOS.Types', 'IXLEDEX.PTCBill.DataAccess.SQL.PTCBillDataAccess', 'IXLEDEX.PTCBill', NULL, 'TRANSIENT', 0, 'NPOS', NULL),
    ('NPOS.Types.PettyCash.IPTCBillModel', 'NPOS.Types', 'IXLEDEX.PTCBill.Business.PTCBillModel', 'IXLEDEX.PTCBill', NULL, 'TRANSIENT', 0, 'NPOS', NULL),
    ('VeldeBex.Types.Lookup.ILookupReader', 'VeldeBex.Types', 'IXLEDEX.PTCBill.Business.PTCHeaderLookupReader', 'IXLEDEX.PTCBill', 'PTCHeadLookup', 'TRANSIENT', 0, 'NPOS', NULL);

-- IXLEDEX.Purchase.UI
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('VeldeBex.Windows.Forms.Composite.ViewPart', 'VeldeBex.Windows.Forms', 'IXLEDEX.Purchase.UI.PurchaseDocumentList', 'IXLEDEX.Purchase.UI', 'PurchaseDocumentList', 'TRANSIENT', 0, 'NPOS', NULL),
    ('VeldeBex.Windows.Forms.Composite.ViewPart', 'VeldeBex.Windows.Forms', 'IXLEDEX.Purchase.UI.PurchaseReturnDocumentList', 'IXLEDEX.Purchase.UI', 'PurchaseReturnDocumentList', 'TRANSIENT', 0, 'NPOS', NULL);

-- IXLEDEX.DataAccess.SQL
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('NPOS.Types.DataAccess.IMasterDataAccess', 'NPOS.Types', 'IXLEDEX.DataAccess.SQL.MasterDataAccess', 'IXLEDEX.DataAccess.SQL', NULL, 'TRANSIENT', 0, 'NPOS', NULL),
    ('NPOS.Types.DataAccess.ITransactionDataAccess', 'NPOS.Types', 'IXLEDEX.DataAccess.SQL.TransactionDataAccess', 'IXLEDEX.DataAccess.SQL', NULL, 'TRANSIENT', 0, 'NPOS', NULL);

-- Common.PivotLayout.UI
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('VeldeBex.Windows.Forms.Composite.ViewPart', 'VeldeBex.Windows.Forms', 'Common.PivotLayout.UI.PivotLayoutList', 'Common.PivotLayout.UI', 'PivotLayoutList', 'TRANSIENT', 0, 'NPOS', NULL);

-- IXLEDEX.GoodReceiveAdvice
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('VeldeBex.Types.Lookup.ILookupReader', 'VeldeBex.Types', 'IXLEDEX.GoodReceiveAdvice.Business.GoodReceiveAdviceLookupReader', 'IXLEDEX.GoodReceiveAdvice', 'GRAdviceLookup', 'TRANSIENT', 0, 'NPOS', NULL);

-- IXLEDEX.DepRefBill.UI
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('VeldeBex.Windows.Forms.Composite.ViewPart', 'VeldeBex.Windows.Forms', 'IXLEDEX.DepRefBill.UI.DepRefBillList', 'IXLEDEX.DepRefBill.UI', 'DepRefBillList', 'TRANSIENT', 0, 'NPOS', NULL);

-- Common.PivotLayout
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('Common.Types.Analytics.IAssortmentCreationDataAccess', 'Common.Types', 'Common.PivotLayout.DataAccess.SQL.AssortmentCreationDataAccess', 'Common.PivotLayout', NULL, 'TRANSIENT', 0, 'NPOS', NULL),
    ('Common.Types.Analytics.IAssortmentCreationModel', 'Common.Types', 'Common.PivotLayout.Business.AssortmentCreationModel', 'Common.PivotLayout', NULL, 'TRANSIENT', 0, 'NPOS', NULL),
    ('Common.Types.Analytics.IGlobalAssortmentFiltrationDataAccess', 'Common.Types', 'Common.PivotLayout.DataAccess.SQL.GlobalAssortmentFiltrationDataAccess', 'Common.PivotLayout', NULL, 'TRANSIENT', 0, 'NPOS', NULL),
    ('Common.Types.Analytics.IGlobalAssortmentFiltrationModel', 'Common.Types', 'Common.PivotLayout.Business.GlobalAssortmentFiltrationModel', 'Common.PivotLayout', NULL, 'TRANSIENT', 0, 'NPOS', NULL),
    ('Common.Types.Analytics.IGlobalSiteFiltrationModel', 'Common.Types', 'Common.PivotLayout.Business.GlobalSiteFiltrationModel', 'Common.PivotLayout', NULL, 'TRANSIENT', 0, 'NPOS', NULL),
    ('Common.Types.Analytics.IItemCriteria', 'Common.Types', 'Common.PivotLayout.Business.ItemCriteriaModel', 'Common.PivotLayout', NULL, 'TRANSIENT', 0, 'NPOS', NULL),
    ('Common.Types.Analytics.IPivotLayout', 'Common.Types', 'Common.PivotLayout.Business.PivotLayoutModel', 'Common.PivotLayout', NULL, 'TRANSIENT', 0, 'NPOS', NULL),
    ('Common.Types.Analytics.IPivotLayoutDataAccess', 'Common.Types', 'Common.PivotLayout.DataAccess.SQL.PivotLayoutDataAccess', 'Common.PivotLayout', NULL, 'TRANSIENT', 0, 'NPOS', NULL);

-- IXLEDEX.POSBillModification
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('NPOS.Types.POSBillModification.IPOSBillModificationDataAccess', 'NPOS.Types', 'IXLEDEX.POSBillModification.DataAccess.SQL.POSBillModificationDataAccess', 'IXLEDEX.POSBillModification', NULL, 'TRANSIENT', 0, 'NPOS', NULL),
    ('NPOS.Types.POSBillModification.IPOSBillModificationModel', 'NPOS.Types', 'IXLEDEX.POSBillModification.Business.POSBillModificationModel', 'IXLEDEX.POSBillModification', NULL, 'TRANSIENT', 0, 'NPOS', NULL);

-- IXLEDEX.Packet
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('NPOS.Types.Packet.IPacket', 'NPOS.Types', 'IXLEDEX.Packet.Business.PacketModel', 'IXLEDEX.Packet', NULL, 'TRANSIENT', 0, 'NPOS', NULL),
    ('NPOS.Types.Packet.IPacketDataAccess', 'NPOS.Types', 'IXLEDEX.Packet.DataAccess.SQL.PacketDataAccess', 'IXLEDEX.Packet', NULL, 'TRANSIENT', 0, 'NPOS', NULL);

-- IXLEDEX.Packet.UI (IXLEDEX.Packet.UI; 151 IXLEDEX.Packet.UI.WinForm is an older copy)
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('VeldeBex.Windows.Forms.Composite.ViewPart', 'VeldeBex.Windows.Forms', 'IXLEDEX.Packet.UI.PacketList', 'IXLEDEX.Packet.UI', 'PacketList', 'TRANSIENT', 0, 'NPOS', NULL);

-- IXLEDEX.POSOrder
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('NPOS.Types.POSOrder.IPOSOrder', 'NPOS.Types', 'IXLEDEX.POSOrder.Business.POSOrderModel', 'IXLEDEX.POSOrder', NULL, 'TRANSIENT', 0, 'NPOS', NULL),
    ('NPOS.Types.POSOrder.IPOSOrderDataAccess', 'NPOS.Types', 'IXLEDEX.POSOrder.DataAccess.SQL.POSOrderDataAccess', 'IXLEDEX.POSOrder', NULL, 'TRANSIENT', 0, 'NPOS', NULL);

-- IXLEDEX.GiftVoucher.UI
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('VeldeBex.Windows.Forms.CompositeUI.PresenterBase', 'VeldeBex.Windows.Forms', 'IXLEDEX.GiftVoucher.UI.Presenter.GVRevertPresenter', 'IXLEDEX.GiftVoucher.UI', 'GVRevert', 'TRANSIENT', 0, 'NPOS', NULL);

-- IXLEDEX.BarcodePrinting.UI.WinForm
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('VeldeBex.Windows.Forms.CompositeUI.PresenterBase', 'VeldeBex.Windows.Forms', 'IXLEDEX.BarcodePrinting.UI.WinForm.Presenter.BarcodePrintingPresenter', 'IXLEDEX.BarcodePrinting.UI.WinForm', 'BarcodePrinting', 'TRANSIENT', 0, 'NPOS', NULL);

-- IXLEDEX.Customer.UI.WinForm
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('VeldeBex.Windows.Forms.Composite.ViewPart', 'VeldeBex.Windows.Forms', 'IXLEDEX.Customer.UI.WinForm.CustomerList', 'IXLEDEX.Customer.UI.WinForm', 'CustomerListView', 'TRANSIENT', 0, 'NPOS', NULL);

-- IXLEDEX.GiftVoucher.UI.WinForm
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('VeldeBex.Windows.Forms.Composite.ViewPart', 'VeldeBex.Windows.Forms', 'IXLEDEX.GiftVoucher.UI.WinForm.GVBillList', 'IXLEDEX.GiftVoucher.UI.WinForm', 'GVBillView', 'TRANSIENT', 0, 'NPOS', NULL);

-- IXLEDEX.ItemMaster.UI.WinForm
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('VeldeBex.Windows.Forms.Composite.ViewPart', 'VeldeBex.Windows.Forms', 'IXLEDEX.ItemMaster.UI.WinForm.ItemMasterListUI', 'IXLEDEX.ItemMaster.UI.WinForm', 'ItemMasterListView', 'TRANSIENT', 0, 'NPOS', NULL);

-- IXLEDEX.ItemPriceMgmt.UI.WinForm
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('VeldeBex.Windows.Forms.Composite.ViewPart', 'VeldeBex.Windows.Forms', 'IXLEDEX.ItemPriceMgmt.UI.WinForm.ItemPriceMgmtUI', 'IXLEDEX.ItemPriceMgmt.UI.WinForm', 'ItemPriceView', 'TRANSIENT', 0, 'NPOS', NULL);

-- IXLEDEX.PTCBill.UI.WinForm
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('VeldeBex.Windows.Forms.Composite.ViewPart', 'VeldeBex.Windows.Forms', 'IXLEDEX.PTCBill.UI.WinForm.PTCBillList', 'IXLEDEX.PTCBill.UI.WinForm', 'PTCBillList', 'TRANSIENT', 0, 'NPOS', NULL);

-- IXLEDEX.Report.UI.WinForm
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('VeldeBex.Windows.Forms.Composite.ViewPart', 'VeldeBex.Windows.Forms', 'IXLEDEX.Report.UI.WinForm.BillRegister', 'IXLEDEX.Report.UI.WinForm', 'BillRegisterView', 'TRANSIENT', 0, 'NPOS', NULL),
    ('VeldeBex.Windows.Forms.Composite.ViewPart', 'VeldeBex.Windows.Forms', 'IXLEDEX.Report.UI.WinForm.DrawerSummary', 'IXLEDEX.Report.UI.WinForm', 'DrawerSummaryReportView', 'TRANSIENT', 0, 'NPOS', NULL),
    ('VeldeBex.Windows.Forms.Composite.ViewPart', 'VeldeBex.Windows.Forms', 'IXLEDEX.Report.UI.WinForm.GoodReceiveAdviceRegister', 'IXLEDEX.Report.UI.WinForm', 'GRAdviceRegisterReportView', 'TRANSIENT', 0, 'NPOS', NULL),
    ('VeldeBex.Windows.Forms.Composite.ViewPart', 'VeldeBex.Windows.Forms', 'IXLEDEX.Report.UI.WinForm.SaleStock', 'IXLEDEX.Report.UI.WinForm', 'SaleStockReportView', 'TRANSIENT', 0, 'NPOS', NULL),
    ('VeldeBex.Windows.Forms.Composite.ViewPart', 'VeldeBex.Windows.Forms', 'IXLEDEX.Report.UI.WinForm.StorePerformance', 'IXLEDEX.Report.UI.WinForm', 'StorePerformanceView', 'TRANSIENT', 0, 'NPOS', NULL);

-- IXLEDEX.StockAudit.UI.WinForm
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('VeldeBex.Windows.Forms.Composite.ViewPart', 'VeldeBex.Windows.Forms', 'IXLEDEX.StockAudit.UI.WinForm.StockAuditPlanList', 'IXLEDEX.StockAudit.UI.WinForm', 'AuditPlanList', 'TRANSIENT', 0, 'NPOS', NULL),
    ('VeldeBex.Windows.Forms.Composite.ViewPart', 'VeldeBex.Windows.Forms', 'IXLEDEX.StockAudit.UI.WinForm.AuditJournalList', 'IXLEDEX.StockAudit.UI.WinForm', 'StockAuditJournalListView', 'TRANSIENT', 0, 'NPOS', NULL),
    ('VeldeBex.Windows.Forms.Composite.ViewPart', 'VeldeBex.Windows.Forms', 'IXLEDEX.StockAudit.UI.WinForm.AuditCountList', 'IXLEDEX.StockAudit.UI.WinForm', 'AuditCountListView', 'TRANSIENT', 0, 'NPOS', NULL);

-- IXLEDEX.StockPointTransfer.UI.WinForm
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('VeldeBex.Windows.Forms.Composite.ViewPart', 'VeldeBex.Windows.Forms', 'IXLEDEX.StockPointTransfer.UI.WinForm.StockPointTransferList', 'IXLEDEX.StockPointTransfer.UI.WinForm', 'STFListView', 'TRANSIENT', 0, 'NPOS', NULL);

-- Classes whose interface no assembly declares yet (the name is the one their callers import, under
-- NPOS.Types); kept inactive until NPOS.Types declares it: then set Active to true.
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Active, Remarks) VALUES
    ('NPOS.Types.ItemMaster.IItemMasterDataAccess', 'NPOS.Types', 'IXLEDEX.ItemMaster.DataAccess.SQL.ItemMasterDataAccess', 'IXLEDEX.ItemMaster', NULL, 'TRANSIENT', 0, 'NPOS', true, NULL),
    ('NPOS.Types.StockAudit.IStockAuditCount', 'NPOS.Types', 'IXLEDEX.StockAudit.Business.StockAuditCountModel', 'IXLEDEX.StockAudit', NULL, 'TRANSIENT', 0, 'NPOS', true, NULL),
    ('NPOS.Types.StockAudit.IStockAuditJournal', 'NPOS.Types', 'IXLEDEX.StockAudit.Business.StockAuditJournalModel', 'IXLEDEX.StockAudit', NULL, 'TRANSIENT', 0, 'NPOS', true, NULL),
    ('NPOS.Types.TransferOrder.ITransferOrderDataAccess', 'NPOS.Types', 'IXLEDEX.TransferOrder.DataAccess.SQL.TransferOrderDataAccess', 'IXLEDEX.TransferOrder', NULL, 'TRANSIENT', 0, 'NPOS', true, NULL),
    ('NPOS.Types.SalesPerson.ISalesPerson', 'NPOS.Types', 'IXLEDEX.SalesPerson.Business.SalesPersonModel', 'IXLEDEX.SalesPerson', NULL, 'TRANSIENT', 0, 'NPOS', true, NULL),
    ('NPOS.Types.StockPointTransfer.IStockPointTransfer', 'NPOS.Types', 'IXLEDEX.StockPointTransfer.Business.StockPointTransferModel', 'IXLEDEX.StockPointTransfer', NULL, 'TRANSIENT', 0, 'NPOS', true, NULL),
    ('NPOS.Types.GoodReceive.IGoodReceiveDataAccess', 'NPOS.Types', 'IXLEDEX.GoodReceive.DataAccess.SQL.GoodReceiveDataAccess', 'IXLEDEX.GoodReceive', NULL, 'TRANSIENT', 0, 'NPOS', true, NULL),
    ('NPOS.Types.PaymentDrop.IPaymentDropBackOffice', 'NPOS.Types', 'IXLEDEX.PaymentDrop.Business.PaymentDropBackOffice', 'IXLEDEX.PaymentDrop', NULL, 'TRANSIENT', 0, 'NPOS', true, NULL),
    ('NPOS.Types.PaymentDrop.IPaymentDropDataAccess', 'NPOS.Types', 'IXLEDEX.PaymentDrop.DataAccess.PaymentDropDataAccess', 'IXLEDEX.PaymentDrop', NULL, 'TRANSIENT', 0, 'NPOS', true, NULL),
    ('NPOS.Types.PaymentDrop.IPaymentDropPOS', 'NPOS.Types', 'IXLEDEX.PaymentDrop.Business.PaymentDropPOS', 'IXLEDEX.PaymentDrop', NULL, 'TRANSIENT', 0, 'NPOS', true, NULL),
    ('NPOS.Types.ItemPriceMgmt.IItemPriceMgmtDataAccess', 'NPOS.Types', 'IXLEDEX.ItemPriceMgmt.DataAccess.SQL.ItemPriceMgmtDataAccess', 'IXLEDEX.ItemPriceMgmt', NULL, 'TRANSIENT', 0, 'NPOS', true, NULL),
    ('NPOS.Types.ItemPriceMgmt.IItemPriceMgmtModel', 'NPOS.Types', 'IXLEDEX.ItemPriceMgmt.Business.ItemPriceMgmtModel', 'IXLEDEX.ItemPriceMgmt', NULL, 'TRANSIENT', 0, 'NPOS', true, NULL),
    ('NPOS.Types.Inventory.IInventoryPostDataAccess', 'NPOS.Types', 'IXLEDEX.Inventory.DataAccess.SQL.InventoryPostDataAccess', 'IXLEDEX.Inventory', NULL, 'TRANSIENT', 0, 'NPOS', true, NULL),
    ('NPOS.Types.GoodReceiveAdvice.IGoodReceiveAdviceDataAccess', 'NPOS.Types', 'IXLEDEX.GoodReceiveAdvice.DataAccess.SQL.GoodReceiveAdviceDataAccess', 'IXLEDEX.GoodReceiveAdvice', NULL, 'TRANSIENT', 0, 'NPOS', true, NULL),
    ('NPOS.Types.POSOrder.IPOSOrderBackOffice', 'NPOS.Types', 'IXLEDEX.POSOrder.Business.POSOrderBackOffice', 'IXLEDEX.POSOrder', NULL, 'TRANSIENT', 0, 'NPOS', true, NULL),
    ('NPOS.Types.POSOrder.IPOSOrderPOS', 'NPOS.Types', 'IXLEDEX.POSOrder.Business.POSOrderPOS', 'IXLEDEX.POSOrder', NULL, 'TRANSIENT', 0, 'NPOS', true, NULL);

-- Registered in code by 132 Registrar.cs and 058 RegistrarNPOS.cs, whose RegisterTypes() no code
-- path calls; kept inactive (Active false): set Active to true where the program does not call them.
-- ISessionManager is left out: 058's SessionManager is a static class its callers call directly.
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Active, Remarks) VALUES
    ('VeldeBex.Types.Security.IAppUser', 'VeldeBex.Types', 'VeldeBex.Security.Business.AppUserModel', 'VeldeBex.Security', NULL, 'TRANSIENT', 0, 'NPOS', true, 'registered in code by VeldeBex.Types.Registrar'),
    ('VeldeBex.Types.Security.ISecurityRole', 'VeldeBex.Types', 'VeldeBex.Security.Business.SecurityRoleModel', 'VeldeBex.Security', NULL, 'TRANSIENT', 0, 'NPOS', true, 'registered in code by VeldeBex.Types.Registrar'),
    ('VeldeBex.Types.Security.ILocalPolicy', 'VeldeBex.Types', 'VeldeBex.Security.Business.LocalPolicyModel', 'VeldeBex.Security', NULL, 'TRANSIENT', 0, 'NPOS', true, 'registered in code by VeldeBex.Types.Registrar'),
    ('VeldeBex.Types.Security.IMasterPolicy', 'VeldeBex.Types', 'VeldeBex.Security.Business.MasterPolicyModel', 'VeldeBex.Security', NULL, 'TRANSIENT', 0, 'NPOS', true, 'registered in code by VeldeBex.Types.Registrar'),
    ('VeldeBex.Types.WinServices.IWinServiceManager', 'VeldeBex.Types', 'VeldeBex.WinServices.Business.WinServiceManagerModel', 'VeldeBex.WinServices', NULL, 'TRANSIENT', 0, 'NPOS', true, 'registered in code by VeldeBex.Types.Registrar'),
    ('VeldeBex.Windows.Forms.Composite.ViewPart', 'VeldeBex.Windows.Forms', 'VeldeBex.WinServices.UI.WinForm.WinJobManager', 'VeldeBex.WinServices.UI.WinForm', 'ServiceConfig', 'TRANSIENT', 0, 'NPOS', true, 'registered in code by VeldeBex.Types.Registrar'),
    ('VeldeBex.Windows.Forms.Composite.ViewPart', 'VeldeBex.Windows.Forms', 'VeldeBex.Security.UI.WinForm.ChangePasswordUI', 'VeldeBex.Security.UI.WinForm', 'PASSWORDCHANGEUI', 'TRANSIENT', 0, 'NPOS', true, 'registered in code by VeldeBex.Types.Registrar'),
    ('VeldeBex.Types.AppSettings.IAppSettings', 'VeldeBex.Types', 'VeldeBex.AppSettings.Business.AppSettingsModel', 'VeldeBex.AppSettings', NULL, 'TRANSIENT', 0, 'NPOS', true, 'registered in code by VeldeBex.Types.Registrar'),
    ('VeldeBex.Types.Lists.IListConfig', 'VeldeBex.Types', 'VeldeBex.Lists.Business.ListConfigModel', 'VeldeBex.Lists', NULL, 'TRANSIENT', 0, 'NPOS', true, 'registered in code by VeldeBex.Types.Registrar'),
    ('VeldeBex.Types.Lookup.ILookupReader', 'VeldeBex.Types', 'VeldeBex.Security.Business.PolicyLookupReader', 'VeldeBex.Security', 'PolicyLookup', 'TRANSIENT', 0, 'NPOS', true, 'registered in code by VeldeBex.Types.Registrar'),
    ('VeldeBex.Types.Lookup.ILookupReader', 'VeldeBex.Types', 'VeldeBex.Security.Business.RoleLookupReader', 'VeldeBex.Security', 'RoleLookup', 'TRANSIENT', 0, 'NPOS', true, 'registered in code by VeldeBex.Types.Registrar'),
    ('VeldeBex.Types.Lookup.ILookupReader', 'VeldeBex.Types', 'VeldeBex.Security.Business.AppUserLookupReader', 'VeldeBex.Security', 'AppUserLookup', 'TRANSIENT', 0, 'NPOS', true, 'registered in code by VeldeBex.Types.Registrar'),
    ('VeldeBex.Types.Lookup.ILookupReader', 'VeldeBex.Types', 'VeldeBex.Security.Business.CityLookupReader', 'VeldeBex.Security', 'CityLookup', 'TRANSIENT', 0, 'NPOS', true, 'registered in code by VeldeBex.Types.Registrar'),
    ('VeldeBex.Types.Lookup.ILookupReader', 'VeldeBex.Types', 'VeldeBex.Windows.Forms.Printing.PrinterLookupReader', 'VeldeBex.Windows.Forms', 'PrinterLookup', 'TRANSIENT', 0, 'NPOS', true, 'registered in code by VeldeBex.Types.Registrar'),
    ('VeldeBex.Types.Lookup.ILookupReader', 'VeldeBex.Types', 'VeldeBex.Windows.Forms.Printing.PaperSizeLookupReader', 'VeldeBex.Windows.Forms', 'PaperSizeLookup', 'TRANSIENT', 0, 'NPOS', true, 'registered in code by VeldeBex.Types.Registrar'),
    ('VeldeBex.Core.IServerDateTimeProvider', 'VeldeBex', 'VeldeBex.Core.DataAccessBaseSQL', 'VeldeBex.DataAccess', NULL, 'TRANSIENT', 0, 'NPOS', true, 'registered in code by VeldeBex.Types.Registrar'),
    ('VeldeBex.Types.Security.IAppUserDataAccess', 'VeldeBex.Types', 'VeldeBex.Security.DataAccess.SQL.AppUserDataAccess', 'VeldeBex.Security', NULL, 'TRANSIENT', 0, 'NPOS', true, 'registered in code by VeldeBex.Types.Registrar'),
    ('VeldeBex.Types.Security.ISecurityRoleDataAccess', 'VeldeBex.Types', 'VeldeBex.Security.DataAccess.SQL.SecurityRoleDataAccess', 'VeldeBex.Security', NULL, 'TRANSIENT', 0, 'NPOS', true, 'registered in code by VeldeBex.Types.Registrar'),
    ('VeldeBex.Types.Security.ILocalPolicyDataAccess', 'VeldeBex.Types', 'VeldeBex.Security.DataAccess.SQL.LocalPolicyDataAccess', 'VeldeBex.Security', NULL, 'TRANSIENT', 0, 'NPOS', true, 'registered in code by VeldeBex.Types.Registrar'),
    ('VeldeBex.Types.Security.IMasterPolicyDataAccess', 'VeldeBex.Types', 'VeldeBex.Security.DataAccess.SQL.MasterPolicyDataAccess', 'VeldeBex.Security', NULL, 'TRANSIENT', 0, 'NPOS', true, 'registered in code by VeldeBex.Types.Registrar'),
    ('VeldeBex.Types.AppSettings.IAppSettingDataAccess', 'VeldeBex.Types', 'VeldeBex.AppSettings.DataAccess.SQL.AppSettingDataAccess', 'VeldeBex.AppSettings', NULL, 'TRANSIENT', 0, 'NPOS', true, 'registered in code by VeldeBex.Types.Registrar'),
    ('VeldeBex.Types.WinServices.IWinServiceDataAccess', 'VeldeBex.Types', 'VeldeBex.WinServices.DataAccess.SQL.WinServiceDataAccess', 'VeldeBex.WinServices', NULL, 'TRANSIENT', 0, 'NPOS', true, 'registered in code by VeldeBex.Types.Registrar'),
    ('VeldeBex.Types.Lists.IListConfigDataAccess', 'VeldeBex.Types', 'VeldeBex.Lists.DataAccess.SQL.ListConfigDataAccess', 'VeldeBex.Lists', NULL, 'TRANSIENT', 0, 'NPOS', true, 'registered in code by VeldeBex.Types.Registrar'),
    ('Common.Types.DataSync.ISession', 'Common.Types', 'Common.DataSync.Business.Session', 'Common.DataSync', NULL, 'TRANSIENT', 0, 'NPOS', true, 'registered in code by Common.DataSync.Business.RegistrarNPOS'),
    ('Common.Types.DataSync.IPeer', 'Common.Types', 'Common.DataSync.Business.Peer', 'Common.DataSync', NULL, 'TRANSIENT', 0, 'NPOS', true, 'registered in code by Common.DataSync.Business.RegistrarNPOS'),
    ('Common.Types.DataSync.IPeerManager', 'Common.Types', 'Common.DataSync.Business.PeerManagerNPOS', 'Common.DataSync', NULL, 'CONTAINERCONTROLLED', 0, 'NPOS', true, 'registered in code by Common.DataSync.Business.RegistrarNPOS'),
    ('Common.Types.DataSync.IQueuedPublisher', 'Common.Types', 'Common.DataSync.Business.QueuedPublisher', 'Common.DataSync', NULL, 'TRANSIENT', 0, 'NPOS', true, 'registered in code by Common.DataSync.Business.RegistrarNPOS'),
    ('Common.Types.DataSync.IStatusSynchronizer', 'Common.Types', 'Common.DataSync.Business.StatusSynchronizer', 'Common.DataSync', NULL, 'TRANSIENT', 0, 'NPOS', true, 'registered in code by Common.DataSync.Business.RegistrarNPOS'),
    ('Common.Types.DataSync.IDataExchangeEvent', 'Common.Types', 'Common.DataSync.Business.DataExchangeEvent', 'Common.DataSync', NULL, 'TRANSIENT', 0, 'NPOS', true, 'registered in code by Common.DataSync.Business.RegistrarNPOS'),
    ('Common.Types.DataSync.IUnpublishedEvents', 'Common.Types', 'Common.DataSync.Business.UnpublishedEventsNPOS', 'Common.DataSync', NULL, 'TRANSIENT', 0, 'NPOS', true, 'registered in code by Common.DataSync.Business.RegistrarNPOS'),
    ('Common.Types.DataSync.ITransmitter', 'Common.Types', 'Common.DataSync.Business.Transmitter', 'Common.DataSync', NULL, 'TRANSIENT', 0, 'NPOS', true, 'registered in code by Common.DataSync.Business.RegistrarNPOS'),
    ('Common.Types.DataSync.IReceivedDataProcessor', 'Common.Types', 'Common.DataSync.Business.ReceivedDataProcessor', 'Common.DataSync', NULL, 'TRANSIENT', 0, 'NPOS', true, 'registered in code by Common.DataSync.Business.RegistrarNPOS'),
    ('Common.Types.DataSync.IReceiver', 'Common.Types', 'Common.DataSync.Business.Receiver', 'Common.DataSync', NULL, 'TRANSIENT', 0, 'NPOS', true, 'registered in code by Common.DataSync.Business.RegistrarNPOS'),
    ('Common.Types.DataSync.IDXEventHandler', 'Common.Types', 'Common.DataSync.Business.DXEventHandlerBase', 'Common.DataSync', NULL, 'TRANSIENT', 0, 'NPOS', true, 'registered in code by Common.DataSync.Business.RegistrarNPOS'),
    ('Common.Types.DataSync.IVersionManager', 'Common.Types', 'Common.DataSync.Business.VersionManager', 'Common.DataSync', NULL, 'TRANSIENT', 0, 'NPOS', true, 'registered in code by Common.DataSync.Business.RegistrarNPOS'),
    ('Common.Types.DataSync.IWebDBManager', 'Common.Types', 'Common.DataSync.Business.WebDBManager', 'Common.DataSync', NULL, 'TRANSIENT', 0, 'NPOS', true, 'registered in code by Common.DataSync.Business.RegistrarNPOS'),
    ('Common.Types.DataSync.ICustomPatchCirculator', 'Common.Types', 'Common.DataSync.Business.CustomPatchCirculator', 'Common.DataSync', NULL, 'TRANSIENT', 0, 'NPOS', true, 'registered in code by Common.DataSync.Business.RegistrarNPOS'),
    ('Common.Types.DataSync.IWebEventUpdater', 'Common.Types', 'Common.DataSync.Business.WebEventUpdater', 'Common.DataSync', NULL, 'TRANSIENT', 0, 'NPOS', true, 'registered in code by Common.DataSync.Business.RegistrarNPOS'),
    ('Common.Types.DataSync.IWebEventRetriever', 'Common.Types', 'Common.DataSync.Business.WebEventRetriever', 'Common.DataSync', NULL, 'TRANSIENT', 0, 'NPOS', true, 'registered in code by Common.DataSync.Business.RegistrarNPOS'),
    ('Common.Types.DataSync.ILogger', 'Common.Types', 'Common.DataSync.Infrastructure.FlatFileLogger', 'Common.DataSync.Infrastructure', NULL, 'CONTAINERCONTROLLED', 0, 'NPOS', true, 'registered in code by Common.DataSync.Business.RegistrarNPOS'),
    ('Common.Types.Alerts.IAlerts', 'Common.Types', 'Common.Alerts.Business.AlertModel', 'Common.Alerts', NULL, 'TRANSIENT', 0, 'NPOS', true, 'registered in code by Common.DataSync.Business.RegistrarNPOS'),
    ('Common.Types.Alerts.IAlertsDataAccess', 'Common.Types', 'Common.Alerts.DataAccess.SQL.AlertDataAccess', 'Common.Alerts', NULL, 'TRANSIENT', 0, 'NPOS', true, 'registered in code by Common.DataSync.Business.RegistrarNPOS'),
    ('Common.Types.DataSync.IDataSyncDataAccess', 'Common.Types', 'Common.DataSync.DataAccess.SQL.DataSyncDataAccess', 'Common.DataSync', NULL, 'TRANSIENT', 0, 'NPOS', true, 'registered in code by Common.DataSync.Business.RegistrarNPOS');
