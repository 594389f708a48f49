/*
 * On Start, when B is set, puts the HeroManager on each child except the final one into the Win
 * state.
 */
using UnityEngine;

public class AnimationShow : MonoBehaviour {
    public bool B=false;
    // Use this for initialization
    void Start () {
        if (B)
        {
            Go();
        }

    }
    void Go()
    {
        for (int i = 0; i < transform.childCount-1; i++)
        {
          transform.GetChild(i).GetComponent<HeroManager>().State=HeroManager.MyState.Win;
        }
    }
	
}
