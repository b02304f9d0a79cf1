-- Transfer orders (goods return advices) that the head office sends to the store (part 027
-- IXLEDEX.TransferOrder; read also by packets 126 and goods returns 103). Ids are text, as sent.
-- Status: O open, C closed. The replenishment source's name is kept with the order.
CREATE TABLE GRTAdviceDoc (
    GRTAdviceDocId citext PRIMARY KEY,
    DocNo citext NOT NULL,
    DocDate timestamp,
    DueDate timestamp,
    -- An int, as StoreReplnSource's id: the packet's TransferOrderLookupReader filters it unquoted.
    StoreReplnSourceId int,
    StoreReplnSourceName citext,
    Remarks citext,
    Status citext NOT NULL DEFAULT 'O',
    CreatedById int,
    CreatedOn timestamp,
    LastModifiedById int,
    LastModifiedOn timestamp,
    DataVersion bigint NOT NULL DEFAULT 1
);
CREATE VIEW v_GRTAdviceDoc AS
    SELECT d.*,
           CASE d.Status WHEN 'O' THEN 'Open' WHEN 'C' THEN 'Closed' ELSE d.Status END::citext AS StatusDisplay,
           cu.UserName AS CreatedBy, mu.UserName AS LastModifiedBy
      FROM GRTAdviceDoc d
      LEFT JOIN AppUser cu ON cu.Id = d.CreatedById
      LEFT JOIN AppUser mu ON mu.Id = d.LastModifiedById;

-- An order's items: ordered, packed, transferred (returned) and cancelled quantities.
CREATE TABLE GRTAdviceItem (
    GRTAdviceItemId citext PRIMARY KEY,
    GRTAdviceDocId citext NOT NULL REFERENCES GRTAdviceDoc (GRTAdviceDocId),
    ItemId citext NOT NULL,
    Barcode citext,
    ItemName citext,
    OrderQty numeric(18,3) NOT NULL DEFAULT 0,
    PacketQty numeric(18,3) NOT NULL DEFAULT 0,
    TransferredQty numeric(18,3) NOT NULL DEFAULT 0,
    CancelledQty numeric(18,3) NOT NULL DEFAULT 0,
    CancellationRemarks citext,
    LRemarks citext
);
-- OrderPending: still to be packed; PacketPending: packed but not yet returned.
CREATE VIEW v_GRTAdviceItem AS
    SELECT i.*, i.OrderQty - i.PacketQty - i.CancelledQty AS OrderPending,
           i.PacketQty - i.TransferredQty AS PacketPending
      FROM GRTAdviceItem i;

-- Records a cancellation on an item.
CREATE FUNCTION spGRTAdviceItemUpd(GRTAdviceItemId citext, CancellationRemarks citext, CancelledQty numeric)
    RETURNS void
    LANGUAGE sql AS $$
    UPDATE GRTAdviceItem i SET CancellationRemarks = $2, CancelledQty = coalesce($3, 0)
     WHERE i.GRTAdviceItemId = $1;
$$;
