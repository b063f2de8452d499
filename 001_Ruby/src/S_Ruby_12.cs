/*
 * Skill extension with the same zero-cast-speed flag as S_Ruby_1. After use, when the flag is set,
 * it fires one extra S_Ruby_12 at a random living neighbor of the first target half a second
 * later.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using GameDataEditor;

namespace Ruby
{
    public class S_Ruby_12 : Skill_Extended
    {
        bool count0 = false;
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
        public override void FixedUpdate()
        {
            base.FixedUpdate();
            if (MySkill.IsNowCounting)
            {
                foreach (BattleChar Char in BattleSystem.instance.EnemyTeam.AliveChars)
                {
                    foreach (CastingSkill skill in (Char as BattleEnemy).SkillQueue)
                    {
                        if (skill.CastSpeed == 0)
                        {

                            count0 = true;
                        }
                    }

                }
            }
        }
        public override void SkillUseSingleAfter(Skill SkillD, List<BattleChar> Targets)
        {
            List<BattleChar> Chars = new List<BattleChar>();
            try
            {
                int PosNum = 0;
                // Indices PosNum - 1 and PosNum + 1 of the list from EnemyPosNum are taken when in
                // range: with 3 enemies and PosNum 1 both 0 and 2 are taken, and with 2 enemies
                // and PosNum 0 only 1. A non-enemy first target throws and leaves Chars empty.
                List<BattleEnemy> Enemies = (Targets[0] as BattleEnemy).EnemyPosNum(ref PosNum);
                if (PosNum != 0)
                {
                    Chars.Add(Enemies[PosNum - 1]);
                }
                if (Enemies.Count > PosNum + 1)
                {
                    Chars.Add(Enemies[PosNum + 1]);
                }
            }
            catch
            {

            }
            base.SkillUseSingle(SkillD, Targets);
            // Neighbors are collected either way, but the extra shot happens only when count0 is
            // set.
            if (count0)
            {

                try
                {
                    BattleSystem.instance.StartCoroutine(PlusAttack(Chars, Targets[0]));
                }
                catch
                {

                }
            }
        }

        public IEnumerator PlusAttack(List<BattleChar> CharList, BattleChar hit)
        {
            yield return new WaitForSecondsRealtime(0.5f);
            try
            {
                List<BattleChar> LivingChars = new List<BattleChar>();
                foreach (BattleChar Char in CharList)
                {
                    // Neighbors killed during the half-second wait are dropped, and if none remain
                    // no extra shot is fired.
                    if (!Char.IsDead)
                    {
                        LivingChars.Add(Char);
                    }

                }
                if (LivingChars.Count != 0)
                {
                    Skill PlusSkill = Skill.TempSkill("S_Ruby_12", BChar, BChar.MyTeam);
                    
                    BChar.ParticleOut(MySkill, PlusSkill, LivingChars.Random());
                }

            }
            catch
            {

            }

        }
        }
}
