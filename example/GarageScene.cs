/*
 * Builds the garage scene in code and returns its Garage. It first loads the game data through
 * Main and the "Garage" level, then creates the shared objects the garage relies on: the widget
 * manager, the top bar, the info window, the level panel and one UITween per entry of TweenNames.
 * It then makes an inactive root, adds the Garage component, and fills each of its fields with a
 * new child object carrying the needed UI component. It also wires the three list controls to
 * their scrollers and cell prefabs. Only then is the root activated and one frame run.
 */
using EnhancedUI.EnhancedScroller;
using eeGames.Widget;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the garage scene from code, as the scene holds it, in place of the engine's scene file.
/// </summary>
public static class GarageScene
{
    /// <summary>
    /// One UITween object is made per entry, and its tweenName is the entry itself; UITween's
    /// static calls find parts by exact string match, so the names used elsewhere must match these
    /// strings as written.
    /// </summary>
    public static readonly string[] TweenNames =
    {
        "CarLock", "UpgradeButton", "OnlyMoney", "PaintBanner", "WheelBanner", "BuyCarBanner", "UpgardeBanner", "WatchAdToUnlockItem"
    };

    public static Garage Build()
    {
        // This is called first so the data file is loaded before anything below reads cars or user
        // data.
        Main.Sington();
        Application.LoadLevel("Garage");
        new GameObject("WidgetManager").AddComponent<WidgetManager>();
        new GameObject("TopBar").AddComponent<TopBarW>();

        // The info window and level panel are created active, so in Unity their Awake runs at once
        // and sets their static instance before the garage can use it.
        InfoWindowsCtrl info = new GameObject("InfoWindows").AddComponent<InfoWindowsCtrl>();
        info.window = Child("Window", info.transform);
        info.messageText = Child("Message", info.window.transform).AddComponent<Text>();
        info.cancelButton = Child("Cancel", info.window.transform);
        // The window starts hidden, and AddInfo shows it; Program's page reports "none" while it
        // stays inactive.
        info.window.SetActive(false);

        LevelAndScenePanelControl levels = new GameObject("LevelAndScenePanel").AddComponent<LevelAndScenePanelControl>();
        levels.panel = Child("Panel", levels.transform);
        levels.panel.SetActive(false);

        // These must exist before the SetTweenHide call below, because UITween finds parts by
        // searching the live objects and would find nothing otherwise.
        foreach (string tweenName in TweenNames)
        {
            UITween tween = new GameObject(tweenName).AddComponent<UITween>();
            tween.tweenName = tweenName;
        }
        // The page starts unlocked, so the lock is hidden.
        UITween.SetTweenHide("CarLock");

        GameObject root = new GameObject("Garage");
        // In Unity, components added to an inactive object get Awake only when the object is
        // activated, so every field set below is already in place when Garage starts.
        root.SetActive(false);
        Garage garage = root.AddComponent<Garage>();
        garage.busSpace = Child("BusSpace", root.transform).transform;
        garage.ccamera = Child("Camera", root.transform).transform;
        garage.carNeedMoney = Label("CarNeedMoney", root);
        garage.upDateNeedMoney = Label("UpDateNeedMoney", root);
        garage.fullDateNeedMoney = Label("FullDateNeedMoney", root);
        garage.CarNeedRealMoneyText = Label("CarNeedRealMoney", root);
        garage.speedLevel = Bar("SpeedLevel", root);
        garage.speedMaxLevel = Bar("SpeedMaxLevel", root);
        garage.handlLevel = Bar("HandlLevel", root);
        garage.handlMaxLevel = Bar("HandlMaxLevel", root);
        garage.speedLevel2 = Bar("SpeedLevel2", root);
        garage.speedMaxLevel2 = Bar("SpeedMaxLevel2", root);
        garage.handlLevel2 = Bar("HandlLevel2", root);
        garage.handlMaxLevel2 = Bar("HandlMaxLevel2", root);
        garage.cashBuyCarButton = Child("CashBuyCar", root.transform).AddComponent<Button>();
        garage.realMoneyBuyCarButton = Child("RealMoneyBuyCar", root.transform).AddComponent<Button>();
        garage.claimCarButton = Child("ClaimCar", root.transform).AddComponent<Button>();
        garage.lockWatch = Child("LockWatch", root.transform);
        garage.paintButton = Tab("PaintButton", root);
        garage.wheelButton = Tab("WheelButton", root);
        garage.upgredeButton = Tab("UpgradeButton", root);
        garage.buyCarButton = Tab("BuyCarButton", root);

        garage.buyCarScroller = Scroller("BuyCarScroller", root);
        garage.paintScroller = Scroller("PaintScroller", root);
        garage.wheelScroller = Scroller("WheelScroller", root);
        // Each control is given its scroller and cell prefab here; their fill methods set the
        // scroller's Delegate themselves when they refresh.
        garage.CarControl = root.AddComponent<BuyCarControl>();
        garage.CarControl.scroller = garage.buyCarScroller;
        garage.CarControl.cellViewPrefab = Cell<BuyCarItemView>("CarCell", root);
        garage.paintItemControl = root.AddComponent<PaintItemControl>();
        garage.paintItemControl.scroller = garage.paintScroller;
        garage.paintItemControl.cellViewPrefab = Cell<CarItemsView>("PaintCell", root);
        garage.wheelControl = root.AddComponent<WheelItemControl>();
        garage.wheelControl.scroller = garage.wheelScroller;
        garage.wheelControl.cellViewPrefab = Cell<CarItemsView>("WheelCell", root);

        // Activation comes last, after every field is set, and the frame that follows lets the
        // components start on the wired scene.
        root.SetActive(true);
        Host.RunFrame();
        return garage;
    }

    private static GameObject Child(string name, Transform parent)
    {
        GameObject g = new GameObject(name);
        g.transform.SetParent(parent, false);
        return g;
    }

    private static Text Label(string name, GameObject root)
    {
        return Child(name, root.transform).AddComponent<Text>();
    }

    private static Slider Bar(string name, GameObject root)
    {
        return Child(name, root.transform).AddComponent<Slider>();
    }

    /// <summary>
    /// The tab's _button is added to the same object, so the tab and its Button share one
    /// GameObject.
    /// </summary>
    private static ThreeStateButton Tab(string name, GameObject root)
    {
        ThreeStateButton tab = Child(name, root.transform).AddComponent<ThreeStateButton>();
        tab._button = tab.gameObject.AddComponent<Button>();
        return tab;
    }

    private static EnhancedScroller Scroller(string name, GameObject root)
    {
        // A scroller object gets a FreeClick as well as the EnhancedScroller, which is the
        // component returned.
        GameObject g = Child(name, root.transform);
        g.AddComponent<FreeClick>();
        return g.AddComponent<EnhancedScroller>();
    }

    /// <summary>A cell prefab: kept inactive, outside the scroller.</summary>
    private static T Cell<T>(string name, GameObject root) where T : Component
    {
        // The prefab is deactivated before its component is added. The scroller activates each
        // copy it makes, so only the copies show, while the prefab stays inactive under the root.
        GameObject g = Child(name, root.transform);
        g.SetActive(false);
        return g.AddComponent<T>();
    }
}
