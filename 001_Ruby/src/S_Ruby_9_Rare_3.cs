/*
 * S_Ruby_9_Rare_3 gives its user the B_Ruby_9_Rare_3 buff while its skill is counting. It adds
 * each amount of damage reported to DamageTake to the skill's Target_BaseDMG, and this resets
 * after use. B_Ruby_9_Rare_3 sets HP back to 1 whenever it drops to 0 or below and shows an Endure
 * popup. It also sets dodge to -100 and CC, debuff and DoT resistance to 200. The buff removes
 * itself once no S_Ruby_9_Rare_3 of its holder in SaveSkill or CastSkills is counting.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Runtime;
using UnityEngine;
namespace Ruby
{
    public class S_Ruby_9_Rare_3 : Skill_Extended, IP_DamageTake
    {
        public int PlusDamage;
        public override void Init()
        {
            base.Init();
            CountingExtedned = true;
            PlusDamage = 0;
            SkillBasePlus.Target_BaseDMG = PlusDamage;
        }
        public void DamageTake(BattleChar User, int Dmg, bool Cri, ref bool resist, bool NODEF = false, bool NOEFFECT = false, BattleChar Target = null)
        {
            // Damage adds up: taking 40 and then 25 sets Target_BaseDMG to 65.
            PlusDamage += Dmg;
            SkillBasePlus.Target_BaseDMG = PlusDamage;
        }
        public override void SkillUseSingleAfter(Skill SkillD, List<BattleChar> Targets)
        {
            // PlusDamage is zeroed now. Target_BaseDMG is zeroed only after the next physics step,
            // by ResetPlusDamage.
            BattleSystem.DelayInput(ResetPlusDamage());
            PlusDamage = 0;
            BChar.BuffRemove("B_Ruby_9_Rare_3", BChar);
            
        }
        public override void FixedUpdate()
        {
            base.FixedUpdate();
            if (MySkill.IsNowCounting)
            {
                // The BuffFind check stops the buff from being added again on every counting
                // frame.
                if (!BChar.BuffFind("B_Ruby_9_Rare_3"))
                {
                    BChar.BuffAdd("B_Ruby_9_Rare_3", BChar);
                    Debug.Log("??");
                }
            }
        }
        public IEnumerator ResetPlusDamage()
        {
            yield return new WaitForFixedUpdate();
            PlusDamage = 0;
            SkillBasePlus.Target_BaseDMG = PlusDamage;
        }
    }
    public class B_Ruby_9_Rare_3 :Buff,IP_HPChange
    {
        public override void Init()
        {
            // Init also covers a holder already at 0 HP or below when the buff is applied, not
            // only later HP changes.
            if (!(BChar.HP > 0))
            {
                BChar.HP = 1;
                var UI_bat = Misc.UIInst(BChar.BattleInfo.EffectViewOb);
                if (BChar.Info.Ally)
                {
                    UI_bat.transform.position = BChar.GetPos();
                }
                else
                {
                    UI_bat.transform.position = BChar.GetTopPos();
                }
                UI_bat.GetComponent<EffectView>().TextOut(BChar.Info.Ally, I2.Loc.ScriptLocalization.UI_Battle.Endure);
            }
            base.Init();
            PlusStat.dod = -100;
            PlusStat.RES_CC = 200;
            PlusStat.RES_DEBUFF = 200;
            PlusStat.RES_DOT = 200;
        }
        public override void FixedUpdate()
        {
            base.FixedUpdate();
            bool noneCounting = true;
            foreach (CastingSkill cast in BattleSystem.instance.SaveSkill)
            {
                if((cast.Usestate==BChar && cast.skill.MySkill.KeyID == "S_Ruby_9_Rare_3") && cast.skill.IsNowCounting)
                {
                    noneCounting = false;
                }
            }
            foreach (CastingSkill cast in BattleSystem.instance.CastSkills)
            {
                if ((cast.Usestate == BChar && cast.skill.MySkill.KeyID == "S_Ruby_9_Rare_3") && cast.skill.IsNowCounting)
                {
                    noneCounting = false;
                }
            }
            if (noneCounting)
            {
                Debug.Log("??2");
                SelfDestroy();
            }
        }
        /// <summary>
        /// Any HP change that leaves the holder at 0 or below sets HP to 1, so -30 becomes 1.
        /// </summary>
        public void HPChange(BattleChar Char, bool Healed)
        {
            if (!(BChar.HP > 0))
            {
                BChar.HP = 1;
                var UI_bat = Misc.UIInst(BChar.BattleInfo.EffectViewOb);
                if (BChar.Info.Ally)
                {
                    UI_bat.transform.position = BChar.GetPos();
                }
                else
                {
                    UI_bat.transform.position = BChar.GetTopPos();
                }
                UI_bat.GetComponent<EffectView>().TextOut(BChar.Info.Ally, I2.Loc.ScriptLocalization.UI_Battle.Endure);
            }
        }
    }
}
