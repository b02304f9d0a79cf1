-- Back Office masters (Reason, Charge, Currency, Sales Person, MOP, VAT, Discount, Document
-- Numbering Scheme, Stock Point): the list views that the Back Office menu resolves as ViewPart by
-- its Tag's ViewName where 090_types.sql has no row, the discount model the discount screens take,
-- and the configured lists (240_VeldeBexLists.sql) that the list presentations read by short code.
-- A list's hidden, mandatory column (width 0) is the key the list selects by.
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('VeldeBex.Windows.Forms.Composite.ViewPart', 'VeldeBex.Windows.Forms', 'IXLEDEX.Currency.UI.CurrencyList', 'IXLEDEX.Currency.UI.Presentation', 'CurrencyListView', 'TRANSIENT', 0, 'NPOS', NULL),
    ('VeldeBex.Windows.Forms.Composite.ViewPart', 'VeldeBex.Windows.Forms', 'IXLEDEX.StockPoint.UI.WinForm.StockPointList', 'IXLEDEX.StockPoint.UI.WinForm.Presentation', 'StockPointListView', 'TRANSIENT', 0, 'NPOS', NULL),
    ('VeldeBex.Windows.Forms.Composite.ViewPart', 'VeldeBex.Windows.Forms', 'IXLEDEX.MOP.UI.MOPList', 'IXLEDEX.MOP.UI', 'MOPListView', 'TRANSIENT', 0, 'NPOS', NULL),
    ('VeldeBex.Windows.Forms.Composite.ViewPart', 'VeldeBex.Windows.Forms', 'IXLEDEX.Discount.UI.DiscountList', 'IXLEDEX.Discount.UI', 'DiscountListView', 'TRANSIENT', 0, 'NPOS', NULL),
    ('NPOS.Types.Discount.IDiscountModel', 'NPOS.Types', 'IXLEDEX.Discount.Business.DiscountModel', 'IXLEDEX.Discount', NULL, 'TRANSIENT', 0, 'NPOS', NULL);

-- NPOS.Types declares ISalesPerson now (the sales person screen's model).
UPDATE MDType SET Active = true, Remarks = NULL
 WHERE InterfaceType = 'NPOS.Types.SalesPerson.ISalesPerson' AND ConcreteType = 'IXLEDEX.SalesPerson.Business.SalesPersonModel';

INSERT INTO MDList (ListShortCode, ListName, ViewName) VALUES ('ReasonList', 'Reasons', 'v_Reason');
INSERT INTO MDListDetail (MDListId, FieldName, DisplayName, DataType, DisplayOrder, AllowDisplay, Mandatory, ShowCheckbox, SortSequence, Width)
    SELECT l.Id, v.* FROM MDList l, (VALUES
        ('ReasonId', 'Reason Id', 'int', 0, 0, 1, 0, NULL, 0),
        ('Reason', 'Reason', 'varchar', 1, 1, 0, 0, 1, 60),
        ('TypeDisplay', 'Type', 'varchar', 2, 1, 0, 0, NULL, 25),
        ('IsExtinct', 'Extinct', 'bit', 3, 1, 0, 1, NULL, 15)
    ) AS v (FieldName, DisplayName, DataType, DisplayOrder, AllowDisplay, Mandatory, ShowCheckbox, SortSequence, Width)
     WHERE l.ListShortCode = 'ReasonList';

INSERT INTO MDList (ListShortCode, ListName, ViewName) VALUES ('ChargeList', 'Charges', 'v_Charge');
INSERT INTO MDListDetail (MDListId, FieldName, DisplayName, DataType, DisplayOrder, AllowDisplay, Mandatory, ShowCheckbox, SortSequence, Width)
    SELECT l.Id, v.* FROM MDList l, (VALUES
        ('ChargeId', 'Charge Id', 'int', 0, 0, 1, 0, NULL, 0),
        ('ChargeName', 'Name', 'varchar', 1, 1, 0, 0, 1, 30),
        ('BasisDisplay', 'Basis', 'varchar', 2, 1, 0, 0, NULL, 15),
        ('Factor', 'Factor', 'numeric', 3, 1, 0, 0, NULL, 10),
        ('Sign', 'Sign', 'varchar', 4, 1, 0, 0, NULL, 8),
        ('OperationLevelDisplay', 'Level', 'varchar', 5, 1, 0, 0, NULL, 15),
        ('IsTax', 'Tax', 'bit', 6, 1, 0, 1, NULL, 10),
        ('IsExtinct', 'Extinct', 'bit', 7, 1, 0, 1, NULL, 12)
    ) AS v (FieldName, DisplayName, DataType, DisplayOrder, AllowDisplay, Mandatory, ShowCheckbox, SortSequence, Width)
     WHERE l.ListShortCode = 'ChargeList';

INSERT INTO MDList (ListShortCode, ListName, ViewName) VALUES ('CurrencyList', 'Currencies', 'v_Currency');
INSERT INTO MDListDetail (MDListId, FieldName, DisplayName, DataType, DisplayOrder, AllowDisplay, Mandatory, ShowCheckbox, SortSequence, Width)
    SELECT l.Id, v.* FROM MDList l, (VALUES
        ('CurrencyId', 'Currency Id', 'int', 0, 0, 1, 0, NULL, 0),
        ('CurrencyName', 'Name', 'varchar', 1, 1, 0, 0, 1, 30),
        ('ShortCode', 'Short Code', 'varchar', 2, 1, 0, 0, NULL, 15),
        ('Symbol', 'Symbol', 'varchar', 3, 1, 0, 0, NULL, 10),
        ('ExchangeRate', 'Exchange Rate', 'numeric', 4, 1, 0, 0, NULL, 15),
        ('IsBase', 'Base', 'bit', 5, 1, 0, 1, NULL, 15),
        ('IsExtinct', 'Extinct', 'bit', 6, 1, 0, 1, NULL, 15)
    ) AS v (FieldName, DisplayName, DataType, DisplayOrder, AllowDisplay, Mandatory, ShowCheckbox, SortSequence, Width)
     WHERE l.ListShortCode = 'CurrencyList';

INSERT INTO MDList (ListShortCode, ListName, ViewName) VALUES ('SalesPersonList', 'Sales Persons', 'v_SalesPerson');
INSERT INTO MDListDetail (MDListId, FieldName, DisplayName, DataType, DisplayOrder, AllowDisplay, Mandatory, ShowCheckbox, SortSequence, Width)
    SELECT l.Id, v.* FROM MDList l, (VALUES
        ('SalesPersonId', 'Sales Person Id', 'int', 0, 0, 1, 0, NULL, 0),
        ('SPNo', 'No', 'varchar', 1, 1, 0, 0, 1, 15),
        ('SalesPersonName', 'Name', 'varchar', 2, 1, 0, 0, NULL, 35),
        ('Mobile', 'Mobile', 'varchar', 3, 1, 0, 0, NULL, 20),
        ('City', 'City', 'varchar', 4, 1, 0, 0, NULL, 15),
        ('IsExtinct', 'Extinct', 'bit', 5, 1, 0, 1, NULL, 15)
    ) AS v (FieldName, DisplayName, DataType, DisplayOrder, AllowDisplay, Mandatory, ShowCheckbox, SortSequence, Width)
     WHERE l.ListShortCode = 'SalesPersonList';

INSERT INTO MDList (ListShortCode, ListName, ViewName) VALUES ('MOPList', 'Modes of Payment', 'v_MOP');
INSERT INTO MDListDetail (MDListId, FieldName, DisplayName, DataType, DisplayOrder, AllowDisplay, Mandatory, ShowCheckbox, SortSequence, Width)
    SELECT l.Id, v.* FROM MDList l, (VALUES
        ('MOPId', 'MOP Id', 'int', 0, 0, 1, 0, NULL, 0),
        ('MOPName', 'Name', 'varchar', 1, 1, 0, 0, NULL, 30),
        ('ShortCode', 'Short Code', 'varchar', 2, 1, 0, 0, NULL, 15),
        ('Type', 'Type', 'varchar', 3, 1, 0, 0, NULL, 10),
        ('CurrencyName', 'Currency', 'varchar', 4, 1, 0, 0, NULL, 20),
        ('DisplayOrder', 'Display Order', 'int', 5, 1, 0, 0, 1, 12),
        ('IsExtinct', 'Extinct', 'bit', 6, 1, 0, 1, NULL, 13)
    ) AS v (FieldName, DisplayName, DataType, DisplayOrder, AllowDisplay, Mandatory, ShowCheckbox, SortSequence, Width)
     WHERE l.ListShortCode = 'MOPList';

INSERT INTO MDList (ListShortCode, ListName, ViewName) VALUES ('LocalVATList', 'VAT', 'v_VAT');
INSERT INTO MDListDetail (MDListId, FieldName, DisplayName, DataType, DisplayOrder, AllowDisplay, Mandatory, ShowCheckbox, SortSequence, Width)
    SELECT l.Id, v.* FROM MDList l, (VALUES
        ('VATId', 'VAT Id', 'varchar', 0, 0, 1, 0, NULL, 0),
        ('VATCode', 'Code', 'varchar', 1, 1, 0, 0, 1, 15),
        ('VATName', 'Name', 'varchar', 2, 1, 0, 0, NULL, 30),
        ('Rate', 'Rate', 'numeric', 3, 1, 0, 0, NULL, 15),
        ('BasisDisplay', 'Basis', 'varchar', 4, 1, 0, 0, NULL, 12),
        ('EffectiveDate', 'Effective Date', 'date', 5, 1, 0, 0, NULL, 15),
        ('IsExtinct', 'Extinct', 'bit', 6, 1, 0, 1, NULL, 13)
    ) AS v (FieldName, DisplayName, DataType, DisplayOrder, AllowDisplay, Mandatory, ShowCheckbox, SortSequence, Width)
     WHERE l.ListShortCode = 'LocalVATList';

INSERT INTO MDList (ListShortCode, ListName, ViewName) VALUES ('DocNumberingList', 'Document Numbering Schemes', 'v_DocScheme');
INSERT INTO MDListDetail (MDListId, FieldName, DisplayName, DataType, DisplayOrder, AllowDisplay, Mandatory, ShowCheckbox, SortSequence, Width)
    SELECT l.Id, v.* FROM MDList l, (VALUES
        ('DocSchemeId', 'Scheme Id', 'int', 0, 0, 1, 0, NULL, 0),
        ('DocSchemeName', 'Name', 'varchar', 1, 1, 0, 0, 1, 25),
        ('MenuName', 'Menu', 'varchar', 2, 1, 0, 0, NULL, 20),
        ('PrefixFormat', 'Prefix', 'varchar', 3, 1, 0, 0, NULL, 15),
        ('SuffixFormat', 'Suffix', 'varchar', 4, 1, 0, 0, NULL, 15),
        ('ResetTypeDisplay', 'Reset', 'varchar', 5, 1, 0, 0, NULL, 12),
        ('IsExtinct', 'Extinct', 'bit', 6, 1, 0, 1, NULL, 13)
    ) AS v (FieldName, DisplayName, DataType, DisplayOrder, AllowDisplay, Mandatory, ShowCheckbox, SortSequence, Width)
     WHERE l.ListShortCode = 'DocNumberingList';

INSERT INTO MDList (ListShortCode, ListName, ViewName) VALUES ('StockPointList', 'Stock Points', 'v_StockPoint');
INSERT INTO MDListDetail (MDListId, FieldName, DisplayName, DataType, DisplayOrder, AllowDisplay, Mandatory, ShowCheckbox, SortSequence, Width)
    SELECT l.Id, v.* FROM MDList l, (VALUES
        ('StockPointId', 'Stock Point Id', 'int', 0, 0, 1, 0, NULL, 0),
        ('StockPointName', 'Name', 'varchar', 1, 1, 0, 0, 1, 50),
        ('TypeDisplay', 'Type', 'varchar', 2, 1, 0, 0, NULL, 30),
        ('IsExtinct', 'Extinct', 'bit', 3, 1, 0, 1, NULL, 20)
    ) AS v (FieldName, DisplayName, DataType, DisplayOrder, AllowDisplay, Mandatory, ShowCheckbox, SortSequence, Width)
     WHERE l.ListShortCode = 'StockPointList';

INSERT INTO MDList (ListShortCode, ListName, ViewName) VALUES ('DiscountList', 'Discounts', 'v_Discount');
INSERT INTO MDListDetail (MDListId, FieldName, DisplayName, DataType, DisplayOrder, AllowDisplay, Mandatory, ShowCheckbox, SortSequence, Width)
    SELECT l.Id, v.* FROM MDList l, (VALUES
        ('DiscountId', 'Discount Id', 'int', 0, 0, 1, 0, NULL, 0),
        ('DiscountName', 'Name', 'varchar', 1, 1, 0, 0, 1, 30),
        ('BasisDisplay', 'Basis', 'varchar', 2, 1, 0, 0, NULL, 15),
        ('Factor', 'Factor', 'numeric', 3, 1, 0, 0, NULL, 12),
        ('ApplicableAt', 'Applicable At', 'varchar', 4, 1, 0, 0, NULL, 13),
        ('IsChangeableAtPOS', 'Changeable at POS', 'bit', 5, 1, 0, 1, NULL, 15),
        ('IsExtinct', 'Extinct', 'bit', 6, 1, 0, 1, NULL, 15)
    ) AS v (FieldName, DisplayName, DataType, DisplayOrder, AllowDisplay, Mandatory, ShowCheckbox, SortSequence, Width)
     WHERE l.ListShortCode = 'DiscountList';

-- The masters' modules, whose rights (RoleMenu) the business objects read by these short codes.
INSERT INTO MDMenu (MenuShortCode, MenuName, IndentLevel, DisplayOrder) VALUES
    ('MOP', 'Mode of Payment', 1, 21),
    ('VAT', 'VAT', 1, 22),
    ('Charge', 'Charge', 1, 23),
    ('Discount', 'Discount', 1, 24),
    ('DocumentNumberingScheme', 'Document Numbering Scheme', 1, 25),
    ('Reason', 'Reason', 1, 26),
    ('SalesPerson', 'Sales Person', 1, 27),
    ('StockPoint', 'Stock Point', 1, 28),
    ('Currency', 'Currency', 1, 29);
