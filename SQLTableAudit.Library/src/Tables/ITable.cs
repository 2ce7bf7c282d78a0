using System.Collections.Generic;
using SQLTableAudit.Core;
using SQLTableAudit.Library.Database;

namespace SQLTableAudit.Library.Tables
{
    /// <summary>
    /// One table in a database, with the audit and identity details the tool needs.
    /// </summary>
    public interface ITable : IFillable, IUniqueName
    {
        string Name { get; set; }

        string Schema { get; set; }

        /// <summary>
        /// Built from Schema and Name, so it changes when either is set.
        /// </summary>
        string FullyQualifiedName { get; }

        string IdentityColumnName { get; set; }

        string IdentityColumnType { get; set; }

        /// <summary>
        /// Gets a value indicating whether this table has identity column.
        /// </summary>
        /// <value><c>true</c> if this table has identity column; otherwise, <c>false</c>.</value>
        bool HasIdentityColumn { get; }
        
        /// <summary>
        /// True when the table is already audited.
        /// </summary>
        bool IsAudited { get; set; }
        IDatabase ParentDatabase { get; set; }

        /// <summary>
        /// Count of columns that cannot be audited.
        /// </summary>
        int NotAuditableColumns { get; set; }
    }

    /// <summary>
    /// Reads table, schema and column lists from a database.
    /// </summary>
    public interface ITableService
    {
        /// <summary>
        /// Returns only tables that are already audited, unlike GetAllTables.
        /// </summary>
        List<ITable> GetAuditedTables(IDatabase db);
        
        List<ITable> GetAllTables(IDatabase db);

        List<string> GetAllSchemas(IDatabase db);

        List<Column> GetTableColumns(IDatabase db, ITable table);
    }
}
