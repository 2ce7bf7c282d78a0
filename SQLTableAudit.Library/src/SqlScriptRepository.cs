/*
 * Treats the script name as a file path and returns the whole file, read as UTF-8.
 */
using System.IO;
using System.Text;

namespace SQLTableAudit.Library
{
    public class SqlScriptRepository : ISqlScriptRepository
    {
        public string GetScript(string name)
        {
            using (var sr = new StreamReader(name, Encoding.UTF8))
            {
                return sr.ReadToEnd();
            }
        }
    }
}
