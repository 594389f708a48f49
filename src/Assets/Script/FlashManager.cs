/*
 * Awake picks up the HeroManager and RoleData components on the same object, and Setup caches the
 * transform of the scene object named "TeamAll".
 */
using UnityEngine;

public class FlashManager : MonoBehaviour
{
    [HideInInspector]
    public RoleData RoleData;
    public HeroManager HeroManager;

    Transform _panel;
    int[] _x;
    float _y;

    void Awake()
    {
        HeroManager = GetComponent<HeroManager>();
        RoleData = GetComponent<RoleData>();
    }

    public void Setup()
    {
        // Find returns null when no active object with this name exists, and the next line then
        // throws.
        GameObject gameObject = GameObject.Find("TeamAll");
        _panel = gameObject.transform;
    }

    public void StartYellowLine()
    {
    }

    public void StartRedLine()
    {
    }

    public void StartGreenLine()
    {
    }

    public void EndHightLine()
    {
    }
}
