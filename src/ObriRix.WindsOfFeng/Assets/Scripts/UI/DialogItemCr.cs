/*
 * Fills one speaker slot of the battle dialog. Refresh stores a dialog entry, shows the slot and
 * writes the speaker name and message labels, then ShowModelView picks the portrait. The name "主角"
 * gets a fixed texture from Resources. Any other speaker is matched by Cardid against the enemy
 * heroes already in the battle setup, and that hero's Spine skeleton data is reused. When no
 * loaded enemy matches, the hero resource is fetched through ResManager and applied in its
 * callback.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class DialogItemCr : MonoBehaviour
{
    public UILabel DesName;
    public UILabel DesMs;
    public SkeletonAnimation SkeletonAnimation;
    public DialogConfig Config;
    public UITexture ManTexture;
    public void Refresh(DialogConfig info)
    {
        
        Config = info;
        gameObject.SetActive(true);
        DesName.text = info.Name;
        DesMs.text = info.Message;
        ShowModelView();

    }
    void ShowModelView()
    {
        // Both visuals are hidden first so only the one chosen below ends up visible, even if the
        // previous entry showed the other.
        ManTexture.gameObject.SetActive(false);
        SkeletonAnimation.gameObject.SetActive(false);
        if (this.Config.Name=="主角")
        {
            ManTexture.mainTexture = Resources.Load("ShowCard/player_male") as Texture;

            ManTexture.gameObject.SetActive(true);
            return;
        }
        List<HeroManager> allEnemyHeros = GameManager.Instace.GameSetup.AllEnemyHeros;

        HeroManager heroInfo = allEnemyHeros.FirstOrDefault(p => p.RoleData.HeroId == Config.Cardid);

        if (heroInfo != null && heroInfo.MySkeletonAnimation != null)
        {
            SkeletonAnimation.skeletonDataAsset = heroInfo.MySkeletonAnimation.skeletonDataAsset;
            // Reset rebuilds the skeleton from the newly assigned data asset, and
            // SetSlotsToSetupPose restores the default attachments before the object is shown.
            SkeletonAnimation.Reset();
            SkeletonAnimation.skeleton.SetSlotsToSetupPose();
            SkeletonAnimation.gameObject.SetActive(true);
        }
        else
        {


            ResManager.Instance.getHeorRes(Config.Cardid, (ResLoader result) =>
           {
               if (result.gameObj != null)
               {
                   HeroManager heroMana = result.gameObj.GetComponent<HeroManager>();
                   if (heroMana!=null)
                   {
                       SkeletonAnimation sketAni = heroMana.MySkeletonAnimation;
                       if (sketAni!=null)
                       {
                           SkeletonAnimation.skeletonDataAsset = sketAni.skeletonDataAsset;
                           SkeletonAnimation.Reset();
                           SkeletonAnimation.skeleton.SetSlotsToSetupPose();
                           SkeletonAnimation.gameObject.SetActive(true);
                          

                           ManTexture.gameObject.SetActive(false);
                       }

                   }
               }


           });
            
        }

    }

}
