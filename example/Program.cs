/*
 * Runs the garage from the command line. It builds the scene, runs half a second of frames and
 * prints the page. Then, for each argument, it either presses OK on the info window or invokes the
 * public parameterless Garage method of that name by reflection, runs another half second, and
 * prints the click and the page. An unknown name stops the run at once with exit code 1, and later
 * arguments are not applied.
 */
using System;
using System.Linq;
using System.Reflection;
using eeGames.Widget;
using UnityEngine;

/// <summary>
/// The host's part: builds the garage scene, applies the clicks named on the command line (a
/// public method of Garage, or OK of the info window), running frames after each, and prints the page.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        Garage garage = GarageScene.Build();
        Host.RunFor(0.5f);
        Console.WriteLine(Page(garage));
        foreach (string click in args)
        {
            if (click == "OK")
            {
                InfoWindowsCtrl.instance.OnOk();
            }
            else
            {
                // Passing Type.EmptyTypes matches only an overload with no parameters, and the
                // name is matched case-sensitively, so "play" does not find Play.
                MethodInfo handler = typeof(Garage).GetMethod(click, BindingFlags.Public | BindingFlags.Instance, Type.EmptyTypes);
                if (handler == null)
                {
                    Console.Error.WriteLine("No such click: " + click);
                    return 1;
                }
                handler.Invoke(garage, null);
            }
            Host.RunFor(0.5f);
            Console.WriteLine("> " + click);
            Console.WriteLine(Page(garage));
        }
        return 0;
    }

    /// <summary>
    /// Builds the page as seven lines: the current car, its price, four bar values, the money, the
    /// open widgets, the loaded level and the info message. Newlines in the message are replaced by
    /// spaces so it stays on one line.
    /// </summary>
    public static string Page(Garage garage)
    {
        GameDataEditor.GDECarData car = garage.GetNowCar();
        InfoWindowsCtrl info = InfoWindowsCtrl.instance;
        return string.Join(Environment.NewLine,
            "Car: " + car.Key + (car.isunlcok ? " (owned)" : " (locked)") + ", level " + car.nowLevel,
            "Price: " + garage.carNeedMoney.text + " cash, " + garage.CarNeedRealMoneyText.text,
            string.Format("Bars: speed {0:F2} of {1:F2}, handling {2:F2} of {3:F2}",
                garage.speedLevel.value, garage.speedMaxLevel.value, garage.handlLevel.value, garage.handlMaxLevel.value),
            "Money: " + global::Main.Sington().GetUserData().money,
            "Widgets: " + (WidgetManager.Instance.nowStackSize == 0 ? "none" : string.Join(", ", WidgetManager.Instance.openWidgets)),
            "Scene: " + Application.loadedLevelName,
            "Info: " + (info.window.activeSelf ? info.messageText.text.Replace("\n", " ") : "none"));
    }
}
