/*
 * Animates a treasure box. GoAni drops the box near a position and makes it clickable. Opening it,
 * by a click or by AutoOpen, plays the open animation, flies the reward sprite to PlotManagerCom's
 * treasure point, increments DataSource.OpenTreasureNum and finally calls Clear. SetItem chooses
 * which reward the sprite shows. The box collider is disabled while opening and is re-enabled only
 * by Clear.
 */
using UnityEngine;
using System.Collections;
using PureMVC.Patterns;
using System.Collections.Generic;
using System;
using Mono.Xml;
using Line;

public class Treasure : MonoBehaviour {
	
	public SkeletonAnimation SkeletonAnimation;
	
	public GameObject TreasureBox;
	
	public GameObject Stuff;
	
	public  Transform DropTarget;
	
	public UISprite Sprite;
	public GameObject Suipian;
	public GameObject Lingshi;
	public UILabel NumLabel;
	
	public Color[] MyColors;
	
	public HeroConfig MyHeroConfig;
	
	public AnimationCurve AnimationCurve1;
	public AnimationCurve AnimationCurve2;	
	
	public PlotManagerCom PlotManagerCom;
	
	public Vector3 TreasurePos;
	
	public bool BOpen;
	public bool BSet;



	public UIAtlas CardAtlas;
	public UIAtlas EquipAtlas;

	public UIAtlas OtherAtlas;




	public void GoAni(Vector3 pos){
		// Range with int arguments excludes the maximum, so the x offset runs from -10 to 9.
		int x = UnityEngine.Random.Range(-10,10);
		transform.position = (new Vector3(pos.x+x,pos.y+2,pos.z+-1));
		TreasureBox.SetActive(true);
		SkeletonAnimation.state.SetAnimation(0,"A",true);

		LeanTween.moveY(this.gameObject,DropTarget.position.y,0.5f).setEase(AnimationCurve2);
		UIEventListener.Get(TreasureBox).onClick = ClickTreasure;
	}
	
	void ClickTreasure(GameObject obj){
		// Both branches disable the collider and open the box. Outside INFINITI mode, Clear runs
		// first; since Clear re-enables the collider, the disable must come after it.
		if(GameManager.GAMEMODE == GameManager.GameMODE.INFINITI){
			TreasureBox.GetComponent<BoxCollider>().enabled = false;
			StartCoroutine(OpenTreasure());
		}else{
			Clear();
			TreasureBox.GetComponent<BoxCollider>().enabled = false;
			StartCoroutine(OpenTreasure());
		}
		
		
	}
	
	IEnumerator OpenTreasure(){
		// The target is captured when opening starts, so later moves of TreasurePos don't redirect
		// the flight.
		TreasurePos = PlotManagerCom.TreasurePos.position;
		
		BOpen = true;
		
		SkeletonAnimation.skeleton.SetSlotsToSetupPose();
		SkeletonAnimation.state.SetAnimation(0,"B",false);
		
		yield return new WaitForSeconds(0.5f);
		
		Stuff.SetActive(true);
		Stuff.transform.position = gameObject.transform.position;
		// The rise and flight take 0.8 s, starting at 0.5 s, so they end before Stuff is hidden at
		// 1.7 s. BWaitToOpenTreasure is cleared only when the flight lands.
		LeanTween.moveLocalY(Stuff,150f,0.5f).setOnComplete(()=>{
			LeanTween.move(Stuff,TreasurePos,0.3f).setOnComplete(()=>{
				DataSource.BWaitToOpenTreasure = false;
			});
		});
		
		// The counter is incremented right away, not when the flight lands.
		DataSource.OpenTreasureNum ++;
		PlotManagerCom.SetTreasure(DataSource.OpenTreasureNum);
		
		yield return new WaitForSeconds(0.2f);
		SkeletonAnimation.skeleton.SetSlotsToSetupPose();
		SkeletonAnimation.state.SetAnimation(0,"A",true);
		TreasureBox.SetActive(false);
		
	
		
		yield return new WaitForSeconds(1f);
		Stuff.SetActive(false);
		
		Clear();
		
	}
	
	
	public void SetItem(string sprname,bool showSui,bool showLing,int type,int num=1,int colorvalue = 0){
		
		
		// Any type other than 1 to 3 keeps the current atlas.
		if(type==1){
			Sprite.atlas = CardAtlas;
		}else if(type==2){
			Sprite.atlas = EquipAtlas;
		}else if(type==3){
			
			Sprite.atlas = OtherAtlas;
		}
		

		// colorvalue must be a valid index into MyColors.
		Stuff.GetComponent<UISprite>().color = MyColors[colorvalue];

		Sprite.spriteName = sprname;
		Suipian.SetActive(showSui);
		Lingshi.SetActive(showLing);
		NumLabel.text =num.ToString();
	}
	
	public void Clear(){
		Suipian.SetActive(false);
		Lingshi.SetActive(false);
		BSet = false;
		BOpen = false;
		
		if(GameManager.GAMEMODE != GameManager.GameMODE.INFINITI){
			
		}
	
		TreasureBox.GetComponent<BoxCollider>().enabled = true;
		
	}
	
	/// <summary>
	/// Unlike a click outside INFINITI mode, this does not call Clear before opening.
	/// </summary>
	public void AutoOpen(){
		TreasureBox.GetComponent<BoxCollider>().enabled = false;
		StartCoroutine(OpenTreasure());
	}
	
}
