/*
 * Torpedo effect that flies from a player's gun point toward _to and then swaps to the bomb child.
 * play passes the callback, uin and price to the TorpedoBomb child, shows the torpedo, and places
 * and aims it at the seat's gun point. Update then moves it until it arrives, and MoveComplete
 * shows the bomb and calls onPlay.
 */
using UnityEngine;
using System;
using System.Runtime.CompilerServices;

public class TorpedoBombEfft : BaseEffect
{
	GameObject _goBomb;
	GameObject _goTorpedo;
    UnityEngine.UI.Image _imgTorpedoIcon;

    Vector3 _to;
	ISeatInfo _seatInfo;
	TorpedoBomb _torpedoBomb;
    bool flag;
	public uint price;

	[MethodImpl(MethodImplOptions.NoInlining)]
    protected override void onAwake()
    {
        base.onAwake();
        _goBomb = _transform.FindChild("Bomb").gameObject;
        _goTorpedo = _transform.FindChild("Torpedo").gameObject;
        _torpedoBomb = UITools.findChild<TorpedoBomb>(_transform, "Bomb");
        _imgTorpedoIcon = UITools.findChild<UnityEngine.UI.Image>(_transform, "Torpedo/Icon");
    }

	[MethodImpl(MethodImplOptions.NoInlining)]
    void Update()
    {
        if (flag == true)
        {
            // The arrival check runs before the move, so completion comes one frame after reaching
            // _to. MoveTowards never overshoots, and Unity's Vector3 equality is approximate.
            // Example: 1 unit away moves 0.3, 0.3, 0.3, then 0.1, and completes on the fifth
            // frame. The step is per frame and does not depend on frame time.
            if (_transform.position == _to)
            {
                flag = false;
                MoveComplete();
            }
            _transform.position = Vector3.MoveTowards(_transform.position, _to, 0.3f);
        }
    }

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void play(uint uin, uint price, Action action)
    {
        flag = true;
        ShowTorpedo(true);
        if (null != _torpedoBomb)
        {
            _torpedoBomb.OnCompleteAction = action;
            _torpedoBomb.price = price;
            _torpedoBomb.uin = uin;
        }
        _seatInfo = GameController.getUserSeat(uin);
        if (null == _seatInfo)
        {
            flag = false;
            hide();
            return;
        }
		// Without a seat for uin nothing is played and the effect goes back to the pool; _to is
		// not set here and must already hold the target.
		_transform.position = _seatInfo.gunPoint;
		_goTorpedo.transform.rotation = Quaternion.Euler(Vector3.zero);
		// The rotation is reset first so that Rotate sets an absolute z angle rather than adding
		// to the previous play's angle.
		_goTorpedo.transform.Rotate (new Vector3 (0, 0, GlobalTool.angle((_to - _seatInfo.gunPoint).normalized)));//角度修正 以便炮弹可以从火炮处发射
    }

	[MethodImpl(MethodImplOptions.NoInlining)]
	void MoveComplete()
    {
        ShowTorpedo(false);
        onPlay();
    }

	[MethodImpl(MethodImplOptions.NoInlining)]
	void ShowTorpedo(bool show)
    {
        _goTorpedo.SetActive(show);
        // Exactly one of the torpedo and bomb children is active at a time.
        _goBomb.SetActive(!show);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetTorpedoIcon(string spriteName)
    {
        if (null != _imgTorpedoIcon)
        {
            // Skipped when the Torpedo/Icon image was not found in onAwake.
            ImageEx.setPic(_imgTorpedoIcon, "Atlas/Shop/Shop", spriteName);
        }
    }
}
