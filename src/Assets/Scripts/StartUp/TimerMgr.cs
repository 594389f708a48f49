/*
 * Keeps one callback list and one elapsed-time counter for each RepeatType, indexed by the enum's
 * value. The constructor registers OnUpdate with GameStart's per-frame callback, so the first
 * Instance access starts the ticking. Each frame adds deltaTime to every counter. A counter that
 * reaches its period runs its list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Calls its callbacks every tenth of a second, half second or second, driven by GameStart's frame loop.
/// </summary>
public class TimerMgr
{
    public delegate void OnTimeUp();

    public enum RepeatType
    {
        OneTenthSecond,
        HalfSecond,
        OneSecond,
    }

    /// <summary>
    /// The order must match RepeatType, because (int)type indexes this array, callBacks and
    /// elapsed.
    /// </summary>
    static readonly float[] periods = { 0.1f, 0.5f, 1f };

    static TimerMgr instance;

    public static TimerMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new TimerMgr();
            }
            return instance;
        }
    }

    private List<OnTimeUp>[] callBacks;
    private float[] elapsed;

    private TimerMgr()
    {
        callBacks = new List<OnTimeUp>[periods.Length];
        for (int i = 0; i < callBacks.Length; i++)
        {
            callBacks[i] = new List<OnTimeUp>();
        }
        elapsed = new float[periods.Length];
        GameStart.RegisterUpdateCallback(OnUpdate);
    }

    public void AddCallBack(OnTimeUp callBack, RepeatType type)
    {
        List<OnTimeUp> list = callBacks[(int)type];
        // Null and duplicates are ignored, so a callback runs at most once per tick of a type. The
        // same callback can still be added under several types.
        if (callBack != null && !list.Contains(callBack))
        {
            list.Add(callBack);
        }
    }

    public void RemoveCallBack(OnTimeUp callBack, RepeatType type)
    {
        // Removing a callback that was never added does nothing.
        callBacks[(int)type].Remove(callBack);
    }

    private void OnUpdate(float time, float deltaTime)
    {
        for (int i = 0; i < periods.Length; i++)
        {
            elapsed[i] += deltaTime;
            // Example for HalfSecond: 0.45 s plus a 0.85 s frame makes 1.3 s; the list runs once
            // and keeps (1.3 − 0.5) % 0.5 = 0.3 toward the next tick.
            if (elapsed[i] < periods[i])
            {
                continue;
            }
            // A long frame calls once and does not catch up.
            elapsed[i] = (elapsed[i] - periods[i]) % periods[i];
            // Callbacks may add or remove callbacks while they run.
            foreach (OnTimeUp callBack in callBacks[i].ToArray())
            {
                // The loop walks a copy. A callback removed by an earlier one in this round is
                // skipped; one added during the round first runs on the next tick.
                if (!callBacks[i].Contains(callBack))
                {
                    continue;
                }
                try
                {
                    callBack();
                }
                catch (Exception e)
                {
                    // The exception is logged and the remaining callbacks still run.
                    Debug.LogException(e);
                }
            }
        }
    }
}
