using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using UnityEngine;
using Newtonsoft.Json;
using System.Collections;
using Newtonsoft.Json.Linq;

//登录相关指令
public static class Cmds1
{
    /// <summary>
    /// Every wrapper below starts its exchange on the shared coroutine host and returns at once;
    /// results arrive through the callbacks in a later frame. netError is raised only by Login, and
    /// only when a sent request comes back with no response at all. The offline branch and error
    /// statuses leave it untouched, and nothing in this class sets it back to false.
    /// </summary>
    public static bool netError = false;

    /// <summary>
    /// Empty component type that exists only so AddComponent has a concrete MonoBehaviour to
    /// attach. Coroutines need a component instance to run on.
    /// </summary>
    private class CmdCoroutineHost : MonoBehaviour { }

    /// <summary>
    /// Holds the single coroutine host shared by every request in this class.
    /// </summary>
    private static MonoBehaviour _mono;
    public static MonoBehaviour Mono
    {
        get
        {
            // Unity's overloaded == makes a destroyed host compare equal to null, so a host lost
            // together with its GameObject is rebuilt on the next access. Creating a GameObject is
            // only allowed on the main thread, so the first access has to happen there.
            if (null == _mono)
            {
                // 创建一个公共的游戏对象，用于执行协程
                GameObject go = new GameObject("CmdStaticObject");
                // 不被Application.LoadLevel()清除
                GameObject.DontDestroyOnLoad(go);
                // 当前静态类中地MonoBaviour指向这个对象中的一个MonoBavaiour子类组件
                MonoBehaviour mono = go.AddComponent<CmdCoroutineHost>();
                // Cached so that later calls reuse the same host. Destroying that GameObject stops
                // every coroutine still running on it, including requests that have not finished.
                _mono = mono;
            }
            return _mono;
        }
    }

    /// <summary>
    /// 根据设备ID登录
    /// </summary>
    /// <param name="account"></param>
    /// <param name="pwd"></param>
    /// <param name="num"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void LoginByDevice(string account, string pwd, int num, Action<User> callback, Action<string> error)
    {
        // Returns before the request is even sent. callback or error fires from the coroutine on a
        // later frame.
        Mono.StartCoroutine(Login(account, pwd, num, callback, error));
    }

    /// <summary>
    /// Outcomes by status: no response object gives the generic network message, 200 gives the
    /// Base64 user body, 503 gives the maintenance text, 406 gives the body text as it is, and any
    /// other status gives exceptionMessage from a JSON body. Only the 200 path calls callback;
    /// every other path reports through error or a floating message.
    /// </summary>
    static IEnumerator Login(string account, string pwd, int num, Action<User> callback, Action<string> error)
    {
        // account, pwd and num are concatenated into the query string unescaped, so a value
        // containing '&', '=', '#' or a space changes the URL the server sees. The request is
        // built before the reachability check but is only sent on the reachable branch.
        var request = RequestHelper.NewRequest(RequestType.GET, Global.ServerSource, "api/user2/LoginByDevice?id=" + account + "&pwd=" + pwd + "&num=" + num);
        // Checked before sending so no request goes out while the device reports no network at
        // all. This branch does not set netError.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            if (error != null)
            {
                // This text goes to error without Localization.Get, unlike the no-response branch
                // below.
                error("无网络可用");
            }
        }
        else
        {
            request.Send();
            // Polls once per frame with no timeout of its own, so the coroutine waits as long as
            // the request stays undone.
            while (!request.isDone)
            {
                yield return null;
            }
            var response = request.response;
            if (response == null)
            {
                // Marks a transport failure (no response object), which is separate from a
                // response that carries an error status.
                netError = true;
                // With no error handler the message is shown as a two-second floating message
                // instead, so this failure always reaches the player one way or the other.
                if (null != error)
                {
                    error(Localization.Get("网络不太给力哦，亲"));
                }
                else
                {
                    UITool.ShowFloatMsg(Localization.Get("网络不太给力哦，亲"), 2.0f);
                }
            }
            else if (response.status == 200)
            {
                // Runs before the body is decoded, so the server time is recorded even if
                // deserialization then fails.
                response.SetServerTime();
                Debug.Log("response: " + response.Text);
                // The 200 body is a Base64 payload, not plain JSON. It goes through the same
                // decoder GetHeroInfo uses for cached heroes.
                var user = ConvertHelper1.DeserializeFromBase64String<User>(response.Text);
                Debug.Log("user id: " + user._id);
                // Stored globally before callback runs, so the callback and anything it triggers
                // can already read Global.CurrentUser.
                Global.CurrentUser = user;
                callback(user);
            }
            else if (response.status == 503)
            {
                error("服务器正在维护中。。。");
            }
            else if (response.status == 406)
            {
                // request.response is the same object as response here. The 406 body is handed to
                // the error handler verbatim as the message text.
                error(request.response.Text);
            }
            else
            {
                if (error != null)
                {
                    // Any other status is expected to carry a JSON object body. A missing
                    // exceptionMessage key yields a null token, which concatenates as empty and
                    // leaves only the prefix. Parsing is skipped entirely when no error handler is
                    // given.
                    JObject o = JObject.Parse(response.Text);
                    error("出错了~T_T~:" + o["exceptionMessage"]);
                }
            }
        }
    }

    /// <summary>
    /// 获取角色信息
    /// </summary>
    /// <param name="userId"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetRoleInfo(string userId, Action<Role> callback, Action<string> error = null)
    {
        Debug.Log("garnevik:参数useid:" + userId);
        // userId is the whole payload.
        ConvertHelper1.ExchangeData(Mono, ExchangeMethod.GetRoleInfo, userId, callback, error);
    }

    /// <summary>
    /// 使用充值激活码
    /// </summary>
    /// <param name="userCode"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void UseLoginActivationCode(UserCode userCode, Action<bool> callback, Action<string> error = null)
    {
        // The UserCode object is the whole payload. callback receives a bool result.
        ConvertHelper1.ExchangeData(Mono, ExchangeMethod.UseLoginActivationCode, userCode, callback, error);
    }
    /// <summary>
    /// 创建昵称
    /// </summary>
    /// <param name="nick"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void MakeNick(string nick,string sex, Action<string> callback, Action<string> error = null)
    {
        // The server receives one comma-joined string: nick "abc" and sex "1" become "abc,1". A
        // comma inside nick makes the two fields indistinguishable in the joined string.
        nick = nick + "," + sex;
        Debug.Log("garnevik:参数nick:" + nick);
        ConvertHelper1.ExchangeData(Mono, ExchangeMethod.MakeNick, nick, callback, error);
    }

    /// <summary>
    /// 选择新手初始卡牌
    /// </summary>
    /// <param name="selected"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void SelectInitCard(int selected, Action<Role> callback, Action<string> error = null)
    {
        // The chosen index goes as a bare int. The updated Role comes back through callback.
        ConvertHelper1.ExchangeData(Mono, ExchangeMethod.SelectInitCard, selected, callback, error);
    }

    /// <summary>
    /// 获取抽卡金额
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetNewCardPrices(Action<List<GetNewCardPriceConfig>> callback, Action<string> error = null)
    {
        // 0 is a placeholder payload. The explicit type arguments fix the request type as int for
        // this call.
        ConvertHelper1.ExchangeData<int, List<GetNewCardPriceConfig>>(Mono, ExchangeMethod.GetNewCardPrices, 0, callback, error);
    }
    /// <summary>
    /// 抽卡消费
    /// </summary>
    /// <param name="type"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetNewCard(GetNewCardType type, Action<RewardConfig> callback, Action<string> error = null)
    {
        // The enum goes as a typed payload rather than cast to int by hand, unlike BuyAShopItem.
        ConvertHelper1.ExchangeData<GetNewCardType, RewardConfig>(Mono, ExchangeMethod.GetNewCard, type, callback, error);
    }

    /// <summary>
    /// 强化卡牌
    /// </summary>
    /// <param name="useCards"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void UpgradeCard(UseCards1 useCards, Action<RewardConfig> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData(Mono, ExchangeMethod.UpgradeCard, useCards, callback, error);
    }

    /// <summary>
    /// 进化卡牌
    /// </summary>
    /// <param name="useCards"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void EvolveCard(UseCards1 useCards, Action<RewardConfig> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData(Mono, ExchangeMethod.EvolveCard, useCards, callback, error);
    }

    /// <summary>
    /// 获取玩家关卡信息
    /// </summary>
    /// <param name="chapter"></param>
    /// <param name="stage"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetStageInfo(int chapter, int stage, Action<ZhenConfig> callback, Action<string> error = null)
    {
        Debug.Log("garnevik:参数chapter:" + chapter + "-----stage:" + stage);
        // Chapter and stage travel as one int: chapter 3, stage 7 gives 307. Stage must stay
        // within 0–99, otherwise values collide (chapter 1 stage 107 and chapter 2 stage 7 both
        // give 207). Fight uses the same encoding.
        ConvertHelper1.ExchangeData<int, ZhenConfig>(Mono, ExchangeMethod.GetStageInfo, chapter * 100 + stage, callback, error);
    }

    /// <summary>
    /// 获取商店物品列表
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetShopList(Action<List<ShopConfig>> callback, Action<string> error = null)
    {
        // Maps to ExchangeMethod.ShopItemList. GetShopItemList further down is a different method
        // that takes a shop type.
        ConvertHelper1.ExchangeData<int, List<ShopConfig>>(Mono, ExchangeMethod.ShopItemList, 0, callback, error);
    }

    /// <summary>
    /// 购买商店物品
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void BuyShopItem(BuyData itemId, Action<RewardConfig> callback, Action<string> error = null)
    {
        // Uses ExchangeMethod.ShopItemBuy. BuyAShopItem below uses the similarly named
        // ExchangeMethod.BuyShopItem, which is a separate method with a comma-joined payload.
        ConvertHelper1.ExchangeData<BuyData, RewardConfig>(Mono, ExchangeMethod.ShopItemBuy, itemId, callback, error);
    }

    /// <summary>
    /// 获取等级记录
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetLevelData(Action<List<LevelDataConfig>> callback, Action<string> error = null)
    {
        // No real payload. string.Empty, null and 0 each stand for "nothing to send" in this
        // class, and the literal chosen fixes the request type argument, so swapping one for
        // another changes the generic instantiation used.
        ConvertHelper1.ExchangeData<string, List<LevelDataConfig>>(Mono, ExchangeMethod.GetLevelData, string.Empty, callback, error);
    }

    /// <summary>
    /// 佳肴将领
    /// </summary>
    /// <param name="majorCardIndex"></param>
    /// <param name="materialCardIndex"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void AssignAide(int majorCardIndex, int materialCardIndex, Action<Role> callback, Action<string> error = null)
    {
        // Sent as UseCards with exactly one material index. RelieveAide uses the same Heroaide
        // method and differs only by leaving MaterialCards unset.
        ConvertHelper1.ExchangeData(Mono, ExchangeMethod.Heroaide, new UseCards { MajorCard = majorCardIndex, MaterialCards = new List<int> { materialCardIndex } }, callback, null);
    }

    /// <summary>
    /// 现阶段绑定
    /// </summary>
    /// <param name="majorCardIndex"></param>
    /// <param name="materialCardIndex"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void RelieveAide(int majorCardIndex, Action<Role> callback, Action<string> error = null)
    {
        // Same Heroaide method as AssignAide. The request carries only MajorCard, with
        // MaterialCards left at whatever UseCards sets by default.
        ConvertHelper1.ExchangeData(Mono, ExchangeMethod.Heroaide, new UseCards { MajorCard = majorCardIndex }, callback, null);
    }

    /// <summary>
    /// 战斗胜利
    /// </summary>
    /// <param name="chapter"></param>
    /// <param name="stage"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void Win(WinInfo winInfo, Action<RewardConfig> callback, Action<string> error = null)
    {
        Debug.Log("win  garnevik:参数chapter:" + winInfo.Chapter + "-----stage:" + winInfo.Stage + "------star:" + winInfo.Star);
        ConvertHelper1.ExchangeData<WinInfo, RewardConfig>(Mono, ExchangeMethod.Win, winInfo, callback, error);
    }



    /// <summary>
    /// 设置头像
    /// </summary>
    /// <param name="cardId"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void SetHeadCard(string cardId, Action<RoleInfo> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<string, RoleInfo>(Mono, ExchangeMethod.SetHeadCard, cardId, callback, error);
    }

    /// <summary>
    /// 获取图鉴
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetAllHeroes(Action<List<CardsConfig>> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<string, List<CardsConfig>>(Mono, ExchangeMethod.AllHeroes, string.Empty, callback, error);
    }

    /// <summary>
    /// 获取将领信息
    /// </summary>
    /// <param name="heroId"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetHeroInfo(string heroId, Action<HeroConfig> callback, Action<string> error = null)
    {
        // The PlayerPrefs key is heroId itself, so any other entry stored under the same string
        // would be read as a hero.
        if (PlayerPrefs.HasKey(heroId))
        {
            // Served from PlayerPrefs only, with no server call. The callback runs synchronously
            // before this method returns, unlike every other wrapper here, and the stored string
            // must be in the Base64 form the decoder expects.
            callback(ConvertHelper1.DeserializeFromBase64String<HeroConfig>(PlayerPrefs.GetString(heroId)));
        }
        else
        {
            // A missing key is reported only when a handler was given; otherwise the call ends
            // with neither callback nor error.
            if (error != null)
                error("本地无资料");
        }
    }

    /// <summary>
    /// 随机获取好友玩家
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void RandomHelpRoles(Action<List<FriendInfo>> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<string, List<FriendInfo>>(Mono, ExchangeMethod.RandomHelpRoles, string.Empty, callback, error);
    }

    /// <summary>
    /// 设置新手引导记录
    /// </summary>
    /// <param name="step"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void SetTutorialStep(int step, Action<int> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<int, int>(Mono, ExchangeMethod.SetTutorialStep, step, callback, error);
    }

    /// <summary>
    /// 获取充值列表
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetChargeList(Action<List<ChargeConfig>> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<string, List<ChargeConfig>>(Mono, ExchangeMethod.ChargeList, string.Empty, callback, error);
    }

    /// <summary>
    /// 充值
    /// </summary>
    /// <param name="chargeId"></param>
    /// <param name="chargeMethod"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void Charge(string chargeId, Action<RewardConfig> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<string, RewardConfig>(Mono, ExchangeMethod.Charge, chargeId, callback, error);
    }

    /// <summary>
    /// 出售
    /// </summary>
    /// <param name="bagIndex"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void SellCards(List<string> bagIndexes, Action<RoleInfo> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<List<string>, RoleInfo>(Mono, ExchangeMethod.SellCards, bagIndexes, callback, error);
    }

    /// <summary>
    /// 战斗
    /// </summary>
    /// <param name="chapter"></param>
    /// <param name="stage"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void Fight(int chapter, int stage, Action<FightCallBackConfig> callback, Action<string> error = null)
    {
        // Same chapter * 100 + stage packing as GetStageInfo: chapter 2, stage 15 gives 215, and
        // stage must stay within 0–99.
        ConvertHelper1.ExchangeData<int, FightCallBackConfig>(Mono, ExchangeMethod.Fight, chapter * 100 + stage, callback, error);
    }

    /// <summary>
    /// 天赋升级
    /// </summary>
    /// <param name="type"></param>
    /// <param name="addlevle"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void TalentUpgrade(int addlevel, Action<RewardConfig> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<int, RewardConfig>(Mono, ExchangeMethod.TalentUpgrade, addlevel, callback, error);
    }

    /// <summary>
    /// 将领技能升级
    /// </summary>
    /// <param name="roleIndex"></param>
    /// <param name="addLevel"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void HeroSkillUpgrade(string heroId, int addLevel, Action<RewardConfig> callback, Action<string> error = null)
    {
        // heroId and addLevel are joined with a comma: "12" and 2 give "12,2".
        ConvertHelper1.ExchangeData<string, RewardConfig>(Mono, ExchangeMethod.HeroSkillUpgrade, heroId + "," + addLevel, callback, error);
    }

    /// <summary>
    /// 查找玩家
    /// </summary>
    /// <param name="otherNick"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void SearchRole(string otherNick, Action<Role> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<string, Role>(Mono, ExchangeMethod.SearchRole, otherNick, callback, error);
    }

    /// <summary>
    /// 获取好友列表
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetFriendList(Action<FriendBag> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<int, FriendBag>(Mono, ExchangeMethod.GetFriendList, 0, callback, error);
    }

    /// <summary>
    /// 发送好友请求
    /// </summary>
    /// <param name="otherId"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void SendInvite(string otherId, Action<FriendBag> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<string, FriendBag>(Mono, ExchangeMethod.SendInvite, otherId, callback, error);
    }

    /// <summary>
    /// 接受好友请求
    /// </summary>
    /// <param name="otherId"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void AcceptInvite(string otherId, Action<FriendBag> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<string, FriendBag>(Mono, ExchangeMethod.AcceptInvite, otherId, callback, error);
    }

    /// <summary>
    /// 拒绝好友请求
    /// </summary>
    /// <param name="otherId"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void RefuseInvite(string otherId, Action<FriendBag> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<string, FriendBag>(Mono, ExchangeMethod.RefuseInvite, otherId, callback, error);
    }

    /// <summary>
    /// 删除好友
    /// </summary>
    /// <param name="otherId"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void RemoveFriend(string otherId, Action<FriendBag> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<string, FriendBag>(Mono, ExchangeMethod.RemoveFriend, otherId, callback, error);
    }

    /// <summary>
    /// 获取其他玩家的阵容
    /// </summary>
    /// <param name="otherId"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetRoleZhen(string otherId, Action<Dictionary<int, HeroSimpleConfig>> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<string, Dictionary<int, HeroSimpleConfig>>(Mono, ExchangeMethod.GetRoleZhen, otherId, callback, error);
    }

    /// <summary>
    /// 设置默认阵容
    /// </summary>
    /// <param name="zhenConfigStr"></param>
    /// <param name="leaderPersition"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void SetDefaultZhen(string zhenConfigStr, int leaderPersition, Action<bool> callback, Action<string> error = null)
    {
        // The separator here is '&', not a comma: zhenConfigStr "a" with leader 2 gives "a&2". An
        // '&' inside zhenConfigStr makes the split point ambiguous.
        ConvertHelper1.ExchangeData<string, bool>(Mono, ExchangeMethod.SetDefaultZhen, zhenConfigStr + "&" + leaderPersition, callback, error);
    }

    /// <summary>
    /// 获取碎片合成公式集合
    /// </summary>
    /// <param name="fragment"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void FragmentCombining(string fragmentId, Action<RewardConfig> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<string, RewardConfig>(Mono, ExchangeMethod.FragmentCombining, fragmentId, callback, error);
    }

    /// <summary>
    /// 获取军师技能等级
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetAllSkillLevel(Action<List<SkillLevelConfig>> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<string, List<SkillLevelConfig>>(Mono, ExchangeMethod.GetAllSkillLevel, string.Empty, callback, error);
    }

    /// <summary>
    /// 获取活动副本章节列表
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetActivityChapterList(Action<List<ZhenConfig>> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<string, List<ZhenConfig>>(Mono, ExchangeMethod.GetActivityChapterList, string.Empty, callback, error);
    }

    /// <summary>
    /// 获取活动副本关卡列表
    /// </summary>
    /// <param name="chapter"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetStageList(int chapter, Action<List<ZhenConfig>> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<int, List<ZhenConfig>>(Mono, ExchangeMethod.GetStageList, chapter, callback, error);
    }

    public static void LockHero(int index, Action<string> callback, Action<string> error = null)
    {
        Debug.Log("LockHero" + index);
        // Lock and unlock share one exchange method and are told apart by sign. Adding 1 keeps
        // slot 0 away from zero: index 0 locks as 1, index 4 as 5.
        ConvertHelper1.ExchangeData<int, string>(Mono, ExchangeMethod.LockHero, index + 1, callback, error);
    }

    public static void UnLockHero(int index, Action<string> callback, Action<string> error = null)
    {
        Debug.Log("UnLockHero" + index);
        // Unlock sends the negated, shifted index: index 0 becomes -1, index 4 becomes -5. index
        // must be zero or more for the sign to mean unlock.
        ConvertHelper1.ExchangeData<int, string>(Mono, ExchangeMethod.LockHero, -index - 1, callback, error);
    }

    /// <summary>
    /// 领取每日登陆奖励
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GainDailyLoginRewards(Action<RewardConfig> callback, Action<string> error = null)
    {
        // 0 is a placeholder; the reward comes back as a RewardConfig.
        ConvertHelper1.ExchangeData<int, RewardConfig>(Mono, ExchangeMethod.GainDailyLoginRewards, 0, callback, error);
    }
    /// <summary>
    /// 获取每日登陆奖励列表
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetDailyLoginRewardsList(Action<List<DailyLoginRewardsConfig>> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<int, List<DailyLoginRewardsConfig>>(Mono, ExchangeMethod.GetDailyLoginRewardsList, 0, callback, error);
    }
    /// <summary>
    /// 获取每日登陆记录
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetRoleDailyRewRec(Action<RoleDailyLoginRewRecordConfig> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<int, RoleDailyLoginRewRecordConfig>(Mono, ExchangeMethod.GetRoleDailyRewRec, 0, callback, error);
    }

    /// <summary>
    /// 领取任务奖励
    /// </summary>
    /// <param name="taskid"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GainTaskReward(string taskid, Action<RewardConfig> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<string, RewardConfig>(Mono, ExchangeMethod.GainTaskReward, taskid, callback, error);
    }


    /// <summary>
    /// 获取关卡星级记录
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetMapStarList(Action<StageClearRecordConfig> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<int, StageClearRecordConfig>(Mono, ExchangeMethod.GetMapStarList, 0, callback, error);
    }

    /// <summary>
    /// 获取竞技场对手列表
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetPvPRivalList(Action<Dictionary<int, JjcRole>> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<int, Dictionary<int, JjcRole>>(Mono, ExchangeMethod.GetPvPRivalList, 0, callback, error);
    }

    /// <summary>
    /// 竞技场排行榜
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetPvPTop10(ListTypes Types, Action<JjcRoleAndRank> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<ListTypes, JjcRoleAndRank>(Mono, ExchangeMethod.GetPvPTop10, Types, callback, error);
    }

    /// <summary>
    /// 竞技场战斗完成
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void PvPFinish(JjcSaveConfig jjc, Action<Role> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<JjcSaveConfig, Role>(Mono, ExchangeMethod.PvPFinish, jjc, callback, error);
    }
    /// <summary>
    /// 获取公告列表
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetNoticeList(Action<List<NoticeConfig>> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<int, List<NoticeConfig>>(Mono, ExchangeMethod.GetNoticeList, 0, callback, error);
    }

    /// <summary>
    /// 获取被挑战记录列表
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void Revenge(Action<List<JjcLogConfig>> callback, Action<string> error = null)
    {
        // No payload; null is passed as the string argument.
        ConvertHelper1.ExchangeData<string, List<JjcLogConfig>>(Mono, ExchangeMethod.Revenge, null, callback, error);
    }

    /// <summary>
    /// 点击已读公告
    /// </summary>
    /// <param name="noticeid"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void ReadedNotice(string noticeid, Action<RewardConfig> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<string, RewardConfig>(Mono, ExchangeMethod.ReadedNotice, noticeid, callback, error);
    }



    /// <summary>
    /// 根据对方id查找角色
    /// </summary>
    /// <param name="enimyid"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void SearchRoleById(string enimyid, Action<Role> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<string, Role>(Mono, ExchangeMethod.SearchRoleById, enimyid, callback, error);
    }


    /// <summary>
    /// 获取卡片成就记录
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetCardCollection(Action<CardCollectionConfig> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<int, CardCollectionConfig>(Mono, ExchangeMethod.GetCardCollection, 0, callback, error);
    }

    /// <summary>
    /// 获取加载界面小提示
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetTips(Action<List<string>> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<int, List<string>>(Mono, ExchangeMethod.GetTips, 0, callback, error);
    }


    /// <summary>
    /// 获取幸运星列表
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetEnemyList(Action<List<StrongEnimyCreateConfig>> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<int, List<StrongEnimyCreateConfig>>(Mono, ExchangeMethod.GetEnemyList, 0, callback, error);
    }

    /// <summary>
    /// 挑战幸运星
    /// </summary>
    /// <param name="enemyid"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void WinToEnemy(string enemyid, int attackHP, int EnemyCurrentHp, Action<RewardConfig> callback, Action<string> error = null)
    {
        // Three comma-joined fields: enemyid "e", attackHP 120 and EnemyCurrentHp 30 give
        // "e,120,30". enemyid must not contain a comma.
        ConvertHelper1.ExchangeData<string, RewardConfig>(Mono, ExchangeMethod.WinToEnemy,  enemyid+","+attackHP+","+EnemyCurrentHp, callback, error);
    }

    /// <summary>
    /// 获取好友助战列表
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetHelperList(Action<Dictionary<int, List<FriendInfo>>> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<int, Dictionary<int, List<FriendInfo>>>(Mono, ExchangeMethod.GetHelperList, 0, callback, error);
    }


    /// <summary>
    /// 获取剧情字典
    /// </summary>
    /// <param name="GetNpcDialogList"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetNpcDialogList(Action<Dictionary<string, NpcDialogConfig>> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<int, Dictionary<string, NpcDialogConfig>>(Mono, ExchangeMethod.GetNpcDialogList, 0, callback, error);
    }

    /// <summary>
    /// 根据id读取
    /// </summary>
    /// <param name="GetStrongEnemy"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetStrongEnemy(string enemyid, Action<StrongEnimyCreateConfig> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<string, StrongEnimyCreateConfig>(Mono, ExchangeMethod.GetStrongEnemy, enemyid, callback, error);
    }

    /// <summary>
    /// 资源副本第二版连续10次
    /// </summary>
    /// <param name="WinTenTime"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void WinTenTime(WinInfo winifo, Action<GetShaoDanReward1Config> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<WinInfo, GetShaoDanReward1Config>(Mono, ExchangeMethod.WinTenTime, winifo, callback, error);
    }
    /// <summary>
    /// 获取进化列表
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetEvolvCostList(Action<List<EvolveCardCostConfig>> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<int, List<EvolveCardCostConfig>>(Mono, ExchangeMethod.GetEvolvCostList, 0, callback, error);
    }


    /// <summary>
    /// 更新Debug表
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void DebugGetEnemy(Action<bool> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<int, bool>(Mono, ExchangeMethod.DebugGetEnemy, 0, callback, error);
    }

    /// <summary>
    /// 更新提升
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetSkillUpDesXyList(Action<Dictionary<string, string>> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<int, Dictionary<string, string>>(Mono, ExchangeMethod.GetSkillUpDesXyList, 0, callback, error);
    }


    /// <summary>
    /// 获取精英关卡列表
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetSimpleStageList(int chapter, Action<List<ZhenConfig>> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<int, List<ZhenConfig>>(Mono, ExchangeMethod.GetSimpleStageList, chapter, callback, error);
    }

    /// <summary>
    /// 获取精彩活动
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetActivityList(Action<List<ActivityConfig>> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<int, List<ActivityConfig>>(Mono, ExchangeMethod.GetActivityList, 0, callback, error);
    }

    /// <summary>
    /// 获取精彩活动礼包
    /// </summary>
    /// <param name="AcId"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void AcitivtyReward(string AcId, Action<RewardConfig> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<string, RewardConfig>(Mono, ExchangeMethod.GainAcitivtyReward, AcId, callback, error);
    }

    /// <summary>
    /// 发送好友请求 返回info
    /// </summary>
    /// <param name="otherId"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void SendInviteByNick(string TargetNick, Action<FriendConfig> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<string, FriendConfig>(Mono, ExchangeMethod.SendInviteByNick, TargetNick, callback, error);
    }

    /// <summary>
    /// 获取系统名称
    /// </summary>
    /// <param name="sex"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetRandomName(bool sex, Action<string> callback, Action<string> error = null)
    {
        // The bool goes as a typed payload, not as a pre-built string like the comma-joined calls.
        ConvertHelper1.ExchangeData<bool, string>(Mono, ExchangeMethod.GetRandomName, sex, callback, error);
    }

    /// <summary>
    /// 根据商店类别读取物品
    /// </summary>
    /// <param name="type"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetShopItemList(ShopItemType type, Action<ShopItemListConfig> callback, Action<string> error = null)
    {
        // Same typed enum payload as UpdateShopItemList; only the exchange method differs.
        ConvertHelper1.ExchangeData<ShopItemType, ShopItemListConfig>(Mono, ExchangeMethod.GetShopItemList, type, callback, error);
    }

    /// <summary>
    /// 刷新物品（消耗元宝）
    /// </summary>
    /// <param name="type"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void UpdateShopItemList(ShopItemType type, Action<ShopItemListConfig> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<ShopItemType, ShopItemListConfig>(Mono, ExchangeMethod.UpdateShopItemList, type, callback, error);
    }

    /// <summary>
    /// 购买物品
    /// </summary>
    /// <param name="type"></param>
    /// <param name="id"></param>
    /// <param name="btype"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void BuyAShopItem(int type, string id, ShopItemType btype, Action<RewardConfig> callback, Action<string> error = null)
    {
        // btype goes as its numeric enum value, not its name. Renumbering ShopItemType therefore
        // changes what the server receives, while renaming a member does not. type 1, id "5" and a
        // btype of value 2 give "1,5,2".
        string data = type + "," + id + "," + (int)btype;
        ConvertHelper1.ExchangeData<string, RewardConfig>(Mono, ExchangeMethod.BuyShopItem, data, callback, error);
    }

    /// <summary>
    /// 购买人品宝箱
    /// </summary>
    /// <param name="vipNum"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void BuyShopChest(int vipNum, Action<RewardConfig> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<int, RewardConfig>(Mono, ExchangeMethod.BuyShopChest, vipNum, callback, error);
    }

    /// <summary>
    /// 创建社团
    /// </summary>
    /// <param name="name"></param>
    /// <param name="slogan"></param>
    /// <param name="desc"></param>
    /// <param name="icoInfo"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void CreateSociaty(string name, string slogan, string desc, string icoInfo, Action<KeyValuePair<SociatyConfig, RewardConfig>> callback, Action<string> error = null)
    {
        // Fields are joined with "|||", so a field that itself contains that sequence shifts every
        // later field. Empty fields are sent as empty here, unlike in ModifySociatyInfo.
        string data = name + "|||" + slogan + "|||" + desc + "|||" + icoInfo;
        ConvertHelper1.ExchangeData<string, KeyValuePair<SociatyConfig, RewardConfig>>(Mono, ExchangeMethod.CreateSociaty, data, callback, error);
    }

    /// <summary>
    /// 获取社团列表
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetSociatyList(Action<List<SociatyConfig>> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<int, List<SociatyConfig>>(Mono, ExchangeMethod.GetSociatyList, 0, callback, error);
    }

    /// <summary>
    /// 申请加入社团
    /// </summary>
    /// <param name="sociatyId"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void AddSociatyByScId(string sociatyId, Action<List<SociatyApplyConfig>> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<string, List<SociatyApplyConfig>>(Mono, ExchangeMethod.AddSociatyByScId, sociatyId, callback, error);
    }

    /// <summary>
    /// 获取玩家社团
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetMySociaty(Action<SociatyConfig> callback, Action<string> error = null)
    {
        // Sends a 0 placeholder; the request names no role or group.
        ConvertHelper1.ExchangeData<int, SociatyConfig>(Mono, ExchangeMethod.GetSociatyByRoleId, 0, callback, error);
    }

    /// <summary>
    /// 关键字查找社团
    /// </summary>
    /// <param name="name"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetSociatysByName(string name, Action<SociatyConfig> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<string, SociatyConfig>(Mono, ExchangeMethod.GetSociatyByName, name, callback, error);
    }

    /// <summary>
    /// 离开社团
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void LeaveSociaty(Action<bool> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<int, bool>(Mono, ExchangeMethod.LeaveSociaty, 0, callback, error);
    }

    /// <summary>
    /// 获取加入社团的人员列表
    /// </summary>
    /// <param name="SociatyId"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetAddSociatyList(string SociatyId, Action<List<SociatyApplyConfig>> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<string, List<SociatyApplyConfig>>(Mono, ExchangeMethod.GetAddSociatyList, SociatyId, callback, error);
    }

    /// <summary>
    /// 获取玩家申请的社团
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetRoleApplyList(Action<List<SociatyApplyConfig>> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<int, List<SociatyApplyConfig>>(Mono, ExchangeMethod.GetRoleApply, 0, callback, error);
    }

    /// <summary>
    /// 获取社团成员列表
    /// </summary>
    /// <param name="SociatyId"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void HandleSociatyMemberList(string SociatyId, Action<List<SociatyMemberConfig>> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<string, List<SociatyMemberConfig>>(Mono, ExchangeMethod.GetSociatyMenberList, SociatyId, callback, error);
    }

    /// <summary>
    /// 处理加入社团
    /// </summary>
    /// <param name="memberId"></param>
    /// <param name="pass"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void AgreeAddSociaty(string memberId, bool pass, Action<List<SociatyApplyConfig>> callback, Action<string> error = null)
    {
        // The flag is inverted relative to pass: true sends "0" and false sends "1", so member "m"
        // approved gives "m,0" and rejected gives "m,1".
        string data = memberId + "," + (!pass ? "1" : "0");
        ConvertHelper1.ExchangeData<string, List<SociatyApplyConfig>>(Mono, ExchangeMethod.AgreeAddSociaty, data, callback, error);
    }

    /// <summary>
    /// 驱逐社团成员
    /// </summary>
    /// <param name="memberId"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void RemoveSociatyMember(string memberId, Action<List<SociatyMemberConfig>> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<string, List<SociatyMemberConfig>>(Mono, ExchangeMethod.RemoveSociatyMember, memberId, callback, error);
    }

    /// <summary>
    /// 提升社团成员
    /// </summary>
    /// <param name="memberId"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void EnhanceSociatyMember(string memberId, Action<List<SociatyMemberConfig>> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<string, List<SociatyMemberConfig>>(Mono, ExchangeMethod.EnhanceSociatyMember, memberId, callback, error);
    }

    /// <summary>
    /// 修改社团信息
    /// </summary>
    /// <param name="slogan"></param>
    /// <param name="desc"></param>
    /// <param name="icoInfo"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void ModifySociatyInfo(string slogan, string desc, string icoInfo, Action<SociatyConfig> callback, Action<string> error = null)
    {
        // Each empty field becomes a single space so that none of the three parts between the
        // "|||" separators is empty: "", "hi", "" become " |||hi||| ". Only string.Empty is
        // replaced; a null passes this check and concatenates as nothing.
        if (slogan == string.Empty)
            slogan = " ";
        if (desc == string.Empty)
            desc = " ";
        if (icoInfo == string.Empty)
            icoInfo = " ";
        string data = slogan + "|||" + desc + "|||" + icoInfo;
        ConvertHelper1.ExchangeData<string, SociatyConfig>(Mono, ExchangeMethod.ModifySociatyInfo, data, callback, error);
    }

    /// <summary>
    /// 撤销入团申请
    /// </summary>
    /// <param name="sid"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void CancelAddSociaty(string sid, Action<List<SociatyApplyConfig>> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<string, List<SociatyApplyConfig>>(Mono, ExchangeMethod.CancelAddSociaty, sid, callback, error);
    }

    /// <summary>
    /// 解散社团
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void DissolveSociaty(Action<bool> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<int, bool>(Mono, ExchangeMethod.DissolveSociaty, 0, callback, error);
    }

    /// <summary>
    /// 请求系统某功能开启
    /// </summary>
    /// <param name="limitId"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void SetLimitOpen(LimitIdEum limitId, Action<bool> callback = null, Action<string> error = null)
    {
        // The only wrapper here whose callback defaults to null, so it can be called with just
        // limitId.
        ConvertHelper1.ExchangeData<LimitIdEum, bool>(Mono, ExchangeMethod.SetLimitOpen, limitId, callback, error);
    }

    /// <summary>
    /// 报幕
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetShowCard(Action<ShowCardConfig> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<int, ShowCardConfig>(Mono, ExchangeMethod.GetShowCard, 0, callback, error);
    }

    /// <summary>
    /// 获取联动技能
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetLianXieSkillList(Action<List<LianXieSkillConfig>> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<int, List<LianXieSkillConfig>>(Mono, ExchangeMethod.GetLianXieSkillList, 0, callback, error);
    }

    /// <summary>
    /// 获取合成配置所有碎片列表
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetAllFragmentConfigs(Action<List<FragmentConfig>> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<int, List<FragmentConfig>>(Mono, ExchangeMethod.AllFragmentConfigs, 0, callback, error);
    }

    /// <summary>
    /// 获取vip配置
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetAllVIPList(Action<List<VIPConfig>> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<int, List<VIPConfig>>(Mono, ExchangeMethod.GetAllVIPList, 0, callback, error);
    }

    /// <summary>
    /// 兑换绝学书
    /// </summary>
    /// <param name="killbookid"></param>
    /// <param name="count"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void ExchangeKillBook(string killbookid, int count, Action<RewardConfig> callback, Action<string> error = null)
    {
        // killbookid is reused to carry "id,count": "7" and 3 give "7,3".
        killbookid = killbookid + "," + count;
        ConvertHelper1.ExchangeData<string, RewardConfig>(Mono, ExchangeMethod.ExchangeKillBook, killbookid, callback, error);
    }

    /// <summary>
    /// 兑换绝学书为sp值
    /// </summary>
    /// <param name="killbookid"></param>
    /// <param name="count"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void ExchangeKBookToSp(string killbookid, Action<RewardConfig> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<string, RewardConfig>(Mono, ExchangeMethod.ExchangeKBookToSp, killbookid, callback, error);
    }

    /// <summary>
    /// 使用激活码
    /// </summary>
    /// <param name="codeStr"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void UseActivationCode(string codeStr, Action<RewardConfig> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<string, RewardConfig>(Mono, ExchangeMethod.UseActivationCode, codeStr, callback, error);
    }

    /// <summary>
    /// 获取星级通关奖励列表
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetStarPassRewardList(Action<List<StarPasssConfig>> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<int, List<StarPasssConfig>>(Mono, ExchangeMethod.GetStarPassRewardList, 0, callback, error);
    }

    /// <summary>
    /// 领取星级通关奖励
    /// </summary>
    /// <param name="chapter"></param>
    /// <param name="index"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetStarPass(int chapter, int index, Action<RewardConfig> callback, Action<string> error = null)
    {
        // Chapter and index are packed into one int with a factor of 10: chapter 4, index 2 gives
        // 42. Index must stay within 0–9 or it spills into the chapter digit (chapter 1 index 12
        // equals chapter 2 index 2).
        ConvertHelper1.ExchangeData<int, RewardConfig>(Mono, ExchangeMethod.GetStarPass, chapter * 10 + index, callback, error);
    }

    /// <summary>
    /// 获取玩家星级通关领取记录
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetRoleStarRewRec(Action<List<int>> callback, Action<string> error = null)
    {
        // No payload. The callback receives the record as a plain list of ints.
        ConvertHelper1.ExchangeData<string, List<int>>(Mono, ExchangeMethod.GetRoleStarRewRec, null, callback, error);
    }

    /// <summary>
    /// 重新挑战兵魂塔
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void ReStartFloor(Action<RewardConfig> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<int, RewardConfig>(Mono, ExchangeMethod.ReStartFloor, 0, callback, error);
    }

    /// <summary>
    /// 通关兵魂塔
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void ClearFloor(Action<GetShaoDanReward1Config> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<int, GetShaoDanReward1Config>(Mono, ExchangeMethod.ClearFloor, 0, callback, error);
    }

    /// <summary>
    /// 获取兵魂塔列表
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetAllLiLianList(Action<List<ZhenConfig>> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<int, List<ZhenConfig>>(Mono, ExchangeMethod.GetAllLiLianList, 0, callback, error);
    }

    /// <summary>
    /// 胜利处理历练
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void WinToLiLian(string stage, string did, Action<RewardConfig> callback, Action<string> error = null)
    {
        // Layout is "stage,did"; FightToLiLian builds the same layout for its own request.
        string data = stage + "," + did;
        ConvertHelper1.ExchangeData<string, RewardConfig>(Mono, ExchangeMethod.WinToLiLian, data, callback, error);
    }

    /// <summary>
    /// 获取战神试炼玩法所有类型宝石信息
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetAllZhulingList(Action<List<ZhuLingStoneConfig>> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<int, List<ZhuLingStoneConfig>>(Mono, ExchangeMethod.GetAllZhulingList, 0, callback, error);
    }

    /// <summary>
    /// 获取战神试炼玩法所有类型宝石合成配置信息
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetAllZhulingUpgradeList(Action<List<ZhuLingStoneUpgradeConfig>> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<int, List<ZhuLingStoneUpgradeConfig>>(Mono, ExchangeMethod.GetAllZhulingUpgradeList, 0, callback, error);
    }

    /// <summary>
    /// 贡献宝石
    /// </summary>
    /// <param name="heroid"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void Zhuling(string heroid, Action<RewardConfig> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<string, RewardConfig>(Mono, ExchangeMethod.Zhuling, heroid, callback, error);
    }

    /// <summary>
    /// 获取历练已经扫荡过的卡牌列表
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetLiLianCardsInfo(int stage, Action<Dictionary<int, List<LiLianCardInfoConfig>>> callback, Action<string> error = null)
    {
        // The stage goes as a bare int. The result is keyed by int, each key holding a list of
        // card entries.
        ConvertHelper1.ExchangeData<int, Dictionary<int, List<LiLianCardInfoConfig>>>(Mono, ExchangeMethod.GetLiLianCardsInfo, stage, callback, error);
    }

    /// <summary>
    /// 保存历练已扫荡的卡牌
    /// </summary>
    /// <param name="cardsInfo"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void SaveLiLianCardsInfo(Dictionary<int, List<LiLianCardInfoConfig>> cardsInfo, Action<bool> callback, Action<string> error = null)
    {
        // The whole dictionary is sent as the payload; callback gets a bool result.
        ConvertHelper1.ExchangeData<Dictionary<int, List<LiLianCardInfoConfig>>, bool>(Mono, ExchangeMethod.SaveLiLianCardsInfo, cardsInfo, callback, error);
    }

    /// <summary>
    /// 重置历练
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void ReStartLiLian(Action<List<ZhenConfig>> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<int, List<ZhenConfig>>(Mono, ExchangeMethod.ReStartLiLian, 0, callback, error);
    }

    /// <summary>
    /// 调试用-发放临时奖励
    /// </summary>
    /// <param name="rewardSt"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void DebugGetReward(string rewardSt, Action<RewardConfig> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<string, RewardConfig>(Mono, ExchangeMethod.DebugGetReward, rewardSt, callback, error);
    }

    /// <summary>
    /// 获取天赋表
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetAllTalents(Action<List<TalentConfig>> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<int, List<TalentConfig>>(Mono, ExchangeMethod.GetAllTalents, 0, callback, error);
    }

    /// <summary>
    /// 购买vip礼包
    /// </summary>
    /// <param name="vid"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetBuyGiftList(string vid, Action<RewardConfig> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<string, RewardConfig>(Mono, ExchangeMethod.GetBuyGiftList, vid, callback, error);
    }

    /// <summary>
    /// 获取vip礼包购买情况
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetGiftList(Action<List<VIPGiftConfig>> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<int, List<VIPGiftConfig>>(Mono, ExchangeMethod.GetGiftList, 0, callback, error);
    }

    /// <summary>
    /// 获取角色等级表
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetRoleLevelList(Action<List<RoleLevelConfig>> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<int, List<RoleLevelConfig>>(Mono, ExchangeMethod.GetRoleLevelList, 0, callback, error);
    }

    /// <summary>
    /// 获取系统界面开启情况
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetLimitConfigList(Action<List<LimitConfig>> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<int, List<LimitConfig>>(Mono, ExchangeMethod.GetLimitConfigList, 0, callback, error);
    }

    /// <summary>
    /// 战斗历练
    /// </summary>
    /// <param name="chapter"></param>
    /// <param name="stage"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void FightToLiLian(string stage, string did, Action<FightCallBackConfig> callback, Action<string> error = null)
    {
        // Same "stage,did" layout as WinToLiLian, so both calls need the same values to address
        // the same stage.
        string data = stage + "," + did;
        ConvertHelper1.ExchangeData<string, FightCallBackConfig>(Mono, ExchangeMethod.FightToLiLian, data, callback, error);
    }

    /// <summary>
    /// 获取所有领土信息
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void HandleFiefList(Action<FiefConfig> callback, Action<string> error = null)
    {
        // 0 is a placeholder. A single FiefConfig comes back, not a list.
        ConvertHelper1.ExchangeData<int, FiefConfig>(Mono, ExchangeMethod.FiefList, 0, callback, error);
        
    }
    /// <summary>
    /// 获取自己领土数据
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void HandleRoleFiefList(Action<RoleFiefConfig> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<int, RoleFiefConfig>(Mono, ExchangeMethod.RoleFiefList, 0, callback, error);
    }

    /// <summary>
    /// 获取段位Country数据
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void HandleCounryFiefList(Action<CountyFiefConfig> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<int, CountyFiefConfig>(Mono, ExchangeMethod.CountyFiefList, 0, callback, error);
    }

    /// <summary>
    /// 请求升级领土
    /// </summary>
    /// <param name="FiefNum"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void HandleRoleFiefUpgrade(RoleFiefUpgrade FiefNum, Action<bool> callback, Action<string> error = null)
    {
        // Type arguments are inferred from the RoleFiefUpgrade argument and the callback, so
        // changing either parameter type changes the request type sent.
        ConvertHelper1.ExchangeData(Mono, ExchangeMethod.RoleFiefUpgrade, FiefNum, callback, error);
    }

    /// <summary>
    /// 请求领土收获
    /// </summary>
    /// <param name="FiefNum"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void HandleRoleFiefHarvest(int FiefNum, Action<HarvestConfig> callback, Action<string> error = null)
    {
        // The fief number is sent as a bare int, with no wrapping object.
        ConvertHelper1.ExchangeData(Mono, ExchangeMethod.RoleFiefHarvest, FiefNum, callback, error);
    }

    /// <summary>
    /// 请求当前段位领土收获
    /// </summary>
    /// <param name="FiefNum"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void HandleCounryFiefHarvest(int FiefNum, Action<HarvestConfig> callback, Action<string> error = null)
    {
        // Same bare int payload as HandleRoleFiefHarvest, but through the CounryFiefHarvest
        // method.
        ConvertHelper1.ExchangeData(Mono, ExchangeMethod.CounryFiefHarvest, FiefNum, callback, error);
    }

    /// <summary>
    /// 请求装备守土角色
    /// </summary>
    /// <param name="FiefNum"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void HandleCountyFiefRole(int FiefNum, Action<CountyFiefInfo> callback, Action<string> error = null)
    {
        // Bare int payload; the result comes back as a single CountyFiefInfo.
        ConvertHelper1.ExchangeData(Mono, ExchangeMethod.CountyFiefRole, FiefNum, callback, error);
    }

    /// <summary>
    /// 守土战斗结束
    /// </summary>
    /// <param name="FiefNum"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void HandleCountyBattleFinish(FiefBattleInfo FiefNum, Action<CountyFiefConfig> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData(Mono, ExchangeMethod.CountyBattleFinish, FiefNum, callback, error);
    }

    /// <summary>
    /// 放弃防守
    /// </summary>
    /// <param name="FiefNum"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void HandleCountyGiveUp(int FiefNum, Action<CountyFiefConfig> callback, Action<string> error = null)
    {
        // Bare int payload; the full CountyFiefConfig comes back, as in HandleCountyBattleFinish.
        ConvertHelper1.ExchangeData(Mono, ExchangeMethod.CountyGiveUp, FiefNum, callback, error);
    }

    /// <summary>
    /// 设置领土阵容 
    /// </summary>
    /// <param name="FiefNum"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void HandleSetFiefZhen(string FiefNum, Action<FiefWaveConfig> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData(Mono, ExchangeMethod.SetFiefZhen, FiefNum, callback, error);
    }

    /// <summary>
    /// 获取对手阵容
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void HandleGetOpponent(Action<GetRoleFief> callback, Action<string> error = null)
    {
        // No explicit type arguments, so the 0 placeholder makes the request type int by
        // inference.
        ConvertHelper1.ExchangeData(Mono, ExchangeMethod.GetOpponent, 0, callback, error);
    }

    /// <summary>
    /// 抢占领土战斗结束
    /// </summary>
    /// <param name="iterm"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void HandleRoleBattleFinish(FiefBattleInfo iterm, Action<HarvestConfig> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData(Mono, ExchangeMethod.RoleBattleFinish, iterm, callback, error);
    }

    public static void HandleFiefRevengeList(Action<List<FiefLogConfig>> callback, Action<string> error = null)
    {
        // The 0 placeholder makes the request type int by inference.
        ConvertHelper1.ExchangeData(Mono, ExchangeMethod.FiefRevengeList, 0, callback, error);
    }


    /// <summary>
    /// 请求指定ID的玩家信息
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void HandleGetOneRoleFief(string roleid, Action<GetRoleFief> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData(Mono, ExchangeMethod.GetOneRoleFief, roleid, callback, error);
    }

    /// <summary>
    /// 返回所有社团等级表
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetAllSociatyLevelList(Action<List<SociatyLevelConfig>> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<int, List<SociatyLevelConfig>>(Mono, ExchangeMethod.GetAllSociatyLevelList, 0, callback, error);
    }

    /// <summary>
    /// 返回社团捐献配置
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetAllSociatyDonationList(Action<List<SociatyDonationConfig>> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<int, List<SociatyDonationConfig>>(Mono, ExchangeMethod.GetAllSociatyDonationList, 0, callback, error);
    }

    /// <summary>
    /// 返回社团抽奖列表
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetAllSociatyDrawList(Action<List<SociatyDrawConfig>> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<int, List<SociatyDrawConfig>>(Mono, ExchangeMethod.GetAllSociatyDrawList, 0, callback, error);
    }

    /// <summary>
    /// 返回所有社团科技
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetAllSociatyScienceList(Action<List<SociatyScienceConfig>> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<int, List<SociatyScienceConfig>>(Mono, ExchangeMethod.GetAllSociatyScienceList, 0, callback, error);
    }

    public static void GetSociatyDrawList(Action<SociatyDrawShowListConfig> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<int, SociatyDrawShowListConfig>(Mono, ExchangeMethod.GetSociatyDrawList, 0, callback, error);
    }

    /// <summary>
    /// 社团贡献
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void SociatyDonation(string did, Action<KeyValuePair<SociatyConfig, RewardConfig>> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<string, KeyValuePair<SociatyConfig, RewardConfig>>(Mono, ExchangeMethod.SociatyDonation, did, callback, error);
    }

    /// <summary>
    /// 获取社团体力
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetSociatyFatigue(Action<Role> callback, Action<string> error = null)
    {
        // The payload is a fixed string, not a value supplied by the caller.
        ConvertHelper1.ExchangeData<string, Role>(Mono, ExchangeMethod.GetSociatyFatigue, "1519", callback, error);
    }

    /// <summary>
    /// 社团抽奖
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetSociatySociatyDraw(Action<RewardConfig> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<int, RewardConfig>(Mono, ExchangeMethod.SociatyDraw, 0, callback, error);
    }

    /// <summary>
    /// 更新社团科技
    /// </summary>
    /// <param name="sid"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void SociatyUpdateScience(string sid, Action<int> callback, Action<string> error = null)
    {
        // callback receives an int rather than a config object.
        ConvertHelper1.ExchangeData<string, int>(Mono, ExchangeMethod.SociatyUpdateScience, sid, callback, error);
    }

    /// <summary>
    /// 获取特效角色 报幕
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetSociatyShowList(Action<SociatyShowListConfig> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<int, SociatyShowListConfig>(Mono, ExchangeMethod.GetSociatyShowList, 0, callback, error);
    }

    /// <summary>
    /// 处理报错
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void HandleErrorLog(string Data, Action<bool> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<string, bool>(Mono, ExchangeMethod.ErrorLog, Data, callback, error);
    }

    /// <summary>
    /// 获取新手引导表
    /// </summary>
    /// <param name="Action"></param>
    /// <param name="error"></param>
    /// <returns></returns>
    public static void GetNewbiGuideList(Action<List<NewbiGuideConfig>> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<int, List<NewbiGuideConfig>>(Mono, ExchangeMethod.NewbiGuideList, 0, callback, error);
    }

    /// <summary>
    /// 保存新手引导
    /// </summary>
    /// <param name="Action"></param>
    /// <param name="error"></param>
    /// <returns></returns>
    public static void SaveNewbiGuide(SaveGuideNum Data, Action<Dictionary<string, string>> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<SaveGuideNum, Dictionary<string, string>>(Mono, ExchangeMethod.SaveNewbiGuide, Data, callback, error);
    }

    /// <summary>
    /// 获取新手信息
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetNewRoleInfo(Action<RoleInfo> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<int, RoleInfo>(Mono, ExchangeMethod.GetNewRoleInfo, 0, callback, error);
    }

    /// <summary>
    /// 获取新手开启抽卡期记录表
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetFirstGetNewCardList(Action<List<FirstGetNewCardConfig>> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<int, List<FirstGetNewCardConfig>>(Mono, ExchangeMethod.FirstGetNewCardList, 0, callback, error);
    }

    /// <summary>
    /// 获取7日活动
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetSevenActiveList(Action<List<SevenActivityListConfig>> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<int, List<SevenActivityListConfig>>(Mono, ExchangeMethod.GetSevenActiveList, 0, callback, error);
    }

    /// <summary>
    /// 领取七日礼包
    /// </summary>
    /// <param name="acId"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetSevenAcitivtyReward(int day,int index, Action<RewardConfig> callback, Action<string> error = null)
    {
        // Layout is "day,index": day 3, index 1 gives "3,1".
        ConvertHelper1.ExchangeData<string, RewardConfig>(Mono, ExchangeMethod.GainSevenAcitivtyReward, day + "," + index, callback, error);
    }

    /// <summary>
    /// 调试功能_完成任务
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void DebugFinishTask(Action<RewardConfig> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<string, RewardConfig>(Mono, ExchangeMethod.DebugFinishTask, null, callback, error);
    }

    /// <summary>
    /// 调试功能_重置任务
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void DebugReInitAllTask(Action<RewardConfig> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<string, RewardConfig>(Mono, ExchangeMethod.DebugReInitAllTask, null, callback, error);
    }

    /// <summary>
    /// 获取任务列表
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetTaskTableList(Action<List<TaskTableConfig>> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<string, List<TaskTableConfig>>(Mono, ExchangeMethod.GetTaskTableList, null, callback, error);
    }




    /// <summary>
    /// 获取角色属性加成列表
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void HandleGetCardsAbuteValueList(Action<List<CardsAbuteValueConfig>> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<string, List<CardsAbuteValueConfig>>(Mono, ExchangeMethod.GetCardsAbuteValueList, string.Empty, callback, error);
    }

    /// <summary>
    /// 获取装备列表
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void HandleEquipmentList(Action<List<EquipmentConfig>> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<string, List<EquipmentConfig>>(Mono, ExchangeMethod.EquipmentList, string.Empty, callback, error);
    }

    /// <summary>
    /// 请求脱下装备
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void HandleEquipmentDown(List<EquipmentChange> Data, Action<List<EquipmentChangeBack>> callback, Action<string> error = null)
    {
        // The whole list of changes is sent in one request, and one result list comes back.
        ConvertHelper1.ExchangeData<List<EquipmentChange>, List<EquipmentChangeBack>>(Mono, ExchangeMethod.EquipmentDown, Data, callback, error);
    }

    /// <summary>
    /// 请求装备替换
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void HandleEquipmentChange(EquipmentChange Data, Action<EquipmentChangeBack> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<EquipmentChange, EquipmentChangeBack>(Mono, ExchangeMethod.EquipmentChange, Data, callback, error);
    }

    /// <summary>
    /// 请求装备合成
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void HandleEquipmentSynthesis(EquipmentSynthesis Data, Action<EquipmentBag> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<EquipmentSynthesis, EquipmentBag>(Mono, ExchangeMethod.EquipmentSynthesis, Data, callback, error);
    }

    /// <summary>
    /// 请求装备碎片合成
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void HandleEquipmentFragmentSynthesis(string Data, Action<List<EquipmentBag>> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<string, List<EquipmentBag>>(Mono, ExchangeMethod.EquipmentFragmentSynthesis, Data, callback, error);
    }

    /// <summary>
    /// 请求装备出售
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void HandleEquipmentSell(List<EquipmentSell> Data, Action<int> callback, Action<string> error = null)
    {
        // The whole sell list goes in one request; callback receives a single int.
        ConvertHelper1.ExchangeData<List<EquipmentSell>, int>(Mono, ExchangeMethod.SellEquipment, Data, callback, error);
    }

    /// <summary>
    /// 请求充值纪录
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetRoleChargeRec(Action<RoleChargeRecordConfig> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<string, RoleChargeRecordConfig>(Mono, ExchangeMethod.GetRoleChargeRec, string.Empty, callback, error);
    }

    /// <summary>
    /// 请求玩家抽卡记录
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetRoleGetCardRec(Action<RoleGetCardRecordConfig> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<string, RoleGetCardRecordConfig>(Mono, ExchangeMethod.GetRoleGetCardRec, string.Empty, callback, error);
    }

    /// <summary>
    /// 请求滚动播报信息
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetPublicNoticeList(Action<List<PublicNoticeConfig>> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<string, List<PublicNoticeConfig>>(Mono, ExchangeMethod.GetPublicNoticeList, null, callback, error);
    }

    /// <summary>
    /// Handles the get new role.
    /// </summary>
    /// <param name="callback">Callback.</param>
    /// <param name="error">Error.</param>
    public static void GetNewRole(Action<RewardConfig> callback, Action<string> error = null)
    {
        // Two overloads share the name GetNewRole and differ only in callback type. A call with an
        // implicitly typed lambda whose body compiles for both RewardConfig and List<XMPayConfig>
        // is ambiguous, so such callers need an explicitly typed lambda or delegate.
        ConvertHelper1.ExchangeData<string, RewardConfig>(Mono, ExchangeMethod.GetNewRole, null, callback, error);
    }

    /// <summary>
    /// 拿到待处理的重庆订单
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetNewRole(Action<List<XMPayConfig>> callback, Action<string> error = null)
    {
        // This overload maps to GetUnuseXmPayList, not to ExchangeMethod.GetNewRole, despite
        // sharing the method name with the one above.
        ConvertHelper1.ExchangeData<string, List<XMPayConfig>>(Mono, ExchangeMethod.GetUnuseXmPayList, null, callback, error);
    }


    /// <summary>
    /// 请求转盘列表
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void HandleGetTurntableList(Action<TurntableBack> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<string, TurntableBack>(Mono, ExchangeMethod.GetTurntableList, null, callback, error);
    }

    /// <summary>
    /// 请求转盘结果
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void HandleGetTurntableResult(int Data, Action<List<RewardConfig>> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<int, List<RewardConfig>>(Mono, ExchangeMethod.GetTurntableResult, Data, callback, error);
    }

    /// <summary>
    /// 请求转盘玩家
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void HandleGetTurntableUserList(Action<List<TurntableUserConfig>> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<string, List<TurntableUserConfig>>(Mono, ExchangeMethod.GetTurntableUserList, null, callback, error);
    }

    /// <summary>
    /// 请求节日配置列表
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>

    public static void HandleGetHolidayList(Action<List<HolidayListConfig>> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<string, List<HolidayListConfig>>(Mono, ExchangeMethod.GetHolidayList, null, callback, error);
    }

    /// <summary>
    /// 祝灵合成请求
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void ZhulingCombining(int targetLevel, int tagetNum, Action<RewardConfig> callback, Action<string> error = null)
    {
        // Layout is "targetLevel,tagetNum": 4 and 2 give "4,2".
        ConvertHelper1.ExchangeData<string, RewardConfig>(Mono, ExchangeMethod.ZhulingCombining,targetLevel+","+tagetNum, callback, error);
    }


    /// <summary>
    /// 请求节日活动
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void HandleGetRoleHolidayTask(Action<List<RoleHolidayTask>> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<string, List<RoleHolidayTask>>(Mono, ExchangeMethod.GetRoleHolidayTask, null, callback, error);
    }

    /// <summary>
    /// 获取节日任务的礼包
    /// </summary>
    /// <param name="holiday"></param>
    /// <param name="index"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void HandleGetHolidayReward(int holiday,int index,Action<RewardConfig> callback, Action<string> error = null)
    {
        // Layout is "holiday,index": holiday 2, index 5 gives "2,5".
        ConvertHelper1.ExchangeData<string, RewardConfig>(Mono, ExchangeMethod.GetHolidayReward,holiday + ","+index, callback, error);
    }


    /// <summary>
    /// 获取活动开启状态
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void IsShowWeekendDouble(Action<bool> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<string, bool>(Mono, ExchangeMethod.IsShowWeekendDouble, null, callback, error);
    }

    /// <summary>
    /// 请求装备替换V2.0
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void EquipmentChangeS(EquipmentChangeS changeS, Action<EquipmentChangeSBack> callback, Action<string> error = null)
    {
        // A separate method from HandleEquipmentChange: it uses its own request and response types
        // and its own exchange method.
        ConvertHelper1.ExchangeData<EquipmentChangeS, EquipmentChangeSBack>(Mono, ExchangeMethod.EquipmentChangeS, changeS, callback, error);

    }

    /// <summary>
    /// 获取强敌池CD
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void HandleGetStrongEnemyCDById(Action<StrongEnemyCDConfig> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<string, StrongEnemyCDConfig> (Mono, ExchangeMethod.StrongEnemyCD, null, callback, error);
    }



    /// <summary>
    /// 请求装备进阶
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void EquipmentEvolve(EquipmentEvolve equiEvolve, Action<EquipmentEvolveBack> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<EquipmentEvolve, EquipmentEvolveBack>(Mono, ExchangeMethod.EquipmentEvolve, equiEvolve, callback, error);
    }

    /// <summary>
    /// 获取充值逻辑是否要重置
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void IsResetChargeIconShow(Action<bool> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<string, bool>(Mono, ExchangeMethod.IsResetChargeIconShow, null, callback, error);
    }

    /// <summary>
    /// 请求购买强敌池CD
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void BuyStrongEnemyCD(Action<RewardConfig> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<string, RewardConfig>(Mono, ExchangeMethod.BuyStrongEnemyCD, null, callback, error);

    }

    /// <summary>
    /// 获取登陆数
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void HandleGetLoginNum(Action<int> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<string, int>(Mono, ExchangeMethod.LoginNum, null, callback, error);

    }

    /// <summary>
    /// 请求领土战报
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void  GetFiefCountyLogConfig(Action<List<FiefCountyLogConfig>> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<string, List<FiefCountyLogConfig>>(Mono, ExchangeMethod.GetFielFightLog, null, callback, error);

    }
    /// <summary>
    /// 请求完成征服南蛮战斗
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void  FinishNanMan( string nanManZhenid, bool iswin, Action<NanManCallBackConfig> callback, Action<string> error = null)
    {
        // A bool concatenates through ToString as "True" or "False", not 1 or 0: id "n1" with
        // iswin true gives "n1,True".
        ConvertHelper1.ExchangeData<string, NanManCallBackConfig>(Mono, ExchangeMethod.FinishNanMan,nanManZhenid+","+iswin, callback, error);

    }

    /// <summary>
    /// 请求角色南蛮征服数据
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetNanManData(Action<NanManCallBackConfig> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<string, NanManCallBackConfig>(Mono, ExchangeMethod.GetNanManData, null, callback, error);
    }

    public static void HandleGetFlashSaleList(Action<List<FlashSale>> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<string, List<FlashSale>>(Mono, ExchangeMethod.GetFlashSaleList, null, callback, error);

    }

    public static void HandleBuyFlashSaleById(string BuyId, Action<RewardConfig> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<string, RewardConfig>(Mono, ExchangeMethod.BuyFlashSaleById, BuyId, callback, error);
    }

    /// <summary>
    /// 发送盗号信息给服务器
    /// </summary>
    /// <param name="userCode"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void CheckDnf(List<CheckDnfConfig> checkdatas, Action<bool> callback, Action<string> error = null)
    {
        // The whole list is sent in one request; callback gets a bool result.
        ConvertHelper1.ExchangeData<List<CheckDnfConfig>, bool>(Mono, ExchangeMethod.CheckDnf, checkdatas, callback, error);
    }

    /// <summary>
    /// 请求碎片回收
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void HandleCallbackCards(string CardID, Action<RewardConfig> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<string, RewardConfig>(Mono, ExchangeMethod.CallbackCards, CardID, callback, error);
    }

    /// <summary>
    /// 请求服务器目前的限制数据，在LimitConfig之后
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetLimitDic(Action<Dictionary<LimitIdEum,int>> callback, Action<string> error = null)
    {
        // The result dictionary is keyed by the LimitIdEum values themselves.
        ConvertHelper1.ExchangeData<string, Dictionary<LimitIdEum, int>>(Mono, ExchangeMethod.GetLimitDic, null, callback, error);
    }

    /// <summary>
    /// 请求玩家社团内数据
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetSociatyMembeInfo(string roleId, Action<SociatyMembeInfo> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<string, SociatyMembeInfo>(Mono, ExchangeMethod.GetSociatyMembeInfo, roleId, callback, error);
    }

    /// <summary>
    /// A separate exchange method from UpdateShopItemList. This one takes no shop type and sends a
    /// null payload.
    /// </summary>
    public static void UpdateShopItemListByTime( Action<ShopItemListConfig> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<string, ShopItemListConfig>(Mono, ExchangeMethod.UpdateShopItemListByTime, null, callback, error);
    }

    public static void GetWishConfig(Action<WishConfig> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<string, WishConfig>(Mono, ExchangeMethod.GetWishConfig, null, callback, error);
    }

    /// <summary>
    /// DayNum is sent as a string, with no numeric conversion on this side.
    /// </summary>
    public static void GetWishReward(string DayNum, Action<RewardConfig> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<string, RewardConfig>(Mono, ExchangeMethod.GetWishReward, DayNum, callback, error);
    }

    public static void BuyFund(Action<bool> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<string, bool>(Mono, ExchangeMethod.BuyFund, null, callback, error);
    }

    public static void GetRoleFund(Action<RoleFundConfig> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<string, RoleFundConfig>(Mono, ExchangeMethod.GetRoleFund, null, callback, error);
    }

    public static void GetFundReward(string ID, Action<RewardConfig> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<string, RewardConfig>(Mono, ExchangeMethod.GetFundReward, ID, callback, error);
    }


    /// <summary>
    /// 开服7天数据
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetStartSevenList(Action<RoleStartSeven> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<string, RoleStartSeven>(Mono, ExchangeMethod.GetStarSevenList, null, callback, error);
    }

    /// <summary>
    /// 开服七天领取奖励
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetStartSevenReward(string startDay, Action<RewardConfig> callback, Action<string> error = null)
    {
        ConvertHelper1.ExchangeData<string, RewardConfig>(Mono, ExchangeMethod.GetStarSevenReward, startDay, callback, error);

    }
}
