/*
 * Shows a file to the user by starting explorer.exe with /select and the quoted path, so paths
 * containing spaces stay one argument.
 */
using System.Diagnostics;
using System.Security.Permissions;

namespace SQLTableAudit.Export
{
    public class DirectoryOpener : IDirectoryOpener
    {
        public DirectoryOpener()
        {
        }

        public void OpenDirectory(string fileName)
        {
            Process.Start("explorer.exe", "/select," + "\"" + fileName + "\"");
        }
    }
}
