/*
 * Static lookup helpers: a table from small integer keys to hex color strings, and a switch from
 * an index to a fixed angle.
 */
using System.Collections.Generic;

using UnityEngine;

public class ColorTool 
{
    /// <summary>
    /// Keys run from 0 to 16, and indexing any other key throws KeyNotFoundException.
    /// </summary>
    public static Dictionary<int, string> ColorConfig = new Dictionary<int, string>
    {
       
        {0,"#DEDEDE"},
        {1,"#333dff"},
        {2,"#26ec1c"},
        {3,"#ff831f"},
        {4,"#6c00b0"},
        {5,"#d81212"},
        {6,"#45f3f6"},
        {7,"#ff00ae"},
        {8,"#fdff4d"},
        {9,"#914fff"},
        {10,"#757575"},
        {11,"#ff78ea"},
        {12,"#5877ff"},
        {13,"#feff9e"},
        {14,"#920018"},
        {15,"#d631ff"},
        {16,"#aaf12e"}


    };

    /// <summary>
    /// Indexes 0 to 4 give rising values, for example 2 gives 71. Any other index, negatives
    /// included, gives 90, the same as 4.
    /// </summary>
    public static float WaterIndexAngle(int index)
    {
        Debug.Log("角度" + index);
        switch (index)
        {
            case 0:return 48;
            case 1:return 66;
            case 2:return 71;
            case 3:return 77;
            case 4:return 90;
            default: return 90;
        }

    }
}
