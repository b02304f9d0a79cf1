-- The views the data exchange dashboard (002) opens by name: a package's events and tables and a
-- session's log (133, over their presentations), a package's Manage Status (133, over the signature
-- decoder's presenter), Synchronize Now's status (133, over 058's Sync)
-- and the log cleaner (004).
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('VeldeBex.Windows.Forms.Composite.ViewPart', 'VeldeBex.Windows.Forms', 'Common.DataExchange.UI.DataExchangeDetailView', 'Common.DataExchange.UI', 'DataExchangeDetailView', 'TRANSIENT', 0, 'NPOS', NULL),
    ('VeldeBex.Windows.Forms.Composite.ViewPart', 'VeldeBex.Windows.Forms', 'Common.DataExchange.UI.DataExchangeLogView', 'Common.DataExchange.UI', 'DataExchangeLogView', 'TRANSIENT', 0, 'NPOS', NULL),
    ('VeldeBex.Windows.Forms.Composite.ViewPart', 'VeldeBex.Windows.Forms', 'Common.DataExchange.UI.DataSyncStatus', 'Common.DataExchange.UI', 'DataSyncStatus', 'TRANSIENT', 0, 'NPOS', NULL),
    ('VeldeBex.Windows.Forms.Composite.ViewPart', 'VeldeBex.Windows.Forms', 'Common.DataExchange.UI.DataExchangeManageStatus', 'Common.DataExchange.UI', 'DataExchangeManageStatus', 'TRANSIENT', 0, 'NPOS', NULL),
    ('VeldeBex.Windows.Forms.Composite.ViewPart', 'VeldeBex.Windows.Forms', 'Common.LogCleaner.UI.WinForm.LogCleanerUI', 'Common.LogCleaner.UI.WinForm', 'DataExchangeLogCleaner', 'TRANSIENT', 0, 'NPOS', NULL);

-- The parent's web database (this machine's, where the settings point it) as Synchronize Now's
-- receiver reads it (058 QueryReaderNPOS's web query): each data exchange row with its file.
ALTER TABLE DataExchange ADD COLUMN IF NOT EXISTS DxEvents citext;
CREATE TABLE IF NOT EXISTS DataExchangeFile (
    DataExchangeId int PRIMARY KEY REFERENCES DataExchange (Id) ON DELETE CASCADE,
    FileData bytea
);

-- The status that Manage Status (029's UpdateReceiveStatus_Local, UpdateSentStatus_Local) writes
-- beside a package's signature; the queries read the status from the signature.
ALTER TABLE DXReceive ADD COLUMN IF NOT EXISTS Status int;
ALTER TABLE DXSend ADD COLUMN IF NOT EXISTS Status int;
