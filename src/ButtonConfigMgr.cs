/*
 * Lets the player rearrange four action buttons by dragging them between slot objects, and saves
 * the chosen slots. On wake and on each enable it reads slot indices from EncryptedPlayerPrefs,
 * falling back to fixed defaults. It then parents each button under its slot and calls
 * InitButtonPos. InitButtonPos gives each slot's parent a UIDragDropContainer aimed at that slot,
 * then removes it from slots that hold a button. OK rescans the hierarchy and stores the indices.
 * It then returns to the previous scene or, on a first-time setup, sends a start request and moves
 * on.
 */
using UnityEngine;
using System;
using SimpleJSON;
using GameResource;
using WebCommon;

public class ButtonConfigMgr : SceneBase {

	public static ButtonConfigMgr instance = null;

	public GameObject DragDropRoot;

	/// <summary>
	/// Indices into this array are what gets stored under the ...ButtonPos keys.
	/// </summary>
	public GameObject[] BtnPos;

	public GameObject BackJumpButton;
	public GameObject DashButton;
	public GameObject ItemButton;
	public GameObject AttackButton;

	public GameObject CancelButton;
	public GameObject OKButton;

	/// <summary>
	/// Filled by InitButtonPos from the current hierarchy, not from the prefs.
	/// </summary>
	private int BackJumpBtnPos;
	private int DashBtnPos;
	private int ItemBtnPos;
	private int AttackBtnPos;

	/// <summary>
	/// OK sits at x=150 when Cancel is also shown, and at x=0 (CenterPos) when Cancel is hidden.
	/// </summary>
	private Vector3 OriPos = new Vector3(150f, 210f, 0f);
	private Vector3 CenterPos = new Vector3(0f, 210f, 0f);

	private void Awake() {
		instance = this;
		
		m_Scene = eScene.Config3D;
		m_Awake();


		if(SingleObject<SceneMgr>.instance.isFirstSetting && SingleObject<SceneMgr>.instance.BeforeScene.Equals(eScene.InGame)) {
			CancelButton.SetActive(false);
			OKButton.transform.localPosition = CenterPos;
		}
		else {
			CancelButton.SetActive(true);
			OKButton.transform.localPosition = OriPos;
		}

		// A stored value is used directly as a BtnPos index; with no key the defaults are slots 4,
		// 5, 7 and 8 for BackJump, Dash, Item and Attack.
		if (EncryptedPlayerPrefs.HasKey("BackJumpButtonPos"))
			BackJumpButton.transform.parent = BtnPos [EncryptedPlayerPrefs.GetInt ("BackJumpButtonPos")].transform;
		else
			BackJumpButton.transform.parent = BtnPos [4].transform;
			
		// Setting parent keeps the world position, so zeroing localPosition is what snaps the
		// button onto its slot.
		BackJumpButton.transform.localPosition = Vector3.zero;

		if (EncryptedPlayerPrefs.HasKey("DashButtonPos"))
			DashButton.transform.parent = BtnPos [EncryptedPlayerPrefs.GetInt ("DashButtonPos")].transform;
		else
			DashButton.transform.parent = BtnPos [5].transform;
		
		DashButton.transform.localPosition = Vector3.zero;

		if (EncryptedPlayerPrefs.HasKey("ItemButtonPos"))
			ItemButton.transform.parent = BtnPos [EncryptedPlayerPrefs.GetInt ("ItemButtonPos")].transform;
		else
			ItemButton.transform.parent = BtnPos [7].transform;
		
		ItemButton.transform.localPosition = Vector3.zero;

		if (EncryptedPlayerPrefs.HasKey("AttackButtonPos"))
			AttackButton.transform.parent = BtnPos [EncryptedPlayerPrefs.GetInt ("AttackButtonPos")].transform;
		else
			AttackButton.transform.parent = BtnPos [8].transform;
		
		AttackButton.transform.localPosition = Vector3.zero;

		// Must run after all four buttons are parented, because it finds them by searching the
		// slots' children.
		InitButtonPos();
	}
		
	/// <summary>
	/// Re-applies the saved layout each time the object is enabled; on first activation Unity runs
	/// Awake and then OnEnable, so it happens twice.
	/// </summary>
	void OnEnable() {
		if (EncryptedPlayerPrefs.HasKey("BackJumpButtonPos"))
			BackJumpButton.transform.parent = BtnPos [EncryptedPlayerPrefs.GetInt ("BackJumpButtonPos")].transform;
		else
			BackJumpButton.transform.parent = BtnPos [4].transform;
			
		BackJumpButton.transform.localPosition = Vector3.zero;

		if (EncryptedPlayerPrefs.HasKey("DashButtonPos"))
			DashButton.transform.parent = BtnPos [EncryptedPlayerPrefs.GetInt ("DashButtonPos")].transform;
		else
			DashButton.transform.parent = BtnPos [5].transform;
		
		DashButton.transform.localPosition = Vector3.zero;

		if (EncryptedPlayerPrefs.HasKey("ItemButtonPos"))
			ItemButton.transform.parent = BtnPos [EncryptedPlayerPrefs.GetInt ("ItemButtonPos")].transform;
		else
			ItemButton.transform.parent = BtnPos [7].transform;
		
		ItemButton.transform.localPosition = Vector3.zero;

		if (EncryptedPlayerPrefs.HasKey("AttackButtonPos"))
			AttackButton.transform.parent = BtnPos [EncryptedPlayerPrefs.GetInt ("AttackButtonPos")].transform;
		else
			AttackButton.transform.parent = BtnPos [8].transform;
		
		AttackButton.transform.localPosition = Vector3.zero;

		InitButtonPos();
	}

	public void InitButtonPos() {
		for (int i = 0; i < BtnPos.Length; i++) {
			// The container goes on the slot's parent, with reparentTarget pointing at the slot,
			// so a dropped button ends up as that slot's child.
			UIDragDropContainer script = BtnPos [i].transform.parent.GetComponent<UIDragDropContainer> ();

			if (script == null) {
				BtnPos [i].transform.parent.gameObject.AddComponent<UIDragDropContainer> ();
				BtnPos [i].transform.parent.gameObject.GetComponent<UIDragDropContainer>().reparentTarget = BtnPos [i].transform;
			}
		}

		// If several slots hold a BackJump child, the last index wins; if none do, BackJumpBtnPos
		// keeps its old value, 0 on first use.
		for (int i = 0; i < BtnPos.Length; i++) {
			if (BtnPos [i].transform.Find ("BackJump") != null)
				BackJumpBtnPos = i;
		}

		// Destroy takes effect at the end of the frame; it stops an occupied slot from taking
		// drops, and a later call re-adds containers to slots that were vacated.
		Destroy (BtnPos [BackJumpBtnPos].transform.parent.GetComponent<UIDragDropContainer>());

		for (int i = 0; i < BtnPos.Length; i++) {
			if (BtnPos [i].transform.Find ("Dash") != null)
				DashBtnPos = i;
		}

		Destroy (BtnPos [DashBtnPos].transform.parent.GetComponent<UIDragDropContainer>());

		for (int i = 0; i < BtnPos.Length; i++) {
			if (BtnPos [i].transform.Find ("Item") != null)
				ItemBtnPos = i;
		}

		Destroy (BtnPos [ItemBtnPos].transform.parent.GetComponent<UIDragDropContainer>());

		for (int i = 0; i < BtnPos.Length; i++) {
			if (BtnPos [i].transform.Find ("Attack") != null)
				AttackBtnPos = i;
		}

		Destroy (BtnPos [AttackBtnPos].transform.parent.GetComponent<UIDragDropContainer>());
	}

	/// <summary>
	/// Writes nothing to EncryptedPlayerPrefs, so the next Awake or OnEnable restores the last
	/// saved layout.
	/// </summary>
	public void OnClickCancle() {
		SoundPlayer.Instance.PlaySound("ui_button_effect_01", 1f, this.transform.position, 0f);

		SingleObject<SceneMgr>.instance.OnSceneChangeCallBack (SingleObject<SceneMgr>.instance.BeforeScene);
	}

	public void OnClickOK() {
		// The rescan comes first so the saved indices match where the buttons were dropped, not
		// the values from the previous call.
		InitButtonPos ();
		EncryptedPlayerPrefs.SetInt ("BackJumpButtonPos", BackJumpBtnPos);
		EncryptedPlayerPrefs.SetInt ("DashButtonPos", DashBtnPos);
		EncryptedPlayerPrefs.SetInt ("ItemButtonPos", ItemBtnPos);
		EncryptedPlayerPrefs.SetInt ("AttackButtonPos", AttackBtnPos);

		// FirstUser is set to 1 on every OK, whether or not this was the first setup.
		EncryptedPlayerPrefs.SetInt ("FirstUser", 1);

		// The flag is cleared before the request is sent, so a second OK press takes the else
		// branch.
		if(SingleObject<SceneMgr>.instance.isFirstSetting) {
			SingleObject<SceneMgr>.instance.isFirstSetting = false;
			SoundPlayer.Instance.PlaySound("ui_button_effect_06", 1f, this.transform.position, 0f);

			// Mission mode sends TutorialMgr's deck, items, mission id and theme id, then
			// continues in MissionStartProcess; other game types send character, costume, items
			// and theme id, then go straight to Loading3D.
			if (GameConnector.Instance.GameInfo.GameType.Equals (eGameType.MissionMode)) {
				LoadingCircle.instance.Show ();
	
				NetManager.Instance.netproto.MissionStartReq (SingleObject<TutorialMgr>.instance.mydeck, SingleObject<TutorialMgr>.instance.useitems, SingleObject<TutorialMgr>.instance.missionid, SingleObject<TutorialMgr>.instance.MissionThemeId, () => {
					MissionStartProcess();
				});				
			} else {
				LoadingCircle.instance.Show ();
				NetManager.Instance.netproto.UnlimitStartReq (SingleObject<TutorialMgr>.instance.CharacterIndex, SingleObject<TutorialMgr>.instance.CostumeIndex, SingleObject<TutorialMgr>.instance.UserItemList, SingleObject<TutorialMgr>.instance.InfinityThemeId, () => {
					SingleObject<SceneMgr>.instance.OnSceneChangeCallBack (eScene.Loading3D);
				});
			}
		}
		else {
			SoundPlayer.Instance.PlaySound("ui_button_effect_01", 1f, this.transform.position, 0f);

			SingleObject<SceneMgr>.instance.OnSceneChangeCallBack (SingleObject<SceneMgr>.instance.BeforeScene);
		}
	}
	
	/// <summary>
	/// Requires NPCList to hold at least two entries; the first two become NPC1 and NPC2 before the
	/// scene switches to matching.
	/// </summary>
	public void MissionStartProcess() {
		GameConnector.Instance.MissionRunUserInfo.NPC1 = UserData.instance.NPCList[0];
		GameConnector.Instance.MissionRunUserInfo.NPC2 = UserData.instance.NPCList[1];

		SingleObject<SceneMgr>.instance.OnSceneChangeCallBack (eScene.Matching3D);
	}
}
