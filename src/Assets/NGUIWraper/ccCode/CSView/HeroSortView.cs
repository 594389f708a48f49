/*
 * Turns six sort toggles into sort requests. Each toggle's change event carries its own name, and
 * ToggleTab forwards that name to onClickBtn only when the toggle becomes on.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeroSortView : BaseView {
	
	public StringDelegate onClickBtn;
	
	public Dictionary<string, UIToggle> toggleBtns;
	
	bool ignore;
	
	public HeroSortView(GameObject go) : base(go) {}
	
	protected override void InitStatic()
	{
		string[] typeBtns = new string[] {"CollectTime", "Country", "Quality", "Career", "Fight", "Attack"};
		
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
		if (ignore) 
			return;		
		
		string sort = (string)tab;
		
		if (toggleBtns[sort].value)
		{
			if (onClickBtn != null) 
				onClickBtn(sort);
		}
	}
	
	/// <summary>
	/// ignore is raised around the programmatic change so that setting the default reports no sort.
	/// Unknown names are skipped.
	/// </summary>
	public void SetDefault(string tab)
	{
		ignore = true;
		if (toggleBtns.ContainsKey(tab))
			toggleBtns[tab].value = true;
		ignore = false;
	}
}
