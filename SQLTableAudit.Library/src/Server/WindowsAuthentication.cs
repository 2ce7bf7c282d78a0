/*
 * Supplies the Windows integrated-security part of a connection string, with a pool cap of 256. It
 * also reports the current Windows account name, or an empty string when there is none.
 */
using System.Security.Principal;

namespace SQLTableAudit.Library.Server
{
    public class WindowsAuthentication : IAuthenticationMode
    {
        public string GetConnectionStringAuthenticationSection()
        {
            return "Integrated Security=SSPI;Trusted_Connection=True;Max Pool Size=256";
        }

        public string UserName
        {
            get
            {
                var current = WindowsIdentity.GetCurrent();
                if (current != null)
                {
                    return current.Name;
                }
                return string.Empty;
            }
        }

        public string DisplayName
        {
            get
            {
                return "Windows Authentication";
            }
        }
    }
}
