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
        /// Values are put in unescaped, so a ';' or '=' in the name or password changes the
        /// connection string.
        /// </summary>
        public string GetConnectionStringAuthenticationSection()
        {
            return string.Format("user id={0};password={1}", _userName, _password);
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
