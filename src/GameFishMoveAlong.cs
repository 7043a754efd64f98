/*
 * Moves a fish along a loaded path: a two-point source path is followed as a straight line, with x
 * and y scaled by the screen ratios, while a longer interpolated point list is sampled through
 * MovePathTools. Facing comes from bit flags in the fish data's angle value and from the direction
 * the path starts from.
 */
using System.Runtime.CompilerServices;
using QWLib;
using UnityEngine;

public class GameFishMoveAlong : GameFishMove
{
    private FishText _fishText = null;
    private MovePathTools.MoveDirect _dir;

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void InitData(QWData.DataFish data)
    {
        base.InitData(data);
        _dir = MovePathTools.Instance.getPathDirect(data.pathid);
        _fishText = gameObject.GetComponent<FishText>();
    }

    /// <summary>
    /// Used only for the initial look-ahead direction; the two-point case lerps the unscaled source
    /// points, and a path with neither exactly two source points nor more than four interpolated
    /// points gives the origin.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override Vector3 GetPosition(float curPercent, float time)
    {
        float tempPercent = curPercent;
        if (_pathSourceList.Length == 2)
        {
            Vector3 v3 = Vector3.Lerp(
            _pathSourceList[0], _pathSourceList[1], tempPercent);
            return v3;
        }
        else if (_pathList != null &&
            _pathList.Length > 4)
        {
            return MovePathTools.Instance.Interp(_pathList, tempPercent);
        }
        return Vector3.zero;
    }

    /// <summary>
    /// Fewer than two source points, or none at all, release the fish at once.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void setPosition(float curPercent)
    {
        if (_pathSourceList == null || _pathSourceList.Length < 2)
        {
            release();
            return;
        }
        if (_pathSourceList.Length == 2)
        {
            Vector3 s = _pathSourceList[0];
            Vector3 e = _pathSourceList[1];
            s.x = s.x * ScreenInfo.Instance.ratioX;
            s.y = s.y * ScreenInfo.Instance.ratioY;
            e.x = e.x * ScreenInfo.Instance.ratioX;
            e.y = e.y * ScreenInfo.Instance.ratioY;
            _thisTransform.position = Vector3.Lerp(s, e, curPercent);
            return;
        }
        if (_pathList != null && _pathList.Length > 4)
        {
            _thisTransform.position = MovePathTools.Instance.Interp(_pathList, curPercent);
        }
    }

    /// <summary>
    /// Bits 1, 2 and 4 of angle pick the mode: with none set the rotation is fixed; with only bit 2
    /// set (for example angle 2) the fish is only mirrored about Y when moving left; any other
    /// combination, such as angle 3, turns the fish's right axis toward the move direction.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void setRotation(Vector3 direction)
    {
        direction.Normalize();
        int angleBit1 = _data.angle & 1;
        int angleBit2 = _data.angle & 2;
        int angleBit4 = _data.angle & 4;
        if (angleBit1 == 0 && angleBit2 == 0 && angleBit4 == 0)
        {
            _thisTransform.rotation = new Quaternion(0, 0, 0, 0);
            return;
        }
        if (angleBit1 == 0 && angleBit2 != 0 && angleBit4 == 0)
        {
            Quaternion _qua;
            if (direction.x < 0)
            {
                _qua = new Quaternion(0, 1, 0, 0);
            }
            else
            {
                _qua = new Quaternion(0, 0, 0, 0);
            }
            _thisTransform.rotation = _qua;
            return;
        }

        Quaternion rotation = Quaternion.FromToRotation(Vector3.right, direction);
        // A straight leftward move can give a half turn about Y; it is replaced by a half turn
        // about Z, which also points the right axis left.
        if (rotation == new Quaternion(0, 1, 0, 0) || rotation == new Quaternion(0, -1, 0, 0))
        {
            rotation = new Quaternion(0, 0, 1, 0);
        }
        _thisTransform.rotation = rotation;
        // Paths that start from the right get an extra half turn about X, plus one about Y when
        // the FishText component has useText set.
        if (_dir != MovePathTools.MoveDirect.FromRight)
        {
            return;
        }
        if (!_fishText.IsNullOrDestroyed() && _fishText.useText)
        {
            _thisTransform.Rotate(180f, 180f, 0f);
            return;
        }
        _thisTransform.Rotate(180f, 0f, 0f);
    }
}
