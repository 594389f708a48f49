/*
 * Leaves the fight on click, hiding the button and loading the UI level only once.
 */
using UnityEngine;

public class EscFight : MonoBehaviour
{
    bool _hasClick = false; 

    void OnClick()
    {
        if (!_hasClick)
        {
            _hasClick = true;
            gameObject.SetActive(false);
            SceneControl.Instance.LoadUILevel();
        }
    }
}
