/*
 * Shows a tooltip for shop items. Each left mouse release restarts GetInfo. If the selected object
 * is tagged Shop_Item, GetInfo pops the tip onto it, fills it through ItemInfo.SetInfo, and
 * shrinks it back after five seconds. Selecting anything else shrinks the tip at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Showtips : MonoBehaviour {
	
	public Transform ShowtipsObj;
	public UILabel ImagenumLabel;
	public UILabel ImagenameLabel;
	public UILabel ImagecostLabel;
	
	private int imageNum;
	private string imageName;
	private int imageCost;
	private GameObject selectionGameObject;
	
	public Transform FatherTransform ;
	// Use this for initialization
	void Awake () {
	}
	
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonUp(0)){
			// Stopping first keeps only one GetInfo running, so every new click restarts the
			// five-second timer.
			StopAllCoroutines();
			StartCoroutine(GetInfo());
		}
	}
	
	IEnumerator GetInfo(){
		if(ShowtipsObj == null){
			yield break;
		}
		selectionGameObject = UICamera.selectedObject;
		if(selectionGameObject != null){
			if(selectionGameObject.transform.tag =="Shop_Item"){
				ShowtipsObj.gameObject.SetActive(true);
				
				LeanTween.scale(ShowtipsObj.gameObject,new Vector3(1f,1f,0f),0.1f).setEase(LeanTweenType.easeInExpo);
				ShowtipsObj.position = selectionGameObject.transform.position;
				selectionGameObject.transform.GetComponent<ItemInfo>().SetInfo();
			}else{
				LeanTween.scale(ShowtipsObj.gameObject,new Vector3(0f,0f,0f),0.5f).setEase(LeanTweenType.easeInBounce);
				StopAllCoroutines();
			}
		}
		
		// Also reached when nothing is selected, so the tip shrinks after five seconds in that
		// case as well.
		yield return new WaitForSeconds(5f);
		LeanTween.scale(ShowtipsObj.gameObject,new Vector3(0f,0f,0f),0.5f).setEase(LeanTweenType.easeInBounce);
		
	}
	
	public void Clear(){
		Debug.Log("Clear!!");
		ShowtipsObj.gameObject.SetActive(false);
		StopAllCoroutines();
	}
}
