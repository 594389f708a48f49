/*
 * Trigger that checks whether an entering collider's tag equals CheckTag.
 */
using UnityEngine;

public class EscaperManager : MonoBehaviour
{
    public string CheckTag;
	// Use this for initialization
	void Start ()
	{
	    
	}
	
	
    void OnTriggerEnter(Collider o)
    {
        if (o.gameObject.tag == CheckTag)
        {
         
        }
    }
}
