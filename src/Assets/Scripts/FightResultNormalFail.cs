/*
 * Reveals the fight-failure screen's tips and buttons in timed stages, and Esc returns to the UI
 * level.
 */
using UnityEngine;
using System.Collections;

public class FightResultNormalFail : MonoBehaviour {

    public GameObject Tip1;
    public GameObject Tip2;
    public GameObject QiangHua;
    public GameObject ChouKa;
    public GameObject FanHui;
	// Use this for initialization
	void Start () {
	    
	}

    /// <summary>
    /// Must be started with StartCoroutine. The tips and QiangHua appear 1.5 s after start, ChouKa
    /// at 2.0 s and FanHui at 2.7 s.
    /// </summary>
    public IEnumerator FailAniamtionGo()
    {
        yield return new WaitForSeconds(1.5f);
        Tip1.SetActive(true);
        Tip2.SetActive(true);
        QiangHua.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        ChouKa.SetActive(true);
        yield return new WaitForSeconds(0.7f);
        FanHui.SetActive(true);
    }


    public void Esc()
    {
        SceneControl.Instance.LoadUILevel();
    }
}
