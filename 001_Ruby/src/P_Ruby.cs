/*
 * Character passive and its bullet buff. At battle start P_Ruby gives the holder B_Ruby_P, and
 * after damaging hits it queues level-gated executions of low-HP non-boss enemies. B_Ruby_P counts
 * bullets: each drawn card and each enemy cast seen at 0 cast speed adds one. Every sixth addition
 * fires a free S_Ruby_4 at a random enemy. Counted casts are kept in countedskill, which each
 * player turn clears.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Collections;
using GameDataEditor;


namespace Ruby
{
    public class P_Ruby : Passive_Char, IP_BattleStart_Ones, IP_SkillUse_Target
    {
        public override void Init()
        {
            base.Init();
            OnePassive = true;
        }
        public void BattleStart(BattleSystem instance)
        {
            BChar.BuffAdd("B_Ruby_P", BChar, false, 0, false);
        }
        public void AttackEffect(BattleChar hit, SkillParticle SP, int DMG, bool Cri)
        {

            // Only damaging skills dealing at least 1 damage qualify, and boss and non-enemy
            // targets are dropped before the coroutine is queued.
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
            if (BChar != null)
            {
                // The threshold depends on level: level 6 and up passes 25 to Misc.PerToNum,
                // levels 3 to 5 pass 5, and below 3 nothing happens. Each kill grants a B_Ruby_2
                // stack.
                if (BChar.Info.LV >= 6)
                {
                    foreach (BattleChar Target in Targets)
                    {
                        // Targets are checked 0.2 seconds of real time apart, and those already at
                        // 0 HP are skipped.
                        yield return new WaitForSecondsRealtime(0.2f);
                        if (Target.HP <= Misc.PerToNum(Target.GetStat.maxhp, 25) && Target.HP >= 1)
                        {
                            Target.Dead(false);
                            BChar.BuffAdd("B_Ruby_2", BChar, false, 0, false);
                        }
                    }
                }else if (BChar.Info.LV >= 3)
                {
                    foreach (BattleChar Target in Targets)
                    {
                        yield return new WaitForSecondsRealtime(0.2f);
                        if (Target.HP <= Misc.PerToNum(Target.GetStat.maxhp, 5) && Target.HP >= 1)
                        {
                            Target.Dead(false);
                            BChar.BuffAdd("B_Ruby_2", BChar, false, 0, false);
                        }
                    }
                }
            }
               


            
            yield break;
        }


    }
    public class B_Ruby_P : Buff, IP_Draw, IP_PlayerTurn
    {
        /// <summary>
        /// These are casts already counted this turn, so a cast that stays at 0 cast speed adds
        /// only one bullet per turn.
        /// </summary>
        List<CastingSkill> countedskill = new List<CastingSkill>();
        /// <summary>
        /// Bullet counter, kept between 1 and 6; the Animator's Stack value is one less.
        /// </summary>
        int BulletNum = 1;
        /// <summary>
        /// The Animator on BE is fetched on first use in AddOneBullet.
        /// </summary>
        Animator MainAni;
        public override void Init()
        {
            base.Init();
            countedskill = new List<CastingSkill>();

        }
        public override void FixedUpdate()
        {
            base.FixedUpdate();
            try
            {
                // Every frame the effect object is kept shown at scale 50 and local position (-64,
                // 236).
                BE.gameObject.SetActive(true);

                if (BE.transform.localScale != new Vector3(50f, 50f, 1f))
                {
                    BE.transform.localScale = new Vector3(50f, 50f, 1f);
                }

                if (BE.transform.localPosition != new Vector3(-64f, 236f, 0f))
                {
                    BE.transform.localPosition = new Vector3(-64f, 236f, 0f);
                }
                foreach (BattleChar Char in BattleSystem.instance.EnemyTeam.AliveChars)
                {
                    // When a Boss_Golem is alive and an S_Golem_3 cast is already in countedskill,
                    // all of that golem's entries are removed from EnemyCastSkills. New casts are
                    // only added further down, so this removal happens on the frame after the
                    // S_Golem_3 cast was first counted.
                    if (Char.Info.KeyData == "Boss_Golem")
                    {
                        foreach (CastingSkill cast in countedskill)
                        {
                            if (cast.skill.MySkill.KeyID == "S_Golem_3")
                            {
                                for (int i = 0; i < BattleSystem.instance.EnemyCastSkills.Count; i++)
                                {
                                    if (BattleSystem.instance.EnemyCastSkills[i].skill.Master == Char)
                                    {
                                        BattleSystem.instance.EnemyCastSkills.RemoveAt(i);
                                        // The index steps back after RemoveAt so the element
                                        // shifted into index i is not skipped.
                                        i--;
                                    }
                                }
                                break;
                            }

                        }
                    }
                    foreach (CastingSkill cast in (Char as BattleEnemy).SkillQueue)
                    {
                        
                        // Each queued cast at 0 cast speed is counted once and adds a bullet.
                        if (cast.CastSpeed == 0 && !countedskill.Contains(cast))
                        {

                            countedskill.Add(cast);
                            AddOneBullet();
                        }
                    }
                }

            }
            catch
            {

            }
        }
        public void Turn()
        {
            // A fresh list is made each player turn, so casts still at 0 cast speed can be counted
            // again.
            countedskill = new List<CastingSkill>();
        }
        public void AddOneBullet()
        {
            try
            {
                // From 1, five additions reach 6, and the sixth addition shoots and resets the
                // counter to 1.
                if (BulletNum >= 6)
                {
                    BulletNum = 1;
                    Shoot();
                }
                else
                {
                    BulletNum++;
                }

                if (BE != null && MainAni == null)
                {
                    MainAni = BE.GetComponent<Animator>();
                }

                if(BE != null && MainAni != null)
                {
                    // Stack runs from 0 to 5 as BulletNum runs from 1 to 6.
                    MainAni.SetInteger("Stack", BulletNum - 1);
                }
            }
            catch
            {

            }
        }
        public void Shoot()
        {
            try
            {
                // The shot is a free S_Ruby_4 with Counting 0 and PlusHit, fired at a random
                // living enemy. When BE exists, the cylinder's Particle3 is spawned under its
                // Holder.
                Skill Shot = Skill.TempSkill("S_Ruby_4", BChar, BChar.MyTeam);
                Shot.Counting = 0;
                Shot.FreeUse = true;
                Shot.PlusHit = true;
                BChar.ParticleOut(Shot, BattleSystem.instance.EnemyTeam.AliveChars.Random());
                if (BE != null)
                {
                    UnityEngine.Object.Instantiate(BE.GetComponent<GunmanCylinder>().Particle3, BE.GetComponent<GunmanCylinder>().Holder.transform);
                }
                
            }
            catch
            {

            }
        }
        public IEnumerator Draw(Skill Drawskill, bool NotDraw)
        {
            try
            {
                // Only real draws add a bullet; after that the coroutine waits 0.3 seconds of
                // scaled time and one frame.
                if (!NotDraw)
                {
                    AddOneBullet();
                }
            }
            catch
            {

            }
            yield return new WaitForSeconds(0.3f);
            yield return null;

        }
    }
}
