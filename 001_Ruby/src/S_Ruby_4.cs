/*
 * A skill extension that adds 10% damage per stack of B_Ruby_2_T on the target. When its skill is
 * used, it also sets off every other ally S_Ruby_4 cast that is waiting at cast speed 0.
 * FixedUpdate sets count0 when, while this skill is counting, a living enemy has a queued cast at
 * speed 0. SkillUseSingle collects the matching ally casts from SaveSkill and CastSkills and pulls
 * them out of both lists and the action window. It then hands them to the CastingSkillUse
 * coroutine, which uses each distinct one in turn. If count0 was set, a temporary S_Ruby_4 with
 * _AP 0 is also added to the ally hand and the flag is cleared.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Runtime;
using UnityEngine;
namespace Ruby
{
    public class S_Ruby_4 : Skill_Extended, IP_DamageChange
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
            if(t!=null)
            {
                // Example: 200 damage against a target with 3 stacks gives 200 + (int)(200 * 0.1 *
                // 3) = 260. The bonus is truncated toward zero.
                Damage+= (int)(Damage*0.1f*t.StackNum);
            }
            return Damage;
        }
        bool count0;
        public override void FixedUpdate()
        {
            base.FixedUpdate();
            // count0 is only ever set here. It stays true until Init, HandInit or a use of the
            // skill clears it.
            if (MySkill.IsNowCounting)
            {
                foreach(BattleChar Char in BattleSystem.instance.EnemyTeam.AliveChars)
                {
                    foreach (CastingSkill cast in (Char as BattleEnemy).SkillQueue)
                    {
                        if(cast.CastSpeed == 0)
                        {
                            count0 = true;
                        }
                    }
                }
            }
        }
        public IEnumerator Wait()
        {
            yield return new WaitForSeconds(0.3f);
        }
        public IEnumerator CastingSkillUse(List<CastingSkill> willuse)
        {
            yield return new WaitForSeconds(0.1f);
            BattleSystem.instance.ActWindow.On = false;
            List<CastingSkill> willusenorepeat = new List<CastingSkill>();
            try
            {
                // Keeps only the first cast for each Skill object, so a skill listed twice is used
                // once. For casts A, B and A2, where A2 shares A's skill, the result is A, B.
                for (int i = 0; i < willuse.Count; i++)
                {
                    bool repeat_i = false;
                    for (int j = 0; j < i; j++)
                    {
                        if (willuse[i].skill == willuse[j].skill)
                        {
                            repeat_i = true;
                            break;
                        }
                    }
                    if (!repeat_i) { willusenorepeat.Add(willuse[i]); }
                }
            }
            catch
            {
            }
            Debug.Log("other");
            foreach (CastingSkill Casting in willusenorepeat)
            {
                Debug.Log(Casting.skill.MySkill.Key);
                try
                {
                    // For each cast, the skill name is shown. A single-target cast whose target
                    // has died gets a random valid target instead. The cast is used only if
                    // TargetReturn gives at least one target. An error on one cast is swallowed,
                    // and the loop moves on after a 0.1 second wait.
                    BattleChar.SkillNameOutOrigin(BattleSystem.instance, Casting.skill.MySkill.Name, true);
                    if(Casting.skill.IsTargetSkill &&  Casting.Target.IsDead) 
                        Casting.Target=BattleSystem.instance.GetRandomUse(Casting.Usestate, Casting.skill);
                    List<BattleChar> CastTargets = Casting.TargetReturn();
                    if (CastTargets.Count != 0)
                    {
                        Casting.Usestate.UseSkillCast(Casting, CastTargets);
                    }
                }
                catch
                {

                }

                yield return new WaitForSeconds(0.1f);
            }
            yield return null;



        }

        public override void SkillUseSingle(Skill SkillD, List<BattleChar> Targets)
        {
            base.SkillUseSingle(SkillD, Targets);
            Debug.Log("using");
            Debug.Log(MySkill.MySkill.Key);
            try
            {
                BattleSystem.DelayInput(Wait());
                List<CastingSkill> casttheSkills = new List<CastingSkill>();
                foreach (CastingSkill cs in BattleSystem.instance.SaveSkill)
                {
                    // Only ally casts of S_Ruby_4 at cast speed 0 that are not this skill qualify.
                    // The Contains check stops a cast found in both lists from being taken twice.
                    if (cs.Usestate.Info.Ally && cs.skill.MySkill.KeyID == "S_Ruby_4" && cs.skill!=MySkill && cs.CastSpeed==0&& !casttheSkills.Contains(cs))
                    {
                        casttheSkills.Add(cs);
                    }
                }
                foreach (CastingSkill cs in BattleSystem.instance.CastSkills)
                {
                    if (cs.Usestate.Info.Ally && cs.skill.MySkill.KeyID == "S_Ruby_4" && cs.skill != MySkill && cs.CastSpeed == 0 && !casttheSkills.Contains(cs))
                    {
                        casttheSkills.Add(cs);
                    }
                }
                // Each gathered cast is removed from both lists and from the action window first,
                // so it is no longer held there when the coroutine uses it.
                foreach (CastingSkill cs in casttheSkills)
                {
                    BattleSystem.instance.SaveSkill.Remove(cs);
                    BattleSystem.instance.CastSkills.Remove(cs);
                    BattleSystem.instance.ActWindow.CastingWaste(cs.skill);
                }

                BattleSystem.instance.StartCoroutine(CastingSkillUse(casttheSkills));


                // The bonus copy is granted only when an enemy cast reached speed 0 while this
                // skill was counting. Clearing count0 here limits it to one copy per detection.
                if (count0)
                {
                    Skill ski = Skill.TempSkill("S_Ruby_4", BChar, BChar.MyTeam);
                    ski.isExcept = true;
                    ski.AutoDelete = 2;
                    ski._AP = 0;
                    count0 = false;
                    BattleSystem.instance.AllyTeam.Add(ski, true);

                }

            }
            catch
            {

            }

        }
    }
}
