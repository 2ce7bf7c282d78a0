/*{Header}*/
-- The audit triggers name the table's columns, so when an audited table is altered they are made
-- again, logging SQL or not as before.
CREATE TRIGGER [SQLTableAuditSchemaTrigger] ON DATABASE
FOR ALTER_TABLE
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @event xml, @schema sysname, @table sysname, @logSql bit;
    SET @event = EVENTDATA();
    SET @schema = @event.value('(/EVENT_INSTANCE/SchemaName)[1]', 'sysname');
    SET @table = @event.value('(/EVENT_INSTANCE/ObjectName)[1]', 'sysname');

    SELECT @logSql = MAX(CASE WHEN m.definition LIKE N'%INPUTBUFFER%' THEN 1 ELSE 0 END)
    FROM sys.triggers t
    JOIN sys.sql_modules m ON m.object_id = t.object_id
    WHERE t.parent_id = OBJECT_ID(QUOTENAME(@schema) + N'.' + QUOTENAME(@table))
        AND t.name IN (N'SQLTableAudit_' + LEFT(@table, 100) + N'_Insert', N'SQLTableAudit_' + LEFT(@table, 100) + N'_Update', N'SQLTableAudit_' + LEFT(@table, 100) + N'_Delete');

    IF @logSql IS NOT NULL
        EXEC [sqltableaudit].[AddTable] @TableName = @table, @SchemaName = @schema, @AddSqlScriptLoggingAndColumns = @logSql;
END
