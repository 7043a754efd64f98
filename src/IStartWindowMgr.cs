/// <summary>
/// List of start windows: added by window type or key with a switch flag defaulting to None,
/// removed by key, or cleared.
/// </summary>
public interface IStartWindowMgr
{
    void AddStartWindow<T>(SwitchDefine flag = SwitchDefine.None)where T: WindowBase;
    void AddStartWindow(string key, SwitchDefine flag =SwitchDefine.None);
    void ClearList();
    void RemoveStartWindow(string key);
}
