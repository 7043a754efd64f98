/// <summary>
/// Declares an options class that has no members.
/// </summary>
public class SROptions
{
}
