/*
 * Plays a rising particle effect as three chained tweens. Emission ramps from 0 to ParticleNum
 * over Time2, then the object moves to local Y EndPos over Time, then emission ramps back to 0
 * over Time3. Finally Reset hides the object and returns it to StartPos.
 */
using UnityEngine;

public class ZhuLingBuff : MonoBehaviour {
	public Vector3 StartPos;
	public float EndPos;
	public float Time;
	public float Time2;

	public float Time3;
	
	public ParticleSystem Particle ;
	
	public int ParticleNum = 150;
	
	void Reset () {
		this.gameObject.SetActive(false);
		Particle.Stop();
		Particle.Clear();
		gameObject.transform.localPosition = StartPos;
	}
	
	public void Go(){
		this.gameObject.SetActive(true);
		Particle = particleSystem;
		// Cancels every running LeanTween tween, not only this object's, before the new chain
		// starts.
		LeanTween.reset();
		Particle.Stop();
		Particle.Clear();
		gameObject.transform.localPosition = StartPos;
		Particle.Play();
		LeanTween.value(this.gameObject,TweenNum,0f,ParticleNum,Time2).setOnComplete((object y) => {
			LeanTween.moveLocalY(this.gameObject,EndPos,Time).setOnComplete((object x) => {
				LeanTween.value(this.gameObject,TweenNum,ParticleNum,0,Time3).setOnComplete((object z) => {
					Reset();
				});
			});
		});
	}
	
	
	private void TweenNum(float value){
		// The tweened value is truncated, so emission is set in whole particles per second.
		Particle.emissionRate= (int)value;
	}
}
