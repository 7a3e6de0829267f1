/*
 * Holds an elapsed battle time as minutes and seconds, both starting at zero.
 */
using UnityEngine;

public class BattleElapsedTime
{
      public int m_Minute;
      public int m_Second;

      public BattleElapsedTime() 
      {
            m_Minute = 0;
            m_Second = 0;

      }
}
