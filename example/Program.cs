// The start: plays the host's part once (the BepInEx loader, then the game with its battle and hooks) through
// the mod's own classes and the stand-in in stubs/, and prints what the mod computes.
using System;
using System.Linq;
using RALRARIA;
using Ruby;
using UnityEngine;

// BepInEx loads the plugin: its Awake applies the Harmony patch to Misc.IsFemale.
GameObject loader = new GameObject("BepInEx");
loader.AddComponent<Ruby_CharactorModPlugin>();
Console.WriteLine($"Misc.IsFemale(\"Ruby\") = {Misc.IsFemale("Ruby")}");

// The battle: Ruby, level 6 with her passive, against two enemies.
BattleSystem battle = new GameObject("Battle").AddComponent<BattleSystem>();
BattleAlly ruby = battle.AddChar<BattleAlly>("Ruby", 80);
ruby.Info.LV = 6;
BattleEnemy[] enemies = { battle.AddChar<BattleEnemy>("Enemy_1", 80), battle.AddChar<BattleEnemy>("Enemy_2", 80) };
P_Ruby passive = new P_Ruby { BChar = ruby };
passive.Init();
passive.BattleStart(battle);
Console.WriteLine("Battle start.");
PrintBuffs();

// Six draws load the revolver; the sixth fires.
B_Ruby_P revolver = (B_Ruby_P)ruby.BuffReturn("B_Ruby_P");
for (int i = 1; i <= 6; i++)
{
    Console.WriteLine($"Draw {i}.");
    BattleSystem.DelayInput(revolver.Draw(Skill.TempSkill("S_Ruby_1", ruby, battle.AllyTeam), false));
    PrintShots();
}

// Ruby's hit leaves Enemy_1 at 15 of 80 HP, under a quarter: the passive executes it.
Skill hit = Skill.TempSkill("S_Ruby_4", ruby, battle.AllyTeam);
hit.IsDamage = true;
enemies[0].HP = 15;
Console.WriteLine("Ruby hits Enemy_1 for 65.");
PrintEnemies();
passive.AttackEffect(enemies[0], new SkillParticle { SkillData = hit, TargetChar = { enemies[0] }, UseStatus = ruby }, 65, false);
PrintEnemies();
PrintBuffs();

void PrintBuffs() =>
    Console.WriteLine("  Ruby's buffs: " + string.Join(", ", ruby.Buffs.Select(b => $"{b.BuffData.Key} x{b.StackNum}")));

void PrintShots()
{
    foreach ((Skill skill, BattleChar target) in battle.Uses) Console.WriteLine($"  fired {skill.MySkill.KeyID} at {target.Info.KeyData}");
    battle.Uses.Clear();
}

void PrintEnemies()
{
    foreach (BattleEnemy enemy in enemies)
        Console.WriteLine($"  {enemy.Info.KeyData}: {enemy.HP}/{enemy.GetStat.maxhp} HP{(enemy.IsDead ? ", dead" : "")}");
}
