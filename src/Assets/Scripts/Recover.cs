/*
 * Runs a revive prompt with a countdown from 5, and Awake wires the Commit and Cancel buttons and
 * starts counting. Commit sends GameManager.GetReviveMs(true), while Cancel or the count running
 * out sends false. CloseUi stops every pending invoke before hiding the object.
 */
using UnityEngine;
using System;

public class Recover : MonoBehaviour {
    public GameManager GameManager;
    public GameObject Cancel;
    public GameObject Commit;
    public UILabel CountLabel;
    GameObject _gameObject;
    void Awake() {
        UIEventListener.Get(Commit).onClick = On_ClickRecover;
        UIEventListener.Get(Cancel).onClick = On_ClickCancel;
        this._gameObject = gameObject;
        StartCount();
    }
    public void StartCount()
    {
        _gameObject.SetActive(true);
        CountLabel.text = "5";
        InvokeRepeating("Count", 1, 1);
    }
    void On_ClickRecover(GameObject ob)
    {
        CloseUi();
        SendPlayerTeamRecoverMs();
    }
    void On_ClickCancel(GameObject ob)
    {
        CloseUi();
        SendGameOverMs();
    }
    void Count()
    {
        System.Int16 num = Convert.ToInt16(CountLabel.text);
        num--;
        // The label reads 5 down to 0; the tick after 0 yields -1 and ends the prompt, about six
        // seconds after counting started.
        if (num < 0)
        {
            CloseUi();
            SendGameOverMs();
            return;
        }
        CountLabel.text = num.ToString();
    }
   
    void SendGameOverMs()
    {
        GameManager.GetReviveMs(false);
    }
    void SendPlayerTeamRecoverMs()
    {
        GameManager.GetReviveMs(true);
    }
    void CloseUi()
    {
        CancelInvoke();
        _gameObject.SetActive(false);
    }
}
