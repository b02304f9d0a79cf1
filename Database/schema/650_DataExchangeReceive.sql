-- The store's receive of a package the head office uploaded (058 Receiver, ReceivedDataProcessor,
-- StatusSynchronizer): the web database's file of a data exchange row, the local received package
-- and its status, and the web row's status once the store has processed it. A status is kept as
-- the MD5 hash of its digits followed by the row's id (the Signature the code passes), which the
-- queries decode.
CREATE VIEW v_DataExchangeFile AS SELECT f.* FROM DataExchangeFile f;

-- The receiver numbers a package itself (MAX(Id) + 1); the identity follows, for rows added without one.
CREATE FUNCTION spDxReceiveIns(DXReceiveId int, WebDXId int, SendDXId int, DXReceiveSessionId int, SenderCUID citext,
                               Status int, CP citext, CreatedOn timestamp, Signature citext, DistinctEvents citext) RETURNS void
    LANGUAGE sql AS $$
    INSERT INTO DXReceive (Id, WebDxId, SendDxId, DxReceiveSessionId, SenderCUID, CP, CreatedOn, LastModifiedOn, Signature, DxEvents)
    VALUES ($1, $2, $3, $4, $5, $7, $8, $8, hashbytes('MD5', $9), $10);
    SELECT setval(pg_get_serial_sequence('dxreceive', 'id'), (SELECT max(Id) FROM DXReceive));
$$;

CREATE FUNCTION spDxReceiveUpd(DxReceiveId int, DxProcessSessionId int, Status int, ReceiveError citext,
                               LastModifiedOn timestamp, Signature citext) RETURNS void
    LANGUAGE sql AS $$
    UPDATE DXReceive SET DxProcessSessionId = $2, ReceiveError = $4, LastModifiedOn = $5, Signature = hashbytes('MD5', $6)
     WHERE Id = $1;
$$;

-- Web database: the store's status of a package it received (or a resend it asks for).
CREATE FUNCTION spDataExchangeUpd(Id int, Status int, DxReceiveId int, Error citext, LastModifiedOn timestamp,
                                  Signature citext) RETURNS void
    LANGUAGE sql AS $$
    UPDATE DataExchange SET Status = $2, DxReceiveId = $3, Error = $4, LastModifiedOn = $5, Signature = hashbytes('MD5', $6)
     WHERE DataExchange.Id = $1;
$$;

-- REASON (084 DXReasonHandler): a reason of the head office, under the head office's id.
CREATE FUNCTION spDxReasonIns(ReasonId citext, Reason citext, Type citext, IsExtinct int, LastModifiedOn timestamp) RETURNS void
    LANGUAGE sql AS $$
    INSERT INTO Reason (Id, Reason, Type, IsExtinct, CreatedOn, LastModifiedOn) VALUES ($1::int, $2, $3, $4 <> 0, $5, $5);
    SELECT setval(pg_get_serial_sequence('reason', 'id'), (SELECT max(Id) FROM Reason));
$$;
CREATE FUNCTION spDxReasonUpd(ReasonId citext, Reason citext, Type citext, IsExtinct int, LastModifiedOn timestamp) RETURNS void
    LANGUAGE sql AS $$
    UPDATE Reason SET Reason = $2, Type = $3, IsExtinct = $4 <> 0, LastModifiedOn = $5, DataVersion = DataVersion + 1
     WHERE Id = $1::int;
$$;
