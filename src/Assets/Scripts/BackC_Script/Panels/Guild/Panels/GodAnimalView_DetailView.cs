/*
 * Detail tab of the GodAnimal panel. InitStatic looks up the action buttons, the name label, and
 * three property rows of four labels each, plus the skill, resource and cost labels. Four objects
 * share OnBtnClicked. Btn_Huanhua sends OPEN_GODANIMAL_VIEW with Tab.Change; GodAnimalMediator
 * stores that tab and sets it on the view before reopening it. GodAnimalView.Show then hides this
 * sub-view and shows the change one.
 */
using System.Collections.Generic;
using PureMVC.Patterns;
using UnityEngine;
//神兽详情
public class GodAnimalDetailview : BaseView {
	//按钮
	public GameObject Btn_Coin;
	public GameObject Btn_Animal;
	public GameObject Btn_Huanhua;
	//神兽
	public UILabel AnimalNameLab;
	
	/// <summary>
	/// Parallel lists: index i holds the labels of row Property(i+1).
	/// </summary>
	private List<UILabel> proNameLabels;
	private List<UILabel> proValueLabels;
	private List<UILabel> proNextValueLabels;
	private List<UILabel> proUpValueLabels;
	
	public UILabel SkillLab;
	public UILabel LianxueLab;
	
	//我的资源
	public UILabel MycoinLab;
	public UILabel MyAnmialLab;
	
	//花费的资源
	public UILabel CostcoinLab;
	public UILabel CostAnmialLab;
	
	public GameObject Qustion;
	
	public GodAnimalDetailview(GameObject go) : base(go)
	{
	}
	
	protected override void InitStatic()
	{
		//按钮
		Btn_Coin = mTrans.Find("Btns/Btn_Coin").gameObject;
		Btn_Animal = mTrans.Find("Btns/Btn_Animal").gameObject;
		Btn_Huanhua = mTrans.Find("Btns/Btn_Huanhua").gameObject;
		
		//神兽
		AnimalNameLab = mTrans.Find("AnimalModel/name").GetComponent<UILabel>();
		
		proNameLabels = new List<UILabel>();
		proValueLabels = new List<UILabel>();
		proNextValueLabels = new List<UILabel>();
		proUpValueLabels = new List<UILabel>();
		
		// i runs from 1 to 3 to match the child names Property1 to Property3.
		for(int i = 1;i< 4;i++)
		{
			proNameLabels.Add(mTrans.Find("Info/Property"+i+"/name").GetComponent<UILabel>());
			proValueLabels.Add(mTrans.Find("Info/Property"+i+"/Value").GetComponent<UILabel>());
			proNextValueLabels.Add(mTrans.Find("Info/Property"+i+"/NextValue").GetComponent<UILabel>());
			proUpValueLabels.Add(mTrans.Find("Info/Property"+i+"/UpValue").GetComponent<UILabel>());
		}
		
		SkillLab = mTrans.Find("Info/Skill/Label").GetComponent<UILabel>();
		LianxueLab = mTrans.Find("Info/Lianxue/Label").GetComponent<UILabel>();
		
		MycoinLab = mTrans.Find("MyCoin/Value").GetComponent<UILabel>();
		MyAnmialLab = mTrans.Find("MyAnimal/Value").GetComponent<UILabel>();
		
		Qustion = mTrans.Find("MyAnimal/Qustion").gameObject;
		
		CostcoinLab = mTrans.Find("Btns/Coin/Label").GetComponent<UILabel>();
		CostAnmialLab = mTrans.Find("Btns/Animal/Label").GetComponent<UILabel>();
		
	}
	
	protected override void AddEvent()
	{
		//按钮	
		MouseClickEvent.Get(Btn_Coin).onClick = OnBtnClicked;
		MouseClickEvent.Get(Btn_Animal).onClick = OnBtnClicked;
		MouseClickEvent.Get(Btn_Huanhua).onClick = OnBtnClicked;
		MouseClickEvent.Get(Qustion).onClick = OnBtnClicked;
	}
	
	private void OnBtnClicked(GameObject source)
	{
		switch (source.name)
		{
		case "Btn_Coin":
			break;
		case "Btn_Animal":
			break;
		case "Btn_Huanhua":
			//跳转到转换界面
			Facade.Instance.SendNotification("OPEN_GODANIMAL_VIEW",GodAnimalView.Tab.Change);
			break;
		}
	}
	public override void Show (bool isShow)
	{
		base.Show(isShow);
	}
}
