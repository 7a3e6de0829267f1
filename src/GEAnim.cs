using UnityEngine;

/// <summary>
/// Slides a screen element in to where the scene placed it (MoveIn) or out by OutOffset (MoveOut)
/// over Duration seconds. An element hidden while sliding ends where it was going, so the next
/// slide starts from there.
/// </summary>
public class GEAnim : MonoBehaviour
{
	// How far from its place the element sits when moved out.
	public Vector3 OutOffset = new Vector3(0f, -1280f, 0f);

	public float Duration = 0.3f;

	Vector3 m_InPos;

	bool m_Placed;

	Vector3 m_From;

	Vector3 m_To;

	float m_Elapsed;

	bool m_Moving;

	public void MoveIn()
	{
		Place();
		Move(m_InPos);
	}

	public void MoveOut()
	{
		Place();
		Move(m_InPos + OutOffset);
	}

	// The place where the scene put the element is its moved-in position.
	void Place()
	{
		if (m_Placed)
			return;
		m_Placed = true;
		m_InPos = transform.localPosition;
	}

	void Move(Vector3 to)
	{
		m_From = transform.localPosition;
		m_To = to;
		m_Elapsed = 0f;
		m_Moving = true;
		if (!gameObject.activeInHierarchy)
			OnDisable();
	}

	void Update()
	{
		if (!m_Moving)
			return;
		m_Elapsed += Time.unscaledDeltaTime;
		float t = Duration > 0f ? Mathf.Clamp01(m_Elapsed / Duration) : 1f;
		transform.localPosition = Vector3.Lerp(m_From, m_To, t);
		if (t >= 1f)
			m_Moving = false;
	}

	void OnDisable()
	{
		if (!m_Moving)
			return;
		m_Moving = false;
		transform.localPosition = m_To;
	}
}
