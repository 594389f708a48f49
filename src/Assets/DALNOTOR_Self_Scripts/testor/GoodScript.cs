/*
 * Keeps a list of target objects ordered by distance from this object, and draws three on-screen
 * buttons that call methods by reflection. Each button passes an integer code, and BtnClicked runs
 * the method whose TargetFilter attribute carries that code. Methods without the attribute are
 * never reached through the buttons.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System.Reflection;

public class GoodScript : MonoBehaviour
{
    /// <summary>
    /// Kept in ascending distance from this object, nearest first, with no duplicates.
    /// </summary>
    public List<GameObject> TargetList = new List<GameObject>();

    public void TargetAdd(GameObject o)
    {
        if (!TargetList.Contains(o))
        {
            TargetList.Add(o);
            //排序
            if (TargetList.Count > 1)
            {
                // Distances are measured only when an object is added, so the order reflects
                // positions at the last add; for example, with targets at distances 1 and 3,
                // adding one at 2 gives 1, 2, 3.
                TargetList.Sort(delegate(GameObject a, GameObject b)
                {
                    return Vector3.Distance(a.transform.position, transform.position).CompareTo(Vector3.Distance(b.transform.position, transform.position));
                });
            }
        }

    }
		
    private void TestPrefas()
    {
        PlayerPrefs.SetInt("DALNOTOR is SB", 304);

        string ss = "dsfsfsd|sdfsfds";

    }
		


    [TargetFilter(0)]
    public void FindSingle()
    {
        Debug.Log("FindSingle");
    }

    public void Shit()
    {
        Debug.Log("Shit");
    }

    [TargetFilter(1)]
    public void FindCouple()
    {
        Debug.Log("FindCouple");
    }

    [TargetFilter(2)]
    public void FindMultiply()
    {
        Debug.Log("FindMultiply");
    }

    private void BtnClicked(int type)
    {
        // Scans the public methods of the runtime type for the first whose TargetFilter code
        // equals type; for example, code 1 selects FindCouple. The method is then invoked with no
        // arguments.
        MethodInfo method = GetType().GetMethods().First(o => Attribute.GetCustomAttribute(o, typeof(TargetFilterAttribute)) != null && ((TargetFilterAttribute)Attribute.GetCustomAttribute(o, typeof(TargetFilterAttribute))).FilterTypeCode == type);
        if (method != null)
            method.Invoke(this, new object[] { });
    }

    /// <summary>
    /// Buttons are stacked 50 pixels apart at the left edge, and each passes the code that matches
    /// its label.
    /// </summary>
    void OnGUI()
    {
        if (GUI.Button(new Rect(0, 0, 100, 45), "Single"))
        {
            BtnClicked(0);
        }
        if (GUI.Button(new Rect(0, 50, 100, 45), "Couple"))
        {
            BtnClicked(1);
        }
        if (GUI.Button(new Rect(0, 100, 100, 45), "Multiply"))
        {
            BtnClicked(2);
        }
    }
}
