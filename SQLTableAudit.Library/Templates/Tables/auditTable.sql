/*{Header}*/
-- The audit table: one row per changed column of each audited row. An operation is one statement
-- on one table; its rows share UniqueIdentifier. operation: 1 insert, 2 update, 3 delete.
-- tableident is the audited row's identity value. The tool's procedures and functions live in the
-- schema sqltableaudit, made here as the first object installed.
IF SCHEMA_ID(N'sqltableaudit') IS NULL
    EXEC (N'CREATE SCHEMA [sqltableaudit] AUTHORIZATION [dbo]');

CREATE TABLE [dbo].[{AuditTableName}]
(
    [ident] bigint IDENTITY(1, 1) NOT NULL CONSTRAINT [PK_{AuditTableName}] PRIMARY KEY CLUSTERED,
    [tableident] bigint NOT NULL,
    [TableName] nvarchar(300) NOT NULL,
    [DateTime] datetime NOT NULL,
    [DtgmUser] nvarchar(128) NULL,
    [DtgmApplication] nvarchar(128) NULL,
    [DtgmHostName] nvarchar(128) NULL,
    [operation] tinyint NOT NULL,
    [ColumnName] nvarchar(128) NOT NULL,
    [NewValue] sql_variant NULL,
    [OldValue] sql_variant NULL,
    [UniqueIdentifier] uniqueidentifier NOT NULL,
    [SqlScript] nvarchar(max) NULL
);

CREATE INDEX [IX_{AuditTableName}_TableName] ON [dbo].[{AuditTableName}] ([TableName], [UniqueIdentifier]);
