/*
 * Survival buffs. B_Ruby_10_Rare keeps its holder alive once. Whenever HP is at 0 or below,
 * whether in Init or on any HP change, it sets HP to 1, removes itself, strips the holder's
 * removable visible debuffs and shows the Endure text. B_Ruby_10_Rare_1 is a short guard of 60
 * defense and 100 crit that ends on the first damaging hit.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameDataEditor;

namespace Ruby
{
    public class B_Ruby_10_Rare_1 : Buff, IP_Hit
    {
       
        public void Hit(SkillParticle SP, int Dmg, bool Cri)
        {
            // Any hit of at least 1 damage removes this buff by its key, so the bonuses last only
            // until the first damaging hit.
            if (Dmg >= 1)
            {
                BChar.BuffRemove("B_Ruby_10_Rare_1");
            }
        }
        public override void Init()
        {
            base.Init();
            PlusStat.def = 60f;
            PlusStat.cri = 100f;
        }
    }
    public class B_Ruby_10_Rare : Buff, IP_HPChange
    {

        public override void Init()
        {
            // The check runs before base.Init, so a holder already at 0 HP when the buff is
            // applied is saved at once, not only on a later HP change.
            if (BChar.HP <= 0)
            {
                BChar.HP = 1;
                SelfDestroy();
                // Debuffs are gathered first and removed in a second loop, so BuffRemove doesn't
                // change BChar.Buffs while it is being enumerated. A debuff qualifies only if it
                // can be disabled, isn't hidden and isn't already being destroyed.
                List<Buff> Debuffs = new List<Buff>();
                foreach(Buff Debuff in BChar.Buffs)
                {
                    if (Debuff.BuffData.Debuff && !Debuff.BuffData.Cantdisable && !Debuff.BuffData.Hide && !Debuff.DestroyBuff)
                    {
                        Debuffs.Add(Debuff);
                    }
                }
                foreach (Buff Debuff in Debuffs)
                {
                    BChar.BuffRemove(Debuff.BuffData.Key);
                }

                GameObject Tex = Misc.UIInst(BChar.BattleInfo.EffectViewOb);
                // Allies get the Endure text at their position, enemies at their top position.
                if (BChar.Info.Ally)
                {
                    Tex.transform.position = BChar.GetPos();
                }
                else
                {
                    Tex.transform.position = BChar.GetTopPos();
                }
                Tex.GetComponent<EffectView>().TextOut(BChar.Info.Ally, I2.Loc.ScriptLocalization.UI_Battle.Endure);
            }
            base.Init();
        }
        public void HPChange(BattleChar Char, bool Healed)
        {
            // This is the same one-time rescue as Init, run on every HP change; SelfDestroy comes
            // first so the buff ends with this save.
            if (BChar.HP <= 0)
            {
                BChar.HP = 1;
                SelfDestroy();
                List<Buff> Debuffs = new List<Buff>();
                foreach (Buff Debuff in BChar.Buffs)
                {
                    if (Debuff.BuffData.Debuff && !Debuff.BuffData.Cantdisable && !Debuff.BuffData.Hide && !Debuff.DestroyBuff)
                    {
                        Debuffs.Add(Debuff);
                    }
                }
                foreach (Buff Debuff in Debuffs)
                {
                    BChar.BuffRemove(Debuff.BuffData.Key);
                }

                GameObject Tex = Misc.UIInst(BChar.BattleInfo.EffectViewOb);
                if (BChar.Info.Ally)
                {
                    Tex.transform.position = BChar.GetPos();
                }
                else
                {
                    Tex.transform.position = BChar.GetTopPos();
                }
                Tex.GetComponent<EffectView>().TextOut(BChar.Info.Ally, I2.Loc.ScriptLocalization.UI_Battle.Endure);
            }
        }
    }
}
