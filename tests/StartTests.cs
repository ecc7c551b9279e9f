/*
 * Starts the game and checks the opening screen against the level data and saved values, then
 * checks how LevelConfigManager.GetLevel maps ids to level lists. A fresh start shows level 1 with
 * no panel. A restart that keeps saved data shows the saved level, money and undo count and opens
 * StartBeforePanel.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartReachesPlayMainWithLevelOneCupsAsTheDataHolds()
    {
        string screen = Play.Fresh();
        Assert.StartsWith("第1关  money 0  undo 5\n", screen);
        var level = LevelConfigManager.GetLevel(1).LevelConfig;
        for (int i = 0; i < level.Count; i++)
            Assert.Contains($"cup {i + 1}: {string.Join(" ", level[i].water.Select(w => w == 0 ? "." : w.ToString()))}\n", screen);
        Assert.DoesNotContain("panel", screen);
    }

    [Fact]
    public void LaterStartBringsBackSavedLevelAndOpensStartBeforePanel()
    {
        Play.Fresh();
        DataManager.Get.levelid = 3;
        DataManager.Get.Money = 40;
        DataManager.Get.recessionNum = 2;
        Engine.Reset();
        Game.Start();
        string screen = Game.Screen();
        Assert.StartsWith("第3关  money 40  undo 2\n", screen);
        Assert.Contains("panel StartBeforePanel", screen);
    }

    [Fact]
    public void GetLevelMapsIdsInsideTheListAndFallsBackPastIt()
    {
        Assert.NotSame(LevelConfigManager.GetLevel(1).LevelConfig, LevelConfigManager.GetLevel(2).LevelConfig);
        // Ids 41 to 49 return the very same list as id 40, while id 50 returns a different one.
        Assert.Same(LevelConfigManager.GetLevel(40).LevelConfig, LevelConfigManager.GetLevel(41).LevelConfig);
        Assert.Same(LevelConfigManager.GetLevel(40).LevelConfig, LevelConfigManager.GetLevel(49).LevelConfig);
        Assert.NotSame(LevelConfigManager.GetLevel(40).LevelConfig, LevelConfigManager.GetLevel(50).LevelConfig);
    }
}
