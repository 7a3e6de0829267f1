using UnityEngine;

/// <summary>
/// The popup panels that GUISpawnFactory.GetPopupPanel makes from their prefabs.
/// </summary>
public enum ePopup
{
	PopupPanel = 0,
	NotifyPanel = 1,
	YesNoPanel = 2,
	ItemGetPanel = 3,
	ErrorPanel = 4
}

/// <summary>
/// The root component of a GUI panel prefab.
/// </summary>
public class GUIPanel : MonoBehaviour
{
}

/// <summary>
/// Marks an object that GUISpawnFactory made as the root of a GUI panel.
/// </summary>
public class GUIRootListener : MonoBehaviour
{
}
