/*
 * Start is empty, so the component has no behaviour at runtime.
 */
using UnityEngine;

public class SelectTarget : MonoBehaviour
{
	void Start ()
	{
	}
}
