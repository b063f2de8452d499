/*
 * Two buffs: a taunt that marks its holder Weak and sends enemy-side skills to Usestate_L, and a
 * dodge buff that grows with each damaging hit its holder takes.
 */
using System.Collections.Generic;
using UnityEngine;
using GameDataEditor;
using System.Runtime;
using System.Security.AccessControl;

namespace Ruby
{
    public class B_Ruby_0 : B_Taunt, IP_Awake, IP_SkillUse_User
    {
        public override void Init()
        {
            base.Init();
            PlusStat.Weak = true;
        }
        public override void SkillUse(Skill SkillD, List<BattleChar> Targets)
        {
            // When the first target is on the other side from the holder, the whole target list is
            // replaced by Usestate_L; same-side targeting passes through unchanged.
            if (Targets[0].Info.Ally == BChar.Info.Ally)
            {
            }
            else
            {
                Targets.Clear();
                Targets.Add(Usestate_L);
            }

            base.SkillUse(SkillD, Targets);
        }

    }
    public class B_Ruby_0_S : Buff, IP_Hit
    {
        int hitCount = 0;
        public override void Init()
        {
            base.Init();
            hitCount = 0;
            PlusStat.dod = 5f;
        }
        public override void FixedUpdate()
        {
            base.FixedUpdate();
            // Dodge is recomputed every frame from the hit count, so two damaging hits give 5 + 20
            // = 25.
            PlusStat.dod = 5 + (10 * hitCount);
        }
        public void Hit(SkillParticle SP, int Dmg, bool Cri)
        {
            // Only hits of at least 1 damage on a living holder count; Init resets the count to 0.
            if (Dmg >= 1 && !BChar.IsDead)
            {
                hitCount++;
            }
        }
    }

}
