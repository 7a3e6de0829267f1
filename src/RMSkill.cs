using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Base of the runners' skills. Fire runs one use: onEnter, onUpdate each frame until _Duration
/// (seconds, held while the game is paused) runs out or Finish is called, then onExit once, then
/// after fxTime the caller's onComplete. Setting _Duration to 0 ends the use on the next frame.
/// </summary>
public class RMSkill : MonoBehaviour
{
	[HideInInspector]
	public RunPlayer _Owner;

	/// <summary>
	/// The effect object the skill shows; its path starts empty so subclasses can append to it.
	/// </summary>
	protected GameObject _Eff_skill;
	protected string _strEffect = string.Empty;
	protected float _fSkillOffsetY;
	protected float _Duration;

	private bool _finished;

	protected virtual void onEnter()
	{
	}

	protected virtual void onExit()
	{
	}

	protected virtual void onUpdate()
	{
	}

	public IEnumerator Fire(float duration, float fxTime, Action onComplete)
	{
		_Duration = duration;
		_finished = false;
		onEnter();

		while (!_finished && _Duration > 0f && this)
		{
			yield return null;
			if (_finished || !this)
			{
				break;
			}
			onUpdate();
			if (InGameManager.instance == null || !InGameManager.instance.IsGamePaused())
			{
				_Duration -= Time.deltaTime;
			}
		}

		// A skill destroyed on its own (the shield's life) has already cleaned up.
		if (this)
		{
			Finish();
		}

		// fxTime lets the closing effect show before the caller removes the skill.
		if (fxTime > 0f)
		{
			yield return new WaitForSeconds(fxTime);
		}
		if (onComplete != null)
		{
			onComplete();
		}
	}

	/// <summary>
	/// Ends the use now: onExit runs once, however often this is called.
	/// </summary>
	public void Finish()
	{
		if (_finished)
		{
			return;
		}
		_finished = true;
		_Duration = 0f;
		onExit();
	}
}
