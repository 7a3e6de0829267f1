// Stand-in for the spline kit's Spline: a Catmull-Rom curve through its child objects (the nodes, in child order), walked by a parameter from 0 to 1.
using System.Collections.Generic;
using UnityEngine;

public class Spline : MonoBehaviour
{
	// Joins the last node back to the first.
	public bool autoClose;

	List<Transform> Nodes()
	{
		List<Transform> nodes = new List<Transform>();
		foreach (Transform child in transform)
			nodes.Add(child);
		return nodes;
	}

	// The segment that param falls in (each segment an equal share of 0..1) and the fraction within it.
	int Segment(int count, float param, out float t)
	{
		int segments = autoClose ? count : count - 1;
		float s = Mathf.Clamp01(param) * segments;
		int i = Mathf.Min((int)s, segments - 1);
		t = s - i;
		return i;
	}

	Transform Node(List<Transform> nodes, int i)
	{
		int n = nodes.Count;
		return nodes[autoClose ? (i % n + n) % n : Mathf.Clamp(i, 0, n - 1)];
	}

	public Vector3 GetPositionOnSpline(float param)
	{
		List<Transform> nodes = Nodes();
		if (nodes.Count == 0)
			return transform.position;
		if (nodes.Count == 1)
			return nodes[0].position;
		float t;
		int i = Segment(nodes.Count, param, out t);
		Vector3 p0 = Node(nodes, i - 1).position;
		Vector3 p1 = Node(nodes, i).position;
		Vector3 p2 = Node(nodes, i + 1).position;
		Vector3 p3 = Node(nodes, i + 2).position;
		float t2 = t * t;
		float t3 = t2 * t;
		return 0.5f * (2f * p1 + (p2 - p0) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * t2 + (3f * p1 - p0 - 3f * p2 + p3) * t3);
	}

	// The nodes' rotations, turned from one node's to the next along each segment.
	public Quaternion GetOrientationOnSpline(float param)
	{
		List<Transform> nodes = Nodes();
		if (nodes.Count == 0)
			return transform.rotation;
		if (nodes.Count == 1)
			return nodes[0].rotation;
		float t;
		int i = Segment(nodes.Count, param, out t);
		return Quaternion.Slerp(Node(nodes, i).rotation, Node(nodes, i + 1).rotation, t);
	}

	// From point to the nearest point of the spline: ten samples a segment, then each iteration halves the step around the nearest.
	public Vector3 GetShortestConnection(Vector3 point, int iterations)
	{
		int count = Nodes().Count;
		int samples = Mathf.Max(1, autoClose ? count : count - 1) * 10;
		float best = 0f;
		float bestDistance = float.MaxValue;
		for (int i = 0; i <= samples; i++)
			Closer(point, (float)i / samples, ref best, ref bestDistance);
		float step = 1f / samples;
		for (int k = 0; k < iterations; k++)
		{
			step *= 0.5f;
			float around = best;
			Closer(point, Mathf.Clamp01(around - step), ref best, ref bestDistance);
			Closer(point, Mathf.Clamp01(around + step), ref best, ref bestDistance);
		}
		return GetPositionOnSpline(best) - point;
	}

	void Closer(Vector3 point, float param, ref float best, ref float bestDistance)
	{
		float distance = (GetPositionOnSpline(param) - point).sqrMagnitude;
		if (distance < bestDistance)
		{
			best = param;
			bestDistance = distance;
		}
	}
}
