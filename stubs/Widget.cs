// Stand-in for the eeGames widget manager (eeGames.Widget): a stack of the open widgets' names.
using System.Collections.Generic;
using UnityEngine;

namespace eeGames.Widget
{
    public enum WidgetName { DailyPanel_W, popShopInMenu }

    public class WidgetManager : MonoBehaviour
    {
        public static WidgetManager Instance;

        public readonly Stack<WidgetName> openWidgets = new Stack<WidgetName>();

        public int nowStackSize { get { return openWidgets.Count; } }

        void Awake()
        {
            Instance = this;
        }

        public void Push(WidgetName widgetName, bool animate, bool hidePrevious, bool closeAll, bool showUnder)
        {
            openWidgets.Push(widgetName);
        }

        public void Pop(bool animate)
        {
            openWidgets.Pop();
        }
    }
}
