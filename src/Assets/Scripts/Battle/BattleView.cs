using UnityEngine;
using DG.Tweening;

/// <summary>
/// 战役系统界面UI
/// </summary>
public class BattleView : BasePanel
{
	/// <summary>
	/// 关闭按钮 
	/// </summary>
	private GameObject closeBtn;

	/// <summary>
	/// 按钮点击委托 
	/// </summary>
	public StringDelegate onClickBtn;

	/// <summary>
	/// 战役系统界面关卡选关UI 
	/// </summary>
	public BattleLevelView levelView;

	/// <summary>
	/// 当前引导步骤 
	/// </summary>
	public int step = 0;

	#region 构造函数
	
	/// <summary>
	///  构造函数,当创建对象时，被创建的对象作为参数传入给构造函数
	/// </summary>
	/// <param name="go">An object.</param>
	public BattleView(GameObject go) : base(go) { }
	#endregion
	#region 重写BasePanel函数
	/// <summary>
	/// 获取元件中相关对象
    /// </summary>
	protected override void InitStatic()
	{
        closeBtn = mTrans.Find("Btn_Close").gameObject;
        // The level view is built from the "Level" child and exposed so other code can reach it.
        levelView = new BattleLevelView(mTrans.Find("Level").gameObject);
	}

	/// <summary>
	/// 添加事件监听 
	/// </summary>
	protected override void AddEvent()
	{
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
	}

	/// <summary>
	/// 点击按钮时触发，并通过StringDelegte函数将按钮名传递给该面板的显示地方
	/// </summary>
	/// <param name="source">Source.</param>
	void OnBtnClicked(GameObject source)
	{
		// Nothing happens when no listener is attached; listeners receive the GameObject name,
		// here "Btn_Close".
		if (onClickBtn != null)
			onClickBtn(source.name);
	}

	/// <summary>
	/// 显示UI界面 
	/// </summary>
	/// <param name="isShow">If set to <c>true</c> is show.</param>
	public override void Show(bool isShow)
	{
		base.Show(isShow);
		if (isShow)
		{
			// Showing the panel also shows the level view, which refreshes mode and progress.
			levelView.Show(true);
		}
	}
	#endregion
}
