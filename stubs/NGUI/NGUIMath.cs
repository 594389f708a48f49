// Stand-in for NGUI's NGUIMath: frame-rate independent springs and dampening.
using UnityEngine;

public static class NGUIMath
{
    // The share of the remaining distance a spring of this strength covers in deltaTime seconds.
    public static float SpringLerp(float strength, float deltaTime)
    {
        return 1f - Mathf.Exp(-strength * Mathf.Min(deltaTime, 1f));
    }

    public static Vector3 SpringLerp(Vector3 from, Vector3 to, float strength, float deltaTime)
    {
        return Vector3.Lerp(from, to, SpringLerp(strength, deltaTime));
    }

    public static Quaternion SpringLerp(Quaternion from, Quaternion to, float strength, float deltaTime)
    {
        return Quaternion.Slerp(from, to, SpringLerp(strength, deltaTime));
    }

    // Slows the velocity (units per 1/60 s) down over deltaTime and gives the distance it covered meanwhile.
    public static Vector3 SpringDampen(ref Vector3 velocity, float strength, float deltaTime)
    {
        float keep = Mathf.Exp(-strength * Mathf.Min(deltaTime, 1f));
        Vector3 covered = velocity * ((1f - keep) * 60f / strength);
        velocity *= keep;
        return covered;
    }
}
