-- IXLEDEX.Report.UI.WinForm: the bill register screen picks its
-- terminal through the lookup named TerminalLookup (part 124's reader).
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('VeldeBex.Types.Lookup.ILookupReader', 'VeldeBex.Types', 'IXLEDEX.Terminal.Business.TerminalLookupReader', 'IXLEDEX.Terminal', 'TerminalLookup', 'TRANSIENT', 0, 'NPOS', NULL);
