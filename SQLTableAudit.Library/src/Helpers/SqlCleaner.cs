/*
 * Doubles each single quote for use inside a SQL string literal, so O'Brien becomes O''Brien.
 */
using System;

namespace SQLTableAudit.Library.Helpers
{
    public static class SqlCleaner
    {
        public static string GetCleanedClauseValue(string value)
        {
            var retVal = value;
            retVal = retVal.Replace("'", "''");
            return retVal;
        }
    }
}
