/*
 * Flies an effect object along an arc to a target point and then destroys it. Initial clamps the
 * start inside the camera's view and picks one of six screen anchors as the arc's centre. Update
 * then slerps the offset from that centre, from the start direction to the end direction, over
 * TotalTime seconds. Within 0.1 units of the target the object stops and is destroyed a second
 * later. Initial must run before Update.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TrailMove : MonoBehaviour
{
	private Vector3 target;
	public float Angle = 90;
	/// <summary>
	/// These are screen fractions for the bottom and top corners and the midpoints of the bottom
	/// and top edges.
	/// </summary>
	public static List<Vector3> Positions = new List<Vector3>()
	{
		new Vector3(0,0),    new Vector3(0.5f,0),    new Vector3(1,0),
		new Vector3(0,1),    new Vector3(0.5f,1),    new Vector3(1,1)
	};

	/// <summary>
	/// Last is shared by all instances, so consecutive trails avoid the same anchor.
	/// </summary>
	public static int Last = -1;
	public float TotalTime = 0.2f;
	private Vector3 _endDir;
	private Vector3 _startDir;
	private Vector3 center;
	private float _startTime;
	private bool _Stop = false;
	private GameObject ArrivePrefab;
	public void Initial(Camera effectCamera, Vector3 targetPosition, GameObject effectPrefab = null)
	{
		target = targetPosition;
		ArrivePrefab = effectPrefab;

		//限制在屏幕内
		Vector3 screenMin = new Vector3(0, 0);
		Vector3 screenmax = new Vector3(Screen.width, Screen.height);
		screenMin = effectCamera.ScreenToWorldPoint(screenMin);
		screenmax = effectCamera.ScreenToWorldPoint(screenmax);
		Vector3 pos = transform.position;
		pos.x = Mathf.Clamp(pos.x, screenMin.x, screenmax.x);
		pos.y = Mathf.Clamp(pos.y, screenMin.y, screenmax.y);
		transform.position = pos;

		//随机生成在屏幕中的一点
		int Last = Random.Range(0, Positions.Count);
		// A repeated roll moves to the next anchor and wraps around; for example, if the last
		// anchor was 5, the roll becomes (5+1)%6 = 0.
		if (Last == TrailMove.Last)
		{
			Last = (TrailMove.Last + 1) % (Positions.Count);
		}
		TrailMove.Last = Last;
		center = new Vector3(Screen.width * Positions[Last].x, Screen.height * Positions[Last].y, 0);
		center = effectCamera.ScreenToWorldPoint(center);
		// Matching the target's z means the end direction plus centre lands exactly on the target.
		center.z = targetPosition.z;

		_startDir = transform.position - center;      //开始的方向
		_endDir = targetPosition - center;            //结束的方向

		_startTime = Time.time;                       //记录下开始的时间
	}



	void Start()
	{

	}

	void Update()
	{
		if (_Stop)
		{
			return;
		}

		if (Vector3.SqrMagnitude(target - transform.position) < 0.01f)
		{
			_Stop = true;
			StartCoroutine(WaitAndDestroy(1));
			return;
		}

		// Slerp clamps t to 1, so after TotalTime the position settles on the target and the stop
		// check then fires. Slerp also interpolates length, so the arc's radius changes smoothly.
		transform.position =
		Vector3.Slerp(_startDir, _endDir, (Time.time - _startTime) / TotalTime) + center;
	}


	IEnumerator WaitAndDestroy(float f)
	{
		yield return new WaitForSeconds(f);
		Destroy(transform.gameObject);
	}
}
