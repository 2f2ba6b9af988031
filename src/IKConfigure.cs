/*
 * Serializable per-goal IK setting that AnimatorIKControl reads each IK pass.
 */
using UnityEngine;

[System.Serializable]
public class IKConfigure{
	public bool ikActive;
	public AvatarIKGoal targetIk;
	public Transform targetTransform;
	public float weight = 1.0f;
}
