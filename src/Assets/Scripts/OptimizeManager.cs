/*
 * Survives scene loads and, while enabled, forces a full garbage collection every second, starting
 * one second after it is enabled.
 */
using UnityEngine;
using System;
public class OptimizeManager : MonoBehaviour {
	// Use this for initialization
	void Start () {
		DontDestroyOnLoad(gameObject);
	}

    void OnEnable()
    {
        InvokeRepeating("CollectRes", 1, 1);
    }

    void OnDisable()
    {
        CancelInvoke("CollectRes");
    }
    //回收
    void CollectRes()
    {
        GC.Collect();
    }
}
