-- Packets list screen (part 063 IXLEDEX.Packet.UI, Back Office menu "ShortCode=Packet,ViewName=PacketList"):
-- the list "PacketList" that PacketListPresentation reads over v_PacketDoc (443), keyed by PacketId,
-- and the void of a packet (PacketDataAccess.VoidPacket). PacketDoc Status: O open, C closed, V void.
INSERT INTO MDList (ListShortCode, ListName, ViewName) VALUES ('PacketList', 'Packets', 'v_PacketDoc');
INSERT INTO MDListDetail (MDListId, FieldName, DisplayName, DataType, DisplayOrder, AllowDisplay, Mandatory, ShowCheckbox, SortSequence, Width)
    SELECT l.Id, v.* FROM MDList l, (VALUES
        ('PacketId', 'Id', 'int', 0, 0, 1, 0, NULL, 0),
        ('PacketNo', 'Packet No', 'varchar', 1, 1, 1, 0, 1, 15),
        ('PacketDate', 'Packet Date', 'datetime', 2, 1, 0, 0, NULL, 12),
        ('StoreReplnSourceName', 'Replenishment Source', 'varchar', 3, 1, 0, 0, NULL, 20),
        ('PacketCreationMode', 'Creation Mode', 'varchar', 4, 1, 0, 0, NULL, 12),
        ('StatusDisplay', 'Status', 'varchar', 5, 1, 0, 0, NULL, 8),
        ('GRTDocNo', 'Goods Return No', 'varchar', 6, 1, 0, 0, NULL, 13),
        ('CreatedBy', 'Created By', 'varchar', 7, 1, 0, 0, NULL, 12)
    ) AS v (FieldName, DisplayName, DataType, DisplayOrder, AllowDisplay, Mandatory, ShowCheckbox, SortSequence, Width)
     WHERE l.ListShortCode = 'PacketList';

CREATE FUNCTION spPacketVoid(PacketDocId int) RETURNS void
    LANGUAGE sql AS $$
    UPDATE PacketDoc p SET Status = 'V', DataVersion = p.DataVersion + 1 WHERE p.Id = $1;
$$;
