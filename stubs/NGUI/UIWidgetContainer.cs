// Stand-in for NGUI's UIWidgetContainer: the base of scripts that hold widgets (buttons, toggles, bars, grids).
using UnityEngine;

public class UIWidgetContainer : MonoBehaviour
{
}
