/*
 * Shows the boss warning: Go_ShowBossTip plays the boss sound and reveals BossTip; after DisTime
 * seconds, Disappear fades it from opaque to transparent, and two seconds later SetFalse hides it.
 */
using UnityEngine;

public class PlotManagerNormal : MonoBehaviour 
{
	public GameObject LabelTips;
	public GameObject CutScenceTip;
	public UISprite LabelCurrentFightNum;
	public GameObject BossTip;
	public float DisTime;
	
	public void  Go_ShowBossTip()
	{
        //播放战斗BOSS出现音效
        AudioController.Play("boss", AudioTool.soundVolume);
        
        BossTip.gameObject.SetActive(true);
		Invoke("Disappear",DisTime);
		
	}
	
	public void  Disappear()
	{
		TweenAlpha tweenAlpha=BossTip.GetComponent<TweenAlpha>();
		tweenAlpha.ResetToBeginning();
		tweenAlpha.from=1;
		tweenAlpha.to=0;
		tweenAlpha.Play(true);
		Invoke("SetFalse",2f);
	}
	
	void  SetFalse()
	{
		BossTip.SetActive(false);
	}
}
