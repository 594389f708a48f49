/*
 * Pools and plays drop-card effects. Setup registers a "DropCard" pool in Breed from PreDropCard
 * and preloads three instances. Drop needs that pool: it spawns one instance under Team at the
 * given transform's position and starts its Animation. OnDisable clears the pool. AddDropCard
 * records a resource name built from name and quality only.
 */
using UnityEngine;
using System.Collections.Generic;

public class DropSystem : MonoBehaviour
{

    public Transform Team;
    public GameObject PreDropCard;

    public List<string> Card = new List<string>();
    private BreedPool DropPool;

    public void Setup()
    {
        Breed.Instance().Create("DropCard", PreDropCard);
        this.DropPool = Breed.Instance().Get("DropCard");
        DropPool.Preload(3, gameObject);
    }

    public void Drop(Transform tr)
    {
        GameObject go = Breed.Instance().Get("DropCard").Spawn(tr.position, Quaternion.Euler(Vector3.zero), Team, false);
        go.GetComponent<DropCard>().Animation();
    }

    void OnDisable()
    {
        if (this.DropPool != null)
        {
            DropPool.Clear();
        }
    }

    public void AddDropCard(string id,int quality,int lv,string name)
    {
        Card.Add(UITool.GetCardResName(name, quality));
    }

}
