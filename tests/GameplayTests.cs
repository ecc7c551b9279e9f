/*
 * Plays level one through text commands ("cup n" taps a cup, "tap name" presses a named button,
 * "wait s" advances the clock) and checks the rendered screen. Level one starts as cup 1 = 11 11
 * 11 5 and cup 2 = 5 5 5 11, plus two empty cups. Each cup is printed top slot first, with a dot
 * for each empty slot, and "Up" marks the lifted cup. Every test begins from Play.Fresh. Some
 * restart the engine without clearing PlayerPrefs to check what was saved.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class GameplayTests
{
    [Fact]
    public void PourMovesTheTopRunIntoTheTargetCup()
    {
        Play.Fresh();
        // Cup 1's whole top run of three 11s moves onto empty cup 3 and leaves its 5 behind.
        string screen = Play.Lines("cup 1", "cup 3");
        Assert.Contains("cup 1: . . . 5\n", screen);
        Assert.Contains("cup 3: . 11 11 11\n", screen);
        // Replaces the cups with a new layout from code; after the wait, tapping the first cup
        // lifts it.
        PlayCtr.Ins.InitLevelCups(new LevelConfigModel { LevelConfig = new List<CupModel> { new CupModel(new[] { 0, 5, 5, 5 }), new CupModel(new[] { 0, 0, 0, 5 }) } });
        Assert.Contains("cup 1: . 5 5 5  Up\n", Play.Lines("wait 1", "cup 1"));
    }

    [Fact]
    public void RefusedPourPicksTheOtherCupAndEmptyCupsStayDown()
    {
        Play.Fresh();
        // Cup 1's 11 cannot go onto cup 2's 5, so cup 2 becomes the lifted cup. Tapping it again
        // lowers it, and tapping an empty cup lifts nothing.
        string screen = Play.Lines("cup 1", "cup 2");
        Assert.Contains("cup 1: 11 11 11 5\n", screen);
        Assert.Contains("cup 2: 5 5 5 11  Up\n", screen);
        Assert.DoesNotContain("Up", Play.Lines("cup 2"));
        Assert.DoesNotContain("Up", Play.Lines("cup 3"));
    }

    [Fact]
    public void SolvingTheLevelFillsCupsAndOpensWinPanel()
    {
        Play.Fresh();
        // The pour 1→3 gives cup 3 three 11s. The pour 3→2 is refused and lifts cup 2, whose three
        // 5s then fill cup 1. Finally cup 2's last 11 completes cup 3.
        string screen = Play.Lines("cup 1", "cup 3", "cup 2", "cup 1", "cup 2", "cup 3");
        Assert.Contains("cup 1: 5 5 5 5\n", screen);
        // Cup 3 was filled last and gets one child under MaxEffePoint.
        Assert.Equal(1, Game.Cups()[2].transform.Find("MaxEffePoint").childCount);
        Assert.Contains("panel WinPanel", Play.Lines("wait 1"));
    }

    [Fact]
    public void SkipPlaysAVideoThenOpensWinPanel()
    {
        Play.Fresh();
        Assert.Contains("panel WinPanel: ad_button button", Play.Lines("tap jump_button"));
    }

    [Fact]
    public void RewardThenConfirmGoesToTheNextLevelAndKeepsTheMoney()
    {
        Play.Fresh();
        string screen = Play.Lines("tap jump_button", "tap button");
        Assert.Contains("money 10 ", screen);
        Assert.Contains("panel ConfirmAwardPanel: confirm_button | 10\n", screen);
        screen = Play.Lines("tap confirm_button");
        Assert.StartsWith("第2关  money 10 ", screen);
        Assert.Contains("panel StartBeforePanel", screen);
        // On level 2 the ad_button route adds 100 to the 10 already held.
        Assert.Contains("money 110 ", Play.Lines("tap jump_button", "tap ad_button"));
        // A restart that keeps PlayerPrefs still shows level 2 and 110 money.
        Engine.Reset();
        Game.Start();
        Assert.StartsWith("第2关  money 110 ", Game.Screen());
    }

    [Fact]
    public void UndoRestoresTheLastPour()
    {
        Play.Fresh();
        string screen = Play.Lines("cup 1", "cup 3", "tap recession_button");
        // The undo count drops from 5 to 4 and the starting layout returns.
        Assert.Contains("undo 4\ncup 1: 11 11 11 5\ncup 2: 5 5 5 11\ncup 3: . . . .\n", screen);
    }

    [Fact]
    public void UndoRefusesWithNothingToUndoOrDuringAPourAndBuysFiveAtZero()
    {
        Play.Fresh();
        string screen = Play.Lines("tap recession_button");
        Assert.Contains("undo 5\n", screen);
        Assert.Contains("toast: 没有能撤回的了", screen);
        // This starts the 1→3 pour; half a second in it is still running when undo is tapped.
        Game.Cup(1);
        Game.Run(1);
        Game.Cup(3);
        Game.Run(0.5f);
        screen = Play.Lines("tap recession_button");
        Assert.Contains("undo 5\n", screen);
        Assert.Contains("toast: 正在倒水，稍后在试", screen);
        // With the count at zero, a tap leaves it showing 5.
        DataManager.Get.recessionNum = 0;
        Assert.Contains("undo 5\n", Play.Lines("tap recession_button"));
    }

    [Fact]
    public void AddCupAddsAnEmptyCupUpToFourteenInTwoRows()
    {
        Play.Fresh();
        Assert.Contains("cup 5: . . . .\n", Play.Lines("tap addCup_button"));
        // Nine more cups make 4 + 1 + 9 = 14, so the next tap is refused with a toast.
        for (int i = 0; i < 9; i++) PlayCtr.Ins.AddNullCup();
        string screen = Play.Lines("tap addCup_button");
        Assert.Contains("cup 14: . . . .\n", screen);
        Assert.DoesNotContain("cup 15", screen);
        Assert.Contains("toast: 瓶子上限了", screen);
        // The 14 cups are laid out in two rows, seven in the bottom one.
        Assert.Equal(7, PlayCtr.Ins.transform.Find("container/bottomParent").childCount);
    }

    [Fact]
    public void StartBeforePanelSellsACupForCoinsOrAVideo()
    {
        Play.Fresh();
        UIManager.Get.OpenUI<StartBeforePanel>();
        // With 0 money the coin button only shows a toast. After 250 is added it costs 200,
        // leaving 50, adds a cup and closes the panel.
        string screen = Play.Lines("tap button");
        Assert.Contains("toast: 金币不足", screen);
        Assert.DoesNotContain("cup 5", screen);
        DataManager.Get.AddMoney(250);
        screen = Play.Lines("tap button");
        Assert.Contains("money 50 ", screen);
        Assert.Contains("cup 5: . . . .\n", screen);
        Assert.DoesNotContain("panel", screen);
        UIManager.Get.OpenUI<StartBeforePanel>();
        // The video route adds a cup without spending money.
        Assert.Contains("cup 6: . . . .\n", Play.Lines("tap ad_button"));
        UIManager.Get.OpenUI<StartBeforePanel>();
        Assert.DoesNotContain("panel", Play.Lines("tap back_button"));
    }

    [Fact]
    public void RestartRecreatesTheLevelsCups()
    {
        Play.Fresh();
        Assert.Contains("panel ReStartPanel", Play.Lines("cup 1", "cup 3", "tap restart_button"));
        Assert.DoesNotContain("panel ReStartPanel", Play.Lines("tap back_button"));
        // Confirming the restart rebuilds level one's four cups and opens StartBeforePanel.
        string screen = Play.Lines("tap restart_button", "tap ok_button");
        Assert.Contains("cup 1: 11 11 11 5\ncup 2: 5 5 5 11\ncup 3: . . . .\ncup 4: . . . .\n", screen);
        Assert.Contains("panel StartBeforePanel", screen);
        Assert.DoesNotContain("panel ReStartPanel", screen);
    }

    [Fact]
    public void SettingsOpenAndTheSwitchesAreKept()
    {
        Play.Fresh();
        Assert.Contains("settings open", Play.Lines("tap setting_But"));
        // Tapping each switch once stores 0 under its PlayerPrefs key while the screen shows both
        // as on. Another audio tap stores 1.
        Play.Lines("tap audio_T", "tap shark_T");
        Assert.Equal(0, PlayerPrefs.GetInt("AudioManagerOn_Off", 1));
        Assert.Equal(0, PlayerPrefs.GetInt("SharkOn_Off", 1));
        Assert.EndsWith("settings closed  audio_T on  shark_T on", Play.Lines("tap close_But"));
        Engine.Reset();
        Game.Start();
        // After a restart the switches are read back from PlayerPrefs.
        Assert.EndsWith("audio_T on  shark_T on", Game.Screen());
        Play.Lines("tap setting_But", "tap audio_T");
        Assert.Equal(1, PlayerPrefs.GetInt("AudioManagerOn_Off", 1));
    }

    [Fact]
    public void StuckLevelAnimatesSkipAndAddCup()
    {
        Play.Fresh();
        PlayCtr.Ins.InitLevelCups(new LevelConfigModel { LevelConfig = new List<CupModel> { new CupModel(new[] { 0, 0, 0, 1 }), new CupModel(new[] { 0, 2, 3, 4 }), new CupModel(new[] { 1, 4, 3, 2 }) } });
        Assert.DoesNotContain("animating", Play.Lines("wait 1"));
        // Cup 3 pours its 1 onto cup 1. That leaves tops 1, 2 and 4, with no two matching and no
        // empty cup, so no pour remains and the skip and add-cup buttons animate.
        Assert.Contains("animating: jump_button addCup_button", Play.Lines("cup 3", "cup 1"));
    }
}
