-- Stock audit screens (part 163 IXLEDEX.StockAudit.UI.WinForm): the audit plan lookup the journal
-- screen chooses its plan from, the modules whose rights the Back Office menu items (ShortCode
-- StockAuditPlan, StockAuditJournal, StockAuditCount) and the stock audit models read, and the
-- configured lists (240_VeldeBexLists.sql) that the list presentations read by short code. A
-- list's hidden, mandatory column (width 0) is the key the list selects by.
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('VeldeBex.Types.Lookup.ILookupReader', 'VeldeBex.Types', 'IXLEDEX.StockAudit.Business.AuditPlanLookUpReader', 'IXLEDEX.StockAudit', 'AuditPlanLookup', 'TRANSIENT', 0, 'NPOS', NULL);

-- The plan lookup shows the assortment type by name (A: the entire store).
CREATE OR REPLACE VIEW v_AuditPlan AS
    SELECT p.*, p.Id AS AuditPlanId,
           CASE p.AssortmentType WHEN 'A' THEN 'Entire Store' ELSE p.AssortmentType END::citext AS AssortmentTypeDisplay
      FROM AuditPlan p;

-- A journal's assortments as the journal reads them: with the journal's plan and the item's barcode.
CREATE OR REPLACE VIEW v_AuditJournalAssortment AS
    SELECT a.*, a.Id AS AuditJournalAssortmentId, j.AuditPlanName,
           (SELECT i.Barcode FROM Item i WHERE i.Id = a.ItemId) AS Barcode
      FROM AuditJournalAssortment a
      LEFT JOIN AuditJournal j ON j.Id = a.AuditJournalId;

INSERT INTO MDList (ListShortCode, ListName, ViewName) VALUES ('AuditPlanList', 'Audit Plans', 'v_AuditPlan');
INSERT INTO MDListDetail (MDListId, FieldName, DisplayName, DataType, DisplayOrder, AllowDisplay, Mandatory, ShowCheckbox, SortSequence, Width)
    SELECT l.Id, v.* FROM MDList l, (VALUES
        ('AuditPlanId', 'Plan Id', 'int', 0, 0, 1, 0, NULL, 0),
        ('AuditPlanName', 'Name', 'varchar', 1, 1, 0, 0, 1, 60),
        ('AssortmentTypeDisplay', 'Type', 'varchar', 2, 1, 0, 0, NULL, 25),
        ('PostStock', 'Post Stock', 'bit', 3, 1, 0, 1, NULL, 15)
    ) AS v (FieldName, DisplayName, DataType, DisplayOrder, AllowDisplay, Mandatory, ShowCheckbox, SortSequence, Width)
     WHERE l.ListShortCode = 'AuditPlanList';

INSERT INTO MDList (ListShortCode, ListName, ViewName) VALUES ('AuditJournalList', 'Audit Journals', 'v_AuditJournal');
INSERT INTO MDListDetail (MDListId, FieldName, DisplayName, DataType, DisplayOrder, AllowDisplay, Mandatory, ShowCheckbox, SortSequence, Width)
    SELECT l.Id, v.* FROM MDList l, (VALUES
        ('AuditJournalId', 'Journal Id', 'int', 0, 0, 1, 0, NULL, 0),
        ('AuditJournalName', 'Journal', 'varchar', 1, 1, 0, 0, 1, 30),
        ('AuditPlanName', 'Plan', 'varchar', 2, 1, 0, 0, NULL, 15),
        ('AuditStartDate', 'Start Date', 'datetime', 3, 1, 0, 0, NULL, 12),
        ('AuditEndDate', 'End Date', 'datetime', 4, 1, 0, 0, NULL, 12),
        ('StockPointName', 'Stock Point', 'varchar', 5, 1, 0, 0, NULL, 15),
        ('StatusDisplay', 'Status', 'varchar', 6, 1, 0, 0, NULL, 10)
    ) AS v (FieldName, DisplayName, DataType, DisplayOrder, AllowDisplay, Mandatory, ShowCheckbox, SortSequence, Width)
     WHERE l.ListShortCode = 'AuditJournalList';

INSERT INTO MDList (ListShortCode, ListName, ViewName) VALUES ('AuditCountList', 'Cycle Counts', 'v_AuditCount');
INSERT INTO MDListDetail (MDListId, FieldName, DisplayName, DataType, DisplayOrder, AllowDisplay, Mandatory, ShowCheckbox, SortSequence, Width)
    SELECT l.Id, v.* FROM MDList l, (VALUES
        ('AuditCountId', 'Count Id', 'int', 0, 0, 1, 0, 1, 0),
        ('AuditJournalName', 'Journal', 'varchar', 1, 1, 0, 0, NULL, 35),
        ('CountDate', 'Count Date', 'datetime', 2, 1, 0, 0, NULL, 15),
        ('StockPointName', 'Stock Point', 'varchar', 3, 1, 0, 0, NULL, 20),
        ('StatusDisplay', 'Status', 'varchar', 4, 1, 0, 0, NULL, 10),
        ('CreatedBy', 'Created By', 'varchar', 5, 1, 0, 0, NULL, 20)
    ) AS v (FieldName, DisplayName, DataType, DisplayOrder, AllowDisplay, Mandatory, ShowCheckbox, SortSequence, Width)
     WHERE l.ListShortCode = 'AuditCountList';
