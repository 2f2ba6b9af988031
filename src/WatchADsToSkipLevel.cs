/*
 * Wires a RewardWatchAdButton so that clicking while a video is ready plays it, and finishing it
 * skips the level. The next level is unlocked and entered by reloading the current scene, or Cover
 * is loaded when GetNowLevelData finds no next level.
 */
using UnityEngine;

public class WatchADsToSkipLevel : MonoBehaviour {

    public RewardWatchAdButton watchADToSkipLevel;
   
	// Use this for initialization
	void Start () {
        // Without an assigned button, nothing is wired.
        if (watchADToSkipLevel != null)
        {
            watchADToSkipLevel.finishWatchAdAction = SuccessSkipLevel;
            watchADToSkipLevel.availableActionButton = OnClickWatchVideo;
        }
    }

    void OnClickWatchVideo(RewardWatchAdButton target)
    {
        ZallalinSDK.Instance().WatchRewardUnityVideoAd(target);
    }

    public void SuccessSkipLevel()
    {
        //进完所有的关卡后，退到大地图界面
        if (Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1) == null)
        {
            Loading.LoadScene("Cover", "Loading");
        }
        else
        {
            Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1).isunlcok = true;
            Main.Sington().GetUserData().nowlevel++;
            TimeManager.scale = 1;
            Loading.LoadScene(Application.loadedLevelName, "Loading");
        }
    }
}
