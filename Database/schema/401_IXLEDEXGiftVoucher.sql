-- IXLEDEX.GiftVoucher: the gift voucher revert model and its data access.
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('NPOS.Types.GVRevert.IGVRevertModel', 'NPOS.Types', 'IXLEDEX.GiftVoucher.Business.GVRevertModel', 'IXLEDEX.GiftVoucher', NULL, 'TRANSIENT', 0, 'NPOS', NULL),
    ('NPOS.Types.GVRevert.IGVRevertDataAccess', 'NPOS.Types', 'IXLEDEX.GiftVoucher.DataAccess.SQL.GVRevertDataAccess', 'IXLEDEX.GiftVoucher', NULL, 'TRANSIENT', 0, 'NPOS', NULL);
