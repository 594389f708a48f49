/*
 * Shows a countdown to the next automatic refresh in a label. Settime derives hours, minutes and
 * seconds from the local clock, and Reflashtime ticks them down once a second while the object is
 * enabled.
 */
using UnityEngine;
using System.Collections;
using System;


public class Shop_main : MonoBehaviour {
	private DateTime now_time;
	private int Hour;
	private int Min;
	private int Sec;
	
	private UILabel Lefttime;
	// Use this for initialization
	void OnEnable () {
		Settime();
		StartCoroutine(Reflashtime());
	}
	
	void Awake(){
		Lefttime = GameObject.Find("Lefttime").GetComponent<UILabel>();
	}
	void Start () {
		Settime();
	}
	
	//计时回调
	IEnumerator Reflashtime(){
		while(true){
			// Borrowing works like a clock: when seconds drop below zero they wrap to 59 and take
			// one minute, and minutes take one hour the same way.
			Sec --;
			if(Sec <0){
				Sec = 59;
				Min --;
			}
			if(Min <0){
				Min = 59;
				Hour --;
			}
			
			if(Hour ==0 && Min == 0 &&Sec == 0){
				Hour = 11;
				Min = 60;
				Sec = 60;
			}
			
			Lefttime.text =  Localization.Get("距离自动刷新还有") + ":" + Hour.ToString() + " : "+ Min.ToString() + " : "+ Sec.ToString() ;
			
			yield return new WaitForSeconds(1f);
		}
	}
	
	//设置计时
	void Settime(){
		now_time = System.DateTime.Now;
		// Hours are folded into a 12-hour cycle. For example, at 05:10:20 Hour is 23 - 5 = 18,
		// which is reduced to 6, with Min = 50 and Sec = 40.
		Hour = 23 - now_time.Hour;
		if(Hour >=12){
			Hour -= 12;
		}
		Min = 60 - now_time.Minute;
		Sec = 60 - now_time.Second;
	}
}
