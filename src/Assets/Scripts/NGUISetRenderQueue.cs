/*
 * Sets the render queue of this object's UIWidget material to m_RenderQueueNum in Awake, in edit
 * mode as well.
 */
using UnityEngine;
[ExecuteInEditMode]
public class NGUISetRenderQueue : MonoBehaviour {
    public int m_RenderQueueNum;
    UIWidget m_NguiWidget;
    void Awake() {
        m_NguiWidget = (UIWidget)GetComponent("UIWidget");
        m_NguiWidget.material.renderQueue = m_RenderQueueNum;
    }
}
