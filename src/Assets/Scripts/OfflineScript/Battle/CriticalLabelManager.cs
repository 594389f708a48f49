/*
 * Animates a pooled crit sprite. It is placed above a hero and punched to PunchScaleCri with
 * LeanTween. After 0.1 s it rises at SpeedRise per second while fading from 1 to 0 along the
 * Disappear curve. When the fade ends, its alpha is reset and it returns to the CriLabel pool.
 * GoCritical and GoCriticalSkill differ only in the sprite name.
 */
using UnityEngine;
using System.Collections;

public class CriticalLabelManager : MonoBehaviour {

	public UISprite UiSprite;
	public float TimePunch;
	public float TimeDisapper;
	public float SpeedRise;
	public Vector3 PunchScaleCri;
	public AnimationCurve Disappear;

	
	private Transform mTransform;
	private GameObject mGameObject;

	void Awake ()
	{
		mTransform = transform;
		mGameObject = gameObject;
	}

	/// <summary>
	/// 走到普通暴击目标  
	/// </summary>
	/// <param name="target">Target</param>
	public void GoCritical(HeroManager target)
	{
		SetPos(target);
		UiSprite.spriteName = "普通暴击";
		GoAni();
	}
	
	/// <summary>
	/// 走到技能暴击目标
	/// </summary>
	/// <param name="target">Target.</param>
	public void GoCriticalSkill(HeroManager target)
	{
		SetPos(target);
		UiSprite.spriteName = "技能暴击";
		GoAni();
	}

	private void SetPos(HeroManager target)
	{
		// Scale is reset before every use because the punch tween leaves it at PunchScaleCri.
		mTransform.localScale = new Vector3(0.045f,0.045f,1);
		mTransform.position = target.Transform.position + new Vector3(-1.37f,7.5f,0f);
	}
	/// <summary>
	/// 放大+上浮
	/// </summary>
	private void GoAni()
	{
		LeanTween.scale(mGameObject,PunchScaleCri,TimePunch).setOnComplete(FRise);
	}
	private void FRise()
	{
		StartCoroutine(Rise());
	}
	/// <summary>
	/// 上浮
	/// </summary>
	private IEnumerator Rise()
	{
		yield return new WaitForSeconds(0.1f);
		LeanTween.value(mGameObject, "AValue", 1, 0, TimeDisapper, new object[] { "ease", Disappear, "onCompleteTarget", mGameObject, "onComplete", "DestroySelf" });
		// The loop has no exit of its own; rising lasts as long as the coroutine keeps running.
		while(true)
		{
			mTransform.Translate(0,SpeedRise*Time.deltaTime,0);
			yield return null;
		}
	}

	/// <summary>
	/// 改变透明度
	/// </summary>
	/// <param name="v">V.</param>
	private void AValue(float v)
	{
		UiSprite.alpha = v;
	}
	/// <summary>
	/// 销毁
	/// </summary>
	private void DestroySelf()
	{
		// Alpha goes back to 1 before pooling, so the next spawn starts visible.
		Reset();
		Breed.Instance().Get("CriLabel").Unspawn(mGameObject);
	}
	private void Reset()
	{
		UiSprite.alpha = 1;
	}
}
