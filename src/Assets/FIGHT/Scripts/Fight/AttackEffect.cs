/*
 * A pooled hit effect that plays its "go" Spine animation once and returns itself to a pool after
 * a fixed 0.6 s. Fighter effects go back to "Hurt1" and Archer to "Hurt2"; Wizard and Skill both
 * go to "Hurt3". The return is scheduled with Invoke by method name, and the target argument is
 * not read.
 */
using UnityEngine;

namespace Assets.FIGHT.Scripts.Fight
{
    public class AttackEffect : MonoBehaviour
    {
        public SkeletonAnimation SkeletonAnimation;
        public GameObject GameObject;
        public Transform Transform;

        private void Awake()
        {
            SkeletonAnimation = GetComponent<SkeletonAnimation>();
            Transform = transform;
            GameObject = gameObject;
        }

        public void GoEffect_Fighter(HeroManager target)
        {
            SkeletonAnimation.state.SetAnimation(0, "go", false);
            // Invoke finds the method by its string name, so renaming the finish method stops the
            // effect from returning to its pool.
            Invoke("FinshiEffect_Fighter", 0.6f);
        }

        public void GoEffect_Archer(HeroManager target)
        {
            SkeletonAnimation.state.SetAnimation(0, "go", false);
            Invoke("FinshiEffect_Archer", 0.6f);
        }

        public void GoEffect_Wizard(HeroManager target)
        {
            SkeletonAnimation.state.SetAnimation(0, "go", false);
            Invoke("FinshiEffect_Wizard", 0.6f);
        }


        public void GoEffect_Skill(HeroManager target)
        {
            SkeletonAnimation.state.SetAnimation(0, "go", false);
            Invoke("FinshiEffect_Skill", 0.6f);
        }

        void FinshiEffect_Fighter()
        {
            Breed.Instance().Get("Hurt1").Unspawn(GameObject);
        }

        void FinshiEffect_Archer()
        {
            Breed.Instance().Get("Hurt2").Unspawn(GameObject);
        }

        void FinshiEffect_Wizard()
        {
            Breed.Instance().Get("Hurt3").Unspawn(GameObject);
        }

        void FinshiEffect_Skill()
        {
            // Skill effects are unspawned into "Hurt3", the same pool as Wizard.
            Breed.Instance().Get("Hurt3").Unspawn(GameObject);
        }
    }
}
