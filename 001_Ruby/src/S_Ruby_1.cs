/*
 * Skill extension with a count0 flag that records whether any living enemy had a queued cast at 0
 * cast speed while the skill was counting. Each hit puts a temporary S_Ruby_0 into the hand, and
 * when the flag is set it also gives the target B_Common_Rest.
 */
using System;
using UnityEngine;
using GameDataEditor;

namespace Ruby
{
    public class S_Ruby_1 : Skill_Extended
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
            // The flag is reset whenever the card returns to hand, so a flag from an earlier
            // counting doesn't carry over.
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
        public override void AttackEffectSingle(BattleChar hit, SkillParticle SP, int DMG, int Heal)
        {
            Skill Skill1 = Skill.TempSkill("S_Ruby_0", BChar, BChar.MyTeam);
            Skill1.isExcept = true;
            BattleSystem.instance.AllyTeam.Add(Skill1);
            // This runs per hit, so a multi-hit skill adds one S_Ruby_0 per hit.
            if (count0)
            {
                hit.BuffAdd(GDEItemKeys.Buff_B_Common_Rest, BChar, false, 70, false);
            }
        }
    }
}
