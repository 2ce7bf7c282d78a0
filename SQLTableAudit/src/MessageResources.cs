// ago() and agp() stand in for two of the program's hidden strings: they decode nothing and
// return an empty string. The named members are the program's own texts.
internal static class MessageResources
{
    public static string AuditWriteComplete_Result
    {
        get { return "The identity column has been added."; }
    }

    public static string LoadingText()
    {
        return "Loading...";
    }

    public static string UnauditableColumnsFormat()
    {
        return "These columns cannot be audited and are left out: {0}";
    }

    public static string UnauditableColumnsCaption()
    {
        return "Columns not audited";
    }

    public static string SqlErrorCaption()
    {
        return "SQL Server error";
    }

    public static string ErrorCaption()
    {
        return "Error";
    }

    public static string ago()
    {
        return string.Empty;
    }

    public static string agp()
    {
        return string.Empty;
    }
}
