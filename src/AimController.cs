/*
 * Shows a four-part aim reticle in one of three states. None hides it. Ready shows the first
 * sprites at scale 1 and enables the Spin. Attack shows the second sprites at 1.5× and arms a snap
 * check. While armed, Update reads the reticle's z rotation each frame. When it enters the last
 * three degrees before 45, 135, 225 or 315, Update disables the Spin, disarms and snaps to that
 * angle. SetAim applies the current state and is called from Awake, ChangeAimState and the three
 * button handlers.
 */
using UnityEngine;

public class AimController : MonoBehaviour {
    
    public const int BasicDist = 100;
    public const int ReadyDist = 80;
    public const int AttackDist = 15;
    public const float ReadyMoveTime = 0.3f;
    public const float ReadyScale = 1.0f;
    public const float AttackScale = 1.5f;

    public Spin Aim;
    public GameObject Right;
    public GameObject Bottom;
    public GameObject Left;
    public GameObject Top;

    /// <summary>
    /// Whatever value is set here before Awake is applied as the starting state.
    /// </summary>
    public AimState AttackAimState = AimState.None;

    private bool isAttack = false;

	void Awake()
	{
        SetAim();
	}
    void Update()
    {

		if (isAttack)
		{
            // Trigger bands are [42,45), [132,135), [222,225) and [312,315). For example, z 133.5
            // snaps to 135 and disarms. Angles from 315 up to 360 fall in no band, so the check
            // waits until rotation wraps past 0. Setting z inside one block is harmless to the
            // later blocks, because each target sits at the start of the next window, below its
            // trigger band.
            if (0 <= Aim.transform.localEulerAngles.z)
            {
                if (Aim.transform.localEulerAngles.z < 45)
                {
                    if (Aim.transform.localEulerAngles.z >= 42)
                    {
                        Aim.enabled = false;
                        isAttack = false;
                        Aim.transform.localEulerAngles = new Vector3(0, 0, 45);
                    }
                }
            }
            if (Aim.transform.localEulerAngles.z >= 45)
            {
                if (Aim.transform.localEulerAngles.z < 135)
                {
                    if (Aim.transform.localEulerAngles.z >= 132)
                    {
                        Aim.enabled = false;
                        isAttack = false;
                        Aim.transform.localEulerAngles = new Vector3(0, 0, 135);
                    }
                }
            }
            if (Aim.transform.localEulerAngles.z >= 135)
            {
                if (Aim.transform.localEulerAngles.z < 225)
                {
                    if (Aim.transform.localEulerAngles.z >= 222)
                    {
                        Aim.enabled = false;
                        isAttack = false;
                        Aim.transform.localEulerAngles = new Vector3(0, 0, 225);
                    }
                }
            }
            if (Aim.transform.localEulerAngles.z >= 225)
            {
                if (Aim.transform.localEulerAngles.z < 315)
                {
                    if (Aim.transform.localEulerAngles.z >= 312)
                    {
                        Aim.enabled = false;
                        isAttack = false;
                        Aim.transform.localEulerAngles = new Vector3(0, 0, 315);
                    }
                }
            }
		}
    }
    /// <summary>
    /// Unlike the button handlers, this always reapplies the state, even when it is unchanged.
    /// </summary>
    public void ChangeAimState(AimState res)
    {
        AttackAimState = res;
        SetAim();
    }

    /// <summary>
    /// Each button reapplies only on a real state change, so pressing the same button again does
    /// not rewind the tweens.
    /// </summary>
    public void OnClickBtn1()
    {
        if (AttackAimState != AimState.None)
        {
            AttackAimState = AimState.None;
            SetAim();
        }
    }

    public void OnClickBtn2()
    {
        if (AttackAimState != AimState.Ready)
        {
            AttackAimState = AimState.Ready;
            SetAim();
        }
    }
    public void OnClickBtn3()
    {
        if (AttackAimState != AimState.Attack)
        {
            AttackAimState = AimState.Attack;
            SetAim();
        }
    }

    public void SetAim()
    {
        // Tweens are rewound first, and each state then sets scale explicitly, so no sprite keeps
        // a mid-tween size.
        Top.GetComponent<TweenScale>().ResetToBeginning();
        Right.GetComponent<TweenScale>().ResetToBeginning();
        Left.GetComponent<TweenScale>().ResetToBeginning();
        Bottom.GetComponent<TweenScale>().ResetToBeginning();

		switch(AttackAimState)
		{
		case AimState.None:
            isAttack = false;
            Aim.enabled = false;
			Aim.gameObject.SetActive(false);
			break;
		case AimState.Ready:
            isAttack = false;
            Aim.enabled = true;
			Right.GetComponent<UISprite>().spriteName = "IngameAim01";
			Bottom.GetComponent<UISprite>().spriteName = "IngameAim01";
			Left.GetComponent<UISprite>().spriteName = "IngameAim01";
			Top.GetComponent<UISprite>().spriteName = "IngameAim01";
            Right.transform.localScale = Vector3.one;
            Bottom.transform.localScale = Vector3.one;
            Left.transform.localScale = Vector3.one;
            Top.transform.localScale = Vector3.one;
			Aim.gameObject.SetActive(true);
			break;
		case AimState.Attack:
            // Attack leaves Aim.enabled as it was, so the spin keeps running only if an earlier
            // Ready enabled it.
            isAttack = true;
			Right.GetComponent<UISprite>().spriteName = "IngameAim02";
			Bottom.GetComponent<UISprite>().spriteName = "IngameAim02";
			Left.GetComponent<UISprite>().spriteName = "IngameAim02";
			Top.GetComponent<UISprite>().spriteName = "IngameAim02";
            Right.transform.localScale = Vector3.one * AttackScale;
            Bottom.transform.localScale = Vector3.one * AttackScale;
            Left.transform.localScale = Vector3.one * AttackScale;
            Top.transform.localScale = Vector3.one * AttackScale;
			Aim.gameObject.SetActive(true);
			break;
		}
    }
}
