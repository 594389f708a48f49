/*
 * Builds the object pools from five parallel Inspector lists. Setup records this transform in
 * DataSource.PoolTransform, then calls SetPool for each prefab slot. SetPool registers a pool in
 * the Breed singleton under the slot's name, clears it and preloads the slot's count of instances
 * under the slot's parent at the slot's scale.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.InteropServices;

public class MyPoolManager : MonoBehaviour {
    public GameObject PoolParent;

    public GameObject FlashLableParent;

    public GameObject MainCamere;

    /// <summary>
    /// 可预创建的预设列表
    /// </summary>
    public List<GameObject> MyPreGameObjects = new List<GameObject>();

    /// <summary>
    /// 预创建数量的列表
    /// </summary>
    public List<int> MyNums = new List<int>();

    /// <summary>
    /// 预创建Pool池中的预设name集合
    /// </summary>
    public List<string> MyPrePoolNames = new List<string>();

    /// <summary>
    /// Preload scale for each slot; entry i belongs to MyPreGameObjects[i].
    /// </summary>
    public List<Vector3> MyScale = new List<Vector3>();

    /// <summary>
    /// Parent object for the preloaded instances of each slot.
    /// </summary>
    public List<GameObject> MyParents = new List<GameObject>();

    #region BuffList
    public GameObject PreBuffIce;
    public int NumBuffIce;

    public GameObject PreBuffPoison;
    public int NumBuffPoison;

    public GameObject PreBuffElectricity;
    public int NumBuffElectricity;
   
    public GameObject PreBuffFire;
    public int NumBuffFire;
    #endregion
    #region HeroHurtLabelList
    public GameObject PreHurt1;
    public int NumBuffHrut1;

    public GameObject PreHurt2;
    public int NumBuffHrut2;


    public GameObject PreHurt3;
    public int NumBuffHrut3;

    #endregion
    public GameObject PreFlashLabel;
    public int NumFlashLabel;

    public GameObject PreHpRecover;
    public int NumHpRecover;

    public GameObject PreAddBuffEf;
    public int NumAddBuffEf;

    public GameObject PreAddDeBuffEf;
    public int NumAddDeBuffEf;

    public GameObject PreIceHit;
    public int NumIceHit;

    public GameObject PreFireHit;
    public int NumFireHit;

    public GameObject PrePoisonHit;
    public int NumPoisonHit;

    public GameObject PreThunderHit;
    public int NumThunderHit;

    public GameObject PreCriLabel;
    public int NumCriLabel;

    public GameObject PreAtkUp;
    public int NumAtkUp;

    public GameObject PreHpCurrent;
    public int NumHpCurrent;

    public GameObject PreCritical;
    public int NumCritical;

    public GameObject PreCurtailDamage;
    public int NumCurtailDamage;

    public GameObject PreIceBuff;
    public int NumIceBuff;

    public GameObject PreDeath;
    /// <summary>
    /// NumDeath and NumAtkSpeed default to 6 unless the Inspector overrides them.
    /// </summary>
    public int NumDeath = 6;

    public GameObject PreAtkSpeed;
    public int NumAtkSpeed = 6;
    public GameObject HunDunBuff;
    public int NumHunDunBuff;

    public GameObject QiLinBuff;
    public int NumQiLinBuff;

    public GameObject QingLongBuff;
    public int NumQingLongBuff;

    public GameObject QiongQiBuff;
    public int NumQiongQiBuff;

    public GameObject TaoTieBuff;
    public int NumTaoTieBuff;

    public GameObject XuanWuBuff;
    public int NumXuanWuBuff;
    public GameObject BossRing;
    public int NumBossRingBuff;

    // Use this for initialization

    /// <summary>
    /// 初始化配置
    /// </summary>
    public void Setup()
    {
        //初始化Pool组件
        DataSource.PoolTransform = this.transform;
        // Every parallel list must have at least as many entries as MyPreGameObjects, or indexing
        // throws. Slot 0, for example, combines MyPreGameObjects[0], MyPrePoolNames[0], MyNums[0],
        // MyParents[0] and MyScale[0].
        for (int i = 0; i < MyPreGameObjects.Count; i++)
        {
            SetPool(MyPreGameObjects[i], MyPrePoolNames[i], MyNums[i], MyParents[i],MyScale[i]);
        }
    }

    private void SetPool(GameObject go, string goname, int num, GameObject parent,[Optional]Vector3 scale)
    {
        // A null prefab skips the slot, so no pool is created under its name.
        if (go == null)
        {
            return;
        }
        Breed.Instance().Create(goname, go);
        BreedPool breedPool = Breed.Instance().Get(goname);
        breedPool.Clear();
        breedPool.Preload(num, parent,scale);
    }
}
