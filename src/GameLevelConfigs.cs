/*
 * Serializable root whose Level list holds the level configs.
 */
using System.Collections.Generic;

[System.Serializable]
public struct GameLevelConfigs
{
    public List<LevelConfigModel> Level;
}
