/*
 * Gives code a MonoBehaviour on which to run coroutines, through a static Instance set in Awake,
 * so the most recently awakened copy wins.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
public class DelayTask : MonoBehaviour {

    public static DelayTask Instance;

    void Awake()
    {
        Instance = this;
    }

    void Start () {
	
	}
    /// <summary>
    /// 異步執行 此方法等待一次CPU循環 異步執行callback
    /// </summary>
    /// <param name="callback"></param>
    public void AysRun(Action callback)
    {
        StartCoroutine(AysRunIe(callback));        
    }

    IEnumerator AysRunIe(Action callback)
    {
        // Yielding 0 waits one frame before the callback runs.
        yield return 0;
        callback();
    }

    public void StartCor(IEnumerator action)
    {
        StartCoroutine(action);
    }

    public void Wait(float time, Action callback)
    {
        StartCoroutine(WaitIe(time, callback));
    }

    IEnumerator WaitIe(float time, Action callback)
    {
        // WaitForSeconds counts scaled time.
        yield return new WaitForSeconds(time);
        callback();
    }
}
