/*
 * Credits a reward to the user's money and shows it on a text counter, either at once or counting
 * up over one second. A normal reward adds the given amount; otherwise each listed text adds its
 * number times multiPle as a bonus. Animated rewards also pop a money icon, play its cached
 * UITween components or move it toward the counter, hide it after a second, and delay the purchase
 * sound to match. Every text involved must hold a plain integer, since each is parsed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class RewardResponseNew : MonoBehaviour {
	public Text targetText;
	public bool isNeedAnimate;
	public bool isCompleteDisappeared = true;
	public bool isNormalReward = true;

	public GameObject moneyImgObj;

	[Header("总的额外奖励")]
	public Text moneyBonus;

	public List<Text> desireTextList = new List<Text>();
	public int multiPle = 1;

	private UITween[] moneyTweens;

	// Use this for initialization
	void Start () {
		if (moneyImgObj) {
			moneyTweens = moneyImgObj.GetComponents<UITween> ();
			// Tweens are cached before the icon is hidden so later reward calls can replay them.
			moneyImgObj.SetActive (false);
		}
	}

	void Update () {
	}
		
	private int realReward;

	private void moneyImgAni(){
		if (moneyImgObj) {
			moneyImgObj.SetActive (true);
		}
		moneyBonus.text = "+" + realReward;
		if (moneyTweens != null && moneyTweens.Length > 0) {
			for (int i = 0; i < moneyTweens.Length; i++) {
				UITween.ShowTween (moneyTweens [i].tweenName);
			}
		} else {
			Debug.Log ("moneyTweens________Null");
			if (moneyImgObj && targetText) {
				StartCoroutine (doMove (moneyImgObj.GetComponent<RectTransform> (), targetText.rectTransform,1f));
			}
		}

		DOVirtual.DelayedCall (1f, delegate {
			if (this.moneyImgObj) {
				this.moneyImgObj.SetActive(false);
			}
		});
	}

	IEnumerator doMove(RectTransform _fromRect,RectTransform _toRect,float duration){
		float timer = 0.0f;
		while (timer <= duration) {
			timer += Time.unscaledDeltaTime;
			// Lerping from the current position with a growing ratio eases in and lands on the
			// target once the ratio reaches one; unscaled time keeps it moving when time scale is
			// zero.
			_fromRect.position = Vector2.Lerp(_fromRect.position,_toRect.position,timer/duration);
			yield return null;
		}
	}

	public void onReward(int reward){
		if (isCompleteDisappeared) {
			this.transform.localScale = Vector3.zero;
		}
		if (isNormalReward) {
			realReward = reward;
			Main.Sington().GetUserData().money += reward;

			if (isNeedAnimate) {
				StartCoroutine (doAnim (targetText, reward, 1.0f, null));
				moneyImgAni ();

				DOVirtual.DelayedCall (1f, delegate {
					MasterAudio.PlaySound("Buy");
				});
			} else {
				targetText.text = (int.Parse(targetText.text) + reward).ToString();
				MasterAudio.PlaySound("Buy");
			}
		} else {
			// With texts "10" and "20" and multiPle 2, the bonus is 20 + 40 = 60; unanimated texts
			// become 30 and 60, and the counter rises by 60.
			int totalBouns = 0;
			if (desireTextList.Count > 0) {
				foreach (Text tempText in desireTextList) {
					int listedNum =int.Parse (tempText.text);
					totalBouns += listedNum * multiPle;
					if (isNeedAnimate) {
						StartCoroutine (doAnim (tempText, listedNum*multiPle, 1.0f, null));
					} else {
						tempText.text = (listedNum*(1+multiPle)).ToString ();
					}
				}
			}

			realReward = totalBouns;

			if (isNeedAnimate) {
				StartCoroutine (doAnim (targetText, totalBouns, 1.0f, null));
				moneyImgAni ();

				DOVirtual.DelayedCall (1f, delegate {
					MasterAudio.PlaySound("Buy");
				});
			} else {
				targetText.text = (int.Parse(targetText.text) + totalBouns).ToString();
				MasterAudio.PlaySound("Buy");
			}
			Main.Sington().GetUserData().money += totalBouns;
		}
	}

	/// <summary>
	/// Adds increaceNum to the text's number a step each frame, reaching the full amount on the last
	/// frame because the ratio is clamped to 1. Each step adds to the number shown then, so counts
	/// that overlap on one text both arrive.
	/// </summary>
	IEnumerator doAnim(Text _targetText,int increaceNum,float duration,System.Action callBack){
		if (_targetText) {
			float timer = 0.0f;
			int added = 0;
			while (timer <= duration) {
				timer += Time.unscaledDeltaTime;
				float increaceLerp = Mathf.Clamp (timer / duration, 0.0f, 1.0f);
				// Truncation is absorbed by subtracting what was already added: for 10 at ratios
				// 0.25 then 0.5, the steps are 2 then 3.
				int step = (int)(increaceNum*increaceLerp) - added;
				added += step;
				_targetText.text = (int.Parse (_targetText.text) + step).ToString();

				yield return null;
			}
		}
		if (callBack != null) {
			callBack ();
		}
	}
}
