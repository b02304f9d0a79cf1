-- The Custom Type Registrar's keys (046): its SQL Server data access inserts a new row with
-- Id = MAX(Id) + 1 and no Code, its Oracle data access with Code = MAX(Code) + 1 and no Id, and
-- each edits and deletes by its own key. A row's Code is its Id when none is given, so the next
-- MAX(Code) + 1 is free for both.
CREATE FUNCTION CustomTypeCode() RETURNS trigger
    LANGUAGE plpgsql AS $$
BEGIN
    NEW.Code := coalesce(NEW.Code, NEW.Id);
    RETURN NEW;
END $$;
CREATE TRIGGER CustomTypeCode BEFORE INSERT ON CustomType FOR EACH ROW EXECUTE FUNCTION CustomTypeCode();
