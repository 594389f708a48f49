using System.Collections.Generic;

/// <summary>
/// The screens on show: the main UI, the screens opened over it, their NGUI depths, and the way back.
/// A screen opened with recordLast closes the screen on top and keeps it as its lastMediator;
/// when it closes, that screen opens again.
/// </summary>
public class UIManager
{
    /// <summary>
    /// The layers, from the bottom up; each starts its panels at its own depth.
    /// </summary>
    public enum Layer
    {
        MainUI,
        First,
        Second,
        Third,
        Fourth,
        MessageBox,
    }

    // Depths between two layers.
    const int LayerDepthStep = 100;

    static UIManager instance;

    public static UIManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new UIManager();
            }
            return instance;
        }
    }

    // Every open screen, in the order they opened.
    private List<BaseMediator> displays = new List<BaseMediator>();
    // The open screens that were opened with recordLast (not the main UI), in the order they opened.
    private List<BaseMediator> records = new List<BaseMediator>();
    // The screens that make up the main UI.
    private List<BaseMediator> mainUIs = new List<BaseMediator>();

    // Set while a screen is closed because another takes its place, or because all close.
    private bool keepLast;
    // Set while a remembered screen opens again.
    private bool reopening;

    public void RegisterMainUI(BaseMediator mediator)
    {
        mainUIs.RemoveAll(m => m.GetType() == mediator.GetType());
        mainUIs.Add(mediator);
    }

    public void ShowMainUI(bool show = true)
    {
        foreach (BaseMediator mediator in mainUIs.ToArray())
        {
            mediator.isOpen = show;
        }
    }

    public void RegisterDisplay(BaseMediator mediator, bool recordLast)
    {
        displays.Remove(mediator);
        displays.Add(mediator);
        if (!recordLast || mediator.uiLayer == Layer.MainUI)
        {
            return;
        }
        if (records.Remove(mediator) || reopening)
        {
            records.Add(mediator);
            return;
        }
        BaseMediator top = records.Count > 0 ? records[records.Count - 1] : null;
        mediator.lastMediator = top;
        records.Add(mediator);
        if (top != null)
        {
            Close(top, true);
        }
    }

    public void UnRegisterDisplay(BaseMediator mediator, bool recordLast)
    {
        displays.Remove(mediator);
        records.Remove(mediator);
        if (!recordLast || keepLast || mediator.lastMediator == null)
        {
            return;
        }
        BaseMediator last = mediator.lastMediator;
        mediator.lastMediator = null;
        reopening = true;
        try
        {
            last.isOpen = true;
        }
        finally
        {
            reopening = false;
        }
    }

    /// <summary>
    /// Closes the screen last opened with recordLast, which brings back the one it replaced.
    /// Tells whether there was one.
    /// </summary>
    public bool UnRegisterLastDisplay()
    {
        if (records.Count == 0)
        {
            return false;
        }
        Close(records[records.Count - 1], false);
        return true;
    }

    /// <summary>
    /// Closes every open screen, and the main UI too when includeMainUI; no remembered screen opens again.
    /// </summary>
    public void UnRegisterAllDisplay(bool includeMainUI)
    {
        foreach (BaseMediator mediator in displays.ToArray())
        {
            if (includeMainUI || mediator.uiLayer != Layer.MainUI)
            {
                Close(mediator, true);
            }
        }
    }

    /// <summary>
    /// The highest depth in use in this layer and those under it, or the layer's first depth.
    /// </summary>
    public int GetLayerTopDepth(Layer layer)
    {
        return GetLayerTopDepth(layer, null);
    }

    /// <summary>
    /// Gives the screen's panels the depths above every other screen of its layer.
    /// </summary>
    public void SetToLayerTop(BaseMediator mediator)
    {
        mediator.startDepth = GetLayerTopDepth(mediator.uiLayer, mediator) + 1;
    }

    private int GetLayerTopDepth(Layer layer, BaseMediator except)
    {
        int top = (int)layer * LayerDepthStep;
        foreach (BaseMediator mediator in displays)
        {
            if (mediator != except && mediator.uiLayer <= layer && mediator.endDepth > top)
            {
                top = mediator.endDepth;
            }
        }
        return top;
    }

    // Closes a screen; with keep, the screen it replaced stays closed and remembered.
    private void Close(BaseMediator mediator, bool keep)
    {
        bool wasKeeping = keepLast;
        keepLast = keep;
        try
        {
            mediator.isOpen = false;
        }
        finally
        {
            keepLast = wasKeeping;
        }
        // A screen whose view was never made closes without telling.
        displays.Remove(mediator);
        records.Remove(mediator);
    }
}
