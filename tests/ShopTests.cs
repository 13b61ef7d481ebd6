/*
 * Tests of the shop: each one opens the default scene, taps the shop button, taps a row found by
 * its main text and runs on. It then checks points from GameMoney, row labels and dialog texts.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class ShopTests : GameTest
{
    static ScrollItemContainer Row(string name) =>
        Object.FindObjectsOfType<ScrollItemContainer>().Last(row => row.mainText.text.Contains(name));

    static void OpenShopAndTap(string row, float seconds = 1f)
    {
        StartDefault();
        Tap("商店");
        Row(row).button.Click();
        Game.Run(seconds);
    }

    [Fact]
    public void BuyingAskFirstThenDeductsMarksBoughtAndOpensTheTrick()
    {
        // 150 points cover the 100pt price of 握手, leaving 50 once the purchase is confirmed.
        GameMoney.Set(150);
        OpenShopAndTap("握手");
        Assert.Equal(150, GameMoney.Get());
        Tap("OK");
        Assert.Equal(50, GameMoney.Get());
        Assert.Equal("已购买", Row("握手").subText.text);
        Assert.False(Row("握手").button.interactable);
        Assert.Contains("已购买！", Screen());
        // The second tap lands on hand, the trick the purchase opened.
        Find<Player>().OnPlayerClick();
        Find<Player>().OnPlayerClick();
        Assert.Equal("hand", Find<TrickManager>().GetCurrentTrickTrigger());
    }

    [Fact]
    public void CancellingOrTooFewPointsChangesNothing()
    {
        GameMoney.Set(150);
        OpenShopAndTap("握手");
        Tap("取消");
        // This row is expected to cost more than 150, so tapping it shows the not-enough-points
        // message.
        Row("转圈").button.Click();
        Game.Run(1f);
        Assert.Contains("点数不够", Screen());
        Assert.Equal(150, GameMoney.Get());
        Assert.Equal("100pt", Row("握手").subText.text);
        Assert.Equal(0, PlayerPrefs.GetInt("AVAILABLE_TRICK_ID_SAVE_KEY_2"));
    }

    [Fact]
    public void TheFirstVideoGivesTheMastersFirstResult()
    {
        // Six seconds are run so the video can finish and its result can show.
        OpenShopAndTap("看广告", 6f);
        Assert.Equal("100", Text("ResultText"));
        Assert.Equal(100, GameMoney.Get());
        Tap("关闭");
        Assert.Equal("100pt", Text("Point"));
    }

    [Fact]
    public void WithNoVideoReadyTheVideoRowTellsItFailed()
    {
        StartDefault();
        Tap("商店");
        // The flag is set after the shop opens, so only the tap sees no video, and the video row
        // is then expected to be gone.
        Find<AdManager>().noVideoReady = true;
        Row("看广告").button.Click();
        Game.Run(1f);
        Assert.Contains("视频获取失败", Screen());
        Assert.Equal(0, GameMoney.Get());
        Assert.DoesNotContain(Object.FindObjectsOfType<ScrollItemContainer>(), row => row.mainText.text.Contains("看广告"));
    }
}
