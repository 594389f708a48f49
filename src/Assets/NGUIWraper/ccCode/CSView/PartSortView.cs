/*
 * Offers five sort toggles. Each change event carries the toggle's name, which goes to onClickBtn
 * only when that toggle turns on.
 */
using UnityEngine;
using System.Collections.Generic;

public class PartSortView : BaseView {
	
	public StringDelegate onClickBtn;
	
	Dictionary<string, UIToggle> toggleBtns;
	
	bool ignore;
	
	public PartSortView(GameObject go) : base(go) {}
	
	protected override void InitStatic()
	{
		// The trailing comma adds no entry, so there are five names, and each must match a child
		// under Btn.
		string[] typeBtns = new string[] {"Count","Country","Quality","Career","Fight",};
		
		toggleBtns = new Dictionary<string, UIToggle>();
		
		for (int i = 0, imax = typeBtns.Length; i < imax; ++i)
		{
			string btnName = typeBtns[i];
			
			UIToggle btn = mTrans.Find("Btn/" + btnName).GetComponent<UIToggle>();
			
			UIChangeEvent.Add(btn, ToggleTab, btnName);
			
			toggleBtns.Add(btnName, btn);
		}
	}
	
	void ToggleTab(object tab)
	{
		string sort = (string)tab;
		if (toggleBtns[sort].value)
		{
			if (onClickBtn != null) 
				onClickBtn(sort);
		}
	}
	
	/// <summary>
	/// Ticks the named toggle if it exists; unknown names are skipped.
	/// </summary>
	public void SetDefault(string tab)
	{
		ignore = true;
		if (toggleBtns.ContainsKey(tab))
			toggleBtns[tab].value = true;
		ignore = false;
	}
}
