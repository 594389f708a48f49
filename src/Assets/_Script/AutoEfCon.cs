/*
 * Moves AutoEfs around a square endlessly using chained LeanTween moves. Count selects the step: 0
 * down, 1 right, 2 up, 3 left. Each tween's completion advances Count and starts the next step.
 * Enabling resets this object's local position and starts the chain. Disabling cancels the tweens,
 * clears the particles and resets Count.
 */
using UnityEngine;

public class AutoEfCon : MonoBehaviour
{
	public GameObject AutoEfs;
	public int Count = 0;
	public float RotationTime;
	public float Round;
	public Vector3 LocalPos;
	
	void OnEnable()
	{
		//修正位置
		gameObject.transform.localPosition = LocalPos;
		AutoEffect(AutoEfs, Round);
	}
	
	private void AutoEffect(GameObject obj,float way)
	{
		//下
		switch (Count)
		{
		case 0:
			// Each move sets one axis to ±way in absolute terms. After the first pass the object
			// travels the corners (-way,-way), (way,-way), (way,way) and (-way,way).
			LeanTween.moveLocalY(obj, -way, RotationTime).setOnComplete(() =>
			{
			Count++;
			AutoEffect(obj, way);
			});  
			break;
		case 1://右
			LeanTween.moveLocalX(obj, way, RotationTime).setOnComplete(() =>
			{
			Count++;
			AutoEffect(obj, way);
			});
			break;
		case 2://上
			LeanTween.moveLocalY(obj, way, RotationTime).setOnComplete(() =>
			{
			Count++;
			AutoEffect(obj, way);
			});
			break;
		case 3://左
			LeanTween.moveLocalX(obj, -way, RotationTime).setOnComplete(() =>
			{
			Count = 0;
			AutoEffect(obj, way);
			});
			break;
		}

	}
	
	void OnDisable()
	{
		//清除事件
		LeanTween.cancel(AutoEfs);
		gameObject.particleSystem.Clear();
		// Resetting Count here makes the next enable start again with the downward move.
		Count = 0;

	}
}
