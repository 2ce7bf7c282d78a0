/// <summary>
/// Holds three strings set once at construction and exposes none of them.
/// </summary>
public sealed class TextTriple
{
    private readonly string _third;
    private readonly string _second;
    private readonly string _first;

    public TextTriple(string first, string second, string third)
    {
        _first = first;
        _second = second;
        _third = third;
    }
}
