/*
 * Declares only empty Unity callbacks, so the component has no runtime effect.
 */
using UnityEngine;

public class MainRotate : MonoBehaviour
{

    void Start()
    {
    }
    void Update()
    {
    }
    void OnEnable()
    {
    }
}
