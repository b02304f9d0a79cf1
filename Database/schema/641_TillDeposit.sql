-- The till's deposit screen (F5 Tasks > Take Deposit): InvoicePresentation.ShowDeposiBillUI
-- resolves the view by its name "DepositBillPOSUI" as a ViewPart (part 121 IXLEDEX.DepRefBill.UI).
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('VeldeBex.Windows.Forms.Composite.ViewPart', 'VeldeBex.Windows.Forms', 'IXLEDEX.DepRefBill.UI.DepositBillPOSUI', 'IXLEDEX.DepRefBill.UI', 'DepositBillPOSUI', 'TRANSIENT', 0, 'NPOS', NULL);
