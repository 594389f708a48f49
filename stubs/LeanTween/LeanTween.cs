// Stand-in for LeanTween: starts tweens on game objects and moves them each frame from a hidden runner object ("~LeanTween"),
// which the engine updates like any behaviour and which survives level loads.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps all tweens in one static list, which the runner's Update steps each frame by
/// Time.deltaTime over a copy of the list, so a completion handler that starts or cancels tweens
/// only changes what later frames step.
/// </summary>
public class LeanTween : MonoBehaviour
{
    private static readonly List<LTDescr> s_tweens = new List<LTDescr>();
    private static GameObject s_runner;
    private static int s_lastId;

    // Makes the runner object; the number of tweens is not limited.
    public static void init(int maxSimultaneousTweens)
    {
        init();
    }

    // A new runner (the first, or one made after the engine destroyed the old one) starts with no tweens.
    private static void init()
    {
        if (s_runner == null)
        {
            reset();
            s_runner = new GameObject("~LeanTween");
            s_runner.AddComponent<LeanTween>();
            DontDestroyOnLoad(s_runner);
        }
    }

    // Drops every tween without completing it.
    public static void reset()
    {
        foreach (LTDescr d in s_tweens)
        {
            d.done = true;
        }
        s_tweens.Clear();
    }

    private void Update()
    {
        LTDescr[] round = s_tweens.ToArray();
        foreach (LTDescr d in round)
        {
            if (d.done)
            {
                continue;
            }
            // A tween whose object is gone stops without completing.
            if (!ReferenceEquals(d.gameObject, null) && d.gameObject == null)
            {
                Drop(d);
                continue;
            }
            if (d.Step(Time.deltaTime))
            {
                Drop(d);
                d.Complete();
            }
        }
    }

    private static void Drop(LTDescr d)
    {
        d.done = true;
        s_tweens.Remove(d);
    }

    // Stops every tween of the object, without completing them.
    public static void cancel(GameObject gameObject)
    {
        foreach (LTDescr d in s_tweens.ToArray())
        {
            if (!ReferenceEquals(gameObject, null) && ReferenceEquals(d.gameObject, gameObject))
            {
                Drop(d);
            }
        }
    }

    // Stops the object's one tween with that id, without completing it.
    public static void cancel(GameObject gameObject, int uniqueId)
    {
        foreach (LTDescr d in s_tweens.ToArray())
        {
            if (ReferenceEquals(d.gameObject, gameObject) && d.id == uniqueId)
            {
                Drop(d);
            }
        }
    }

    public static LTDescr delayedCall(float delayTime, Action callback)
    {
        return Push(null, delayTime, null, null).setOnComplete(callback);
    }

    public static LTDescr delayedCall(float delayTime, Action<object> callback)
    {
        return Push(null, delayTime, null, null).setOnComplete(callback);
    }

    public static LTDescr value(GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time)
    {
        return Push(gameObject, time, null, () => r => callOnUpdate(from + (to - from) * r));
    }

    // Sends the value to the object's scripts each frame as the named message.
    public static LTDescr value(GameObject gameObject, string callOnUpdate, float from, float to, float time, object[] optional = null)
    {
        return Push(gameObject, time, optional, () => r => gameObject.SendMessage(callOnUpdate, from + (to - from) * r));
    }

    public static LTDescr move(GameObject gameObject, Vector3 to, float time, object[] optional = null)
    {
        Transform t = gameObject.transform;
        return Push(gameObject, time, optional, () =>
        {
            Vector3 from = t.position;
            return r => t.position = Vector3.LerpUnclamped(from, to, r);
        });
    }

    public static LTDescr moveX(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        return Push(gameObject, time, null, () =>
        {
            float from = t.position.x;
            return r =>
            {
                Vector3 p = t.position;
                p.x = from + (to - from) * r;
                t.position = p;
            };
        });
    }

    public static LTDescr moveY(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        return Push(gameObject, time, null, () =>
        {
            float from = t.position.y;
            return r =>
            {
                Vector3 p = t.position;
                p.y = from + (to - from) * r;
                t.position = p;
            };
        });
    }

    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        return Push(gameObject, time, null, () =>
        {
            Vector3 from = t.localPosition;
            return r => t.localPosition = Vector3.LerpUnclamped(from, to, r);
        });
    }

    public static LTDescr moveLocalX(GameObject gameObject, float to, float time, object[] optional = null)
    {
        return MoveLocalAxis(gameObject, 0, to, time, optional);
    }

    public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
    {
        return MoveLocalAxis(gameObject, 1, to, time, null);
    }

    public static LTDescr moveLocalZ(GameObject gameObject, float to, float time)
    {
        return MoveLocalAxis(gameObject, 2, to, time, null);
    }

    private static LTDescr MoveLocalAxis(GameObject gameObject, int axis, float to, float time, object[] optional)
    {
        Transform t = gameObject.transform;
        return Push(gameObject, time, optional, () =>
        {
            float from = t.localPosition[axis];
            return r =>
            {
                Vector3 p = t.localPosition;
                p[axis] = from + (to - from) * r;
                t.localPosition = p;
            };
        });
    }

    public static LTDescr rotate(GameObject gameObject, Vector3 to, float time, object[] optional = null)
    {
        Transform t = gameObject.transform;
        return Push(gameObject, time, optional, () =>
        {
            Vector3 from = t.eulerAngles;
            return r => t.eulerAngles = Vector3.LerpUnclamped(from, to, r);
        });
    }

    public static LTDescr rotateLocal(GameObject gameObject, Vector3 to, float time, object[] optional = null)
    {
        Transform t = gameObject.transform;
        return Push(gameObject, time, optional, () =>
        {
            Vector3 from = t.localEulerAngles;
            return r => t.localEulerAngles = Vector3.LerpUnclamped(from, to, r);
        });
    }

    public static LTDescr rotateY(GameObject gameObject, float to, float time)
    {
        return RotateAxis(gameObject, 1, to, time);
    }

    public static LTDescr rotateZ(GameObject gameObject, float to, float time)
    {
        return RotateAxis(gameObject, 2, to, time);
    }

    private static LTDescr RotateAxis(GameObject gameObject, int axis, float to, float time)
    {
        Transform t = gameObject.transform;
        return Push(gameObject, time, null, () =>
        {
            float from = t.eulerAngles[axis];
            return r =>
            {
                Vector3 e = t.eulerAngles;
                e[axis] = from + (to - from) * r;
                t.eulerAngles = e;
            };
        });
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        return Push(gameObject, time, null, () =>
        {
            Vector3 from = t.localScale;
            return r => t.localScale = Vector3.LerpUnclamped(from, to, r);
        });
    }

    // Tweens the colour of the object's renderer material; an object without a renderer only waits the time out.
    public static LTDescr color(GameObject gameObject, Color to, float time)
    {
        return Push(gameObject, time, null, () =>
        {
            Renderer[] renderers = gameObject.GetComponents<Renderer>();
            if (renderers.Length == 0)
            {
                return null;
            }
            Material material = renderers[0].material;
            Color from = material.color;
            return r => material.color = Color.Lerp(from, to, r);
        });
    }

    // Makes and starts a tween. The optional pairs may give "ease" (a LeanTweenType or an AnimationCurve),
    // "onComplete" (a message name) and "onCompleteTarget" (the object it is sent to; by default the tweened object).
    private static LTDescr Push(GameObject gameObject, float time, object[] optional, Func<Action<float>> begin)
    {
        init();
        LTDescr d = new LTDescr();
        d.id = ++s_lastId;
        d.gameObject = gameObject;
        d.time = time;
        d.begin = begin;
        if (optional != null)
        {
            // Keys other than the three below are skipped, whereas LeanTween's legacy options also
            // read keys such as "delay" and "onCompleteParam", which have no effect here.
            for (int i = 0; i + 1 < optional.Length; i += 2)
            {
                string key = optional[i] as string;
                object val = optional[i + 1];
                if (key == "ease" && val is LeanTweenType)
                {
                    d.setEase((LeanTweenType)val);
                }
                else if (key == "ease" && val is AnimationCurve)
                {
                    d.setEase((AnimationCurve)val);
                }
                else if (key == "onComplete")
                {
                    d.onCompleteMessage = val as string;
                }
                else if (key == "onCompleteTarget")
                {
                    d.onCompleteTarget = val as GameObject;
                }
            }
        }
        s_tweens.Add(d);
        return d;
    }
}
