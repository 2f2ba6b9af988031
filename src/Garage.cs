/*
 * Drives the garage screen. Awake loads every Car record into cars, spawns one showcase model per
 * car under busSpace into carShows at the same index, and points nowCar at the user's saved car.
 * Drag ends, arrow buttons, purchases and ad rewards change nowCar or that car's data and then
 * call FreashPage, which redraws models, lock state, buttons, stat sliders and prices from that
 * one index. Paint and wheel hold a committed pair (nowpaint, nowwheel) and a preview pair
 * (temppaint, tempwheel); Play and OnBackClick put the previews back to the committed items when
 * either preview is locked.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;
using DG.Tweening;
using EnhancedUI.EnhancedScroller;
using eeGames.Widget;

public class Garage : ZallalinComponent
{
    /// <summary>
    /// Assigned in Awake, so a later Garage's Awake overwrites it.
    /// </summary>
    public static Garage instance;

    public List<GameDataEditor.GDECarData> cars = new List<GameDataEditor.GDECarData>();
    /// <summary>
    /// Index shared by cars and carShows; every per-car read goes through it.
    /// </summary>
    public int nowCar;
    public List<GameObject> carShows = new List<GameObject>();
    public Transform busSpace;
    public Transform ccamera;

    public Text carNeedMoney;
    public Slider speedLevel;
    public Slider speedMaxLevel;
    public Slider handlLevel;
    public Slider handlMaxLevel;

    public Slider speedLevel2;
    public Slider speedMaxLevel2;
    public Slider handlLevel2;
    public Slider handlMaxLevel2;

    public Text upDateNeedMoney;
    public Text fullDateNeedMoney;

    /// <summary>
    /// Whether the CarLock tween is showing; FreashPage tweens only when this differs from the
    /// selected car's lock state, so refreshing the same car does not replay it.
    /// </summary>
    private bool isnowPageLock;

    public EnhancedScroller buyCarScroller;

    public EnhancedScroller paintScroller;

    public EnhancedScroller wheelScroller;


    public ThreeStateButton paintButton;

    public ThreeStateButton wheelButton;

    public ThreeStateButton upgredeButton;

    public ThreeStateButton buyCarButton;

    public BuyCarControl CarControl;

    public PaintItemControl paintItemControl;

    public WheelItemControl wheelControl;

    public UnityEngine.UI.Button cashBuyCarButton;

    public UnityEngine.UI.Button realMoneyBuyCarButton;

    public UnityEngine.UI.Button claimCarButton;

    public UnityEngine.UI.Text CarNeedRealMoneyText;

    public GameObject lockWatch;
    /// <summary>
    /// Runs before Start, so cars, carShows and nowCar are ready for the first FreashPage; if no
    /// key matches the saved car, nowCar keeps its serialized value.
    /// </summary>
    public void Awake()
    {
        instance = this;
        List<string> carsKeys = Main.Sington().GetKeysBySchema("Car");
        for (int i = 0; i < carsKeys.Count; i++)
        {
            GameDataEditor.GDECarData c;
            GameDataEditor.GDEDataManager.DataDictionary.TryGetCustom(carsKeys[i], out c);
            cars.Add(c);
        }
        for (int i = 0; i < cars.Count; i++)
        {
            GameObject g = GameObject.Instantiate(Resources.Load("ShowBus/" + cars[i].toshow)) as GameObject;
            // Parented without keeping world position, so each model takes busSpace's placement.
            g.transform.SetParent(busSpace, false);
            carShows.Add(g);
            if (cars[i].Key == Main.Sington().GetUserData().nowcar)
            {
                nowCar = i;
            }
        }
    }

    void Start()
    {
        FreashPage();
        BuyCarClick();
        NotificationCenter.DefaultCenter.AddObserver(this, "ChangeColor");
        NotificationCenter.DefaultCenter.AddObserver(this, "ChangeWheel");
        NotificationCenter.DefaultCenter.AddObserver(this, "ChangeBoard");
        NotificationCenter.DefaultCenter.AddObserver(this, "FreashPage");
        buyCarScroller.DragEndEvent += BuyCarDragEnd;
        paintScroller.DragEndEvent += PaintDragEnd;
        wheelScroller.DragEndEvent += WheelDragEnd;
        paintButton._button.onClick.AddListener(PaintClick);
        wheelButton._button.onClick.AddListener(WheelClick);
        upgredeButton._button.onClick.AddListener(UpgradeClick);
        buyCarButton._button.onClick.AddListener(BuyCarClick);

        DOVirtual.DelayedCall(2f, () =>
         {
             if (DailyBonusControl.TodayIsFirstEnterGame())
             {

                 WidgetManager.Instance.Push(WidgetName.DailyPanel_W, true, false, false, false);
             }
         });

        // The tip is scheduled only while its PlayerPrefs counter is below 1 and the
        // first-purchase check passes; ShowGarageTip1 raises the counter.
        if (PlayerPrefs.GetInt("ShowGarageTip1", 0) < 1 && FirstPurchaseSingleton.instance.CheckButtonState())
        {
            Invoke("ShowGarageTip1", 1);
        }
    }

    [ContextMenu("ShowGarageTip1")]
    public void ShowGarageTip1()
    {
        // If any widget is open at that moment the tip is skipped and the counter stays unchanged,
        // so it can show on a later visit.
        if (WidgetManager.Instance.nowStackSize == 0)
        {
            GameObject.Instantiate(Resources.Load("Garege_Tip1"));
            PlayerPrefs.SetInt("ShowGarageTip1", PlayerPrefs.GetInt("ShowGarageTip1", 0) + 1);
        }
    }

    /// <summary>
    /// The scroller's snapped index becomes the car index directly; paint and wheel views then
    /// refresh again with true after FreashPage's false pass.
    /// </summary>
    public void BuyCarDragEnd(int i)
    {
        nowCar = i;
        FreashPage();
        paintItemControl.FreshView(true);
        wheelControl.FreshView(true);
    }

    private GameDataEditor.GDEItemData paintData;

    /// <summary>
    /// The snapped paint_list entry is matched by resource against active cells 3 then 2, and the
    /// first match is tagged as paint and clicked; with no match only the page refreshes.
    /// </summary>
    public void PaintDragEnd(int i)
    {
        GameDataEditor.GDEItemData snappedData = cars[nowCar].paint_list[i];
        CarItemsView view = paintScroller.activeCellViews[3] as CarItemsView;
        CarItemsView view2 = paintScroller.activeCellViews[2] as CarItemsView;
        paintData = view._data;
        if (view._data.resouce == snappedData.resouce)
        {
            view.type = CarItemsView.ItemType.paint;
            view.OnClick();
        }
        else
        {
            if (view2._data.resouce == snappedData.resouce)
            {
                view2.type = CarItemsView.ItemType.paint;
                view2.OnClick();
            }
        }
        FreashPage();
    }

    private GameDataEditor.GDEItemData wheelData;

    /// <summary>
    /// Same matching as PaintDragEnd, using wheel_list and wheelScroller and tagging the clicked
    /// cell as a wheel.
    /// </summary>
    public void WheelDragEnd(int i)
    {
        GameDataEditor.GDEItemData snappedData = cars[nowCar].wheel_list[i];
        CarItemsView view = wheelScroller.activeCellViews[3] as CarItemsView;
        CarItemsView view1 = wheelScroller.activeCellViews[2] as CarItemsView;

        wheelData = view._data;
        if (view._data.resouce == snappedData.resouce)
        {
            view.type = CarItemsView.ItemType.wheel;
            view.OnClick();
        }
        else
        {

            if (view1._data.resouce == snappedData.resouce)
            {
                view1.type = CarItemsView.ItemType.wheel;
                view1.OnClick();
            }
        }
        FreashPage();
    }

    public void OnRealMoneyBuy()
    {
        ZallalinSDK.Instance().BillItem(this, GetNowCar().buycarkeykey);
    }

    /// <summary>
    /// One callback serves both real-money purchases: a locked car is unlocked, while an already
    /// unlocked car goes straight to level 5.
    /// </summary>
    public override void BuySucceeded()
    {
        if (!GetNowCar().isunlcok)
        {
            GetNowCar().isunlcok = true;
            FreashPage();
            MasterAudio.PlaySound("Buy");
        }
        else
        {
            cars[nowCar].nowLevel = 5;
            FreashPage();
            MasterAudio.PlaySound("upgrade");
        }
        ZallalinSDK.Instance().CloseAdMobeInterstitialAllTheTime();
        ZallalinSDK.Instance().CloseAdMobeBannerAllTheTime();
    }


    /// <summary>
    /// With both previews unlocked the car is saved and the level panel opens at once; otherwise
    /// both previews revert to the committed items, a surface refresh is posted and the panel opens
    /// after one second.
    /// </summary>
    public void Play()
    {
        if (cars[nowCar].temppaint.isunlcok && cars[nowCar].tempwheel.isunlcok)
        {
            print("<<<<<<<<<<" + cars[nowCar].temppaint.ToString());
            Main.Sington().GetUserData().nowcar = GetNowCar().Key;
            LevelAndScenePanelControl._instance.Show();
        }
        else
        {
            print(">>>>>>>" + cars[nowCar].nowpaint.ToString());
            cars[nowCar].temppaint = cars[nowCar].nowpaint;
            cars[nowCar].tempwheel = cars[nowCar].nowwheel;
            NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");
            Main.Sington().GetUserData().nowcar = GetNowCar().Key;
            DOVirtual.DelayedCall(1f, () =>
            {
                LevelAndScenePanelControl._instance.Show();
            });

        }
    }

    /// <summary>
    /// A sender that is not a CarItemsView makes the cast throw. An unlocked paint is committed to
    /// nowpaint; a locked one only becomes the previewed temppaint.
    /// </summary>
    void ChangeColor(NotificationCenter.Notification note)
    {
        if (((CarItemsView)note.sender)._data.isunlcok)
        {
            GetNowCar().nowpaint = ((CarItemsView)note.sender)._data;
            NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");
        }
        else
        {
            GetNowCar().temppaint = ((CarItemsView)note.sender)._data;
            NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface_Temp_Color");
        }
        MasterAudio.PlaySound("Paint");
    }

    /// <summary>
    /// Same committed-or-preview split as ChangeColor, applied to wheels.
    /// </summary>
    void ChangeWheel(NotificationCenter.Notification note)
    {
        if (((CarItemsView)note.sender)._data.isunlcok)
        {
            GetNowCar().nowwheel = ((CarItemsView)note.sender)._data;
            NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");
        }
        else
        {
            GetNowCar().tempwheel = ((CarItemsView)note.sender)._data;
            NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface_Temp_Wheel");
        }
        MasterAudio.PlaySound("WheelUpdate");
    }

    public GameDataEditor.GDECarData GetNowCar()
    {
        return cars[nowCar];
    }

    public void OnBack()
    {
        ChangeScene.StartChange("SceneSelect", 2);
    }

    public void OnGiftCarClaim()
    {
        FindObjectOfType<TopBarW>().OnFirstPuechaseClick();
    }

    public void FreashPage()
    {
        CarControl.freshData();
        paintItemControl.FreshView(false);
        wheelControl.FreshView(false);
        for (int i = 0; i < carShows.Count; i++)
        {
            carShows[i].gameObject.SetActive(false);
        }
        carShows[nowCar].gameObject.SetActive(true);
        if (cars[nowCar].isunlcok)
        {
            if (isnowPageLock)
            {
                UITween.HideTween("CarLock");
                isnowPageLock = false;
            }
        }
        else
        {
            // A buycarneedrealmoney of "gift" shows only the claim button; any other value shows
            // the cash and real-money buttons instead.
            if(cars[nowCar].buycarneedrealmoney == "gift")
            {
                this.claimCarButton.gameObject.SetActive(true);
                this.cashBuyCarButton.gameObject.SetActive(false);
                this.realMoneyBuyCarButton.gameObject.SetActive(false);
            }
            else
            {
                this.claimCarButton.gameObject.SetActive(false);
                this.cashBuyCarButton.gameObject.SetActive(true);
                this.realMoneyBuyCarButton.gameObject.SetActive(true);
            }
            
            if (!isnowPageLock)
            {
                UITween.ShowTween("CarLock");
                isnowPageLock = true;
            }
            // ResetCamera is posted on every refresh of a locked car, not only when the lock state
            // changes.
            NotificationCenter.DefaultCenter.PostNotification(this, "ResetCamera");
        }

        upDateNeedMoney.text = "" + cars[nowCar].upDateMoney;
        // Level 5 is the cap: at or above it the upgrade button is hidden.
        if (cars[nowCar].nowLevel >= 5)
        {
            UITween.HideTween("UpgradeButton");
        }
        else
        {
            UITween.ShowTween("UpgradeButton");
        }

        // Stats grow linearly: base + level × per-level add, with the max taken at level 5.
        // Example: speed 40 and speedAdd 4 at level 2 give 48 now and 60 max.
        float speedV = cars[nowCar].speed + cars[nowCar].nowLevel * cars[nowCar].speedAdd;
        float speedVMax = cars[nowCar].speed + 5 * cars[nowCar].speedAdd;
        float handV = cars[nowCar].handl + cars[nowCar].nowLevel * cars[nowCar].handlAdd;
        float handVMax = cars[nowCar].handl + 5 * cars[nowCar].handlAdd;

        // Speed is divided by 70 and handling by 60 for the sliders, so the example shows 48/70 ≈
        // 0.69 and 60/70 ≈ 0.86; Slider clamps anything past its maximum.
        speedLevel.value = speedV / 70;
        speedMaxLevel.value = speedVMax / 70;
        handlLevel.value = handV / 60;
        handlMaxLevel.value = handVMax / 60;

        speedLevel2.value = speedV / 70;
        speedMaxLevel2.value = speedVMax / 70;
        handlLevel2.value = handV / 60;
        handlMaxLevel2.value = handVMax / 60;


        carNeedMoney.text = "" + cars[nowCar].money;
        // The real-money price is the stored string after a dollar sign, with no number
        // formatting.
        CarNeedRealMoneyText.text = "$"+GetNowCar().buycarneedrealmoney;

        // Only a price of exactly 0 shows the OnlyMoney tween.
        if (cars[nowCar].money == 0)
        {
            UITween.ShowTween("OnlyMoney");
        }
        else
        {
            UITween.HideTween("OnlyMoney");
        }
    }

    /// <summary>
    /// Either branch pops the top widget if one is open, else changes scene to Cover, then posts
    /// SetAllUnchoosed; when a previewed item is locked, both previews first revert to the
    /// committed items and a surface refresh is posted.
    /// </summary>
    public void OnBackClick()
    {
        if (cars[nowCar].temppaint.isunlcok && cars[nowCar].tempwheel.isunlcok)
        {
            if (WidgetManager.Instance.nowStackSize >= 1)
            {
                WidgetManager.Instance.Pop(true);
            }
            else
            {
                Debug.Log("Back To Cover!!");
                ChangeScene.StartChange("Cover", 2);
            }
            NotificationCenter.DefaultCenter.PostNotification(this, "SetAllUnchoosed");
        }
        else
        {
            cars[nowCar].temppaint = cars[nowCar].nowpaint;
            cars[nowCar].tempwheel = cars[nowCar].nowwheel;
            NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");
            if (WidgetManager.Instance.nowStackSize >= 1)
            {
                WidgetManager.Instance.Pop(true);
            }
            else
            {
                Debug.Log("Back To Cover!!");
                ChangeScene.StartChange("Cover", 2);
            }
            NotificationCenter.DefaultCenter.PostNotification(this, "SetAllUnchoosed");
        }
    }


    /// <summary>
    /// Only logs fullUpdatekey and requests a rewarded video with this component as target; the
    /// reward is applied by the OnUnityVideoAdCompleted override below.
    /// </summary>
    public void OnFullUpdate()
    {
        Debug.Log(GetNowCar().fullUpdatekey);
        ZallalinSDK.Instance().WatchRewardUnityVideoAd(this);
    }

    /// <summary>
    /// Sets the level straight to 5 rather than adding one.
    /// </summary>
    public override void OnUnityVideoAdCompleted()
    {
        cars[nowCar].nowLevel = 5;
        FreashPage();
        MasterAudio.PlaySound("upgrade");
    }


    /// <summary>
    /// An exact balance is enough: money 100 and upDateMoney 100 leave 0 and add one level.
    /// Otherwise the dialog is given "GoShop", the name of the private method below.
    /// </summary>
    public void OnClickUpdate()
    {
        if (Main.Sington().GetUserData().money >= cars[nowCar].upDateMoney)
        {
            Main.Sington().GetUserData().money -= cars[nowCar].upDateMoney;
            cars[nowCar].nowLevel++;
            FreashPage();
            MasterAudio.PlaySound("upgrade");
        }
        else
        {
            InfoWindowsCtrl.AddInfo(gameObject, "Not enough cash!\nDo you want to buy some?", "GoShop", false, string.Empty);
        }
    }

    /// <summary>
    /// Same balance check using the car's price; a price of 0 unlocks whenever the balance is not
    /// negative.
    /// </summary>
    public void BuyCar()
    {
        if (Main.Sington().GetUserData().money >= cars[nowCar].money)
        {
            Main.Sington().GetUserData().money -= cars[nowCar].money;
            cars[nowCar].isunlcok = true;
            FreashPage();
            MasterAudio.PlaySound("Buy");
        }
        else
        {
            InfoWindowsCtrl.AddInfo(gameObject, "Not enough cash!\nDo you want to buy some?", "GoShop", false, string.Empty);
        }
    }
    private void GoShop()
    {
        WidgetManager.Instance.Push(WidgetName.popShopInMenu, true, false, false, false);
    }

    public void OnLeft()
    {
        // From index 0 the step back is undone, so the first car stays selected and the page just
        // refreshes.
        nowCar--;
        if (nowCar < 0)
        {
            nowCar = 0;
        }
        FreashPage();
    }

    public void OnRight()
    {
        // Passing the end is undone, so nowCar stops at cars.Count - 1; with 8 cars, index 7 stays
        // 7.
        nowCar++;
        if (nowCar == cars.Count)
        {
            nowCar--;
        }
        FreashPage();
    }

    /// <summary>
    /// Each tab handler shows its own banner, hides the other three and marks only its own button
    /// chosen; PaintClick and WheelClick also show lockWatch and hide the WatchAdToUnlockItem
    /// tween.
    /// </summary>
    public void PaintClick()
    {
        UITween.ShowTween("PaintBanner");
        UITween.HideTween("WheelBanner");
        UITween.HideTween("BuyCarBanner");
        UITween.HideTween("UpgardeBanner");

        paintButton.SetChoosed(true);
        wheelButton.SetChoosed(false);
        upgredeButton.SetChoosed(false);
        buyCarButton.SetChoosed(false);

        lockWatch.SetActive(true);
        UITween.HideTween("WatchAdToUnlockItem");
    }

    public void WheelClick()
    {
        UITween.HideTween("PaintBanner");
        UITween.ShowTween("WheelBanner");
        UITween.HideTween("BuyCarBanner");
        UITween.HideTween("UpgardeBanner");

        paintButton.SetChoosed(false);
        wheelButton.SetChoosed(true);
        upgredeButton.SetChoosed(false);
        buyCarButton.SetChoosed(false);

        lockWatch.SetActive(true);
        UITween.HideTween("WatchAdToUnlockItem");
    }

    public void UpgradeClick()
    {
        UITween.HideTween("PaintBanner");
        UITween.HideTween("WheelBanner");
        UITween.HideTween("BuyCarBanner");
        UITween.ShowTween("UpgardeBanner");

        paintButton.SetChoosed(false);
        wheelButton.SetChoosed(false);
        upgredeButton.SetChoosed(true);
        buyCarButton.SetChoosed(false);
        lockWatch.SetActive(false);

        UITween.HideTween("WatchAdToUnlockItem");
    }
    /// <summary>
    /// The only tab handler that refreshes the page, and it closes the watch-ad info through
    /// CloseInfo rather than hiding that tween.
    /// </summary>
    public void BuyCarClick()
    {
        UITween.HideTween("PaintBanner");
        UITween.HideTween("WheelBanner");
        UITween.ShowTween("BuyCarBanner");
        UITween.HideTween("UpgardeBanner");

        paintButton.SetChoosed(false);
        wheelButton.SetChoosed(false);
        upgredeButton.SetChoosed(false);
        buyCarButton.SetChoosed(true);
        lockWatch.SetActive(false);

        FreashPage();

        WatchAdToUnlockItem.CloseInfo();
    }

    /// <summary>
    /// Unlocks the cars at positions 6 and 7 of the loaded list, so it needs at least eight cars in
    /// the schema's key order.
    /// </summary>
    public void firstPurchaseReward()
    {
        cars[6].isunlcok = true;
        cars[7].isunlcok = true;
    }
}
