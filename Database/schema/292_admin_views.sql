-- Administration screens of part 101 (VeldeBex.Security.UI.WinForm): the users, roles, master
-- policy and role (site) policy pages that the Administration tree resolves as ViewPart by name.
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Active, Remarks) VALUES
    ('VeldeBex.Windows.Forms.Composite.ViewPart', 'VeldeBex.Windows.Forms', 'VeldeBex.Security.UI.WinForm.AppUserList', 'VeldeBex.Security.UI.WinForm', 'AppUserList', 'TRANSIENT', 0, 'NPOS', true, 'registered in code by VeldeBex.Types.Registrar'),
    ('VeldeBex.Windows.Forms.Composite.ViewPart', 'VeldeBex.Windows.Forms', 'VeldeBex.Security.UI.WinForm.SecurityRoleList', 'VeldeBex.Security.UI.WinForm', 'SecurityRoleList', 'TRANSIENT', 0, 'NPOS', true, 'registered in code by VeldeBex.Types.Registrar'),
    ('VeldeBex.Windows.Forms.Composite.ViewPart', 'VeldeBex.Windows.Forms', 'VeldeBex.Security.UI.WinForm.MasterPolicy', 'VeldeBex.Security.UI.WinForm', 'MasterPolicy', 'TRANSIENT', 0, 'NPOS', true, 'registered in code by VeldeBex.Types.Registrar'),
    ('VeldeBex.Windows.Forms.Composite.ViewPart', 'VeldeBex.Windows.Forms', 'VeldeBex.Security.UI.WinForm.LocalPolicyList', 'VeldeBex.Security.UI.WinForm', 'LocalPolicyList', 'TRANSIENT', 0, 'NPOS', true, 'registered in code by VeldeBex.Types.Registrar');

-- The lists of these pages (VeldeBex.Lists: the list presentations read them by ListShortCode);
-- the key and name columns the presentations read are fetched always.
INSERT INTO MDList (ListShortCode, ListName, ViewName) VALUES ('UserList', 'Application Users', 'v_AppUser');
INSERT INTO MDListDetail (MDListId, FieldName, DisplayName, DisplayOrder, AllowDisplay, Mandatory, ShowCheckbox, SortSequence, Width)
    SELECT l.Id, v.* FROM MDList l, (VALUES
        ('UserId', 'User Id', 0, 0, 1, 0, NULL, 0),
        ('UserName', 'User Name', 1, 1, 1, 0, 1, 20),
        ('FullName', 'Full Name', 2, 1, 0, 0, NULL, 30),
        ('EmployeeNo', 'Employee No.', 3, 1, 0, 0, NULL, 15),
        ('RoleName', 'Role', 4, 1, 0, 0, NULL, 15),
        ('IsActive', 'Active', 5, 1, 0, 1, NULL, 10),
        ('IsExtinct', 'Extinct', 6, 1, 0, 1, NULL, 10)
    ) AS v (FieldName, DisplayName, DisplayOrder, AllowDisplay, Mandatory, ShowCheckbox, SortSequence, Width)
     WHERE l.ListShortCode = 'UserList';

INSERT INTO MDList (ListShortCode, ListName, ViewName) VALUES ('RoleList', 'Security Roles', 'v_Role');
INSERT INTO MDListDetail (MDListId, FieldName, DisplayName, DisplayOrder, AllowDisplay, Mandatory, ShowCheckbox, SortSequence, Width)
    SELECT l.Id, v.* FROM MDList l, (VALUES
        ('RoleId', 'Role Id', 0, 0, 1, 0, NULL, 0),
        ('RoleName', 'Role', 1, 1, 1, 0, 1, 30),
        ('Description', 'Description', 2, 1, 0, 0, NULL, 40),
        ('LocalPolicyName', 'Policy', 3, 1, 0, 0, NULL, 20),
        ('IsExtinct', 'Extinct', 4, 1, 0, 1, NULL, 10)
    ) AS v (FieldName, DisplayName, DisplayOrder, AllowDisplay, Mandatory, ShowCheckbox, SortSequence, Width)
     WHERE l.ListShortCode = 'RoleList';

INSERT INTO MDList (ListShortCode, ListName, ViewName) VALUES ('LocalPolicyList', 'Role Policies', 'v_LocalPolicy');
INSERT INTO MDListDetail (MDListId, FieldName, DisplayName, DisplayOrder, AllowDisplay, Mandatory, ShowCheckbox, SortSequence, Width)
    SELECT l.Id, v.* FROM MDList l, (VALUES
        ('LocalPolicyId', 'Policy Id', 0, 0, 1, 0, NULL, 0),
        ('LocalPolicyName', 'Policy', 1, 1, 1, 0, 1, 40),
        ('Remarks', 'Remarks', 2, 1, 0, 0, NULL, 60)
    ) AS v (FieldName, DisplayName, DisplayOrder, AllowDisplay, Mandatory, ShowCheckbox, SortSequence, Width)
     WHERE l.ListShortCode = 'LocalPolicyList';

-- The modules whose rights (RoleMenu) the security business objects read by these short codes
-- (AppUserModel, SecurityRoleModel, MasterPolicyModel, LocalPolicyModel).
INSERT INTO MDMenu (MenuShortCode, MenuName, IndentLevel, DisplayOrder) VALUES
    ('AppUser', 'Users', 1, 11),
    ('SecurityRole', 'Roles', 1, 12),
    ('MasterPolicy', 'Master Policy', 1, 13),
    ('LocalPolicy', 'Role Policies', 1, 14);

-- The user detail (AppUserModel.Load) reads the city by name and who created and last changed
-- the user; the columns are added at the end of v_AppUser.
CREATE OR REPLACE VIEW v_AppUser AS
    SELECT u.*, u.Id AS UserId, r.RoleName, r.LocalPolicyId, c.CityName,
           c.CityName AS City, cu.UserName AS CreatedBy, mu.UserName AS LastModifiedBy
      FROM AppUser u
      LEFT JOIN Role r ON r.Id = u.RoleId
      LEFT JOIN City c ON c.Id = u.CityId
      LEFT JOIN AppUser cu ON cu.Id = u.CreatedById
      LEFT JOIN AppUser mu ON mu.Id = u.LastModifiedById;

-- A role policy's settings (LocalPolicyModel) carry whether each may be changed and delegated,
-- as the master policy says; the columns are added at the end of v_LocalPolicyDetails.
CREATE OR REPLACE VIEW v_LocalPolicyDetails AS
    SELECT d.Id, d.LocalPolicyId, l.LocalPolicyName, d.PolicySettingCode, d.Value,
           p.PolicySettingName, p.Description, p.PolicyGroup, p.PolicyType, p.DataType, p.MaxLength,
           p.MaxValue, p.Precision, p.ValidateFromList, p.Mandatory, p.DisplayOrder, p.GroupDisplayOrder,
           p.CanChange, p.CanDelegate
      FROM LocalPolicyDetails d
      JOIN LocalPolicy l ON l.Id = d.LocalPolicyId
      LEFT JOIN MDMasterPolicy p ON p.PolicySettingCode = d.PolicySettingCode;
