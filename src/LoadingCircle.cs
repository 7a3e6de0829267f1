using UnityEngine;

/// <summary>
/// The spinner shown over the screen while a request or a scene change is under way. It lives on
/// an object that stays active; only the Circle child is shown and hidden.
/// </summary>
public class LoadingCircle : MonoBehaviour
{
	public static LoadingCircle instance;

	public GameObject Circle;

	// Degrees per second the spinner turns while shown.
	public float Speed = 360f;

	public bool isShow
	{
		get;
		private set;
	}

	void Awake()
	{
		instance = this;
		Circle.SetActive(false);
	}

	void OnDestroy()
	{
		if (instance == this)
			instance = null;
	}

	public void Show()
	{
		isShow = true;
		Circle.SetActive(true);
	}

	public void Close()
	{
		isShow = false;
		Circle.SetActive(false);
	}

	void Update()
	{
		if (isShow)
			Circle.transform.Rotate(new Vector3(0f, 0f, -Speed * Time.unscaledDeltaTime));
	}
}
