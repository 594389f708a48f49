/*
 * Fades out the two hero-skill info layers. CloseLayer starts a 0.5-second alpha tween, from 1 to
 * 0, for each layer currently shown. When it finishes, SetOff deactivates both layers.
 * Transparent1 and Transparent2 set the same widgets as the Off variants.
 */
using UnityEngine;

public class UiSkillHeroMs : MonoBehaviour
{
	//界面刚呼出的时间
	private bool _isShow;
	
	//宽
	public GameObject Layer1;
	//大
	public GameObject Layer2;
	public UISprite Layer1Frame;
	
	//大
	public UILabel HeroName;
	public UILabel SCd;
	public UILabel CCd;
	
	//宽
	public UILabel SkillName;
	public UILabel SkillDescribe;
	public UISprite Layer2Frame;
	//界面的显示隐藏
	private bool _hasShowLayer1;
	private bool _hasShowLayer2;
	
	//关闭界面
	public void DisplayMsOff()
	{
		// Closing is skipped unless _isShow is set.
		if (!_isShow)
		{
			return;
		}
		CloseLayer();
	}
	
	private void CloseLayer()
	{
		if (_hasShowLayer1)
		{
			// Clearing the flag before tweening means a second close call won't start another
			// fade.
			_hasShowLayer1 = false;
			LeanTween.value(gameObject, "Transparent1Off", 1f, 0f, 0.5f,
			new object[]
			{
				"ease", LeanTweenType.linear,
				"onCompleteTarget", gameObject,
				"onComplete", "SetOff"
			});
		}
		
		if (_hasShowLayer2)
		{
			_hasShowLayer2 = false;
			LeanTween.value(gameObject, "Transparent2Off", 1f, 0f, 0.5f,
			new object[]
			{
				"ease", LeanTweenType.linear,
				"onCompleteTarget", gameObject,
				"onComplete", "SetOff"
			});
		}
	}
	
	private void Transparent1Off(float val)
	{
		Layer1Frame.alpha = val;
		
		HeroName.alpha = val;
		SCd.alpha = val;
		CCd.alpha = val;
	}

	private void Transparent2Off(float val)
	{
		SkillName.alpha = val;
		SkillDescribe.alpha = val;
		Layer2Frame.alpha = val;
	}
	
	private void Transparent1(float val)
	{
		Layer1Frame.alpha = val;
		
		HeroName.alpha = val;
		SCd.alpha = val;
		CCd.alpha = val;
	}
	
	private void Transparent2(float val)
	{
		SkillName.alpha = val;
		SkillDescribe.alpha = val;
		Layer2Frame.alpha = val;
	}

	private void SetOff()
	{
		// Both layers are deactivated whichever fade finished, so a single fade hides everything.
		Layer1.SetActive(false);
		Layer2.SetActive(false);
	}
}
