/*
 * Loads the battle scene picked from saved progress and spawns AI hero models from a pool.
 * OnEnable, which Unity runs before Start, reads the "TeamNum" preference and sets
 * DataSource.CurrentPlyaerTeam to that team's entries that have a hero. Start begins polling for
 * role data, which picks and loads the scene bundle. If the team is not empty, Start also creates
 * the "AiHeros" pool from the "AiModel" resource and requests each hero's bundle. The two LoadRes
 * overloads differ: the coroutine picks the scene, and the ResLoader callback builds one hero
 * model inside a pooled object.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;

public class AiHerosManager : MonoBehaviour
{
    /// <summary>
    /// 该我们的怪物团队的id
    /// </summary>
    public int CurrentTeam;                                                                                    //获取currentTeam



    public Transform HerosParent;
    public GameObject PreModle;

    public BreedPool Pool;
    /// <summary>
    /// Set from the saved scene value in the LoadRes coroutine and read by ResLoadedSaveScence.
    /// </summary>
    private int stage;

    private string _poolName;


    void Start()
    {
    	// Starts before the team check, so the scene loads even when there are no heroes.
    	StartCoroutine(LoadRes());
        //从Datasource中获取玩家选择战斗的英雄们
        if (DataSource.CurrentPlyaerTeam.Count == 0)
        {
            return;
        }
        PreModle = Resources.Load("AiModel") as GameObject;                                                         //AiModel解读为Boss的模型集合
        _poolName = "AiHeros";

        // ResLoader callbacks fetch the pool again through _poolName, so both uses must share this
        // name.
        Breed.Instance().Create(_poolName, PreModle);                                                           //创建一个
        Pool = Breed.Instance().Get(_poolName);                                                                 //获取BreedManager下的Breed
        // Six pooled instances are made up front under this object.
        Pool.Preload(6, gameObject, Vector3.zero);
        CreatAiModel();
    }

    /// <summary>
    /// Polls once per frame until role data exists, then issues a single scene request and stops.
    /// </summary>
    public IEnumerator LoadRes(){
		while (true){
			yield return null;
			if(UIDataManager.Instance.role!=null){
				//解析数据库查询出来的Json数据
				RoleInfo rInfo = UIDataManager.Instance.role.RoleInfo;
				DataSource.LastChapter=rInfo.LastChapter;
				//对数据进行匹配后，获取战斗的场景，一共有2关卡，以及boss战
				//<=1代表没有存档
				if(DataSource.LastChapter <= 1){
					// With no save (LastChapter 1 or less), scene path 0 is loaded and prefab 1 is
					// shown.
					ResManager.Instance.GetRes(Config.GetScenePath(0),this.ResShowScence);
				}
				//>1则存在存档，则根据存档读取当前战斗的关卡以及AI模型
				else{
					if(!PlayerPrefs.HasKey("saveScence")){
						// Without a "saveScence" key, scene path 1 is loaded and prefab 1 is
						// shown.
						ResManager.Instance.GetRes(Config.GetScenePath(1),this.ResLoaded);
					}else{
						int currentScence = PlayerPrefs.GetInt("saveScence");
						// The saved value holds chapter × 100 + stage; 203 gives chapter (int)2.03
						// = 2 and stage 3.
						int chapter = (int)(currentScence*0.01);
						stage = currentScence %100;
						
						
						print(chapter+"-"+stage);
						ResManager.Instance.GetRes(Config.GetScenePath(chapter),this.ResLoadedSaveScence);
					}
				}
				yield break;
			}
		}
	}
	/// <summary>
	/// Shows the saved stage's prefab from the loaded bundle. Nothing happens if the bundle is not
	/// held or lacks that prefab.
	/// </summary>
	private void ResLoadedSaveScence(ResLoader data){
        var url = data.Url;
        if (ResManager.Instance.ContainsRes(url))
        {
            var res = ResManager.Instance.GetRes(url);
            var assetBundle = res.assetBundle;
            if (assetBundle.Contains(Config.GetScenePrefab(stage)))
            {
                var sss = Instantiate(assetBundle.Load(Config.GetScenePrefab(stage)));
            }
        }
	}
	
	/// <summary>
	/// Used for the no-save case; it always shows prefab 1.
	/// </summary>
	private void ResShowScence(ResLoader data){
        var url = data.Url;
        if (ResManager.Instance.ContainsRes(url))
        {
            var res = ResManager.Instance.GetRes(url);
            var assetBundle = res.assetBundle;
            if (assetBundle.Contains(Config.GetScenePrefab(1)))
            {
                var sss = Instantiate(assetBundle.Load(Config.GetScenePrefab(1)));
            }
        }
	}
	/// <summary>
	/// Same body as ResShowScence, but it is reached through scene path 1.
	/// </summary>
	private void ResLoaded(ResLoader data){
        var url = data.Url;
        if (ResManager.Instance.ContainsRes(url))
        {
            var res = ResManager.Instance.GetRes(url);
            var assetBundle = res.assetBundle;
            if (assetBundle.Contains(Config.GetScenePrefab(1)))
            {
                var sss = Instantiate(assetBundle.Load(Config.GetScenePrefab(1)));
            }
        }
	}

    /// <summary>
    /// 根据数据库英雄的id创建AI模型
    /// </summary>
    void CreatAiModel()
    {
        foreach (var battleConfig in DataSource.CurrentPlyaerTeam)
        {
            // Each team hero's bundle goes to the LoadRes callback, which builds one model.
            ResManager.Instance.GetRes(Config.GetHeroPath(battleConfig.hero.CardId), this.LoadRes);
        }
        // Bundles for teams 1 to 5 are requested with no callback, so they are fetched but not
        // spawned; empty hero slots are skipped.
        for (int i = 1; i <= 5; i++)
        {
            var battleConfigs = UIDataManager.Instance.GetBattleConfig(i);
            foreach (var battleConfig in battleConfigs)
            {
                if (battleConfig.hero == null)
                {
                    continue;
                }
                ResManager.Instance.GetRes(Config.GetHeroPath(battleConfig.hero.CardId));
            }
        }
    }

    /// <summary>
    /// Takes the bundle's main asset as the hero prefab and stops if it is missing. Otherwise it
    /// copies that prefab's MyModel, spawns a pooled object at the origin under HerosParent and
    /// hands the copy to its AiControl.
    /// </summary>
    void LoadRes(ResLoader data)
    {
        var res = data.www;
        var assetBundle = res.assetBundle;
        var prefabModle = ((GameObject)assetBundle.mainAsset);
        if (prefabModle == null)
        {
            return;
        }
        var model = prefabModle.GetComponent<HeroManager>().MyModel;
        var modle1 = Instantiate(model) as GameObject;
        var result = Breed.Instance().Get(_poolName).Spawn(Vector3.zero, Quaternion.Euler(Vector3.zero), null, false);
        if (result == null)
        {
            return;
        }
        result.transform.parent = HerosParent;
        result.GetComponent<AiControl>().Setup(modle1);
    }


    /// <summary>
    /// Makes the same team 1 to 5 bundle requests as the end of CreatAiModel.
    /// </summary>
    void PreLoad()
    {

        for (int i = 1; i <= 5; i++)
        {
            var battleConfigs = UIDataManager.Instance.GetBattleConfig(i);
            foreach (var battleConfig in battleConfigs)
            {
                if (battleConfig.hero == null)
                {
                    continue;
                }
                ResManager.Instance.GetRes(Config.GetHeroPath(battleConfig.hero.CardId));
            }
        }
    }



    void OnDisable()
    {
        if (Pool != null)
            Pool.Clear();
    }

    /// <summary>
    /// If the team has no configs, the previous CurrentPlyaerTeam is kept; the query keeps only
    /// entries that have a hero.
    /// </summary>
    void OnEnable()
    {
        if (PlayerPrefs.HasKey("TeamNum"))
        {
            CurrentTeam = PlayerPrefs.GetInt("TeamNum");
            var battleConfigs = UIDataManager.Instance.GetBattleConfig(CurrentTeam);
            if (battleConfigs == null || battleConfigs.Count == 0)
            {
                return;
            }
            DataSource.CurrentPlyaerTeam =
            new List<BattleConfig>(
            from BattleConfig battleConfig in battleConfigs
            where battleConfig.hero != null
            select battleConfig).ToList();
        }
    }
}
