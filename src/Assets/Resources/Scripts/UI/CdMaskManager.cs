using UnityEngine;

/// <summary>
/// Holds only a count; GetChild has no body.
/// </summary>
public class CdMaskManager : MonoBehaviour
{
    // ReSharper disable InconsistentNaming
    public int count;

    // ReSharper restore InconsistentNaming

    public void GetChild()
    {
    }
}
