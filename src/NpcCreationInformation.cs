/*
 * Pairs an integer index with a position for creating an NPC.
 */
using UnityEngine;

public class NpcCreationInformation
{
      public int index;
      public Vector3 pos;
}
