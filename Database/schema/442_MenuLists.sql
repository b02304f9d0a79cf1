-- Back Office list screens opened from the menu: the pay-in / pay-out list (part 068
-- IXLEDEX.PayInPayOut.UI, list "BelroZaInOutList" that BelroZaInOutListPresentation reads) and the
-- purchase return list (part 114 IXLEDEX.Purchase.UI, list "PurchaseReturnList" that
-- PurchaseReturnDocumentListPresentation reads). The hidden, mandatory columns are the keys the
-- presentations select by (BelroZaInOutId, PurRTDocId) and the session the pay-in / pay-out rows are
-- filtered on (POSSessionId).
INSERT INTO MDList (ListShortCode, ListName, ViewName) VALUES ('BelroZaInOutList', 'Pay In / Out', 'v_BelroZaInOut');
INSERT INTO MDListDetail (MDListId, FieldName, DisplayName, DataType, DisplayOrder, AllowDisplay, Mandatory, ShowCheckbox, SortSequence, Width)
    SELECT l.Id, v.* FROM MDList l, (VALUES
        ('BelroZaInOutId', 'Id', 'int', 0, 0, 1, 0, NULL, 0),
        ('POSSessionId', 'Session Id', 'int', 1, 0, 1, 0, NULL, 0),
        ('DocNo', 'Doc No', 'varchar', 2, 1, 0, 0, 1, 15),
        ('DocDate', 'Doc Date', 'datetime', 3, 1, 0, 0, NULL, 15),
        ('TypeDisplay', 'Type', 'varchar', 4, 1, 0, 0, NULL, 10),
        ('Amount', 'Amount', 'decimal', 5, 1, 0, 0, NULL, 12),
        ('ReasonName', 'Reason', 'varchar', 6, 1, 0, 0, NULL, 15),
        ('Remarks', 'Remarks', 'varchar', 7, 1, 0, 0, NULL, 20),
        ('CreatedBy', 'Created By', 'varchar', 8, 1, 0, 0, NULL, 13)
    ) AS v (FieldName, DisplayName, DataType, DisplayOrder, AllowDisplay, Mandatory, ShowCheckbox, SortSequence, Width)
     WHERE l.ListShortCode = 'BelroZaInOutList';

INSERT INTO MDList (ListShortCode, ListName, ViewName) VALUES ('PurchaseReturnList', 'Purchase Return Documents', 'v_PurRTDoc');
INSERT INTO MDListDetail (MDListId, FieldName, DisplayName, DataType, DisplayOrder, AllowDisplay, Mandatory, ShowCheckbox, SortSequence, Width)
    SELECT l.Id, v.* FROM MDList l, (VALUES
        ('PurRTDocId', 'Id', 'int', 0, 0, 1, 0, NULL, 0),
        ('DocNo', 'Doc No', 'varchar', 1, 1, 0, 0, 1, 15),
        ('DocDate', 'Doc Date', 'datetime', 2, 1, 0, 0, NULL, 12),
        ('VendorName', 'Vendor', 'varchar', 3, 1, 0, 0, NULL, 20),
        ('StockPointName', 'Stock Point', 'varchar', 4, 1, 0, 0, NULL, 15),
        ('TotalQty', 'Total Qty', 'decimal', 5, 1, 0, 0, NULL, 10),
        ('NetAmt', 'Net Amount', 'decimal', 6, 1, 0, 0, NULL, 12),
        ('Remarks', 'Remarks', 'varchar', 7, 1, 0, 0, NULL, 16)
    ) AS v (FieldName, DisplayName, DataType, DisplayOrder, AllowDisplay, Mandatory, ShowCheckbox, SortSequence, Width)
     WHERE l.ListShortCode = 'PurchaseReturnList';
