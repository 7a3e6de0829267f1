/*
 * Runs the shop scene. Start fills five grids from the store product metadata by product_kind, and
 * SetTap, started on each enable, selects the opening tab a frame later. BuyInApp passes a product
 * id to the platform activity, and RPointBuySuccess forwards the returned transaction to the
 * server. ShowConfirmPopup stores a product that ConfirmPopupBuyGold then buys. StartCostumeEffect
 * loads a costume result list; each OnClickOpen reveals one entry through StartOpenEffect, with
 * GachaCount as the shared cursor, until CloseGachaPopup resets the popup. OnGUI adds a
 * reward-video button whose ad type follows the InstanceItem tab.
 */
#pragma warning disable 1591
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Text;
using GALBENO.PACKET;

public class ShopMgr : SceneBase 
{
	/// <summary>
	/// Set in Awake to this object; being static, it points at the most recently awakened shop.
	/// </summary>
	public static ShopMgr instance = null;
	
	public UIToggle RCash;
	public GameObject RCashGrid;
	public UIToggle Gold;
	public GameObject GoldGrid;
	public UIToggle RShoe;
	public GameObject RShoesGrid;
	public UIToggle Package;
	public GameObject CostumeGrid;
	public UIToggle InstanceItem;
	public GameObject InstanceItemGrid;
	public GameObject ShopItem;
	public GameObject ShopCostumeItem;
	public GameObject InGameInstanceItem;
	
	
	public GameObject GachaPopup;
	public GameObject[] Boxes;
	public GameObject OKButton;
	public GameObject[] Box3D;
	public TweenPosition BoxModel;
	public BoxCollider OpenCollider;
	/// <summary>
	/// Number of gacha results revealed so far. StartCostumeEffect resets it, each StartOpenEffect
	/// raises it by one, and it is used as a one-based index into GachaCostumes.
	/// </summary>
	private int GachaCount = 0;
	public UISprite RSignSp;
	public UILabel OpenLbl;
	public GameObject Model;
	public TweenScale StarEffect;
	public TweenPosition GetText;
	public UISprite[] Star;
	
	private List<int> BuyCostumeList = new List<int>();
	
	private List<MTB_PRODUCT_MST> RCashProductList = new List<MTB_PRODUCT_MST>();
	private List<MTB_PRODUCT_MST> GoldProductList = new List<MTB_PRODUCT_MST>();
	private List<MTB_PRODUCT_MST> RShoesProductList = new List<MTB_PRODUCT_MST>();
	private List<MTB_PRODUCT_MST> CostumeProductList = new List<MTB_PRODUCT_MST>();
	private List<MTB_PRODUCT_MST> InstanceItemList = new List<MTB_PRODUCT_MST>();
	
	private List<AddCostumeInfo> GachaCostumes = new List<AddCostumeInfo>();
	/// <summary>
	/// Grade-up entries not yet revealed. StartOpenEffect removes one per grade-up reveal, so later
	/// reveals of the same costume count fewer pending steps.
	/// </summary>
	private List<AddCostumeInfo> GradeUpGachaCostumes = new List<AddCostumeInfo>();
	private int GradeUpCostumeCount = 0;
	private int RefundCostumeCount = 0;

	private MTB_PRODUCT_MST ProductInfo;
	private GameObject ProductGo;
	public GameObject ConfirmPopup;
	public UISprite ProductIconSp;
	public UILabel ProductNameLbl;
	public UILabel DesLbl;
	public UILabel RCashValueLbl;

	/// <summary>
	/// Registers the scene type and runs the base setup. It then makes sure a GoodsMgr object
	/// exists, instantiating the Goods prefab if none is found, because SetTap reads
	/// GoodsMgr.instance.
	/// </summary>
	private void Awake()
	{
		m_Scene = eScene.Shop3D;
		m_Awake();
		instance = this;
		goodsinstance = FindObjectOfType(typeof(GoodsMgr)) as GoodsMgr;
		if (!goodsinstance)
		{
			GameObject go = GameObject.Instantiate(Goods) as GameObject;
		}
	}
	
	private static GoodsMgr goodsinstance = null;
	public GameObject Goods;
	// Use this for initialization
	void Start () 
	{
		SetRCashItem();
		SetGoldItem();
		SetRShoesItem();
		SetCostumeItem();
		SetInstanceItem();
	}

	void OnEnable()
	{
		StartCoroutine(SetTap());
	}
	
	/// <summary>
	/// Draws the reward-video button only while ads are enabled, no loading circle shows, and
	/// s_patchTime is at least 2. The button is 85% of the screen wide and a tenth high, centred
	/// horizontally at six sevenths of the height. Screen.height * 6 / 7 is integer math, so on
	/// 1080x1920 the top edge is 1645 - 96 = 1549 and the left edge is 540 - 459 = 81.
	/// </summary>
	void OnGUI()
	{
        if( AdsSystem.Instance.enableFyber && !LoadingCircle.instance.isShow && AdsSystem.s_patchTime >= 2 )
        {
            float buttonWidth = Screen.width * 0.85f;
	        float buttonHeight = Screen.height / 10f;
            string country = EncryptedPlayerPrefs.GetString("country");

            // Any tab but InstanceItem offers the VIDEO_REWARD_REVIVAL ad; the InstanceItem tab
            // offers VIDEO_REWARD_REVIVAL_ITEM. Each has its own response handler.
            if ( InstanceItem.value == false)
            {
                if (AdsSystem.Instance.CheckEnableAdsCountry(ADS_Type.VIDEO_REWARD_REVIVAL, country))
                {
                    if (GUI.Button(new Rect(Screen.width / 2 - buttonWidth / 2, Screen.height * 6 / 7 - buttonHeight / 2, buttonWidth, buttonHeight), "Shop_Video"))
                    {
                        AdsSystem.Instance.PublishADS(ADS_Type.VIDEO_REWARD_REVIVAL, country, null, OnShopVideoCurrencyResponse);
                    }
                }
            }

            else
            {
                if (AdsSystem.Instance.CheckEnableAdsCountry(ADS_Type.VIDEO_REWARD_REVIVAL_ITEM, country))
                {
                    if (GUI.Button(new Rect(Screen.width / 2 - buttonWidth / 2, Screen.height * 6 / 7 - buttonHeight / 2, buttonWidth, buttonHeight), "ItemShop_Video"))
                    {
                        AdsSystem.Instance.PublishADS(ADS_Type.VIDEO_REWARD_REVIVAL_ITEM, country, null, OnItemShopVideoCurrencyResponse);
                    }
                }
            }
        }
	}

    /// <summary>
    /// Called back with the ad's transaction id and sid bytes. It claims the reward on the server,
    /// then requests the user data again once the reward request answers.
    /// </summary>
    public void OnShopVideoCurrencyResponse(string trans_id, byte[] sidByte)
    {
        NetManager.Instance.netproto.RequestAdsReward(trans_id, sidByte, false, delegate
        {
            Debug.Log("OnShopVideoCurrencyResponse Action");
            NetManager.Instance.netproto.GetUserDataReq(delegate { RMDebug.Log("OnShopVideoCurrencyResponse: Response");}); 
        });
    }
    /// <summary>
    /// Same sequence as OnShopVideoCurrencyResponse, for the item-shop ad; only the log text
    /// differs.
    /// </summary>
    public void OnItemShopVideoCurrencyResponse(string trans_id, byte[] sidByte)
    {
        NetManager.Instance.netproto.RequestAdsReward(trans_id, sidByte, false, delegate
        {
            Debug.Log("OnItemShopVideoCurrencyResponse Action");
            NetManager.Instance.netproto.GetUserDataReq(delegate { RMDebug.Log("OnItemShopVideoCurrencyResponse: Response"); });
        });
    }

	/// <summary>
	/// Resumes one frame after OnEnable, so this object's Start has already built the grids.
	/// </summary>
	public IEnumerator SetTap()
	{
		yield return null;
		
		// The isInstanceItem flag forces tab 4 and is cleared here, so it applies to one opening
		// only.
		if(SingleObject<SceneMgr>.instance.isInstanceItem)
		{
			GoodsMgr.instance.TapIdx = 4;
			SingleObject<SceneMgr>.instance.isInstanceItem = false;
		}
		
		// Each case sets both value and startsActive true on exactly one toggle. TapIdx 3, or any
		// other value, matches no case and leaves the toggles as they are, but the loading window
		// is still closed below.
		switch(GoodsMgr.instance.TapIdx)
		{
			case 0:
			RCash.value = true;
			Gold.value = false;
			RShoe.value = false;
			Package.value = false;
			InstanceItem.value = false;
			RCash.startsActive = true;
			Gold.startsActive = false;
			RShoe.startsActive = false;
			Package.startsActive = false;
			InstanceItem.startsActive = false;
			break;
			
			case 1:
			RCash.value = false;
			Gold.value = true;
			RShoe.value = false;
			Package.value = false;
			InstanceItem.value = false;
			RCash.startsActive = false;
			Gold.startsActive = true;
			RShoe.startsActive = false;
			Package.startsActive = false;
			InstanceItem.startsActive = false;
			break;
			
			case 2:
			RCash.value = false;
			Gold.value = false;
			RShoe.value = true;
			Package.value = false;
			InstanceItem.value = false;
			RCash.startsActive = false;
			Gold.startsActive = false;
			RShoe.startsActive = true;
			Package.startsActive = false;
			InstanceItem.startsActive = false;
			break;
			
			case 4:
			RCash.value = false;
			Gold.value = false;
			RShoe.value = false;
			Package.value = false;
			InstanceItem.value = true;
			RCash.startsActive = false;
			Gold.startsActive = false;
			RShoe.startsActive = false;
			Package.startsActive = false;
			InstanceItem.startsActive = true;
			break;
		}
		if(SingleObject<SceneMgr>.instance.GetLoadingWindow())
		{
			SingleObject<SceneMgr>.instance.SetLoadingWindow(false);
		}
	}

	/// <summary>
	/// Each product of kind 1 gets a ShopItem copy under RCashGrid. Its local transform is reset so
	/// it sits at the grid origin, it is named by product_idx, and it receives the product and its
	/// list position. Reposition then lays the copies out.
	/// </summary>
	public void SetRCashItem()
	{
		RCashProductList = MetaData.instance.mMetaStoreData.meta_product_list.FindAll(p => p.product_kind.Equals(1));
		for(int i=0;i<RCashProductList.Count;i++)
		{
			GameObject go = GameObject.Instantiate(ShopItem) as GameObject;
			go.transform.parent = RCashGrid.gameObject.transform;
			go.transform.localScale = new Vector3(1f, 1f, 1f);
			go.transform.localPosition = new Vector3(0f, 0f, 0f);
			go.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
			go.name = RCashProductList[i].product_idx.ToString();
			go.transform.GetComponent<ShopItemData>().SetShopItemData(RCashProductList[i], i);
		}
		RCashGrid.GetComponent<UIGrid>().Reposition();
	}
	
	/// <summary>
	/// Same build as SetRCashItem for product kind 0, under GoldGrid.
	/// </summary>
	public void SetGoldItem()
	{
		GoldProductList = MetaData.instance.mMetaStoreData.meta_product_list.FindAll(p => p.product_kind.Equals(0));
		for(int i=0;i<GoldProductList.Count;i++)
		{
			GameObject go = GameObject.Instantiate(ShopItem) as GameObject;
			go.transform.parent = GoldGrid.gameObject.transform;
			go.transform.localScale = new Vector3(1f, 1f, 1f);
			go.transform.localPosition = new Vector3(0f, 0f, 0f);
			go.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
			go.name = GoldProductList[i].product_idx.ToString();
			go.transform.GetComponent<ShopItemData>().SetShopItemData(GoldProductList[i], i);
		}
	}
	
	/// <summary>
	/// Same build for products whose kind equals ShopTypeLBL.Item, under RShoesGrid.
	/// </summary>
	public void SetRShoesItem()
	{
		RShoesProductList = MetaData.instance.mMetaStoreData.meta_product_list.FindAll(p => p.product_kind.Equals((int)ShopTypeLBL.Item));
		for(int i=0;i<RShoesProductList.Count;i++)
		{
			GameObject go = GameObject.Instantiate(ShopItem) as GameObject;
			go.transform.parent = RShoesGrid.gameObject.transform;
			go.transform.localScale = new Vector3(1f, 1f, 1f);
			go.transform.localPosition = new Vector3(0f, 0f, 0f);
			go.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
			go.name = RShoesProductList[i].product_idx.ToString();
			go.transform.GetComponent<ShopItemData>().SetShopItemData(RShoesProductList[i], i);
		}
	}
	
	/// <summary>
	/// Uses the ShopCostumeItem prefab and ShopCostumeItemData instead, under CostumeGrid.
	/// </summary>
	public void SetCostumeItem()
	{
		// product_kind 3 selects the costume products.
		CostumeProductList = MetaData.instance.mMetaStoreData.meta_product_list.FindAll(p => p.product_kind.Equals((int)ShopTypeLBL.Costome));
		for(int i=0;i<CostumeProductList.Count;i++)
		{
			GameObject go = GameObject.Instantiate(ShopCostumeItem) as GameObject;
			go.transform.parent = CostumeGrid.gameObject.transform;
			go.transform.localScale = new Vector3(1f, 1f, 1f);
			go.transform.localPosition = new Vector3(0f, 0f, 0f);
			go.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
			go.name = CostumeProductList[i].product_idx.ToString();
			go.transform.GetComponent<ShopCostumeItemData>().SetShopCostumeItemData(CostumeProductList[i], i);
		}
	}
	
	/// <summary>
	/// Builds InGameInstanceItem copies under InstanceItemGrid for products of kind 5.
	/// </summary>
	public void SetInstanceItem()
	{
		InstanceItemList = MetaData.instance.mMetaStoreData.meta_product_list.FindAll(p => p.product_kind.Equals(5));
		for(int i=0;i<InstanceItemList.Count;i++)
		{
			// The loop stops at the first product whose item_idx is 6, so that product and every
			// product after it in list order get no entry.
			if (InstanceItemList[i].item_idx.Equals(6))
			{
				break;
			}
			
			GameObject go = GameObject.Instantiate(InGameInstanceItem) as GameObject;
			go.transform.parent = InstanceItemGrid.gameObject.transform;
			go.transform.localScale = new Vector3(1f, 1f, 1f);
			go.transform.localPosition = new Vector3(0f, 0f, 0f);
			go.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
			go.name = InstanceItemList[i].product_idx.ToString();
			int ItemIdx = InstanceItemList[i].item_idx;
			// Find searches the whole product list, so the data passed is the first product of any
			// kind sharing this item_idx. That can be a different entry from InstanceItemList[i].
			MTB_PRODUCT_MST product = MetaData.instance.mMetaStoreData.meta_product_list.Find(p => p.item_idx.Equals(ItemIdx) );
			go.transform.GetComponent<InGameItemData>().SetInGameItemData(product, i);
		}
	}
	
	public void OnClickBack()
	{
		SoundPlayer.Instance.PlaySound("ui_button_effect_01", 1.0f, transform.position, 0f);
		// Leaving the shop after it was opened from InGame goes to Main3D instead of back into the
		// game; otherwise it returns to the previous scene.
		if(SingleObject<SceneMgr>.instance.BeforeScene.Equals(eScene.InGame))
		{
			SceneMgr.instance.OnSceneChangeCallBack(eScene.Main3D);
		}
		else
		{
			SceneMgr.instance.OnSceneChangeCallBack(SingleObject<SceneMgr>.instance.BeforeScene);
		}
	}
	
	public void OnClickBuy()
	{
		AlarmWindow.instance.Open("Buy Success!");
	}
	
	public void OnClickTap()
	{
		SoundPlayer.Instance.PlaySound("ui_button_effect_01", 1.0f, transform.position, 0f);
	}
	
	/// <summary>
	/// Shows the loading circle and asks the platform activity's BuyInAppItem to buy the store
	/// product id. With no activity it only prints.
	/// </summary>
	public void BuyInApp(string id)
	{
		LoadingCircle.instance.Show();
		if (SingleObject<SceneMgr>.instance.activity == null)
		{print("NULL!!!!!!!!!!");}
		else
		{
			SingleObject<SceneMgr>.instance.activity.Call("BuyInAppItem", id);
		}
	}
	
	/// <summary>
	/// res is split on '&amp;': part 0 is the transaction id and part 1 the receipt, so a string
	/// without '&amp;' throws at decode[1]. The product sent is UserData.instance.BoughtItem, not
	/// something taken from res. The first loading circle closes, and a new one covers the server
	/// request.
	/// </summary>
	public void RPointBuySuccess(string res)
	{
		LoadingCircle.instance.Close();
		string[] decode = res.Split('&');
		string transactionId = decode[0];
		string receipt = decode[1];
		LoadingCircle.instance.Show();
		eUSE_ROUTE Route = eUSE_ROUTE.NONE;
		NetManager.Instance.netproto.BuyItemOnStoreReq(UserData.instance.BoughtItem, transactionId, receipt, Route, gameObject, () => { AlarmWindow.instance.Open(StringUtil.GetString(2000));});
	}
	
	/// <summary>
	/// Takes the result list, resets the reveal cursor, and opens the popup with back disabled. The
	/// same list serves as GachaCostumes and as the source of GradeUpGachaCostumes.
	/// </summary>
	public void StartCostumeEffect(List<AddCostumeInfo> addcostume)
	{
		GachaCostumes = addcostume;
		GradeUpGachaCostumes = addcostume.FindAll(p => p.CostumeState.Equals(GachaCostumeState.GradeUp));
		print("GradeUpGachaCostumes = " + GradeUpGachaCostumes.Count);
		GachaCount = 0;
		RSignSp.enabled = true;
		GachaPopup.SetActive(true);
		SingleObject<SceneMgr>.instance.isPopupOpen = true;	
		SingleObject<SceneMgr>.instance.CurPopup = GachaPopup;
		SingleObject<SceneMgr>.instance.isNoBack = true;
		OpenCollider.enabled = true;
	}
	
	/// <summary>
	/// The collider stays disabled until the reveal ends, so a second tap cannot start an
	/// overlapping coroutine.
	/// </summary>
	public void OnClickOpen()
	{
		OpenCollider.enabled = false;
		StartCoroutine(StartOpenEffect());
	}
	
	/// <summary>
	/// Advances GachaCount and fades out. It then builds the character model and name for entry
	/// GachaCount-1, picks the star count, fades in, and shows any grade-up or refund message.
	/// </summary>
	private IEnumerator StartOpenEffect()
	{
		GachaCount++;
		// Only the first reveal plays the sign's scale tween and waits an extra second.
		if(GachaCount == 1)
		{
			RSignSp.GetComponent<TweenPosition>().enabled = false;
			OpenLbl.enabled = false;
			RSignSp.GetComponent<TweenScale>().enabled = true;
			yield return new WaitForSeconds(1.0f);
		}
		OpenLbl.enabled = false;
		FadeEffect.instance.FadeOut(null, 0.5f);
		yield return new WaitForSeconds(0.6f);
		GetText.transform.localPosition = new Vector3(0, 680f, -450f);
		GetText.ResetToBeginning();
		GetText.enabled = false;
		StarEffect.transform.localScale = Vector3.one;
		StarEffect.ResetToBeginning();
		StarEffect.enabled = false;
		Model.transform.Find("Character").GetComponent<MakeCharacter>().MakeCharacterModel(GachaCostumes[GachaCount-1].AddCostumeIdx);
		CharacterUtil.ChangeLayersRecursively(Model.transform.Find("Character").transform, "UI");
		Model.transform.Find("Name").GetComponent<UILabel>().text = CharacterUtil.GetCostumeName(GachaCostumes[GachaCount-1].AddCostumeIdx);
		int StarGrade = 0;
		// New costumes show the metadata cos_grade, and grade-ups derive the shown grade below.
		// Any other state, such as Refund, shows 5.
		if(GachaCostumes[GachaCount-1].CostumeState.Equals(GachaCostumeState.New))
		{
			StarGrade = MetaData.instance.mMetaCharacterData.meta_costume_list.Find(p => p.costume_idx.Equals(GachaCostumes[GachaCount-1].AddCostumeIdx)).cos_grade;
		}
		else if(GachaCostumes[GachaCount-1].CostumeState.Equals(GachaCostumeState.GradeUp))
		{
			print ("GradeUp");
			StarGrade = CharacterUtil.GetCostumeInfo(GachaCostumes[GachaCount-1].AddCostumeIdx).star_grade;
			
			// A grade-up shows the costume's current star_grade minus its pending grade-up
			// entries, plus one. With star_grade 4 and two pending entries, the first reveal shows
			// 4-2+1 = 3 and removes one entry; the second reveal shows 4-1+1 = 4.
			List<AddCostumeInfo> costume = GradeUpGachaCostumes.FindAll(p => p.AddCostumeIdx.Equals(GachaCostumes[GachaCount-1].AddCostumeIdx));
			
			for(int i=0;i<costume.Count;i++)
			{
				print ("AAAAAAAAAAA");
				if(GachaCostumes.Contains(costume[i]))
				{
					print ("BBBBBBBBBBBB");
					print ("costume.Count = " + costume.Count);
					StarGrade = StarGrade - costume.Count + 1;
					GradeUpGachaCostumes.Remove(costume[i]);
					break;
				}
			}
		}
		else
		{
			StarGrade = 5;
		}
		print ("StarGrade = " + StarGrade);
		// Fills the stars below StarGrade: with 3, Star[0..2] get GachaStar and Star[3..4] get
		// GachaStarD. Star must hold at least five sprites.
		for (int i=0;i<5;i++)
		{
			if(i < StarGrade)
			{
				Star[i].spriteName = "GachaStar";
			}
			else
			{
				Star[i].spriteName = "GachaStarD";
			}
		}
		RSignSp.enabled = false;
		Model.SetActive(true);
		FadeEffect.instance.FadeIn(null, 0.5f);
		yield return new WaitForSeconds(0.65f);
		GetText.gameObject.SetActive(true);
		GetText.enabled = true;
		StarEffect.enabled = true;
		yield return new WaitForSeconds(0.5f);
		if(GachaCostumes[GachaCount-1].CostumeState.Equals(GachaCostumeState.GradeUp))
		{
			string Title = string.Format(StringUtil.GetString(1010), CharacterUtil.GetCostumeName(GachaCostumes[GachaCount-1].AddCostumeIdx));
			MsgPopupWindow.instance.Open(null, null, Title, 0);
		}
		else if(GachaCostumes[GachaCount-1].CostumeState.Equals(GachaCostumeState.Refund))
		{
			// A refund message looks up the costume's cos_grade and the return_amount listed for
			// that grade. It formats the costume name and the amount into string 1011.
			int Grade = MetaData.instance.mMetaCharacterData.meta_costume_list.Find(p => p.costume_idx.Equals(GachaCostumes[GachaCount-1].AddCostumeIdx)).cos_grade;
			int Amount = MetaData.instance.mMetaCharacterData.meta_costume_money_list.Find(p => p.return_cos_grade.Equals(Grade)).return_amount;
			string Title = string.Format(StringUtil.GetString(1011), CharacterUtil.GetCostumeName(GachaCostumes[GachaCount-1].AddCostumeIdx), Amount);
			MsgPopupWindow.instance.Open(null, null, Title, 0);
		}
		// After the last entry, the OK button appears and back is allowed again. Otherwise the
		// open prompt and collider return for the next tap.
		if(GachaCount == GachaCostumes.Count)
		{
			SingleObject<SceneMgr>.instance.isNoBack = false;
			OKButton.SetActive(true);
		}
		else
		{
			OpenLbl.enabled = true;
			OpenCollider.enabled = true;
		}
	}
	
	/// <summary>
	/// Restores the sign, the text tween, and the model to their starting pose, so the next
	/// StartCostumeEffect begins from the same state.
	/// </summary>
	public void CloseGachaPopup()
	{
		SoundPlayer.Instance.PlaySound("ui_button_effect_01", 1.0f, transform.position, 0f);
		SingleObject<SceneMgr>.instance.isPopupOpen = false;
		SingleObject<SceneMgr>.instance.isNoBack = false;
		OpenLbl.enabled = true;
		OpenCollider.enabled = false;
		RSignSp.transform.localPosition = new Vector3(-40, 350f, 0f);
		RSignSp.GetComponent<TweenPosition>().ResetToBeginning();
		RSignSp.transform.localScale = Vector3.one;
		RSignSp.GetComponent<TweenScale>().ResetToBeginning();
		GetText.transform.localPosition = new Vector3(0, 680f, -450f);
		GetText.ResetToBeginning();
		GetText.enabled = false;
		Model.SetActive(false);
		OKButton.SetActive(false);
		GachaPopup.SetActive(false);
	}
	
	/// <summary>
	/// Stores the product and its UI object for ConfirmPopupBuyGold, which must follow this call.
	/// </summary>
	public void ShowConfirmPopup(MTB_PRODUCT_MST productinfo, GameObject go)
	{
		ProductInfo = productinfo;
		ProductGo = go;
		ProductIconSp.spriteName = ResourceUtil.GetResourceName(productinfo.product_image);
		// Name and description are localized templates, keyed through the item data matching
		// productinfo.item_idx. item_value_1 is formatted with {0:#,###0}: 12500 becomes 12,500
		// and 0 stays 0. The item data must contain an entry for that item_idx.
		ProductNameLbl.text = string.Format(ClientMetaData.Instance.MTB_LOCAL_STRING_DIC[MetaData.instance.mMetaStoreData.meta_item_data_list.Find(p => p.item_idx.Equals(productinfo.item_idx)).item_name_pack_v].string_value, string.Format("{0:#,###0}",MetaData.instance.mMetaStoreData.meta_item_data_list.Find(p => p.item_idx.Equals(productinfo.item_idx)).item_value_1));
		DesLbl.text = string.Format(ClientMetaData.Instance.MTB_LOCAL_STRING_DIC[MetaData.instance.mMetaStoreData.meta_item_data_list.Find(p => p.item_idx.Equals(productinfo.item_idx)).item_explain_pack_v].string_value, string.Format("{0:#,###0}",MetaData.instance.mMetaStoreData.meta_item_data_list.Find(p => p.item_idx.Equals(productinfo.item_idx)).item_value_1));
		RCashValueLbl.text = string.Format("{0:#,###0}", productinfo.product_buy_amount);
		ConfirmPopup.SetActive(true);
		SingleObject<SceneMgr>.instance.isPopupOpen = true;
		SingleObject<SceneMgr>.instance.CurPopup = ConfirmPopup;
	}
	
	public void ConfirmPopupCancel()
	{
		SoundPlayer.Instance.PlaySound("ui_button_effect_01", 1.0f, transform.position, 0f);
		ConfirmPopup.SetActive(false);
		SingleObject<SceneMgr>.instance.isPopupOpen = false;
	}
	
	/// <summary>
	/// Buys the stored product with an empty transaction id and receipt, unlike RPointBuySuccess.
	/// The popup closes and string 1009 is shown only in the success callback.
	/// </summary>
	public void ConfirmPopupBuyGold()
	{
		SoundPlayer.Instance.PlaySound("ui_button_effect_01", 1.0f, transform.position, 0f);
		LoadingCircle.instance.Show();
        eUSE_ROUTE Route = eUSE_ROUTE.NONE;
		NetManager.Instance.netproto.BuyItemOnStoreReq(ProductInfo.product_idx, string.Empty, string.Empty, Route, ProductGo, 
		                                   () => { ConfirmPopup.SetActive(false);
												SingleObject<SceneMgr>.instance.isPopupOpen = false;
												AlarmWindow.instance.Open(StringUtil.GetString(1009));});
	}
}
