/*
 * Wraps a GameObject as an NGUI panel group. It adds a root UIPanel if there is none and collects
 * every child UIPanel, inactive ones included, into one list sorted at construction, so their
 * depths can be rebased together.
 */
using UnityEngine;
using System.Collections.Generic;

public class BasePanel : BaseView {
	private UIPanel _panel;
	private List<UIPanel> panels;

	public BasePanel(GameObject go) : base(go){
		this._panel = go.GetComponent<UIPanel>();
		if(this._panel == null){
			this._panel = go.AddComponent<UIPanel>();
		}
		
		this.panels = new List<UIPanel>(go.GetComponentsInChildren<UIPanel>(true));
		this.panels.Sort(UIPanel.CompareFunc);
	}
	
	public UIPanel mainPanel {
		get {
			return this._panel;
		}
	}
	
	/// <summary>
	/// Reads the first panel's depth, or -1 when the list is empty; setting the current value skips
	/// renumbering.
	/// </summary>
	public int startDepth {
		set {
			if(this.panels.Count > 0 && this.startDepth != value){
				AdjustDepth(value);
			}
		}
		
		get {
			if(this.panels.Count > 0){
				return this.panels[0].depth;
			}
			return -1;
		}
	}
	
	public int endDepth {
		get {
			if(this.panels.Count > 0){
				return this.panels[this.panels.Count - 1].depth;
			}
			return -1;
		}
	}
	
	protected override void InitStatic(){
	}
	
	/// <summary>
	/// Renumbers from start, keeping panels that shared a depth together and closing gaps to one
	/// step. For example, depths 5,5,7,9 with start 10 become 10,10,11,12. It follows the list
	/// order fixed at construction.
	/// </summary>
	protected void AdjustDepth(int start){
		if(this.panels.Count > 0){
			int firstDepth = this.panels[0].depth;
			for(int i=0, max=this.panels.Count; i<max; ++i){
				UIPanel p = this.panels[i];
				if(p.depth == firstDepth){
					p.depth = start;
				}else{
					firstDepth = p.depth;
					p.depth = start = start + 1;
				}
			}
		}
	}
}
