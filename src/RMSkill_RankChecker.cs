/*
 * An RMSkill whose enter, exit and update hooks are all empty.
 */
using UnityEngine;
using BaseInfoData;

public class RMSkill_RankChecker : RMSkill {
    protected override void onEnter()
    {
       
    }

    protected override void onExit()
    {
    }

    protected override void onUpdate()
    {
    }
}
