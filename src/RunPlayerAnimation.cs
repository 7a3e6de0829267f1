/*
 * Wraps a runner's Animator with named actions such as running, jumping, sliding, dashing, skills
 * and end-of-game poses. Each action is a Play call, trigger or bool on cached hashes. Most
 * actions first call IdleMotionReset to clear running bools and restart the idle countdown, which
 * IdleTime consumes. Sliding also halves the owning RunPlayer's collider heights and starts a
 * timed coroutine. Jump, BackJump, Skill and that coroutine restore the colliders.
 */
using UnityEngine;
using System.Collections;
using GameDataDefine;

public class RunPlayerAnimation : MonoBehaviour
{
    protected RunPlayer playerController;

    [HideInInspector]
    public Animator anim;
    protected float Idle1Time = 5f;             //기본 IDLE1 딜레이 정하기
    protected float IdleTimer;

    /// <summary>
    /// Hashes of state and parameter names. Several are also passed to SetBool or SetTrigger as
    /// parameter IDs.
    /// </summary>
    public static int runState = Animator.StringToHash("Run");
    public static int runidle1State = Animator.StringToHash("RunIdle1");
    public static int runidle2State = Animator.StringToHash("RunIdle2");
    public static int dodgeState = Animator.StringToHash("Dodge");
    public static int attackState = Animator.StringToHash("Attack");
    public static int dashState = Animator.StringToHash("Dash");
    public static int skillState = Animator.StringToHash("Skill");
    public static int leftState = Animator.StringToHash("Left");
    public static int leftEndState = Animator.StringToHash("LeftEnd");
    public static int damageState = Animator.StringToHash("Damage");
    public static int damage2State = Animator.StringToHash("Damage02");
    public static int jumpState = Animator.StringToHash("Jump");
    public static int backjumpState = Animator.StringToHash("BackJump");
    public static int slidingState = Animator.StringToHash("Sliding");
    public static int rightState = Animator.StringToHash("Right");
    public static int rightEndState = Animator.StringToHash("RightEnd");
    public static int failState = Animator.StringToHash("Fail");
    public static int clearState = Animator.StringToHash("Clear");
    public static int timeoutState = Animator.StringToHash("TimeOut");
    public static int successState = Animator.StringToHash("Success");
    public static int nameplateDieState = Animator.StringToHash("NameplateDie");
    public static int obstacleDieState = Animator.StringToHash("ObstacleDie");
    public static int stadingState = Animator.StringToHash("Standing");
    public static int stading1State = Animator.StringToHash("Standing1");
    public static int stading2State = Animator.StringToHash("Standing2");
    public static int paramJump = Animator.StringToHash("JumpParam");
    public static int paramRandomCancel = Animator.StringToHash("RandomCancle");
    public static int paramRandomIdle = Animator.StringToHash("RandomIdle");
    public static int paramSkill = Animator.StringToHash("SkillParam");
    public static int itemDamageState = Animator.StringToHash("ItemDamage");
    public static int dieState = Animator.StringToHash("TagDie");
    public static int jumpEndState = Animator.StringToHash("JumpEnd");

    private int m_JumpRandomIndex = 0;

    /// <summary>
    /// Handle of the running slide-end coroutine, kept so that a new slide or a skill can stop it.
    /// </summary>
    private Coroutine m_SlideTimer;

    public virtual void Init(Animator animator)
    {
        anim = animator;
        anim.speed = GameConnector.Instance.mParameters.AniSpeed_Run;
    }

    /// <summary>
    /// Compares only the current state on layer 0. It returns false when no animator has been set.
    /// </summary>
    public bool isState(int state)
    {
        if (anim == null)
            return false;
        if (anim.GetCurrentAnimatorStateInfo(0).shortNameHash == state)
            return true;
        return false;
    }

    public virtual void setSpeed(float speed)
    {
        if (anim == null)
            return;

        anim.speed = speed;
    }

    public virtual void Run()
    {
        IdleMotionReset();

        if(playerController != null)
        {
            if (playerController._isDie|| playerController.InStop)
                return;
        }
        anim.Play(runState);
    }

    public virtual void Right()
    {



        // Turning is ignored while the Jump state plays.
        if (anim.GetCurrentAnimatorStateInfo(0).shortNameHash == jumpState)
            return;

        anim.Play(rightState);
    }

    public virtual void Left()
    {

        if (anim.GetCurrentAnimatorStateInfo(0).shortNameHash == jumpState)
            return;

        anim.Play(leftState);
    }

    public virtual void Jump()
    {


        IdleMotionReset();
        // Jumping out of a slide restores both colliders at once, because the slide's timer would
        // otherwise restore them later.
        if (anim.GetCurrentAnimatorStateInfo(0).shortNameHash == slidingState)
        {
            anim.SetBool(slidingState, false);
            playerController.FrontCollider.localScale = playerController.FcDefaultScale;
            playerController.SideCollider.localScale = playerController.ScDefaultScale;
            playerController.bInSliding = false;
        }


        m_JumpRandomIndex = UnityEngine.Random.Range(0, 5);
        anim.SetBool(jumpState, true);
        anim.SetFloat(paramJump, 0);


    }
    public virtual void BackJump()
    {
        IdleMotionReset();
        if (anim.GetCurrentAnimatorStateInfo(0).shortNameHash == slidingState)
        {
            anim.SetBool(slidingState, false);
            playerController.FrontCollider.localScale = playerController.FcDefaultScale;
            playerController.SideCollider.localScale = playerController.ScDefaultScale;
            playerController.bInSliding = false;
        }
        anim.SetTrigger(backjumpState);
        anim.SetFloat(paramJump, 0f);


    }
    public virtual void JumpStep(float val)
    {
        anim.SetFloat(paramJump, val);
    }
    /// <summary>
    /// The JumpEnd trigger fires only when the jump bool was set, or for a back jump. The bool is
    /// cleared in both cases.
    /// </summary>
    public virtual void JumpEnd(bool backJump = false)
    {
        

        if (anim.GetBool(jumpState) || backJump)
        {
            anim.SetTrigger(jumpEndState);

        }

        anim.SetBool(jumpState, false);
    }

    /// <summary>
    /// Ramps the named float in steps of 0.05 per frame, from 0 to below 0.7, and then clears the
    /// jump bool.
    /// </summary>
    IEnumerator Jumping(string animname)
    {
        float val = 0f;
        while (val < 0.7f)
        {
            yield return new WaitForEndOfFrame();
            anim.SetFloat(animname, val);
            val += 0.05f;
        }
        yield return new WaitForEndOfFrame();
        anim.SetBool(jumpState, false);

    }

    public virtual void Sliding()
    {
        IdleMotionReset();
        if (m_SlideTimer != null)
            StopCoroutine(m_SlideTimer);

        playerController.FrontCollider.localScale = new Vector3(playerController.FcDefaultScale.x
            , playerController.FcDefaultScale.y / 2f
            , playerController.FcDefaultScale.z);

        playerController.SideCollider.localScale = new Vector3(playerController.ScDefaultScale.x
            , playerController.ScDefaultScale.y / 2f
            , playerController.ScDefaultScale.z);
        anim.SetBool(slidingState, true);
        playerController.bInSliding = true;

        // Slide length is 0.5 × (Game_Sliding_Dist + 12) / speed. For example, with a distance of
        // 8 and a speed of 20 it is 0.5 s. When the runner is at or below Speed_Hammer_Slow
        // outside INFINITY mode, Speed_normal is used instead. A slowed runner therefore does not
        // slide longer.
        if (GameConnector.Instance.mParameters.Speed_Hammer_Slow >= playerController.Speed && GameConnector.Instance.mStageInfo.MethdType != GALBENO.PACKET.eGAME_METHOD.INFINITY)
        {
            m_SlideTimer = StartCoroutine(AnimTimeEnd(slidingState, 0.5f * ((GameConnector.Instance.mParameters.Game_Sliding_Dist + 12f) / GameConnector.Instance.mParameters.Speed_normal)));
        }
        else
        {
            m_SlideTimer = StartCoroutine(AnimTimeEnd(slidingState, 0.5f * ((GameConnector.Instance.mParameters.Game_Sliding_Dist + 12f) / playerController.Speed)));
        }



    }

    public virtual void Damage()
    {
        IdleMotionReset();
        // The trigger is reset first, so a repeated hit restarts it.
        anim.ResetTrigger(damageState);
        anim.SetTrigger(damageState);
    }

    public virtual void Damage2()
    {
        IdleMotionReset();
        anim.ResetTrigger(damage2State);
        anim.SetTrigger(damage2State);
    }

    public virtual void ItemDamage()
    {
        IdleMotionReset();

        anim.SetTrigger(itemDamageState);
        anim.speed = 1.2f;
    }
    public void SetAniSpeed(float speed)
    {
        if (anim != null)
        {
            anim.speed = speed;
        }
    }

    /// <summary>
    /// The countdown restarts from Idle1Time whenever it drops below 0. A random idle variant is
    /// then set: 0 to 3 for the one object name checked, 0 or 1 otherwise. On other frames it
    /// writes -1.
    /// </summary>
    public virtual void IdleTime()
    {

        if (anim == null)
            return;


        IdleTimer -= Time.deltaTime;

        if (IdleTimer < 0)
        {

            if (anim.name == "Kim_01")
            {
                int random = UnityEngine.Random.Range(0, 4);
                anim.SetInteger(paramRandomIdle, random);
                anim.SetBool(paramRandomCancel, false);
                IdleTimer = Idle1Time;
            }
            else
            {
                int random = UnityEngine.Random.Range(0, 2);
                anim.SetInteger(paramRandomIdle, random);
                anim.SetBool(paramRandomCancel, false);
                IdleTimer = Idle1Time;
            }
        }
        else
        {
            anim.SetInteger(paramRandomIdle, -1);
            anim.SetBool(paramRandomCancel, false);
        }

    }
    /// <summary>
    /// Clears the action bools, sets the cancel flag and restarts the idle countdown, so idle
    /// variants wait a full Idle1Time after any action.
    /// </summary>
    public virtual void IdleMotionReset()
    {

        if (anim == null)
            return;

        if (anim.GetBool(jumpState))
            anim.SetBool(jumpState, false);
        if (anim.GetBool(slidingState))
            anim.SetBool(slidingState, false);
        if (anim.GetBool(dashState))
            anim.SetBool(dashState, false);
        if (anim.GetBool(itemDamageState))
            anim.SetBool(itemDamageState, false);

        anim.SetBool(paramRandomCancel, true);
        IdleTimer = Idle1Time;

    }

    public virtual void Attack()
    {
        if (anim == null)
            return;

        IdleMotionReset();

        anim.Play(attackState);
    }

    public virtual void Dodge()
    {
        if (anim == null)
            return;

        IdleMotionReset();

        anim.SetTrigger(dodgeState);
    }

    public virtual void NameplateDie()
    {
        if (anim == null)
            return;

        IdleMotionReset();

        anim.SetTrigger(nameplateDieState);
    }

    public virtual void ObstacleDie()
    {

        IdleMotionReset();
        anim.SetTrigger(obstacleDieState);

    }

    public virtual void Success()
    {
        IdleMotionReset();
        anim.SetTrigger(successState);
    }

    /// <summary>
    /// Also clears the run bool, which IdleMotionReset does not touch.
    /// </summary>
    public virtual void TimeOut()
    {
        if (anim.GetBool(runState))
            anim.SetBool(runState, false);
        if (anim.GetBool(slidingState))
            anim.SetBool(slidingState, false);
        if (anim.GetBool(dashState))
            anim.SetBool(dashState, false);
        if (anim.GetBool(itemDamageState))
            anim.SetBool(itemDamageState, false);

        IdleMotionReset();
        anim.SetTrigger(timeoutState);
    }

    public virtual void Clear()
    {
        IdleMotionReset();
        anim.SetTrigger(clearState);
    }
    public virtual void Fail()
    {
        IdleMotionReset();
        anim.SetTrigger(failState);
    }
    public virtual void Die()
    {

        IdleMotionReset();
        anim.SetTrigger(dieState);
    }

    public virtual void Skill()
    {

        // Outside Run, the bool whose hash matches the current state is cleared, so that state
        // does not resume after the skill.
        if (anim.GetCurrentAnimatorStateInfo(0).shortNameHash != runState)
        {
            if (anim.GetBool(anim.GetCurrentAnimatorStateInfo(0).shortNameHash))
            {
                anim.SetBool(anim.GetCurrentAnimatorStateInfo(0).shortNameHash, false);
            }

        }


        if (isState(slidingState))
        {
            // StopCoroutine by string does not stop AnimTimeEnd, because it was started with
            // StartCoroutine(IEnumerator). The stored handle is used to stop it instead.
            StopCoroutine("AnimTimeEnd");
            if (m_SlideTimer != null)
                StopCoroutine(m_SlideTimer);
            anim.SetBool(slidingState, false);
            playerController.bInSliding = false;
            playerController.FrontCollider.localScale = playerController.FcDefaultScale;
            playerController.SideCollider.localScale = playerController.ScDefaultScale;
        }



        IdleMotionReset();
        anim.SetTrigger(skillState);

    }

    /// <summary>
    /// Skill_start blends SkillParam to 0.5 and Skill_end blends it to 1, over duration seconds.
    /// </summary>
    public virtual void Skill_start(float duration)
    {
        StartCoroutine(I_Skill_progress(0.5f, duration));
    }

    public virtual void Skill_end(float duration)
    {
        StartCoroutine(I_Skill_progress(1f, duration));
    }

    /// <summary>
    /// Blends SkillParam from its current value toward to every frame until the duration ends, then writes to itself.
    /// </summary>
    IEnumerator I_Skill_progress(float to, float duration)
    {
        float _tm = 0f;
        float from = anim.GetFloat(paramSkill);

        // With a duration of 0, the first step gives Lerp a t of infinity, which it clamps, so the
        // value still lands on to.
        while (_tm <= duration)
        {
            _tm += Time.deltaTime;

            anim.SetFloat(paramSkill, Mathf.Lerp(from, to, _tm / duration));
            yield return null;
        }

        anim.SetFloat(paramSkill, to);

        yield return null;
    }


    public virtual void DashStart()
    {
        IdleMotionReset();
        anim.SetBool(dashState, true);
    }

    public virtual void DashStop()
    {
        IdleMotionReset();
        anim.SetBool(dashState, false);
    }

    /// <summary>
    /// A roll of 0 to 29 (30%) picks Standing1, 30 to 69 (40%) picks Standing2, and 70 to 99 (30%)
    /// picks the plain Standing state.
    /// </summary>
    public virtual void Standing()
    {
        int random = Random.Range(0, 100);

        if (random < 30)
            Standing1();
        else if (random < 70)
            Standing2();
        else
            anim.Play(stadingState);
    }

    public virtual void Standing1()
    {
        anim.Play(stading1State);
    }
    
    public virtual void Standing2()
    {
        anim.Play(stading2State);
    }

    public virtual void RunIdle_1()
    {
        anim.Play(runidle1State);
    }

    public virtual void RunIdle_2()
    {
        anim.Play(runidle2State);
    }
    

    /// <summary>
    /// After time seconds, clears the given bool. For a slide it also restores the colliders and
    /// the sliding flag.
    /// </summary>
    IEnumerator AnimTimeEnd(int animname, float time)
    {
        yield return new WaitForSeconds(time);
        anim.SetBool(animname, false);
        if(animname == slidingState)
        {
            playerController.FrontCollider.localScale = playerController.FcDefaultScale;
            playerController.SideCollider.localScale = playerController.ScDefaultScale;
            playerController.bInSliding = false;
        }
    }
}
