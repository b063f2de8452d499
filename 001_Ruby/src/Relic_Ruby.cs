/*
 * Relic that acts at each player turn where Misc.RandomPer(100, 10) passes, and on turn 10. It
 * then plays ShinyEffect and adds to the hand one of five S_Ruby_9_Rare temporary skills, owned by
 * a random living ally.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameDataEditor;


namespace Ruby
{
    public class Relic_Ruby : PassiveItemBase, IP_PlayerTurn
    {
        public override void Init()
        {
            base.Init();
            OnePassive = true;
        }
        public void Turn()
        {
            if (Misc.RandomPer(100, 10) || BattleSystem.instance.TurnNum == 10)
            {
                // The chosen ally becomes the temporary skill's user.
                BattleChar Char = BattleSystem.instance.AllyTeam.AliveChars.Random();
                List<string> Skills = new List<string>()
                {
                    "S_Ruby_9_Rare_0", "S_Ruby_9_Rare_1", "S_Ruby_9_Rare_2", "S_Ruby_9_Rare_3", "S_Ruby_9_Rare_4"
                };
                Skill TempS = Skill.TempSkill(Skills.Random(), Char, Char.MyTeam);
                TempS.isExcept = true;
                ShinyEffect();
                BattleSystem.instance.AllyTeam.Add(TempS);
            }
        }
    }
}
