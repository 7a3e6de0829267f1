/*
 * Runs a timed, hit-absorbing shield around the owner. onEnter builds a looping effect.
 * FixedUpdate counts down m_Life and, when it runs out, calls onExit and destroys this object.
 * onShieldDamaged and onShieldDamaged2 drain _shieldHP. When the HP reaches zero, or on exit, the
 * looping effect is swapped for a second effect. That second effect plays without looping and is
 * destroyed after 2.5 seconds.
 */
using UnityEngine;
using System.Collections;

public class RMSkill_JH_A : RMSkill {

    [HideInInspector]
    public float _shieldHP = 20.0f;
    [HideInInspector]
    public float _shieldHPMax = 20.0f;

    private ParticleSystem _prtlSys;

    /// <summary>
    /// Lifetime in seconds. With a fixed step of 0.02, it lasts 500 FixedUpdate calls.
    /// </summary>
    private float m_Life = 10.0f;
	
	public RMSkill_JH_A() {
	}
	
	private void Awake() {
		_strEffect = "Effect/effect_protect_01";
		_fSkillOffsetY = 1.2f;
	}
	
	private void Start() {

	}
	
	private void FixedUpdate() {

        // Uses the fixed step, so the lifetime follows physics time rather than frame rate.
        m_Life -= Time.fixedDeltaTime;
        if (m_Life < 0.0f) {
            onExit();
            Destroy( this.gameObject );
        }
	}
	
	protected override void onEnter() {
		_Owner.animator.Skill();
        createEffect( _strEffect );
    }

    /// <summary>
    /// Creates the effect only when none is held, then sets looping on its first child particle
    /// system. For the break swap, callers must clear _Eff_skill first so a new effect is built.
    /// </summary>
    private void createEffect( string strEffect ) {
        if ( _Eff_skill == null )
        {
            _Eff_skill = Instantiate( ResourceLoader.Instance.LoadObjectFromResources( strEffect ) ) as GameObject;
            _Eff_skill.transform.parent = _Owner.gameObject.transform;
            _Eff_skill.transform.localPosition = new Vector3( 0.0f, _fSkillOffsetY, 0.0f );
            _Eff_skill.transform.eulerAngles = new Vector3( _Owner.CharactorRot.localEulerAngles.x, 
                                                            _Owner.CharactorRot.localEulerAngles.y,
                                                            _Owner.CharactorRot.localEulerAngles.z );
        }

        // Runs even when an effect already existed, so _prtlSys always refers to the currently
        // held effect.
        _prtlSys = _Eff_skill.GetComponentInChildren<ParticleSystem>();
        if ( _prtlSys ) {
            _prtlSys.loop = true;
        }
    }
	
	protected override void onExit() {
		if ( _Eff_skill != null ) {
            // Destroys the effect at once so the null check in createEffect passes in the same
            // call. With a deferred destroy, the old effect would still compare as non-null and no
            // break effect would be built.
            DestroyImmediate( _Eff_skill );
            createEffect( "Effect/effect_protect_02" );
            // Turns looping off so the break effect plays once; it is removed 2.5 seconds later.
            if ( _prtlSys ) {
                _prtlSys.loop = false;
            }
            Destroy( _Eff_skill, 2.5f );
        }
	}
	
	protected override void onUpdate() {

	}

    /// <summary>
    /// Returns true when the hit was absorbed. It returns false for a null item, for an already
    /// broken shield, and for the hit that breaks it. For example, with 20 HP, a 5-damage hit
    /// leaves 15 and returns true; a later 15-damage hit reaches 0, recurses and returns false,
    /// even though that item was still knocked away.
    /// </summary>
    public bool onShieldDamaged(RMItem item, float damage) {

        if ( item == null ) {
            return false;
        }

        // A broken shield swaps in the break effect if the looping one is still held, and absorbs
        // nothing.
        if ( _shieldHP <= 0.0f ) {
            if ( _Eff_skill != null ) {
                DestroyImmediate( _Eff_skill );
                createEffect( "Effect/effect_protect_02" );
                if ( _prtlSys ) {
                    _prtlSys.loop = false;
                }
                Destroy( _Eff_skill, 2.5f );
            }
            return false;
        }

        item._Type = RMItem.EType.BrowAway;

        RMItem_Obstacle objStatue = item as RMItem_Obstacle;
        // Only obstacles are launched. The Rigidbody is added on demand, and an impulse of 10
        // along the owner's forward x/z plus 10 upward is applied, along with a spin.
        if ( objStatue ) {
			Rigidbody rigid = objStatue._rootBody.GetComponent<Rigidbody>();
			if ( rigid == null ){
				rigid = objStatue._rootBody.AddComponent<Rigidbody>();
			}
			if ( rigid ){
				item._Type = RMItem.EType.BrowAway;
				rigid.mass = 1.0f;
				rigid.AddForce( _Owner.Forward.x * 10.0f, 10.0f, _Owner.Forward.z * 10.0f, ForceMode.Impulse);
				rigid.AddTorque( new Vector3( 1, 1, 1 ), ForceMode.Impulse );
			}
        }
        _shieldHP -= damage;
        if ( _shieldHP <= 0.0f ) {
            // The recursive call with zero damage lands in the broken branch above, which shows
            // the break effect and returns false.
            return onShieldDamaged( item, 0.0f );
        }

        return true;
    }
    /// <summary>
    /// Like onShieldDamaged, but with no item to launch. The default damage of float.MaxValue
    /// drains any positive HP in one call and breaks the shield.
    /// </summary>
    public bool onShieldDamaged2(float damage = float.MaxValue) {

        if ( _shieldHP <= 0.0f ) {
            if ( _Eff_skill != null ) {
                Destroy( _Eff_skill );
                createEffect( "Effect/effect_protect_02" );
                if ( _prtlSys ) {
                    _prtlSys.loop = false;
                }
                Destroy( _Eff_skill, 2.5f );
            }
            return false;
        }

        _shieldHP -= damage;
        if ( _shieldHP <= 0.0f ) {
            return onShieldDamaged2( 0.0f );
        }

        return true;
    }

    private IEnumerator IColorchanger() {
        _prtlSys.startColor = new Color(33f, 82f, 73f);
        yield return new WaitForSeconds(0.7f);
        _prtlSys.startColor = new Color(94f,161f,144f);

        yield return null;
    }
}
