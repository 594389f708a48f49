/*
 * Spawns trail effects that fly from a point seen by one camera to a point seen by another, all
 * drawn by EffectCamera. CreateFormTo projects both world points to screen space with their own
 * cameras, converts them to EffectCamera world space at depth Z, instantiates the prefab at the
 * start point and attaches TrailMove aimed at the end with the arrival effect. Each trail goes
 * into the static trails list. In debug mode, holding F fires a trail from the mouse toward
 * TargetPosition, and OnGUI shows a hint.
 */
using System.Collections.Generic;
using UnityEngine;

public class DropItemTrail : MonoBehaviour {

    private static DropItemTrail _xInstance;
    public static DropItemTrail Instance
    {
        get
        {
            if (_xInstance == null)
            {
            }
            return _xInstance; 
        }
    }

    public float Z = 10;
    public Camera EffectCamera;
    public Camera TargetCamera;
    public Transform TargetPosition;

    public bool isDebug;

    public GameObject TrailPrefab;
    public GameObject ArriveEffectPrefab;

    static List<GameObject> trails = new List<GameObject>();

    void Update()
    {
        if (!isDebug)
        {
            return;
        }
        if (Input.GetKey(KeyCode.F))
        { 
            // Holding F fires at most one trail every 0.05 s, which is 20 per second.
            if (Time.time < _xLastTime + 0.05f)
            {
                return;
            }
            _xLastTime = Time.time;
            Vector3 form = Input.mousePosition;

            Vector3 to = EffectCamera.ScreenToWorldPoint(form);
            // The mouse position has z 0; z is then replaced by Z so the start point sits at the
            // effect plane's depth.
            to.z = Z;
            CreateFormTo(TrailPrefab, to, EffectCamera, TargetPosition.position, TargetCamera);
        }

    }

    float NextCheckTime;

    void FixedUdpate()
    {
        if (Time.time > NextCheckTime)
        {
            NextCheckTime = Time.time + 3;
            trails.RemoveAll(t => t == null);
            if (trails.Count == 0)
            {
                Debug.Log("Set Trail Camera inactive");
                gameObject.SetActive(false);
            }
        }
    }

    void OnGUI()
    {
        if (!isDebug)
        {
            return;
        }
        GUI.Label(new Rect(0, Screen.height - 30, Screen.width, 30), "Press F To Shoot");
    }

    public static void CreateFormTo(GameObject prefab, Vector3 form, Camera formCamera, Vector3 to, Camera toCamera)
    {
        if (prefab == null)
        {
            Debug.LogError("pick Up Fx Prefab is Null");
            return;
        }

        // With no Instance there is no effect camera to convert points with, so no trail is made.
        if (Instance == null)
        {
            return;
        }
        // The trail object is turned on before spawning, so trails appear even after the object
        // was disabled.
        if (!Instance.gameObject.activeInHierarchy)
        {
            Debug.Log("Set Trail Camera active");
            Instance.gameObject.SetActive(true);
        }

        // Screen space is the common ground between the cameras: a point seen by formCamera and
        // one seen by toCamera become pixel positions, and EffectCamera turns those back into its
        // own world space.
        Vector3 formPosition = formCamera.WorldToScreenPoint(form);
        Vector3 toPosition = toCamera.WorldToScreenPoint(to);

        Vector3 pf = Instance.EffectCamera.ScreenToWorldPoint(formPosition);
        pf.z = Instance.Z;
        Vector3 pt = Instance.EffectCamera.ScreenToWorldPoint(toPosition);
        // Both ends get the same z, Z, so the trail moves in one plane in front of EffectCamera.
        pt.z = Instance.Z;

        GameObject trailObj = null;
        if (Instance.isDebug)
        {
            trailObj = Instantiate(prefab, pf, Quaternion.identity) as GameObject;
        }
        else
        {
            trailObj = Instantiate(prefab, pf, Quaternion.identity) as GameObject;
        }
        trailObj.SetActive(true);

        trailObj.AddComponent<TrailMove>().Initial(Instance.EffectCamera, pt, Instance.ArriveEffectPrefab);

        // trails is static, so it gathers trails from every call.
        trails.Add(trailObj);

    }

    float _xLastTime;
}
