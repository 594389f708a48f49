// Stand-in for Spine's Unity runtime: the extension that tints a whole skeleton with a Unity colour.
using Spine;
using UnityEngine;

public static class SkeletonExtensions
{
    public static void SetColor(this Skeleton skeleton, Color color)
    {
        skeleton.r = color.r;
        skeleton.g = color.g;
        skeleton.b = color.b;
        skeleton.A = color.a;
    }
}
