using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A tab button that is shown chosen or not.
/// </summary>
public class ThreeStateButton : MonoBehaviour
{
    public Button _button;

    public bool isChoosed;

    public void SetChoosed(bool choosed)
    {
        isChoosed = choosed;
    }
}
