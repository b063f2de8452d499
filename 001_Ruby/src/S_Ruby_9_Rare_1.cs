/*
 * S_Ruby_9_Rare_1 replaces the hand: it counts the cards held, deletes every card except its own
 * skill, and draws that many. Each drawn card gets a random battle enforcement when it qualifies.
 * B_Ruby_9_Rare_1 heals its holder at each turn end by a quarter of the buff user's max HP and
 * shows that amount in its description.
 */
using System;
using System.Collections.Generic;
using System.Runtime;
using UnityEngine;
namespace Ruby
{
    public class S_Ruby_9_Rare_1 : Skill_Extended
    {
        public override void SkillUseSingle(Skill SkillD, List<BattleChar> Targets)
        {
            base.SkillUseSingle(SkillD, Targets);
            // numofskill is read before any deletion, so every card held at that moment counts
            // toward the draws.
            int numofskill = BattleSystem.instance.AllyTeam.Skills.Count;
            List<Skill> SaveList = new List<Skill>();
            // Cards are copied into SaveList first, so deleting them does not change the
            // collection being looped over.
            foreach(Skill skill in BattleSystem.instance.AllyTeam.Skills)
            {
                if (skill != MySkill)
                {
                    SaveList.Add(skill);
                }
            }
            foreach(Skill skill in SaveList)
            {
                skill.Delete(false);
            }
            for(int i = 0; i < numofskill; i++)
            {
                BattleSystem.instance.AllyTeam.Draw(Drawinput);
            }
        }
        public void Drawinput(Skill skill)
        {
            Skill_Extended skill_Extended = null;
            if (!skill.Master.IsLucyNoC && !skill.Enforce)
            {
                skill_Extended = PlayData.GetBattleEnforce(skill).Random();
                if (skill_Extended != null)
                {
                    skill.ExtendedAdd_Battle(skill_Extended);
                    skill.MyButton.InputData(skill, null);
                }
            }
        }
    }
    public class B_Ruby_9_Rare_1 : Buff, IP_TurnEnd
    {
        public void TurnEnd()
        {
            BChar.Heal(Usestate_L, Usestate_L.GetStat.maxhp * 0.25f);
        }
        public override string DescExtended()
        {
            return base.DescExtended().Replace("&a", ((int)(Usestate_L.GetStat.maxhp * 0.25f)).ToString());
        }
    }
}
