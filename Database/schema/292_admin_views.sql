-- Administration screens of part 101 (VeldeBex.Security.UI.WinForm): the users, roles, master
-- policy and role (site) policy pages that the Administration tree resolves as ViewPart by name.
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Active, Remarks) VALUES
    ('VeldeBex.Windows.Forms.Composite.ViewPart', 'VeldeBex.Windows.Forms', 'VeldeBex.Security.UI.WinForm.AppUserList', 'VeldeBex.Security.UI.WinForm', 'AppUserList', 'TRANSIENT', 0, 'NPOS', true, 'registered in code by VeldeBex.Types.Registrar'),
    ('VeldeBex.Windows.Forms.Composite.ViewPart', 'VeldeBex.Windows.Forms', 'VeldeBex.Security.UI.WinForm.SecurityRoleList', 'VeldeBex.Security.UI.WinForm', 'SecurityRoleList', 'TRANSIENT', 0, 'NPOS', true, 'registered in code by VeldeBex.Types.Registrar'),
    ('VeldeBex.Windows.Forms.Composite.ViewPart', 'VeldeBex.Windows.Forms', 'VeldeBex.Security.UI.WinForm.MasterPolicy', 'VeldeBex.Security.UI.WinForm', 'MasterPolicy', 'TRANSIENT', 0, 'NPOS', true, 'registered in code by VeldeBex.Types.Registrar'),
    ('VeldeBex.Windows.Forms.Composite.ViewPart', 'VeldeBex.Windows.Forms', 'VeldeBex.Security.UI.WinForm.LocalPolicyList', 'VeldeBex.Security.UI.WinForm', 'LocalPolicyList', 'TRANSIENT', 0, 'NPOS', true, 'registered in code by VeldeBex.Types.Registrar');
