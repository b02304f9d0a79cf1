-- NPOS: the data access classes that Program.Main resolves at start
-- ("Instantiation of required classes"), served by part 122 (IXLEDEX.DataAccess.SQL).
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('NPOS.Types.DataAccess.IMasterDataAccess', 'NPOS.Types', 'IXLEDEX.DataAccess.SQL.MasterDataAccess', 'IXLEDEX.DataAccess.SQL', NULL, 'TRANSIENT', 0, 'NPOS', NULL),
    ('NPOS.Types.DataAccess.ITransactionDataAccess', 'NPOS.Types', 'IXLEDEX.DataAccess.SQL.TransactionDataAccess', 'IXLEDEX.DataAccess.SQL', NULL, 'TRANSIENT', 0, 'NPOS', NULL),
    ('NPOS.Types.DataAccess.IReportDataAccess', 'NPOS.Types', 'IXLEDEX.DataAccess.SQL.ReportDataAccess', 'IXLEDEX.DataAccess.SQL', NULL, 'TRANSIENT', 0, 'NPOS', NULL);
