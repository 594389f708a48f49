/*
 * Once Follow is called, keeps a slider above the target every frame; SetValue sets its fill on
 * request.
 */
using UnityEngine;

public class BloodBarExp : MonoBehaviour {

	public UISlider UiSlider;
	public Transform MyMyCardTra;
	public bool follow;
	public Transform MTransform;
	void Awake () {
		MTransform = transform;	
	}

	public void Follow (GameObject target)
	{
		MyMyCardTra = target.transform;
		follow = true;
	}

	public void  SetValue(float value)
	{
		UiSlider.value = value;
	}

	void OnEnable ()
	{
		Invoke("Rresh",0.3f);
	}

	void Rresh ()
	{
		UiSlider.alpha = 0;
		UiSlider.alpha = 1;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(follow)
		{
			MTransform.position = MyMyCardTra.position;
			MTransform.localScale = new Vector3(1,1.3f,1);
			// The position is reset from the target every frame, so the 108-unit local lift
			// applies once per frame instead of piling up.
			MTransform.localPosition += new Vector3(0,108,0);
		}
	}
}
