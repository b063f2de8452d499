/*
 * A buff that gives its holder 20 dodge per stack and sets Strength. It answers each dodge, and
 * each hit of 1 or more damage from a non-ally while the holder is alive, by having the holder use
 * a free, PlusHit temporary S_Ruby_4 on the attacker. The hasuse flag is cleared in Init. The
 * first response is a forced action queued through DelayInput. Every later one fires the skill's
 * particle straight at the attacker, with Counting set to 0.
 */
using System;
using System.Runtime;
using UnityEngine;
namespace Ruby
{
    public class B_Ruby_7_S : Buff, IP_Hit, IP_Dodge
    {
        public override void Init()
        {
            // Dodge scales with stacks, so 3 stacks give 60. It is recomputed in FixedUpdate so it
            // follows changes to the stack count.
            PlusStat.dod = 20* StackNum;
            PlusStat.Strength = true;
            base.Init();
            hasuse = false;

        }
        public override void FixedUpdate()
        {
            PlusStat.dod = 20* StackNum;
            PlusStat.Strength = true;
            base.FixedUpdate();

        }
        bool hasuse;
        public void Dodge(BattleChar Char, SkillParticle SP)
        {


            try
            {
                Skill masterskill = Skill.TempSkill("S_Ruby_4", BChar, BChar.MyTeam);
                masterskill.PlusHit = true;
                masterskill.FreeUse = true;
                if (!hasuse)
                {
                    hasuse = true;
                    BattleSystem.DelayInput(BattleSystem.instance.ForceAction(masterskill, SP.UseStatus));
                }
                else
                {
                    masterskill.Counting = 0;
                    BChar.ParticleOut(masterskill, SP.UseStatus);
                }

                
            }
            catch
            {


            }
        }

        public void Hit(SkillParticle SP, int Dmg, bool Cri)
        {
            if (Dmg >= 1 && !SP.UseStatus.Info.Ally && !BChar.IsDead)
            {
                try
                {
                    Skill masterskill = Skill.TempSkill("S_Ruby_4", BChar, BChar.MyTeam);
                    masterskill.PlusHit = true;
                    masterskill.FreeUse = true;
                    if (!hasuse)
                    {
                        hasuse = true;
                        BattleSystem.DelayInput(BattleSystem.instance.ForceAction(masterskill, SP.UseStatus));
                    }
                    else
                    {
                        masterskill.Counting = 0;
                        BChar.ParticleOut(masterskill, SP.UseStatus);
                    }



                }
                catch
                {


                }
            }
        }
    }
}
