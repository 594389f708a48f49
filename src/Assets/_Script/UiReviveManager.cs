using UnityEngine;

/// <summary>
/// Referenced by UiPlotManager; it has no behaviour of its own.
/// </summary>
public class UiReviveManager : MonoBehaviour
{
	
	// Use this for initialization
	void Start ()
	{
		
	}
}
