/*
 * Tests Ruby's buffs, each on the fresh battle that BattleTest builds. BuffAdd makes the class
 * named by the key and stacks a repeated key on the same buff. The tests then call the buff's
 * hooks directly, as the game would, and read back its stats, the buffs left on each char, and
 * what the battle recorded in Uses, Forced and the effect views.
 */
using System.Collections.Generic;
using Ruby;
using Xunit;

public class BuffTests : BattleTest
{
    /// <summary>
    /// Two BuffAdd calls on one key give a single buff with StackNum 2. The stats are read after
    /// FixedUpdate: 2 stacks × 5 gives 10 damage percent and 10 dodge.
    /// </summary>
    [Fact]
    public void B_Ruby_2_gives_5_percent_damage_and_5_dodge_a_stack()
    {
        ruby.BuffAdd("B_Ruby_2", ruby);
        Buff buff = ruby.BuffAdd("B_Ruby_2", ruby);

        buff.FixedUpdate();

        Assert.Equal((10f, 10f), (buff.PlusPerStat.Damage, buff.PlusStat.dod));
    }

    /// <summary>
    /// BuffAdd leaves Description unset, so the test sets it by hand. With two stacks, &amp;a is
    /// expected to read 20, which is 10 per stack.
    /// </summary>
    [Fact]
    public void B_Ruby_2_T_description_shows_10_percent_a_stack()
    {
        enemy.BuffAdd("B_Ruby_2_T", ruby);
        Buff mark = enemy.BuffAdd("B_Ruby_2_T", ruby);
        mark.BuffData.Description = "Takes &a% more";

        Assert.Equal("Takes 20% more", mark.DescExtended());
    }

    /// <summary>
    /// The attack list holds a char from the side opposite the holder, so it is expected to be
    /// replaced in place by the giver, ruby. The support list holds enemy2, on the holder's own
    /// side, and stays as it was.
    /// </summary>
    [Fact]
    public void B_Ruby_0_turns_the_holders_attacks_on_the_other_side_onto_its_giver()
    {
        B_Ruby_0 taunt = (B_Ruby_0)enemy.BuffAdd("B_Ruby_0", ruby);
        List<BattleChar> attack = new List<BattleChar> { battle.AddChar<BattleAlly>("Ally", 80) };
        List<BattleChar> support = new List<BattleChar> { enemy2 };

        taunt.SkillUse(null, attack);
        taunt.SkillUse(null, support);

        Assert.True(taunt.PlusStat.Weak);
        Assert.Equal(new BattleChar[] { ruby }, attack);
        Assert.Equal(new BattleChar[] { enemy2 }, support);
    }

    /// <summary>
    /// Dodge starts at 5. Only the hit of 3 taken while alive counts: the hit of 0 and the hit
    /// after IsDead is set do not. So dodge is 5 + 10 = 15.
    /// </summary>
    [Fact]
    public void B_Ruby_0_S_dodge_grows_10_with_each_damaging_hit_taken_alive()
    {
        B_Ruby_0_S buff = (B_Ruby_0_S)ruby.BuffAdd("B_Ruby_0_S", ruby);
        Assert.Equal(5f, buff.PlusStat.dod);

        buff.Hit(Hit(enemy, ruby), 3, false);
        buff.Hit(Hit(enemy, ruby), 0, false);
        ruby.IsDead = true;
        buff.Hit(Hit(enemy, ruby), 3, false);
        buff.FixedUpdate();

        Assert.Equal(15f, buff.PlusStat.dod);
    }

    /// <summary>
    /// The ally, added as BattleAlly, is on ruby's side, so its hit of 5 keeps the buff, as does a
    /// skill without IsDamage. Any enemy hit ends a fresh buff, even one of 0 damage.
    /// </summary>
    [Fact]
    public void B_Ruby_4_lowers_hit_and_dodge_until_a_damaging_skill_or_an_enemy_hit()
    {
        BattleAlly ally = battle.AddChar<BattleAlly>("Ally", 80);
        B_Ruby_4 buff = (B_Ruby_4)ruby.BuffAdd("B_Ruby_4", ruby);
        Assert.Equal((-15f, -15f), (buff.PlusStat.hit, buff.PlusStat.dod));
        Skill damaging = Card("S_Any");
        damaging.IsDamage = true;

        buff.SkillUseAfter(Card("S_Any"));
        buff.Hit(Hit(ally, ruby), 5, false);
        Assert.True(ruby.BuffFind("B_Ruby_4"));
        buff.SkillUseAfter(damaging);
        Assert.False(ruby.BuffFind("B_Ruby_4"));

        B_Ruby_4 second = (B_Ruby_4)ruby.BuffAdd("B_Ruby_4", ruby);
        second.Hit(Hit(enemy, ruby), 0, false);
        Assert.False(ruby.BuffFind("B_Ruby_4"));
    }

    /// <summary>
    /// Dodging enemy and enemy's hit of 1 each add a mark, so enemy ends with 2 stacks. enemy2's
    /// hit of 0 and the ally's hit mark no one.
    /// </summary>
    [Fact]
    public void B_Ruby_5_S_raises_aggro_and_marks_whoever_it_dodges_or_who_hits_it()
    {
        BattleAlly ally = battle.AddChar<BattleAlly>("Ally", 80);
        B_Ruby_5_S buff = (B_Ruby_5_S)ruby.BuffAdd("B_Ruby_5_S", ruby);
        Assert.Equal(34f, buff.PlusStat.AggroPer);

        buff.Dodge(ruby, Hit(enemy, ruby));
        buff.Hit(Hit(enemy, ruby), 1, false);
        buff.Hit(Hit(enemy2, ruby), 0, false);
        buff.Hit(Hit(ally, ruby), 5, false);

        Assert.Equal(2, enemy.BuffReturn("B_Ruby_2_T").StackNum);
        Assert.False(enemy2.BuffFind("B_Ruby_2_T"));
        Assert.False(ally.BuffFind("B_Ruby_2_T"));
    }

    /// <summary>
    /// Two stacks give 40 dodge and Strength. The first counter goes through ForceAction into
    /// Forced as a free S_Ruby_4. enemy2's hit of 4 and its dodge fire straight into Uses; its hit
    /// of 0 fires nothing.
    /// </summary>
    [Fact]
    public void B_Ruby_7_S_forces_one_counter_then_fires_the_rest_at_once()
    {
        ruby.BuffAdd("B_Ruby_7_S", ruby);
        B_Ruby_7_S buff = (B_Ruby_7_S)ruby.BuffAdd("B_Ruby_7_S", ruby);
        buff.FixedUpdate();
        Assert.Equal((40f, true), (buff.PlusStat.dod, buff.PlusStat.Strength));

        buff.Dodge(ruby, Hit(enemy, ruby));
        buff.Hit(Hit(enemy2, ruby), 0, false);
        buff.Hit(Hit(enemy2, ruby), 4, false);
        buff.Dodge(ruby, Hit(enemy2, ruby));

        (Skill forced, BattleChar at) = Assert.Single(battle.Forced);
        Assert.Equal(("S_Ruby_4", enemy, true), (forced.MySkill.KeyID, at, forced.FreeUse));
        Assert.Equal(new[] { "S_Ruby_4>Enemy2", "S_Ruby_4>Enemy2" }, Fired);
    }

    /// <summary>
    /// Of three debuffs, only the plain one is cleared: Cantdisable and Hide keep theirs. HP 0
    /// becomes 1, the buff removes itself, and one effect view shows Endure.
    /// </summary>
    [Fact]
    public void B_Ruby_10_Rare_saves_the_holder_once_at_1_HP_and_clears_its_dispellable_debuffs()
    {
        Buff debuff = ruby.BuffAdd("B_Debuff", enemy);
        Buff kept = ruby.BuffAdd("B_Kept", enemy);
        Buff hidden = ruby.BuffAdd("B_Hidden", enemy);
        debuff.BuffData.Debuff = kept.BuffData.Debuff = kept.BuffData.Cantdisable = hidden.BuffData.Debuff = hidden.BuffData.Hide = true;
        B_Ruby_10_Rare save = (B_Ruby_10_Rare)ruby.BuffAdd("B_Ruby_10_Rare", ruby);
        ruby.HP = 0;

        save.HPChange(ruby, false);

        Assert.Equal(1, ruby.HP);
        Assert.False(ruby.BuffFind("B_Debuff"));
        Assert.True(ruby.BuffFind("B_Kept") && ruby.BuffFind("B_Hidden"));
        Assert.False(ruby.BuffFind("B_Ruby_10_Rare"));
        Assert.Equal(new[] { "Endure" }, Shown());
    }

    /// <summary>
    /// BuffAdd runs Init, so a holder already at or below 0 HP is saved during BuffAdd: -3 becomes
    /// 1.
    /// </summary>
    [Fact]
    public void B_Ruby_10_Rare_given_at_0_HP_saves_at_once()
    {
        enemy.HP = -3;

        enemy.BuffAdd("B_Ruby_10_Rare", ruby);

        Assert.Equal(1, enemy.HP);
        Assert.False(enemy.BuffFind("B_Ruby_10_Rare"));
        Assert.Equal(new[] { "Endure" }, Shown());
    }

    [Fact]
    public void B_Ruby_10_Rare_1_gives_defence_and_crit_until_a_hit_of_at_least_1()
    {
        B_Ruby_10_Rare_1 buff = (B_Ruby_10_Rare_1)ruby.BuffAdd("B_Ruby_10_Rare_1", ruby);
        Assert.Equal((60f, 100f), (buff.PlusStat.def, buff.PlusStat.cri));

        buff.Hit(Hit(enemy, ruby), 0, false);
        Assert.True(ruby.BuffFind("B_Ruby_10_Rare_1"));
        buff.Hit(Hit(enemy, ruby), 1, false);
        Assert.False(ruby.BuffFind("B_Ruby_10_Rare_1"));
    }

    /// <summary>
    /// enemy2's hit of 0 fires nothing. enemy's hit of 6 sends a copy of its S_Enemy back at enemy,
    /// with FreeUse and PlusHit set.
    /// </summary>
    [Fact]
    public void B_Ruby_12_S_returns_the_first_damaging_hit_as_a_free_copy_and_ends()
    {
        B_Ruby_12_S buff = (B_Ruby_12_S)ruby.BuffAdd("B_Ruby_12_S", ruby);

        buff.Hit(Hit(enemy2, ruby), 0, false);
        Assert.Empty(battle.Uses);
        buff.Hit(Hit(enemy, ruby), 6, false);

        (Skill copy, BattleChar at) = Assert.Single(battle.Uses);
        Assert.Equal(("S_Enemy", enemy, true, true), (copy.MySkill.KeyID, at, copy.FreeUse, copy.PlusHit));
        Assert.False(ruby.BuffFind("B_Ruby_12_S"));
    }

    [Fact]
    public void B_Ruby_12_T_is_a_taunt_with_10_less_hit_and_dodge()
    {
        Buff taunt = enemy.BuffAdd("B_Ruby_12_T", ruby);
        taunt.FixedUpdate();

        Assert.IsAssignableFrom<B_Taunt>(taunt);
        Assert.Equal((-10f, -10f), (taunt.PlusStat.hit, taunt.PlusStat.dod));
    }
}
