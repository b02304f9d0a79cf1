-- Back Office stock transactions (parts 021, 044, 069): the list views that the Back Office menu
-- resolves as ViewPart by its Tag's ViewName (GRCListView, GRAdviceListView, TransferOrderList),
-- and the configured lists (240_VeldeBexLists.sql) that their list presentations read by short
-- code. A list's hidden, mandatory column (width 0) is the key the list selects by.
INSERT INTO MDType (InterfaceType, InterfaceAssembly, ConcreteType, ConcreteAssembly, RegisteredName, LifeTimeManager, ThrowOnFailure, Applications, Remarks) VALUES
    ('VeldeBex.Windows.Forms.Composite.ViewPart', 'VeldeBex.Windows.Forms', 'IXLEDEX.GoodReceive.UI.GoodReceiveList', 'IXLEDEX.GoodReceive.UI', 'GRCListView', 'TRANSIENT', 0, 'NPOS', NULL),
    ('VeldeBex.Windows.Forms.Composite.ViewPart', 'VeldeBex.Windows.Forms', 'IXLEDEX.GoodReceiveAdvice.UI.GoodReceiveAdviceList', 'IXLEDEX.GoodReceiveAdvice.UI.Presentation', 'GRAdviceListView', 'TRANSIENT', 0, 'NPOS', NULL),
    ('VeldeBex.Windows.Forms.Composite.ViewPart', 'VeldeBex.Windows.Forms', 'IXLEDEX.TransferOrder.UI.TransferOrderList', 'IXLEDEX.TransferOrder.UI', 'TransferOrderList', 'TRANSIENT', 0, 'NPOS', NULL);

INSERT INTO MDList (ListShortCode, ListName, ViewName) VALUES ('GoodsReceiveList', 'Goods Receives', 'v_GRCDoc');
INSERT INTO MDListDetail (MDListId, FieldName, DisplayName, DataType, DisplayOrder, AllowDisplay, Mandatory, ShowCheckbox, SortSequence, Width)
    SELECT l.Id, v.* FROM MDList l, (VALUES
        ('GRCDocId', 'GRC Id', 'int', 0, 0, 1, 0, NULL, 0),
        ('DocNo', 'Doc No', 'varchar', 1, 1, 0, 0, 1, 20),
        ('DocDate', 'Doc Date', 'datetime', 2, 1, 0, 0, NULL, 15),
        ('GRCAdviceDocNo', 'Advice No', 'varchar', 3, 1, 0, 0, NULL, 20),
        ('ReceiveQty', 'Receive Qty', 'decimal', 4, 1, 0, 0, NULL, 15),
        ('DamageQty', 'Damage Qty', 'decimal', 5, 1, 0, 0, NULL, 15),
        ('StatusDisplay', 'Status', 'varchar', 6, 1, 0, 0, NULL, 15)
    ) AS v (FieldName, DisplayName, DataType, DisplayOrder, AllowDisplay, Mandatory, ShowCheckbox, SortSequence, Width)
     WHERE l.ListShortCode = 'GoodsReceiveList';

INSERT INTO MDList (ListShortCode, ListName, ViewName) VALUES ('GoodsReceiveAdviceList', 'Goods Receive Advices', 'v_GRCAdviceDoc');
INSERT INTO MDListDetail (MDListId, FieldName, DisplayName, DataType, DisplayOrder, AllowDisplay, Mandatory, ShowCheckbox, SortSequence, Width)
    SELECT l.Id, v.* FROM MDList l, (VALUES
        ('GRCAdviceDocId', 'Advice Id', 'varchar', 0, 0, 1, 0, NULL, 0),
        ('DocNo', 'Advice No', 'varchar', 1, 1, 1, 0, 1, 20),
        ('DocDate', 'Doc Date', 'datetime', 2, 1, 1, 0, NULL, 15),
        ('StoreReplnSourceName', 'Received From', 'varchar', 3, 1, 0, 0, NULL, 25),
        ('NetAmt', 'Net Amount', 'decimal', 4, 1, 0, 0, NULL, 15),
        ('StatusDisplay', 'Status', 'varchar', 5, 1, 0, 0, NULL, 20)
    ) AS v (FieldName, DisplayName, DataType, DisplayOrder, AllowDisplay, Mandatory, ShowCheckbox, SortSequence, Width)
     WHERE l.ListShortCode = 'GoodsReceiveAdviceList';

INSERT INTO MDList (ListShortCode, ListName, ViewName) VALUES ('GRTADVICEList', 'Transfer Orders', 'v_GRTAdviceDoc');
INSERT INTO MDListDetail (MDListId, FieldName, DisplayName, DataType, DisplayOrder, AllowDisplay, Mandatory, ShowCheckbox, SortSequence, Width)
    SELECT l.Id, v.* FROM MDList l, (VALUES
        ('GRTAdviceDocId', 'Order Id', 'varchar', 0, 0, 1, 0, NULL, 0),
        ('DocNo', 'Doc No', 'varchar', 1, 1, 0, 0, 1, 20),
        ('DocDate', 'Doc Date', 'datetime', 2, 1, 0, 0, NULL, 15),
        ('DueDate', 'Due Date', 'datetime', 3, 1, 0, 0, NULL, 15),
        ('StoreReplnSourceName', 'Replenishment Source', 'varchar', 4, 1, 0, 0, NULL, 30),
        ('StatusDisplay', 'Status', 'varchar', 5, 1, 0, 0, NULL, 20)
    ) AS v (FieldName, DisplayName, DataType, DisplayOrder, AllowDisplay, Mandatory, ShowCheckbox, SortSequence, Width)
     WHERE l.ListShortCode = 'GRTADVICEList';
