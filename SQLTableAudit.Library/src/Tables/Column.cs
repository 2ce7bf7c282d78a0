/*
 * Holds a column's name and type, and whether that type can be audited.
 */
using System;
using System.Linq;

namespace SQLTableAudit.Library.Tables
{
    public class Column
    {
        private bool? _IsColumnAuditable = null;

        public string Name { get; set; }

        public string DataType { get; set; }

        /// <summary>
        /// Computed on first read by comparing DataType, ignoring case, with each comma-separated
        /// entry of the non-auditable type list, then cached; later changes to DataType are not
        /// reflected.
        /// </summary>
        public bool IsAuditable
        {
            get
            {
                if (!_IsColumnAuditable.HasValue)
                {
                    string[] arr = ConstantsSQL.NonAuditingTableDataTypes.Split(',');
                    _IsColumnAuditable = (!arr.Any(s => s.Equals(DataType, StringComparison.InvariantCultureIgnoreCase)));
                }
                return _IsColumnAuditable.Value;
            }
        }
    }
}
