/*
 * A buff that raises its holder's AggroPer by 34. When the holder dodges a skill, or takes damage
 * from a non-ally, it puts B_Ruby_2_T on the attacker, with 120 as the last argument.
 */
using System;
using System.Runtime;
using UnityEngine;
namespace Ruby
{
    public class B_Ruby_5_S : Buff ,IP_Hit,IP_Dodge
    {
        public override void Init()
        {
            PlusStat.AggroPer = 34;
            base.Init();
            
        }
        public override void FixedUpdate()
        {
            PlusStat.AggroPer = 34;
            base.FixedUpdate();
            
        }
        public void Dodge(BattleChar Char, SkillParticle SP)
        {
            
            SP.UseStatus.BuffAdd("B_Ruby_2_T", BChar, false, 120);
        }

        public void Hit(SkillParticle SP, int Dmg, bool Cri)
        {
            // Hits of 0 damage, hits from allies and hits that land after the holder has died add
            // nothing. Dodges have no such check.
            if (Dmg >= 1 &&!SP.UseStatus.Info.Ally&&!BChar.IsDead) {
                try
                {
                    // If adding the buff throws, the exception is caught and ignored.
                    SP.UseStatus.BuffAdd("B_Ruby_2_T",BChar, false, 120);
                }
                catch
                {

                    
                }
            }
        }
    }
}
