/*
 * A Unity component that holds a RoleData reference from the Inspector, with setup methods for
 * each hero class keyed by a mode number.
 */
using UnityEngine;

public class ModeSetup : MonoBehaviour
{
    public RoleData RoleData; 
    void Start()
    {
    }
    //填充数据
    void DataSetup()
    {
    }
    void FighterSetData(int _mode) {
        if (_mode == 0)//战士
        {
        }
    }
    void WizardSetData(int _mode) {
        if (_mode == 0)//法师
        {
        }
    }
    void ArcherSetData(int _mode) {
        if (_mode == 0)//射手
        {
        }
    }
}
