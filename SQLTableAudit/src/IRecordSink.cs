/// <summary>
/// Marks a receiver of audit records; it declares no members.
/// </summary>
public interface IRecordSink
{
}
