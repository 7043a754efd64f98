/*
 * Moves a fish along a path over scene time: init takes a DataFish, loads its path points by path
 * id, lets a subclass hook read extra data, then places and orients the fish. Each onUpdate turns
 * the scene's running time into a path percent, moves the fish there through the overridable
 * setPosition, and re-aims it at most once per 0.05 time units, using the motion since the
 * previous step. When the percent reaches 1 or goes negative, the component clears itself and
 * releases its GameFish. scene must be set before init, because placement reads its time.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;
using QWData;
using QWLib;
using UnityEngine;

public class GameFishMove : MonoBehaviour
{
    /// <summary>
    /// Rate used once the scene is near its end; for example, 0.2 time units of progress add 0.06
    /// to the percent instead of the usual runtime/duration value.
    /// </summary>
    protected static float _speedup = 0.3f;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private ISceneInfo _scene;

	[HideInInspector]
	public ISceneInfo scene
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return _scene;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			_scene = value;
		}
	}

    protected bool _finish;
    protected DataFish _data = null;
    protected Vector3[] _pathSourceList = null;
    protected Vector3[] _pathList = null;
    /// <summary>
    /// Time since this fish's delay ran out, clamped to zero; getMovePercent keeps the previous
    /// value so it can work out the near-end step.
    /// </summary>
    protected float _runtime = 0;
    private Transform mThisTransform = null;
    protected Transform _thisTransform
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            if (mThisTransform == null)
            {
                mThisTransform = transform;
            }
            return mThisTransform;
        }
    }
    private GameFish _fishObj = null;
    protected GameFish fishObj
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            if (_fishObj.IsNullOrDestroyed())
            {
                _fishObj = gameObject.GetComponent<GameFish>();
            }
            return _fishObj;
        }
    }

    protected float _preRatationtime = 0;
    protected float _duration = 0;
    protected float _curPercent = 0;
    protected uint _pathId = 0;
    /// <summary>
    /// Position just before the latest setPosition call; the parameterless setRotation aims along
    /// the move from here.
    /// </summary>
    protected Vector3 prePos;


    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    private DataFish.MoveType _moveType;
    public DataFish.MoveType moveType
    {
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        get
        {
            return this._moveType;
        }
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        set
        {
            this._moveType = value;
        }
    }
    public float CurPercent
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return _curPercent;
        }
    }


    [MethodImpl(MethodImplOptions.NoInlining)]
    void Awake()
    {
        Clear();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void Start()
    {

    }

    /// <summary>
    /// The percent only moves forward: a smaller value leaves _curPercent as it is, but the fish is
    /// still placed at it again. Reaching 1 or going negative ends the move and releases the fish.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void onUpdate()
    {
        if (_finish)
        {
            release();
            return;
        }

        float tempPercent = getMovePercent();
        if (tempPercent >= 1 || tempPercent < 0)
        {
            _finish = true;
            release();
            return;
        }
        if (tempPercent == _curPercent)
        {
            return;
        }
        if (tempPercent > _curPercent)
        {
            _curPercent = tempPercent;
        }
        prePos = _thisTransform.position;
        setPosition(_curPercent);
        if ((_runtime - _preRatationtime) >= 0.05f)
        {
            setRotation();
            _preRatationtime = _runtime;
        }
    }


    /// <summary>
    /// Clear runs first so no path or timing from an earlier fish is left over; InitPositon runs
    /// last because getMovePercent reads _data and scene.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void init(DataFish data)
    {
        if (data == null)
        {
            return;
        }

        Clear();
        _pathId = data.pathid;
        _finish = false;
        _data = data;
        _duration = data.duration;
        _pathList = MovePathTools.Instance.getPathList(_pathId);
        _pathSourceList = MovePathTools.Instance.getSourcePathList(_pathId);
        InitData(data);
        InitPositon();
    }


    [MethodImpl(MethodImplOptions.NoInlining)]
    protected virtual void InitData(DataFish data)
    { }

    /// <summary>
    /// Leaves _finish and prePos untouched; init resets _finish itself.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Clear()
    {
        _data = null;
        _pathList = null;
        _pathSourceList = null;
        _runtime = 0;
        _duration = 0;
        _curPercent = 0;
        _pathId = 0;
        _preRatationtime = 0;
    }


    /// <summary>
    /// Example: delay 2, duration 10, startPercent 0.1 and scene time 7 give runtime 5 and a
    /// percent of 0.5 + 0.1 = 0.6. Past delay + duration it returns 1, which ends the move; near
    /// the scene's end it instead extends the current percent at _speedup per elapsed unit and
    /// ignores duration.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    float getMovePercent()
    {
        float preruntime = _runtime;
        float percent;
        _runtime = (scene.runTime - _data.delay);
        if (_runtime < 0)
        {
            _runtime = 0f;
        }
        float curruntime = scene.runTime;
        if (_data.delay + _duration < curruntime)
        {
            return 1f;
        }
        else if (scene.nearEndtime)
        {
            return _curPercent + ((_runtime - preruntime) * _speedup);
        }
        percent = (_runtime / _duration);
        percent += _data.startPercent;
        return percent;
    }

    /// <summary>
    /// Looks 0.1 ahead in the first half of the path and 0.1 behind in the second half, so for
    /// percents in [0,1] the sample stays on the path while the direction still points forward.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected void InitPositon()
    {
        float curPercent = getMovePercent();
        _curPercent = curPercent;
        setPosition(curPercent);
        //先根据当前移动的百分比和移动速度获得下一帧的位置
        if (curPercent < 0.5f)
        {
            Vector3 nextposition = GetPosition(curPercent + 0.1f, 0.1f);
            setRotation(nextposition - _thisTransform.position);
        }
        else
        {
            Vector3 preposition = GetPosition(curPercent - 0.1f, -0.1f);
            setRotation(_thisTransform.position - preposition);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected virtual Vector3 GetPosition(float curPercent, float time)
    {
        return Vector3.zero;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected virtual void setPosition(float curPercent)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected virtual void setRotation()
    {
        setRotation(_thisTransform.position - prePos);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected virtual void setRotation(Vector3 direction)
    {

    }

    /// <summary>
    /// _finish is set after Clear, so any later onUpdate call only repeats the release.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected void release()
    {
        Clear();
        _finish = true;
        GameFish fishinfo = gameObject.GetComponent<GameFish>();
        if (fishinfo != null)
        {
            fishinfo.Release();
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnDrawGizmos()
    {
        MovePathTools.Instance.DrawPath(_pathId);
    }
}
