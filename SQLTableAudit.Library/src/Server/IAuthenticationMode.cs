/*
 * Supplies a connection string's login section plus user and display names.
 */
namespace SQLTableAudit.Library.Server
{
    public interface IAuthenticationMode
    {
        string GetConnectionStringAuthenticationSection();

        string UserName { get; }

        string DisplayName { get; }
    }
}
