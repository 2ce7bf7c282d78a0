/*
 * Declares a string key used to tell objects apart.
 */
namespace SQLTableAudit.Library
{
    public interface IUniqueName
    {
        string UniqueName { get; }

    }
}
