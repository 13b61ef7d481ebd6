/*
 * Tests of the care screen: each one seeds PlayerPrefs and, through
 * TimeManager.updateLastSaveDate, a save date given in seconds. StartDefault then loads the
 * default scene, and the checks read that scene's texts, colours and dialogs. The expected numbers
 * follow the rates in the test names: for example, hunger at 100 with two of the four days gone
 * reads 50%.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class CareTests : GameTest
{
    [Fact]
    public void FirstStartGoesToPushAndLaterOnesToDefault()
    {
        // Prefs written by the first run stay for the second, so only the first start goes to
        // push.
        Loop.Load("first");
        Game.Run(0.2f);
        Assert.Equal("push", Application.loadedLevelName);
        Loop.Load("first");
        Game.Run(0.2f);
        Assert.Equal("default", Application.loadedLevelName);
    }

    [Fact]
    public void TheDogWalksToTheFoodAndEatsItUntilFullThenTheWalkTutorialOpens()
    {
        PlayerPrefs.SetInt("hungryParam", 90);
        StartDefault();
        // Only half a second runs, so the dropped food is still there to find.
        Tap("食物", 0.5f);
        Assert.NotNull(Find<Food>());
        Game.Run(8f);
        Assert.Null(Find<Food>());
        Assert.Equal("100%", Text("HungerText"));
        Assert.Contains("吃饱了！", Screen());
    }

    [Fact]
    public void HungerFallsBy100OverFourDaysAndTurnsRedAt50()
    {
        PlayerPrefs.SetInt("hungryParam", 100);
        TimeManager.updateLastSaveDate("lastHungryParamUpdateDate", TimeManager.ONE_DAY_SECONDS * 2);
        StartDefault();
        Assert.Equal("50%", Text("HungerText"));
        Assert.Equal(Color.red, Find<FoodManager>().foodText.color);
        // Going from 50 down to 40 is 10 points, and each point is a hundredth of four days.
        Assert.Equal(TimeManager.ONE_DAY_SECONDS * 4 / 100 * 10, Find<FoodManager>().getHungryNoticeSeconds(40));
        // 51 shows black while 50 showed red, so red begins at 50.
        PlayerPrefs.SetInt("hungryParam", 51);
        Find<FoodManager>().updateFoodText();
        Assert.Equal(Color.black, Find<FoodManager>().foodText.color);
    }

    [Fact]
    public void StressRisesBy100OverSevenDaysTurnsRedAt50AndClears()
    {
        PlayerPrefs.SetInt("stressParam", 0);
        TimeManager.updateLastSaveDate("lastStressParamUpdateDate", TimeManager.ONE_DAY_SECONDS * 3.5);
        StartDefault();
        var stressManager = Find<StressManager>();
        Assert.Equal("50%", Text("StressText"));
        Assert.Equal(Color.red, stressManager.stressText.color);
        // Going from 50 up to 100 is 50 points at a hundredth of seven days each, compared to six
        // decimal places.
        Assert.Equal(TimeManager.ONE_DAY_SECONDS * 7 / 100.0 * 50, stressManager.getStressNoticeSeconds(100), 6);
        stressManager.ClearStress();
        Assert.Equal("0%", Text("StressText"));
        Assert.Equal(Color.black, stressManager.stressText.color);
    }

    [Fact]
    public void AYearOfGrowthIsCappedAt3000AndTheDialogTellsOnlyWhatWasAdded()
    {
        PlayerPrefs.SetInt("SIZE_SAVE_KEY", 2990);
        // 2990 plus a year of growth passes 3000, so the size stops at 3000 and the dialog names
        // only the 10 grams added.
        TimeManager.updateLastSaveDate("LAST_SIZE_SAVE_DATE_SAVE_KEY", TimeManager.ONE_DAY_SECONDS * 365);
        StartDefault();
        Assert.Equal("3000克", Text("SizeText"));
        Assert.Contains("在不经意间\n10克\n体重增加！", Screen());
    }

    [Theory]
    [InlineData(0, 30, 1.5, "1750克")]
    [InlineData(70, 100, 1.5, "1750克")]
    [InlineData(0, 30, 0.5, "2000克")]
    public void AStarvingOrStressedDogLosesAQuarterOfItsWeightOverAThousandGramsAfterADay(int hunger, int stress, double days, string size)
    {
        PlayerPrefs.SetInt("hungryParam", hunger);
        PlayerPrefs.SetInt("stressParam", stress);
        PlayerPrefs.SetInt("SIZE_SAVE_KEY", 2000);
        TimeManager.updateLastSaveDate("LAST_SIZE_SAVE_DATE_SAVE_KEY", TimeManager.ONE_DAY_SECONDS * days);
        StartDefault();
        // 2000 grams is 1000 over a thousand, and a quarter of that is 250, leaving 1750; after
        // only half a day nothing is lost.
        Assert.Equal(size, Text("SizeText"));
        Assert.Equal(size == "1750克", Screen().Contains("250克体重减少"));
    }

    [Fact]
    public void TappingTheDogGoesThroughTheOpenTricksInOrderAndStartsOver()
    {
        // One more open trick makes the taps cycle through two, so the third tap is back on the
        // first.
        PlayerPrefs.SetInt("AVAILABLE_TRICK_ID_SAVE_KEY_3", 1);
        StartDefault();
        var trickManager = Find<TrickManager>();
        foreach (var trigger in new[] { "sit", "turn", "sit" })
        {
            Find<Player>().GetComponent<UnityEngine.UI.Button>().Click();
            Assert.Equal(trigger, trickManager.GetCurrentTrickTrigger());
        }
    }

    [Fact]
    public void TheSoundToggleMutesEffectsStopsTheBgmAndStaysAfterARestart()
    {
        StartDefault();
        Assert.True(AudioManager.Instance.bgmSource.isPlaying);
        Tap("声音");
        Assert.False(AudioManager.Instance.bgmSource.isPlaying);
        // Standard output is captured around PlaySe, and an empty capture shows that the muted
        // call wrote nothing.
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        AudioManager.Instance.PlaySe("buy", 1f, 1f);
        Console.SetOut(console);
        Assert.Equal(string.Empty, output.ToString());
        Loop.Load("first");
        Game.Run(1f);
        Assert.True(AudioManager.Instance.MuteMode);
        Assert.False(AudioManager.Instance.bgmSource.isPlaying);
    }

    [Fact]
    public void TutorialDialogsComeInOrderOnlyOnceAndAnUnknownKeyAnswersFalse()
    {
        // The base constructor marks the init tutorial as seen, so clearing the flag here lets its
        // three dialogs open.
        PlayerPrefs.SetInt("TUTORIAL_FLAG_SAVE_KEY_init", 0);
        StartDefault();
        foreach (var title in new[] { "你的柴犬将成为\n你的好朋友", "事不宜迟！\n喂它饭饭吧！", "【操作方法】" })
        {
            Assert.Equal(title, Text("Title"));
            Tap("OK");
        }
        Assert.Null(Find<DefaultDialog>());
        var answers = new System.Collections.Generic.List<bool>();
        // Once shown, init answers false just as a key with no tutorial does, and neither call
        // opens a dialog.
        TutorialManager.Show("init", answers.Add);
        TutorialManager.Show("unknown", answers.Add);
        Assert.Equal(new[] { false, false }, answers);
        Assert.Null(Find<DefaultDialog>());
    }

    [Fact]
    public void TheDebugMenuIsGoneOnceTheSceneStarts()
    {
        StartDefault();
        Assert.Null(Find<DebugManager>());
    }
}
