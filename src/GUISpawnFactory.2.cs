/*
 * Loads GUI prefabs from Resources and instantiates them through one lazily created singleton
 * component reached via Inst. Callers pass an eScene to get a scene's panel spawner or an ePopup
 * to get a popup. Each enum maps to a fixed Resources path, and unmatched values fall back to a
 * default prefab. Every path then goes through InstantiateFromPath, so every result has its clone
 * suffix stripped and a GUIRootListener attached. Despite its name, CreatePanelIfAbsent
 * instantiates a new spawner on every call.
 */
using UnityEngine;
using UniExtensions;

public class GUISpawnFactory : MonoBehaviour {

	/// <summary>
	/// Unity's overloaded == makes a destroyed component compare equal to null, so Inst builds a
	/// fresh one after destruction.
	/// </summary>
	private static GUISpawnFactory instance;

	public static GUISpawnFactory Inst {
		get {
			if (instance == null) {
				GameObject singleton = new GameObject ();
				instance = singleton.AddComponent<GUISpawnFactory> ();
				// Precondition: a scene object named -GUIAnimation- must exist, or Find returns
				// null and reading its transform throws.
				singleton.transform.parent = GameObject.Find ("-GUIAnimation-").transform;
				singleton.name = "--GUISpawnFactory--";
			}
			return instance;
		}
	}



	//============================================================

	//팝업 패널
	#region +++++ Panel +++++

	public GameObject CreatePanelIfAbsent(eScene _scene)
	{
		string path;

		//씬별 팝업을 체크한다
		//기본 팝업

		switch (_scene) {

		case eScene.Title3D:
			path = "_Prefabs/GUIPanels/Title3D/Title3DGuiPanelSpawner";
			break;

		case eScene.Main3D:
			path = "_Prefabs/GUIPanels/MainPanel/Main3DGuiPanelSpawner";
			break;

		case eScene.InGame:
			path = "_Prefabs/GUIPanels/InGame/InGameGuiPanelSpawner";
			break;

		case eScene.Member3D:
			path = "_Prefabs/GUIPanels/MemberPanel/Member3DGuiPanelSpawner";
			break;

		case eScene.Matching3D:
			path = "_Prefabs/GUIPanels/MatchingPanel/Matching3DGuiPanelSpawner";
			break;

		case eScene.Shop3D:
			path = "_Prefabs/GUIPanels/ShopPanel/Shop3DGuiPanelSpawner";
			break;

		case eScene.Loading3D:
			path = "_Prefabs/GUIPanels/LoadingPanel/Loading3DGuiPanelSpawner";
			break;

		// Scenes with no case of their own, such as Config3D, Ranking3D or None, get the Title3D
		// spawner.
		default:
			path = "_Prefabs/GUIPanels/Title3D/Title3DGuiPanelSpawner";
			break;
		}

		GameObject panel = InstantiateFromPath( path );
		return panel;
	}

	//============================================================

	public GameObject GetPopupPanel(ePopup popup) {

        string path;
		switch (popup) {
        case ePopup.PopupPanel:
          path = "_Prefabs/GUIPopupPanels/PopupPanel1";
          break;
        case ePopup.NotifyPanel:
          path = "_Prefabs/GUIPopupPanels/NotifyPanel";
          break;
        case ePopup.YesNoPanel:
          path = "_Prefabs/GUIPopupPanels/YesNoPanel";
          break;
        case ePopup.ItemGetPanel:
          path = "_Prefabs/GUIPopupPanels/ItemGetPanel";
          break;
        case ePopup.ErrorPanel:
          path = "_Prefabs/GUIPopupPanels/ErrorPanel";
          break;
        default:
          path = "_Prefabs/GUIPopupPanels/PopupPanel1";
          break;
		}
		GUIPanel panel;
		GameObject gameobject;

		// If the prefab has no GUIPanel component, GetComponent gives null and the next line
		// fails.
		panel = InstantiateFromPath (path).GetComponent<GUIPanel>();
		panel.name = panel.name.Replace("(Clone)", "");
		gameobject = panel.gameObject;

		return gameobject;
	}
	
	//============================================================
	
	public GameObject InstantiateFromPath(string path) {
		// The path must name a GameObject prefab under a Resources folder; if nothing loads,
		// Instantiate throws, and if the asset is another type, the as-cast yields null and the
		// following line throws.
		GameObject go = Instantiate ( Resources.Load(path) ) as GameObject;
		go.name = go.name.Replace("(Clone)", "" );
		go.AddComponent<GUIRootListener>();
		go.transform.Identity();
		Debug.Log(go.name);
		return go;
	}

	#endregion

	//============================================================


}
