/*
 * Stores a target PlayerController; Start and Update bodies are empty.
 */
using UnityEngine;


/// <summary>
/// 
/// 추적!
/// 
/// </summary>
public class RMSkill_Chasing : MonoBehaviour {
    public PlayerController _Tartget;

    void Start()
    {
       
    }


    void Update()
    {
       
   
    }

}
