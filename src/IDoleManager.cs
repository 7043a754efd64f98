/// <summary>
/// 救济金接口
/// </summary>
public interface IDoleManager
{
    uint money { get; }
    int times { get; }
    
    void RequestDoleInfo();

    /// <summary>
    /// Takes times before money, and times arrives as uint although the times property is int.
    /// </summary>
    void SetDoleInfo(uint times, uint money);
}
