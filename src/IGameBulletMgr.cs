/// <summary>
/// Counts bullets per seat, with a separate limit for the local player.
/// </summary>
public interface IGameBulletMgr
{
    /// <summary>
    /// 获取子弹数量
    /// </summary>
    /// <param name="seat"></param>
    /// <returns></returns>
    int getCount(UserSeat seat);

    /// <summary>
    /// 获取自己子弹限制
    /// </summary>
    /// <returns></returns>
    int getSelfCount();

    Bullet createBullet(UserSeat seat, string bullerRes);
   
}
