using System;
using System.Data.SqlClient;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using SQLTableAudit.Core;
using SQLTableAudit.Library;
using SQLTableAudit.Library.Database;
using SQLTableAudit.Library.Logging;
using SQLTableAudit.Library.Server;
using SQLTableAudit.Library.Tables;
using SQLTableAudit.Properties;

/// <summary>
/// The program's start: SQLTableAudit.exe server[\instance] database [user password]. With a user
/// and password it logs in with SQL Server authentication, without them as the Windows user.
/// </summary>
public static class AppStartup
{
    [STAThread]
    public static void Main(string[] args)
    {
        Application.EnableVisualStyles();
        // An error that reaches the message loop, such as a lost server in a background load, is
        // shown like the others; a task's error comes wrapped. It is shown once the handler has
        // returned, since mono ends the program on an error raised while a handler runs.
        Application.ThreadException += (sender, e) => SynchronizationContext.Current.Post(
            state => ShowError(e.Exception is AggregateException ? e.Exception.InnerException : e.Exception), null);
        // The trial form decides whether the program goes on: it closes with OK after a
        // registration or a "no thanks", and with Cancel when its window is closed.
        if (!Settings.Default.TrialRegistered && new TrialRegistrationForm().ShowDialog() != DialogResult.OK)
        {
            return;
        }

        var connections = new DatabaseConnectionManager(new SqlTableService());
        try
        {
            connections.AddDataBase(Connect(args));
        }
        catch (Exception ex)
        {
            ShowError(ex);
            return;
        }
        Application.Run(new MainForm(connections));
    }

    /// <summary>
    /// Resolver scans only the assemblies loaded at its first use, so the library that holds the
    /// bindings is loaded before it.
    /// </summary>
    public static Resolver GetResolver()
    {
        GC.KeepAlive(typeof(ISqlScriptRepository).Assembly);
        return new Resolver();
    }

    /// <summary>
    /// Logs the error as a warning and shows it as the forms do: a server's error as information,
    /// any other as an error.
    /// </summary>
    internal static void ShowError(Exception ex)
    {
        new LoggerFactory().GetLogger().Warn(ex, ex.Message);
        if (ex is SqlException)
        {
            MessageBox.Show(ex.Message, MessageResources.SqlErrorCaption(), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        else
        {
            MessageBox.Show(ex.Message, MessageResources.ErrorCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    private static IDatabase Connect(string[] args)
    {
        if (args.Length < 2)
        {
            throw new ArgumentException(@"Usage: SQLTableAudit.exe server[\instance] database [user password]");
        }
        var names = args[0].Split('\\');
        var servers = new SqlServerManager();
        var server = names.Length > 1 ? servers.CreateCustomServer(names[0], names[1]) : servers.CreateCustomServer(names[0]);
        server.SetAuthenticationMode(args.Length > 3 ? (IAuthenticationMode)new SqlAuthentication(args[2], args[3]) : new WindowsAuthentication());
        var database = server.GetDataBases(null).FirstOrDefault(d => d.Name == args[1]);
        if (database == null)
        {
            throw new ArgumentException("There is no database " + args[1] + " on " + server.GetFullName + ".");
        }
        return database;
    }
}
