using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One character's frames: Bay while it flies, LiecMat while it winks.
/// </summary>
[System.Serializable]
public class CharaterSprites
{
    public List<Sprite> Bay;
    public List<Sprite> LiecMat;
}
