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

INSERT INTO Store (CUID, StoreName, ShortName, ParentCUID, ParentName, ModeOfOperation, ModeOfOperationDisplay, OperationStartDate,
                   StartDate, IsFirstSyncDone, PriceType, PriceTypeDisplay, CityId, City, District, State,
                   Country, CountryName, CreatedOn, LastModifiedOn)
VALUES ('ST000001', 'Main Store', 'MAIN', 'HO000001', 'Head Office', 'Online', 'Online', date '2026-01-01',
        date '2026-01-01', true, 'M', 'MRP', 1, 'Pune', 'Pune', 'Maharashtra', 'India', 'India',
        localtimestamp(0), localtimestamp(0));

-- This machine's till, the server of the store.
INSERT INTO Terminal (TerminalName, TerminalInitial, IsActive, IsServer, POSMode, CreatedOn, LastModifiedOn)
VALUES (:'machine', 'T1', 1, 1, 'Retail', localtimestamp(0), localtimestamp(0));

-- Modules (menus rights are given on) and the operations on them.
INSERT INTO MDMenu (MenuShortCode, MenuName, IndentLevel, DisplayOrder) VALUES
    ('Admin', 'Administration', 0, 1),
    ('BackOffice', 'Back Office', 0, 2),
    ('POS', 'POS', 0, 3),
    ('DeliverySlip', 'Delivery Slip', 0, 4),
    ('CollectionCentre', 'Collection Centre', 0, 5);
INSERT INTO MDAppOperation (AppOperationShortCode, AppOperationName, DisplayOrder) VALUES
    ('Add', 'Add', 1),
    ('Modify', 'Modify', 2),
    ('Delete', 'Delete', 3);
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

-- Policies read by the start: no check after an abnormal shutdown, a full backup every 7 days.
INSERT INTO MDMasterPolicy (PolicySettingCode, SYS_PolicySettingCode, PolicySettingName, PolicyGroup, PolicyType,
                            DataType, ValidateFromList, Value) VALUES
    ('POSActionAfterAbnormalShutdown', 'POSActionAfterAbnormalShutdown', 'Action after abnormal shutdown', 'System',
     'S', 'L', 'NONE,BASIC,RESTRICT', 'NONE'),
    ('FullBackupThreshold', 'FullBackupThreshold', 'Full backup threshold (days)', 'System', 'S', 'N', NULL, '7');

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
