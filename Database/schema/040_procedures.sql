-- The program's own database: its stored procedures, as PostgreSQL functions of the same names
-- and argument names (the SQL Server stand-in calls them by name with named arguments).
-- OUTPUT parameters are INOUT arguments; procedures that return rows return a table.
-- An update whose DataVersion no longer matches the row changes nothing and raises an error.

-- Alerts
CREATE FUNCTION spAlertsIns(Code citext, Priority int, AlertText citext, AlertTime timestamp,
                            Receiver citext, Sender citext) RETURNS void
    LANGUAGE sql AS $$
    INSERT INTO Alerts (Code, Priority, AlertText, AlertTime, Receiver, Sender, Display)
    VALUES ($1, $2, $3, $4, $5, $6, 1);
$$;

-- Backup errors
CREATE FUNCTION spBackupErrorIns(DatabaseName citext, ErrCode citext, ErrMessage citext,
                                 FirstOccurrence timestamp, LastOccurrence timestamp, OccurrenceCount int) RETURNS void
    LANGUAGE sql AS $$
    INSERT INTO BackupError (DatabaseName, ErrCode, ErrMessage, FirstOccurrence, LastOccurrence, OccurrenceCount)
    VALUES ($1, $2, $3, $4, $5, $6);
$$;
CREATE FUNCTION spBackupErrorUpd(DatabaseName citext, ErrCode citext, LastOccurrence timestamp) RETURNS void
    LANGUAGE sql AS $$
    UPDATE BackupError SET LastOccurrence = $3, OccurrenceCount = OccurrenceCount + 1
     WHERE DatabaseName = $1 AND ErrCode = $2;
$$;
CREATE FUNCTION spBackupErrorDel(DatabaseName citext, ErrorCode citext) RETURNS void
    LANGUAGE sql AS $$
    DELETE FROM BackupError WHERE DatabaseName = $1 AND ErrCode = $2;
$$;

-- Settings and policies
CREATE FUNCTION spMDAppSettingUpd(AppSettingShortCode citext, Value citext, LastModifiedOn timestamp,
                                  LastModifiedById int) RETURNS void
    LANGUAGE sql AS $$
    UPDATE MDAppSetting SET Value = $2, LastModifiedOn = $3, LastModifiedById = $4, DataVersion = DataVersion + 1
     WHERE AppSettingShortCode = $1;
$$;

CREATE FUNCTION spMDMasterPolicyUpd(PolicySettingCode citext, Value citext, LastModifiedById int,
                                    LastModifiedOn timestamp, DataVersion bigint) RETURNS void
    LANGUAGE plpgsql AS $$
BEGIN
    UPDATE MDMasterPolicy p SET Value = $2, LastModifiedById = $3, LastModifiedOn = $4, DataVersion = p.DataVersion + 1
     WHERE p.PolicySettingCode = $1 AND p.DataVersion = $5;
    IF NOT FOUND THEN
        RAISE EXCEPTION 'The policy setting % has been changed by another user.', $1;
    END IF;
END $$;

CREATE FUNCTION spLocalPolicyIns(CreatedById int, CreatedOn timestamp, INOUT NewId int,
                                 LocalPolicyName citext, Remarks citext)
    LANGUAGE sql AS $$
    INSERT INTO LocalPolicy (LocalPolicyName, Remarks, CreatedById, CreatedOn, LastModifiedById, LastModifiedOn)
    VALUES ($4, $5, $1, $2, $1, $2) RETURNING Id;
$$;
CREATE FUNCTION spLocalPolicyUpd(LocalPolicyId int, LastModifiedById int, LastModifiedOn timestamp,
                                 DataVersion bigint, LocalPolicyName citext, Remarks citext) RETURNS void
    LANGUAGE plpgsql AS $$
BEGIN
    UPDATE LocalPolicy l SET LocalPolicyName = $5, Remarks = $6, LastModifiedById = $2, LastModifiedOn = $3,
           DataVersion = l.DataVersion + 1
     WHERE l.Id = $1 AND l.DataVersion = $4;
    IF NOT FOUND THEN
        RAISE EXCEPTION 'The local policy has been changed by another user.';
    END IF;
END $$;
CREATE FUNCTION spLocalPolicyDel(LocalPolicyId int) RETURNS void
    LANGUAGE sql AS $$
    DELETE FROM LocalPolicyDetails WHERE LocalPolicyId = $1;
    DELETE FROM LocalPolicy WHERE Id = $1;
$$;
CREATE FUNCTION spLocalPolicyDetailsDel(LocalPolicyId int) RETURNS void
    LANGUAGE sql AS $$
    DELETE FROM LocalPolicyDetails WHERE LocalPolicyId = $1;
$$;
CREATE FUNCTION spLocalPolicyDetailsIns(LocalPolicyId int, PolicySettingCode citext, Value citext) RETURNS void
    LANGUAGE sql AS $$
    INSERT INTO LocalPolicyDetails (LocalPolicyId, PolicySettingCode, Value) VALUES ($1, $2, $3);
$$;

-- Roles and their rights
CREATE FUNCTION spRoleIns(CreatedById int, CreatedOn timestamp, INOUT NewId int, RoleName citext,
                          Description citext, LocalPolicyId int, IsExtinct boolean)
    LANGUAGE sql AS $$
    INSERT INTO Role (RoleName, Description, LocalPolicyId, IsExtinct, CreatedById, CreatedOn, LastModifiedById, LastModifiedOn)
    VALUES ($4, $5, $6, coalesce($7, false), $1, $2, $1, $2) RETURNING Id;
$$;
CREATE FUNCTION spRoleUpd(RoleId int, LastModifiedById int, LastModifiedOn timestamp, DataVersion bigint,
                          RoleName citext, Description citext, LocalPolicyId int, IsExtinct boolean) RETURNS void
    LANGUAGE plpgsql AS $$
BEGIN
    UPDATE Role r SET RoleName = $5, Description = $6, LocalPolicyId = $7, IsExtinct = coalesce($8, false),
           LastModifiedById = $2, LastModifiedOn = $3, DataVersion = r.DataVersion + 1
     WHERE r.Id = $1 AND r.DataVersion = $4;
    IF NOT FOUND THEN
        RAISE EXCEPTION 'The role has been changed by another user.';
    END IF;
END $$;
CREATE FUNCTION spRoleDel(RoleId int) RETURNS void
    LANGUAGE sql AS $$
    DELETE FROM RoleMenuOperation WHERE RoleMenuId IN (SELECT Id FROM RoleMenu WHERE RoleId = $1);
    DELETE FROM RoleMenu WHERE RoleId = $1;
    DELETE FROM Role WHERE Id = $1;
$$;
CREATE FUNCTION spRoleMenuDel(RoleId int) RETURNS void
    LANGUAGE sql AS $$
    DELETE FROM RoleMenuOperation WHERE RoleMenuId IN (SELECT Id FROM RoleMenu WHERE RoleId = $1);
    DELETE FROM RoleMenu WHERE RoleId = $1;
$$;
CREATE FUNCTION spRoleMenuIns(RoleId int, MenuId int, INOUT NewId int)
    LANGUAGE sql AS $$
    INSERT INTO RoleMenu (RoleId, MenuId) VALUES ($1, $2) RETURNING Id;
$$;
CREATE FUNCTION spRoleMenuOperationIns(RoleMenuId int, AppOperationId int) RETURNS void
    LANGUAGE sql AS $$
    INSERT INTO RoleMenuOperation (RoleMenuId, AppOperationId) VALUES ($1, $2);
$$;

-- Users
CREATE FUNCTION spAppUserIns(CreatedById int, CreatedOn timestamp, INOUT NewId int, UserName citext,
                             FullName citext, Password citext, IsActive boolean, IsExtinct boolean,
                             EmployeeNo citext, Address1 citext, Address2 citext, Address3 citext,
                             CityId int, PIN citext, Phone1 citext, Phone2 citext, Mobile citext,
                             Email citext, Picture bytea, Remarks citext, RoleId int, LastPassChangedOn citext)
    LANGUAGE sql AS $$
    INSERT INTO AppUser (UserName, FullName, Password, IsActive, IsExtinct, EmployeeNo, Address1, Address2, Address3,
                         CityId, PIN, Phone1, Phone2, Mobile, Email, Picture, Remarks, RoleId, LastPasswordChangedOn,
                         CreatedById, CreatedOn, LastModifiedById, LastModifiedOn)
    VALUES ($4, $5, $6, coalesce($7, true), coalesce($8, false), $9, $10, $11, $12, $13, $14, $15, $16, $17, $18,
            $19, $20, $21, $22, $1, $2, $1, $2)
    RETURNING Id;
$$;
CREATE FUNCTION spAppUserUpd(UserId int, LastModifiedById int, LastModifiedOn timestamp, DataVersion bigint,
                             UserName citext, FullName citext, Password citext, IsActive boolean, IsExtinct boolean,
                             EmployeeNo citext, Address1 citext, Address2 citext, Address3 citext,
                             CityId int, PIN citext, Phone1 citext, Phone2 citext, Mobile citext,
                             Email citext, Picture bytea, Remarks citext, RoleId int, LastPassChangedOn citext) RETURNS void
    LANGUAGE plpgsql AS $$
BEGIN
    UPDATE AppUser u SET UserName = $5, FullName = $6, Password = $7, IsActive = coalesce($8, true),
           IsExtinct = coalesce($9, false), EmployeeNo = $10, Address1 = $11, Address2 = $12, Address3 = $13,
           CityId = $14, PIN = $15, Phone1 = $16, Phone2 = $17, Mobile = $18, Email = $19, Picture = $20,
           Remarks = $21, RoleId = $22, LastPasswordChangedOn = coalesce($23, u.LastPasswordChangedOn),
           LastModifiedById = $2, LastModifiedOn = $3, DataVersion = u.DataVersion + 1
     WHERE u.Id = $1 AND u.DataVersion = $4;
    IF NOT FOUND THEN
        RAISE EXCEPTION 'The user has been changed by another user.';
    END IF;
END $$;
CREATE FUNCTION spAppUserDel(UserId int) RETURNS void
    LANGUAGE sql AS $$
    DELETE FROM AppUser WHERE Id = $1;
$$;
CREATE FUNCTION spAppUserPwdUpd(UserId int, Password citext, LastModifiedOn timestamp, LastPassChangedOn citext) RETURNS void
    LANGUAGE sql AS $$
    UPDATE AppUser SET Password = $2, LastModifiedOn = $3, LastPasswordChangedOn = $4, DataVersion = DataVersion + 1
     WHERE Id = $1;
$$;
