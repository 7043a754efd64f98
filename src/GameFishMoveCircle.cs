/*
 * Moves a fish along a path while it circles the path's moving center, with the circle's angle and
 * radius changing linearly over time. InitData reads the circle settings from the formation row
 * whose id and index match the fish, then turns the fish to face the path. setPosition moves the
 * center, keeps the previous center in _preCenter, and advances the circle by the runtime elapsed
 * since _preRatationtime. setRotation then picks a facing from that center change and from bits of
 * the data's angle. GetPosition computes the same kind of position for any percent and time
 * without changing any field.
 */
using System;
using LanvoVex;
using QWLib;
using UnityEngine;
public class GameFishMoveCircle : GameFishMove
{
    private Vector3 _center;
    private Vector3 _preCenter;
    private MovePathTools.MoveDirect _dir;
    private FishText _fishText;
    private float _radius;
    private float _r_velocity;
    private float _angular;
    private float _a_velocity;

    protected override void InitData(QWData.DataFish data)
    {
        base.InitData(data);
        _dir = MovePathTools.Instance.getPathDirect(data.pathid);
        _fishText = gameObject.GetComponent<FishText>();
        tDictFormation formation = null;
        tDictFormation[] configsById = DictManager.Instance.getConfigsById<tDictFormation>(tDictFormation.ItemDefine.FormationID, _data.formationId);
        if (configsById.IsNullOrDestroyed())
        {
            return;
        }
        int num = configsById.Length;
        for (int i = 0; i < num; i++)
        {
            if ((long)_data.index == configsById[i].FormationIndex)
            {
                formation = configsById[i];
                break;
            }
        }
        // With no matching row, radius and both velocities keep their default zero, so the fish
        // rides on the path center and keeps its initial rotation.
        if (formation == null)
        {
            return;
        }
        _radius = formation.Radius;
        _r_velocity = formation.R_Velocity;
        _angular = formation.Angle;
        _a_velocity = formation.A_Velocity;
        // A two-point path is a straight line, so the fish is turned from facing +x toward that
        // line's direction.
        if ((_pathSourceList?.Length ?? 0) == 2)
        {
            Vector3 vector = _pathSourceList[1] - _pathSourceList[0];
            if (formation.R_Velocity == 0f)
            {
                vector -= _center - _preCenter;
            }
            vector.Normalize();
            _thisTransform.rotation = Quaternion.FromToRotation(Vector3.right, vector);
        }
    }

    protected override Vector3 GetPosition(float curPercent, float time)
    {
        Vector3 zero = Vector3.zero;
        if (2 == _pathSourceList.Length)
        {
            zero = Vector3.Lerp(_pathSourceList[0], _pathSourceList[1], curPercent);
        }
        else
        {
            zero = QWLib.Singleton<MovePathTools>.Instance.Interp(_pathList, curPercent);
        }
        // Angle is in degrees. Angle 0 puts the fish at (-radius, 0) from the center and angle 90
        // at (0, radius), so a growing angle runs clockwise; for example, radius 2 and angle 90
        // give an offset of (0, 2).
        float angle = _angular + _a_velocity * time;
        float radius = _radius + _r_velocity * time;
        float offsetX = 0f - radius * Mathf.Cos(angle * Mathf.Deg2Rad);
        float offsetY = radius * Mathf.Sin(angle * Mathf.Deg2Rad);
        return new Vector3(offsetX + zero.x, offsetY + zero.y, 0f);
    }

    protected override void setPosition(float curPercent)
    {
        if (_pathSourceList == null)
        {
            return;
        }
        _preCenter = _center;
        if (_pathSourceList.Length == 2)
        {
            Vector3 vector = _pathSourceList[0];
            Vector3 vector2 = _pathSourceList[1];
            // Both endpoints are scaled per axis by the screen ratios before interpolating, so the
            // line stretches with the screen.
            vector.x *= Singleton<ScreenInfo>.Instance.ratioX;
            vector.y *= Singleton<ScreenInfo>.Instance.ratioY;
            vector2.x *= Singleton<ScreenInfo>.Instance.ratioX;
            vector2.y *= Singleton<ScreenInfo>.Instance.ratioY;
            _center = Vector3.Lerp(vector, vector2, curPercent);
        }
        else
        {
            _center = Singleton<MovePathTools>.Instance.Interp(_pathList, curPercent);
        }
        prePos = _thisTransform.position;
        // Angle and radius accumulate: each call adds velocity times the runtime elapsed since
        // _preRatationtime.
        _angular += _a_velocity * (_runtime - _preRatationtime);
        _radius += _r_velocity * (_runtime - _preRatationtime);
        float offsetX = 0f - _radius * Mathf.Cos(_angular * Mathf.Deg2Rad);
        float offsetY = _radius * Mathf.Sin(_angular * Mathf.Deg2Rad);
        _thisTransform.position = new Vector3(offsetX + _center.x, offsetY + _center.y, 0f);
    }

    protected override void setRotation(Vector3 direction)
    {
        if (_r_velocity == 0f)
        {
            direction.Normalize();
        }
        // Only the low three bits of angle matter. All clear resets the rotation, bit 2 alone
        // mirrors the fish about Y when it moves left, and any other combination aims it along
        // direction.
        int angleBit1 = _data.angle & 1;
        int angleBit2 = _data.angle & 2;
        int angleBit4 = _data.angle & 4;
        if (angleBit1 == 0)
        {
            if (angleBit2 == 0)
            {
                if (angleBit4 == 0)
                {
                    _thisTransform.rotation = new Quaternion(0f, 0f, 0f, 0f);
                    return;
                }
            }
            else if (angleBit4 == 0)
            {
                if (direction.x < 0f)
                {
                    // This quaternion is a 180 degree turn about the Y axis.
                    _thisTransform.rotation = new Quaternion(0f, 1f, 0f, 0f);
                }
                else
                {
                    _thisTransform.rotation = new Quaternion(0f, 0f, 0f, 0f);
                }
                return;
            }
        }
        if (direction.x < 0f)
        {
            _thisTransform.rotation = Quaternion.FromToRotation(Vector3.left, direction);
        }
        else
        {
            _thisTransform.rotation = Quaternion.FromToRotation(Vector3.right, direction);
        }
        // With no angular speed and the center moving left, the fish is turned a further half turn
        // about Z.
        if (_a_velocity == 0f && _center.x - _preCenter.x < 0f)
        {
            _thisTransform.localEulerAngles = new Vector3(_thisTransform.localEulerAngles.x, _thisTransform.localEulerAngles.y, _thisTransform.localEulerAngles.z - 180f);
        }
        if (_dir == MovePathTools.MoveDirect.FromRight)
        {
            // Right-to-left paths flip 180 degrees about X, and a fish that shows text also turns
            // 180 degrees about Y.
            if (_fishText.IsNullOrDestroyed() || !_fishText.useText)
            {
                _thisTransform.Rotate(180f, 0f, 0f);
            }
            else
            {
                _thisTransform.Rotate(180f, 180f, 0f);
            }
        }
    }
}
