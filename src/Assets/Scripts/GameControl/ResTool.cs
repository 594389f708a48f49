using System;

/// <summary>
/// Loads a group of resources, showing the progress, and tells when all are done.
/// </summary>
public class ResTool
{
    /// <summary>
    /// The callback gets whether every resource loaded.
    /// </summary>
    public static void GetGroupRes(string[] paths, string tips, Action<bool> callBack, Progress progress)
    {
        if (paths.Length == 0)
        {
            if (callBack != null)
            {
                callBack(true);
            }
            return;
        }
        if (progress != null && !string.IsNullOrEmpty(tips))
        {
            progress.SetTips(tips);
        }
        int count = 0;
        bool loadAll = true;
        foreach (string path in paths)
        {
            ResManager.Instance.GetRes(path, loader =>
            {
                count++;
                if (loader.loadError)
                {
                    loadAll = false;
                }
                if (progress != null)
                {
                    progress.Update(count / (float)paths.Length);
                }
                if (count == paths.Length && callBack != null)
                {
                    callBack(loadAll);
                }
            });
        }
    }
}
