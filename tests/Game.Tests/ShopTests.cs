/*
 * Tests the shop: each tab's product list, purchases paid with R-cash or gold, store purchases
 * paid or left unpaid, the video reward, the currency bar's shortcuts into the shop, and the
 * message shown when R-cash runs short. A new player holds 100 R-cash, so the expected amounts can
 * be worked out from that start. Store purchases fail unless PayNext is called before each one,
 * because it marks only the next purchase as paid.
 */
using System.Linq;
using Xunit;

public class ShopTests
{
	const string Shop = "click Main3D/Shop\nwait 1";

	// The store stand-in's next purchase paid (a test's own call, in this start's load context).
	static void PayNext(Play play)
	{
		// Must be called after the play has started and again before every paid purchase.
		play.Call("Services", "UnityEngine.AndroidStore", "SetNextPurchasePaid", "test-signature", "test-purchase");
	}

	static GameServer.UserRecord User(Device d)
	{
		// Single() also checks that there is only one user, the one the play registered.
		return d.Server.Users.Single();
	}

	[Fact]
	public void EachTabListsItsProducts()
	{
		using (Device d = new Device())
		using (Play p = d.Start())
		{
			p.Do(TitleTests.Register);
			p.Do(Shop);
			// The R-cash and gold rows show their prices; the shoes' rows take their names from the
			// item table.
			Assert.Contains("CostLbl \"$0.99\"", p.Show("Shop3D/RCashGrid/100"));
			p.Do("click Shop3D/Tabs/Gold");
			Assert.Contains("CostLbl \"10\"", p.Show("Shop3D/GoldGrid/200"));
			// A hidden grid shows as no active object, so changing tab hides the R-cash list.
			Assert.Equal("no active object Shop3D/RCashGrid\n", p.Show("Shop3D/RCashGrid"));
			p.Do("click Shop3D/Tabs/RShoe");
			Assert.Contains("\"10 Shoes\"", p.Show("Shop3D/RShoesGrid/400"));
			p.Do("click Shop3D/Tabs/Package");
			// Only the rows whose name reads as a pack are counted, so other labels in the grid do
			// not affect the count.
			Assert.Equal(8, p.Show("Shop3D/CostumeGrid").Split('\n').Count(l => l.Contains("NameLbl \"") && l.Contains("Pack x")));
			p.Do("click Shop3D/Tabs/InstanceItem");
			Assert.Contains("\"Extra Name Tag\"", p.Show("Shop3D/InstanceItemGrid/500"));
			Assert.Equal(0, p.Exceptions);
		}
	}

	[Fact]
	public void GoldBoughtWithRCashChangesTheBarByTheTable()
	{
		using (Device d = new Device())
		using (Play p = d.Start())
		{
			p.Do(TitleTests.Register);
			// Gold product 200 costs 10 R-cash (100 to 90) and brings the gold to 6,000.
			p.Do(Shop + "\nclick Shop3D/Tabs/Gold\nclick Shop3D/GoldGrid/200\nclick Shop3D/ConfirmPopup/Buy\nwait 1");
			Assert.Contains("RPointLbl \"90\"", p.Show("Goods(Clone)"));
			Assert.Contains("GoldPointLbl \"6,000\"", p.Show("Goods(Clone)"));
			Assert.Equal(6000, User(d).money.gold_qty);
			Assert.Equal(0, p.Exceptions);
		}
	}

	[Fact]
	public void ShoesBoughtWithGoldChangeTheBarByTheTable()
	{
		using (Device d = new Device())
		using (Play p = d.Start())
		{
			p.Do(TitleTests.Register);
			// Shoes are paid in gold with no confirm popup; shoe row 400 leaves 4,500 gold and 60
			// shoes.
			p.Do(Shop + "\nclick Shop3D/Tabs/RShoe\nclick Shop3D/RShoesGrid/400\nwait 1");
			Assert.Contains("GoldPointLbl \"4,500\"", p.Show("Goods(Clone)"));
			Assert.Contains("RShoesLbl \"60/100\"", p.Show("Goods(Clone)"));
			Assert.Equal(60, User(d).money.rshoes.cnt);
			Assert.Equal(0, p.Exceptions);
		}
	}

	// An item none of which is owned: its quick-pick icon opens the shop's item tab; the bought item is
	// picked, a tap unpicks and picks it, and the run starts with it.
	[Fact]
	public void RunItemBoughtFromItsIconIsPickedForTheRun()
	{
		using (Device d = new Device())
		using (Play p = d.Start())
		{
			p.Do(TitleTests.Register);
			// With none owned, tapping the item opens the shop on the item tab, where row 501 is
			// bought directly.
			p.Do("click Main3D/Infinity\nwait 2\nclick Infinity3D/Items/Item1\nwait 1\nclick Shop3D/InstanceItemGrid/501/BuyButton\nwait 1");
			Assert.Contains("CountLbl \"Owned : 1\"", p.Show("Shop3D/InstanceItemGrid/501"));
			p.Do("click SceneMgr/AlarmWindow\nclick Shop3D/Back\nwait 1");
			Assert.Contains("CheckSp [ItemCheck]", p.Show("Infinity3D/Items/Item1"));
			// The first tap unpicks the item and the second picks it again, so the run starts with
			// it.
			p.Do("click Infinity3D/Items/Item1");
			Assert.DoesNotContain("ItemCheck", p.Show("Infinity3D/Items/Item1"));
			p.Do("click Infinity3D/Items/Item1\nclick Infinity3D/Start\nwait 1");
			Assert.Contains("[GameServer] /UnlimitStart 0", p.Log);
			// Starting the run uses the one item bought, so the server count for item 1 falls to
			// 0.
			Assert.Equal(0, User(d).item_list.Single(i => i.item_id == 1).cnt);
			Assert.Equal(0, p.Exceptions);
		}
	}

	[Fact]
	public void CurrencyBarButtonsOpenTheShopAtTheirTab()
	{
		using (Device d = new Device())
		using (Play p = d.Start())
		{
			p.Do(TitleTests.Register);
			p.Do("click Goods(Clone)/BuyGold\nwait 1");
			Assert.Contains("GoldGrid", p.Show("Shop3D"));
			p.Do("click Goods(Clone)/BuyShoes");
			Assert.Contains("RShoesGrid", p.Show("Shop3D"));
			// Changing the tab from the currency bar while already in the shop also hides the gold
			// grid.
			Assert.DoesNotContain("GoldGrid", p.Show("Shop3D"));
			Assert.Equal(0, p.Exceptions);
		}
	}

	[Fact]
	public void RCashPurchaseEndsUnpaidWithTheGamesMessage()
	{
		using (Device d = new Device())
		using (Play p = d.Start())
		{
			p.Do(TitleTests.Register);
			// PayNext is not called, so the store reports failure and the game never sends the
			// purchase to the server.
			p.Do(Shop + "\nclick Shop3D/RCashGrid/100\nwait 1");
			Assert.Contains("\"Purchase failed.\"", p.Show("SceneMgr/AlarmWindow"));
			Assert.DoesNotContain("/BuyItemOnStore", p.Log);
			Assert.Contains("RPointLbl \"100\"", p.Show("Goods(Clone)"));
			Assert.Equal(100, User(d).money.rcash_qty);
			Assert.Equal(0, p.Exceptions);
		}
	}

	[Fact]
	public void PaidRCashAndCostumePackArriveWithTheReveal()
	{
		using (Device d = new Device())
		using (Play p = d.Start())
		{
			p.Do(TitleTests.Register);
			p.Do(Shop);
			PayNext(p);
			p.Do("click Shop3D/RCashGrid/100\nwait 1");
			// Product 100 adds 30 R-cash (100 to 130).
			Assert.Contains("RPointLbl \"130\"", p.Show("Goods(Clone)"));
			Assert.Equal(130, User(d).money.rcash_qty);
			PayNext(p);
			// PayNext is called again because the first call covered only one purchase; opening
			// the box starts the reveal.
			p.Do("click SceneMgr/AlarmWindow\nclick Shop3D/Tabs/Package\nclick Shop3D/CostumeGrid/300\nwait 1\nclick Shop3D/GachaPopup/Box\nwait 3");
			string reveal = p.Show("Shop3D/GachaPopup");
			Assert.Contains("OK (button)", reveal);
			// An empty name label would mean a revealed costume found no name.
			Assert.DoesNotContain("Name \"\"", reveal);
			Assert.Contains("[GachaStar]", reveal);
			p.Do("click Shop3D/GachaPopup/OK");
			Assert.Equal("no active object Shop3D/GachaPopup\n", p.Show("Shop3D/GachaPopup"));
			Assert.Equal(0, p.Exceptions);
		}
	}

	[Fact]
	public void VideoRewardAddsItsReward()
	{
		using (Device d = new Device())
		using (Play p = d.Start())
		{
			p.Do(TitleTests.Register);
			p.Do(Shop);
			p.Do("click Shop_Video");
			p.Do("wait 3");
			Assert.Contains("/ADReward 0", p.Log);
			// The reward adds 5 R-cash (100 to 105).
			Assert.Contains("RPointLbl \"105\"", p.Show("Goods(Clone)"));
			Assert.Equal(105, User(d).money.rcash_qty);
			Assert.Equal(0, p.Exceptions);
		}
	}

	[Fact]
	public void TooLittleRCashGivesTheGamesMessageAndTheRCashTab()
	{
		using (Device d = new Device())
		using (Play p = d.Start())
		{
			p.Do(TitleTests.Register);
			// Product 201 spends R-cash down to 50, which is less than product 202 costs.
			p.Do(Shop + "\nclick Shop3D/Tabs/Gold\nclick Shop3D/GoldGrid/201\nclick Shop3D/ConfirmPopup/Buy\nwait 1\nclick SceneMgr/AlarmWindow\nclick Shop3D/GoldGrid/202");
			Assert.Contains("\"Not enough R-cash. Go to the shop?\"", p.Show("SceneMgr/MsgPopupWindow"));
			// The confirm popup never opens, so nothing is charged, and the bar and server both
			// stay at 50.
			Assert.Equal("no active object Shop3D/ConfirmPopup\n", p.Show("Shop3D/ConfirmPopup"));
			p.Do("click SceneMgr/MsgPopupWindow/ConfirmBtn\nwait 1");
			Assert.Contains("RCashGrid", p.Show("Shop3D"));
			Assert.Equal(50, User(d).money.rcash_qty);
			Assert.Equal(0, p.Exceptions);
		}
	}
}
