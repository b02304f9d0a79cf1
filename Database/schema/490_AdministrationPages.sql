-- Administration pages (issue 14). The database page: 132 Registrar.cs registers
-- VeldeBex.SQLDBManager.UI.WinForm.DatabaseInfo as "DatabaseInfo", while the Administration tree
-- (017 NPOSAdministration) asks for "NPOSDatabaseInfo": registered under the tree's name.
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('VeldeBex.Windows.Forms.Composite.ViewPart', 'VeldeBex.Windows.Forms', 'VeldeBex.SQLDBManager.UI.WinForm.DatabaseInfo', 'VeldeBex.SQLDBManager.UI.WinForm', 'NPOSDatabaseInfo', 'TRANSIENT', 0, 'NPOS', 'registered in code by VeldeBex.Types.Registrar as DatabaseInfo');

-- The data exchange dashboard's model (IDataExchangeDashboardModel, which 002's presentation and
-- 133's views read), over 029's data access.
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('Common.Types.DataExchangeDashboard.IDataExchangeDashboardModel', 'Common.Types', 'Common.DataExchange.Business.DataExchangeDashboardModel', 'Common.DataExchange', NULL, 'TRANSIENT', 0, 'NPOS', NULL);

-- The settings page ("AppSettings", named so by 132 Registrar.cs, resolved with a jobName argument
-- by the Administration tree) and the settings model it reads.
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('VeldeBex.Windows.Forms.Composite.ViewPart', 'VeldeBex.Windows.Forms', 'VeldeBex.AppSettings.UI.WinForm.AppSettings', 'VeldeBex.AppSettings.UI.WinForm', 'AppSettings', 'TRANSIENT', 0, 'NPOS', 'registered in code by VeldeBex.Types.Registrar');

-- A stored role and a stored role policy read their creator's and last modifier's names
-- (SecurityRoleModel, LocalPolicyModel).
CREATE OR REPLACE VIEW v_Role AS
    SELECT r.*, r.Id AS RoleId, l.LocalPolicyName, cu.UserName AS CreatedBy, mu.UserName AS LastModifiedBy
      FROM Role r
      LEFT JOIN LocalPolicy l ON l.Id = r.LocalPolicyId
      LEFT JOIN AppUser cu ON cu.Id = r.CreatedById
      LEFT JOIN AppUser mu ON mu.Id = r.LastModifiedById;
CREATE OR REPLACE VIEW v_LocalPolicy AS
    SELECT l.*, l.Id AS LocalPolicyId, cu.UserName AS CreatedBy, mu.UserName AS LastModifiedBy
      FROM LocalPolicy l
      LEFT JOIN AppUser cu ON cu.Id = l.CreatedById
      LEFT JOIN AppUser mu ON mu.Id = l.LastModifiedById;
