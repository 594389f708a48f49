/*
 * Runs the on-screen battle countdown. A repeating Invoke of TimeSub lowers Time once a second and
 * shows it. Below 10 seconds it shows a one-time red, pulsing warning. At zero it stops and calls
 * GameManager.TimeOver, unless the game is already won. The static Instance is the most recently
 * awakened object.
 */
using UnityEngine;

public class TimeCount : MonoBehaviour
{
	public GameManager GameManager;

	public static TimeCount Instance;

	public UILabel UiLabel;

	public int Time;
	
	public bool HasTip;

	public Color32 Color32;

	void Awake()
	{
		Instance = this;
		GameManager = GameObject.Find("_GameManager").GetComponent<GameManager>();
		Time = 90;
	}

	public void StarTimeCount(int time)
	{
		Time = time;
		//重置倒数
		CancelInvoke("TimeSub");
		//颜色
		UiLabel.color = new Color(255,255,255);
		UiLabel.text = Time.ToString();
		StartCount();
	}
 
	/// <summary>
	/// Resumes from the current Time without resetting it.
	/// </summary>
	public void ContinuTimeCount()
	{
		UiLabel.text = Time.ToString();
		StartCount();
	}

	public void StartCount()
	{
		// The first tick comes one second after the call, then one every second.
		InvokeRepeating("TimeSub", 1, 1);
	}
	
	private void TimeSub()
	{
		//时间刷新
		Time--;
		UiLabel.text = Time.ToString();
		
		// HasTip keeps the scale tween and recolour from being reapplied on each later tick.
		if (Time < 10 && !HasTip)
		{
			HasTip = true;
			//变红
			UiLabel.GetComponent<TweenScale>().enabled = true;
			UiLabel.color = Color32;
		}
		
		
		//时间到
		if (Time ==0)
		{
			CancelInvoke("TimeSub");
			// The countdown stops either way. TimeOver is skipped only when GameManager.GameWin is
			// set.
			if(GameManager.GameWin)
			{
				return;
			}
			GameManager.TimeOver();
		}
	}
	
	//时间暂停
	public void StopTime()
	{
		CancelInvoke("TimeSub");
	}
	
	void OnDisable()
	{
		CancelInvoke("TimeSub");
	}
}
