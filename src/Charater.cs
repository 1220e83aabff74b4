using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The picture on a tile; it winks while the tile is picked. Spawned from the pool it is the bird that
/// flies off when a tile breaks.
/// </summary>
public class Charater : GamePool<Charater>
{
    public CharaterStates State = CharaterStates.None;
    public CharaterSprites CharSprites;

    public void InitCharater(int loai)
    {
        State = CharaterStates.None;
        CharSprites = ManagerController.Ins.SpriteCharaters[loai];
        GetComponent<Image>().sprite = CharSprites.LiecMat[0];
    }

    public void LiecMat()
    {
        State = CharaterStates.Liec;
        StartCoroutine(PlayFrames(CharaterStates.Liec, CharSprites.LiecMat));
    }

    public void Bay(CharaterSprites sprites)
    {
        CharSprites = sprites;
        State = CharaterStates.Bay;
        StartCoroutine(PlayFrames(CharaterStates.Bay, sprites.Bay));
        transform.DOMove(transform.position + new Vector3(0, 12), 1.5f).SetEase(Ease.Linear).OnComplete(() => { Recycle(); });
    }

    // Shows the frames in turn while the state lasts, then the resting frame.
    private IEnumerator PlayFrames(CharaterStates state, List<Sprite> frames)
    {
        Image image = GetComponent<Image>();
        for (int i = 0; State == state; i++)
        {
            image.sprite = frames[i % frames.Count];
            yield return new WaitForSeconds(0.1f);
        }
        image.sprite = CharSprites.LiecMat[0];
    }
}
