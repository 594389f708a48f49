// Stand-in for Spine's Unity runtime: the extension that tints a whole skeleton with a Unity colour (nothing is drawn, so
// the tint is not kept).
using Spine;
using UnityEngine;

public static class SkeletonExtensions
{
    public static void SetColor(this Skeleton skeleton, Color color)
    {
    }
}
