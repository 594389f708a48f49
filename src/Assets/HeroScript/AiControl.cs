/*
 * Puts a hero under this object and makes it wander on its own. Setup reparents the hero and hooks
 * into its Spine animation state, adds a shadow and picks a random start point, then starts
 * RandomMove. RandomMove idles for a few seconds, walks to a random point, and repeats. SkillShow
 * stops that loop and queues the "Skill" animation. When that animation completes, Complete
 * restores "Idle" and restarts the loop.
 */
using UnityEngine;
using System.Collections;

public class AiControl : MonoBehaviour
{
	//边界 X Y Z 最大
	private float _xmax;
	/// <summary>
	/// The Y and Z bounds are used by both position pickers: Z is drawn from [_zmin, _zmax) and Y
	/// is derived from it.
	/// </summary>
	private float _ymin;
	private float _ymax;
	private float _zmin;
	private float _zmax;
	
	//_uiMoveSpeed
	private float _uiMoveSpeed;
	
	//player
	public SkeletonAnimation SkeletonAnimation;
	
	//阴影
	public GameObject Shdow;

	public void Setup (GameObject hero)
	{
		// SetInfo must run first, because it assigns SkeletonAnimation, which RandomMove and
		// Complete depend on.
		SetInfo(hero);
		GetData();
		SetShadow();

		SetStartPosition();
		StartCoroutine(RandomMove());
	}

	private void GetData()
	{

	}

	private void SetShadow()
	{
		// Loads the "Shadow" prefab from Resources and keeps it as a child, so it follows the
		// hero.
		Shdow = (GameObject)Instantiate(Resources.Load("Shadow"));
		Shdow.transform.parent = transform;
		Shdow.transform.localPosition = new Vector3(0, 0 , 0.2f);
	}

	private void SetStartPosition()
	{
		//随机位置
		int x =  Random.Range(0, 60);
		
		float z =  Random.Range(_zmin, _zmax);

		// Y moves linearly with depth: z = _zmax gives y = 0, and z = 0 gives y = _ymin.
		float y = (1 - z / _zmax) * _ymin;
		transform.position = new Vector3(x, y, z);
	}
	
	//随机行为
	private IEnumerator RandomMove()
	{
		while (true)
		{
			// The integer overload of Random.Range excludes its upper bound, so the wait is 4 to 7
			// whole seconds.
			int timeWait = Random.Range(4, 8);
			yield return new WaitForSeconds(timeWait);
			SkeletonAnimation.state.SetAnimation(0, "Walk", true);
			
			Vector3 position = GetNewPosition();
			while (true)
			{
				// Steps at _uiMoveSpeed units per second and yields once per frame until the hero
				// is within 0.1 of the target. After that it returns to Idle and waits again.
				transform.position = Vector3.MoveTowards(transform.position, position, _uiMoveSpeed * Time.deltaTime);
				
				float distance = (transform.position - position).magnitude;
				if (distance < 0.1f)
				{
					SkeletonAnimation.state.SetAnimation(0, "Idle", true);
					break;
				}
				yield return null;
			}
		}
	}
	
	//获取移动坐标
	private Vector3 GetNewPosition()
	{
			//位置偏移
			int offsetX = Random.Range(20, 50);
			float z =  Random.Range(_zmin, _zmax);
			float y = (1 - z / _zmax) * _ymin;
 
			//方向 正 或负
			int heroDir = Random.Range(1, 3);
 			// heroDir is 1 or 2, so dir is -1 (left) or +1 (right). The X scale is flipped only
 			// when the hero faces the other way.
 			float dir =  Mathf.Pow(-1, heroDir);
			
			//左右转
			if (dir < 0)
			{
				//向左走
				var curScale = transform.localScale;
				if (curScale.x > 0)
				{
					transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
				}
			}
			else
			{
				//向右走
				var curScale = transform.localScale;
				if (curScale.x < 0)
				{
					transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
				}
			}

			//坐标偏移 边界判定
			float x = transform.position.x + dir * offsetX;
			//边界判定
			x = Mathf.Clamp(x, -20f, 60f);
			
			// Example: x = 50, dir = +1, offsetX = 30 gives 80, which is clamped to 60.
			Vector3 newpos = new Vector3(x, y, z);
			
			return newpos;
	}
	
	//技能出现
	public void SkillShow()
	{
		//近战英雄技能 位置不动
		StopAllCoroutines();
		// StopAllCoroutines ends the wandering loop, so the hero stays in place. AddAnimation
		// queues "Skill" after the current track entry instead of cutting it off.
		SkeletonAnimation.state.AddAnimation(0, "Skill", false, 0f);
	}

	//技能结束事件
	private void Complete(Spine.AnimationState state, int trackindex, int loopcount)
	{
		// This handler fires on every completed animation, but only the end of "Skill" resumes
		// idling and wandering.
		if (SkeletonAnimation.AnimationName != "Skill")
		{
			return;
		}
		
		
		SkeletonAnimation.state.SetAnimation(0, "Idle", true);
		SkeletonAnimation.skeleton.SetSlotsToSetupPose();
		StartCoroutine(RandomMove());
	}

	private void SetInfo(GameObject hero)
	{
		//父物体
		hero.transform.parent = transform;
		//层
		hero.layer = 15;
		
		SkeletonAnimation = hero.GetComponent<SkeletonAnimation>();
		SkeletonAnimation.state.SetAnimation(0, "Idle", true);
		SkeletonAnimation.skeleton.SetSlotsToSetupPose();
		
		// Subscribes Complete here, so each Setup call adds one more subscription.
		SkeletonAnimation.state.Complete += Complete;
	}

	void OnBecameInvisible()
	{
		// Unity sends these when the renderer leaves or enters all camera views. Spine updates are
		// turned off while the hero is offscreen.
		SkeletonAnimation.enabled = false;
	}
 
	void OnBecameVisible()
	{
		SkeletonAnimation.enabled = true;
	}
}
