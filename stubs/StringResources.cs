// Stand-in for the program's hidden strings. It decodes nothing: every id gives back its own
// digits (invariant culture), so a caption reads as its number and a format or pattern taken
// from here matches only those digits.
using System.Globalization;

internal static class StringResources
{
    public static string GetString(int id)
    {
        return id.ToString(CultureInfo.InvariantCulture);
    }

    public static string aic(int id)
    {
        return GetString(id);
    }
}
