/*
 * Lazily created singleton that links UI objects to tip data and a position. A press on a
 * registered object shows TipsView with that data, and a release closes it. The constructor builds
 * and initializes TipsView, so the first access to Instance loads the view.
 */
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using UnityEngine;

public class TipsManger
{
	public TipsView tipsView;

	private Dictionary<GameObject, object> tipsPool;
	private Dictionary<GameObject, Layer> tipslayerPool;
	private Dictionary<GameObject, Vector3> tipsPositionPool;

	private static TipsManger instance;

	public TipsManger()
	{
		tipsPool = new Dictionary<GameObject, object> ();
		tipslayerPool = new  Dictionary<GameObject,Layer>();
		tipsPositionPool = new Dictionary<GameObject, Vector3>();
		//加载view
		tipsView = new TipsView();
		tipsView.initView();
	}
	public static TipsManger Instance{
		get{ 
			if (instance == null) 
			{
				instance = new TipsManger ();
			}
			return instance;
		}
	}


	/// <summary>
	/// The first registration stores data and position and hooks the down and up events.
	/// Registering again replaces both and refreshes the open view at once.
	/// </summary>
	public void RegisterTips(GameObject go,object vo,Vector3 postion = default(Vector3),Layer layer=Layer.NORMAL)
	{
		if (!tipsPool.ContainsKey (go)&&!tipsPositionPool.ContainsKey(go)) 
		{
			tipsPool.Add (go, vo);
			tipsPositionPool.Add (go, postion);
			MouseDownEvent.Get (go).onDown = OnDownClick;
			MouseDownEvent.Get (go).onUP = OnUpClick;
		} 
		else 
		{
			tipsPool [go] = vo;
			tipsPositionPool [go] = postion;
			tipsView.updateTips(vo,go,postion);
		}
	}
	/// <summary>
	/// Destroying the MouseDownEvent component stops future presses from reaching the handlers.
	/// </summary>
	public void RemoveTips(GameObject go){
		if (tipsPool.ContainsKey (go)) {
			tipsPool.Remove (go);
		}
		if (tipsPositionPool.ContainsKey (go)) {
			tipsPositionPool.Remove (go);
		}
		if (go.GetComponent<MouseDownEvent>()!=null) {
			UnityEngine.Object.Destroy(go.GetComponent<MouseDownEvent>());
		}
	}
    /// <summary>
    /// 关闭提示框
    /// </summary>
    public void closeTips()
    {
        tipsView.CloseTips();
    }
	/// <summary>
	/// The position falls back to zero when none is stored.
	/// </summary>
	void OnDownClick(UnityEngine.GameObject source) {
		object vo = tipsPool[source];
		Vector3 postion = new Vector3 (0, 0, 0);
		//左边的tips根据参数
		if (tipsPositionPool.ContainsKey (source)) {
			postion = tipsPositionPool [source];
		}
		tipsView.showTips (vo, source, postion);
	}

	//关闭
	void OnUpClick(UnityEngine.GameObject source){
		tipsView.CloseTips ();
	}

	public enum Layer{NORMAL,BATTLE,Titem,ACTIVITY,MAIL}
}
