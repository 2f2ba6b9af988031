/*
 * Draws the attached Rigidbody's velocity vector and its magnitude as speed in an on-screen label.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class RigidbodyInfoShow : MonoBehaviour
{
	public Rigidbody targetRigidbody;

	private void Start()
	{
		targetRigidbody = gameObject.GetComponent<Rigidbody>();
	}

	private void OnGUI()
	{
		GUILayout.BeginArea(new Rect(50f, 50f, 1000f, 100f));
		GUILayout.Label("Velocity : " + targetRigidbody.velocity + " Speed :" + targetRigidbody.velocity.magnitude);
		GUILayout.EndArea();
	}
}
