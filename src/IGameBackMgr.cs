/// <summary>
/// Sets the background picture by name, optionally playing a wave.
/// </summary>
public interface IGameBackMgr
{
    void setBackPic(string strPic, bool playWave);
}
