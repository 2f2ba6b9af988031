/*
 * Drives the garage screen end to end. Each test gets a freshly built garage, works it through
 * public handlers, scroller drags and cell clicks, and lets Host advance time. It then reads car
 * data, money, widgets, PlayerPrefs and logs back from the singletons the garage shares: Main's
 * user data, WidgetManager, InfoWindowsCtrl, ZallalinSDK and FirstPurchaseSingleton.
 */
using System.Linq;
using eeGames.Widget;
using GameDataEditor;
using UnityEngine;
using Xunit;

public class GarageTests : Scene
{
    private readonly Garage garage;

    public GarageTests()
    {
        // Built in the constructor, so xUnit gives every test its own garage: eight cars, the user
        // on index 1, holding 5000 cash.
        garage = GarageScene.Build();
    }

    private GDEUserData User { get { return Main.Sington().GetUserData(); } }

    /// <summary>
    /// Includes inactive objects, since a hidden tween is what many checks look for; First throws
    /// if no tween carries the name.
    /// </summary>
    private static bool Shown(string tweenName)
    {
        return Object.FindObjectsOfType<UITween>(true).First(t => t.tweenName == tweenName).gameObject.activeSelf;
    }

    /// <summary>
    /// Scroller cells are named "Cell " plus their index, so index 1 finds "Cell 1".
    /// </summary>
    private CarItemsView Cell(EnhancedUI.EnhancedScroller.EnhancedScroller scroller, int index)
    {
        return scroller.transform.Find("Cell " + index).GetComponent<CarItemsView>();
    }

    [Fact]
    public void OpeningShowsTheUsersCarFromTheData()
    {
        // Panels appear through tweens, so half a second passes before they are read.
        Host.RunFor(0.5f);
        Assert.Equal(Enumerable.Range(1, 8).Select(i => "Car_" + i), garage.cars.Select(c => c.Key));
        // After one OnLeft, Play stores "Car_1", so index i holds "Car_" + (i + 1).
        Assert.Equal(1, garage.nowCar);
        Assert.All(garage.carShows, s => Assert.Equal(garage.busSpace, s.transform.parent));
        // Only the selected car's model is active, and all eight sit under busSpace.
        Assert.Equal(new[] { 1 }, Enumerable.Range(0, 8).Where(i => garage.carShows[i].activeSelf));
        Assert.Equal("3000", garage.carNeedMoney.text);
        Assert.Equal("$1.99", garage.CarNeedRealMoneyText.text);
        // Sliders hold a stat over its cap: speed 48 and max 60 over 70, handling 34 over 60.
        Assert.Equal(48f / 70, garage.speedLevel.value, 4);
        Assert.Equal(60f / 70, garage.speedMaxLevel.value, 4);
        Assert.Equal(34f / 60, garage.handlLevel2.value, 4);
        Assert.False(Shown("CarLock"));
        Assert.False(Shown("OnlyMoney"));
    }

    [Fact]
    public void LockedCarsShowTheirBuyButtonsAndGiftCarsTheClaimButton()
    {
        // Index 2 is locked and sold both for cash and for real money; index 6 is a gift car
        // offering only the claim button.
        garage.OnRight();
        Host.RunFor(0.5f);
        Assert.True(Shown("CarLock"));
        Assert.True(garage.cashBuyCarButton.gameObject.activeSelf && garage.realMoneyBuyCarButton.gameObject.activeSelf);
        Assert.False(garage.claimCarButton.gameObject.activeSelf);
        garage.buyCarScroller.EndDrag(6);
        Assert.True(garage.claimCarButton.gameObject.activeSelf);
        Assert.False(garage.cashBuyCarButton.gameObject.activeSelf || garage.realMoneyBuyCarButton.gameObject.activeSelf);
        // Index 0 shows the cash-only panel and no lock.
        garage.buyCarScroller.EndDrag(0);
        Host.RunFor(0.5f);
        Assert.True(Shown("OnlyMoney"));
        Assert.False(Shown("CarLock"));
    }

    [Fact]
    public void BrowsingMovesOneCarClampedAtBothEnds()
    {
        // Two lefts from index 1 stop at 0, and nine rights from 0 stop at 7.
        garage.OnLeft();
        garage.OnLeft();
        Assert.Equal(0, garage.nowCar);
        for (int i = 0; i < 9; i++) garage.OnRight();
        Assert.Equal(7, garage.nowCar);
        Assert.True(garage.carShows[7].activeSelf);
    }

    [Fact]
    public void DraggingTheCarListSelectsTheCarAndRefillsTheItemLists()
    {
        // The paint drag comes first so the car change can be seen to reset it: after the refill,
        // paint 0 sits at active view 3, not at position 2.
        garage.paintScroller.EndDrag(2);
        garage.buyCarScroller.EndDrag(4);
        Assert.Equal(4, garage.nowCar);
        Assert.Equal("12000", garage.carNeedMoney.text);
        CarItemsView snapped = (CarItemsView)garage.paintScroller.activeCellViews[3];
        Assert.Same(garage.cars[4].paint_list[0], snapped._data);
    }

    [Fact]
    public void BuyingWithCashTakesThePriceAndUnlocksTheCar()
    {
        // 10000 minus the 6000 price of index 2 leaves 4000.
        User.money = 10000;
        garage.OnRight();
        garage.BuyCar();
        Host.RunFor(0.5f);
        Assert.Equal(4000, User.money);
        Assert.True(garage.GetNowCar().isunlcok);
        Assert.False(Shown("CarLock"));
        Assert.Contains("MasterAudio plays Buy", logs);
    }

    [Fact]
    public void TooLittleCashOffersTheShop()
    {
        // 5000 is short of 6000, so nothing is charged; OK on the message pushes the shop widget
        // and closes the window.
        garage.OnRight();
        garage.BuyCar();
        Assert.False(garage.GetNowCar().isunlcok);
        Assert.Equal(5000, User.money);
        Assert.StartsWith("Not enough cash!", InfoWindowsCtrl.instance.messageText.text);
        InfoWindowsCtrl.instance.OnOk();
        Assert.Equal(WidgetName.popShopInMenu, WidgetManager.Instance.openWidgets.Peek());
        Assert.False(InfoWindowsCtrl.instance.window.activeSelf);
    }

    [Fact]
    public void RealMoneyBuyIsUnpaidUnlessTheBillIsPaid()
    {
        // Unpaid, the bill for buy_car_3 (index 2 plus one) is logged and the car stays locked.
        garage.OnRight();
        garage.OnRealMoneyBuy();
        Assert.False(garage.GetNowCar().isunlcok);
        Assert.True(ZallalinSDK.Instance().bannerAdsOn);
        Assert.Contains("Billing buy_car_3: unpaid", logs);

        // Once paid, the car unlocks at level 0 and both ad kinds go off; a second paid buy on the
        // owned car sets level 5.
        ZallalinSDK.Instance().PayNextBillForTest();
        garage.OnRealMoneyBuy();
        Assert.True(garage.GetNowCar().isunlcok);
        Assert.Equal(0, garage.GetNowCar().nowLevel);
        Assert.False(ZallalinSDK.Instance().interstitialAdsOn || ZallalinSDK.Instance().bannerAdsOn);

        ZallalinSDK.Instance().PayNextBillForTest();
        garage.OnRealMoneyBuy();
        Assert.Equal(5, garage.GetNowCar().nowLevel);
    }

    [Fact]
    public void UpgradingWithCashRaisesTheLevelUpToFive()
    {
        // One upgrade costs 750 (5000 to 4250) and gives level 3; at 5 the button hides, and with
        // 100 cash a click opens the message window instead.
        garage.OnClickUpdate();
        Assert.Equal(3, garage.GetNowCar().nowLevel);
        Assert.Equal(4250, User.money);
        garage.OnClickUpdate();
        Host.RunFor(0.5f);
        Assert.True(Shown("UpgradeButton"));
        garage.OnClickUpdate();
        Host.RunFor(0.5f);
        Assert.Equal(5, garage.GetNowCar().nowLevel);
        Assert.False(Shown("UpgradeButton"));
        User.money = 100;
        garage.OnClickUpdate();
        Assert.True(InfoWindowsCtrl.instance.window.activeSelf);
        Assert.Equal(5, garage.GetNowCar().nowLevel);
    }

    [Fact]
    public void FullUpgradeByVideoGoesToLevelFive()
    {
        // The video upgrade jumps to level 5, so the speed slider reaches the max slider.
        garage.OnFullUpdate();
        Assert.Equal(5, garage.GetNowCar().nowLevel);
        Assert.Equal(garage.speedMaxLevel.value, garage.speedLevel.value);
    }

    [Fact]
    public void PaintAndWheelCellsApplyOwnedItemsAndPreviewLockedOnes()
    {
        // Owned cells apply at once; locked ones only preview into temppaint or tempwheel, and
        // ending a drag on a cell acts the same way.
        GDECarData car = garage.GetNowCar();
        Cell(garage.paintScroller, 1).OnClick();
        Assert.Equal("Blue", car.nowpaint.resouce);
        Cell(garage.paintScroller, 2).OnClick();
        Assert.Equal("Gold", car.temppaint.resouce);
        Assert.Equal("Blue", car.nowpaint.resouce);
        garage.wheelScroller.EndDrag(1);
        Assert.Equal("Sport", car.nowwheel.resouce);
        garage.wheelScroller.EndDrag(3);
        Assert.Equal("GoldRim", car.tempwheel.resouce);
        Assert.Equal("Sport", car.nowwheel.resouce);
        garage.paintScroller.EndDrag(0);
        Assert.Equal("Red", car.nowpaint.resouce);
    }

    [Fact]
    public void TabsShowTheirBannerAndMarkTheirButton()
    {
        garage.paintButton._button.onClick.Invoke();
        Host.RunFor(0.5f);
        // Only the chosen tab's banner shows; the watch lock shows for paint and wheel and hides
        // for upgrade and buy car.
        Assert.Equal(new[] { "PaintBanner" }, new[] { "PaintBanner", "WheelBanner", "BuyCarBanner", "UpgardeBanner" }.Where(Shown));
        Assert.True(garage.paintButton.isChoosed);
        Assert.False(garage.wheelButton.isChoosed || garage.upgredeButton.isChoosed || garage.buyCarButton.isChoosed);
        Assert.True(garage.lockWatch.activeSelf);
        garage.upgredeButton._button.onClick.Invoke();
        Host.RunFor(0.5f);
        Assert.Equal(new[] { "UpgardeBanner" }, new[] { "PaintBanner", "WheelBanner", "BuyCarBanner", "UpgardeBanner" }.Where(Shown));
        Assert.False(garage.lockWatch.activeSelf);
        garage.wheelButton._button.onClick.Invoke();
        Assert.True(garage.lockWatch.activeSelf && garage.wheelButton.isChoosed);
        garage.buyCarButton._button.onClick.Invoke();
        Host.RunFor(0.5f);
        Assert.True(Shown("BuyCarBanner") && garage.buyCarButton.isChoosed);
        Assert.False(Shown("WatchAdToUnlockItem"));
    }

    [Fact]
    public void PlayMakesTheCarCurrentAndShowsTheLevelPanel()
    {
        garage.OnLeft();
        garage.Play();
        Assert.Equal("Car_1", User.nowcar);
        Assert.True(LevelAndScenePanelControl._instance.panel.activeSelf);
    }

    [Fact]
    public void PlayRevertsALockedPreviewBeforeTheLevelPanel()
    {
        // Cell 3 is locked, so Play reverts the preview to Red and opens the level panel only
        // between 0.9 and 1.1 seconds later.
        Cell(garage.paintScroller, 3).OnClick();
        garage.Play();
        Assert.Equal("Red", garage.GetNowCar().temppaint.resouce);
        Host.RunFor(0.9f);
        Assert.False(LevelAndScenePanelControl._instance.panel.activeSelf);
        Host.RunFor(0.2f);
        Assert.True(LevelAndScenePanelControl._instance.panel.activeSelf);
    }

    [Fact]
    public void BackPopsAWidgetOrLeavesForTheCover()
    {
        // With a widget open, back only pops it; with none, it reverts the wheel preview to Basic
        // and loads Cover.
        WidgetManager.Instance.Push(WidgetName.popShopInMenu, true, false, false, false);
        garage.OnBackClick();
        Assert.Equal(0, WidgetManager.Instance.nowStackSize);
        Assert.Equal("Garage", Application.loadedLevelName);
        Cell(garage.wheelScroller, 2).OnClick();
        garage.OnBackClick();
        Assert.Equal("Basic", garage.GetNowCar().tempwheel.resouce);
        Assert.Equal("Cover", Application.loadedLevelName);
        garage.OnBack();
        Assert.Equal("SceneSelect", Application.loadedLevelName);
    }

    [Fact]
    public void GiftCarsComeWithThePaidFirstPurchasePack()
    {
        // Unpaid, neither gift car (6, 7) unlocks and the first-purchase button stays; once paid,
        // both unlock and the button goes.
        garage.OnGiftCarClaim();
        Assert.False(garage.cars[6].isunlcok || garage.cars[7].isunlcok);
        Assert.True(FirstPurchaseSingleton.instance.CheckButtonState());
        ZallalinSDK.Instance().PayNextBillForTest();
        garage.OnGiftCarClaim();
        Assert.True(garage.cars[6].isunlcok && garage.cars[7].isunlcok);
        Assert.False(FirstPurchaseSingleton.instance.CheckButtonState());
    }

    [Fact]
    public void TheFirstEntryOfTheDayOpensTheDailyBonusAndTheTipOnce()
    {
        // The tip flag is set by 1.8 seconds and the daily panel is pushed by 2.1; a rebuild on
        // the same day opens nothing.
        Host.RunFor(1.8f);
        Assert.Equal(0, WidgetManager.Instance.nowStackSize);
        Assert.Equal(1, PlayerPrefs.GetInt("ShowGarageTip1"));
        Host.RunFor(0.3f);
        Assert.Equal(WidgetName.DailyPanel_W, WidgetManager.Instance.openWidgets.Peek());

        Host.Clear();
        GarageScene.Build();
        Host.RunFor(2.5f);
        Assert.Equal(0, WidgetManager.Instance.nowStackSize);
        Assert.Equal(1, PlayerPrefs.GetInt("ShowGarageTip1"));
    }

    [Fact]
    public void TheTipWaitsForNoWidgetAndAnUnboughtPack()
    {
        // An open widget holds the tip back, and so does a pack marked bought under BoughtKey.
        WidgetManager.Instance.Push(WidgetName.popShopInMenu, true, false, false, false);
        Host.RunFor(1.5f);
        Assert.Equal(0, PlayerPrefs.GetInt("ShowGarageTip1"));
        Host.Clear();
        PlayerPrefs.SetInt(FirstPurchaseSingleton.BoughtKey, 1);
        GarageScene.Build();
        Host.RunFor(1.5f);
        Assert.Equal(0, PlayerPrefs.GetInt("ShowGarageTip1"));
    }

    [Fact]
    public void FreeClickClicksTheFirstCell()
    {
        // On the car list it selects car 0; on the paint list it clicks the first cell, applying
        // Red over Blue.
        garage.buyCarScroller.GetComponent<FreeClick>().FreeFirstClick();
        Assert.Equal(0, garage.nowCar);
        Cell(garage.paintScroller, 1).OnClick();
        garage.paintScroller.GetComponent<FreeClick>().FreeFirstClick();
        Assert.Equal("Red", garage.GetNowCar().nowpaint.resouce);
        Assert.Same(garage.GetNowCar().paint_list[0], ((CarItemsView)garage.paintScroller.activeCellViews[3])._data);
    }
}
