/*
 * Gives two message-box captions as constant English strings, with nothing looked up at run time.
 */
namespace SQLTableAudit.UI.Properties
{
    internal static class Resources
    {
        internal static string DatbaseUpdateError_Title
        {
            get { return "Database update error"; }
        }

        internal static string AuditWritecomplete_Title
        {
            get { return "Identity column added"; }
        }
    }
}
