// Stand-in for NGUI's UIAtlas: a set of sprites and its pixel size (neither its texture nor its sprites' data is shipped).
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
    public float pixelSize = 1f;
}
