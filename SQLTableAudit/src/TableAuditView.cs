using System;
using System.Data;
using System.Windows.Forms;

using SQLTableAudit.Library.AuditTable;
using SQLTableAudit.Library.Tables;

/// <summary>
/// This user control displays information about an operation in detail
/// </summary>
public sealed partial class TableAuditView : UserControl
{
    #region Fields

    /// <summary>
    /// When was the detail retrieved
    /// </summary>
    static DateTime? _retrieved;

    /// <summary>
    /// The audited table
    /// </summary>
    static ITable _table;

    /// <summary>
    /// The source value of the operation
    /// </summary>
    static string _source;

    /// <summary>
    /// The key value of the operation
    /// </summary>
    static object _operationKey;

    /// <summary>
    /// The background process that gets the operation details
    /// </summary>
    static System.Threading.Tasks.Task<DataTable> _audit_details;

    /// <summary>
    /// The background process that gets the changes of the operation
    /// </summary>
    static System.Threading.Tasks.Task<string> _audit_changes;

    #endregion

    /// <summary>
    /// The state shared with the background loads
    /// </summary>
    private sealed partial class LoadContext
    {
        /// <summary>
        /// Built from the database's connection string on every load. Each call makes a new
        /// context, so a load already running keeps the provider it started with.
        /// </summary>
        public IAuditTableProvider Provider;

        /// <summary>
        /// The view that started this load. It is set before the null-row check, so it is assigned
        /// even when nothing loads.
        /// </summary>
        public TableAuditView Owner;

        /// <summary>
        /// The changed columns of the operation being loaded: name, old value, new value.
        /// </summary>
        public DataTable GetDataForOperation()
        {
            return Provider.GetDataForOperation(_operationKey.ToString(), _table);
        }

        /// <summary>
        /// The operation's logged SQL.
        /// </summary>
        public string GetSqlForOperation()
        {
            return Provider.GetSqlForOperation(_operationKey.ToString(), _table);
        }
    }
}
