/*
 * Taunt buff that also lowers its holder's hit and dodge by 10 each, reapplied every frame so the
 * values stay fixed.
 */
using UnityEngine;
using GameDataEditor;

namespace Ruby
{
    public class B_Ruby_12_T : B_Taunt, IP_SkillUse_User, IP_Awake
    {
        public override void Init()
        {
            base.Init();
            PlusStat.hit = -10;
            PlusStat.dod = -10;
        }
        public override void FixedUpdate()
        {
            base.FixedUpdate();
            PlusStat.hit = -10;
            PlusStat.dod = -10;
        }
    }
}
