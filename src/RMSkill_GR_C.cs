/*
 * Skill that plays the owner's skill animation and, on enter, spawns the EFX_Magnet effect under
 * the owner 2 units up, only if none exists; onExit destroys it.
 */
using UnityEngine;

public class RMSkill_GR_C : RMSkill {

    void Awake()
    {
        _strEffect += "EFX_Magnet";
        _fSkillOffsetY = 2f;
    }

    protected override void onEnter()
    {
        _Owner.animator.Skill();
        // Effect
        if (_Eff_skill == null)
        {
            _Eff_skill = Instantiate(ResourceLoader.Instance.LoadObjectFromResources(_strEffect)) as GameObject;
            _Eff_skill.transform.parent = _Owner.gameObject.transform;
            _Eff_skill.transform.localPosition = new Vector3(0, _fSkillOffsetY, 0);
            // Copies CharactorRot's local euler angles into the effect's world angles.
            _Eff_skill.transform.eulerAngles = new Vector3(_Owner.CharactorRot.localEulerAngles.x, _Owner.CharactorRot.localEulerAngles.y, _Owner.CharactorRot.localEulerAngles.z);
        }
    }

    protected override void onExit()
    {
        Destroy(_Eff_skill);
    }

    protected override void onUpdate()
    {
    }
}
