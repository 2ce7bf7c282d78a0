/*
 * Shows a saved file's location to the user; DirectoryOpener implements it.
 */
namespace SQLTableAudit.Export
{
    public interface IDirectoryOpener
    {
        void OpenDirectory(string fileName);
    }
}
