/*
 * Buff that adds _BuffValue to the owner's HP or Attack on enter, chosen by _PropID, and subtracts
 * the same amount on exit; other ids change nothing.
 */
using UnityEngine;
using BaseInfoData;

public class RMSkill_PropertyEnchanter : RMSkill
{
    public int _PropID;
    public float _BuffValue;

    protected override void onEnter()
    {
       
        if (_PropID == ( int)eCBTEnumProperty.CBTEnumProperty_HP)
        {
            _Owner.Prop.HP += _BuffValue;
        }
        else if (_PropID == (int)eCBTEnumProperty.CBTEnumProperty_AD)
        {
            _Owner.Prop.Attack += _BuffValue;
        }
    }

    /// <summary>
    /// Undoes onEnter only if _PropID and _BuffValue are unchanged since then.
    /// </summary>
    protected override void onExit()
    {
      
        if (_PropID == (int)eCBTEnumProperty.CBTEnumProperty_HP)
        {
            _Owner.Prop.HP -= _BuffValue;
        }
        else if (_PropID == (int)eCBTEnumProperty.CBTEnumProperty_AD)
        {
            _Owner.Prop.Attack -= _BuffValue;
        }
    }

    protected override void onUpdate()
    {
       
    }
}
