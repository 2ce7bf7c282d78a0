/*{Header}*/
-- Makes the insert, update and delete audit triggers of a table, replacing any made before. Each
-- trigger writes one audit row per column of each affected row (an update: per changed column),
-- and the rows of one statement share a new UniqueIdentifier. With @AddSqlScriptLoggingAndColumns
-- set, the statement's SQL as the client sent it goes with each row. Computed columns, the identity
-- column (kept as tableident) and the columns of the listed types are left out.
CREATE PROCEDURE [sqltableaudit].[AddTable]
    @TableName sysname,
    @SchemaName sysname,
    @AddSqlScriptLoggingAndColumns bit
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @table nvarchar(300), @objectId int, @identity nvarchar(300), @tableLiteral nvarchar(max),
        @logging nvarchar(max), @operation int, @trigger nvarchar(300), @values nvarchar(max), @sql nvarchar(max),
        @columnId int, @column sysname, @dataType sysname, @maxLength smallint,
        @newValue nvarchar(max), @oldValue nvarchar(max), @changed nvarchar(max);

    SET @table = QUOTENAME(@SchemaName) + N'.' + QUOTENAME(@TableName);
    SET @objectId = OBJECT_ID(@table);
    SELECT @identity = QUOTENAME(name) FROM sys.identity_columns WHERE object_id = @objectId;
    IF @identity IS NULL
    BEGIN
        RAISERROR (N'%s has no identity column, so its rows cannot be told apart in the audit.', 16, 1, @table);
        RETURN;
    END

    DECLARE @columns TABLE ([ColumnId] int NOT NULL PRIMARY KEY, [Name] sysname NOT NULL, [DataType] sysname NOT NULL, [MaxLength] smallint NOT NULL);
    INSERT INTO @columns ([ColumnId], [Name], [DataType], [MaxLength])
    SELECT c.column_id, c.name, TYPE_NAME(CASE WHEN c.system_type_id = 240 THEN c.user_type_id ELSE c.system_type_id END), c.max_length
    FROM sys.columns c
    WHERE c.object_id = @objectId AND c.is_computed = 0 AND c.is_identity = 0;
    DELETE FROM @columns WHERE [DataType] IN ('{NonAuditingTableDataTypes}');
    IF NOT EXISTS (SELECT 1 FROM @columns)
    BEGIN
        RAISERROR (N'%s has no column that can be audited.', 16, 1, @table);
        RETURN;
    END

    SET @tableLiteral = N'N''' + REPLACE(@SchemaName + N'.' + @TableName, N'''', N'''''') + N'''';
    SET @logging = N'';
    IF @AddSqlScriptLoggingAndColumns = 1
        SET @logging = N'
    DECLARE @input TABLE ([EventType] nvarchar(30), [Parameters] smallint, [EventInfo] nvarchar(4000));
    INSERT INTO @input EXEC (N''DBCC INPUTBUFFER(@@SPID) WITH NO_INFOMSGS'');
    SELECT @sql = [EventInfo] FROM @input;';

    SET @operation = 1;
    WHILE @operation <= 3
    BEGIN
        SET @trigger = QUOTENAME(@SchemaName) + N'.' + QUOTENAME(N'SQLTableAudit_' + LEFT(@TableName, 100) + N'_'
            + CASE @operation WHEN 1 THEN N'Insert' WHEN 2 THEN N'Update' ELSE N'Delete' END);
        IF OBJECT_ID(@trigger) IS NOT NULL
            EXEC (N'DROP TRIGGER ' + @trigger);

        -- One SELECT per column, joined by UNION ALL: the column's name, new value and old value.
        SET @values = NULL;
        SET @columnId = 0;
        WHILE 1 = 1
        BEGIN
            SELECT TOP 1 @columnId = [ColumnId], @column = [Name], @dataType = [DataType], @maxLength = [MaxLength]
            FROM @columns WHERE [ColumnId] > @columnId ORDER BY [ColumnId];
            IF @@ROWCOUNT = 0 BREAK;

            SET @newValue = CASE WHEN @operation = 3 THEN N'CONVERT(sql_variant, NULL)'
                ELSE [sqltableaudit].[GetConvertSQL](N'i.' + QUOTENAME(@column), @dataType, @maxLength) END;
            SET @oldValue = CASE WHEN @operation = 1 THEN N'CONVERT(sql_variant, NULL)'
                ELSE [sqltableaudit].[GetConvertSQL](N'd.' + QUOTENAME(@column), @dataType, @maxLength) END;
            -- An update records a column only where its value changed; text is compared in a
            -- binary collation, so a change of case counts.
            SET @changed = N'';
            IF @operation = 2
                SET @changed = N' WHERE '
                    + CASE WHEN @dataType IN (N'char', N'varchar', N'nchar', N'nvarchar')
                        THEN N'i.' + QUOTENAME(@column) + N' COLLATE Latin1_General_BIN2 <> d.' + QUOTENAME(@column) + N' COLLATE Latin1_General_BIN2'
                        ELSE N'i.' + QUOTENAME(@column) + N' <> d.' + QUOTENAME(@column) END
                    + N' OR (i.' + QUOTENAME(@column) + N' IS NULL AND d.' + QUOTENAME(@column) + N' IS NOT NULL)'
                    + N' OR (i.' + QUOTENAME(@column) + N' IS NOT NULL AND d.' + QUOTENAME(@column) + N' IS NULL)';
            SET @values = ISNULL(@values + N'
        UNION ALL ', N'') + N'SELECT N' + QUOTENAME(@column, '''') + N' AS [ColumnName], ' + @newValue + N' AS [NewValue], '
                + @oldValue + N' AS [OldValue]' + @changed;
        END

        SET @sql = N'CREATE TRIGGER ' + @trigger + N' ON ' + @table + N' AFTER '
            + CASE @operation WHEN 1 THEN N'INSERT' WHEN 2 THEN N'UPDATE' ELSE N'DELETE' END + N'
AS
BEGIN
    IF @@ROWCOUNT = 0 RETURN;
    SET NOCOUNT ON;
    DECLARE @operation uniqueidentifier, @sql nvarchar(max);
    SET @operation = NEWID();' + @logging + N'
    INSERT INTO [dbo].[SQLTableAudit] ([tableident], [TableName], [DateTime], [DtgmUser], [DtgmApplication], [DtgmHostName],
        [operation], [ColumnName], [NewValue], [OldValue], [UniqueIdentifier], [SqlScript])
    SELECT ' + CASE WHEN @operation = 3 THEN N'd.' ELSE N'i.' END + @identity + N', ' + @tableLiteral
            + N', GETDATE(), SUSER_SNAME(), APP_NAME(), HOST_NAME(), ' + CONVERT(nvarchar(1), @operation)
            + N', c.[ColumnName], c.[NewValue], c.[OldValue], @operation, @sql
    FROM ' + CASE @operation WHEN 1 THEN N'inserted AS i'
                WHEN 2 THEN N'inserted AS i INNER JOIN deleted AS d ON d.' + @identity + N' = i.' + @identity
                ELSE N'deleted AS d' END + N'
    CROSS APPLY (' + @values + N') AS c;
END';
        EXEC (@sql);
        SET @operation = @operation + 1;
    END
END
