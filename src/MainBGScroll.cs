/*
 * Turns a horizontal drag on the background into one page step on the parent's MainBGMgr. A flag
 * locks out further drags for 0.2 seconds so that one swipe gives one step.
 */
using UnityEngine;
using System.Collections;

public class MainBGScroll : MonoBehaviour {
    public bool isDrag;

    private void OnDrag(Vector2 delta)
    {
        // While the lock is set, drag events are ignored.
        if (!isDrag)
        {
            // Only a per-event movement above 8 units on x counts. Positive x calls gogogo(true),
            // negative x calls gogogo(false), and smaller moves do nothing.
            if (delta.x > 8f)
            {
                transform.parent.GetComponent<MainBGMgr>().gogogo(true);
                isDrag = true;
                StartCoroutine(DragInit());
            }
            else if (delta.x < -8f)
            {
                transform.parent.GetComponent<MainBGMgr>().gogogo(false);
                isDrag = true;
                StartCoroutine(DragInit());
            }
        }
    }

    private IEnumerator DragInit()
    {
        // The lock clears after 0.2 seconds, so the next swipe can register.
        yield return new WaitForSeconds(0.2f);

        isDrag = false;
    }
}
