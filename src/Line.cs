/*
 * Pooled object that travels along a path of grid points and returns itself to the pool when it
 * arrives. Each point is scaled by ManagerController's item size, with rows mapped to negative y,
 * and is then offset by the center. Update draws debug lines between the stored points.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class Line : GamePool<Line>
{
    private List<Vector2> pos;

    public void SetLine(List<Point> lst)
    {
        pos = new List<Vector2>();
        Vector3[] points = new Vector3[lst.Count];
        float distance = 0;
        for (int i = 0, count = lst.Count; i < count; i++)
        {
            // For example, Col 2, Row 1 with an item size of 1 gives (2, -1) before the center is
            // subtracted.
            points[i] = new Vector3(lst[i].Col * ManagerController.Ins._itemSizeX,  -lst[i].Row * ManagerController.Ins._itemSizeY)-ManagerController.Ins._center;
            
            if (i > 0)
            {
                distance += Vector2.Distance(points[i], points[i - 1]);
            }

            pos.Add(points[i]);
        }

        // An empty list makes points[0] throw.
        transform.position = points[0];
        // The duration is path length divided by 15, so a 30-unit path takes 2 s at a constant
        // speed.
        transform.DOPath
            (points, distance / 15f, PathType.Linear, PathMode.Full3D).SetEase(Ease.Linear)
            .OnComplete(() => { Recycle(); });
    }

    public void Update()
    {
        for (int i = 0; i < pos.Count - 1; i++)
        {
            
            Debug.DrawLine(pos[i],  pos[i + 1]);
        }
    }
}
