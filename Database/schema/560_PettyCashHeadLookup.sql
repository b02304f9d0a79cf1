-- The petty cash head lookup (113 PTCHeaderLookupReader) lists the heads with their mode
-- as text (PTCHeadModeDisplay: P payment, R receipt, A either, as the bill's type list names them)
-- and their description, as the head office sends them.
ALTER TABLE PTCHead ADD COLUMN Description citext;
DROP VIEW v_PTCHead;
CREATE VIEW v_PTCHead AS
    SELECT h.*, h.Id AS PTCHeadId,
           CAST(CASE h.PTCHeadMode WHEN 'P' THEN 'Payment' WHEN 'R' THEN 'Receipt' WHEN 'A' THEN 'Payment / Receipt'
                ELSE h.PTCHeadMode END AS citext) AS PTCHeadModeDisplay
      FROM PTCHead h;
