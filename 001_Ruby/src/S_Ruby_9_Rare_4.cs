/*
 * A skill extension that, when used, removes the enemy taunt buff from the first target and gives
 * the ally team 2 AP.
 */
using System.Collections.Generic;
using System.Runtime;
using UnityEngine;
namespace Ruby
{
    public class S_Ruby_9_Rare_4 : Skill_Extended
    {
        public override void SkillUseSingle(Skill SkillD, List<BattleChar> Targets)
        {
            base.SkillUseSingle(SkillD, Targets);
            Targets[0].BuffRemove(GameDataEditor.GDEItemKeys.Buff_B_EnemyTaunt, false);
            BattleSystem.instance.AllyTeam.AP += 2;
        }
    }
}
