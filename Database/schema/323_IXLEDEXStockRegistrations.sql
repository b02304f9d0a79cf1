-- Registrations of the stock transactions' models whose interfaces NPOS.Types now declares.
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('NPOS.Types.GoodReceiveAdvice.IGoodReceiveAdviceBusinessModel', 'NPOS.Types', 'IXLEDEX.GoodReceiveAdvice.Business.GoodReceiveAdviceModel', 'IXLEDEX.GoodReceiveAdvice', NULL, 'TRANSIENT', 0, 'NPOS', NULL),
    ('NPOS.Types.TransferOrder.ITransferOrder', 'NPOS.Types', 'IXLEDEX.TransferOrder.Business.TransferOrderModel', 'IXLEDEX.TransferOrder', NULL, 'TRANSIENT', 0, 'NPOS', NULL);
