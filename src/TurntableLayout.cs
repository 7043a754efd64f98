/*
 * Spins a reward wheel, stops it on a chosen sector and then notifies one-shot listeners.
 * SetEndAngle computes a target rotation and enters Start. Update spins the wheel while in Start,
 * switches to Slow once _time passes _minTime, then eases toward the target, returns to None and
 * fires and clears OnFinish. The sector labels are filled from DataLoginTurntableV2 when the
 * activity detail event arrives.
 */
using QWLib;
using UnityEngine.Events;
using UnityEngine;
using System.Collections.Generic;
using QWData;
using DG.Tweening;

public class TurntableLayout : QWMonoBehaviour
{
    private int _velocity;
    private State _state;
    private readonly float AcceleateTime;
    private float _minTime;
    private float _tmpAngle;
    private float _time;
    private float _factor;
    private float _endAngle;
    public int CONST_COUNT;
    public TurntableIndexEnum index;
    protected List<QWText> _tableTexts = new List<QWText>();
    protected GameObject _rewardAni;
    protected GameObject _rewardMask;
    private Transform _turntable;

    public delegate void OnFinishCallback();

    public event OnFinishCallback OnFinish;

    public enum State
    {
        None,
        Start,
        Prepared,
        Slow,
    }

    protected override void OnInitView()
    {
        base.OnInitView();

        _turntable = _transform.FindChild<Transform>("TurntableBg");

        _rewardMask = _transform.FindChildObj("TurntableBg/Flash");
        _rewardAni = _transform.FindChildObj("DynamicLight");

        // CONST_COUNT must already hold the sector count here, since it sizes _tableTexts, which
        // OnRecvOpActiDetial indexes; the children are named Commodity1 up to CommodityN.
        for (int i = 0; i < CONST_COUNT; i++)
            _tableTexts.Add(_transform.FindChild<QWText>("TurntableBg/Commodity/Commodity" + (i + 1) + "/Nub"));
    }

    protected override void AddEventListeners()
    {
        base.AddEventListeners();
        Register(Event_LoginTurntableV2.RecvOpActiDo, OnRecvOpActiDo);
        Register(Event_LoginTurntableV2.RecvOpActiDetial, OnRecvOpActiDetial);
    }

    protected virtual void OnRecvOpActiDo(int nEvent, object param)
    {
    }

    protected virtual void OnRecvOpActiDetial(int nEvent, object param)
    {
        // Skips the update when the server list length differs from the sector count, so labels
        // are never partly filled or indexed past the end.
        if (DataLoginTurntableV2.Instance.RewardList[(int)index].RewardList.Count != CONST_COUNT)
            return;

        for (int i = 0; i < CONST_COUNT; ++i)
            _tableTexts[i].text = DataLoginTurntableV2.Instance.RewardList[(int)index].RewardList[i] + string.Empty;
    }

    protected override void onStart()
    {
        base.onStart();
    }

    private float GetTableWiseAngle()
    {
        // Maps the wheel's z angle from [0,360) into (-360,0]: z=90 gives -270, in the same
        // negative direction that _endAngle uses.
        return (-1) * (360 - _turntable.eulerAngles.z) % 360;
    }

    public float EndAngle
    {
        get { return _endAngle; }
        set
        {
            // With CONST_COUNT=8 and value 5: 5*45=225, then -225-720=-945. Any target lands in
            // (-1080,-720], which is more than a full turn past any start angle GetTableWiseAngle
            // returns.
            _endAngle = Mathf.Abs(value * (360.0f / CONST_COUNT)) % 360.0f;
            _endAngle = -_endAngle - 720.0f;
        }
    }

    public State CurState
    {
        get { return _state; }
        private set { _state = value; }
    }

    public void SetEndAngle(int rewardIndex)
    {
        // Counting CONST_COUNT minus the index turns the reward index into an offset in the
        // negative direction. rewardIndex 0 and rewardIndex CONST_COUNT both give 0 degrees, then
        // -720.
        EndAngle = CONST_COUNT - rewardIndex;

        _time = 0;
        _endAngle = EndAngle;
        CurState = State.Start;
    }

    public void SetTurntablePosition(int index)
    {
        EndAngle = CONST_COUNT - index;
        _endAngle = EndAngle;
        // Sets the rotation at once, with no easing and no change to CurState, so OnFinish does
        // not fire.
        _turntable.rotation = Quaternion.Euler(0, 0, _endAngle);
    }

    private void Update()
    {
        float rate = 3.0f;

        switch (CurState)
        {
            case State.None:
                break;
            case State.Slow:
                _time += Time.deltaTime;
                // Lerp with a fraction of deltaTime*3 closes part of the remaining gap each frame,
                // so the wheel slows as it nears the target until the 1-degree check below ends
                // the spin.
                _tmpAngle = Mathf.Lerp(_tmpAngle, _endAngle, Time.deltaTime * rate);
                _turntable.rotation = Quaternion.Euler(0, 0, _tmpAngle);
                if (1 >= Mathf.Abs(_tmpAngle - _endAngle))
                {
                    CurState = State.None;
                    if (OnFinish != null)
                    {
                        OnFinish();
                        // Clearing after the call makes each subscribed callback run for one
                        // finished spin only; later spins need a new SetOnFinishCallback.
                        OnFinish = null;
                    }
                }
                break;
            default:
                _time += Time.deltaTime;
                _factor = _time / AcceleateTime;
                _factor = _factor > 1 ? 1 : _factor;
                // This branch handles Start and Prepared: _factor is _time/AcceleateTime capped at
                // 1 and scales _velocity. Rotating about Vector3.back turns the wheel clockwise,
                // toward negative z.
                _turntable.Rotate(Vector3.back, _factor * _velocity * Time.deltaTime, Space.World);

                if (CurState == State.Start && _time > _minTime)
                {
                    CurState = State.Slow;
                    // Only Start leads to Slow; easing starts from the current angle, read back in
                    // the same range as _endAngle.
                    _tmpAngle = GetTableWiseAngle();
                }
                break;
        }
    }

    protected virtual void SetOnFinishCallback(OnFinishCallback onFinish)
    {
        OnFinish += onFinish;
    }

    protected virtual void SetRewardEffect(bool show)
    {
        _rewardMask.SetActive(show);
        _rewardAni.SetActive(show);
    }
}
