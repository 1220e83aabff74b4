/*
 * Keeps one static list per type T of every instance it has cloned. Take reuses the first inactive
 * instance or clones the object Spawn was called on. The clone is added to the list, so instances
 * from different prefabs of the same T are shared. Recycle only deactivates, so an instance stays
 * listed and is reused.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pool of one prefab's instances: Spawn reuses an inactive instance, else instantiates the prefab.
/// </summary>
public class GamePool<T> : MonoBehaviour where T : GamePool<T>
{
    private static readonly List<T> _pool = new List<T>();

    public T Spawn()
    {
        return Spawn(null);
    }

    public T Spawn(Transform parent)
    {
        T item = Take(parent);
        item.gameObject.SetActive(true);
        return item;
    }

    public T Spawn(Vector3 position)
    {
        T item = Take(null);
        item.transform.position = position;
        item.gameObject.SetActive(true);
        return item;
    }

    public void Recycle()
    {
        gameObject.SetActive(false);
    }

    public static void RecycleAll()
    {
        foreach (var item in _pool)
        {
            item.Recycle();
        }
    }

    private T Take(Transform parent)
    {
        // The first inactive instance in list order is reused; a fresh clone is made only when
        // none is free.
        T item = _pool.Find(p => !p.gameObject.activeSelf);
        if (item == null)
        {
            item = Instantiate(gameObject, parent).GetComponent<T>();
            _pool.Add(item);
        }
        else
        {
            item.transform.parent = parent;
        }
        return item;
    }
}
