/*
 * Counts the cards received and shows the running total on a label.
 */
using UnityEngine;

public class GetCardOp : MonoBehaviour {

    public UILabel Value;
    public int Count;

	public void CardAdd(RoleData roleData)
	{
		Count++;
		Value.text = Count.ToString ();
	}
}
