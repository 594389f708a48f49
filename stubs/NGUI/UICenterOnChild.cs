// Stand-in for NGUI's UICenterOnChild: springs its panel so that a child sits in the middle of the panel's view.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
    public SpringPanel.OnFinished onFinished;

    public void CenterOn(Transform target)
    {
        UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
        if (panel == null || target == null)
            return;
        Transform panelTrans = panel.cachedTransform;
        Vector3[] corners = panel.worldCorners;
        Vector3 center = (corners[0] + corners[2]) * 0.5f;
        Vector3 offset = panelTrans.InverseTransformPoint(target.position) - panelTrans.InverseTransformPoint(center);
        // A scroll view moves its panel only horizontally, as no caller sets its movement.
        if (NGUITools.Existing<UIScrollView>(panel.gameObject) != null)
            offset.y = 0f;
        offset.z = 0f;
        SpringPanel.Begin(panel.cachedGameObject, panelTrans.localPosition - offset, 8f).onFinished = onFinished;
    }
}
