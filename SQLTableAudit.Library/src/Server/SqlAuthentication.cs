using System.Data.SqlClient;
using System.Diagnostics.CodeAnalysis;

namespace SQLTableAudit.Library.Server
{
    /// <summary>
    /// SQL login credentials written into a connection string fragment.
    /// </summary>
    public class SqlAuthentication : IAuthenticationMode
    {
        private readonly string _userName;
        private readonly string _password;

        public SqlAuthentication(string userName, string password)
        {
            _userName = userName;
            _password = password;
        }

        /// <summary>
        /// The builder quotes a name or password that holds a ';', '=' or quote, so it stays one value.
        /// </summary>
        public string GetConnectionStringAuthenticationSection()
        {
            return new SqlConnectionStringBuilder { UserID = _userName, Password = _password }.ConnectionString;
        }

        public string UserName
        {
            get { return _userName; }
        }

        [ExcludeFromCodeCoverage]
        public string DisplayName
        {
            get { return "SQL Server Authentication"; }
        }
    }
}
