using EnhancedUI.EnhancedScroller;
using UnityEngine;

/// <summary>
/// A paint or wheel cell. A click asks the garage to apply its item.
/// </summary>
public class CarItemsView : EnhancedScrollerCellView
{
    public enum ItemType
    {
        paint,
        wheel
    }

    public GameDataEditor.GDEItemData _data;

    public ItemType type;

    public void OnClick()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, type == ItemType.paint ? "ChangeColor" : "ChangeWheel");
    }

    /// <summary>
    /// Brings this cell to the snap point, then applies it.
    /// </summary>
    public void OnClick_Jump()
    {
        transform.parent.GetComponent<EnhancedScroller>().JumpToDataIndex(dataIndex);
        OnClick();
    }
}
