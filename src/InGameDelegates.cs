/*
 * Static hooks that let other code supply the target-check and lock-on tests, each given a
 * direction, a distance, an NPC reference and an index.
 */
using UnityEngine;

public class InGameDelegates
{
      /// <summary>
      /// The NPC is passed by ref, so a handler can replace the caller's reference.
      /// </summary>
      public delegate bool onCheckTargetCondition(Vector3 v_dir, float f_dist, ref NPCController o_npc, int npc_index);

      public static onCheckTargetCondition OnCheckTargetCondition;


      public delegate bool onLockTargetCondition(Vector3 v_dir, float f_dist, ref NPCController o_npc, int npc_index);

      public static onLockTargetCondition OnLockTargetCondition;
}
