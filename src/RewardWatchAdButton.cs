/*
 * Makes a button reflect whether a rewarded video is ready and routes clicks accordingly. Update
 * polls the SDK every frame and calls SetAdState only when readiness differs from preAdStateFalg;
 * SetAdState swaps the two texts and the image sprite. A click runs the available or unavailable
 * callbacks that other components assign, plus an internet-check dialog when unavailable.
 * OnUnityVideoAdCompleted runs the finish callbacks. The button never starts an ad itself; an
 * assigned callback such as availableActionButton has to.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class RewardWatchAdButton : ZallalinComponent
{

    /// <summary>
    /// UnityVideoAd 是否有可播放的状态
    /// </summary>
    public bool adStateFlag;
    /// <summary>
    /// 视频可用状态下，显示的文字
    /// </summary>
    public Text adStateAvailableText;
    /// <summary>
    /// 视频不可用状态下，显示的文字
    /// </summary>
    public Text adStateNoAvailableText;

    public Image adStateImage;
    public Sprite availableSprite;
    public Sprite noAvailableSprite;
    public Sprite realmoneySprite;

    /// <summary>
    /// 视频可用状态下，点击按钮执行的相应操作
    /// </summary>
    public Action availableAction;
    /// <summary>
    /// 视频不可用状态下，点击按钮执行的相应操作
    /// </summary>
    public Action noAvailableAction;
    /// <summary>
    /// 成功播放完视频后，执行的相关操作
    /// </summary>
    public Action finishWatchAdAction;
    /// <summary>
    /// 视频可用状态下，点击按钮执行的相应操作
    /// </summary>
    public Action<RewardWatchAdButton> availableActionButton;
    /// <summary>
    /// 视频不可用状态下，点击按钮执行的相应操作
    /// </summary>
    public Action<RewardWatchAdButton> noAvailableActionButton;
    /// <summary>
    /// 成功播放完视频后，执行的相关操作
    /// </summary>
    public Action<RewardWatchAdButton> finishWatchAdActionButton;

    public bool preAdStateFalg = true;

    public bool showNoVailableAdDialog = true;

    void Awake()
    {
        // adStateFlag still holds its serialized value here, so the first display uses it until
        // Update reads the SDK.
        SetAdState();
    }

    private void Update()
    {
        adStateFlag = ZallalinSDK.Instance().IsRewardUnityVideoAdReady();
        // Comparing against the last applied state keeps sprite swaps and SetNativeSize to frames
        // where readiness actually changed.
        if (preAdStateFalg != adStateFlag)
        {
            SetAdState();
        }
    }

    [ContextMenu("SetAdState")]
    public void SetAdState()
    {
        if (adStateNoAvailableText != null)
        {
            adStateNoAvailableText.gameObject.SetActive(!adStateFlag);
        }
        if (adStateAvailableText != null)
        {
            adStateAvailableText.gameObject.SetActive(adStateFlag);
        }

        if (adStateImage != null)
        {
            if (adStateFlag)
            {
                adStateImage.sprite = availableSprite;
            }
            else
            {
                adStateImage.sprite = noAvailableSprite;
            }
            // Resizes the image to the chosen sprite's pixel size.
            adStateImage.SetNativeSize();
        }

        preAdStateFalg = adStateFlag;
    }



    public void OnClickWatchVideo()
    {
        Debug.Log("点击按钮");
        if (adStateFlag)
        {
            // The plain callback and the one that receives this button both run when set; either
            // may be null.
            if (availableAction != null)
            {
                availableAction();
            }
            if (availableActionButton != null)
            {
                availableActionButton(this);
            }
        }
        else
        {
            if (noAvailableAction != null)
            {
                noAvailableAction();
            }
            if (noAvailableActionButton != null)
            {
                noAvailableActionButton(this);
            }
            // The dialog runs after the unavailable callbacks unless showNoVailableAdDialog is
            // cleared.
            if (showNoVailableAdDialog)
            {
                OnClickNoAvailableVideo();
            }
        }
    }

    public void OnClickNoAvailableVideo()
    {
        InfoWindowsCtrl.AddInfo(gameObject, "Please check your internet connection", string.Empty, true, string.Empty);
    }

    public override void OnUnityVideoAdCompleted()
    {
       
        if (finishWatchAdAction != null)
        {
            finishWatchAdAction();
        }
        if (finishWatchAdActionButton != null)
        {
            finishWatchAdActionButton(this);
        }
    }

}
