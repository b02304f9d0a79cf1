-- Stock, transfers, audit plans and settlement parameters from the head office (084
-- DXOPNStockHandler: OPNSTOCK; DXTransferHandler, DXAutoTransferHandler: TRANSFER, AUTOTRANSFER;
-- DXAuditPlanAssign/Change/RemoveHandler: AUDITPLAN*; DXStlmParamAcc/OthHandler: STLMPARAMACC,
-- STLMPARAMOTH; STLMREMOVE). Their product groups, items and prices are 661's; an audit plan's
-- head office id (ParentId) is in 344_IXLEDEXStockAudit.sql.

-- Opening stock (the old one deleted first by spDxStockDelOpening, 320), a table-valued parameter
-- of rows DetailEntryId, ItemId, StockPointId, Qty, Rate, Amount, IsInventoryItem; dated the day
-- before the store's operation start, as the handler reckons it; items of no stock are left out.
CREATE FUNCTION spDxOPNStockInsBatch(StockTableVar jsonb) RETURNS void
    LANGUAGE sql AS $$
    INSERT INTO Stock (StockType, EntryDocNo, EntryDocDate, DetailEntryId, ItemId, StockPointId, Qty, Rate, Amount, LastModifiedOn)
    SELECT 'OPN', 'OPENING', coalesce((SELECT max(OperationStartDate) FROM Store), current_date) - 1, (r ->> 0)::int, r ->> 1,
           (r ->> 2)::int, (r ->> 3)::numeric, coalesce((r ->> 4)::numeric, 0), coalesce((r ->> 5)::numeric, 0), localtimestamp(0)
      FROM jsonb_array_elements($1) r
     WHERE coalesce((r ->> 6)::int, 1) <> 0;
$$;

-- A goods receive advice (transfer) as the head office sends it, not yet received (status N), its
-- packets unreceived (U). Its due date and a line's effective amount and rate are v_GRCAdviceDoc's
-- and v_GRCAdviceItem's; a line takes its item's barcode, name and groups, a charge its name.
CREATE FUNCTION spDxGRCAdviceDocIns(GRCAdviceDocId citext, DocNo citext, DocDate timestamp, StoreReplnSourceId citext,
                                    Remarks citext, Status citext, TransitDays int, DueDate date, NetAmt numeric,
                                    CreatedOn timestamp, LastModifiedOn timestamp) RETURNS void
    LANGUAGE sql AS $$
    INSERT INTO GRCAdviceDoc (GRCAdviceDocId, DocNo, DocDate, StoreReplnSourceId, StoreReplnSourceName, Remarks, Status,
                              TransitDays, NetAmt, CreatedOn, LastModifiedOn)
    VALUES ($1, $2, $3, $4, (SELECT s.StoreReplnSourceName FROM StoreReplnSource s WHERE s.StoreReplnSourceId = $4), $5,
            coalesce($6, 'N'), $7, $9, $10, $11);
$$;
CREATE FUNCTION spDxGRCAdvicePacketIns(GRCAdvicePacketId citext, GRCAdviceId citext, PacketNo citext, PacketDocNo citext,
                                       Status citext) RETURNS void
    LANGUAGE sql AS $$
    INSERT INTO GRCAdvicePacket (GRCAdvicePacketId, GRCAdviceDocId, PacketNo, PacketDocNo, Status) VALUES ($1, $2, $3, $4, coalesce($5, 'U'));
$$;

-- Advice lines, a table-valued parameter of rows GRCAdviceItemId, GRCAdviceDocId,
-- GRCAdvicePacketId, ItemId, SendQty, AdviceRate, AdviceAmt, AdviceChgAmt, AdviceTaxAmt,
-- AdviceEffAmt, AdviceEffRate, LRemarks (as AUTOTRANSFER reads a line).
CREATE FUNCTION spDxAdviceItemInsBatch(AdviceItemTableVar jsonb) RETURNS void
    LANGUAGE sql AS $$
    INSERT INTO GRCAdviceItem (GRCAdviceItemId, GRCAdviceDocId, GRCAdvicePacketId, ItemId, BarCode, ItemName, Division, Section,
                               Department, Article, Cat1, Cat2, Cat3, Cat4, Cat5, Cat6, IsInventoryItem, SaleFactor, SendQty,
                               AdviceRate, AdviceAmt, AdviceChgAmt, AdviceTaxAmt, LRemarks)
    SELECT r ->> 0, r ->> 1, nullif(r ->> 2, ''), r ->> 3, i.Barcode, i.ItemName, i.Division, i.Section, i.Department, i.Article,
           i.Cat1, i.Cat2, i.Cat3, i.Cat4, i.Cat5, i.Cat6, coalesce(i.IsInventoryItem, 1), coalesce(i.SaleFactor, 1),
           coalesce((r ->> 4)::numeric, 0), coalesce((r ->> 5)::numeric, 0), coalesce((r ->> 6)::numeric, 0),
           coalesce((r ->> 7)::numeric, 0), coalesce((r ->> 8)::numeric, 0), r ->> 11
      FROM jsonb_array_elements($1) r
      LEFT JOIN v_Item i ON i.ItemId = r ->> 3;
$$;
CREATE FUNCTION spDxGRCAdviceItemIns(GRCAdviceItemId citext, GRCAdviceId citext, GRCAdvicePacketId citext, ItemId citext,
                                     SendQty numeric, ReceiveQty numeric, DamageQty numeric, AdviceRate numeric,
                                     AdviceAmt numeric, AdviceChgAmt numeric, AdviceTaxAmt numeric, AdviceEffAmt numeric,
                                     AdviceEffRate numeric, LRemarks citext) RETURNS void
    LANGUAGE sql AS $$
    SELECT spDxAdviceItemInsBatch(jsonb_build_array(jsonb_build_array($1, $2, $3, $4, $5, $8, $9, $10, $11, $12, $13, $14)));
$$;

CREATE FUNCTION spDxGRCAdviceValueIns(GRCAdviceDocId citext, DisplayOrder int, Particulars citext, Value numeric,
                                      IsTotal int) RETURNS void
    LANGUAGE sql AS $$
    INSERT INTO GRCAdviceValue (GRCAdviceDocId, DisplayOrder, Particulars, Value, IsTotal) VALUES ($1, $2, $3, $4, $5);
$$;
CREATE FUNCTION spDxGRCAdviceChargeIns(GRCAdviceDocId citext, DisplayOrder int, ChargeId citext, Factor numeric, Basis citext,
                                       Sign citext, Formula citext, IsTax int, Source citext, ChargeAmt numeric,
                                       ChargeAppAmt numeric, GSTComponent citext) RETURNS void
    LANGUAGE sql AS $$
    INSERT INTO GRCAdviceCharge (GRCAdviceDocId, ChargeId, ChargeName, Factor, Basis, Sign, Formula, IsTax, Source, ChargeAmt,
                                 ChargeAppAmt, GSTComponent)
    VALUES ($1, $3, (SELECT c.ChargeName FROM Charge c WHERE c.Id::text = $3), $4, $5, $6, $7, $8, $9, $10, $11, $12);
$$;
CREATE FUNCTION spDxGRCAdviceChargeItemIns(GRCAdviceDocId citext, GRCAdviceItemId citext, DisplayOrder int, ChargeId citext,
                                           Factor numeric, Basis citext, Sign citext, Formula citext, IsTax int,
                                           Source citext, ChargeAmt numeric, ChargeAppAmt numeric,
                                           GSTComponent citext) RETURNS void
    LANGUAGE sql AS $$
    INSERT INTO GRCAdviceChargeItem (GRCAdviceDocId, GRCAdviceItemId, ChargeId, ChargeName, Factor, Basis, Sign, Formula, IsTax,
                                     Source, ChargeAmt, ChargeAppAmt, GSTComponent)
    VALUES ($1, $2, $4, (SELECT c.ChargeName FROM Charge c WHERE c.Id::text = $4), $5, $6, $7, $8, $9, $10, $11, $12, $13);
$$;

-- Audit plans by the head office's id (ParentId); a plan's assortments are deleted and sent again.
CREATE FUNCTION spDxAuditPlanIns(ParentId citext, AuditPlanName citext, AssortmentType citext, AuditPlanBasis citext,
                                 AuditPlanMode citext, PostStock int, IsMandatory int, CreatedOn timestamp,
                                 CreatedById int, INOUT NewId int)
    LANGUAGE sql AS $$
    INSERT INTO AuditPlan (ParentId, AuditPlanName, AssortmentType, AuditPlanBasis, AuditPlanMode, PostStock, IsMandatory,
                           CreatedOn, CreatedById, LastModifiedOn)
    VALUES ($1, $2, $3, $4, $5, $6, $7, $8, $9, $8)
    RETURNING Id;
$$;
CREATE FUNCTION spDxAuditPlanUpd(ParentId citext, AuditPlanName citext, AssortmentType citext, AuditPlanBasis citext,
                                 AuditPlanMode citext, PostStock int, IsMandatory int, LastModifiedOn timestamp,
                                 LastModifiedById int) RETURNS void
    LANGUAGE sql AS $$
    UPDATE AuditPlan p SET AuditPlanName = $2, AssortmentType = $3, AuditPlanBasis = $4, AuditPlanMode = $5, PostStock = $6,
           IsMandatory = $7, LastModifiedOn = $8, LastModifiedById = $9
     WHERE p.ParentId = $1;
$$;
CREATE FUNCTION spDxAuditPlanAssortmentDel(AuditPlanParentId citext) RETURNS void
    LANGUAGE sql AS $$ DELETE FROM AuditPlanAssortment a WHERE a.AuditPlanParentId = $1; $$;
CREATE FUNCTION spDxAuditPlanAssortmentIns(AuditPlanId int, AuditPlanParentId citext, Division citext, Section citext,
                                           Department citext, Article citext, CAT1 citext, CAT2 citext, CAT3 citext,
                                           CAT4 citext, CAT5 citext, CAT6 citext, ItemId citext, INOUT NewId int)
    LANGUAGE sql AS $$
    INSERT INTO AuditPlanAssortment (AuditPlanId, AuditPlanParentId, Division, Section, Department, Article, Cat1, Cat2, Cat3,
                                     Cat4, Cat5, Cat6, ItemId, Barcode)
    VALUES ($1, $2, $3, $4, $5, $6, $7, $8, $9, $10, $11, $12, $13, (SELECT i.Barcode FROM Item i WHERE i.Id = $13))
    RETURNING Id;
$$;
CREATE FUNCTION spDxAuditPlanDel(ParentId citext) RETURNS void
    LANGUAGE sql AS $$
    DELETE FROM AuditPlanAssortment a WHERE a.AuditPlanId IN (SELECT p.Id FROM AuditPlan p WHERE p.ParentId = $1);
    DELETE FROM AuditPlan p WHERE p.ParentId = $1;
$$;

-- Day settlement parameters under the head office's ids: the accounting ones and the other values
-- a settlement asks for (DayStlmParamOTH, 530).
CREATE TABLE IF NOT EXISTS DayStlmParamACC (
    DayStlmParamACCId int PRIMARY KEY,
    DayStlmParamACCName citext NOT NULL,
    Sign citext,
    DisplayOrder int NOT NULL DEFAULT 0,
    Auto int NOT NULL DEFAULT 0,
    IsMandatory int NOT NULL DEFAULT 0,
    IsExtinct int NOT NULL DEFAULT 0,
    LastModifiedOn timestamp
);
CREATE VIEW v_DayStlmParamACC AS SELECT p.* FROM DayStlmParamACC p;
CREATE FUNCTION spDxDayStlmParamACCIns(DayStlmParamACCId int, DayStlmParamACCName citext, Sign citext, displayOrder int, auto int,
                                       isMandatory int, IsExtinct int, LastModifiedOn timestamp) RETURNS void
    LANGUAGE sql AS $$ INSERT INTO DayStlmParamACC VALUES ($1, $2, $3, $4, $5, $6, $7, $8); $$;
CREATE FUNCTION spDxDayStlmParamACCUpd(DayStlmParamACCId int, DayStlmParamACCName citext, Sign citext, displayOrder int, auto int,
                                       isMandatory int, IsExtinct int, LastModifiedOn timestamp) RETURNS void
    LANGUAGE sql AS $$
    UPDATE DayStlmParamACC p SET DayStlmParamACCName = $2, Sign = $3, DisplayOrder = $4, Auto = $5, IsMandatory = $6,
           IsExtinct = $7, LastModifiedOn = $8
     WHERE p.DayStlmParamACCId = $1;
$$;
CREATE FUNCTION spDxDayStlmParamOTHIns(DayStlmParamOTHId int, DayStlmParamOTHName citext, Type citext, Length int, "precision" int,
                                       isMandatory int, IsExtinct int, ListValues citext, ValidateList int,
                                       LastModifiedOn timestamp) RETURNS void
    LANGUAGE sql AS $$
    INSERT INTO DayStlmParamOTH (Id, DayStlmParamOTHName, Type, Length, Precision, IsMandatory, IsExtinct, ListValues, ValidateList,
                                 LastModifiedOn)
    VALUES ($1, $2, $3, $4, $5, $6, $7, $8, $9, $10);
    SELECT setval(pg_get_serial_sequence('daystlmparamoth', 'id'), (SELECT max(Id) FROM DayStlmParamOTH));
$$;
CREATE FUNCTION spDxDayStlmParamOTHUpd(DayStlmParamOTHId int, DayStlmParamOTHName citext, Type citext, Length int, "precision" int,
                                       isMandatory int, IsExtinct int, ListValues citext, ValidateList int,
                                       LastModifiedOn timestamp) RETURNS void
    LANGUAGE sql AS $$
    UPDATE DayStlmParamOTH p SET DayStlmParamOTHName = $2, Type = $3, Length = $4, Precision = $5, IsMandatory = $6,
           IsExtinct = $7, ListValues = $8, ValidateList = $9, LastModifiedOn = $10
     WHERE p.Id = $1;
$$;

-- STLMREMOVE: the session deletes the store's unsent SETTLEMENT events (058 DeleteEvents).
ALTER TABLE EventTrack ADD COLUMN IF NOT EXISTS SYS_EventType citext, ADD COLUMN IF NOT EXISTS DxSendId int;
