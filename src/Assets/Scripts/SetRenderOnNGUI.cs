/*
 * Keeps this object's renderer drawn just above an NGUI widget. Each time the Target widget
 * renders, the shared material's render queue is set to the widget draw call's queue plus one, for
 * example 3001 for 3000. If Target has no UIWidget, Start returns without hooking anything.
 */
using UnityEngine;

/// <summary>
/// 在nGui上面设置RederQ
/// 应用场景,替换技能描述头像面板背景
/// </summary>
public class SetRenderOnNGUI : MonoBehaviour {

    /// <summary>
    /// 需要被重置RenderQ的目标(此脚本所在对象必须具有Reder)
    /// </summary>
    public GameObject Target;

    /// <summary>
    /// 注意只显示不能修改
    /// </summary>
    public int CurrentRendQ;

	void Start ()
    {
        var label = Target.GetComponent<UIWidget>();
        if (label == null)
        {
            return;
        }

        label.onRender += SetRender;
    }

    void SetRender(Material mat)
    {
        var currentRenderqu = Target.GetComponent<UIWidget>().drawCall.renderQueue;
        gameObject.GetComponent<Renderer>().sharedMaterial.renderQueue = currentRenderqu + 1;

        CurrentRendQ = currentRenderqu + 1;
    }
}
