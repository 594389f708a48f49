/*
 * Logs a fixed message whenever another collider enters this trigger.
 */
using UnityEngine;

public class ChouKaTriggerPoint : MonoBehaviour
{
    void OnTriggerEnter(Collider target)
    {
        print("sdfsdfds");
    }
}
