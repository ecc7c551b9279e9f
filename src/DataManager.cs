/*
 * Lazily created single instance that keeps the level number, money and a daily counter in
 * PlayerPrefs, reading and writing on every property access with no cache.
 */
using UnityEngine;

public class DataManager
{
    static DataManager ins;
    public static DataManager Get
    {
        get
        {
            if (ins == null)
            {
                ins = new DataManager();
            }
            return ins;
        }
    }

    public int levelid
    {
        get
        {
            // Defaults to 1, matching the 1-based levelid that LevelConfigManager.GetLevel takes.
            return PlayerPrefs.GetInt("levelid", 1);
        }
        set
        {
            PlayerPrefs.SetInt("levelid", value);
        }
    }

    public int Money
    {
        get { return PlayerPrefs.GetInt("Money", 0); }
        set
        {
            PlayerPrefs.SetInt("Money", value);
        }
    }

    public void AddMoney(int num)
    {
        Money += num;
        TypeEventSystem.SendEvent<RefreshMoneny>();
    }


    #region
    public int recessionNum
    {
        get
        {
            // Falls back to recessionDayMaxNum (5) until a value has been saved.
            return PlayerPrefs.GetInt("recessionNum", recessionDayMaxNum);
        }
        set
        {
            PlayerPrefs.SetInt("recessionNum", value);
        }
    }

    public int recessionDayMaxNum = 5;
    #endregion
    public string DownLoadApkUrl = "";

    public int LoadHeighVideoDistanceTime = 60;

}
