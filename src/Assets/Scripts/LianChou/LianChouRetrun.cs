/*
 * Hides the Root object when this object receives OnClick.
 */
using UnityEngine;

public class LianChouRetrun : MonoBehaviour {
    public GameObject Root;

    void OnClick() {
        Root.SetActive(false);
    }
}
