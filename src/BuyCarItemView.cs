using EnhancedUI.EnhancedScroller;

/// <summary>
/// A car cell of the buy-car list.
/// </summary>
public class BuyCarItemView : EnhancedScrollerCellView
{
    public void OnClick()
    {
        Garage.instance.BuyCarDragEnd(dataIndex);
    }
}
