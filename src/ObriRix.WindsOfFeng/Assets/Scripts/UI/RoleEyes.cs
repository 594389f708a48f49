/*
 * Makes a character blink. While enabled, it waits a random 0.8 to 2 seconds, shows the Eyes
 * object for CloseTime seconds, hides it and repeats.
 */
using UnityEngine;
using System.Collections;

public class RoleEyes : MonoBehaviour
{
    public GameObject Eyes;//眨眼的眼睛
    public float CloseTime;

    void OnEnable()
    {
        Eyes.SetActive(false);
        StartCoroutine(LoopEyes());
    }
    IEnumerator LoopEyes()
    {
        while (true)
        {
            float random = Random.Range(0.8f, 2.0f);
            yield return new WaitForSeconds(random);
            Eyes.SetActive(true);
            yield return new WaitForSeconds(CloseTime);
            Eyes.SetActive(false);
        }
    }
    void OnDisable()
    {
        // Disabling only the component does not stop its coroutines, so this prevents a second
        // loop from starting after re-enabling.
        StopAllCoroutines();
    }
}
