-- The store server's setup (017 Setup.cs): its step 1 reads the site that the head office publishes
-- in the web database (v_Site by its site key, v_SiteParent), creates the store record from it
-- (spDxStoreIns) with its parent and the store calendar (spPopulateCalendarDate). The store's
-- parent name is its published parent's (v_SiteParent by the site's ParentCUID).
ALTER TABLE Site ADD COLUMN ShortName citext, ADD COLUMN ParentCUID citext, ADD COLUMN StoreStartDate timestamp,
    ADD COLUMN GSTStateCode citext, ADD COLUMN GSTINNo citext, ADD COLUMN GSTINDate timestamp,
    ADD COLUMN SiteDocIN citext, ADD COLUMN MDISDId int;
CREATE OR REPLACE VIEW v_Site AS SELECT * FROM Site;
ALTER TABLE SiteParent ADD COLUMN Version citext;
CREATE OR REPLACE VIEW v_SiteParent AS SELECT * FROM SiteParent;

CREATE FUNCTION spDxStoreIns(StoreId citext, StoreName citext, ShortName citext, CUID citext, ParentCUID citext,
                             StartDate timestamp, OperationStartDate timestamp, SiteKey citext,
                             LastModifiedOn timestamp, GSTStateCode citext, GSTINNo citext, GSTINDate timestamp,
                             SiteDocIN citext, MDISDId int) RETURNS void
    LANGUAGE sql AS $$
    INSERT INTO Store (Id, StoreName, ShortName, CUID, ParentCUID, ParentName, StartDate, OperationStartDate, SiteKey,
                       GSTStateCode, GSTIN, GSTINDate, SiteDocIN, MDISDId, CreatedOn, LastModifiedOn)
    VALUES (coalesce(nullif($1, '')::int, nextval(pg_get_serial_sequence('store', 'id'))), $2, $3, $4, $5,
            (SELECT Name FROM v_SiteParent WHERE CUID = $5), $6, $7, $8, $10, $11, $12, $13, $14, $9, $9);
$$;

CREATE FUNCTION spPopulateCalendarDate(DateFrom date, DateTo date) RETURNS void
    LANGUAGE sql AS $$
    INSERT INTO POSCalendar (CalendarDate)
    SELECT d::date FROM generate_series($1, $2, interval '1 day') d
    ON CONFLICT (CalendarDate) DO NOTHING;
$$;
