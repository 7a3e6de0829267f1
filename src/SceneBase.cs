/*
 * m_Awake names the scene object after m_Scene and stores it in the scene manager's list at that
 * value's index, so subclasses must set m_Scene first.
 */
using UnityEngine;

public class SceneBase : MonoBehaviour
{
    protected SceneMgr sceneManager;
    // 현재 씬이 어떤씬인지 정의되어 있다.
    public eScene m_Scene;

    public void m_Awake()
    {
        if (sceneManager == null)
        {
            sceneManager = SingleObject<SceneMgr>.instance;
        }

        this.name = m_Scene.ToString();
        GameObject go = this.gameObject;
        sceneManager.SceneList[(int)(m_Scene)] = go;
    }

     void OnDestroy()
     {
         sceneManager = null;
     }
}
