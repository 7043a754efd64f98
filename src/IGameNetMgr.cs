/// <summary>
/// Creates a net object from a resource name.
/// </summary>
public interface IGameNetMgr
{
    Net createNet(string resName);
}
