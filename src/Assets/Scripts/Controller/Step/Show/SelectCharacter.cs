/*
 * Places character cards on a ring around this object and turns the ring by one slot for each
 * horizontal swipe. Every frame the cards turn to face the camera, and each left mouse release is
 * raycast. A hit on a card sends SHOWSELECT with that card's index and closes MainGo. _bMove
 * blocks new swipes until the current rotation tween finishes.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using PureMVC.Patterns;
using System;


public class SelectCharacter : MonoBehaviour
{
	private int _i;
	private int _j;
	public List<Transform> MoveGo ; //移动的物体
	
	[SerializeField,HideInInspector]
	public float EndPos; //最终坐标
	private bool _bMove;
	
	public Transform MyCamera; //摄像机
	
	public GameObject MainGo;
	
	[SerializeField,HideInInspector]
	public float Round ;    //半径
	[SerializeField,HideInInspector]
	public float Timer =0.7f; //移动时间
	[SerializeField,HideInInspector]
	public int Count; //卡牌数
	
	
	// Use this for initialization
	void Awake () {
		// EndPos holds the ring's current yaw, and each rotation targets it plus or minus one
		// slot.
		EndPos = this.transform.eulerAngles.y;
	}
	
	void Start () {
		SetCardPosition();
	}
	
	void Update(){
		SelectAllToCamera();
		Raycast1();
	}
	
	//这些射线的代码可能会过期
	void Raycast1(){
		if(Input.GetMouseButtonUp(0)){

			Ray ray = MyCamera.camera.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;
			if(Physics.Raycast(ray ,out hit)){

				// The character at index 4 of the hit collider's name selects 0 to 3; any other
				// character does nothing.
				if(hit.collider.name.Substring(4,1)=="0"){
					Facade.Instance.SendNotification( "SHOWSELECT",0);
					Close();
				}
				
				if(hit.collider.name.Substring(4,1)=="1"){
					Facade.Instance.SendNotification( "SHOWSELECT",1);
					Close();
				}
				
				if(hit.collider.name.Substring(4,1)=="2"){
					Facade.Instance.SendNotification( "SHOWSELECT",2);
					Close();
				}
				
				if(hit.collider.name.Substring(4,1)=="3"){
					Facade.Instance.SendNotification( "SHOWSELECT",3);
					Close();
				}

			}
		}
	}
	
	
	
	public void Show(){

	}
	
	//关闭按钮
	public void Close(){
		MainGo.SetActive(false);
	}
	
	
	//手势侦测
	void OnEnable(){
		EasyTouch.On_Swipe += OnSwipeEnd;
	}
	
	//左右滑动
	void OnSwipeEnd(Gesture gesture){
		// A rightward swipe calls Go and a leftward one calls Go2; a zero x delta does nothing.
		if(gesture.deltaPosition.x >0 &&!_bMove){
			Go();
		}else if(gesture.deltaPosition.x <0 &&!_bMove){
			Go2();
		}
	}
	
	//转动
	public void Go(){
		_bMove = true;
		// The step is 360/Count in integer degrees; for example, Count 4 gives 90, so an EndPos of
		// 90 targets 0. EndPos is truncated before the subtraction and read back from the
		// transform once the tween ends.
		LeanTween.rotateY(this.gameObject,(int)EndPos -360/Count,Timer).setOnComplete((object x) => {
			EndPos = this.transform.eulerAngles.y;
			_bMove = false;
		});
	}
	
	//转动
	void Go2(){
		_bMove = true;
		LeanTween.rotateY(this.gameObject,(int)EndPos +360/Count,Timer).setOnComplete((object x) => {
			EndPos = this.transform.eulerAngles.y;
			_bMove = false;
		});
	}
	
	//全部朝向摄像机
	public void SelectAllToCamera(){
		foreach(Transform trans in MoveGo.Where(trans => trans!=null)){
			trans.LookAt(MyCamera);
		}
	}
	
	//设置站位
	public void SetCardPosition(){
		// Raising Count from 0 to 1 keeps the angle division from dividing by zero.
		if(Count ==0){
			Count = 1;
		}
		int i=1;
		
		foreach(Transform x in MoveGo.Where(x => x!=null)){
			// Angles start one slot in, not at zero. With Count 4 the first card sits at 90
			// degrees: cos rounds to 0 and sin to 1, giving (0, 0, Round).
			float Rot = 360.0f /Count * i;
			x.localPosition = new Vector3((float )System.Math.Round(System.Math.Cos(Rot*3.1415/180), 3) * Round,0,(float )System.Math.Round(System.Math.Sin(Rot*3.1415/180), 3) * Round);
			
			i++;
		}
	}
	
	//侦测关闭
	void OnDisable(){
		EasyTouch.On_Swipe -= OnSwipeEnd;
	}

	
}
