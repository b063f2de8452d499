/*
 * A skill extension that reports a fake act, raises the ally WaitCount by 1 and draws 2 cards. For
 * each targeted enemy, it lowers every queued cast's _CastSpeed by its CastSpeed minus 1, then
 * runs the base use.
 */
using System.Collections.Generic;
using System.Runtime;
using UnityEngine;
namespace Ruby
{
    public class S_Ruby_LucyD : Skill_Extended
    {
        public override void Init()
        {
            base.Init();

        }
        public override bool FakeAct()
        {
            return true;
        }
        public override void SkillUseSingle(Skill SkillD, List<BattleChar> Targets)
        {
            BattleSystem.instance.AllyTeam.WaitCount++;
            BattleSystem.instance.AllyTeam.Draw(2);
            
            foreach (BattleChar Char in Targets)
            {
                if (Char is BattleEnemy)
                {
                    BattleEnemy Enemy = Char as BattleEnemy;
                    foreach (CastingSkill cast in Enemy.SkillQueue)
                    {
                        // Example: at speed 4 this subtracts 3, and at speed 0 it adds 1.
                        cast._CastSpeed -= (cast.CastSpeed-1);
                    }
                }
            }
            base.SkillUseSingle(SkillD, Targets);
        }
    }
}
