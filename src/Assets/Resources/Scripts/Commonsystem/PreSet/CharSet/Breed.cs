/*
 * Holds named object pools in one lazily created shared registry. Create appends without checking
 * names, so Get returns the first pool added under a name, while Remove clears and drops every
 * pool with that name.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 预加载对象池系统
/// 当前负责箭矢状体的创建
/// </summary>
public class Breed
{
    /// <summary>
    /// Stays null until Instance() is first called, so code that reads the field directly depends
    /// on that call having happened.
    /// </summary>
    public static Breed instance;
    ArrayList pools = new ArrayList();
    public BreedPool Create(string name, GameObject obj)
    {
        BreedPool pool = new BreedPool(name, obj);//创建一个对象池
        pools.Add(pool);
        return pool;  
    }
    public static Breed Instance()
    {
        if (instance == null)
            instance = new Breed();

        return instance;
    }
    public void Remove(string name)
    {
        for(int i = 0; i < pools.Count; i++)
        {
            BreedPool pool = pools[i] as BreedPool;
            if (pool.name == name)
            {
                pool.Clear();
                pools.RemoveAt(i);
                // Steps back so the entry shifted into slot i is checked too.
                i--;
            }
        }
    }
    public void RemoveAll()
    {
        for(int i=0;i<pools.Count;i++)
        {
            BreedPool pool = pools[i] as BreedPool;
            if(pool!=null)
            {
                Remove(pool.name);
                // Remove dropped this entry and any pools with the same name, so the same slot is
                // read again.
                i--;
            }

        }
    }
    public void RemoveAllExcept(string name)
    {
        for (int i = 0; i < pools.Count; i++)
        {
            BreedPool pool = pools[i] as BreedPool;
            if (pool != null)
            {
                if (pool.name == name)
                    continue;
                else
                {
                    Remove(pool.name);
                    i--;
                }
            }

        }
    }
    public BreedPool Get(string name)
    {
        for (int i = 0; i < pools.Count; i++)
        {
            if ((pools[i] as BreedPool).name == name)
            {
                return pools[i] as BreedPool;
            }
        }
        return null;
    }

}
