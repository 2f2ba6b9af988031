/*
 * Walks a passenger character along a spline onto or off a motorbike and switches its animator
 * between walking, standing on the bike and standing idle. BeginGetOn or BeginGetOff pins one end
 * of the given spline, resets the progress state and starts a delay. Update then advances along
 * the active path each frame, snapping every point to the ground with a downward linecast. Near
 * the path's end it turns to the target's yaw and calls EndWalkOn or EndWalkOff. The skip methods
 * post the end notification at once and schedule the end call, and the skip flag keeps Update from
 * ending the walk a second time.
 */
using DG.Tweening;
using ExtensityMethodLibrary.Extensions;
using UnityEngine;

public class MotorPassagerAnimator : MonoBehaviour
{
	/// <summary>
	/// Start fills in this helper's animator from the Animator on the same GameObject.
	/// </summary>
	public AnimatorIKControl passagerIkAnimator;

	public bool skipGettingOn;

	public bool isGettingOn;

	public bool skipGettingOff;

	public bool isGettingOff;

	/// <summary>
	/// isGetOn and isGetOff are raised only by EndWalkOn and EndWalkOff, and each Begin method
	/// clears both.
	/// </summary>
	public bool isGetOn;

	public bool isGetOff;

	public float movePositionLerpSpeed = 10f;

	/// <summary>
	/// Used by RotateTowards, so it is a turn rate in degrees per second rather than a lerp factor.
	/// </summary>
	public float moveRotationLerpSpeed = 10f;

	/// <summary>
	/// Distance along the spline covered per second, in the spline's own units.
	/// </summary>
	public float moveSpeed = 0.3f;

	/// <summary>
	/// The spline TF reached after moveSpeed of distance, which is used to turn distances into TF.
	/// </summary>
	public float percentMoveSpeed;

	public Vector3 targetRotation;

	public float pathPercent;

	public float pathLength;

	public float finishOffsetDistance = 0.5f;

	/// <summary>
	/// Recomputed by each Begin method from finishOffsetDistance, so a value set in the inspector
	/// is overwritten.
	/// </summary>
	public float finishOffsetDistancePercent = 0.1f;

	public float adjustRotationDuration = 0.5f;

	public CurvySpline getOnPath;

	public Transform getOnTargetEndPosition;

	public GameObject getOnParkingArea;

	public CurvySpline getOffPath;

	public Transform getOffTargetEndPosition;

	public GameObject getOffParkingArea;

	/// <summary>
	/// While this is zero or more, Update only counts it down and the character stays still.
	/// </summary>
	public float moveDelayTimeLeft;

	public LayerMask groundLayerMask;

	private void Start()
	{
		passagerIkAnimator.animator = gameObject.GetComponent<Animator>();
		isGettingOn = false;
		isGettingOff = false;
		SetPassagerIdleStand();
		// Drops the character onto the ground under its starting position.
		transform.position = GetGroundPosition(transform.position, groundLayerMask);
	}

	private void Update()
	{
		if (moveDelayTimeLeft < 0f)
		{
			if (isGettingOn)
			{
				// pathLength holds the distance walked, and DistanceToTF turns it into the
				// spline's 0..1 parameter.
				pathLength += moveSpeed * Time.deltaTime;
				pathPercent = getOnPath.DistanceToTF(pathLength);
				// Lerping toward the ground-snapped spline point makes the character trail the
				// path point smoothly instead of jumping to it.
				transform.position = Vector3.Lerp(transform.position, GetGroundPosition(getOnPath.Interpolate(pathPercent), groundLayerMask), movePositionLerpSpeed * Time.deltaTime);
				// Only the yaw comes from the spline, so the x and z of targetRotation keep
				// whatever values they already hold.
				targetRotation.y = getOnPath.GetOrientationFast(pathPercent).eulerAngles.y;
				transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(targetRotation), moveRotationLerpSpeed * Time.deltaTime);
				// Finishes once the remaining TF is within finishOffsetDistancePercent, unless a
				// skip has taken over the ending.
				if (pathPercent + finishOffsetDistancePercent >= 1f && !skipGettingOn)
				{
					// Clearing the flag first stops the next frame from starting another rotate
					// tween.
					isGettingOn = false;
					if (getOnTargetEndPosition != null)
					{
						// Only the yaw turns to the target's, while x and z stay as they are.
						// SetUpdate(false) lets the tween follow the scaled game time.
						transform.DORotate(new Vector3(transform.rotation.eulerAngles.x, getOnTargetEndPosition.rotation.eulerAngles.y, transform.rotation.eulerAngles.z), adjustRotationDuration).SetUpdate(false).OnComplete(EndWalkOn);
					}
					else
					{
						EndWalkOn();
					}
				}
			}
			if (isGettingOff)
			{
				pathLength += moveSpeed * Time.deltaTime;
				pathPercent = getOffPath.DistanceToTF(pathLength);
				transform.position = Vector3.Lerp(transform.position, GetGroundPosition(getOffPath.Interpolate(pathPercent), groundLayerMask), movePositionLerpSpeed * Time.deltaTime);
				targetRotation.y = getOffPath.GetOrientationFast(pathPercent).eulerAngles.y;
				transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(targetRotation), moveRotationLerpSpeed * Time.deltaTime);
				if (pathPercent + finishOffsetDistancePercent >= 1f && !skipGettingOff)
				{
					isGettingOff = false;
					if (getOffTargetEndPosition != null)
					{
						transform.DORotate(new Vector3(transform.rotation.eulerAngles.x, getOffTargetEndPosition.rotation.eulerAngles.y, transform.rotation.eulerAngles.z), adjustRotationDuration).SetUpdate(false).OnComplete(EndWalkOff);
					}
					else
					{
						EndWalkOff();
					}
				}
			}
		}
		else
		{
			moveDelayTimeLeft -= Time.deltaTime;
		}
	}

	public void BeginGetOn(CurvySpline targetCurvySpline, Transform endTargetTransform, float delayTime = 0.5f)
	{
		getOnTargetEndPosition = endTargetTransform;
		// Moves the spline's first visible control point to the character so that the path starts
		// where it stands. The refresh must run before any DistanceToTF call.
		targetCurvySpline.FirstVisibleControlPoint.Position = transform.position;
		targetCurvySpline.RefreshImmediately();
		getOnPath = targetCurvySpline;
		percentMoveSpeed = getOnPath.DistanceToTF(moveSpeed);
		// Linear estimate of the TF for finishOffsetDistance. Example: moveSpeed 0.3 with
		// DistanceToTF(0.3) = 0.03 and a distance of 0.5 gives 0.03 * (0.5 / 0.3) = 0.05, so the
		// walk ends at TF 0.95.
		finishOffsetDistancePercent = percentMoveSpeed * (finishOffsetDistance / moveSpeed);
		isGettingOn = true;
		isGettingOff = false;
		isGetOn = false;
		isGetOff = false;
		// A skip of an earlier walk on does not carry over to this one.
		skipGettingOn = false;
		pathPercent = 0f;
		pathLength = 0f;
		moveDelayTimeLeft = delayTime;
		// The walk animation starts after the same delay as the movement.
		SetPassagerWalkWithDelay(delayTime, 0.1f);
		NotificationCenter.DefaultCenter.PostNotification(this, "MotorBikeBeginGetOn");
	}

	public void EndWalkOn()
	{
		isGettingOn = false;
		isGettingOff = false;
		isGetOn = true;
		isGetOff = false;
		// Removes the parking area's minimap marker component, if there is one.
		DestroyMiniMapPoint(getOnParkingArea);
		if (!skipGettingOn)
		{
			// On a skipped walk SkipWalkOn has already posted the end notification, so only the
			// shorter-delay stand runs here.
			SetPasagerMotorStand(0.5f, 0.1f);
            NotificationCenter.DefaultCenter.PostNotification(this, "MotorBikeEndGetOn");
		}
		else
		{
			SetPasagerMotorStand(0.1f, 0.1f);
		}
	}

	public void SetToWalkOnTargetPosition()
	{
		Debug.Log("SetToWalkOnTargetPosition " + Time.deltaTime);
		// Stops tweens on this transform, such as the closing rotate, without completing them.
		transform.DOKill();
	}

	public void SkipWalkOn()
	{
		if (!skipGettingOn)
		{
			NotificationCenter.DefaultCenter.PostNotification(this, "MotorBikeEndGetOn");
			skipGettingOn = true;
			// skipGettingOn stays set until the next BeginGetOn. While it is set, Update leaves
			// the end of this walk to the delayed call below.
			DOVirtual.DelayedCall(0.45f, delegate
			{
				EndWalkOn();
			});
		}
	}

	public void BeginGetOff(CurvySpline targetCurvySpline, Transform endTargetTransform, float delayTime = 0.5f)
	{
		getOffTargetEndPosition = endTargetTransform;
		// endTargetTransform must not be null here because its position is read at once. The
		// spline's last point moves to the target and the refresh updates its geometry.
		targetCurvySpline.LastVisibleControlPoint.Position = getOffTargetEndPosition.position;
		targetCurvySpline.RefreshImmediately();
		getOffPath = targetCurvySpline;
		percentMoveSpeed = getOffPath.DistanceToTF(moveSpeed);
		finishOffsetDistancePercent = percentMoveSpeed * (finishOffsetDistance / moveSpeed);
		isGettingOn = false;
		isGettingOff = true;
		isGetOn = false;
		isGetOff = false;
		skipGettingOff = false;
		pathPercent = 0f;
		pathLength = 0f;
		moveDelayTimeLeft = delayTime;
		SetPassagerWalkWithDelay(delayTime, 0.1f);
        NotificationCenter.DefaultCenter.PostNotification(this, "MotorBikeBeginGetOff");
	}

	public void EndWalkOff()
	{
		Debug.Log("EndWalkOff");
		isGettingOn = false;
		isGettingOff = false;
		isGetOn = false;
		isGetOff = true;
		// The idle stand starts whether or not the walk was skipped. The marker and the
		// notification are left to SkipWalkOff in the skipped case.
		SetPassagerIdleStand(0f, 0.5f);
		if (!skipGettingOff)
		{
			DestroyMiniMapPoint(getOffParkingArea);
			NotificationCenter.DefaultCenter.PostNotification(this, "MotorBikeEndGetOff");
		}
	}

	public void SkipWalkOff()
	{
		if (!skipGettingOff)
		{
			DestroyMiniMapPoint(getOffParkingArea);
			NotificationCenter.DefaultCenter.PostNotification(this, "MotorBikeEndGetOff");
			skipGettingOff = true;
			DOVirtual.DelayedCall(0.3f, delegate
			{
				EndWalkOff();
			});
		}
	}

	public void SetToWalkOffTargetPosition()
	{
		Debug.Log("SetToWalkOffTargetPosition " + Time.deltaTime);
		if (getOffTargetEndPosition != null)
		{
			// Snaps at once to the ground under the end target and takes on its yaw.
			transform.position = GetGroundPosition(getOffTargetEndPosition.position, groundLayerMask);
			Debug.Log("Target WalkOff Point Position : " + GetGroundPosition(getOffTargetEndPosition.position, groundLayerMask));
			targetRotation.y = getOffTargetEndPosition.eulerAngles.y;
			transform.rotation = Quaternion.Euler(targetRotation);
		}
		else
		{
			// With no end target, TF 1 is the end of the get-off path.
			transform.position = GetGroundPosition(getOffPath.Interpolate(1f), groundLayerMask);
			Debug.Log("Target WalkOff Path Position : " + GetGroundPosition(getOffPath.Interpolate(1f), groundLayerMask));
			targetRotation.y = getOffPath.GetOrientationFast(1f).eulerAngles.y;
			transform.rotation = Quaternion.Euler(targetRotation);
		}
	}

	/// <summary>
	/// Removes only the MiniMapPoint component, and the GameObject stays. A null object or a
	/// missing component is ignored.
	/// </summary>
	private void DestroyMiniMapPoint(GameObject targetObject)
	{
		if (targetObject != null)
		{
			MiniMapPoint component = targetObject.GetComponent<MiniMapPoint>();
			if (component != null)
			{
				Destroy(component);
			}
		}
	}
	
	[ContextMenu("SetPassagerIdleStand")]
	public void SetPassagerIdleStand()
	{
		SetPassagerIdleStand(0f, 0.1f);
	}

	public void SetPassagerIdleStand(float delayTime, float crossfadeDuration = .5f)
	{
		// The IK weight drops at once, while the animation and layer changes wait for delayTime.
		passagerIkAnimator.SetIkControlWeight(0f);
		DOVirtual.DelayedCall(delayTime, delegate
		{
			passagerIkAnimator.animator.Play("PassagerIdleStand");
		});
		DOVirtual.DelayedCall(delayTime, delegate
		{
			passagerIkAnimator.animator.SetLayerWeight(1, 0f);
		});
	}

	[ContextMenu("SetPasagerMotorStand")]
	public void SetPasagerMotorStand()
	{
		SetPasagerMotorStand(0f, 0.1f);
	}


	public void SetPasagerMotorStand(float delayTime, float crossfadeDuration = .5f)
	{
		// All three changes run together after delayTime: IK fully on, the bike stand state, and
		// layer 1 at full weight.
		DOVirtual.DelayedCall(delayTime, delegate
		{
			passagerIkAnimator.SetIkControlWeight(1f);
		});
		DOVirtual.DelayedCall(delayTime, delegate
		{
			passagerIkAnimator.animator.Play("MotorBikeStand");
		});
		DOVirtual.DelayedCall(delayTime, delegate
		{
			passagerIkAnimator.animator.SetLayerWeight(1, 1f);
		});
	}

	[ContextMenu("SetPassagerWalkWithDelay")]
	public void SetPassagerWalkWithDelay()
	{
		SetPassagerWalkWithDelay(0f, 0.1f);
	}

    public void SetPassagerWalkWithDelay(float delayTime, float crossfadeDuration = .5f)
	{
		// IK turns off at once so the walk is not pulled toward the bike pose during the delay.
		passagerIkAnimator.SetIkControlWeight(0f);
		DOVirtual.DelayedCall(delayTime, delegate
		{
			passagerIkAnimator.animator.Play("PassagerWalk");
		});
		DOVirtual.DelayedCall(delayTime, delegate
		{
			passagerIkAnimator.animator.SetLayerWeight(1, 0f);
		});
	}

	public Vector3 GetGroundPosition(Vector3 sourcePosition, LayerMask targetLayerMask)
	{
		Vector3 result = sourcePosition;
		RaycastHit hitInfo;
		// Casts from 10 units above to 10 below. For example, a source at y = 2 with ground at y =
		// 0 returns the hit at y = 0, and with no hit on the mask the source comes back unchanged.
		if (Physics.Linecast(sourcePosition + Vector3.up * 10f, sourcePosition - Vector3.up * 10f, out hitInfo, targetLayerMask))
		{
			Debug.DrawLine(sourcePosition + Vector3.up * 10f, hitInfo.point);
			result = hitInfo.point;
		}
		return result;
	}
}
