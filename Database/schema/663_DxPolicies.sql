-- Policies, users, roles, replenishment sources and the store from the head office (084's
-- handlers): POLICYASSIGN, POLICYCHANGE and POLICYREMOVE upsert the master policies (a policy the
-- roles may no longer override loses its role policy values first), TERMCHANGE replaces a
-- replenishment source's terms; SITECHANGE, SITEPUBLISH and SITERESETMASTER write the users,
-- roles, role policies, replenishment sources, the store, cities and the web database's setting.
-- Ids come as the head office's (text for the sources), flags as int.

CREATE FUNCTION spDxMDMasterPolicyIns(PolicyGroup citext, GroupDisplayOrder int, DisplayOrder int, PolicySettingCode citext,
        PolicySettingName citext, Description citext, DataType citext, MaxLength int, "Precision" int, ValidateFromList citext,
        Mandatory int, DefaultValue citext, CanChange int, CanDelegate int, Value citext, Type citext, IsExtinct int,
        MaxValue numeric, LastModifiedOn timestamp, LastModifiedById int) RETURNS void
    LANGUAGE sql AS $$
    INSERT INTO MDMasterPolicy (PolicyGroup, GroupDisplayOrder, DisplayOrder, PolicySettingCode, SYS_PolicySettingCode,
                                PolicySettingName, Description, DataType, MaxLength, Precision, ValidateFromList, Mandatory,
                                DefaultValue, CanChange, CanDelegate, Value, PolicyType, IsExtinct, MaxValue, LastModifiedOn,
                                LastModifiedById)
    VALUES ($1, $2, $3, $4, $4, $5, $6, $7, $8, $9, $10, $11, $12, $13, $14, $15, $16, $17 <> 0, $18, $19, $20);
$$;
CREATE FUNCTION spDxMDMasterPolicyUPD(PolicyGroup citext, GroupDisplayOrder int, DisplayOrder int, PolicySettingCode citext,
        PolicySettingName citext, Description citext, DataType citext, MaxLength int, "Precision" int, ValidateFromList citext,
        Mandatory int, DefaultValue citext, CanChange int, CanDelegate int, Value citext, Type citext, IsExtinct int,
        MaxValue numeric, LastModifiedOn timestamp, LastModifiedById int) RETURNS void
    LANGUAGE sql AS $$
    UPDATE MDMasterPolicy SET PolicyGroup = $1, GroupDisplayOrder = $2, DisplayOrder = $3, PolicySettingName = $5,
           Description = $6, DataType = $7, MaxLength = $8, Precision = $9, ValidateFromList = $10, Mandatory = $11,
           DefaultValue = $12, CanChange = $13, CanDelegate = $14, Value = $15, PolicyType = $16, IsExtinct = $17 <> 0,
           MaxValue = $18, LastModifiedOn = $19, LastModifiedById = $20, DataVersion = DataVersion + 1
     WHERE PolicySettingCode = $4;
$$;
-- A policy the roles may not override (CanDelegate 0) keeps no role policy values.
CREATE FUNCTION spPolicyCanDelegateUpdDel(PolicySettingCode citext) RETURNS void
    LANGUAGE sql AS $$
    DELETE FROM LocalPolicyDetails WHERE PolicySettingCode = $1;
$$;

-- Replenishment sources under the head office's ids, and their terms.
CREATE FUNCTION spDxStoreReplnSourceTermIns(StoreReplnSourceId citext, OperationLevel citext, DisplayOrder int, ChargeId citext,
        Factor numeric, Basis citext, Sign citext, Formula citext, IsTax int, Source citext) RETURNS void
    LANGUAGE sql AS $$
    INSERT INTO StoreReplnSourceTerm (StoreReplnSourceId, OperationLevel, DisplayOrder, ChargeId, Factor, Basis, Sign, Formula, IsTax, Source)
    VALUES ($1, $2, $3, $4, $5, $6, $7, $8, $9, $10);
$$;
CREATE FUNCTION spDxStoreReplnSourceUpd(StoreReplnSourceId citext, StoreReplnSourceName citext, Address citext, City citext,
        Pin citext, OfficePhone1 citext, OfficePhone2 citext, OfficePhone3 citext, ResidencePhone citext, Mobile citext,
        Fax citext, Email1 citext, Taxgroup citext, IsExtinct int, IncludeTaxInCost int, CSTNO citext, LSTNO citext,
        LastModifiedOn timestamp, SiteType citext, FormApplicable int, TransitViaStoreReplnSourceId citext,
        StrictlyFollowTransitRoute int, TaxGroupId citext, TradeGroupId citext, ReturnRateBasis citext, ReturnPriceListId int,
        ShortName citext, PacketCreationMode citext, GSTStateCode citext, GSTINNo citext, GSTINDate date) RETURNS void
    LANGUAGE sql AS $$
    UPDATE StoreReplnSource SET StoreReplnSourceName = $2, Address = $3, City = $4, Pin = $5, OfficePhone1 = $6,
           OfficePhone2 = $7, OfficePhone3 = $8, ResidencePhone = $9, Mobile = $10, Fax = $11, Email1 = $12, TaxGroup = $13,
           IsExtinct = $14 <> 0, IncludeTaxInCost = $15, CSTNo = $16, LSTNo = $17, LastModifiedOn = $18, SiteType = $19,
           FormApplicable = $20, TransitViaStoreReplnSourceId = nullif($21, '')::int, StrictlyFollowTransitRoute = $22 <> 0,
           TaxGroupId = $23, TradeGroupId = nullif($24, '')::int, ReturnRateBasis = $25, ReturnPriceListId = $26,
           ShortName = $27, PacketCreationMode = $28, GSTStateCode = $29, GSTIN = $30, GSTINDate = $31
     WHERE Id = $1::int;
$$;
CREATE FUNCTION spDxStoreReplnSourceIns(StoreReplnSourceId citext, StoreReplnSourceName citext, Address citext, City citext,
        Pin citext, OfficePhone1 citext, OfficePhone2 citext, OfficePhone3 citext, ResidencePhone citext, Mobile citext,
        Fax citext, Email1 citext, Taxgroup citext, IsExtinct int, IncludeTaxInCost int, CSTNO citext, LSTNO citext,
        LastModifiedOn timestamp, SiteType citext, FormApplicable int, TransitViaStoreReplnSourceId citext,
        StrictlyFollowTransitRoute int, TaxGroupId citext, TradeGroupId citext, ReturnRateBasis citext, ReturnPriceListId int,
        ShortName citext, PacketCreationMode citext, GSTStateCode citext, GSTINNo citext, GSTINDate date) RETURNS void
    LANGUAGE sql AS $$
    INSERT INTO StoreReplnSource (Id, StoreReplnSourceName, CreatedOn) VALUES ($1::int, $2, $18);
    SELECT setval(pg_get_serial_sequence('storereplnsource', 'id'), (SELECT max(Id) FROM StoreReplnSource));
    SELECT spDxStoreReplnSourceUpd($1, $2, $3, $4, $5, $6, $7, $8, $9, $10, $11, $12, $13, $14, $15, $16, $17, $18, $19, $20,
                                   $21, $22, $23, $24, $25, $26, $27, $28, $29, $30, $31);
$$;
CREATE FUNCTION spDxStoreReplnSourceExtUpd(StoreReplnSourceId citext, IsExtinct int, LastModifiedOn timestamp) RETURNS void
    LANGUAGE sql AS $$
    UPDATE StoreReplnSource SET IsExtinct = $2 <> 0, LastModifiedOn = $3 WHERE Id = $1::int;
$$;

-- Users by name; the password changes only where the head office says so (UpdatePassword).
CREATE FUNCTION spDxAppUserIns(UserName citext, FullName citext, Password citext, ISActive int, ISExtinct int, EmployeeNo citext,
        Address1 citext, Address2 citext, Address3 citext, CityId int, PIN citext, Phone1 citext, Phone2 citext, Mobile citext,
        Email citext, Remarks citext, RoleId int, LastPassChangedOn citext, INOUT NewId int)
    LANGUAGE sql AS $$
    INSERT INTO AppUser (UserName, FullName, Password, IsActive, IsExtinct, EmployeeNo, Address1, Address2, Address3, CityId,
                         PIN, Phone1, Phone2, Mobile, Email, Remarks, RoleId, LastPasswordChangedOn, CreatedOn, LastModifiedOn)
    VALUES ($1, $2, $3, $4 <> 0, $5 <> 0, $6, $7, $8, $9, $10, $11, $12, $13, $14, $15, $16, $17, $18,
            localtimestamp(0), localtimestamp(0))
    RETURNING Id;
$$;
CREATE FUNCTION spDxAppUserUpd(UserName citext, FullName citext, Password citext, ISActive int, ISExtinct int, EmployeeNo citext,
        Address1 citext, Address2 citext, Address3 citext, CityId int, PIN citext, Phone1 citext, Phone2 citext, Mobile citext,
        Email citext, Remarks citext, RoleId int, UpdatePassword int, LastPassChangedOn citext) RETURNS void
    LANGUAGE sql AS $$
    UPDATE AppUser u SET FullName = $2, Password = CASE WHEN $18 <> 0 THEN $3 ELSE u.Password END, IsActive = $4 <> 0,
           IsExtinct = $5 <> 0, EmployeeNo = $6, Address1 = $7, Address2 = $8, Address3 = $9, CityId = $10, PIN = $11,
           Phone1 = $12, Phone2 = $13, Mobile = $14, Email = $15, Remarks = $16, RoleId = $17,
           LastPasswordChangedOn = CASE WHEN $18 <> 0 THEN $19 ELSE u.LastPasswordChangedOn END,
           LastModifiedOn = localtimestamp(0), DataVersion = u.DataVersion + 1
     WHERE u.UserName = $1;
$$;

-- Roles, their rights and role policies are made anew (SITEPUBLISH): the users stay, without
-- their roles until the package's users are written.
CREATE FUNCTION spDxUserManagementDel() RETURNS void
    LANGUAGE sql AS $$
    DELETE FROM RoleMenuOperation;
    DELETE FROM RoleMenu;
    UPDATE AppUser SET RoleId = NULL;
    DELETE FROM Role;
    DELETE FROM LocalPolicyDetails;
    DELETE FROM LocalPolicy;
$$;
CREATE FUNCTION spDxLocalPolicyIns(LocalPolicyID int, LocalPolicyName citext, "Remarks " citext) RETURNS void
    LANGUAGE sql AS $$
    INSERT INTO LocalPolicy (Id, LocalPolicyName, Remarks, CreatedOn, LastModifiedOn) VALUES ($1, $2, $3, localtimestamp(0), localtimestamp(0));
    SELECT setval(pg_get_serial_sequence('localpolicy', 'id'), (SELECT max(Id) FROM LocalPolicy));
$$;
CREATE FUNCTION spDxLocalPolicyDetailsIns(LocalPolicyDetailID int, LocalPolicyId int, PolicySettingCode citext, Value citext) RETURNS void
    LANGUAGE sql AS $$
    INSERT INTO LocalPolicyDetails (Id, LocalPolicyId, PolicySettingCode, Value) VALUES ($1, $2, $3, $4);
    SELECT setval(pg_get_serial_sequence('localpolicydetails', 'id'), (SELECT max(Id) FROM LocalPolicyDetails));
$$;
CREATE FUNCTION spDxRoleIns(RoleID int, RoleName citext, "Description " citext, LocalPolicyId int, IsExtinct int) RETURNS void
    LANGUAGE sql AS $$
    INSERT INTO Role (Id, RoleName, Description, LocalPolicyId, IsExtinct, CreatedOn, LastModifiedOn)
    VALUES ($1, $2, $3, $4, $5 <> 0, localtimestamp(0), localtimestamp(0));
    SELECT setval(pg_get_serial_sequence('role', 'id'), (SELECT max(Id) FROM Role));
$$;
CREATE FUNCTION spDxRoleMenuIns(RoleMenuID int, RoleId int, MDMenuId int) RETURNS void
    LANGUAGE sql AS $$
    INSERT INTO RoleMenu (Id, RoleId, MenuId) VALUES ($1, $2, $3);
    SELECT setval(pg_get_serial_sequence('rolemenu', 'id'), (SELECT max(Id) FROM RoleMenu));
$$;
CREATE FUNCTION spDxRoleMenuOperationIns(RoleMenuId int, MDAppOperationId int) RETURNS void
    LANGUAGE sql AS $$
    INSERT INTO RoleMenuOperation (RoleMenuId, AppOperationId) VALUES ($1, $2);
$$;

-- A user's or sales person's city that the store does not have yet.
CREATE FUNCTION spCityIns(Country citext, State citext, District citext, City citext, STD citext, INOUT NewId int)
    LANGUAGE sql AS $$
    INSERT INTO City (CityName, District, State, Country, STD) VALUES ($4, $3, $2, $1, $5) RETURNING Id;
$$;

CREATE FUNCTION spWEBDBConfigIns(HostName citext, Port int, UserName citext, Password citext, Database citext,
        EffectiveDate timestamp) RETURNS void
    LANGUAGE sql AS $$
    INSERT INTO WebDBConfiguration (HostName, Port, UserName, Password, Database, EffectiveDate) VALUES ($1, $2, $3, $4, $5, $6);
$$;

-- The store's profile as the head office keeps it (this store's row, by its CUID).
ALTER TABLE Store ADD COLUMN IF NOT EXISTS SiteType citext, ADD COLUMN IF NOT EXISTS TaxGroupId citext,
    ADD COLUMN IF NOT EXISTS CINNo citext, ADD COLUMN IF NOT EXISTS LegalName citext,
    ADD COLUMN IF NOT EXISTS BillingLegalName citext, ADD COLUMN IF NOT EXISTS BillingCINNo citext,
    ADD COLUMN IF NOT EXISTS BillingAddress citext, ADD COLUMN IF NOT EXISTS BillingCity citext,
    ADD COLUMN IF NOT EXISTS BillingDistrict citext, ADD COLUMN IF NOT EXISTS BillingState citext,
    ADD COLUMN IF NOT EXISTS BillingCountry citext, ADD COLUMN IF NOT EXISTS BillingSTD citext,
    ADD COLUMN IF NOT EXISTS BillingPin citext, ADD COLUMN IF NOT EXISTS BillingOfficePhone1 citext,
    ADD COLUMN IF NOT EXISTS BillingOfficePhone2 citext, ADD COLUMN IF NOT EXISTS BillingOfficePhone3 citext,
    ADD COLUMN IF NOT EXISTS BillingResidencePhone citext, ADD COLUMN IF NOT EXISTS BillingMobile citext,
    ADD COLUMN IF NOT EXISTS BillingFax citext, ADD COLUMN IF NOT EXISTS BillingEmail1 citext,
    ADD COLUMN IF NOT EXISTS BillingEmail2 citext, ADD COLUMN IF NOT EXISTS BillingWebsite citext,
    ADD COLUMN IF NOT EXISTS BillingContactPerson citext, ADD COLUMN IF NOT EXISTS BillingGSTINDate date;
CREATE FUNCTION spDxStoreUpd(StoreId citext, StoreName citext, ShortName citext, CUID citext, ParentCUID citext,
        ParentName citext, ModeOfOperation citext, Address citext, City citext, District citext, State citext, Country citext,
        STD citext, Pin citext, OfficePhone1 citext, OfficePhone2 citext, OfficePhone3 citext, ResidencePhone citext,
        Mobile citext, Fax citext, Email1 citext, Email2 citext, WebSite citext, ContactPerson citext, LSTNo citext,
        LSTDate timestamp, CSTNo citext, CSTDate timestamp, TargetSales numeric, SQFTSize int, StartDate timestamp,
        TaxGroup citext, LastModifiedOn timestamp, PriceType citext, PriceFactor numeric, TimeZone citext, SiteType citext,
        TaxGroupId citext, IsCentrallyManaged int, IsSalesPersonManaged int, CINNo citext, GSTStateCode citext,
        GSTINNo citext, GSTINDate date, SITEDOCIN citext, LEGALNAME citext, BILLINGLEGALNAME citext, BILLINGCINNO citext,
        BILLINGADDRESS citext, BILLINGCITY citext, BILLINGDISTRICT citext, BILLINGSTATE citext, BILLINGCOUNTRY citext,
        BILLINGSTD citext, BILLINGPIN citext, BILLINGOFFICEPHONE1 citext, BILLINGOFFICEPHONE2 citext,
        BILLINGOFFICEPHONE3 citext, BILLINGRESIDENCEPHONE citext, BILLINGMOBILE citext, BILLINGFAX citext,
        BILLINGEMAIL1 citext, BILLINGEMAIL2 citext, BILLINGWEBSITE citext, BILLINGCONTACTPERSON citext,
        BILLINGGSTINNO citext, BILLINGGSTSTATECODE citext, BILLINGGSTINDATE date, MDISDId int,
        IsGlobalPOSReturnAllowed int) RETURNS void
    LANGUAGE sql AS $$
    UPDATE Store s SET StoreName = $2, ShortName = $3, ParentCUID = $5, ParentName = $6, ModeOfOperation = $7, Address = $8,
           City = $9, District = $10, State = $11, Country = $12, STD = $13, PIN = $14, OfficePhone1 = $15,
           OfficePhone2 = $16, OfficePhone3 = $17, ResidencePhone = $18, Mobile = $19, Fax = $20, Email1 = $21,
           Email2 = $22, Website = $23, ContactPerson = $24, LSTNo = $25, LSTDate = $26, CSTNo = $27, CSTDate = $28,
           TargetSales = $29, SQFTSize = $30, StartDate = $31, TaxGroup = $32, LastModifiedOn = $33, PriceType = $34,
           PriceFactor = $35, TimeZone = $36, SiteType = $37, TaxGroupId = $38, IsCentrallyManaged = $39 <> 0,
           IsSalesPersonManaged = $40 <> 0, CINNo = $41, GSTStateCode = $42, GSTIN = $43, GSTINDate = $44, SiteDocIN = $45,
           LegalName = $46, BillingLegalName = $47, BillingCINNo = $48, BillingAddress = $49, BillingCity = $50,
           BillingDistrict = $51, BillingState = $52, BillingCountry = $53, BillingSTD = $54, BillingPin = $55,
           BillingOfficePhone1 = $56, BillingOfficePhone2 = $57, BillingOfficePhone3 = $58, BillingResidencePhone = $59,
           BillingMobile = $60, BillingFax = $61, BillingEmail1 = $62, BillingEmail2 = $63, BillingWebsite = $64,
           BillingContactPerson = $65, BillingGSTIN = $66, BillingGSTStateCode = $67, BillingGSTINDate = $68,
           MDISDId = $69, IsGlobalPOSReturnAllowed = $70 <> 0, DataVersion = s.DataVersion + 1
     WHERE s.CUID = $4;
$$;
