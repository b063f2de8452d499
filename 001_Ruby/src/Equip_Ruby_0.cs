/*
 * Two equipment items. Equip_Ruby_0 adds small stats, and after each damaging hit it queues a
 * coroutine. That coroutine kills each non-boss enemy target whose HP is at or below a threshold
 * and grants a B_Ruby_2 stack per kill. Equip_Ruby_1 adds stats and puts a temporary 1-AP S_Ruby_4
 * into the hand at every player turn.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameDataEditor;
using System.Collections;
using UnityEngine.SceneManagement;
using static RootMotion.FinalIK.HitReaction;

namespace Ruby
{
    public class Equip_Ruby_0 : EquipBase, IP_SkillUse_Target
    {
        /// <summary>
        /// This is the threshold value passed to Misc.PerToNum; AfterAttack chooses it from the
        /// wearer's character key.
        /// </summary>
        int killper;
        public override void Init()
        {
            base.Init();
            PlusStat.atk = 2;
            PlusStat.cri = 5;
            PlusStat.dod = 5;
            OnePassive = true;
        }
        public void AttackEffect(BattleChar hit, SkillParticle SP, int DMG, bool Cri)
        {

            // Only damaging skills that dealt at least 1 damage qualify, and bosses and non-enemy
            // targets are filtered out before queuing.
            if (SP.SkillData.IsDamage && DMG >= 1)
            {
                List<BattleChar> Targets = new List<BattleChar>();
                foreach (BattleChar Char in SP.TargetChar)
                {
                    if (Char is BattleEnemy)
                    {
                        if (!(Char as BattleEnemy).Boss)
                        {
                            Targets.Add(Char);
                        }
                    }
                }
                BattleSystem.DelayInput(AfterAttack(Targets));
            }
        }

        public IEnumerator AfterAttack(List<BattleChar> Targets)
        {
            // If BChar is null, killper keeps its previous value, which starts at 0.
            if (BChar != null)
            {
                if (Misc.IsFemale(BChar.Info.KeyData))
                {
                    killper = 25;
                }
                else
                {
                    killper = 5;
                }
            }
            
            foreach(BattleChar Target in Targets)
            {
                // Each target is checked 0.2 seconds of real time after the previous one. Targets
                // at 0 HP are skipped, and an exception on one target doesn't stop the rest.
                yield return new WaitForSecondsRealtime(0.2f);
                try
                {
                    if (Target.HP <= Misc.PerToNum(Target.GetStat.maxhp, killper) && Target.HP >= 1)
                    {
                        Target.Dead(false);
                        BChar.BuffAdd("B_Ruby_2", BChar, false, 0, false);
                    }
                }
                catch
                {

                }
               

            }
            yield break;
        }
        

    }
    public class Equip_Ruby_1 : EquipBase, IP_PlayerTurn
    {
        public override void Init()
        {
            base.Init();
            PlusStat.HIT_DEBUFF = 20;
            PlusStat.hit = 5;
            PlusStat.atk = 1;
            PlusStat.spd = 1;
            PlusStat.reg = -2;
        }
        public void Turn()
        {
            // The card is added with isExcept set and AP forced to 1, once per player turn.
            Skill Skill1 = Skill.TempSkill("S_Ruby_4", BChar, BChar.MyTeam);
            Skill1.isExcept = true;
            Skill1.AP = 1;
            BattleSystem.instance.AllyTeam.Add(Skill1);
        }
    }
}
