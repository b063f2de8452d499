/*
 * Checks Ruby's passive, her revolver buff, both pieces of her equipment and her relic. Each test
 * calls their hooks directly on the shared BattleTest fixture, then reads HP, deaths, buffs, the
 * enemy cast list and the allied hand. The execute tests all go through DamagingHit and a fixed
 * damage figure, so the only things that vary are the target's HP, Ruby's level and the boss flag.
 * The revolver tests feed draws and due enemy casts into one B_Ruby_P and count the free shots in
 * battle.Uses.
 */
using System.Linq;
using RALRARIA;
using Ruby;
using UnityEngine;
using Xunit;

public class PassiveTests : BattleTest
{
    /// <summary>
    /// Builds a hit from ruby on the given targets and flags it as damage, so every execute test
    /// hands AttackEffect a particle marked as a damaging skill.
    /// </summary>
    SkillParticle DamagingHit(params BattleChar[] targets)
    {
        SkillParticle hit = Hit(ruby, targets);
        hit.SkillData.IsDamage = true;
        return hit;
    }

    [Fact]
    public void BattleStart_gives_Ruby_the_revolver()
    {
        Give(new P_Ruby(), ruby).BattleStart(battle);

        Assert.IsType<B_Ruby_P>(ruby.BuffReturn("B_Ruby_P"));
    }

    [Fact]
    public void Passive_executes_each_weakened_target_and_stacks_a_kill_buff()
    {
        // One 10-damage hit covers both targets, so both are expected to die and B_Ruby_2 should
        // end at 2 stacks, one per kill.
        enemy.HP = 20;
        enemy2.HP = 1;

        Give(new P_Ruby(), ruby).AttackEffect(enemy, DamagingHit(enemy, enemy2), 10, false);

        Assert.True(enemy.IsDead && enemy2.IsDead);
        Assert.Equal(2, ruby.BuffReturn("B_Ruby_2").StackNum);
    }

    /// <summary>
    /// Each row sits at one edge. HP 21 at level 6 survives, while HP 4 at level 3 dies but HP 5 at
    /// level 5 lives. Level 2 never executes, a boss at 1 HP is spared, and 0 damage does nothing
    /// even at 1 HP.
    /// </summary>
    [Theory]
    [InlineData(6, 21, false, 10, false)] // over the 25% line
    [InlineData(3, 4, false, 10, true)]   // levels 3 to 5 execute at 5%
    [InlineData(5, 5, false, 10, false)]
    [InlineData(2, 1, false, 10, false)]  // below level 3, never
    [InlineData(6, 1, true, 10, false)]   // bosses are spared
    [InlineData(6, 1, false, 0, false)]   // a hit for 0 does nothing
    public void Passive_execute_line_follows_level_boss_and_damage(int level, int hp, bool boss, int damage, bool executed)
    {
        ruby.Info.LV = level;
        enemy.HP = hp;
        enemy.Boss = boss;

        Give(new P_Ruby(), ruby).AttackEffect(enemy, DamagingHit(enemy), damage, false);

        Assert.Equal(executed, enemy.IsDead);
        // The kill buff has to track the execute exactly: it is present when the target died and
        // absent when it lived.
        Assert.Equal(executed, ruby.BuffFind("B_Ruby_2"));
    }

    [Fact]
    public void Sixth_draw_fires_a_free_shot_at_an_enemy_and_reloads()
    {
        // The revolver is added straight onto ruby rather than through P_Ruby, so these tests do
        // not depend on BattleStart.
        B_Ruby_P revolver = (B_Ruby_P)ruby.BuffAdd("B_Ruby_P", ruby);
        void Draws(int count, bool notDraw = false)
        {
            for (int i = 0; i < count; i++) battle.StartCoroutine(revolver.Draw(Card("S_Ruby_1"), notDraw));
        }

        // Draws flagged notDraw must not load a chamber: six of them fire nothing. After that,
        // five real draws still fire nothing, and the sixth fires a free S_Ruby_4 at a living
        // enemy. Five more draws stay at one use, which shows the count starts over after the
        // shot.
        Draws(6, notDraw: true);
        Assert.Empty(battle.Uses);
        Draws(5);
        Assert.Empty(battle.Uses);
        Draws(1);
        (Skill shot, BattleChar target) = Assert.Single(battle.Uses);
        Assert.Equal("S_Ruby_4", shot.MySkill.KeyID);
        Assert.True(shot.FreeUse);
        Assert.Contains(target, battle.EnemyTeam.AliveChars);
        Draws(5);
        Assert.Single(battle.Uses);
    }

    [Fact]
    public void Revolver_loads_each_due_enemy_cast_once_a_turn()
    {
        B_Ruby_P revolver = (B_Ruby_P)ruby.BuffAdd("B_Ruby_P", ruby);
        Due(enemy);
        // Three FixedUpdates load the single due cast only once, so four draws plus that cast make
        // five and no shot fires. After Turn, the same cast loads again and makes six.
        for (int i = 0; i < 3; i++) revolver.FixedUpdate();
        for (int i = 0; i < 4; i++) battle.StartCoroutine(revolver.Draw(Card("S_Ruby_1"), false));
        Assert.Empty(battle.Uses);

        revolver.Turn();
        revolver.FixedUpdate();

        Assert.Single(battle.Uses);
    }

    [Fact]
    public void Revolver_drops_the_golems_casts_once_its_S_Golem_3_was_counted()
    {
        BattleEnemy golem = battle.AddChar<BattleEnemy>("Boss_Golem", 300);
        CastingSkill golemCast = Due(golem, "S_Golem_3");
        CastingSkill other = Due(enemy);
        battle.EnemyCastSkills.AddRange(new[] { golemCast, other });
        B_Ruby_P revolver = (B_Ruby_P)ruby.BuffAdd("B_Ruby_P", ruby);

        // The first FixedUpdate counts the golem's S_Golem_3 but leaves it in place. The second
        // removes only that cast and keeps the other enemy's.
        revolver.FixedUpdate();
        Assert.Equal(2, battle.EnemyCastSkills.Count);
        revolver.FixedUpdate();

        Assert.Equal(other, Assert.Single(battle.EnemyCastSkills));
    }

    [Fact]
    public void Equip_Ruby_0_gives_its_stats_and_executes_at_25_percent_for_a_female_holder_else_5()
    {
        BattleAlly hein = battle.AddChar<BattleAlly>("Hein", 80);
        Equip_Ruby_0 rubys = Give(new Equip_Ruby_0(), ruby);
        Equip_Ruby_0 heins = Give(new Equip_Ruby_0(), hein);
        Assert.Equal((2f, 5f, 5f), (rubys.PlusStat.atk, rubys.PlusStat.cri, rubys.PlusStat.dod));
        enemy.HP = 20;
        enemy2.HP = 20;
        // While a Ruby_CharactorModPlugin is loaded, ruby counts as female, so her copy executes
        // the enemy at HP 20 and Hein's copy leaves HP 20 alone. The finally block destroys the
        // loader so later tests see the plugin gone. Hein's copy then executes at HP 4.
        GameObject loader = new GameObject("BepInEx");
        loader.AddComponent<Ruby_CharactorModPlugin>();
        try
        {
            rubys.AttackEffect(enemy, DamagingHit(enemy), 10, false);
            heins.AttackEffect(enemy2, DamagingHit(enemy2), 10, false);
        }
        finally
        {
            Object.Destroy(loader);
        }

        Assert.True(enemy.IsDead);
        Assert.Equal(1, ruby.BuffReturn("B_Ruby_2").StackNum);
        Assert.False(enemy2.IsDead);
        enemy2.HP = 4;
        heins.AttackEffect(enemy2, DamagingHit(enemy2), 10, false);
        Assert.True(enemy2.IsDead);
    }

    [Fact]
    public void Equip_Ruby_1_gives_its_stats_and_a_1_AP_counter_each_turn()
    {
        Equip_Ruby_1 equip = Give(new Equip_Ruby_1(), ruby);
        Assert.Equal((20f, 5f, 1f, 1f, -2f), (equip.PlusStat.HIT_DEBUFF, equip.PlusStat.hit, equip.PlusStat.atk, equip.PlusStat.spd, equip.PlusStat.reg));

        // One Turn must put exactly one S_Ruby_4 in hand, set to 1 AP and marked isExcept.
        equip.Turn();

        Skill card = Assert.Single(battle.AllyTeam.Skills);
        Assert.Equal(("S_Ruby_4", 1, true), (card.MySkill.KeyID, card.AP, card.isExcept));
    }

    [Fact]
    public void Relic_gives_a_living_ally_a_rare_card_on_turn_10()
    {
        // On turn 10 the relic has no random roll: one rare card goes to ruby, the living ally.
        battle.TurnNum = 10;

        Give(new Relic_Ruby(), ruby).Turn();

        Skill card = Assert.Single(battle.AllyTeam.Skills);
        Assert.Contains(card.MySkill.KeyID, Rares);
        Assert.True(card.isExcept);
        Assert.Equal(ruby, card.Master);
    }

    [Fact]
    public void Relic_rolls_10_percent_on_other_turns()
    {
        battle.TurnNum = 1;
        Relic_Ruby relic = Give(new Relic_Ruby(), ruby);

        // Over 1000 turns a 10% roll gives about 100 cards. The 50 to 150 window is wide enough
        // that random runs do not fail the test.
        for (int i = 0; i < 1000; i++) relic.Turn();

        Assert.InRange(battle.AllyTeam.Skills.Count, 50, 150);
    }
}
