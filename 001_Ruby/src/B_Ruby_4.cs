/*
 * A buff that lowers its holder's hit and dodge by 15 each, writing the values again every frame.
 * It removes itself when the holder uses a damaging skill or is hit by a skill from the other
 * side.
 */
using System.Runtime;
using UnityEngine;
namespace Ruby
{
    public class B_Ruby_4 : Buff, IP_SkillUse_User_After , IP_Hit
    {
        public override void Init()
        {
            base.Init();
            PlusStat.hit = -15;
            PlusStat.dod = -15;
        }
        public override void FixedUpdate()
        {
            PlusStat.hit = -15;
            PlusStat.dod = -15;
            base.FixedUpdate();

        }
        public void SkillUseAfter(Skill SkillD)
        {
            if (SkillD.IsDamage)
            {
                SelfDestroy();
            }
        }

        public void Hit(SkillParticle SP, int Dmg, bool Cri)
        {
            // Hits from the holder's own side leave the buff in place.
            if(SP.UseStatus.Info.Ally != BChar.Info.Ally)
            {
                SelfDestroy();
            }
        }
    }
}
