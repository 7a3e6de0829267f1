/*
 * Magnet skill: onEnter sets the owner's GETITEM_COIN status, plays the skill animation and spawns
 * the EFX_Magnet effect under the character base. While active, a trigger sphere with radius
 * Game_Magnet_Range on this object gives each coin that enters a Flyable whose _Owner is this
 * object. onExit clears the flag and destroys the sphere, the rigidbody and the effect.
 */
using UnityEngine;

public class RMSkill_GR_A : RMSkill {
    const float _radius = 10f;
    SphereCollider _range;
    Rigidbody _rigidbody;

    protected override void onEnter() {
        // 코인 흡수
        _Owner.CharacterStatus |= RunPlayer.EStatus.GETITEM_COIN;
        // 애니메이션
        _Owner.animator.Skill();

        // Effect
        if (_Eff_skill == null){
            // Only created when no effect exists yet, so a repeated onEnter does not stack
            // effects.
            _Eff_skill = Instantiate(ResourceLoader.Instance.LoadObjectFromResources(_strEffect)) as GameObject;
            _Eff_skill.transform.parent = _Owner.characterBaseData.transform;
            _Eff_skill.transform.localPosition = Vector3.zero;
            _Eff_skill.transform.localEulerAngles = Vector3.zero;
            _Eff_skill.SetActive(true);
        }
    }

    protected override void onExit() {
        _Owner.CharacterStatus &= ~RunPlayer.EStatus.GETITEM_COIN;
        // Removes the sphere and rigidbody found or added in Awake along with the effect.
        Destroy(_range);
        Destroy(_rigidbody);
        Destroy(_Eff_skill);
    }

    protected override void onUpdate() {
    }

    void Awake() {
        // Appends the effect name to whatever _strEffect already holds from RMSkill.
        _strEffect += "EFX_Magnet";
        _fSkillOffsetY = 2f;

        _range = gameObject.GetComponent<SphereCollider>();
        if(_range == null) {
            _range = gameObject.AddComponent<SphereCollider>();
            _range.radius = GameConnector.Instance.mParameters.Game_Magnet_Range;
            _range.isTrigger = true;
        }
        else {
            _range.radius = GameConnector.Instance.mParameters.Game_Magnet_Range;
        }

        _rigidbody = gameObject.GetComponent<Rigidbody>();
        if(_rigidbody == null) {
            // A rigidbody is needed for trigger events; gravity is off so the object does not
            // fall.
            _rigidbody = gameObject.AddComponent<Rigidbody>();
            _rigidbody.useGravity = false;
        }
       
        _range.transform.localPosition = Vector3.zero;
    }


    void OnTriggerEnter(Collider col) {
        DestroyAlon _item = col.gameObject.GetComponent<DestroyAlon>();
        // Only COIN items are pulled; an existing Flyable is reused rather than added twice.
        if(_item != null && _item._Type == ( int)DestroyType.COIN) {
            Flyable fly = _item.gameObject.GetComponent<Flyable>();
            if(fly == null) {
                fly = _item.gameObject.AddComponent<Flyable>();
            }
            fly._Owner = gameObject;
        }
    }

    void OnTriggerExit(Collider col) {
    }

    void OnTriggerStay(Collider col) {
    }
}
