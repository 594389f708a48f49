/*
 * Declares a static string-to-string map shared by every instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameInfo : MonoBehaviour
{

    static Dictionary<string, string> CardInfo = new Dictionary<string, string>();
    void Awake()
    {
    }
}
