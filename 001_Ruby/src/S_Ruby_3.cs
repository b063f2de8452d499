/*
 * Skill extension that puts B_Ruby_2_T on each surviving target when an enemy cast reached 0 cast
 * speed during its counting; S_Ruby_2 reads that buff for its damage bonus. B_Ruby_3 is a stacking
 * debuff that lowers hit and dodge and marks the holder Weak.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameDataEditor;

namespace Ruby
{
    public class S_Ruby_3 : Skill_Extended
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
            base.SkillUseSingle(SkillD, Targets);
            if (count0)
            {
                // Targets that died from the skill are skipped.
                foreach (BattleChar Target in Targets)
                {
                    if (!Target.IsDead)
                    {
                        Target.BuffAdd("B_Ruby_2_T", BChar, false, 120, false);
                    }
                }
            }
        }
    }
    public class B_Ruby_3 : Buff
    {

        public override void Init()
        {
            // The penalty is 15 per stack, so 2 stacks give -30 hit and -30 dodge, and it is
            // recomputed each frame to follow stack changes.
            PlusStat.hit = -15 * StackNum;
            PlusStat.dod = -15 * StackNum;
            PlusStat.Weak = true;
            base.Init();
        }
        public override void FixedUpdate()
        {
            PlusStat.hit = -15 * StackNum;
            PlusStat.dod = -15 * StackNum;
            PlusStat.Weak = true;
            base.FixedUpdate();
        }
    }
}
