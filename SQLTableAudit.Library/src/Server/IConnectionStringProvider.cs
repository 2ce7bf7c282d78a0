/*
 * Builds a connection string, with or without a caller-given timeout.
 */
namespace SQLTableAudit.Library.Server
{
    public interface IConnectionStringProvider
    {
        string GetConnectionString();

        string GetConnectionString(int timeout);
    }
}
