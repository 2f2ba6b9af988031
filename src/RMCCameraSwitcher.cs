/*
 * Pressing C turns off the current camera among all objects tagged MainCamera and turns on the
 * next, wrapping from the last back to the first.
 */
using UnityEngine;

public class RMCCameraSwitcher : MonoBehaviour {

	private GameObject[] cameras;
	private int actCamera = 0;

	void Start () {
		cameras = GameObject.FindGameObjectsWithTag("MainCamera");
	}
	
	void Update () {
		if(Input.GetKeyDown(KeyCode.C)){
			if(actCamera < cameras.Length -1){
				cameras[actCamera].GetComponent<Camera>().enabled = false;
				cameras[actCamera+1].GetComponent<Camera>().enabled = true;
				actCamera++;
			}else{
				// Wraps around: the last camera is turned off and index 0 is turned on.
				actCamera = 0;
				cameras[cameras.Length-1].GetComponent<Camera>().enabled = false;
				cameras[0].GetComponent<Camera>().enabled = true;
			}
		}
	}
}
