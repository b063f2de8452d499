/*
 * Finisher skill extension. After use it adds a temporary S_Ruby_8 to the hand, then queues one
 * bonus shot per card in the ally hand, each at a random living enemy. Whisles first plays sound,
 * lowers the BGM bus and darkens the background. PlusAttack coroutines then fire the shots in
 * order, the last one restoring the bus volume, and BackgroundOff clears the darkening.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using GameDataEditor;
using DarkTonic.MasterAudio;
using RALRARIA;
namespace Ruby
{
    public class S_Ruby_11_Rare : Skill_Extended
    {
        public override void SkillUseSingleAfter(Skill SkillD, List<BattleChar> Targets)
        {
            base.SkillUseSingleAfter(SkillD, Targets);
            Skill Skill1 = Skill.TempSkill("S_Ruby_8", BChar, BChar.MyTeam);
            Skill1.isExcept = true;
            BattleSystem.instance.AllyTeam.Add(Skill1);
            List<BattleChar> BonusTargets = new List<BattleChar>();

            // One target is drawn per entry in AllyTeam.Skills, counted after S_Ruby_8 is added,
            // and the same enemy may be drawn more than once.
            for (int i = 0; i < BattleSystem.instance.AllyTeam.Skills.Count; i++)
            {
                BonusTargets.Add(BattleSystem.instance.EnemyTeam.AliveChars.Random());
            }
            BattleSystem.DelayInput(Whisles());
            for (int i = 0; i < BonusTargets.Count; i++)
            {
                // Flags go by position: a single shot is both first and last, and with 4 shots
                // index 0 is first, index 3 is last, and indices 1 and 2 are neither.
                if (BonusTargets.Count == 1)
                {
                    BattleSystem.DelayInput(PlusAttack(BonusTargets[i], true, true));
                    
                }
                else if (i == BonusTargets.Count - 1)
                {
                    BattleSystem.DelayInput(PlusAttack(BonusTargets[i], true, false));
                }else if(i == 0)
                {
                    BattleSystem.DelayInput(PlusAttack(BonusTargets[i], false, true));
                }
                else
                {
                    BattleSystem.DelayInput(PlusAttack(BonusTargets[i], false, false));
                }
            }
            BattleSystem.DelayInputAfter(BackgroundOff());

        }

        public IEnumerator Whisles()
        {
            try
            {
                List<string> whisles = new List<string>();
                for(int i = 1; i <= 5; i++)
                {
                    // This builds the five numbered variants, (1) to (5), and plays one at random
                    // along with the wind sound.
                    whisles.Add("Ruby_CharacterMod-ModtheArk\\music.asset:DualWhisles" + " (" + i + ")");
                }
                
                MasterAudio.PlaySound(whisles.Random(), 1f, null, 0f, null, null, false, false);
                
                MasterAudio.PlaySound("Ruby_CharacterMod-ModtheArk\\music.asset:WesternWind", 1f, null, 0f, null, null, false, false);
                // Boss battles fade the BGM bus and other battles fade BattleBGM, using 0.2 and
                // 0.5; the last PlusAttack fades the same bus back with 1 and 1.
                if (BattleSystem.instance.BossBattle)
                {
                    ModtheAudio.FadeBusToVolume("BGM", 0.2f, 0.5f, false, false);
                }
                else
                {
                    ModtheAudio.FadeBusToVolume("BattleBGM", 0.2f, 0.5f, false, false);
                }

                BattleSystem.instance.BlackBackground.SetBackgroundDirect(0.5f,1.5f);
            }
            catch
            {

            }
            yield return new WaitForSecondsRealtime(2.75f);
            yield break;
        }
        public IEnumerator BackgroundOff()
        {
            try
            {
               
                BattleSystem.instance.BlackBackground.SetBackgroundDirectOff();
            }
            catch
            {
                
            }
            yield return null;

        }
        public IEnumerator PlusAttack(BattleChar Target, bool LastHit, bool FirstHit)
        {
            try
            {
                // A target that died before its turn is swapped for a random living enemy, and if
                // that fails the original target is kept.
                if (Target.IsDead)
                {
                    Target = BattleSystem.instance.EnemyTeam.AliveChars.Random();
                }
            }
            catch
            {

            }
            // The coroutine waits one physics step before firing.
            yield return new WaitForFixedUpdate();
            try
            {
                
                Skill Temps = Skill.TempSkill("S_Ruby_11_Rare", BChar, BChar.MyTeam);
                Temps.Counting = 0;
                Temps.FreeUse = true;
                Temps.PlusHit = true;
               
                if (!LastHit)
                {
                    // Every shot except the last sets NoAttackTimeWait.
                    Temps.NoAttackTimeWait = true;
                   
                }
                BChar.ParticleOut(Temps, Target);
               


            }
            catch
            {
                
            }
            if (LastHit)
            {
                // After the last shot there is a 1-second real-time wait before the bus that
                // Whisles faded is restored.
                yield return new WaitForSecondsRealtime(1f);
                if (BattleSystem.instance.BossBattle)
                {
                    ModtheAudio.FadeBusToVolume("BGM", 1f, 1f, false, false);
                }
                else
                {
                    ModtheAudio.FadeBusToVolume("BattleBGM", 1f, 1f, false, false);
                }
            }
            yield break;
        }



    }

}
