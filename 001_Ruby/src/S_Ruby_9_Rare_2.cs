/*
 * While its skill is counting, S_Ruby_9_Rare_2 moves the B_Ruby_9_Rare_2_0 marker to the user of
 * each non-basic ally skill, provided that user is not IsLucyNoC. If that user already held the
 * marker, a free S_Ruby_4 first strikes a random living enemy and gives it B_Ruby_9_Rare_2_1.
 * After the skill is used, the first card in hand is set to AP 0 and marked isExcept.
 * B_Ruby_9_Rare_2_0 removes itself on any frame when no ally S_Ruby_9_Rare_2 in SaveSkill or
 * CastSkills is counting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime;
using UnityEngine;
namespace Ruby
{
    public class S_Ruby_9_Rare_2 : Skill_Extended, IP_SkillUse_Team
    {
        public override void Init()
        {
            base.Init();
            CountingExtedned = true;
        }
        public override void SkillUseSingleAfter(Skill SkillD, List<BattleChar> Targets)
        {
            base.SkillUseSingleAfter(SkillD, Targets);
            if (!(BattleSystem.instance.AllyTeam.Skills.Count < 1))
            {
                // Only Skills[0] is changed, and an empty hand is skipped.
                Skill skill = BattleSystem.instance.AllyTeam.Skills[0];
                skill.AP = 0;
                skill.isExcept = true;
                skill.MyButton.InputData(skill, null);
            }

        }
        public override string DescExtended(string desc)
        {
            // &a becomes 25% of the user's attack, truncated, so attack 37 shows 9.
            return base.DescExtended(desc).Replace("&a", ((int)(BChar.GetStat.atk * 0.25f)).ToString());
        }
        public void SkillUseTeam(Skill skill)
        {
            
            if ((skill.Master.Info.Ally && MySkill.IsNowCounting) && (!skill.BasicSkill && !skill.Master.IsLucyNoC))
            {
              // If the player already holds the marker, a free S_Ruby_4 hits a random enemy and
              // marks it; with no enemy alive there is none to hit.
              if (skill.Master.BuffFind("B_Ruby_9_Rare_2_0") && BattleSystem.instance.EnemyTeam.AliveChars.Count != 0)
                {
                    Skill masterskill = Skill.TempSkill("S_Ruby_4", BChar, BChar.MyTeam);
                    masterskill.PlusHit = true;
                    masterskill.FreeUse = true;
                    var target = BattleSystem.instance.EnemyTeam.AliveChars.Random();
                    BChar.ParticleOut(masterskill, target);
                    target.BuffAdd("B_Ruby_9_Rare_2_1", BChar, false, 90);
                }
                // The marker is cleared from every living ally before it is given to this user, so
                // it follows whoever used the latest qualifying skill.
                for (int i = 0; i < BattleSystem.instance.AllyTeam.AliveChars.Count; i++)
                {
                    BattleSystem.instance.AllyTeam.AliveChars[i].BuffRemove("B_Ruby_9_Rare_2_0", false);
                }
                skill.Master.BuffAdd("B_Ruby_9_Rare_2_0", BChar);
            }
        }
    }
    public class B_Ruby_9_Rare_2_0 : Buff
    {
        public override string DescExtended()
        {
            return base.DescExtended().Replace("&a", ((int)(Usestate_L.GetStat.atk * 0.25f)).ToString());
        }
        public override void FixedUpdate()
        {
            base.FixedUpdate();
            bool noneCounting = true;
            foreach(CastingSkill cast in BattleSystem.instance.SaveSkill)
            {
                if(cast.Usestate.Info.Ally&&cast.skill.MySkill.KeyID == "S_Ruby_9_Rare_2"&&cast.skill.IsNowCounting)
                {
                    noneCounting = false;
                }
            }
            foreach (CastingSkill cast in BattleSystem.instance.CastSkills)
            {
                if (cast.Usestate.Info.Ally && cast.skill.MySkill.KeyID == "S_Ruby_9_Rare_2" && cast.skill.IsNowCounting)
                {
                    noneCounting = false;
                }
            }
            if (noneCounting)
            {
                SelfDestroy();
            }

        }
    }
    public class B_Ruby_9_Rare_2_1 : Buff
    {

    }
}
