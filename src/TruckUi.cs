/*
 * Holds references to a vehicle dashboard's UI parts, most of which SpeedInfo rotates, fills or
 * toggles.
 */
using UnityEngine;
using UnityEngine.UI;

public class TruckUi : MonoBehaviour {
	public RectTransform speedArrow;
	public RectTransform engineArrow;
    public Image leftLightUI;
	public Image RightLightUI;			
	public Image NearLightUI;
	public Text speedText;
}
