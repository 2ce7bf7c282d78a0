/// <summary>
/// Empty IRecordSink implementation whose only declared member is a parameterless constructor.
/// </summary>
public sealed class FilterSet : IRecordSink
{
    public FilterSet()
    {
    }
}
