using UnityEngine;
using System.Collections;

public abstract class DWOptionState : State<DWOption> {
    
    
    //while exiting control
    //fade out bgm
    public IEnumerator StateExit() {
        // Runs Exit on the owner and waits until that coroutine finishes.
        yield return owner.StartCoroutine(Exit());
    }
    
    abstract public IEnumerator Exit();
}
