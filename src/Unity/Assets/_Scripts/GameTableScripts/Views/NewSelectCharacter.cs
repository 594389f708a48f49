/*
 * Rotates a ring of card objects between fixed slots. The slot positions and scales come from the
 * roles' starting transforms, and moveIndexs[i] holds the slot that roles[i] now occupies. Slot 0
 * is the front card and is tinted white; the others are gray. Cards are picked by raycast clicks
 * and the ring is turned by EasyTouch swipes. canMove is cleared by a swipe and restored when a
 * move tween completes, and canDrag allows only one rotation per drag.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Patterns;
public class NewSelectCharacter : MonoBehaviour {
	public List<GameObject> roles;
	
	private List<Vector3> localPositions;
	private List<Vector3> localScales;
	
	private List<int> moveIndexs;
	public GameObject MainGo;
	private int moveIndex;
	public Transform MyCamera;
	public float moveTime = 0.2f;
	
	private bool canMove=true;

	private bool canDrag=true;
	
	private bool isDrag=false;
	
	// Use this for initialization
	void Start () {
		localPositions = new List<Vector3>();
		localScales = new List<Vector3>();
		moveIndexs=new List<int>();
		for (int i = 0; i < roles.Count; i++)
		{
			localPositions.Add(roles[i].transform.localPosition);
			localScales.Add(roles[i].transform.localScale);
			moveIndexs.Add(i);
		}	
		// Assumes at least three roles and grays the two that start outside slot 0.
		LeanTween.color(roles[1], Color.gray, 0.1f);
		LeanTween.color(roles[2], Color.gray, 0.1f);



	
	}
	void Awake(){
		canMove=true;
	}
	
	// Update is called once per frame
	
	void Update () {
		if (Input.GetMouseButtonUp(0)) {
			if(canMove){
				Ray ray = MyCamera.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
				RaycastHit hitInfo;
		
				if(Physics.Raycast(ray,out hitInfo)){
					if(!hitInfo.collider.name.Contains("Card")){
						return;
					}
					// Maps the clicked card to its current slot. The front card is chosen, slot 1
					// turns the ring right and slot 2 turns it left; other slots do nothing.
					int moveIndex=roles.IndexOf(hitInfo.collider.gameObject);
					moveIndex=moveIndexs[moveIndex];
					switch (moveIndex)
					{
					case 0:
						// The card number is whatever follows the first four characters of the
						// name; for example, Card2 gives 2.
						int index = int.Parse(hitInfo.collider.name.Substring(4));
						Facade.Instance.SendNotification(NotifyDef.SHOWSELECT,index);
						this.Close();
						break;
					case 1:
						MoveRight();
						break;
					case 2:
						MoveLeft();
						break;
					}
					
				}
				
			}	
		}
	}
	void OnDisable()
	{
		EasyTouch.On_Swipe -= OnSwipeEnd;
		EasyTouch.On_SwipeStart-=OnDragStart;
		EasyTouch.On_SwipeEnd-=OnDragEnd;
	}
	/// <summary>
	/// The EasyTouch events are static, so handlers are attached only while the object is enabled
	/// and removed in OnDisable.
	/// </summary>
	void OnEnable() 
	{
		EasyTouch.On_Swipe += OnSwipeEnd;
		EasyTouch.On_SwipeStart+=OnDragStart;
		EasyTouch.On_SwipeEnd+=OnDragEnd;
	}

	void OnDragStart(Gesture gesture)
	{
		isDrag=true;
	}

	void OnDragEnd(Gesture gesture)
	{
		isDrag=false;
		canDrag=true;
	}
	
	/// <summary>
	/// Bound to On_Swipe. A negative x delta moves left, a positive one moves right, and zero is
	/// ignored.
	/// </summary>
	void OnSwipeEnd(Gesture gesture)
	{
		if(!canDrag){
			return;
		}
		if (!canMove) {
			return;
		}
		if (gesture.deltaPosition.x == 0) {
			return;
		}
		canMove=false;
		
		if (gesture.deltaPosition.x < 0) 
		{
			MoveLeft();
		}
		else if (gesture.deltaPosition.x > 0) 
		{
			MoveRight();
		}
		// Inside a drag, canDrag stays false until OnDragEnd, so later swipe events of the same
		// drag are dropped.
		if(isDrag)
		{
			canDrag=false;
		}
	}
	/// <summary>
	/// Advances every role one slot with wrap-around. With 3 roles, slots [0,1,2] become [1,2,0],
	/// so roles[2] reaches the front.
	/// </summary>
	void MoveLeft()
	{
		for (int i = 0; i < moveIndexs.Count; i++)
		{
			moveIndexs[i]+=1;
			if(moveIndexs[i]>roles.Count-1){
				moveIndexs[i]=0;
			}
		}
		startMove();
	}
	
	/// <summary>
	/// Moves every role back one slot. With 3 roles, slots [0,1,2] become [2,0,1], so roles[1]
	/// reaches the front.
	/// </summary>
	void MoveRight()
	{
		for (int i = 0; i < moveIndexs.Count; i++)
		{
			moveIndexs[i]-=1;
			if(moveIndexs[i]<0){
				moveIndexs[i]=roles.Count-1;
			}
		}
		startMove();
	}
	/// <summary>
	/// Tweens each role to the position and scale of its new slot over moveTime, white for slot 0
	/// and gray for the rest.
	/// </summary>
	private void startMove()
	{
		for (int i = 0, imax = roles.Count; i < imax; ++i)
		{
			
			LeanTween.moveLocal(roles[i], localPositions[moveIndexs[i]], moveTime).
				setOnComplete(onComplete).
					setEase(LeanTweenType.easeInCirc);
			LeanTween.scale(roles[i], localScales[moveIndexs[i]], moveTime).
					setEase(LeanTweenType.easeInCirc);
			Color curColor = moveIndexs[i] == 0 ? Color.white : Color.gray;
			LeanTween.color (roles [i], curColor,moveTime);
		}
	}
	
	/// <summary>
	/// Attached to every role's move tween, so the first one to finish re-enables movement.
	/// </summary>
	private void onComplete()
	{
		
		canMove = true;
	}

	public void Close()
	{
		MainGo.SetActive(false);
	}
}
