// Stand-in for the game's UI kit: grids, scroll views and their helpers (centring, spring, wrap, drag).
using UnityEngine;

// Lays its active children out in order, in cells, line by line.
public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;

	public int maxPerLine;

	public float cellWidth = 200f;

	public float cellHeight = 200f;

	public bool repositionNow;

	void Start()
	{
		Reposition();
	}

	void Update()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	public void Reposition()
	{
		int i = 0;
		foreach (Transform t in transform)
		{
			if (t == null || !t.gameObject.activeSelf)
				continue;
			int along = maxPerLine > 0 ? i % maxPerLine : i;
			int line = maxPerLine > 0 ? i / maxPerLine : 0;
			if (arrangement == Arrangement.Horizontal)
				t.localPosition = new Vector3(along * cellWidth, -line * cellHeight, t.localPosition.z);
			else
				t.localPosition = new Vector3(line * cellWidth, -along * cellHeight, t.localPosition.z);
			i++;
		}
	}
}

// The scrolled content's start is where the view stood when it started.
public class UIScrollView : MonoBehaviour
{
	[System.NonSerialized]
	Vector3 m_Start;

	[System.NonSerialized]
	bool m_HasStart;

	void Start()
	{
		if (!m_HasStart)
			m_Start = transform.localPosition;
		m_HasStart = true;
	}

	public void ResetPosition()
	{
		if (!m_HasStart)
		{
			Start();
			return;
		}
		SpringPanel sp = GetComponent<SpringPanel>();
		if (sp != null)
			sp.enabled = false;
		transform.localPosition = m_Start;
	}
}

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;
}

public class UIDragDropContainer : MonoBehaviour
{
	public Transform reparentTarget;
}

// Follows the touch while dragged; let go over a drop container (the first collider under it has a container
// on it or a parent), it goes into the container's target; let go elsewhere, it goes back where it was.
public class UIDragDropItem : MonoBehaviour
{
	[System.NonSerialized]
	Transform m_Parent;

	[System.NonSerialized]
	Vector3 m_Start;

	[System.NonSerialized]
	bool m_Dragging;

	void OnPress(bool pressed)
	{
		if (pressed)
		{
			m_Parent = transform.parent;
			m_Start = transform.localPosition;
			m_Dragging = false;
			return;
		}
		if (!m_Dragging)
			return;
		m_Dragging = false;
		Vector3 p = transform.position;
		foreach (RaycastHit hit in Physics.RaycastAll(new Ray(new Vector3(p.x, p.y, p.z - 1000f), Vector3.forward)))
		{
			if (hit.collider.transform.IsChildOf(transform))
				continue;
			UIDragDropContainer container = hit.collider.GetComponentInParent<UIDragDropContainer>();
			if (container != null)
			{
				transform.parent = container.reparentTarget != null ? container.reparentTarget : container.transform;
				return;
			}
			break;
		}
		transform.parent = m_Parent;
		transform.localPosition = m_Start;
	}

	void OnDrag(Vector2 delta)
	{
		m_Dragging = true;
		transform.localPosition += new Vector3(delta.x, delta.y, 0f);
	}
}

// Moves a scroll view's object to its target a little each frame, then turns itself off.
public class SpringPanel : MonoBehaviour
{
	public Vector3 target = Vector3.zero;

	public float strength = 10f;

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null)
			sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.enabled = true;
		return sp;
	}

	void Update()
	{
		Vector3 pos = Vector3.Lerp(transform.localPosition, target, 1f - Mathf.Exp(-strength * Time.unscaledDeltaTime));
		if ((pos - target).sqrMagnitude < 0.0001f)
		{
			pos = target;
			enabled = false;
		}
		transform.localPosition = pos;
	}
}

// Sits on a scroll view's content and springs the view (its parent) so that a child stands at the view's centre.
// The centre is the content point that stood at the view's origin when this started.
public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback(GameObject centeredObject);

	public float springStrength = 8f;

	[System.NonSerialized]
	public OnCenterCallback onCenter;

	[System.NonSerialized]
	Vector3 m_ViewStart;

	void Start()
	{
		if (transform.parent != null)
			m_ViewStart = transform.parent.localPosition;
		Recenter();
	}

	// Centres the child nearest the view's centre (the first one when all stand alike).
	public void Recenter()
	{
		Transform view = transform.parent;
		if (view == null)
			return;
		UIGrid grid = GetComponent<UIGrid>();
		if (grid != null)
			grid.Reposition();
		Vector3 centre = m_ViewStart - view.localPosition;
		Transform nearest = null;
		float best = float.MaxValue;
		foreach (Transform t in transform)
		{
			if (t == null || !t.gameObject.activeSelf)
				continue;
			float d = (view.InverseTransformPoint(t.position) - centre).sqrMagnitude;
			if (d < best)
			{
				best = d;
				nearest = t;
			}
		}
		if (nearest != null)
			CenterOn(nearest);
	}

	public void CenterOn(Transform target)
	{
		Transform view = transform.parent;
		if (view == null || target == null)
			return;
		Vector3 local = view.InverseTransformPoint(target.position);
		Vector3 pos = m_ViewStart - local;
		pos.z = view.localPosition.z;
		SpringPanel.Begin(view.gameObject, pos, springStrength);
		if (onCenter != null)
			onCenter(target.gameObject);
	}
}

// Wraps a long list's rows around as it scrolls; without scrolling here it keeps its children where they are.
public class UIWrapContent : MonoBehaviour
{
	public int itemSize = 100;

	public int minIndex;

	public int maxIndex;
}
