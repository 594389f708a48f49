/*
 * Base for views that cache a GameObject and its Transform and switch its active state through
 * NGUI.
 */
using UnityEngine;

public abstract class BaseView {
	
	protected GameObject mGO;	
	
	protected Transform mTrans;	
	
	/// <summary>
	/// Derived overrides of InitStatic and AddEvent run here, before any derived constructor body.
	/// </summary>
	public BaseView(GameObject go){
		InitStatic(go);
	}
	
	public GameObject cachedGO {
		get {
			return mGO;
		}
	}
	
	public Transform cachedTrans {
		get {
			return mTrans;
		}
	}
	
	/// <summary>
	/// Compares against activeSelf, so Show runs only on a real change.
	/// </summary>
	public bool show {
		set {
			if(show != value){
				Show(value);
			}
		} get {
			return mGO.activeSelf;
		}
	}
	
	public virtual void Show(bool isShow = true){
		NGUITools.SetActive(mGO, isShow);
	}

	public void InitStatic(GameObject go){
		mGO = go;
		mTrans = go.transform;
		InitStatic();
		AddEvent();
	}
	
	protected abstract void InitStatic();
	
	protected virtual void AddEvent(){
	
	}
}
