/// <summary>
/// Marks a UI manager interface; it adds no members.
/// </summary>
public interface IUIBase
{
}
