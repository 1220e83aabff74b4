/*
 * Declares a static SplitImageByCell method taking an image path and a size.
 */
using UnityEngine;

public class SplitImage
{
    public static void SplitImageByCell(string imgPath, float size)
    {
    }
}
