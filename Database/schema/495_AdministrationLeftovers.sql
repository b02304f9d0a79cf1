-- Administration leftovers.

-- Lists > filter editing: 080's ListConfigDataAccess.Save writes each filter of the list's filter
-- sets through spListPrefFilterIns (its NewId out; the code names the creator "CreatedById " with a
-- trailing space).
CREATE FUNCTION spListPrefFilterIns(MDListId int, FieldName citext, Operator citext, LogicalOperator citext,
                                    SetJoinOperator citext, Expr1 citext, Expr2 citext, SetId int,
                                    CreatedOn timestamp, "CreatedById " int, INOUT NewId int)
    LANGUAGE sql AS $$
    INSERT INTO ListPrefFilter (MDListId, FieldName, Operator, LogicalOperator, SetJoinOperator, Expr1, Expr2,
                                SetId, CreatedOn, CreatedById)
    VALUES ($1, $2, $3, $4, $5, $6, $7, $8, $9, $10) RETURNING Id;
$$;

-- The data exchange dashboard's site selection (029 GetSites): the sites the store exchanges
-- data with (its parent and itself, Site), all published and none extinct.
CREATE OR REPLACE VIEW v_psite AS
    SELECT s.Id AS SiteCode, s.Name AS SiteName, s.CUID, 'Y'::citext AS IsPublished, 0 AS IsExtinct
      FROM Site s;

-- Scheduled Jobs' job log button (054 WinJobPresentation.ViewJobLog) resolves the Form
-- "AppSettingsUI" with a jobName: the settings page in a window of its own.
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('System.Windows.Forms.Form', 'System.Windows.Forms, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089',
     'VeldeBex.AppSettings.UI.WinForm.AppSettingsUI', 'VeldeBex.AppSettings.UI.WinForm', 'AppSettingsUI', 'TRANSIENT', 0, 'NPOS', NULL);
