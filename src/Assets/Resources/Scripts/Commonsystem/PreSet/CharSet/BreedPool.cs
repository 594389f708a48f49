using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 对象池: copies of one prefab. Spawn hands out a waiting copy (or makes a new one), Unspawn
/// takes it back inactive under the pool's parent.
/// </summary>
public class BreedPool
{
    public string name;

    private readonly GameObject _prefab;
    private GameObject _parent;
    private Vector3 _scale;
    private readonly List<GameObject> _free = new List<GameObject>();
    private readonly List<GameObject> _used = new List<GameObject>();

    public BreedPool(string name, GameObject obj)
    {
        this.name = name;
        _prefab = obj;
    }

    /// <summary>
    /// Makes num inactive copies under parent; a scale other than zero is set on each copy.
    /// </summary>
    public GameObject[] Preload(int num, GameObject parent, Vector3 scale = default(Vector3))
    {
        _parent = parent;
        _scale = scale;
        var made = new GameObject[num];
        for (int i = 0; i < num; i++)
        {
            made[i] = Make();
            made[i].SetActive(false);
            _free.Add(made[i]);
        }
        return made;
    }

    /// <summary>
    /// Hands out an active copy at position and rotation, world or local to parent.
    /// </summary>
    public GameObject Spawn(Vector3 position, Quaternion rotation, Transform parent = null, bool local = false)
    {
        GameObject go = null;
        while (go == null && _free.Count > 0)
        {
            go = _free[_free.Count - 1];
            _free.RemoveAt(_free.Count - 1);
        }
        if (go == null)
        {
            go = Make();
        }

        go.transform.parent = parent;
        if (local)
        {
            go.transform.localPosition = position;
            go.transform.localRotation = rotation;
        }
        else
        {
            go.transform.position = position;
            go.transform.rotation = rotation;
        }
        go.SetActive(true);
        _used.Add(go);
        return go;
    }

    /// <summary>
    /// Takes back a copy handed out by this pool.
    /// </summary>
    public void Unspawn(GameObject go)
    {
        if (go == null || !_used.Remove(go))
        {
            return;
        }
        go.SetActive(false);
        go.transform.parent = _parent != null ? _parent.transform : null;
        _free.Add(go);
    }

    public void UnspawnAll()
    {
        foreach (GameObject go in _used.ToArray())
        {
            Unspawn(go);
        }
    }

    /// <summary>
    /// Destroys every copy of the pool.
    /// </summary>
    public void Clear()
    {
        foreach (GameObject go in _free)
        {
            if (go != null)
            {
                Object.Destroy(go);
            }
        }
        foreach (GameObject go in _used)
        {
            if (go != null)
            {
                Object.Destroy(go);
            }
        }
        _free.Clear();
        _used.Clear();
    }

    private GameObject Make()
    {
        var go = (GameObject)Object.Instantiate(_prefab);
        if (_parent != null)
        {
            go.transform.parent = _parent.transform;
        }
        if (_scale != Vector3.zero)
        {
            go.transform.localScale = _scale;
        }
        return go;
    }
}
