/*
 * A MonoBehaviour whose Start and Update are empty, so it has no effect at runtime.
 */
using UnityEngine;

public class TuPoAnimation : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
