/*
 * Holds the four upgrade buttons of a guild skill panel and reports which one was pressed, passing
 * the button's GameObject name (Button1 to Button4) to onClickBtn. Gold, Yuan, level, slider_value
 * and vo only hold values for the owner, and account reads and writes Gold.
 */
using UnityEngine;

public class GuildSkillUpgradeView : BaseView {
	
	public StringDelegate onClickBtn;
	public object vo;
	public int account {
		get{ return Gold;}
		set{ Gold = value;}
	}
	 
	public int Gold;
	public int Yuan;
	
	float _slider_value;
	public float slider_value {
		get{ return _slider_value;}
		set{ _slider_value = value;}
	}
	
	UISlider m_Num;
	
	GameObject Btn_TenGold;
	GameObject Btn_TenYuan;
	GameObject Btn_HundredYuan;
	GameObject Btn_ThousandYuan;
	
	int _level;
	public int level {
		get { return _level;  }
		set { _level = value; }
	}

	public GuildSkillUpgradeView(GameObject go) : base(go) {}
	
	protected override void InitStatic()
	{
		Btn_TenGold = mTrans.Find("Btn/Button1").gameObject;
		Btn_TenYuan = mTrans.Find("Btn/Button2").gameObject;
		Btn_HundredYuan = mTrans.Find("Btn/Button3").gameObject;
		Btn_ThousandYuan = mTrans.Find("Btn/Button4").gameObject;	
	}
	
	protected override void AddEvent()
	{
		MouseClickEvent.Get(Btn_TenGold).onClick = OnBtnClick;
		MouseClickEvent.Get(Btn_TenYuan).onClick = OnBtnClick;
		MouseClickEvent.Get(Btn_HundredYuan).onClick = OnBtnClick;
		MouseClickEvent.Get(Btn_ThousandYuan).onClick = OnBtnClick;
	}
	
	/// <summary>
	/// Does nothing when no onClickBtn handler is attached.
	/// </summary>
	void OnBtnClick(GameObject button)
	{
		if(onClickBtn != null)
			onClickBtn(button.name);
	}
}
