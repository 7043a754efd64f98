/*
 * Shows or hides a "LockEff" child indicator on a weapon to follow the lock state of the room user
 * bound to it. Local skill events change only the local player's weapon, while events carrying
 * LockFishData change whichever weapon's user has a matching uin. Until SetUser binds a user,
 * every handler returns without effect. The indicator's color tells the local player's weapon
 * apart from other players'.
 */
using UnityEngine;
using UnityEngine.UI;
using QWData;
using QWLib;

/// <summary>
/// 武器
/// </summary>
public class Gun : QWMonoBehaviour
{
    /// <summary>
    /// Indicator tint used when the bound user is the local player; the next field is used for
    /// every other user.
    /// </summary>
    [SerializeField] public Color _selfLockColor;
    [SerializeField] public Color _otherLockColor;
    private Transform _lockEffect;
    private Image _imgLockEffect;
    private IRoomUser _user;

    protected override void onAwake()
    {
        base.onAwake();
        _lockEffect = _transform.Find("LockEff");
        _imgLockEffect = _lockEffect.GetComponent<Image>();
        if (_lockEffect != null)
            _lockEffect.gameObject.SetActive(false);

        // These handlers ignore the payload and act only when the bound user's uin equals the
        // local player's uin.
        Register(Event_GAME.SelfLockSkillStart, beginLock);
        Register(Event_GAME.SelfLockSkillEnd, endLock);
        
        // These handlers cast the payload to LockFishData and act on the weapon whose user uin
        // equals data.uin, local or not.
        Register(Event_GAME.LockSkillStart, UpdateLockStartFromService);
        Register(Event_GAME.LockSkillEnd, UpdateLockEndFromService);
    }
    private void beginLock(int id, object param)
    {
        if(_user == null)
            return;
        if (_user.uin != DataUser.Instance.uin)
            return;
        if (_lockEffect == null)
            return;
        _lockEffect.gameObject.SetActive(true);
    }
    private void endLock(int id, object param)
    {
        if (_user == null)
            return;
        if (_user.uin != DataUser.Instance.uin)
            return;
        if (_lockEffect == null)
            return;
        _lockEffect.gameObject.SetActive(false);
    }
    private void UpdateLockStartFromService(int id, object param)
    {
        LockFishData data = (LockFishData)param;
        if (data == null)
            return;
        if (_user == null)
            return;
        if (data.uin != _user.uin)
            return;
        if (_lockEffect == null)
            return;
        _lockEffect.gameObject.SetActive(true);
    }
    private void UpdateLockEndFromService(int id, object param)
    {
        LockFishData data = (LockFishData)param;
        if (data == null)
            return;
        if (_user == null)
            return;
        if (data.uin != _user.uin)
            return;
        if (_lockEffect == null)
            return;
        _lockEffect.gameObject.SetActive(false);
    }

    public void SetUser(IRoomUser user)
    {
        _user = user;

        // The color is chosen once, when the user is bound, by comparing uins.
        if (user.uin == DataUser.Instance.uin)
            _imgLockEffect.color = _selfLockColor;
        else
            _imgLockEffect.color = _otherLockColor;
        
        ShowLock();
    }

    private void ShowLock()
    {
        if (_user == null)
            return;
        if (_lockEffect == null)
            return;

        if (_user.uin != DataUser.Instance.uin)
            return;

        // Mirrors isLocking only for the local player; other users' indicators change only through
        // the uin-matched events.
        _lockEffect.gameObject.SetActive(_user.isLocking);
    }
    protected override void onStart()
    {
        base.onStart();
        // Syncs again at Start, so the indicator matches a user bound before Start ran.
        ShowLock();
    }
    protected override void onDestroy()
    {
        base.onDestroy();
        if (_lockEffect == null)
            return;
        _lockEffect.gameObject.SetActive(false);
    }
}
