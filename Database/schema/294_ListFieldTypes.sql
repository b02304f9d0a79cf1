-- The data type of the Administration lists' fields (292, 293 gave none): the filter window of a
-- list (014 FilterDefinition) picks a field's operators and value format by it. Taken from the
-- column of the list's view, in the names the other lists use (varchar, int, bit, datetime, decimal).
UPDATE MDListDetail d
   SET DataType = CASE c.data_type WHEN 'integer' THEN 'int' WHEN 'bigint' THEN 'int' WHEN 'boolean' THEN 'bit'
                  WHEN 'numeric' THEN 'decimal' WHEN 'date' THEN 'date'
                  WHEN 'timestamp without time zone' THEN 'datetime' ELSE 'varchar' END
  FROM MDList l, information_schema.columns c
 WHERE d.DataType IS NULL AND l.Id = d.MDListId
   AND c.table_schema = current_schema() AND c.table_name = lower(l.ViewName) AND c.column_name = lower(d.FieldName);
