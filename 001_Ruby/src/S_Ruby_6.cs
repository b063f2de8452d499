/*
 * A skill extension that, while its skill is counting, makes the user fire a free, PlusHit copy of
 * S_Ruby_6 at each enemy whose queued cast reaches speed 0, once per cast. In that time it also
 * gives B_Ruby_6 to the user of any team skill used from hand. countedskill remembers which casts
 * were already answered and is emptied on Init and HandInit. B_Ruby_6_T sets Weak, lowers hit by
 * 10 and damage by 10%, and ends after its holder uses a skill. B_Ruby_6 only sets Strength.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime;
using UnityEngine;
namespace Ruby
{
    public class S_Ruby_6 : Skill_Extended, IP_SkillUseHand_Team
    {

        private BattleChar myTarget;
        List<CastingSkill> countedskill = new List<CastingSkill>();
        public override void Init()
        {
            base.Init();
            CountingExtedned = true;
            countedskill = new List<CastingSkill>();
        }
        public override void HandInit()
        {
            base.HandInit();
            countedskill = new List<CastingSkill>();
        }
        public override void FixedUpdate()
        {
            base.FixedUpdate();
            if (MySkill.IsNowCounting)
            {
                foreach (BattleChar Char in BattleSystem.instance.EnemyTeam.AliveChars)
                {
                    foreach (CastingSkill cast in (Char as BattleEnemy).SkillQueue)
                    {
                        // Without the countedskill check, the same cast would trigger an attack on
                        // every frame it stays at speed 0.
                        if (cast.CastSpeed == 0&&!countedskill.Contains(cast)) {
                            countedskill.Add(cast);
                            Attack(Char);
                        }
                    }
                }
            }
            
        }
        public void Attack(BattleChar battleChar)
        {
            try
            {
                Skill skill = Skill.TempSkill("S_Ruby_6", BChar, BChar.MyTeam);
                skill.PlusHit = true;
                skill.FreeUse = true;
                // If the caster is dead, a random living enemy is hit instead. With no enemy
                // alive, nothing is fired.
                if (!battleChar.IsDead)
                {
                    BChar.ParticleOut(skill, battleChar);

                }
                else if (BattleSystem.instance.EnemyTeam.AliveChars.Count != 0)
                {
                    BChar.ParticleOut(skill, BattleSystem.instance.EnemyTeam.AliveChars.Random());
                }
            }
            catch
            { 
            }
        }

        public void SKillUseHand_Team(Skill skill)
        {
            if (MySkill.IsNowCounting)
            {
                
                skill.Master.BuffAdd("B_Ruby_6", BChar);
            }
        }

        public override void SkillUseSingle(Skill SkillD, List<BattleChar> Targets)
        {
            myTarget = Targets[0];
            base.SkillUseSingle(SkillD, Targets);
        }
    }
    public class B_Ruby_6_T : Buff ,IP_SkillUse_User_After
    {
        public override void Init()
        {
            base.Init();
            PlusStat.Weak = true;
            PlusPerStat.Damage = -10;
            PlusStat.hit = -10;
        }

        public void SkillUseAfter(Skill SkillD)
        {
            SelfDestroy();
        }
    }
    public class B_Ruby_6 : Buff
    {
        public override void Init()
        {
            base.Init();
            PlusStat.Strength = true;

        }
    }
}
