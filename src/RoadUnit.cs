using UnityEngine;

/// <summary>
/// One lane's way over a road piece: a line through points given local to this object (two for a
/// straight piece, more along a turn's curve). A position on it is tm, from 0 at the first point
/// to 1 at the last, in proportion to the distance along the line. The lane's ground collider is
/// a child of this object, and the Road two levels above.
/// </summary>
public class RoadUnit : MonoBehaviour
{
	public Vector3[] points;

	public Road MyRoad
	{
		get { return transform.parent.parent.GetComponent<Road>(); }
	}

	private Vector3[] WorldPoints(out float length)
	{
		Vector3[] w = new Vector3[points.Length];
		length = 0f;
		for (int i = 0; i < points.Length; i++)
		{
			w[i] = transform.TransformPoint(points[i]);
			if (i > 0)
			{
				length += Vector3.Distance(w[i - 1], w[i]);
			}
		}
		return w;
	}

	/// <summary>
	/// The segment that holds tm, and how far into it (0..1) tm lies.
	/// </summary>
	private int Locate(Vector3[] w, float length, float tm, out float t)
	{
		float s = Mathf.Clamp01(tm) * length;
		for (int i = 0; i < w.Length - 2; i++)
		{
			float seg = Vector3.Distance(w[i], w[i + 1]);
			if (s <= seg)
			{
				t = seg > 0f ? s / seg : 0f;
				return i;
			}
			s -= seg;
		}
		float last = Vector3.Distance(w[w.Length - 2], w[w.Length - 1]);
		t = last > 0f ? Mathf.Clamp01(s / last) : 1f;
		return w.Length - 2;
	}

	/// <summary>
	/// The point at tm, and the unit direction of the way there.
	/// </summary>
	private Vector3 PointAt(Vector3[] w, float length, float tm, out Vector3 tangent)
	{
		float t;
		int i = Locate(w, length, tm, out t);
		tangent = (w[i + 1] - w[i]).normalized;
		return Vector3.Lerp(w[i], w[i + 1], t);
	}

	public Vector3 Interpolate(float tm)
	{
		float length;
		Vector3 tangent;
		return PointAt(WorldPoints(out length), length, tm, out tangent);
	}

	/// <summary>
	/// The unit direction of the way at tm.
	/// </summary>
	public Vector3 GetTangent(float tm)
	{
		float length;
		Vector3 tangent;
		PointAt(WorldPoints(out length), length, tm, out tangent);
		return tangent;
	}

	/// <summary>
	/// tm of the point of the way nearest to pos, measured on the ground plane so a runner's
	/// height does not count.
	/// </summary>
	public float GetNearestPoint(Vector3 pos)
	{
		float length;
		Vector3[] w = WorldPoints(out length);
		if (length <= 0f)
		{
			return 0f;
		}

		float best = float.MaxValue;
		float bestS = 0f;
		float start = 0f;
		Vector2 p = new Vector2(pos.x, pos.z);
		for (int i = 0; i < w.Length - 1; i++)
		{
			Vector2 a = new Vector2(w[i].x, w[i].z);
			Vector2 b = new Vector2(w[i + 1].x, w[i + 1].z);
			Vector2 ab = b - a;
			float t = ab.sqrMagnitude > 0f ? Mathf.Clamp01(Vector2.Dot(p - a, ab) / ab.sqrMagnitude) : 0f;
			float d = (a + ab * t - p).sqrMagnitude;
			float seg = Vector3.Distance(w[i], w[i + 1]);
			if (d < best)
			{
				best = d;
				bestS = start + seg * t;
			}
			start += seg;
		}
		return bestS / length;
	}

	/// <summary>
	/// Walks distance along the way from tm, toward the last point for dir 1 or the first for -1,
	/// and gives the new position. Running off the unit stops tm at its end, flips dir (so a walk
	/// forward reports -1), and gives the point past the end by the distance left over, where the
	/// next unit is looked for.
	/// </summary>
	public Vector3 Move(ref float tm, ref int dir, float distance)
	{
		float length;
		Vector3 tangent;
		Vector3[] w = WorldPoints(out length);
		float s = tm * length + dir * distance;

		if (s > length)
		{
			tm = 1f;
			dir = -1;
			return PointAt(w, length, 1f, out tangent) + tangent * (s - length);
		}
		if (s < 0f)
		{
			tm = 0f;
			dir = 1;
			return PointAt(w, length, 0f, out tangent) + tangent * s;
		}

		tm = length > 0f ? s / length : 0f;
		return PointAt(w, length, tm, out tangent);
	}
}
