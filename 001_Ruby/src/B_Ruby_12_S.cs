/*
 * Counter-stance buff. While it lasts it keeps its effect object shown above the holder. The first
 * damaging hit on a living holder ends the buff and fires a free copy of the incoming skill back
 * at SP.UseStatus.
 */
using UnityEngine;
using GameDataEditor;

namespace Ruby
{
    public class B_Ruby_12_S : Buff, IP_Hit
    {
        public override void Init()
        {
            base.Init();
        }
        public override void FixedUpdate()
        {
            base.FixedUpdate();
            // Any exception is swallowed and the work is retried next frame, for example when BE
            // doesn't exist yet or when the holder isn't a BattleAlly, which makes the cast null.
            try
            {
                BE.gameObject.SetActive(true);

                // Scale, parent and child layer are set together, and only while the scale is not
                // yet 50 by 50.
                if (BE.transform.localScale != new Vector3(50f, 50f, 1f))
                {
                    BE.transform.localScale = new Vector3(50f, 50f, 1f);
                    BE.transform.SetParent((BChar as BattleAlly).BuffEffectLayer_1);
                    BE.transform.GetChild(0).gameObject.layer = 1;
                }

                if (BE.transform.localPosition != new Vector3(0f, 40f, 0f))
                {
                    BE.transform.localPosition = new Vector3(0f, 40f, 0f);
                }

            }
            catch
            {

            }
        }
        public void Hit(SkillParticle SP, int Dmg, bool Cri)
        {
            if (Dmg >= 1 && !BChar.IsDead)
            {
                // The buff is destroyed before the counter is fired; the cloned skill is free and
                // marked PlusHit.
                SelfDestroy();
                Skill CounterSkill = SP.SkillData.CloneSkill(false, null, null, false);
                CounterSkill.PlusHit = true;
                CounterSkill.FreeUse = true;
                BChar.ParticleOut(CounterSkill, SP.UseStatus);
            }
        }
        
    }
}
