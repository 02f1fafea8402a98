/*
 * Crosshair settings held as shared static fields, shown and white until changed.
 */
using UnityEngine;

public class ZALRELINOptions
{
    public class VideoOptions
    {
        public static bool ShowCrosshair = true;
        public static Color CrosshairColor = Color.white;
    }
}
