/*
 * Declares lookup of a SQL script's text by name.
 */
namespace SQLTableAudit.Library
{
    public interface ISqlScriptRepository
    {
        string GetScript(string name);
    }
}
