/*
 * Loads GUI prefabs from Resources and instantiates them through one lazily created singleton
 * component reached via Inst. Callers pass an eScene to get a scene's panel spawner or an ePopup
 * to get a popup, and each enum maps to a fixed Resources path. InstantiateFromPath turns a path
 * into a live object, strips its clone suffix and attaches a GUIRootListener. Despite its name,
 * CreatePanelIfAbsent instantiates a new spawner on every call.
 */
using UnityEngine;
using UniExtensions;

public class GUISpawnFactory : MonoBehaviour {

	/// <summary>
	/// Unity's overloaded == makes a destroyed component compare equal to null, so Inst then
	/// creates a replacement.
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

		// Scenes with no case, such as Setting3D or None, get the Title3D spawner.
		default:
			path = "_Prefabs/GUIPanels/Title3D/Title3DGuiPanelSpawner";
			break;
		}

		GameObject panel = InstantiateFromPath( path );
		return panel;
	}

	//============================================================

	public GameObject GetPopupPanel(ePopup popup) {

		GUIPanel panel;
		GameObject gameobject = null;

		// ePopup values without a case, such as ErrorPanel, match nothing, so gameobject keeps its
		// null start value and the method returns null.
		switch (popup) {

		case ePopup.PopupPanel:
			// Each case fetches its panel-specific component into a GUIPanel variable and sets the
			// object name explicitly; a prefab lacking that component makes panel null and the
			// rename fails.
			panel = InstantiateFromPath ( "_Prefabs/GUIPopupPanels/PopupPanel" ).GetComponent<PopupPanel>();
			panel.name = "PopupPanel";
			gameobject = panel.gameObject;
			break;

		case ePopup.NotifyPanel:
			panel = InstantiateFromPath ( "_Prefabs/GUIPopupPanels/NotifyPanel" ).GetComponent<NotifyPanel>();
			panel.name = "NotifyPanel";
			gameobject = panel.gameObject;
			break;


		case ePopup.YesNoPanel:
			panel = InstantiateFromPath ( "_Prefabs/GUIPopupPanels/YesNoPanel" ).GetComponent<YesNoPanel>();
			panel.name = "YesNoPanel";
			gameobject = panel.gameObject;
			break;

		case ePopup.ItemGetPanel:
			panel = InstantiateFromPath ( "_Prefabs/GUIPopupPanels/ItemGetPanel" ).GetComponent<ItemGetPanel>();
			panel.name = "ItemGetPanel";
			gameobject = panel.gameObject;
			break;
		}

		return gameobject;
	}
	
	//============================================================
	
	public GameObject InstantiateFromPath(string path) {
		// The path must name a GameObject prefab under a Resources folder; if nothing loads,
		// Instantiate throws, and if the asset is another type, go is null and the next line
		// throws.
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
