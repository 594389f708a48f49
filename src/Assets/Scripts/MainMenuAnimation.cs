/*
 * Plays the main menu intro. Go enables the TweenPosition on DiZuo, StartAnimation shakes this
 * object and then calls Go, and ItemAnimationGo swings each menu item in turn and reveals its
 * label. IgnoreBox_go is switched on when the shake starts and off when an item swing finishes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainMenuAnimation : MonoBehaviour {
    public GameObject SmokeStart;
    public AnimationCurve ItemRoCurve;
    public GameObject RoteIner;
    public GameObject DiZuo;
    public List<GameObject> Itemlist;
    public List<Vector3> ItemsPosList;
    public List<float> ItemsStr;
    public List<float> ItemRoValue;
    public GameObject Guide;

	public GameObject Menu_go;
    public GameObject IgnoreBox_go;
    void Start()
    {
        Go(); 
    }
    void OnEnable()
    {
    }
    void StartAnimation() {
        IgnoreBox_go.SetActive(true);
        float targetPos = transform.localPosition.x + 8;
        SmokeStart.SetActive(true);
        // Ping-pongs 8 units right on local x, 0.07 s per leg for 5 loops after a 0.3 s delay,
        // then calls Go.
        LeanTween.moveLocalX(gameObject,targetPos,0.07f).setDelay(0.3f).setLoopCount(5).setLoopType(LeanTweenType.pingPong).setOnComplete(Go);
    }
    void Go() {
        DiZuo.GetComponent<TweenPosition>().enabled = true;
    }
   
    void StartRoteOut() { 
    }
    void OnFinishRoOut() { 
    }
    //动画：摇摆
    IEnumerator ItemAnimationGo() {
        yield return new WaitForSeconds(0.3f);
        for (int i = 0; i < Itemlist.Count; i++)
        {
            yield return new WaitForSeconds(0.1f);
            LeanTween.rotateZ(Itemlist[i], ItemRoValue[i], 1.5f).setEase(ItemRoCurve).setOnComplete(OnFinishMoveAnim);
            Menu_go.transform.FindChild("Label" + i).gameObject.SetActive(true);
        }
    }
    //动画播放完毕
    void OnFinishMoveAnim() {
        // Runs on each item's completion, so the first swing to finish already enables every
        // item's collider.
        IgnoreBox_go.SetActive(false);
        foreach (var item in Itemlist)
        {
            item.GetComponent<BoxCollider>().enabled = true;
        }
    }
     
    void Value(float val) {
    }
    IEnumerator OnValue() {
        yield return new WaitForSeconds(4);
    }
    IEnumerator OnFinishItemRo(int nIndex)
    {
        GameObject ob = Itemlist[nIndex];
        
        yield return new WaitForSeconds(1.1f);
        ob.transform.FindChild("Label").gameObject.SetActive(true);
        
    }
    void ItemGo(GameObject ob, Vector3 pos,float strang) {
        SpringPosition.Begin(ob, pos, strang);
    }
}
