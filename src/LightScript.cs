using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pool type argument is LineScript, not LightScript.
/// </summary>
public class LightScript : GamePool<LineScript>
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
