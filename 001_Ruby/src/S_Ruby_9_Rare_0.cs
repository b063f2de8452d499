/*
 * S_Ruby_9_Rare adds one of five temporary skills, from S_Ruby_9_Rare_0 to S_Ruby_9_Rare_4 and
 * chosen at random, to the ally hand with isExcept set. B_Ruby_9_Rare_T redirects skills aimed at
 * its holder's allies by replacing any non-empty target list with the holder alone.
 * S_Ruby_9_Rare_0, while its skill is counting, adds a new extension with 100 Penetration to that
 * skill for each enemy cast that reaches speed 0.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Runtime;
using UnityEngine;
namespace Ruby
{
    public class S_Ruby_9_Rare : Skill_Extended
    {
        public override void SkillUseSingle(Skill SkillD, List<BattleChar> Targets)
        {
            var list = new List<string>() { "S_Ruby_9_Rare_0", "S_Ruby_9_Rare_1", "S_Ruby_9_Rare_2", "S_Ruby_9_Rare_3" , "S_Ruby_9_Rare_4" };
            Skill skill = Skill.TempSkill(list.Random(), BChar, BChar.MyTeam);
            skill.isExcept = true;
            BattleSystem.instance.AllyTeam.Add(skill,false);

        }
    }
    public class B_Ruby_9_Rare_T : Buff, IP_TargetedAlly
    {
        public IEnumerator Targeted(BattleChar Attacker, List<BattleChar> SaveTargets, Skill skill)
        {
            // An empty target list is left empty, so a skill with no targets is not given one.
            if (!(SaveTargets.Count < 1))
            {
                SaveTargets.Clear();
                SaveTargets.Add(BChar);
            }
            yield return null;
        }
    }

    public class S_Ruby_9_Rare_0 : Skill_Extended
    {
        List<CastingSkill> countedskill = new List<CastingSkill>();
        public override void Init()
        {
            base.Init();
            CountingExtedned = true; 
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
                        // countedskill adds the extension once for each cast, not on every frame
                        // while it sits at speed 0.
                        if (cast.CastSpeed == 0 && !countedskill.Contains(cast))
                        {
                            countedskill.Add(cast);
                            // Each new extension is added on top of the earlier ones, so two enemy
                            // casts reaching speed 0 give two 100-Penetration extensions.
                            Skill_Extended skill_Extended = new Skill_Extended();
                            skill_Extended.PlusSkillStat.Penetration = 100;
                            MySkill.ExtendedAdd(skill_Extended);
                        }
                    }
                }
            }

        }
    }
}
