/*
 * Base for PureMVC mediators that own one NGUI panel view and open or close it through UIManager.
 * Setting isOpen routes to OpenView or CloseView. On the first open there is no GameObject yet, so
 * control goes to Init. Init reads go, so go must be assigned before the base Init runs, and Init
 * re-enters OpenView, which then reaches Open.
 */
using UnityEngine;
using PureMVC.Patterns;
public abstract class BaseMediator : Mediator {
    protected UIManager.Layer _uiLayer;
    public BaseMediator lastMediator;
    protected BasePanel baseView;
    protected GameObject go;
    protected Vector3 viewPos;
    protected bool _isOpen;

    public BaseMediator(string mediatorName) : base(mediatorName, null) {
        this._uiLayer = UIManager.Layer.First;
    }

    /// <summary>
    /// Only a change of state calls OpenView or CloseView, so assigning the current value does
    /// nothing.
    /// </summary>
    public bool isOpen {
		set {
			if(this._isOpen != value){
				if(value){
					OpenView();
				}else{
					CloseView();
				}
			}
		} get {
			return this._isOpen;
		}
	}
	
	/// <summary>
	/// Returns -1 while there is no view; CompareFunc orders mediators by this value.
	/// </summary>
	public int startDepth {
		set {
			if(baseView != null){
				baseView.startDepth = value;
			}
		} get {
			if(baseView != null){
				return baseView.startDepth;
			}
			return -1;
		}
	}
	
	public int endDepth {
		get {
			if(baseView != null){
				return baseView.endDepth;
			}
			return -1;
		}
	}
	
	/// <summary>
	/// Sorts ascending by the panel's lowest depth; a null on either side, or equal depths, counts
	/// as equal.
	/// </summary>
	public static int CompareFunc(BaseMediator a, BaseMediator b){
		if(a != null && b != null){
			if(a.startDepth < b.startDepth){
				return -1;
			}else if(a.startDepth > b.startDepth){
				return 1;
			}
		}
		return 0;
	}
	
    protected bool recordLast = true;
    protected bool playUIAnimation = true;
    public UIManager.Layer uiLayer {
        get {
            return this._uiLayer;
        }
    }
    protected void CloseView() {
        this._isOpen = false;
        if (baseView != null) {
			Close();
        }
    }

    protected void OpenView() {
        this._isOpen = true;
        if (this.go != null) {
			Open();
        } else {
			Init();
        }
    }
	
	protected void UpdateView(){
		if(this.go != null && this._isOpen){
			Update();
		}
	}
	
	protected void SetToTop(){
		UIManager.Instance.SetToLayerTop(this);
	}
	
	/// <summary>
	/// Shows the panel, registers it with UIManager passing recordLast, refreshes its content, then
	/// moves it to the top of its layer.
	/// </summary>
	protected virtual void Open(){
		this._isOpen = true;
		baseView.Show(true);
		UIManager.Instance.RegisterDisplay(this, this.recordLast);
		UpdateView();
		SetToTop();
	}
	
    private void CollectMemory() {
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }
	
	protected virtual void Close(){
		this._isOpen = false;
		this.baseView.Show(false);
		UIManager.Instance.UnRegisterDisplay(this, recordLast);
	}
	
	protected virtual void Update(){
		
	}
	
	/// <summary>
	/// With _isOpen true, calling OpenView again now finds go and reaches Open.
	/// </summary>
	protected virtual void Init(){
		AddEvent();
		viewPos = go.transform.localPosition;
		if(this._isOpen){
			OpenView();
		}
	}
	
	protected virtual void AddEvent(){
		
	}
	
	/// <summary>
	/// Clearing go means a later open goes through Init again.
	/// </summary>
	public virtual void Destory(){
		if(this.go != null){
			CloseView();
			MonoBehaviour.Destroy(this.go);
			this.go = null;
		}
	}
}
