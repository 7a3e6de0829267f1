using UnityEngine;

/// <summary>
/// A timer with a fixed period, polled once a frame: checkFireTime adds the frame's time and tells
/// whether a period has run out since it last fired.
/// </summary>
public class RMConstTimer
{
	protected float _periodic;
	protected float _elapsedTime;

	public RMConstTimer()
	{
	}

	public RMConstTimer(float periodic)
	{
		_periodic = periodic;
		_elapsedTime = 0f;
	}

	public float Period
	{
		get { return _periodic; }
		set { _periodic = value; }
	}

	/// <summary>
	/// Adds this frame's time without testing it.
	/// </summary>
	public void UpdateTimeUp()
	{
		_elapsedTime += Time.deltaTime;
	}

	/// <summary>
	/// True once per period; the time past the period counts toward the next one (at most one
	/// period of it, so a timer shorter than a frame fires once a frame).
	/// </summary>
	public bool checkFireTime()
	{
		UpdateTimeUp();
		if (_elapsedTime < _periodic)
		{
			return false;
		}
		_elapsedTime = Mathf.Min(_elapsedTime - _periodic, _periodic);
		return true;
	}

	public void Reset()
	{
		_elapsedTime = 0f;
	}
}
