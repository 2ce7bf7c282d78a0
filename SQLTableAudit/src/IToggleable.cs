/// <summary>
/// A row that can be ticked and expanded; nothing is called through the interface itself.
/// </summary>
public interface IToggleable
{
}
