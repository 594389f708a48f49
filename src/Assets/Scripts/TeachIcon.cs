/*
 * Go hides MaoZhua1 and shows MaoZhua2.
 */
using UnityEngine;

public class TeachIcon : MonoBehaviour {

    public GameObject MaoZhua1;
    public GameObject MaoZhua2;

    public void Go()
    {
        MaoZhua1.SetActive(false);
        MaoZhua2.SetActive(true);
    }

}
