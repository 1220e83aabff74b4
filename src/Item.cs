/*
 * A pooled board tile that holds a type number Loai, a grid point P and a collider. InitItem
 * prepares a reused tile: it stops old tweens, zeroes its rotation, restores full colour and sets
 * the character for the type. EatItem spawns the break effect, disables the collider, fades the
 * tile and wobbles it, then EndBreak may spawn a flying character and returns the tile to the
 * pool. Select starts an endless wobble, and Deselect ends it.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class Item : GamePool<Item>
{
    public Transform    Root;
    public bool         IsMoving;
    public Animator     FlashAni;
    public Charater     Charater;

    public Point P;

    public BoxCollider2D Collider;

    public int Loai;

    void OnEnable()
    {
        Collider.enabled = false;
        Collider.enabled = true;
        Collider.size = new Vector2(0.82f, 0.82f);
    }

    public void InitItem(int loai)
    {
        // DOKill(false) stops leftover tweens without snapping them to their end values, and the
        // rotation is then reset by hand.
        transform.DOKill(false);
        transform.eulerAngles = Vector3.zero;
        // EatItem fades the tile out, so a reused tile is made opaque again.
        transform.GetComponent<Image>().color = Color.white;
        Loai = loai;
        Charater.InitCharater(Loai);
        Collider.size = new Vector2(0.82f, 0.82f);
    }

    public void EatItem()
    {
        ManagerController.Ins.BreakEffect.Spawn(transform.position);

        // The collider is turned off at once, so the fading tile can no longer be hit.
        Collider.enabled = false;
        transform.GetComponent<Image>().DOColor(new Color(1, 1, 1, 0f), 0.3f);
        transform.eulerAngles = new Vector3(0, 0, 15);
        // Starting at +15 degrees, the tile rotates to -15 and back in two 0.2 s yoyo loops, so
        // EndBreak runs 0.4 s later, after the 0.3 s fade.
        transform.DORotate(new Vector3(0, 0, -15), 0.2f).SetLoops(2, LoopType.Yoyo).OnComplete(() => { EndBreak(); });
    }

    public void Select()
    {
        transform.eulerAngles = new Vector3(0, 0, 15);
        // SetLoops(-1) repeats forever, so the wobble lasts until a DOKill in Deselect or
        // InitItem.
        transform.DORotate(new Vector3(0, 0, -15), 0.2f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.OutSine);
        Charater.LiecMat();
    }

    public void Deselect()
    {
        Charater.State = CharaterStates.None;
        // A move still running is completed, so the tile lands in its cell and IsMoving is cleared.
        transform.DOKill(true);
        transform.eulerAngles = Vector3.zero;
    }

    public void EndBreak()
    {
        if (ManagerController.Ins.IsShowBirdFly)
        {
            ManagerController.Ins.CharacterPrefab.Spawn(transform.position).Bay(Charater.CharSprites);
        }

        Recycle();
    }
}
