/*
 * Looks up the parent UiEmbattle at start and prints the object's name on hover.
 */
using UnityEngine;

public class UiEnbattleOp : MonoBehaviour
{
	//界面位置
	public MyUiGrid MyUiGrid;
	
	private UiEmbattle _myUiEmbattle;
	
	// Use this for initialization
	void Start ()
	{
		_myUiEmbattle = NGUITools.FindInParents<UiEmbattle>(transform.parent);
	}
	
	//进入某一个卡牌的选择
	void OnHover(bool isOver)
	{
		print(gameObject.name);
	}
}
