/*
 * Marks a GameObject as a drop cell. Its callback takes the dragged item and this cell's item and
 * returns whether the drop is accepted; Get reuses an existing component or adds one.
 */
using UnityEngine;

public class GridDropEvent : MonoBehaviour
{
    public delegate bool GridDrop(BaseItem source, BaseItem target);
    public GridDrop callback;
    public GridType type;
    public BaseItem item;
    public static GridDropEvent Get(GameObject go)
    {
        GridDropEvent script = go.GetComponent<GridDropEvent>();
        if (script == null) script = go.AddComponent<GridDropEvent>();
        return script;
    }
}
