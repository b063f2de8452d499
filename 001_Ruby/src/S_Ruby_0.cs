/*
 * Skill extension that raises the ally team's WaitCount and brings each enemy target's first
 * queued cast down by its CastSpeed minus one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameDataEditor;

namespace Ruby
{
    public class S_Ruby_0 : Skill_Extended
    {

        public override void Init()
        {
            base.Init();
        }
        public override void SkillUseSingle(Skill SkillD, List<BattleChar> Targets)
        {
            BattleSystem.instance.AllyTeam.WaitCount++;
            foreach(BattleChar Char in Targets)
            {
                
                if(Char is BattleEnemy)
                {
                    BattleEnemy Enemy = Char as BattleEnemy;
                    if (Enemy.SkillQueue.Count != 0)
                    {
                        // This subtracts CastSpeed - 1 from _CastSpeed: at CastSpeed 3 it drops by
                        // 2, at 1 nothing changes, and at 0 it rises by 1.
                        Enemy.SkillQueue[0]._CastSpeed -= Enemy.SkillQueue[0].CastSpeed - 1;
                        
                    }
                    
                    
                }
            }
            base.SkillUseSingle(SkillD, Targets);
        }

    }
}
