/*
 * Models one table as read from a table-list query row: its name, schema, identity column, count
 * of non-auditable columns and whether audit triggers exist. The owning database is assigned
 * separately, for example by SqlTableService, and forms part of UniqueName.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;
using SQLTableAudit.Library.Database;

namespace SQLTableAudit.Library.Tables
{
    public class SqlTable : IFillable, IUniqueName, ITable
    {

        public string Name { get; set; }

        public string Schema { get; set; }

        public string FullyQualifiedName
        {
            get { return Schema + "." + Name; }
        }

        public string IdentityColumnName { get; set; }

        public string IdentityColumnType { get; set; }

        public bool IsAudited { get; set; }

        public int NotAuditableColumns { get; set; }

        /// <summary>
        /// The table counts as audited when any of the three trigger columns holds a non-empty
        /// value; DBNull converts to an empty string, so IsAudited is false only when all three are
        /// empty or null.
        /// </summary>
        public void Fill(DataRow dr)
        {
            Name = dr["Name"].ToString();
            Schema = dr["Schema"].ToString();

            IsAudited = !string.IsNullOrEmpty(dr["AuditInsertTriggerExists"].ToString()) ||
                        !string.IsNullOrEmpty(dr["AuditUpdateTriggerExists"].ToString()) ||
                        !string.IsNullOrEmpty(dr["AuditDeleteTriggerExists"].ToString());

            IdentityColumnName = dr["IdentityColumnName"].ToString();
            IdentityColumnType = dr["IdentityColumnType"].ToString();
            NotAuditableColumns = Convert.ToInt32(dr["NotAuditableColumns"]);
        }

        /// <summary>
        /// True when both the name and the type are set and the type matches bigint or int. The
        /// pattern is unanchored and case-insensitive, so a type such as smallint also matches.
        /// </summary>
        public bool HasIdentityColumn
        {
            get
            {
                if (string.IsNullOrWhiteSpace(IdentityColumnName))
                {
                    return false;
                }

                if (string.IsNullOrWhiteSpace(IdentityColumnType))
                {
                    return false;
                }

                if (Regex.IsMatch(IdentityColumnType, @"bigint|int", RegexOptions.IgnoreCase))
                {
                    return true;
                }

                return false;
            }
        }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// For example, a parent key X and table dbo.Orders give X-dbo.Orders; with no parent, the
        /// result starts with a bare hyphen.
        /// </summary>
        public string UniqueName
        {
            get
            {
                return string.Format("{0}-{1}", ParentDatabase != null ? ParentDatabase.UniqueName : string.Empty, FullyQualifiedName);
            }
        }

        public IDatabase ParentDatabase { get; set; }
    }
}
