-- v_Terminal with the names the terminal's readers use beside the table's own columns:
-- Initial, CRMIntegrated and the names of the users who created and last changed the row.
CREATE OR REPLACE VIEW v_Terminal AS
SELECT t.*, t.Id AS TerminalId, t.TerminalInitial AS Initial, t.CRMIntegration AS CRMIntegrated,
       cu.UserName AS CreatedBy, mu.UserName AS LastModifiedBy
FROM Terminal t
LEFT JOIN AppUser cu ON cu.Id = t.CreatedById
LEFT JOIN AppUser mu ON mu.Id = t.LastModifiedById;
