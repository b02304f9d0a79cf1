-- The Back Office list of POS orders (part 067 IXLEDEX.POSOrder.UI, view POSOrderList, list
-- "POSOrderList" that POSOrderListPresentation reads and selects by POSOrderId).
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('VeldeBex.Windows.Forms.Composite.ViewPart', 'VeldeBex.Windows.Forms', 'IXLEDEX.POSOrder.UI.POSOrderList', 'IXLEDEX.POSOrder.UI', 'POSOrderList', 'TRANSIENT', 0, 'NPOS', NULL);

INSERT INTO MDList (ListShortCode, ListName, ViewName) VALUES ('POSOrderList', 'POS Orders', 'v_POSOrder');
INSERT INTO MDListDetail (MDListId, FieldName, DisplayName, DataType, DisplayOrder, AllowDisplay, Mandatory, ShowCheckbox, SortSequence, Width)
    SELECT l.Id, v.* FROM MDList l, (VALUES
        ('POSOrderId', 'Id', 'int', 0, 0, 1, 0, NULL, 0),
        ('OrderNo', 'Order No', 'varchar', 1, 1, 1, 0, 1, 15),
        ('OrderDate', 'Order Date', 'datetime', 2, 1, 0, 0, NULL, 15),
        ('CustomerName', 'Customer', 'varchar', 3, 1, 0, 0, NULL, 20),
        ('Status', 'Status', 'varchar', 4, 1, 1, 0, NULL, 8),
        ('NetOrderValue', 'Pending Value', 'decimal', 5, 1, 0, 0, NULL, 12),
        ('Remarks', 'Remarks', 'varchar', 6, 1, 0, 0, NULL, 15),
        ('CreatedBy', 'Created By', 'varchar', 7, 1, 0, 0, NULL, 13)
    ) AS v (FieldName, DisplayName, DataType, DisplayOrder, AllowDisplay, Mandatory, ShowCheckbox, SortSequence, Width)
     WHERE l.ListShortCode = 'POSOrderList';
