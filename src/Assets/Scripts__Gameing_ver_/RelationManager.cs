/*
 * Applies team-relation bonuses to a hero's RoleData. GetRelationUp reads the hero's name and, if
 * Setup listed it, dispatches to a per-hero method. Each per-hero method passes the owner and a
 * set of related names to SelectTool.ExistHeros, then hands the returned count to IntensifySkill,
 * which raises an entry of SkillDataBiSha, or to IntensifyProperty, which raises a named stat.
 * Both scale that count by an entry of the owner's own LianXieData, so the size of a bonus comes
 * from that data rather than from this class. Setup must run before GetRelationUp.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Linq;
using UnityEngine.UI;
//不知是否正确的写法,
//因为写英雄自身也有关系百分比的加成要写再每个英雄的脚本文件中,这样该脚本就太长了.
public class RelationManager : MonoBehaviour {
	/// <summary>
	/// Supplies ExistHeros, whose returned number becomes the multiplier in every bonus; it must be
	/// assigned before any per-hero method runs.
	/// </summary>
	public SelectTool SelectTool;
	/// <summary>
	/// Stays null until Setup runs, so calling GetRelationUp before Setup would throw on Contains.
	/// </summary>
	private List<string> relationList;
	/// <summary>
	/// Rebuilds the name list each time it is called; only these names pass the filter in
	/// GetRelationUp.
	/// </summary>
	public void Setup(){
		relationList=new List<string>{"刘备","诸葛亮","关羽","赵云","张飞","马超","黄忠","黄月英","庞统",
			"刘禅","张苞","关兴","周仓","关平","孙坚","孙权","孙策","孙尚香","周瑜","小乔","大乔","陆逊","吕蒙",
			"鲁肃","步练师","诸葛瑾","曹操","曹丕","郭嘉","司马懿","张辽","于禁","徐晃","张颌","乐进","甄姬",
			"荀彧","贾诩","荀攸","许褚","典韦","夏侯惇","夏侯渊","吕布","董卓","貂蝉","陈宫","项羽","韩信","刘邦",
			"虞姬","袁绍","颜良","文丑","张角","张宝","张梁","孟获","祝融夫人"};
	}
	/// <summary>
	/// Changes the owner's RoleData in place and returns the same GameObject. Nothing here guards
	/// against repeat calls, so calling it twice stacks the bonuses again, and percentage bonuses
	/// then grow from the already raised values.
	/// </summary>
	public GameObject GetRelationUp(GameObject owner) {
		string name=owner.GetComponent<RoleData> ().Name;
		// A name missing from relationList returns the owner untouched, before the switch is
		// reached.
		if(!relationList.Contains(name))return owner;

		// The case labels must match RoleData.Name exactly, including the Chinese characters, or
		// the hero falls through to default.
		switch (name) {
		case "刘备":
			LiuBei(owner);break;
		case "诸葛亮":
			ZhuGeLiang(owner);break;
		case "关羽":
			GuanYu(owner);break;
		case "赵云":
			ZhaoYun(owner);break;
		case "张飞":
			ZhangFei(owner);break;
		case "马超":
			MaChao(owner);break;
		case "黄忠":
			HuangZhong(owner);break;
		case "黄月英":
			HuangYueYing(owner);break;
		case "庞统":
			PangTong(owner);break;
		case "姜维":
			JiangWei(owner);break;
		case "刘禅":
			LiuShan(owner);break;
		case "张苞":
			ZhangBao(owner);break;
		case "关兴":
			GuanXing(owner);break;
		case "关平":
			GuanPing(owner);break;
		case "周仓":
			ZhouCang(owner);break;
		case "孙坚":
			SunJian(owner);break;
		case "孙权":
			SunQuan(owner);break;
		case "孙策":
			SunCe(owner);break;
		case "孙尚香":
			SunShangXiang(owner);break;
		case "周瑜":
			ZhouYu(owner);break;
		case "小乔":
			XiaoQiao(owner);break;
		case "大乔":
			DaQiao(owner);break;
		case "陆逊":
			LuXun(owner);break;
		case "吕蒙":
			LvMeng(owner);break;
		case "鲁肃":
			LuSu(owner);break;
		case "步练师":
			BuLianShi(owner);break;
		case "诸葛瑾":
			ZhuGeJin(owner);break;
		case "曹操":
			CaoCao(owner);break;
		case "曹丕":
			CaoPi(owner);break;
		case "郭嘉":
			GuoJia(owner);break;
		case "司马懿":
			SiMaYi(owner);break;
		case "张辽":
			ZhangLiao(owner);break;
		case "于禁":
			YuJin(owner);break;
		case "徐晃":
			XuHuang(owner);break;
		case "张颌":
			ZhangHe(owner);break;
		case "乐进":
			LeJin(owner);break;
		case "甄姬":
			ZhenJi(owner);break;
		case "荀彧":
			XunYu(owner);break;
		case "贾诩":
			JiaXu(owner);break;
		case "荀攸":
			XunYou(owner);break;
		case "夏侯惇":
			XiaHouDun(owner);break;
		case "夏侯渊":
			XiaHouYuan(owner);break;
		case "许褚":
			XuChu(owner);break;
		case "典韦":
			DianWei(owner);break;
		case "吕布":
			LvBu(owner);break;
		case "貂蝉":
			DiaoChan(owner);break;
		case "项羽":
			XiangYu(owner);break;
		case "韩信":
			HanXin(owner);break;
		case "刘邦":
			LiuBang(owner);break;
		case "虞姬":
			YuJi(owner);break;
		case "袁绍":
			YuanShao(owner);break;
		case "颜良":
			YanLiang(owner);break;
		case "文丑":
			WenChou(owner);break;
		case "张角":
			ZhangJiao(owner);break;
		case "张宝":
			ZhangBao1(owner);break;
		case "张梁":
			ZhangLiang(owner);break;
		case "孟获":
			MengHuo(owner);break;
		case "祝融夫人":
			ZhuRongFuRen(owner);break;
		case "董卓":
			DongZhuo(owner);break;
		case "陈宫":
			ChenGong(owner);break;
		// Reached only when a name is in relationList but has no case here; it logs a message and
		// leaves the stats unchanged.
		default:
			print ("关系设置出错");
			break;
		}
		return owner;
	}
	/// <summary>
	/// 1.获得该子的队友们
	/// </summary>
	/// <returns>队友列表.</returns>
	/// <param name="owner">Owner.</param>
	IEnumerable<HeroManager> GetMyTeam(GameObject owner)
	{
		// Fetches the hero list from the owner's Team.
		IEnumerable<HeroManager> myTeam = owner.GetComponent<RoleData> ().Team.MyHeros;
		return myTeam;
	}
	/// <summary>
	/// 2.加强必杀ID的一个百分比
	/// </summary>
	/// <param name="owner">Owner.</param>
	/// <param name="num">num:某队友数.</param>
	/// <param name="skillindex">技能索引:决定加强几级.</param>
	/// <param name="lianxieindex">这个队友对该技能的加成.</param>
	void IntensifySkill(GameObject owner,int num,int skillindex,int lianxieindex){
		// The list is modified in place, so the change lands on whatever list RoleData holds and
		// is not a copy.
		List<int> skilllist = owner.GetComponent<RoleData> ().SkillDataBiSha;//待加成的数值:技能必杀
		List<int> lianxielist = owner.GetComponent<RoleData> ().LianXieData;//每个队友对该英雄技能的影响:存于LianXieData列表中,如加成3%=乘0.03，减成3%=-0.03
		// Adds a flat amount to one skill entry, all in int arithmetic. Example: skill value 10,
		// num 2, LianXieData[0] 3 gives 10 + 2*3 = 16. If num is 0 the entry stays the same;
		// skillindex and lianxieindex must be valid indexes or the list throws.
		skilllist [skillindex] = skilllist [skillindex] + num * lianxielist [lianxieindex];
	}
	/// <summary>
	/// 3.加强属性
	/// </summary>
	/// <param name="owner">Owner.</param>
	/// <param name="num">Number.</param>
	/// <param name="pro">Property:攻击力属性/生命上限属性/闪避率属性/暴击率属性/攻击速度属性/OX属性.</param>
	/// <param name="LianXieindex">索引:通过它,取得加成值,属于所有属性的加成.</param>
	void IntensifyProperty(GameObject owner,int num,string pro,int LianXieindex){
		// The pro string selects the stat. A string that matches no case changes nothing and gives
		// no warning.
		RoleData data = owner.GetComponent<RoleData> ();
		switch (pro) {
		case "攻击力":
			// A percentage of the current ATK. Example: ATK 200, num 2, LianXieData 5 gives 200 +
			// 200*2*5/100 = 220. Because it is based on the current value, earlier bonuses raise
			// later ones.
			data.ATK =data.ATK +data.ATK * num * data.LianXieData[LianXieindex]/100f;break;
		case "生命上限":
			// Also a percentage of the current HpMax, but divided by the integer 100 rather than
			// 100f, so the result depends on HpMax's own type.
			data.HpMax =data.HpMax + data.HpMax *num*data.LianXieData[LianXieindex]/100;break;
		case "闪避率":
			// From here down, each bonus is a flat addition of num times the LianXieData entry and
			// does not depend on the stat's current value.
			data.Dodge =data.Dodge + num*data.LianXieData[LianXieindex];break;
		case "暴击率":
			data.Critical =data.Critical+ num*data.LianXieData[LianXieindex];break;
		case "暴击伤害":
			data.CriticalAdd = data.CriticalAdd + num*data.LianXieData[LianXieindex];break;
		// Attack speed is accepted as a key but changes nothing.
		case "攻击速度":
			break;
		case "吸血效果":
			data._aXiXue = data._aXiXue + num*data.LianXieData[LianXieindex]; break;
		case "延长火效果":
			data.FireAddTime =data.FireAddTime +num*data.LianXieData[LianXieindex];break;
		case "延长冰效果":
			data.IceAddTime = data.IceAddTime + num*data.LianXieData[LianXieindex];break;	
		}
	}
	//	[代码对应,备忘!!!]2个属性:队友对该英雄的影响,该英雄自身皮肤的加成
	//蜀国
	//1.刘备
	void LiuBei(GameObject owner){
		// Every caller in this class passes LianXie index 0, so all relation bonuses share the
		// first LianXieData entry; only the target stat or skill index differs.
		int num = SelectTool.ExistHeros (owner,"关羽","张飞","孙尚香");
		IntensifySkill (owner,num,0,0);
	}
	//2.诸葛亮
	void ZhuGeLiang(GameObject owner){ }
	//3.关羽
	void GuanYu(GameObject owner){
		// The five heroes from 关羽 to 黄忠 each list the other four, so each member's bonus is scaled
		// by the same ExistHeros call pattern over its partners.
		int num = SelectTool.ExistHeros (owner,"张飞","黄忠","马超","赵云");
		IntensifyProperty (owner,num,"攻击力",0);
	}
	//4.赵云
	void ZhaoYun(GameObject owner){
		int num = SelectTool.ExistHeros (owner,"张飞","黄忠","马超","关羽");
		IntensifyProperty (owner,num,"攻击力",0);
	}
	//5.张飞
	void ZhangFei(GameObject owner){
		int num = SelectTool.ExistHeros (owner,"赵云","黄忠","马超","关羽");
		IntensifyProperty (owner,num,"攻击力",0);
	}
	//6.马超
	void MaChao(GameObject owner){
		int num = SelectTool.ExistHeros (owner,"赵云","黄忠","张飞","关羽");
		IntensifyProperty (owner,num,"攻击力",0);
	}
	//7.黄忠
	void HuangZhong(GameObject owner){
		int num = SelectTool.ExistHeros (owner,"赵云","张飞","马超","关羽");
		IntensifyProperty (owner,num,"攻击力",0);
	}
	//8.黄月英
	void HuangYueYing(GameObject owner){

	}
	//9.庞统
	void PangTong(GameObject owner){
		
	}
	//10.姜维
	void JiangWei(GameObject owner){

	}
	//11.刘禅
	void LiuShan(GameObject owner){
		
	}
	//12.张苞
	void ZhangBao(GameObject owner){

	}
	//13.关兴
	void GuanXing(GameObject owner){
		int num = SelectTool.ExistHeros (owner,"关羽","关平","周仓");
		IntensifyProperty (owner,num,"攻击力",0);
	}
	//14.关平
	void GuanPing(GameObject owner){
		int num = SelectTool.ExistHeros (owner,"关羽","周仓","关兴");
		IntensifyProperty (owner,num,"攻击力",0);
	}
	//15.周仓
	void ZhouCang(GameObject owner){
		int num = SelectTool.ExistHeros (owner,"关羽","关平","关兴");
		IntensifyProperty (owner,num,"攻击力",0);
	}
	//吴国
	//16.孙坚
	void SunJian(GameObject owner){
		int num = SelectTool.ExistHeros (owner,"孙策","孙权","孙尚香");
		// Skill index 0 is the first SkillDataBiSha entry; other methods such as 大乔's use index 1.
		IntensifySkill (owner,num,0,0);
	}
	//17.孙权
	void SunQuan(GameObject owner){
		int num = SelectTool.ExistHeros (owner,"孙策","孙坚","孙尚香");
		IntensifySkill (owner,num,0,0);
	}
	//18.孙策
	void SunCe(GameObject owner){
		int num = SelectTool.ExistHeros (owner,"孙坚","孙权","孙尚香");
		IntensifyProperty (owner,num,"攻击力",0);
	}
	//19.孙尚香
	void SunShangXiang(GameObject owner){
	}
	//20.周瑜
	void ZhouYu(GameObject owner){

	}
	//21.小乔
	void XiaoQiao(GameObject owner){

	}
	//22.大乔
	void DaQiao(GameObject owner){
		int num = SelectTool.ExistHeros (owner,"孙策","小乔");
		// Raises the second skill entry, so SkillDataBiSha must hold at least two items for this
		// hero.
		IntensifySkill (owner,num,1,0);
	}
	//23.陆逊
	void LuXun(GameObject owner){
		int num = SelectTool.ExistHeros (owner,"周瑜","鲁肃","吕蒙");
		// Adds flat seconds-style units to FireAddTime, not a percentage; 陆逊, 吕蒙 and 鲁肃 each name
		// the other two plus 周瑜.
		IntensifyProperty (owner,num,"延长火效果",0);
	}
	//24.吕蒙
	void LvMeng(GameObject owner){
		int num = SelectTool.ExistHeros (owner,"周瑜","鲁肃","陆逊");
		IntensifyProperty (owner,num,"延长火效果",0);
	}
	//25.鲁肃
	void LuSu(GameObject owner){
		int num = SelectTool.ExistHeros (owner,"周瑜","陆逊","吕蒙");
		IntensifyProperty (owner,num,"延长火效果",0);
	}
	//26.步练师
	void BuLianShi(GameObject owner){

	}
	//27.诸葛瑾
	void ZhuGeJin(GameObject owner){

	}
	//魏国
	//28.曹操
	void CaoCao(GameObject owner){

	}
	//29.曹丕
	void CaoPi(GameObject owner){

	}
	//30.郭嘉
	void GuoJia(GameObject owner){
		int num = SelectTool.ExistHeros (owner,"司马懿","荀彧","贾诩","荀攸");
		// The same ice extension is used by 贾诩, with partner lists that differ only in which name
		// is the owner.
		IntensifyProperty (owner,num,"延长冰效果",0);
	}
	//31.司马懿
	void SiMaYi(GameObject owner){

	}
	//32.张辽
	void ZhangLiao(GameObject owner){
		int num = SelectTool.ExistHeros (owner,"于禁","徐晃","张颌","乐进");
		IntensifyProperty (owner,num,"攻击力",0);
	}
	//33.于禁
	void YuJin(GameObject owner){
		int num = SelectTool.ExistHeros (owner,"张辽","徐晃","张颌","乐进");
		IntensifyProperty (owner,num,"攻击力",0);
	}
	//34.徐晃
	void XuHuang(GameObject owner){
		int num = SelectTool.ExistHeros (owner,"张辽","于禁","张颌","乐进");
		IntensifyProperty (owner,num,"攻击力",0);
	}
	//35.张颌
	void ZhangHe(GameObject owner){
		int num = SelectTool.ExistHeros (owner,"张辽","于禁","徐晃","乐进");
		IntensifyProperty (owner,num,"攻击力",0);
	}
	//36.乐进
	void LeJin(GameObject owner){
		int num = SelectTool.ExistHeros (owner,"张辽","于禁","徐晃","张颌");
		IntensifyProperty (owner,num,"攻击力",0);
	}
	//37.甄姬
	void ZhenJi(GameObject owner){
	}
	//38.荀彧
	void XunYu(GameObject owner){
		int num = SelectTool.ExistHeros (owner,"司马懿","郭嘉","贾诩","荀攸");
		// One count feeds two calls, so both the first and second skill entries rise by num times
		// the same LianXieData value.
		IntensifySkill (owner,num,0,0);
		IntensifySkill (owner,num,1,0);
	}
	//39.贾诩
	void JiaXu(GameObject owner){
		int num = SelectTool.ExistHeros (owner,"司马懿","荀彧","郭嘉","荀攸");
		IntensifyProperty (owner,num,"延长冰效果",0);
	}
	//40.荀攸
	void XunYou(GameObject owner){
		int num = SelectTool.ExistHeros (owner,"司马懿","荀彧","郭嘉","贾诩");
		IntensifySkill (owner,num,1,0);
	}
	//41.夏侯渊
	void XiaHouYuan(GameObject owner){

	}
	//42.夏侯惇
	void XiaHouDun(GameObject owner){

	}
	//43.许褚
	void XuChu(GameObject owner){

	}
	//44.典韦
	void DianWei(GameObject owner){

	}
	//三国其他
	//45.吕布
	void LvBu(GameObject owner){

	}
	//46.貂蝉
	void DiaoChan(GameObject owner){

	}
	//楚汉
	//47.项羽
	void XiangYu(GameObject owner){
		
	}
	//48.韩信
	void HanXin(GameObject owner){
		int num = SelectTool.ExistHeros (owner,"项羽","刘邦","虞姬");
		// Uses skill index 1, while 虞姬 below raises both index 0 and 1 from the same partners.
		IntensifySkill (owner,num,1,0);
	}
	//49.刘邦
	void LiuBang(GameObject owner){
		int num = SelectTool.ExistHeros (owner,"项羽","韩信","虞姬");
		IntensifyProperty (owner,num,"攻击力",0);
	}
	//50.虞姬
	void YuJi(GameObject owner){
		int num = SelectTool.ExistHeros (owner,"项羽","韩信","刘邦");
		IntensifySkill (owner,num,0,0);
		IntensifySkill (owner,num,1,0);
	}
	//51.袁绍
	void YuanShao(GameObject owner){
		// 袁绍, 颜良 and 文丑 each name the other two, and each raises skill index 0.
		int num = SelectTool.ExistHeros (owner,"颜良","文丑");
		IntensifySkill (owner,num,0,0);
	}
	//52.颜良
	void YanLiang(GameObject owner){
		int num = SelectTool.ExistHeros (owner,"文丑","袁绍");
		IntensifySkill (owner,num,0,0);
	}
	//53.文丑
	void WenChou(GameObject owner){
		int num = SelectTool.ExistHeros (owner,"颜良","袁绍");
		IntensifySkill (owner,num,0,0);
	}
	//54.张角
	void ZhangJiao(GameObject owner){
		// The 张 trio each name the other two and each raises skill index 1; 张宝 goes through
		// ZhangBao1 because ZhangBao is taken by another hero.
		int num = SelectTool.ExistHeros (owner,"张宝","张梁");
		IntensifySkill (owner,num,1,0);
	}
	//55.张宝
	void ZhangBao1(GameObject owner){
		int num = SelectTool.ExistHeros (owner,"张梁","张角");
		IntensifySkill (owner,num,1,0);
	}
	//56.张梁
	void ZhangLiang(GameObject owner){
		int num = SelectTool.ExistHeros (owner,"张宝","张角");
		IntensifySkill (owner,num,1,0);
	}
	//57.孟获
	void MengHuo(GameObject owner){

	}
	//58.祝融夫人
	void ZhuRongFuRen(GameObject owner){

	}
	/// <summary>
	/// 董卓 gains the percentage attack bonus scaled by the count for 貂蝉 and 吕布, although neither of
	/// their own methods gives anything back.
	/// </summary>
	void DongZhuo(GameObject owner){
		int num = SelectTool.ExistHeros (owner,"貂蝉","吕布");
		IntensifyProperty (owner,num,"攻击力",0);
	}
	void ChenGong(GameObject owner){
		
	}
}
