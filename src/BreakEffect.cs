using DG.Tweening;
using UnityEngine;

/// <summary>
/// Burst where a tile breaks; it grows once, then goes back to the pool.
/// </summary>
public class BreakEffect : GamePool<BreakEffect>
{
    void OnEnable()
    {
        transform.localScale = Vector3.zero;
        transform.DOScale(1f, 0.3f).OnComplete(() => { Recycle(); });
    }
}
