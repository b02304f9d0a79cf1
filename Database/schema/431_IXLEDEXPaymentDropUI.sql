-- Payment drop list (part 074 IXLEDEX.PaymentDrop.UI): the configured list "PayDropList" that
-- PayDropListPresentation reads. The hidden, mandatory columns are the key it selects by
-- (BelroZaDropId) and the session it filters the rows on (POSSessionId).
INSERT INTO MDList (ListShortCode, ListName, ViewName) VALUES ('PayDropList', 'Payment Drops', 'v_BelroZaDrop');
INSERT INTO MDListDetail (MDListId, FieldName, DisplayName, DataType, DisplayOrder, AllowDisplay, Mandatory, ShowCheckbox, SortSequence, Width)
    SELECT l.Id, v.* FROM MDList l, (VALUES
        ('BelroZaDropId', 'Drop Id', 'int', 0, 0, 1, 0, NULL, 0),
        ('POSSessionId', 'Session Id', 'int', 1, 0, 1, 0, NULL, 0),
        ('DocNo', 'Doc No', 'varchar', 2, 1, 0, 0, 1, 20),
        ('DocDate', 'Doc Date', 'datetime', 3, 1, 0, 0, NULL, 15),
        ('Amount', 'Amount', 'decimal', 4, 1, 0, 0, NULL, 15),
        ('Remarks', 'Remarks', 'varchar', 5, 1, 0, 0, NULL, 30),
        ('CreatedBy', 'Created By', 'varchar', 6, 1, 0, 0, NULL, 15)
    ) AS v (FieldName, DisplayName, DataType, DisplayOrder, AllowDisplay, Mandatory, ShowCheckbox, SortSequence, Width)
     WHERE l.ListShortCode = 'PayDropList';
