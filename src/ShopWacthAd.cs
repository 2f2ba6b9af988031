/*
 * Runs the shop's free-coin video as three UI states, WatchAd, NoAdToWatch and Wait, switched
 * through UITween. Start restores the state from PlayerPrefs: CanWatch 1 means watchable, and any
 * other value resumes a countdown to the saved LastReTime deadline. Update polls ad readiness
 * until an ad is ready and ticks the countdown in whole minutes. Each completed video pays
 * coinCount, saves a new deadline and increments CanWatchTimes; on the third, that counter is
 * reset and CanWatch is set to 0.
 */
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Shop coin video: after three rewards it waits 10 minutes. Time is stored as seconds since
/// 1 January of year 1, so a wait that runs into a new year still ends on time.
/// </summary>
public class ShopWacthAd : ZallalinComponent {
   
    public bool nowAdState;//当前是否有广告
    public int coinCount = 1000;//奖励虚拟币数量

    public bool wait;//等待状态
    
    public double lastTime;//最后等待时间
    public Text text;//玩家奖励视频的数量

    // Use this for initialization
    void Start () {
        //初始化检测广告是否能被播放
        nowAdState = ZallalinSDK.Instance().IsRewardUnityVideoAdReady();

        if (PlayerPrefs.GetInt("CanWatch",1) == 1)
        {//可观看
            if (nowAdState)
            {//有广告
                UITween.SetTweenTarget("WatchAd");
                UITween.SetTweenHide("NoAdToWatch");
                UITween.SetTweenHide("Wait");
            }
            else
            {//无广告
                UITween.SetTweenHide("WatchAd");
                UITween.SetTweenTarget("NoAdToWatch");
                UITween.SetTweenHide("Wait");
            }
        }
        else
        {//等待状态
            // Relies on LastReTime having been saved; OnUnityVideoAdCompleted writes it before it
            // sets CanWatch to 0. Parse and the ToString that wrote the value both use the current
            // culture.
            lastTime = double.Parse(PlayerPrefs.GetString("LastReTime"));
            wait = true;
            UITween.SetTweenHide("WatchAd");
            UITween.SetTweenHide("NoAdToWatch");
            UITween.SetTweenTarget("Wait");
        }

    }

    void Update()
    {
        // Readiness is polled only while nowAdState is false; once true, it stays set until the
        // next completed video clears it.
        if (!nowAdState)
        {
            if (ZallalinSDK.Instance().IsRewardUnityVideoAdReady())
            {//获得广告状态
                nowAdState = true;
                if (!wait)
                {//不是等待状态
                    UITween.SetTweenTarget("WatchAd");
                    UITween.SetTweenHide("NoAdToWatch");
                    UITween.SetTweenHide("Wait");
                }
            }

        }
        if (wait)
        {//等待状态，倒计时
            // count is the number of seconds left until the deadline; 125 seconds shows
            // Ceil(125/60) = 3, and 1 second still shows 1.
            float count = (float)(lastTime - (System.DateTime.Now.Ticks / (double)System.TimeSpan.TicksPerSecond));
            int minutesLeft = (int)Mathf.Ceil(count / 60f);
            text.text = "" + minutesLeft;
            // At zero or below, CanWatch returns to 1, so a restart also skips the wait.
            if (count <= 0)
            {//等待结束
                wait = false;
                PlayerPrefs.SetInt("CanWatch", 1);
                if (nowAdState)
                {//有广告
                    UITween.SetTweenTarget("WatchAd");
                    UITween.SetTweenHide("NoAdToWatch");
                    UITween.SetTweenHide("Wait");
                }
                else
                {//无广告
                    UITween.SetTweenHide("WatchAd");
                    UITween.SetTweenTarget("NoAdToWatch");
                    UITween.SetTweenHide("Wait");
                }
            }
        }
    }

    /// <summary>
    /// 观看广告。
    /// </summary>
    public void OnWatchVideo()
    {
        ZallalinSDK.Instance().WatchRewardUnityVideoAd(this);
    }
 
    /// <summary>
    /// 广告播放成功后，执行加金币函数
    /// </summary>
    public override void OnUnityVideoAdCompleted()
    {
		GoogleAnalyticsV4.instance.LogEvent("Watch Free Coin Ad", ("Coin Count :" + coinCount.ToString() + " --> Time : " + Time.time), "money", 0);

        Debug.Log(gameObject.name + "OnUnityVideoAdCompleted -> Add Coin Count :" + coinCount);
        // 加奖励
        ChangeCoin(coinCount);
        PlayerPrefs.SetString("LastReTime", (System.DateTime.Now.Ticks / (double)System.TimeSpan.TicksPerSecond + 600).ToString());
        PlayerPrefs.SetInt("CanWatchTimes", PlayerPrefs.GetInt("CanWatchTimes", 0) + 1);
        // The counter is re-read after the increment, so the third completed video is the one that
        // starts the wait.
        if (PlayerPrefs.GetInt("CanWatchTimes", 0) >= 3)
        {
            PlayerPrefs.SetInt("CanWatch", 0);
            PlayerPrefs.SetInt("CanWatchTimes", 0);
            wait = true;
        }
        else
        {
            wait = false;
        }
        // Cleared so Update polls readiness again for the next video.
        nowAdState = false;
        lastTime = double.Parse(PlayerPrefs.GetString("LastReTime"));
        UITween.SetTweenHide("WatchAd");
        UITween.SetTweenHide("NoAdToWatch");
        UITween.SetTweenTarget("Wait");
    }

    /// <summary>
    /// 加金币
    /// </summary>
    /// <param name="count"></param>
    public void ChangeCoin(int count)
    {
        Main.Sington().GetUserData().money += count;
    }

}
