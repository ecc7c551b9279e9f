/*
 * Vibrates the device through Unity's Handheld.Vibrate.
 */
using UnityEngine;

namespace LazyFramework
{
    public class Tool
    {
        /// <summary>
        /// 震动
        /// </summary>
        public static void Shark()
        {
            Handheld.Vibrate();
        }
    }
}
