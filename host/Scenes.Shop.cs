// The shop scene: Shop3D (R-cash, gold, shoes, costume packs, run items; the costume pack reveal).
using UnityEngine;

public static partial class Scenes
{
	// A tab of the shop: one of a group, showing its grid while on.
	static UIToggle ShopTab(Transform parent, string name, ShopMgr shop, GameObject grid)
	{
		// Group 1 makes the five shop tabs exclusive, and every tab also calls OnClickTap.
		UIToggle tab = New(name, parent).AddComponent<UIToggle>();
		tab.group = 1;
		// The tab keeps its grid's active state equal to its own value, so switching tabs hides
		// the old grid and shows the new one; grids stay hidden until their tab turns on.
		tab.onChange.Add(new EventDelegate(() => grid.SetActive(tab.value)));
		Button(tab.gameObject, shop, "OnClickTap");
		return tab;
	}

	static GameObject ShopGrid(Transform parent, string name)
	{
		GameObject grid = New(name, parent, false);
		grid.AddComponent<UIGrid>();
		return grid;
	}

	static void Shop3D()
	{
		GameObject root = New("Shop3D", null, false);
		Add<ShopMgr>(root, m =>
		{
			Transform t = root.transform;
			m.Goods = Goods();
			Transform tabs = New("Tabs", t).transform;
			// The assignment inside the call stores the new grid on the manager and hands the same
			// object to its tab.
			m.RCash = ShopTab(tabs, "RCash", m, m.RCashGrid = ShopGrid(t, "RCashGrid"));
			m.Gold = ShopTab(tabs, "Gold", m, m.GoldGrid = ShopGrid(t, "GoldGrid"));
			m.RShoe = ShopTab(tabs, "RShoe", m, m.RShoesGrid = ShopGrid(t, "RShoesGrid"));
			m.Package = ShopTab(tabs, "Package", m, m.CostumeGrid = ShopGrid(t, "CostumeGrid"));
			m.InstanceItem = ShopTab(tabs, "InstanceItem", m, m.InstanceItemGrid = ShopGrid(t, "InstanceItemGrid"));
			ShopItemData item = Prefab<ShopItemData>("ShopItem");
			Button(item.gameObject, item, "OnClickBuy");
			m.ShopItem = item.gameObject;
			ShopCostumeItemData pack = Prefab<ShopCostumeItemData>("ShopCostumeItem");
			Button(pack.gameObject, pack, "BuyCostume");
			m.ShopCostumeItem = pack.gameObject;
			InGameItemData run = Prefab<InGameItemData>("InGameInstanceItem");
			// Handlers are named by string, so each must match the item class's method name
			// exactly, spelling included.
			Button(run.gameObject, run, "OnClickCehck");
			Button(run.BuyButton, run, "OnClickBuyItem");
			m.InGameInstanceItem = run.gameObject;
			Button(t, "Back", m, "OnClickBack");

			m.ConfirmPopup = New("ConfirmPopup", t, false);
			Transform c = m.ConfirmPopup.transform;
			m.ProductIconSp = New("ProductIconSp", c).AddComponent<UISprite>();
			m.ProductNameLbl = Label(c, "ProductNameLbl");
			m.DesLbl = Label(c, "DesLbl");
			m.RCashValueLbl = Label(c, "RCashValueLbl");
			Button(c, "Buy", m, "ConfirmPopupBuyGold");
			Button(c, "Cancel", m, "ConfirmPopupCancel");

			// The reveal: a tap on the box opens the next costume; OK closes it after the last.
			m.GachaPopup = New("GachaPopup", t, false);
			Transform g = m.GachaPopup.transform;
			m.BoxModel = New("BoxModel", g).AddComponent<TweenPosition>();
			m.OpenCollider = New("Box", g).AddComponent<BoxCollider>();
			// The box's collider starts off, so the box can't be tapped until something enables
			// it.
			m.OpenCollider.enabled = false;
			Button(m.OpenCollider.gameObject, m, "OnClickOpen");
			m.RSignSp = New("RSignSp", g).AddComponent<UISprite>();
			m.RSignSp.gameObject.AddComponent<TweenPosition>();
			m.RSignSp.gameObject.AddComponent<TweenScale>().enabled = false;
			m.OpenLbl = Label(g, "OpenLbl");
			m.Model = New("Model", g, false);
			New("Character", m.Model.transform).AddComponent<MakeCharacter>();
			Label(m.Model.transform, "Name");
			m.GetText = New("GetText", g, false).AddComponent<TweenPosition>();
			m.GetText.enabled = false;
			m.StarEffect = New("StarEffect", g).AddComponent<TweenScale>();
			m.StarEffect.enabled = false;
			m.Star = Many<UISprite>(New("Stars", g).transform, "Star", 5);
			// The OK button is built hidden.
			m.OKButton = Button(g, "OK", m, "CloseGachaPopup").gameObject;
			m.OKButton.SetActive(false);
		});
		root.SetActive(true);
	}
}
