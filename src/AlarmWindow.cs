using UnityEngine;

/// <summary>
/// A short message that shows for a few seconds and hides itself; a tap closes it sooner. Each
/// Open replaces the message and starts the time again.
/// </summary>
public class AlarmWindow : MonoBehaviour
{
	public static AlarmWindow instance;

	public UILabel MSG;

	// Seconds the message stays on screen.
	public float ShowTime = 2f;

	float m_CloseTime;

	void Awake()
	{
		instance = this;
		// Starts hidden; Open shows it.
		gameObject.SetActive(false);
	}

	void OnDestroy()
	{
		if (instance == this)
			instance = null;
	}

	public void Open(string msg)
	{
		Debug.Log("AlarmWindow : " + msg);
		MSG.text = msg;
		m_CloseTime = Time.unscaledTime + ShowTime;
		gameObject.SetActive(true);
	}

	void Update()
	{
		if (Time.unscaledTime >= m_CloseTime)
			OnClickClose();
	}

	public void OnClickClose()
	{
		gameObject.SetActive(false);
	}
}
