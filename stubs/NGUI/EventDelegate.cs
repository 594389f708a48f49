// Stand-in for NGUI's EventDelegate: a callback kept in the event lists of buttons, toggles, bars, inputs and tweens.
using System.Collections.Generic;

public class EventDelegate
{
    public delegate void Callback();

    Callback mCallback;

    public EventDelegate(Callback call)
    {
        mCallback = call;
    }

    public void Execute()
    {
        if (mCallback != null)
            mCallback();
    }

    // Adds the callback to the list unless it is in it already; gives its entry.
    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        if (list == null)
            return null;
        foreach (EventDelegate del in list)
        {
            if (del.mCallback == callback)
                return del;
        }
        EventDelegate added = new EventDelegate(callback);
        list.Add(added);
        return added;
    }

    // Makes the callback the list's only entry.
    public static EventDelegate Set(List<EventDelegate> list, Callback callback)
    {
        if (list == null)
            return null;
        list.Clear();
        return Add(list, callback);
    }

    // Runs every entry in order; entries added while running run too.
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null)
            return;
        for (int i = 0; i < list.Count; ++i)
            list[i].Execute();
    }
}
