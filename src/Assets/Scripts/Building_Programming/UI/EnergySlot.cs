/*
 * Moves a UI energy token along a curved path from where it is placed to the special-skill slider
 * thumb, then runs Finish and hides itself. GoMove records the start and end points, picks a
 * random arc offset and sets Go; Update then advances a 0–1 parameter and slerps around an offset
 * midpoint until the token arrives.
 */
using UnityEngine;
using System;

public class EnergySlot : MonoBehaviour
{
    public bool Go = false;
    float time = 0;
    public Transform MoveEndTarget;
    public Action Finish;
    private Vector3 StarPos;
    private Vector3 EndPos;
    /// <summary>
    /// Shift applied to the arc's pivot; both nonzero components share one sign, each 0.1–0.2 in
    /// size.
    /// </summary>
    public Vector3 RandomValue;
    public float Speed;
    void Start()
    {
        Speed = 1; 
    }

   

    public void GoMove()
    {
        time = 0;
        RandomValue = GetRandomVlaue();
        StarPos = transform.position;
        // The end point is read once here, so if the thumb moves later the token still heads for
        // the old spot.
        EndPos = SpecialSkill.Instance.UiSlider.thumb.transform.position;
        Go = true;
        gameObject.SetActive(true);
    }

    private Vector3 GetRandomVlaue()
    { 
        Vector3 result;
        bool IsPosOrNeg = UnityEngine.Random.Range(-1f, 1f) > 0;
        if (IsPosOrNeg)
        {
            result = new Vector3(UnityEngine.Random.Range(-0.2f, -0.1f), 0, UnityEngine.Random.Range(-0.2f, -0.1f));
        }
        else
        {
            result = new Vector3(UnityEngine.Random.Range(0.1f, 0.2f),0, UnityEngine.Random.Range(0.1f, 0.2f));
        }
        return result;
    }

    // Update is called once per frame
    void Update()
    {
        if(!Go)
            return;

        // time stops growing once it passes 1; Vector3.Slerp clamps t to 1, so the token settles
        // exactly on EndPos.
        if (time <= 1)
        {
            time += Time.deltaTime*Speed;
        }

        Vector3 center = (StarPos + EndPos) * 0.5f;
        // Slerp runs on vectors relative to this shifted pivot, so the point sweeps along an arc
        // around it instead of a straight line.
        center -= RandomValue;
        Vector3 StarRelCenter = StarPos - center;
        Vector3 EndRelCenter = EndPos - center;
        transform.position = Vector3.Slerp(StarRelCenter, EndRelCenter, time);
        transform.position += center;


        if (Vector3.Distance(transform.position, EndPos) < 0.001f)
        {
            Go = false;
            if (Finish != null)
            {
                Finish();
            }
            gameObject.SetActive(false);
        }
    }
}
