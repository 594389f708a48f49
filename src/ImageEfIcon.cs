/*
 * Holds the icon and effect references; of its methods only Clear acts, by hiding the object.
 */
using UnityEngine;

public class ImageEfIcon : MonoBehaviour {

    public UITexture Icon;
    public GameObject EfFront;
    public GameObject EfBack;
    public TeamManager PlayerTeamManager;
    public void Setup()
    {
    }

    public void Clear()
    {
        gameObject.SetActive(false);
    }

    public void Test()
    {
    }
}
