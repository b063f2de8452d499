using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The battle, the plugin's patch and the audio are the host's shared state: tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the host's part: a new battle for each test, with Ruby (level 6) against two enemies of 80 HP.</summary>
public abstract class BattleTest
{
    protected readonly BattleSystem battle = new GameObject("Battle").AddComponent<BattleSystem>();
    protected readonly BattleAlly ruby;
    protected readonly BattleEnemy enemy, enemy2;

    // The game loads the mod before any battle, so that its keys find the mod's classes.
    static BattleTest() => System.Reflection.Assembly.Load("Ruby");

    protected BattleTest()
    {
        ruby = battle.AddChar<BattleAlly>("Ruby", 80);
        ruby.Info.LV = 6;
        enemy = battle.AddChar<BattleEnemy>("Enemy", 80);
        enemy2 = battle.AddChar<BattleEnemy>("Enemy2", 80);
    }

    /// <summary>The five rare cards that S_Ruby_9_Rare and Relic_Ruby choose from.</summary>
    protected static readonly string[] Rares = { "S_Ruby_9_Rare_0", "S_Ruby_9_Rare_1", "S_Ruby_9_Rare_2", "S_Ruby_9_Rare_3", "S_Ruby_9_Rare_4" };

    /// <summary>Ruby's card of that key, as the game makes it.</summary>
    protected Skill Card(string key, BattleChar master = null) => Skill.TempSkill(key, master ?? ruby, battle.AllyTeam);

    /// <summary>The card's own Skill_Extended, named by its key.</summary>
    protected static T Ext<T>(Skill skill) => skill.AllExtendeds.OfType<T>().Single();

    /// <summary>Passives and items are made by the game from their data, then started.</summary>
    protected T Give<T>(T passive, BattleChar holder) where T : PassiveBase
    {
        passive.BChar = holder;
        passive.Init();
        return passive;
    }

    /// <summary>An enemy cast that comes due now (speed 0).</summary>
    protected static CastingSkill Due(BattleEnemy caster, string key = "S_Enemy")
    {
        CastingSkill cast = new CastingSkill { skill = Skill.TempSkill(key, caster), Usestate = caster };
        caster.SkillQueue.Add(cast);
        return cast;
    }

    /// <summary>The card counts while an enemy cast comes due, and the game ticks it.</summary>
    protected Skill CountedDue(string key)
    {
        Skill card = Card(key);
        card.IsNowCounting = true;
        Due(enemy);
        card.AllExtendeds[0].FixedUpdate();
        return card;
    }

    protected static SkillParticle Hit(BattleChar user, params BattleChar[] targets) =>
        new SkillParticle { SkillData = Skill.TempSkill("S_Enemy", user), UseStatus = user, TargetChar = targets.ToList() };

    /// <summary>Each skill played, as "key>target".</summary>
    protected List<string> Fired => battle.Uses.Select(u => u.skill.MySkill.KeyID + ">" + u.target.Info.KeyData).ToList();

    protected static List<string> Keys(IEnumerable<Skill> skills) => skills.Select(s => s.MySkill.KeyID).ToList();

    /// <summary>The texts shown by the battle's effect views.</summary>
    protected List<string> Shown()
    {
        Transform views = battle.EffectViewOb.transform;
        return Enumerable.Range(0, views.childCount).Select(i => views.GetChild(i).GetComponent<EffectView>().Text).ToList();
    }
}
