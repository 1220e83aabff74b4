using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Empty pooled component; it is the type LightScript's pool holds.
/// </summary>
public class LineScript : GamePool<LineScript>
{
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
