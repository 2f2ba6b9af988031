/*
 * Drives a speedometer. SetSpeed quantizes a speed into a target fill fraction of maxSpeed, and
 * Update eases the shown fill toward it, up at fillSpeed and down at backSpeed. SetFillAmount then
 * pushes the value to the fill image, the pointer angle, the speed text and the user car's TruckUi
 * arrows. LateUpdate lights left and right indicator images from the input axes and mirrors them
 * onto the car's UI.
 */
using UnityEngine;
using UnityEngine.UI;
using CnControls;

[System.Serializable]
public class SpeedInfo : MonoBehaviour
{
	public bool useShipMaxSpeed;
	public float minTimeScale = .2f;

	public float maxSpeedAddition = 5f;

	public float speedUnit = 100f;

	public float maxSpeed = 15f;

	public float backSpeed = 1f;

	/// <summary>
	/// Number of steps per unit of fill. With 1000 the target fill is truncated to multiples of
	/// 0.001.
	/// </summary>
	public float percentDarkUnit = 1000f;

	public float EngineFactor = 20;

	public Image fillSlot;

	public Text SpeedText;

	public float currentSpeed;

	public float fillSpeed;

	public float currentFillCount;

	public float targetFillAmount;

	public RectTransform pointer;

	public Vector2 pointerRotationLimit;

	public Vector3 currentRotation;

    public GameObject leftLight;
    public GameObject RightLight;
	/// <summary>
	/// Scales the car's raw Speed into the number shown as text.
	/// </summary>
	public float speedFactor;

	public TruckUi carUI;
	private void Start()
	{
		SetFillAmount(0f);
	}

	private void Update()
	{	
        // Under slow time the target is forced to zero, and unscaled time lets the gauge still
        // drain at fillSpeed.
        if (TimeManager.scale<minTimeScale) {
        	targetFillAmount = .0f;
        	currentFillCount = Mathf.MoveTowards(currentFillCount, targetFillAmount, fillSpeed * Time.unscaledDeltaTime);
			SetFillAmount(currentFillCount);
        }
		else if (targetFillAmount != currentFillCount)
		{
			if (targetFillAmount > currentFillCount)
			{
				currentFillCount = Mathf.MoveTowards(currentFillCount, targetFillAmount, fillSpeed * Time.deltaTime);
			}
			else
			{
				currentFillCount = Mathf.MoveTowards(currentFillCount, targetFillAmount, backSpeed * Time.deltaTime);
			}
			SetFillAmount(currentFillCount);
		}
	}

	private void LateUpdate()
	{
        float lrInput = CnInputManager.GetAxis("Horizontal");
		float fbInput = CnInputManager.GetAxis("Vertical");
		if (leftLight && RightLight) {
			// Vertical input below -0.1 lights both indicators. Otherwise only the side of
			// horizontal input past the 0.1 dead zone lights up.
			if (fbInput < -0.1f)
			{
				leftLight.GetComponent<Image>().enabled = true;
				RightLight.GetComponent<Image>().enabled = true;
			}
			else
			{
				leftLight.GetComponent<Image>().enabled = false;
				RightLight.GetComponent<Image>().enabled = false;
				if (Mathf.Abs(lrInput) > 0.1f)
				{
					leftLight.GetComponent<Image>().enabled = lrInput < 0f;
					RightLight.GetComponent<Image>().enabled = lrInput > 0f;
				}
				else
				{
					leftLight.GetComponent<Image>().enabled = false;
					RightLight.GetComponent<Image>().enabled = false;
				}
			}
		
		
			// Fetches the car's UI lazily, because the user car may not exist yet.
			if (carUI == null && CarParkGameRule.single.userCar) {
				carUI = CarParkGameRule.single.userCar.GetComponent<CarMachineCtrl>().ui;
			}

			if (carUI && carUI.leftLightUI && carUI.RightLightUI) {
				// Forces the car UI's indicator objects active, then copies the enabled state of
				// the local indicators onto them.
				carUI.leftLightUI.gameObject.SetActive(true);
				carUI.RightLightUI.gameObject.SetActive(true);
				carUI.leftLightUI.enabled = leftLight.GetComponent<Image>().enabled;
				carUI.RightLightUI.enabled = RightLight.GetComponent<Image>().enabled;
			}
		}
	}
	
	public void SetFillAmount(float currentPercent)
	{
		if (carUI == null && CarParkGameRule.single.userCar) {
			carUI = CarParkGameRule.single.userCar.GetComponent<CarMachineCtrl>().ui;
		}
		if (fillSlot != null)
		{
			fillSlot.fillAmount = currentPercent;
		}
		if (pointer != null)
		{
			// Maps the fill to the pointer angle. With limits (90, -90), a fill of 0.5 gives 0
			// degrees, and Lerp clamps fills outside 0..1.
			currentRotation.z = Mathf.Lerp(pointerRotationLimit.x, pointerRotationLimit.y, currentPercent);
			pointer.localRotation = Quaternion.Euler(currentRotation);
            if (
        	CarParkGameRule.single.userCar) {
				// The text shows the car's live speed times speedFactor, truncated to an int,
				// rather than the eased fill.
				SpeedText.text = (int)(CarParkGameRule.single.userCar.Speed * speedFactor) + string.Empty;
			}
			if (carUI) {
				if (carUI.speedText) {
					carUI.speedText.text = ((int) (CarParkGameRule.single.userCar.Speed * speedFactor)).ToString ();
				}		
				carUI.speedArrow.localRotation = Quaternion.Euler (currentRotation);
	            float targetAngle = CarParkGameRule.single.userCar.Speed;
				targetAngle *= EngineFactor;
				// The engine arrow turns by Speed * EngineFactor degrees clockwise. For example, a
				// speed of 3 gives -60.
				carUI.engineArrow.localEulerAngles = new Vector3 (0, 0, -targetAngle);
			}
		}
	}

	public void SetSpeed(float speedValue)
	{
		// Example: 12.345 with unit 100 becomes 12.34. Against maxSpeed 15 that is 0.8227, which
		// is stored as 0.822.
		currentSpeed = GetCloseFloat(speedValue, speedUnit);
		SetPercent(currentSpeed / maxSpeed);
	}

	private void SetPercent(float percent)
	{
		targetFillAmount = GetCloseFloat(percent, percentDarkUnit);
	}

	public float GetCloseFloat(float value, float unit)
	{
		// The int cast truncates toward zero, so negative values move up toward zero.
		return (int)(value * unit) / unit;
	}
}
