-- Stock and cash documents.

-- The session manager's closing amounts (050 POSSessionManagerDataAccess.GetBelroZaMOPDet) and
-- the POS invoice read the mode of payment as MOP.MOPId and MOP.Name.
ALTER TABLE MOP ADD COLUMN MOPId int GENERATED ALWAYS AS (Id) STORED;
ALTER TABLE MOP ADD COLUMN Name citext GENERATED ALWAYS AS (MOPName) STORED;

-- An advice's items as its screen (021 TransferOrderPresenter, 027 CloseTransferOrder) and the
-- packet (126 PacketModel.AddItem) read them: OrderPending is still to be returned, PacketPending
-- still to be packed, with the advice's number.
CREATE OR REPLACE VIEW v_GRTAdviceItem AS
    SELECT i.*, i.OrderQty - i.TransferredQty - i.CancelledQty AS OrderPending,
           i.OrderQty - i.PacketQty - i.CancelledQty AS PacketPending, d.DocNo AS GRTAdviceDocNo
      FROM GRTAdviceItem i
      LEFT JOIN GRTAdviceDoc d ON d.GRTAdviceDocId = i.GRTAdviceDocId;

-- Packets (126 PacketDataAccess): save, delete, close and void. A packet item made against a
-- return advice adds its quantity to the advice item's packed quantity, within what is still to
-- be packed; deleting or voiding it takes it off again.
CREATE FUNCTION spPacketDocIns(CreatedById int, CreatedOn timestamp, TerminalId int, DocSchemeId text, INOUT NewId int,
                               PacketNo citext, PacketDate timestamp, InStockPointId int, OutStockPointId int,
                               StoreReplnSourceId citext, PacketCreationMode citext, Remarks citext)
    LANGUAGE sql AS $$
    INSERT INTO PacketDoc (CreatedById, CreatedOn, LastModifiedById, LastModifiedOn, TerminalId, DocSchemeId, PacketNo,
                           PacketDate, InStockPointId, OutStockPointId, StoreReplnSourceId, PacketCreationMode, Remarks)
    VALUES ($1, $2, $1, $2, $3, nullif($4, '')::int, $6, $7, $8, $9, $10, $11, $12)
    RETURNING Id;
$$;
-- A DataVersion that no longer matches the row changes nothing and raises an error.
CREATE FUNCTION spPacketDocUpd(PacketDocId int, LastModifiedById int, LastModifiedOn timestamp, DataVersion bigint,
                               GRTDocId int, PacketNo citext, PacketDate timestamp, InStockPointId int,
                               OutStockPointId int, StoreReplnSourceId citext, PacketCreationMode citext, Remarks citext)
    RETURNS void
    LANGUAGE plpgsql AS $$
BEGIN
    UPDATE PacketDoc p SET LastModifiedById = $2, LastModifiedOn = $3, GRTDocId = $5, PacketNo = $6, PacketDate = $7,
           InStockPointId = $8, OutStockPointId = $9, StoreReplnSourceId = $10, PacketCreationMode = $11,
           Remarks = $12, DataVersion = p.DataVersion + 1
     WHERE p.Id = $1 AND p.DataVersion = $4;
    IF NOT FOUND THEN
        RAISE EXCEPTION 'The packet has been changed by another user.';
    END IF;
END $$;
CREATE FUNCTION spPacketItemIns(PacketDocId int, ItemId citext, Qty numeric, GRTAdviceDocId citext, GRTAdviceItemId citext)
    RETURNS void
    LANGUAGE plpgsql AS $$
BEGIN
    IF nullif($5, '') IS NOT NULL THEN
        UPDATE GRTAdviceItem a SET PacketQty = a.PacketQty + coalesce($3, 0)
         WHERE a.GRTAdviceItemId = $5 AND a.OrderQty - a.PacketQty - a.CancelledQty >= coalesce($3, 0);
        IF NOT FOUND THEN
            RAISE EXCEPTION 'The quantity is more than the quantity still to be packed on the goods return advice.';
        END IF;
    END IF;
    INSERT INTO PacketItem (PacketDocId, ItemId, Qty, GRTAdviceDocId, GRTAdviceItemId)
    VALUES ($1, $2, coalesce($3, 0), nullif($4, ''), nullif($5, ''));
END $$;
CREATE FUNCTION spPacketItemBulkDel(PacketDocId int) RETURNS void
    LANGUAGE sql AS $$
    UPDATE GRTAdviceItem a SET PacketQty = a.PacketQty - t.Qty
      FROM (SELECT i.GRTAdviceItemId, sum(i.Qty) AS Qty FROM PacketItem i
             WHERE i.PacketDocId = $1 AND i.GRTAdviceItemId IS NOT NULL GROUP BY i.GRTAdviceItemId) t
     WHERE a.GRTAdviceItemId = t.GRTAdviceItemId;
    DELETE FROM PacketItem i WHERE i.PacketDocId = $1;
$$;
CREATE FUNCTION spPacketDocDel(PacketDocId int) RETURNS void
    LANGUAGE sql AS $$
    SELECT spPacketItemBulkDel($1);
    DELETE FROM PacketDoc p WHERE p.Id = $1;
$$;
CREATE FUNCTION spPacketDocStatusUpd(PacketDocId int, Status citext, ClosedOn timestamp, ClosedById int, DataVersion bigint)
    RETURNS void
    LANGUAGE plpgsql AS $$
BEGIN
    UPDATE PacketDoc p SET Status = $2, ClosedOn = $3, ClosedById = $4, DataVersion = p.DataVersion + 1
     WHERE p.Id = $1 AND p.DataVersion = $5;
    IF NOT FOUND THEN
        RAISE EXCEPTION 'The packet has been changed by another user.';
    END IF;
END $$;
CREATE FUNCTION spPacketDocVoid(PacketDocId int, VoidBy int, DataVersion bigint) RETURNS void
    LANGUAGE plpgsql AS $$
BEGIN
    UPDATE PacketDoc p SET Status = 'V', LastModifiedById = $2, LastModifiedOn = localtimestamp,
           DataVersion = p.DataVersion + 1
     WHERE p.Id = $1 AND p.DataVersion = $3;
    IF NOT FOUND THEN
        RAISE EXCEPTION 'The packet has been changed by another user.';
    END IF;
END $$;
CREATE FUNCTION spPacketItemVoid(PacketItemId int) RETURNS void
    LANGUAGE sql AS $$
    UPDATE GRTAdviceItem a SET PacketQty = a.PacketQty - i.Qty
      FROM PacketItem i WHERE i.Id = $1 AND a.GRTAdviceItemId = i.GRTAdviceItemId;
$$;

-- The petty cash list (156 PTCBillListPresentation, Back Office menu "ViewName=PTCBillList") over
-- v_PTCBill, keyed by PTCBillId.
INSERT INTO MDList (ListShortCode, ListName, ViewName) VALUES ('PTCBillList', 'Petty Cash Bills', 'v_PTCBill');
INSERT INTO MDListDetail (MDListId, FieldName, DisplayName, DataType, DisplayOrder, AllowDisplay, Mandatory, ShowCheckbox, SortSequence, Width)
    SELECT l.Id, v.* FROM MDList l, (VALUES
        ('PTCBillId', 'Id', 'int', 0, 0, 1, 0, NULL, 0),
        ('BillNo', 'Bill No', 'varchar', 1, 1, 1, 0, 1, 15),
        ('BillDate', 'Bill Date', 'datetime', 2, 1, 0, 0, NULL, 12),
        ('PTCHeadName', 'Petty Cash Head', 'varchar', 3, 1, 0, 0, NULL, 20),
        ('PTCHeadMode', 'Mode', 'varchar', 4, 1, 0, 0, NULL, 8),
        ('Amount', 'Amount', 'decimal', 5, 1, 0, 0, NULL, 10),
        ('Remarks', 'Remarks', 'varchar', 6, 1, 0, 0, NULL, 20),
        ('TerminalName', 'Terminal', 'varchar', 7, 1, 0, 0, NULL, 10),
        ('CreatedBy', 'Created By', 'varchar', 8, 1, 0, 0, NULL, 12)
    ) AS v (FieldName, DisplayName, DataType, DisplayOrder, AllowDisplay, Mandatory, ShowCheckbox, SortSequence, Width)
     WHERE l.ListShortCode = 'PTCBillList';

