/*
 * Two skill enforcements for damaging skills of at least 2 AP. SkillEn_Ruby_0 makes the skill
 * tracking, and on use it gives the user a B_Ruby_2 stack and calls the ally team's Draw.
 * SkillEn_Ruby_1 lowers AP by 1. After a damaging use it checks each non-boss enemy target 0.2
 * seconds apart and kills those whose HP is from 1 up to Misc.PerToNum of max HP and 25, adding
 * B_Ruby_2 per kill.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using GameDataEditor;

namespace Ruby
{
    public class SkillEn_Ruby_0 : Skill_Extended
    {
        public override bool CanSkillEnforce(Skill MainSkill)
        {
            // Enforcement requires a damaging skill with AP 2 or more, plus whatever
            // base.CanSkillEnforce requires.
            return MainSkill.IsDamage && MainSkill.AP >= 2 && base.CanSkillEnforce(MainSkill);
        }
        public override void Init()
        {
            base.Init();
            Traking = true;
        }
        public override void SkillUseSingle(Skill SkillD, List<BattleChar> Targets)
        {
            base.SkillUseSingle(SkillD, Targets);
            BChar.BuffAdd("B_Ruby_2", BChar, false, 0, false);
            BattleSystem.instance.AllyTeam.Draw();
        }
    }
    public class SkillEn_Ruby_1 : Skill_Extended
    {

        public override void Init()
        {
            base.Init();
            APChange = -1;
            OnePassive = true;
        }
        public override bool CanSkillEnforce(Skill MainSkill)
        {
            return MainSkill.IsDamage && MainSkill.AP >= 2 && base.CanSkillEnforce(MainSkill);
        }
        public override void SkillUseSingle(Skill SkillD, List<BattleChar> Targets)
        {
            base.SkillUseSingle(SkillD, Targets);
            Debug.Log("kill?");
            if (MySkill.IsDamage)
            {
                List<BattleChar> NonBossTargets = new List<BattleChar>();
                // Boss and non-enemy targets are dropped before the queued execution check.
                foreach (BattleChar Char in Targets)
                {
                    if (Char is BattleEnemy)
                    {
                        if (!(Char as BattleEnemy).Boss)
                        {
                            NonBossTargets.Add(Char);
                        }
                    }
                }
                Debug.Log("kill");
                BattleSystem.DelayInput(AfterAttack(NonBossTargets));
            }
        }

        public IEnumerator AfterAttack(List<BattleChar> Targets)
        {
            foreach (BattleChar Target in Targets)
            {
                yield return new WaitForSecondsRealtime(0.2f);
                try
                {
                    // This is the same threshold argument of 25 that P_Ruby uses from level 6, and
                    // an exception on one target doesn't stop the rest.
                    if (Target.HP <= Misc.PerToNum(Target.GetStat.maxhp, 25) && Target.HP >= 1)
                    {
                        Target.Dead(false);
                        BChar.BuffAdd("B_Ruby_2", BChar, false, 0, false);
                    }
                }
                catch
                {

                }


            }
            yield break;
        }
    }

}
