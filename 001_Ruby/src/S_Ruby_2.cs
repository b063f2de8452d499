/*
 * Skill extension that raises its damage by 10 percent per B_Ruby_2_T stack on the target. When an
 * enemy cast sat at 0 cast speed while the skill was counting, it also queues a follow-up
 * S_Ruby_2_0 shot 0.2 seconds after use.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using GameDataEditor;

namespace Ruby
{
    public class S_Ruby_2 : Skill_Extended, IP_DamageChange
    {
        bool count0 = false;
        public override void Init()
        {
            base.Init();
            CountingExtedned = true;
            count0 = false;
        }
        public override void HandInit()
        {
            base.HandInit();
            count0 = false;
        }
        public override void FixedUpdate()
        {
            base.FixedUpdate();
            // count0 is set while the skill is counting and cleared in Init and HandInit.
            if (MySkill.IsNowCounting)
            {
                foreach (BattleChar Char in BattleSystem.instance.EnemyTeam.AliveChars)
                {
                    foreach (CastingSkill skill in (Char as BattleEnemy).SkillQueue)
                    {
                        if (skill.CastSpeed == 0)
                        {

                            count0 = true;
                        }
                    }

                }
            }
        }
        public override void SkillUseSingleAfter(Skill SkillD, List<BattleChar> Targets)
        {
            base.SkillUseSingleAfter(SkillD, Targets);
            if (count0)
            {
                BattleSystem.DelayInput(Plushit(Targets));
            }
        }
        
        public int DamageChange(Skill SkillD, BattleChar Target, int Damage, ref bool Cri, bool View)
        {
            OnePassive = true;
            Buff Check =Target.BuffReturn("B_Ruby_2_T");
            if (Check != null)
            {
                // The bonus is Damage × 0.1 × stacks, truncated: 100 damage with 2 stacks becomes
                // 120, and 15 damage with 1 stack gains 1.5, truncated to 1, giving 16.
                Damage += (int)(Damage * 0.1f * Check.StackNum);
            }
            return Damage;
        }
        public IEnumerator Plushit(List<BattleChar> Targets)
        {
            yield return new WaitForSecondsRealtime(0.2f);
            try
            {
                Skill PlusSkill = Skill.TempSkill("S_Ruby_2_0", BChar, BChar.MyTeam);
                // The follow-up goes to the first target if it is alive, otherwise to a random
                // living enemy, and is skipped when no enemy is alive.
                if (!Targets[0].IsDead)
                {
                    BChar.ParticleOut(PlusSkill, Targets[0]);
                    
                }
                else
                {
                    if (BattleSystem.instance.EnemyTeam.AliveChars.Count != 0)
                    {
                        BChar.ParticleOut(PlusSkill, BattleSystem.instance.EnemyTeam.AliveChars.Random());
                    }
                }
            }
            catch
            {

            }

        }
        
    }
}
