/*
 * Wraps a GameObject as a view item bound to one data object (the VO), refreshing through the
 * overridable Update whenever that data is set, reset or the item is shown. The collider and
 * toggle lookups and the click hook run inside the base constructor, before the first data
 * assignment. Drag and drop components are attached only when first switched on.
 */
using UnityEngine;

public class BaseItem : BaseView {
	public delegate BaseItem Create(GameObject itemGO, object itemVO);
	
	public delegate bool IsChangeVO(BaseItem source, object itemVO);
	
	public delegate void OnClick(BaseItem param);
	
	public OnClick onClick;
	
	public OnClick onVOChange;
	
	public IsChangeVO isChangeVO;
	
	public GridDropEvent dropE;
	
	public BoxCollider boxCollider;
	
	public Vector2 posIndex;
	
	public int voIndex;
	
	protected GridDragEvent dragE;
	
	protected object mVO;
	
	protected UIToggle toggle;
	
	private Vector3 _LocalPos;
	
	/// <summary>
	/// base(go) has already run InitStatic and AddEvent, so the collider, toggle and click hook
	/// exist before UpdateItemVO stores the data and calls Update.
	/// </summary>
	public BaseItem(GameObject go, object itemVO) : base(go){
		UpdateItemVO(itemVO);
	}
	
	public Vector3 Size {
		get {
			return boxCollider.size;
		}
	}
	
	/// <summary>
	/// The getter returns the cached value from the last write, not the transform's live position.
	/// The write, and the cache update, are skipped when the transform is already at that position.
	/// </summary>
	public Vector3 LocalPos {
		set { 
			if(value != this.mTrans.localPosition){
				mTrans.localPosition = value;
				_LocalPos = value;
			}
		} get {
			return _LocalPos;
		}
	}
	
	public object itemVO {
		get {
			return this.mVO;
		}
	}
	
	/// <summary>
	/// First use attaches the drag component and points it back at this item; later sets only
	/// enable or disable it.
	/// </summary>
	public bool isDrag {
		set {
			if(this.dragE == null){
				this.dragE = GridDragEvent.Get(this.mGO);
				this.dragE.item = this;
			}
			this.dragE.enabled = value;
		}
	}
	
	public bool isDrop {
		set {
			if(this.dropE == null){
				this.dropE = GridDropEvent.Get(this.mGO);
				this.dropE.item = this;
			}
			this.dropE.enabled = value;
		}
	}
	
	public bool toggleValue {
		set {
			if(this.toggle != null && this.toggle.value != value){
				this.toggle.value = value;
			}
		}
	}
	
	/// <summary>
	/// Either way, the toggle is first cleared to false and its active sprite hidden, so the item
	/// always ends unchecked.
	/// </summary>
	public bool toggleEnabled {
		set {
			if(this.toggle != null){
				if(this.toggle.activeSprite != null){
					this.toggle.activeSprite.alpha = 0;
				}
				this.toggle.value = false;
				if(this.toggle.enabled != value){
					this.toggle.enabled = value;
				}
			}
		}
	}
	
	protected override void InitStatic(){
		this.boxCollider = this.mGO.GetComponent<Collider>() as BoxCollider;
		this.toggle = this.mTrans.GetComponent<UIToggle>();
	}
	
	protected override void AddEvent(){
		MouseClickEvent.Get(this.mGO).onClick = OnClickItem;
	}
	
	protected virtual void OnClickItem(GameObject source){
		if(onClick != null){
			onClick(this);
		}
	}
	
	public override void Show (bool isShow){
		base.Show(isShow);
		if(isShow){
			Update();
		}
	}
	
	public virtual void Update(){
		
	}
	
	protected virtual void UpdateItemVO(object itemVO){
		this.mVO = itemVO;
		Update();
	}
	
	/// <summary>
	/// Compares by reference. The same object only refreshes; a different one is applied only if
	/// isChangeVO is unset or approves it, after which onVOChange fires. A rejected object keeps
	/// the old data and skips Update.
	/// </summary>
	public void ResetItemVO(object itemVO){
		if(mVO != itemVO){
			if((isChangeVO != null && isChangeVO(this, itemVO)) || isChangeVO == null ){
				UpdateItemVO(itemVO);
				if(onVOChange != null){
					onVOChange(this);
				}
			}
		}else{
			Update();
		}
	}
	
	public void SetClickFunc(OnClick callback){
		this.onClick = callback;
	}
}
