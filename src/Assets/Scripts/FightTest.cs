using UnityEngine;

/// <summary>
/// This component does nothing; all of its Unity message methods are empty.
/// </summary>
public class FightTest : MonoBehaviour {

	// Use this for initialization
	void Awake () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void Start()
    {

    }
}
