/*
 * A skill extension that adds 10% damage per stack of B_Ruby_2_T on the target. Once an enemy cast
 * has reached speed 0 while this skill was counting, it changes the skill's crit bonus and adds a
 * strike on a neighbour of the first target. FixedUpdate sets count0 and picks the crit bonus.
 * SkillUseSingleAfter collects the enemies beside the first target. If count0 is set, it starts
 * PlusAttack, which waits half a second of real time and fires S_Ruby_5_0 at one random neighbour
 * that is still alive.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Runtime;
using UnityEngine;
namespace Ruby
{
    public class S_Ruby_5 : Skill_Extended, IP_DamageChange
    {
        public override void Init()
        {
            base.Init();
            CountingExtedned = true;
            count0 = false;
        }
        public override void HandInit()
        {
            base.HandInit();
            count0 = false;
        }
        public int DamageChange(Skill SkillD, BattleChar Target, int Damage, ref bool Cri, bool View)
        {
            OnePassive = true;
            Buff t = Target.BuffReturn("B_Ruby_2_T");
            if (t != null)
            {
                // Example: 150 damage against a target with 2 stacks becomes 150 + (int)(150 * 0.1
                // * 2) = 180.
                Damage += (int)(Damage * 0.1f * t.StackNum);
            }
            return Damage;
        }
        bool count0;
        public override void FixedUpdate()
        {
            base.FixedUpdate();
            if (MySkill.IsNowCounting)
            {
                foreach (BattleChar Char in BattleSystem.instance.EnemyTeam.AliveChars)
                {
                    foreach (CastingSkill cast in (Char as BattleEnemy).SkillQueue)
                    {
                        if (cast.CastSpeed == 0)
                        {
                            count0 = true;
                        }
                    }
                }
            }
            // With exactly one enemy in EnemyList the skill gets +100 crit, and with more it gets
            // none. The value is only rewritten while count0 is true, so before that
            // PlusSkillStat.cri keeps whatever it held.
            if (count0)
            {
                if (BattleSystem.instance.EnemyList.Count == 1)
                {
                    PlusSkillStat.cri = 100;
                }
                else
                {
                    PlusSkillStat.cri = 0;
                }

            }

        }
        public override void SkillUseSingleAfter(Skill SkillD, List<BattleChar> Targets)
        {
            List<BattleChar> list = new List<BattleChar>();
            try
            {
                
                // Gathers the enemies on either side of the first target; EnemyPosNum sets PosNum to
                // its index, and the first and last positions have only one neighbour. Bad targets
                // are swallowed and leave the list empty.
                int PosNum = 0;
                List<BattleEnemy> Enemies = ((BattleEnemy)Targets[0]).EnemyPosNum(ref PosNum);
                if(PosNum!=0) list.Add(Enemies[PosNum-1]);
                if (Enemies.Count > PosNum + 1) list.Add(Enemies[PosNum + 1]);
            }
            catch (Exception)
            {

            }
            base.SkillUseSingle(SkillD, Targets);
            // count0 is not cleared after use. Only Init and HandInit reset it.
            if (count0)
            {
                try
                {
                    BattleSystem.instance.StartCoroutine(PlusAttack(list, Targets[0]));
                }
                catch
                {

                }

            }

        }
        public IEnumerator PlusAttack(List<BattleChar> CharList, BattleChar hit)
        {
            // Because this is real time, the wait does not depend on Time.timeScale.
            yield return new WaitForSecondsRealtime(0.5f);
            try
            {
                List<BattleChar> LivingChars = new List<BattleChar>();
                foreach (BattleChar Char in CharList)
                {
                    // Neighbours are checked again after the delay. If none is still alive, no
                    // extra attack is made.
                    if (!Char.IsDead)
                    {
                        LivingChars.Add(Char);
                    }
                }
                if (LivingChars.Count != 0)
                {
                    Skill skill = Skill.TempSkill("S_Ruby_5_0", BChar, BChar.MyTeam);
                    BChar.ParticleOut(MySkill, skill, LivingChars.Random());
                }
            }
            catch
            {
            }

        }
    }
}
