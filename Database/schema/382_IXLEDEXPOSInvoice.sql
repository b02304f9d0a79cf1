-- The billing screen (part 093 IXLEDEX.POS.Invoice and its screens): the task its presentations
-- resolve (IXLEDEX.POS.Task.Business.ITask), one instance for the screen.
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('IXLEDEX.POS.Task.Business.ITask', 'IXLEDEX.POS.Invoice', 'IXLEDEX.POS.Task.Business.BillingTask', 'IXLEDEX.POS.Invoice', NULL, 'CONTAINERCONTROLLED', 0, 'NPOS', NULL);
