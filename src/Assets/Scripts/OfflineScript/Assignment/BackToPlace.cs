/*
 * Each of the two entry points clears openLastView and loads the UI level. Once loaded, the
 * callback sends a PureMVC notification: OPEN_STORE, or OPEN_CHARACTAR with the Bag tab.
 */
using UnityEngine;
using dataconfig.proxy;
using dataconfig.vo;

public class BackToPlace : MonoBehaviour {

	public void ToChouQU () {
		SceneControl.Instance.openLastView = false  ;
		SceneControl.Instance.LoadUILevel(CallBackToChouKa);
	}

    public void ToQianghua()
    {
		SceneControl.Instance.openLastView = false;
		SceneControl.Instance.LoadUILevel(CallBackToQiangHua);
    }

    private void CallBackToQiangHua()
    {
		PureMVC.Patterns.Facade.Instance.SendNotification("OPEN_CHARACTAR", CharactarView.Tab.Bag);
    }

    private void CallBackToChouKa()
    {
		PureMVC.Patterns.Facade.Instance.SendNotification("OPEN_STORE");
    }
}
