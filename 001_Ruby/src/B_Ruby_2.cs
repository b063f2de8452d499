/*
 * Stacking buffs. B_Ruby_2 adds 5 to PlusPerStat.Damage and 5 dodge per stack. B_Ruby_2_T only
 * fills its description with 10 per stack.
 */
using System;
using UnityEngine;
using GameDataEditor;
using UnityEngine.SceneManagement;
using System.Runtime;
using System.Security.AccessControl;

namespace Ruby
{
    public class B_Ruby_2 : Buff
    {
        
        public override void Init()
        {
            PlusPerStat.Damage = 5 * StackNum;
            PlusStat.dod = 5 * StackNum;
            base.Init();
        }
        public override void FixedUpdate()
        {
            // Both values are recomputed each frame so stack changes apply, and 3 stacks give 15
            // to each.
            PlusPerStat.Damage = 5 * StackNum;
            PlusStat.dod = 5 * StackNum;
            base.FixedUpdate();
        }
    }
    public class B_Ruby_2_T : Buff
    {
        public override string DescExtended()
        {           
            // &a shows StackNum × 10, the percentage S_Ruby_2 adds per stack, so 2 stacks read 20.
            return base.DescExtended().Replace("&a", (StackNum * 10).ToString());
        }
    }
}
