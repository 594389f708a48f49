/*
 * Shows a hero card grid and handles its again and back buttons. Setup activates the object,
 * splits each MyHero into four parallel lists in the same order, passes them to CardGrid, snaps
 * the camera to a fixed local position and keeps the optional callback. AgainBtn clears and resets
 * the grid, then hands this GameObject to the callback, while BackBtn restores the music volume
 * from the grid and hides the object.
 */
using UnityEngine;
using System.Collections.Generic;

public class LianChou : MonoBehaviour {
    public static LianChou Instance;
    public List<string> NameList;
    public CardGrid CardGrid;
    public GameObject Camera;
    public GameObject PreCardMsLoad;

    private AgainBtnCallback _callback;
    private Vector3 posCamera = new Vector3(1.42f,0,0);
    public GameObject PreEf; 
     
    void Awake()
    {
        Instance = this;
    }
    void Print(List<HeroConfig> configs) {
        foreach (var item in configs)
        {
        }
    }
    public void Setup(List<MyHero> configs,AgainBtnCallback callback = null) {
        this.gameObject.SetActive(true);
        List<HeroConfig> a = new List<HeroConfig>();
        List<bool> bs = new List<bool>();
        List<int> ints = new List<int>();
        List<MyHero.CardType> cardType = new List<MyHero.CardType>();
        for (int i = 0; i < configs.Count; i++)
        {
            a.Add(configs[i].HeroConfig);
            bs.Add(configs[i].BSuipian);
            ints.Add(configs[i].amount);
            cardType.Add(configs[i]._CardType);
        }
        // CardGrid takes the lists in the order configs, BSuipian flags, card types, amounts,
        // which differs from the order the loop fills them in.
        CardGrid.Setup(a,bs,cardType,ints);
        Camera.transform.localPosition = posCamera;
        _callback = callback;
      
    }
    //重置
    public void AgainBtn() {
        CardGrid.Clear();
        CardGrid.ResetBtn();
        if (_callback != null)
        {
            _callback(this.gameObject);
        }
    }
    //返回
    public void BackBtn() {
        AudioTool.musicVolume = CardGrid.MusicVolume;//音量还原
        CardGrid.Reset();
        // Deactivating fires OnDisable, which resets the grid again and also calls ResetBtn.
        Clear();
    }
    public void Clear() {
        this.gameObject.SetActive(false);
    }
    void OnDisable() {
        this.CardGrid.Reset();
        this.CardGrid.ResetBtn();
        Clear();
    }
    public delegate void AgainBtnCallback(GameObject ob);
    public struct MyHero {
        public HeroConfig HeroConfig;
        public bool BSuipian;
        public int amount;
        public CardType _CardType;
        public enum CardType
        {
            Card,
            Frame,
        }
    }
}
