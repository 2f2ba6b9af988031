/*
 * Static helpers for tolerant float comparison, a desktop platform check, angle wrapping, time and
 * path formatting, play-mode-aware destroy and instantiate, stepping toward a value, and swapping
 * positions. They keep no state beyond the fixed tolerance, so they can be called in any order.
 */
using UnityEngine;

public static class ExtensionMethod {
	public static float FloatPrecision {
		get{ 
			return 0.0001f;
		}
	}

	/// <summary>
	/// Values count as equal when the gap is strictly under 0.0001, so 1.0 and 1.00005 match but
	/// 1.0 and 1.001 do not.
	/// </summary>
	public static bool FloatEqule(float a,float b){
		if(Mathf.Abs (a - b) < FloatPrecision){
			return true;
		}
		return false;
	}

	public static bool FloatEquleZero(float a){
		return FloatEqule (a, 0f);
	}

	public static bool PcPlatform{
		get{
			// True for Windows and macOS editors, players and web players; every other platform,
			// Linux included, gives false.
			if (Application.platform == RuntimePlatform.WindowsEditor
			   || Application.platform == RuntimePlatform.WindowsPlayer
			   || Application.platform == RuntimePlatform.WindowsWebPlayer) {
				return true;
			} else if (Application.platform == RuntimePlatform.OSXEditor
			          || Application.platform == RuntimePlatform.OSXPlayer
			          || Application.platform == RuntimePlatform.OSXWebPlayer) {
				return true;
			}
			return false;
		}
	}

	public static Vector3 RepeatVectorBy180(Vector3 targetVector){
		// Wraps each angle into [-180, 180): 270 becomes Repeat(450, 360) - 180 = -90.
		targetVector.x = Mathf.Repeat (targetVector.x + 180, 360) - 180;
		targetVector.y = Mathf.Repeat (targetVector.y + 180, 360) - 180;
		targetVector.z = Mathf.Repeat (targetVector.z + 180, 360) - 180;
		return targetVector;
	}

	public static Vector3 RepeatVectorBy360(Vector3 targetVector){
		// Wraps into [0, 360), so -30 becomes 330.
		targetVector.x = Mathf.Repeat (targetVector.x, 360);
		targetVector.y = Mathf.Repeat (targetVector.y, 360);
		targetVector.z = Mathf.Repeat (targetVector.z, 360);
		return targetVector;
	}

	///123 -> 02:03
	public static string GetTimeTypeString (float secondValue,int numLength = 2,string splitStr = ":",int darkLeng = 0,bool longType = false){
		string resultString = string.Empty;
		if (darkLeng > 0) {
			// Rounds first, so a fraction that rounds up to one carries into the seconds.
			secondValue = (float)System.Math.Round (secondValue, darkLeng);
		}
		// Trace for 3723.5 with darkLeng 1: 3723 whole seconds give 1 hour, 2 minutes and 3
		// seconds; the long type yields 01:02:03.5 and the short type folds hours into minutes as
		// 62:03.5.
		int iValue = Mathf.FloorToInt (secondValue);
		int hour = iValue / 3600;
		int minute = (iValue % 3600) / 60;
		int second = iValue % 60;
		string formatString = "D" + numLength.ToString ();
		if (longType) {
			resultString += hour.ToString (formatString) + splitStr + minute.ToString (formatString) + splitStr + second.ToString (formatString);
		} else {
			resultString += (hour*60+minute).ToString (formatString) + splitStr + second.ToString (formatString);
		}

		if (darkLeng > 0) {
			// The fraction formats as "0.5", and dropping its first character keeps ".5" to
			// append.
			resultString += (secondValue - iValue).ToString ("F" + darkLeng.ToString ()).Substring (1);
		}

		return resultString;
	}

	public static string GetShortProjectPath(string path){
		string[] splitedPath = path.Split ('/');
		string targetPath = path;
		// Only paths longer than 50 characters with more than four segments are shortened; the
		// result keeps the first segment and the two before the last, so the final segment is
		// dropped.
		if (path.Length > 50 && splitedPath.Length > 4) {
			targetPath = splitedPath [0] + "/" + ".../" + splitedPath [splitedPath.Length - 3] + "/" + splitedPath [splitedPath.Length - 2];
		}
		return targetPath;
	}

	public static void DestroyObject(Object targetGameObject){
		// Play mode defers destruction to the end of the frame; edit mode destroys at once because
		// Destroy is not allowed there.
		if (Application.isPlaying) {
			GameObject.Destroy (targetGameObject);
		} else {
			GameObject.DestroyImmediate (targetGameObject);
		}
	}

	public static float MoveTowards(float currentValue, float targetValue, float maxDelta){
		// Steps by maxDelta's size until within one step, then snaps: going from 0 toward 5 by 2
		// gives 2, 4, then 5.
		if (Mathf.Abs (currentValue - targetValue) > Mathf.Abs (maxDelta)) {
			if (currentValue > targetValue) {
				currentValue -= maxDelta;
			} else {
				currentValue += maxDelta;
			}
		} else {
			currentValue = targetValue;
		}
		return currentValue;
	}

	public static Object Instantiate(Object original){
		if (original == null) {
			return null;
		}
		return Object.Instantiate (original);
	}

	public static void SwapPosition(ref Transform a,ref Transform b,bool localPosition = true){
		Vector3 tempPosition;
		if (localPosition) {
			tempPosition = a.localPosition;
			a.localPosition = b.localPosition;
			b.localPosition = tempPosition;
		} else {
			tempPosition = a.position;
			a.position = b.position;
			b.position = tempPosition;
		}
		return;
	}

	public static void SwapPosition(ref RectTransform a,ref RectTransform b,bool localPosition = true){
		Vector3 tempPosition;
		if (localPosition) {
			tempPosition = a.localPosition;
			a.localPosition = b.localPosition;
			b.localPosition = tempPosition;
		} else {
			tempPosition = a.position;
			a.position = b.position;
			b.position = tempPosition;
		}
		return;
	}

	public static void Quit(){
		Application.Quit ();
	}
}
