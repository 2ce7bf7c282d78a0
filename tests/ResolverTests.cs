/*
 * Checks that the program's resolver gives a SqlScriptRepository for ISqlScriptRepository.
 */
using SQLTableAudit.Library;
using Xunit;

public class ResolverTests
{
    [Fact]
    public void ProgramsResolverHandsOutTheScriptRepositoryThatTheLibraryBinds()
    {
        Assert.IsType<SqlScriptRepository>(AppStartup.GetResolver().Get<ISqlScriptRepository>());
    }
}
