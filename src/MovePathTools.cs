/*
 * Loads movement paths by id from a config table and turns their points into padded Catmull-Rom
 * control arrays. It caches the raw points, the padded arrays and a derived entry direction.
 * getPathList is the loading entry point: on a cache miss it calls readPath, which stores the raw
 * points in _sourceList as a side effect and returns the padded array. getSourcePathList and
 * getPathDirect both depend on that side effect. Interp evaluates the spline over a padded array
 * and scales the result by screen ratios, and DrawPath uses it to draw gizmos.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;
using LanvoVex;
using QWLib;
using UnityEngine;

public class MovePathTools : Singleton<MovePathTools>
{
	/// <summary>
	/// Padded control arrays, two entries longer than the raw points; only non-empty results are
	/// stored.
	/// </summary>
	private Dictionary<uint, Vector3[]> _pathList = new Dictionary<uint, Vector3[]>();

	/// <summary>
	/// Raw parsed points written by readPath, even when padding fails.
	/// </summary>
	private Dictionary<uint, Vector3[]> _sourceList = new Dictionary<uint, Vector3[]>();

	private Dictionary<uint, MoveDirect> _pathDirect = new Dictionary<uint, MoveDirect>();

	[MethodImpl(MethodImplOptions.NoInlining)]
	public Vector3[] getPathList(uint pathid)
	{
		// Failed loads are not cached, so later calls for a missing id read the config again.
		if (_pathList.ContainsKey(pathid))
		{
			return _pathList[pathid];
		}
		Vector3[] array = readPath(pathid);
		if (array == null || array.Length == 0)
		{
			return null;
		}
		_pathList[pathid] = array;
		return array;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public MoveDirect getPathDirect(uint pathid)
	{
		if (!_pathDirect.ContainsKey(pathid))
		{
			Vector3[] arr = getPathList(pathid);
			// Unkown is returned without caching, so the next call retries the load.
			if (Extension.IsNullOrDestroyed(arr))
			{
				return MoveDirect.Unkown;
			}
			if (arr.Length < 1)
			{
				return MoveDirect.Unkown;
			}
			// Both samples pass through Interp's screen scaling, so the heading is measured in
			// scaled space.
			Vector3 vec = Interp(arr, 0f);
			Vector3 vec3 = Interp(arr, 0.1f);
			Vector3 diff = vec3 - vec;
			float angleDeg = GlobalTool.angle((Vector3)Vector2.right, diff);
			// Headings within 90 degrees of +x map to FromLeft, exactly 90 to FromDown, between 90
			// and 270 to FromRight, and exactly 270 to FromUp.
			if (angleDeg > 270f || angleDeg < 90f)
			{
				_pathDirect[pathid] = MoveDirect.FromLeft;
			}
			else if (angleDeg == 90f)
			{
				_pathDirect[pathid] = MoveDirect.FromDown;
			}
			else if (angleDeg < 270f)
			{
				_pathDirect[pathid] = MoveDirect.FromRight;
			}
			else if (angleDeg == 270f)
			{
				_pathDirect[pathid] = MoveDirect.FromUp;
			}
		}
		return _pathDirect[pathid];
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public Vector3[] getSourcePathList(uint pathid)
	{
		if (!_sourceList.ContainsKey(pathid))
		{
			getPathList(pathid);
		}
		if (!_sourceList.ContainsKey(pathid))
		{
			return null;
		}
		return _sourceList[pathid];
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private Vector3[] readPath(uint pathid)
	{
		// Looks up the table row whose PathID column equals pathid.
		tDictPath tDictPath = ManagerBase<DictManager, IDictManager>.Instance.getConfigById<tDictPath>((Enum)tDictPath.ItemDefine.PathID, pathid);
		if (tDictPath == null)
		{
			return null;
		}
		List<Vector3> list = new List<Vector3>();
		if (!string.IsNullOrEmpty(tDictPath.Point1))
		{
			list.Add(parseVec3(tDictPath.Point1));
		}
		if (!string.IsNullOrEmpty(tDictPath.Point2))
		{
			list.Add(parseVec3(tDictPath.Point2));
		}
		if (!string.IsNullOrEmpty(tDictPath.Point3))
		{
			list.Add(parseVec3(tDictPath.Point3));
		}
		if (!string.IsNullOrEmpty(tDictPath.Point4))
		{
			list.Add(parseVec3(tDictPath.Point4));
		}
		if (!string.IsNullOrEmpty(tDictPath.Point5))
		{
			list.Add(parseVec3(tDictPath.Point5));
		}
		if (!string.IsNullOrEmpty(tDictPath.Point6))
		{
			list.Add(parseVec3(tDictPath.Point6));
		}
		// This is stored before padding. A one-point path therefore has source points here while
		// getPathList returns null.
		_sourceList[pathid] = list.ToArray();
		return PathControlPointGenerator(list.ToArray());
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private Vector3 parseVec3(string str)
	{
		if (string.IsNullOrEmpty(str))
		{
			return Vector3.zero;
		}
		// "1.5;2" gives (1.5, 2, 0); a third field becomes z. The invariant culture means '.' is
		// always the decimal separator.
		string[] array = str.Split(';');
		if (array.Length == 2)
		{
			return new Vector3(float.Parse(array[0], CultureInfo.InvariantCulture), float.Parse(array[1], CultureInfo.InvariantCulture), 0f);
		}
		return new Vector3(float.Parse(array[0], CultureInfo.InvariantCulture), float.Parse(array[1], CultureInfo.InvariantCulture), float.Parse(array[2], CultureInfo.InvariantCulture));
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private Vector3[] PathControlPointGenerator(Vector3[] suppliedPath)
	{
		int num = 2;
		if (suppliedPath == null)
		{
			return null;
		}
		if (suppliedPath.Length < 2)
		{
			return null;
		}
		// Adds one point at each end by reflecting the neighbour. For raw points (0,0),(1,0),(2,0)
		// this gives (-1,0) in front and (3,0) at the end.
		Vector3[] vectors = new Vector3[suppliedPath.Length + num];
		Array.Copy(suppliedPath, 0, vectors, 1, suppliedPath.Length);
		vectors[0] = vectors[1] + (vectors[1] - vectors[2]);
		vectors[vectors.Length - 1] = vectors[vectors.Length - 2] + (vectors[vectors.Length - 2] - vectors[vectors.Length - 3]);
		// When the first and last real points match, the path is treated as a loop. The front pad
		// becomes the second-to-last real point and the end pad becomes the second real point, so
		// the curve is smooth across the join.
		if (vectors[1] == vectors[vectors.Length - 2])
		{
			Vector3[] vectors2 = new Vector3[vectors.Length];
			Array.Copy(vectors, vectors2, vectors.Length);
			vectors2[0] = vectors2[vectors2.Length - 3];
			vectors2[vectors2.Length - 1] = vectors2[2];
			vectors = new Vector3[vectors2.Length];
			Array.Copy(vectors2, vectors, vectors2.Length);
		}
		return vectors;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void DrawPath(uint pathid)
	{
		// Draws only paths that have already been loaded; this method never triggers loading.
		if (_pathList.ContainsKey(pathid) && _sourceList.ContainsKey(pathid))
		{
			DrawPath(_pathList[pathid], _sourceList[pathid]);
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void DrawPath(Vector3[] destPath, Vector3[] srcPath)
	{
		if (destPath == null)
		{
			return;
		}
		if (srcPath == null)
		{
			return;
		}
		Vector3 from = Interp(destPath, 0f);
		// Uses twenty line segments per raw point, starting from the t=0 position.
		int num = srcPath.Length * 20;
		for (int i = 1; i <= num; i++)
		{
			float to = (float)i / (float)num;
			Vector3 start = Interp(destPath, to);
			Gizmos.DrawLine(start, from);
			from = start;
		}
		int count = srcPath.Length;
		for (int j = 0; j < count; j++)
		{
			// Spheres sit at the raw, unscaled points, while the line uses scaled Interp output.
			Gizmos.DrawSphere(srcPath[j], 0.2f);
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public Vector3 Interp(Vector3[] pts, float t)
	{
		// Catmull-Rom over padded points: pts needs at least 4 entries (one real segment). With 5
		// real points padded to 7, segmentCount is 4 and t=0.6 gives segment 2, local t 0.4.
		int segmentCount = pts.Length - 3;
		// Clamps t=1 to the last segment so pts[segment + 3] stays in range.
		int segment = Mathf.Min(Mathf.FloorToInt(t * (float)segmentCount), segmentCount - 1);
		float localT = t * (float)segmentCount - (float)segment;
		Vector3 p0 = pts[segment];
		Vector3 p1 = pts[segment + 1];
		Vector3 p2 = pts[segment + 2];
		Vector3 p3 = pts[segment + 3];
		Vector3 point = 0.5f * ((-p0 + 3f * p1 - 3f * p2 + p3) * (localT * localT * localT) + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (localT * localT) + (-p0 + p2) * localT + 2f * p1);
		// Scaling happens after the spline is evaluated, so every caller receives screen-adjusted
		// coordinates.
		point.x *= Singleton<ScreenInfo>.Instance.ratioX;
		point.y *= Singleton<ScreenInfo>.Instance.ratioY;
		return point;
	}

	public enum MoveDirect
	{
		Unkown = 0,
		FromLeft = 1,
		FromRight = 2,
		FromUp = 3,
		FromDown = 4
	}

}
