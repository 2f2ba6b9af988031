/*
 * Drives Animator IK goals from a list of configurations, each pinning one avatar goal to a scene
 * transform. Unity's IK callback walks the list and, for each entry, either pushes the target's
 * position and rotation at the entry's weight or zeroes both weights so the animation plays
 * unchanged. The weight setters edit the shared list entries that the next IK pass reads. Render
 * toggling shows or hides the target markers' meshes, and they start hidden.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class AnimatorIKControl : MonoBehaviour {
	public Animator animator;

	public List<IKConfigure> iKConfigures = new List<IKConfigure>();

	// Use this for initialization
	void Start () {
		DisableRender ();
	}

	[ContextMenu("DisableRender")]
	public void DisableRender(){
		ToggleTargetTransformRender (false);
	}

	[ContextMenu("EnableRender")]
	public void EnableRender(){
		ToggleTargetTransformRender (true);
	}

	/// <summary>
	/// Entries without a target, or whose target has no MeshRenderer, are skipped silently.
	/// </summary>
	void ToggleTargetTransformRender(bool flag){
		for (int i = 0; i < iKConfigures.Count; i++) {
			if (iKConfigures [i].targetTransform == null) {
				continue;
			}
			MeshRenderer meshRender = iKConfigures [i].targetTransform.GetComponent<MeshRenderer> ();
			if (meshRender != null) {
				meshRender.enabled = flag;
			}
		}
	}

	//当产生此函数产生作用时就会自动执行，但前提是Animator要设置IK Pass为true  
	void OnAnimatorIK()
	{          
		// With no Animator assigned, no goal is touched in this pass.
		if (animator != null)
		{
			for (int i = 0; i < iKConfigures.Count; i++) {
				OnAnimatorIK (iKConfigures[i]);
			}
		}          
	}


	public void OnAnimatorIK(IKConfigure configure){
		if (configure.ikActive && configure.targetTransform!=null) {
			animator.SetIKPositionWeight(configure.targetIk,configure.weight);  
			animator.SetIKRotationWeight(configure.targetIk,configure.weight);  

			animator.SetIKPosition(configure.targetIk,configure.targetTransform.position);  
			animator.SetIKRotation(configure.targetIk,configure.targetTransform.rotation);  
		}else{
			animator.SetIKPositionWeight(configure.targetIk,0);  
			animator.SetIKRotationWeight(configure.targetIk,0);  
		}
	}

	public void SetIkControlWeight(float targetWeight){
		for (int i=0;i< iKConfigures.Count;i++){
			iKConfigures [i].weight = targetWeight;
		}
	}

	public void SetTargetIkControlWeight(AvatarIKGoal targetIk,float targetWeight){
		for (int i=0;i< iKConfigures.Count;i++){
			if (iKConfigures [i].targetIk == targetIk) {
				iKConfigures [i].weight = targetWeight;
			}
		}
	}
}
