/*
 * Handles the two-step skill tutorial overlay and shows the plot panel on request. The first click
 * on guide switches the hint texts and swaps tishi1 for tishi2 with the arrow and finger. A second
 * click on the same object sets XinShouFinish and hides the guide.
 */
using UnityEngine;

public class UiPlotManager : MonoBehaviour
{
	public GameObject UiPlotGameObject;
	public GameManager GameManager;
	public UiReviveManager UiReviveManager;
	
	public GameObject EnegerFlash;
	public GameObject guide;
	public UILabel tips;
	public UILabel close;
	public GameObject shouzhi;
	public GameObject jiantou;
	
	public GameObject tishi1;
	public GameObject tishi2;
	
	private GameObject currselect;
		
	// Use this for initialization
	void Start ()
	{
	}

	void Awake ()
	{
		UIEventListener.Get(guide).onClick = OnGuideClick;
	}
	
	protected void OnGuideClick(GameObject ob)
	{
		// currselect records the first click, so only a repeat click on the same object closes the
		// guide.
		if (currselect!=ob)
		{
			currselect = ob;
			tips.text = "拖动头像放技能把敌人打趴";
			close.text = "点击关闭";
			tishi1.SetActive(false);
			tishi2.SetActive(true);
			jiantou.SetActive(true);
			shouzhi.SetActive(true);
		}
		else
		{
			GameManager.XinShouFinish=true;
			guide.SetActive(false);
		}
	}
	
	public void ReviveOn()
	{
		UiPlotGameObject.SetActive(true);
	}
}
