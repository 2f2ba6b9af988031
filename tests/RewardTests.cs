using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RewardTests : Scene
{
    private readonly InfoWindowsCtrl info;

    public RewardTests()
    {
        info = Make<InfoWindowsCtrl>("Info");
        info.window = new GameObject("Window");
        info.messageText = Make<Text>("Message");
        info.cancelButton = new GameObject("Cancel");
        info.window.SetActive(false);
    }

    /// <summary>
    /// Money starts at 5000 here, so a 100 reward reads 5100.
    /// </summary>
    private static int Money { get { return Main.Sington().GetUserData().money; } }

    private static Text Label(string text)
    {
        Text label = Make<Text>(text);
        label.text = text;
        return label;
    }

    private static RewardResponseNew Reward(bool animate, bool coinTween)
    {
        RewardResponseNew reward = Make<RewardResponseNew>("Reward");
        reward.isNeedAnimate = animate;
        // The counter starts at "100", so a 100 reward ends at "200".
        reward.targetText = Label("100");
        reward.targetText.transform.position = new Vector3(50, 80, 0);
        reward.moneyBonus = Label("0");
        reward.moneyImgObj = Make<Image>("Coin").gameObject;
        // With a tween the coin ends at the origin; without one it is moved onto the counter text.
        if (coinTween) reward.moneyImgObj.AddComponent<UITween>().tweenName = "Coin";
        Host.RunFrame();
        return reward;
    }

    [Fact]
    public void ACoinRewardIsAddedAtOnce()
    {
        RewardResponseNew reward = Reward(false, false);
        reward.onReward(100);
        Assert.Equal(5100, Money);
        Assert.Equal("200", reward.targetText.text);
        // A non-animated reward shrinks its own object to zero scale.
        Assert.Equal(Vector3.zero, reward.transform.localScale);
        Assert.Contains("MasterAudio plays Buy", logs);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void AnAnimatedCoinRewardCountsUpWithTheCoinShownForASecond(bool coinTween)
    {
        RewardResponseNew reward = Reward(true, coinTween);
        // Counting still finishes within about 1.1 s at a time scale of 0.1, so it runs on
        // unscaled time. Money is added at once while the text counts up.
        Time.timeScale = 0.1f;
        reward.onReward(100);
        Assert.Equal(5100, Money);
        Assert.Equal("+100", reward.moneyBonus.text);
        Host.RunFor(0.5f);
        Assert.InRange(int.Parse(reward.targetText.text), 130, 170);
        Assert.True(reward.moneyImgObj.activeSelf);
        Assert.DoesNotContain("MasterAudio plays Buy", logs);
        Host.RunFor(0.6f);
        Assert.Equal("200", reward.targetText.text);
        Assert.False(reward.moneyImgObj.activeSelf);
        // The Buy sound plays only when the count finishes.
        Assert.Contains("MasterAudio plays Buy", logs);
        Assert.Equal(coinTween ? Vector3.zero : new Vector3(50, 80, 0), reward.moneyImgObj.transform.position);
    }

    [Fact]
    public void OverlappingAnimatedRewardsBothArriveWithoutACoinIcon()
    {
        RewardResponseNew reward = Reward(true, false);
        // With no coin icon, a second reward lands mid-count and both still arrive: 5200 and
        // "300".
        reward.moneyImgObj = null;
        reward.onReward(100);
        Host.RunFor(0.5f);
        reward.onReward(100);
        Host.RunFor(1.1f);
        Assert.Equal(5200, Money);
        Assert.Equal("300", reward.targetText.text);
        Assert.Contains("MasterAudio plays Buy", logs);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void ABonusRewardAddsEachListedValueTimesTheMultiple(bool animate)
    {
        RewardResponseNew reward = Reward(animate, true);
        reward.isNormalReward = false;
        // The argument is 0, so the whole bonus comes from the list: (10 + 5) × 2 = 30.
        reward.multiPle = 2;
        reward.desireTextList = new List<Text> { Label("10"), Label("5") };
        reward.onReward(0);
        Host.RunFor(1.1f);
        Assert.Equal(5030, Money);
        Assert.Equal("130", reward.targetText.text);
        Assert.Equal(new[] { "30", "15" }, reward.desireTextList.ConvertAll(t => t.text));
    }

    [Fact]
    public void TheVideoButtonFollowsReadinessAndRunsItsActions()
    {
        GameObject g = new GameObject("VideoButton");
        g.SetActive(false);
        RewardWatchAdButton button = g.AddComponent<RewardWatchAdButton>();
        button.adStateAvailableText = Label("Watch");
        button.adStateNoAvailableText = Label("No video");
        button.adStateImage = Make<Image>("Icon");
        button.availableSprite = new Sprite();
        button.noAvailableSprite = new Sprite();
        List<string> ran = new List<string>();
        button.availableAction = () => ran.Add("available");
        button.noAvailableAction = () => ran.Add("none");
        button.finishWatchAdActionButton = b => ran.Add("finished");
        g.SetActive(true);
        // Before the first frame the button shows its not-ready state.
        Assert.True(button.adStateNoAvailableText.gameObject.activeSelf);
        Host.RunFrame();
        Assert.True(button.adStateAvailableText.gameObject.activeSelf);
        Assert.False(button.adStateNoAvailableText.gameObject.activeSelf);
        Assert.Same(button.availableSprite, button.adStateImage.sprite);
        button.OnClickWatchVideo();
        ZallalinSDK.Instance().WatchRewardUnityVideoAd(button);

        ZallalinSDK.Instance().videoReady = false;
        Host.RunFrame();
        Assert.Same(button.noAvailableSprite, button.adStateImage.sprite);
        Assert.False(button.adStateAvailableText.gameObject.activeSelf);
        // With no video ready, every click runs noAvailableAction. The dialog opens only when the
        // flag is set, and then without a cancel button.
        button.showNoVailableAdDialog = false;
        button.OnClickWatchVideo();
        Assert.False(info.window.activeSelf);
        button.showNoVailableAdDialog = true;
        button.OnClickWatchVideo();
        Assert.Equal("Please check your internet connection", info.messageText.text);
        Assert.False(info.cancelButton.activeSelf);
        Assert.Equal(new[] { "available", "finished", "none", "none" }, ran);
    }

    /// <summary>
    /// FindGameObjectsWithTag returns only active objects, so this tells whether a panel is shown.
    /// </summary>
    private static bool Shown(string panel) { return GameObject.FindGameObjectsWithTag(panel).Length > 0; }

    private static ShopWacthAd Shop()
    {
        foreach (string panel in new[] { "WatchAd", "NoAdToWatch", "Wait" })
        {
            UITween tween = Make<UITween>(panel);
            tween.tweenName = panel;
            tween.gameObject.tag = panel;
        }
        ShopWacthAd shop = Make<ShopWacthAd>("Shop");
        shop.text = Label("");
        Host.RunFrame();
        return shop;
    }

    [Fact]
    public void TheShopVideoGivesCoinsThreeTimesThenWaitsTenMinutes()
    {
        ShopWacthAd shop = Shop();
        Assert.True(Shown("WatchAd") && !Shown("NoAdToWatch") && !Shown("Wait"));
        for (int i = 0; i < 3; i++)
        {
            shop.OnWatchVideo();
            Host.RunFrame();
        }
        // Three views add 3000, which is 1000 each.
        Assert.Equal(8000, Money);
        Assert.Contains(logs, l => l.StartsWith("Analytics event Watch Free Coin Ad"));
        Assert.True(shop.wait && Shown("Wait") && !Shown("WatchAd"));
        Assert.Equal("10", shop.text.text);

        // The wait survives a fresh shop. Moving lastTime back 600 s ends it.
        Host.Clear();
        shop = Shop();
        Assert.True(shop.wait && Shown("Wait"));
        shop.lastTime -= 600;
        Host.RunFrame();
        Assert.True(Shown("WatchAd") && !Shown("Wait"));
    }

    [Fact]
    public void WithoutAVideoTheShopSaysSo()
    {
        ZallalinSDK.Instance().videoReady = false;
        Shop();
        Assert.True(Shown("NoAdToWatch") && !Shown("WatchAd"));
    }

    [Theory]
    [InlineData(0, "Level1", 1)]
    [InlineData(2, "Cover", 2)]
    public void AWatchedVideoSkipsToTheNextLevel(int level, string loads, int nowLevel)
    {
        // From level 0 a skip advances and unlocks level 1 and resets the time scale. From level 2
        // the level stays and Loading leads to Cover.
        Main.Sington().GetUserData().nowlevel = level;
        Application.LoadLevel("Level1");
        TimeManager.scale = 0.2f;
        WatchADsToSkipLevel skip = Make<WatchADsToSkipLevel>("Skip");
        skip.watchADToSkipLevel = Make<RewardWatchAdButton>("SkipButton");
        Host.RunFrame();
        skip.watchADToSkipLevel.OnClickWatchVideo();
        Assert.Equal(nowLevel, Main.Sington().GetUserData().nowlevel);
        Assert.Equal("Loading", Application.loadedLevelName);
        Assert.Equal(level == 0, Main.Sington().GetNowLevelData(1).isunlcok);
        Assert.Equal(level == 0 ? 1 : 0.2f, TimeManager.scale);
        Make<Loading>("LoadingScene");
        Host.RunFrame();
        Assert.Equal(loads, Application.loadedLevelName);
    }
}
