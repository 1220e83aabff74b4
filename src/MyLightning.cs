using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lightning bolt between two points of a match path; it shows for a moment, then goes back to the pool.
/// </summary>
public class MyLightning : GamePool<MyLightning>
{
    public List<Vector3> Points = new List<Vector3>();

    // Each generation splits every segment at its middle, pushed sideways, so the bolt gets jagged.
    public void SetLine(int generations, Vector3 start, Vector3 end)
    {
        Points.Clear();
        Points.Add(start);
        Points.Add(end);
        for (int g = 0; g < generations; g++)
        {
            for (int i = Points.Count - 1; i > 0; i--)
            {
                Vector3 a = Points[i - 1];
                Vector3 b = Points[i];
                Vector3 side = new Vector3(a.y - b.y, b.x - a.x) * Random.Range(-0.15f, 0.15f);
                Points.Insert(i, (a + b) * 0.5f + side);
            }
        }
        transform.position = start;
        StartCoroutine(HideLine());
    }

    private IEnumerator HideLine()
    {
        yield return new WaitForSeconds(0.2f);
        Recycle();
    }
}
