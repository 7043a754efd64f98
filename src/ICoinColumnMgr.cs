/// <summary>
/// Coin column effects, played per user and removed or cleared per seat.
/// </summary>
public interface ICoinColumnMgr : IBaseEffectMgr
{
    void playEffect(uint uin, int score, int gunLevel);

    void removeEffect(UserSeat seat, CoinColumnEffect effect);

    void clear(UserSeat seat);
}
