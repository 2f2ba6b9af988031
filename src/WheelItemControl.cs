using System.Collections.Generic;

/// <summary>
/// Fills its scroller with the current car's wheel_list.
/// </summary>
public class WheelItemControl : PaintItemControl
{
    protected override CarItemsView.ItemType ItemType
    {
        get { return CarItemsView.ItemType.wheel; }
    }

    protected override List<GameDataEditor.GDEItemData> Items
    {
        get { return Garage.instance.GetNowCar().wheel_list; }
    }
}
