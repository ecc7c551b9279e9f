/*
 * Loads level definitions from a JSON file and models each level as a list of cups, each cup an
 * array of color ids where 0 marks an empty slot. LevelConfigManager parses the streaming-assets
 * copy on demand and maps a level number to one entry of that list. Its setter serializes a value
 * to the persistent data folder. CupModel treats slot 0 as the top of the cup and the last slot as
 * the bottom. Reads scan from index 0, while AddId fills from the end, so added ids stack on top
 * of what is already there.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelConfigManager
{
    static GameLevelConfigs gameLevelConfigs;
    public static string filePath = FileTool.PersistentDataPathFolder + "/LevelData/Data.json";

    static GameLevelConfigs GameLevelConfigs
    {
        get
        {
            // The cache stays at its default until the first access, so this branch does the first
            // load and any reload while Level is null.
            if (gameLevelConfigs.Level == null)
            {
                Debug.Log(Application.streamingAssetsPath + "/LevelData/Data.json");
                Debug.Log(FileTool.ReadDatas(Application.streamingAssetsPath + "/LevelData/Data.json"));
                gameLevelConfigs = JsonUtility.FromJson<GameLevelConfigs>(FileTool.ReadDatas(Application.streamingAssetsPath + "/LevelData/Data.json"));
            }
            return gameLevelConfigs;
        }
        set
        {
            // Writes to filePath in the persistent folder and leaves the cached field unchanged;
            // the getter reads from streaming assets.
            string jsonData = JsonUtility.ToJson(value);
            FileTool.SaveBytes(filePath, jsonData);
        }
    }
    public static LevelConfigModel GetLevel(int levelid)
    {
        // levelid is 1-based below the list count: with 60 levels, levelid 59 returns Level[58].
        // From the count upward it maps into a block starting at index 40, so levelid 60 gives 40
        // + 1 - 1 = 40 and levelid 100 gives 41.
        if (levelid < GameLevelConfigs.Level.Count)
            return GameLevelConfigs.Level[levelid - 1];
        else
        {
            Debug.Log("diji" + (40 + levelid % 50 - 1).ToString());
            return GameLevelConfigs.Level[40 + levelid / 50 - 1];
        }
    }

    /// <summary>
    /// Builds three cups, drops four units each of ids 1 to 3 into randomly chosen cups through
    /// Toolkit.AddWater, then appends two empty cups.
    /// </summary>
    static LevelConfigModel RangLevel()
    {
        LevelConfigModel model = new LevelConfigModel();
        model.LevelConfig = new List<CupModel>();
        //数据量
        int datatotalnum = 3;
        int waterNum = 3;
        int nullNum = 2;
        for (int i = 0; i < datatotalnum; i++)
        {
            model.LevelConfig.Add(new CupModel() { water=new int[4] });
        }
        for (int i = 1; i <= waterNum; i++)
        {
            for (int p = 0; p < 4; p++)
            {
                int randomIndex = Random.Range(0, datatotalnum);
                var water = model.LevelConfig[randomIndex];
                // A full cup was picked, so p-- repeats this unit and each id still places four
                // units.
                if (water.IsMan())
                { p--; }
                else
                { Toolkit.AddWater(model.LevelConfig[randomIndex].water, i); }
            }
        }
        for (int i = 0; i < nullNum; i++)
        {
            model.LevelConfig.Add(new CupModel() { water = new int[4] });
        }
        return model;
    }
}

[System.Serializable]
public struct LevelConfigModel
{
    public List<CupModel> LevelConfig;
    public void addNullCup()
    {
        CupModel cupModel = new CupModel()
        {
            water = new int[4]
        };
        LevelConfig.Add(cupModel);
    }
    public void RemoveCup(CupModel cup)
    {
        // CupModel is a struct without its own Equals, so matching uses field-wise value equality,
        // in which the water array matches only the same array instance; only the first match is
        // removed.
        if (LevelConfig.Contains(cup))
        {
            LevelConfig.Remove(cup);
        }
    }

}

[System.Serializable]
public struct CupModel
{
    public int[] water;
    /// <summary>
    /// Always allocates four slots; CopyTo throws if _water is null or longer than four, and a
    /// shorter array leaves the trailing slots at 0.
    /// </summary>
    public CupModel(int[] _water)
    {
        water = new int[4];
        _water.CopyTo(water, 0);
    }
    /// <summary>
    /// 返回当前出于最顶部的id
    /// </summary>
    /// <returns></returns>
    public int TopId(out int index)
    {
        // index ends as the 1-based position of the top filled slot: {0,0,2,1} returns 2 with
        // index 3, and an empty cup returns 0 with index equal to the length.
        index = 0;
        for (int i = 0; i < water.Length; i++)
        {
            index = i + 1;
            if (water[i] != 0)
            {
                return water[i];
            }
        }
        return 0;
    }

    /// <summary>
    /// 返回当前有几个id
    /// </summary>
    /// <returns></returns>
    public int GetIdNum(int id)
    {
        // Counts the run of id that starts at the top filled slot: {0,2,2,1} with id 2 gives 2. It
        // stops at the first other id, and id 0 always gives 0.
        var source = 0;
        for (int i = 0; i < water.Length; i++)
        {
            if (water[i] != 0 && water[i] == id)
            {
                source++;
            }
            if (water[i] != 0 && water[i] != id)
            {
                return source;
            }
        }
        return source;
    }

    public int AddId(int id,int num)
    {
        // Fills empty slots from the last index upward, up to num, and returns how many it filled:
        // {0,0,2,1} with AddId(2,3) fills indexes 1 and 0 and returns 2. With num 0 or less, one
        // slot is still filled, because the check comes after the write.
        var source = num;
        var count = 0;
        for (int i = water.Length - 1; i >= 0; i--)
        {
            if (water[i] == 0)
            {
                water[i] = id;
                count++;
                source--;
                if (source <= 0)
                {
                    return count;
                }
            }
        }
        return count;
    }

    public void RemoveId(int id, int num)
    {
        // Clears matching slots from the top down and stops at the first other id or after num
        // clears. With num 0 or less, source never equals 0, so the whole top run is cleared.
        var source = num;
        for (int i = 0; i < water.Length; i++)
        {
            if (water[i] != 0 &&water[i] != id)
            {
                return;
            }

            if (water[i] != 0 && water[i] == id)
            {
                water[i] = 0;
                source--;
                if (source == 0)
                {
                    return;
                }
            }
        }
    }

    /// <summary>
    /// True when no slot is 0, and also for an empty array.
    /// </summary>
    public bool IsMan()
    {
        for (int i = 0; i < water.Length; i++)
        {
            if (water[i] != 0)
            {
                continue;
            }
            else
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// True when every slot is 0, and also for an empty array.
    /// </summary>
    public bool IsNull()
    {
        for (int i = 0; i < water.Length; i++)
        {
            if (water[i] != 0)
            {
                return false;
            }
            else
            {
                continue;
            }
        }
        return true;
    }

}
