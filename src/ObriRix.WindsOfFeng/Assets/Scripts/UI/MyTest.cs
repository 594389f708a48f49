/*
 * The Go context menu entry adds a logging click handler to button A.
 */
using UnityEngine;

public class MyTest : MonoBehaviour
{
    public UIButton A;
	
	[ContextMenu("Go")]
    void Go()
    {
       

        EventDelegate.Add(
            A.onClick, 
            () =>
            {
                Debug.Log("ha");
            });
    }
}
