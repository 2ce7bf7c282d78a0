using System.Linq;

namespace SQLTableAudit.Library
{
    /// <summary>
    /// Data types whose columns the audit triggers leave out and table copies do not carry.
    /// </summary>
    public static class ConstantsSQL
    {
        /// <summary>
        /// Comma separated, without spaces: text, ntext and image cannot be read in a trigger's
        /// inserted and deleted tables; the others cannot be stored as a sql_variant or compared.
        /// </summary>
        public const string NonAuditingTableDataTypes = "text,ntext,image,xml,timestamp,geography,geometry,hierarchyid,datetimeoffset";

        /// <summary>
        /// The same list as quoted literals for a SQL IN (...): 'text','ntext',...
        /// </summary>
        public static string NonAuditingTableDataTypesSqlString()
        {
            return string.Join(",", NonAuditingTableDataTypes.Split(',').Select(type => "'" + type + "'"));
        }
    }
}
