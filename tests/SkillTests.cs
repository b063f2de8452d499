/*
 * Exercises the S_Ruby card extensions, their buffs and the SkillEn_Ruby enforcements by calling
 * each hook by hand on the BattleTest fixture. Most cards branch on whether an enemy cast came due
 * while the card was counting. CountedDue sets up that case and a plain Card gives the quiet path,
 * so many tests run both. Results are read from Fired (entries in the form "key>target name"),
 * Uses, the hand through Keys, buffs, cast speeds and the static MasterAudio records.
 */
using System.Collections.Generic;
using System.Linq;
using DarkTonic.MasterAudio;
using GameDataEditor;
using Ruby;
using Xunit;

public class SkillTests : BattleTest
{
    /// <summary>
    /// Returns a mutable list, because hooks such as Targeted rewrite the target list in place.
    /// </summary>
    static List<BattleChar> On(params BattleChar[] targets) => targets.ToList();

    [Fact]
    public void S_Ruby_0_pulls_each_targets_first_cast_to_speed_1_and_adds_a_wait()
    {
        // The enemy holds casts at speeds 4 and 2, and enemy2 holds one. Only the first cast of
        // each target is pulled, so the expected speeds are 1 then 2 for the enemy and 1 for
        // enemy2, plus one wait for the allies.
        Due(enemy)._CastSpeed = 4;
        Due(enemy)._CastSpeed = 2;
        Due(enemy2);

        Ext<S_Ruby_0>(Card("S_Ruby_0")).SkillUseSingle(null, On(enemy, enemy2));

        Assert.Equal(new[] { 1, 2 }, enemy.SkillQueue.Select(c => c.CastSpeed));
        Assert.Equal(1, enemy2.SkillQueue[0].CastSpeed);
        Assert.Equal(1, battle.AllyTeam.WaitCount);
    }

    [Fact]
    public void S_Ruby_1_hit_puts_S_Ruby_0_in_hand_and_rests_the_target_when_a_cast_came_due()
    {
        Skill card = CountedDue("S_Ruby_1");

        // On the counted path a hit must put one excepted S_Ruby_0 in hand and give the target
        // Rest.
        Ext<S_Ruby_1>(card).AttackEffectSingle(enemy, null, 10, 0);

        Assert.True(Assert.Single(battle.AllyTeam.Skills).isExcept);
        Assert.Equal(new[] { "S_Ruby_0" }, Keys(battle.AllyTeam.Skills));
        Assert.True(enemy.BuffFind(GDEItemKeys.Buff_B_Common_Rest));
    }

    [Fact]
    public void Due_casts_count_only_while_the_card_counts_and_until_it_returns_to_hand()
    {
        // A card that was not counting sees the due cast on FixedUpdate yet gives no Rest. A
        // counted card loses its count once HandInit runs, when it returns to hand.
        S_Ruby_1 notCounting = Ext<S_Ruby_1>(Card("S_Ruby_1"));
        Due(enemy);
        notCounting.FixedUpdate();
        notCounting.AttackEffectSingle(enemy, null, 10, 0);
        Assert.False(enemy.BuffFind(GDEItemKeys.Buff_B_Common_Rest));

        S_Ruby_1 returned = Ext<S_Ruby_1>(CountedDue("S_Ruby_1"));
        returned.HandInit();
        returned.AttackEffectSingle(enemy2, null, 10, 0);
        Assert.False(enemy2.BuffFind(GDEItemKeys.Buff_B_Common_Rest));
    }

    [Fact]
    public void S_Ruby_2_follows_up_at_the_target_or_a_living_enemy_when_a_cast_came_due()
    {
        S_Ruby_2 ext = Ext<S_Ruby_2>(CountedDue("S_Ruby_2"));

        // The first follow-up goes at the named enemy. Once that enemy is dead, the second is
        // expected to retarget to Enemy2.
        ext.SkillUseSingleAfter(null, On(enemy));
        enemy.Dead(false);
        ext.SkillUseSingleAfter(null, On(enemy));

        Assert.Equal(new[] { "S_Ruby_2_0>Enemy", "S_Ruby_2_0>Enemy2" }, Fired);
    }

    [Fact]
    public void S_Ruby_3_marks_surviving_targets_when_a_cast_came_due_and_B_Ruby_3_weakens_by_stack()
    {
        // Enemy2 dies first, so only the surviving enemy should get the B_Ruby_2_T mark.
        enemy2.Dead(false);

        Ext<S_Ruby_3>(CountedDue("S_Ruby_3")).SkillUseSingleAfter(null, On(enemy, enemy2));

        Assert.True(enemy.BuffFind("B_Ruby_2_T"));
        Assert.False(enemy2.BuffFind("B_Ruby_2_T"));
        enemy.BuffAdd("B_Ruby_3", ruby);
        // After the second add, FixedUpdate recomputes the stats from the stack: -30 to hit and
        // dodge, and Weak set.
        Buff weak = enemy.BuffAdd("B_Ruby_3", ruby);
        weak.FixedUpdate();
        Assert.Equal((-30f, -30f, true), (weak.PlusStat.hit, weak.PlusStat.dod, weak.PlusStat.Weak));
    }

    [Fact]
    public void S_Ruby_4_fires_each_due_allied_counter_once_and_takes_it_out_of_the_queues()
    {
        Skill own = Card("S_Ruby_4");
        Skill other = Card("S_Ruby_4");
        other.IsTargetSkill = true;
        enemy.Dead(false);
        // The two casts named due and sameSkill share one targeted skill, the first aimed at the
        // dead enemy. notDue still has speed 1, and ownCast belongs to the card being played. Only
        // one shot may fire, at Enemy2. Both shared-skill casts must leave SaveSkill and
        // CastSkills, while notDue and ownCast stay, and the act window empties. This is the quiet
        // path, so nothing enters the hand.
        CastingSkill due = new CastingSkill { skill = other, Usestate = ruby, Target = enemy };
        CastingSkill sameSkill = new CastingSkill { skill = other, Usestate = ruby, Target = enemy2 };
        CastingSkill notDue = new CastingSkill { skill = Card("S_Ruby_4"), Usestate = ruby, Target = enemy2, _CastSpeed = 1 };
        CastingSkill ownCast = new CastingSkill { skill = own, Usestate = ruby, Target = enemy2 };
        battle.SaveSkill.AddRange(new[] { due, ownCast });
        battle.CastSkills.AddRange(new[] { due, sameSkill, notDue });
        battle.ActWindow.Skills.Add(other);

        Ext<S_Ruby_4>(own).SkillUseSingle(own, On(enemy2));

        Assert.Equal(new[] { "S_Ruby_4>Enemy2" }, Fired);
        Assert.Equal(new[] { ownCast }, battle.SaveSkill);
        Assert.Equal(new[] { notDue }, battle.CastSkills);
        Assert.Empty(battle.ActWindow.Skills);
        Assert.Empty(battle.AllyTeam.Skills);
    }

    [Fact]
    public void S_Ruby_4_puts_a_free_copy_in_hand_when_a_cast_came_due()
    {
        S_Ruby_4 ext = Ext<S_Ruby_4>(CountedDue("S_Ruby_4"));

        ext.SkillUseSingle(ext.MySkill, On(enemy));

        Skill copy = Assert.Single(battle.AllyTeam.Skills);
        // The copy on the counted path costs 0 AP, is excepted and has AutoDelete 2.
        Assert.Equal(("S_Ruby_4", 0, true, 2), (copy.MySkill.KeyID, copy.AP, copy.isExcept, copy.AutoDelete));
    }

    [Theory]
    [InlineData("S_Ruby_2")]
    [InlineData("S_Ruby_4")]
    [InlineData("S_Ruby_5")]
    public void Marks_on_the_target_add_10_percent_damage_a_stack(string key)
    {
        // Three marks at 10% a stack: 50 × (1 + 0.3) = 65. Enemy2 has no marks and keeps 50.
        for (int i = 0; i < 3; i++) enemy.BuffAdd("B_Ruby_2_T", ruby);
        IP_DamageChange ext = (IP_DamageChange)Card(key).AllExtendeds[0];
        bool cri = false;

        Assert.Equal(65, ext.DamageChange(null, enemy, 50, ref cri, false));
        Assert.Equal(50, ext.DamageChange(null, enemy2, 50, ref cri, false));
    }

    [Theory]
    [InlineData("S_Ruby_5", "S_Ruby_5_0")]
    [InlineData("S_Ruby_12", "S_Ruby_12")]
    public void Splash_strikes_a_living_neighbour_only_when_a_cast_came_due(string key, string splash)
    {
        BattleEnemy third = battle.AddChar<BattleEnemy>("Enemy3", 80);
        Skill_Extended quiet = Card(key).AllExtendeds[0];
        // On the quiet path a hit on enemy2 splashes nowhere.
        quiet.SkillUseSingleAfter(null, On(enemy2));
        Assert.Empty(battle.Uses);

        Skill_Extended ext = CountedDue(key).AllExtendeds[0];
        // Counted hits on the enemy and on the third enemy each splash Enemy2. After Enemy2 dies,
        // a hit on the enemy splashes nothing, which leaves two fires in all.
        ext.SkillUseSingleAfter(null, On(enemy));
        ext.SkillUseSingleAfter(null, On(third));
        enemy2.Dead(false);
        ext.SkillUseSingleAfter(null, On(enemy));

        Assert.Equal(new[] { splash + ">Enemy2", splash + ">Enemy2" }, Fired);
    }

    [Fact]
    public void S_Ruby_5_crits_a_lone_enemy_when_a_cast_came_due()
    {
        S_Ruby_5 ext = Ext<S_Ruby_5>(CountedDue("S_Ruby_5"));
        Assert.Equal(0f, ext.PlusSkillStat.cri);
        // Removing enemy2 from EnemyList leaves the enemy alone, and the next FixedUpdate raises
        // crit from 0 to 100.
        battle.EnemyList.Remove(enemy2);
        ext.FixedUpdate();

        Assert.Equal(100f, ext.PlusSkillStat.cri);
    }

    [Fact]
    public void S_Ruby_6_answers_each_due_cast_once_and_strengthens_whoever_plays_meanwhile()
    {
        Skill card = CountedDue("S_Ruby_6");
        S_Ruby_6 ext = Ext<S_Ruby_6>(card);
        // The due cast is answered with a free shot at the enemy. When Attack is called on the
        // dead enemy, the shot is expected to move to Enemy2.
        ext.FixedUpdate();
        Assert.Equal(new[] { "S_Ruby_6>Enemy" }, Fired);
        Assert.True(battle.Uses[0].skill.FreeUse);
        enemy.Dead(false);
        ext.Attack(enemy);
        Assert.Equal("S_Ruby_6>Enemy2", Fired[1]);

        BattleAlly ally = battle.AddChar<BattleAlly>("Ally", 80);
        // An ally playing while the card counts gains Strength from B_Ruby_6. Once counting is
        // off, ruby playing gets no buff.
        ext.SKillUseHand_Team(Card("S_Any", ally));
        card.IsNowCounting = false;
        ext.SKillUseHand_Team(Card("S_Any", ruby));

        Assert.True(ally.BuffReturn("B_Ruby_6").PlusStat.Strength);
        Assert.False(ruby.BuffFind("B_Ruby_6"));
    }

    [Fact]
    public void B_Ruby_6_T_weakens_until_the_holders_next_skill()
    {
        B_Ruby_6_T buff = (B_Ruby_6_T)enemy.BuffAdd("B_Ruby_6_T", ruby);
        Assert.Equal((true, -10f, -10f), (buff.PlusStat.Weak, buff.PlusPerStat.Damage, buff.PlusStat.hit));

        // The mark is expected to leave right after the holder's next skill.
        buff.SkillUseAfter(null);

        Assert.False(enemy.BuffFind("B_Ruby_6_T"));
    }

    [Fact]
    public void S_Ruby_9_Rare_puts_a_random_rare_card_in_hand()
    {
        Ext<S_Ruby_9_Rare>(Card("S_Ruby_9_Rare")).SkillUseSingle(null, On(ruby));

        Skill card = Assert.Single(battle.AllyTeam.Skills);
        Assert.Contains(card.MySkill.KeyID, Rares);
        Assert.True(card.isExcept);
    }

    [Fact]
    public void S_Ruby_9_Rare_0_gains_100_penetration_while_a_cast_is_due_and_it_counts()
    {
        Skill card = CountedDue("S_Ruby_9_Rare_0");
        // The penetration stat is summed over every extension so the check does not depend on
        // which one carries it.
        card.AllExtendeds[0].FixedUpdate();

        Assert.Equal(100f, card.AllExtendeds.Sum(e => e.PlusSkillStat.Penetration));
    }

    [Fact]
    public void S_Ruby_9_Rare_1_redraws_the_hand_with_an_enforcement_on_each_card()
    {
        Skill card = Card("S_Ruby_9_Rare_1");
        // The hand holds the card and two old cards, and the deck holds four damaging 2 AP cards,
        // the first already enforced. Afterwards the old cards must be gone, with three new ones
        // drawn. The enforced card gets no extension. The last two drawn cards each carry exactly
        // one SkillEn_Ruby_ extension, which is why the played card and the first draw are
        // skipped.
        battle.AllyTeam.Skills.AddRange(new[] { card, Card("S_Old"), Card("S_Old") });
        for (int i = 0; i < 4; i++)
        {
            Skill drawn = Card("S_New");
            drawn.IsDamage = true;
            drawn.AP = 2;
            battle.AllyTeam.Skills_Deck.Add(drawn);
        }
        Skill enforced = battle.AllyTeam.Skills_Deck[0];
        enforced.Enforce = true;

        Ext<S_Ruby_9_Rare_1>(card).SkillUseSingle(card, On(ruby));

        Assert.Equal(new[] { "S_Ruby_9_Rare_1", "S_New", "S_New", "S_New" }, Keys(battle.AllyTeam.Skills));
        Assert.Empty(enforced.AllExtendeds);
        Assert.All(battle.AllyTeam.Skills.Skip(2), s => Assert.StartsWith("SkillEn_Ruby_", s.AllExtendeds.Single().GetType().Name));
    }

    [Fact]
    public void B_Ruby_9_Rare_1_heals_a_quarter_of_its_givers_max_HP_each_turn_end()
    {
        BattleAlly giver = battle.AddChar<BattleAlly>("Giver", 120);
        ruby.HP = 10;
        // The buff's giver is added at 120, so a quarter is 30. Ruby goes from 10 to 40 HP, and &a
        // in the description reads 30.
        B_Ruby_9_Rare_1 buff = (B_Ruby_9_Rare_1)ruby.BuffAdd("B_Ruby_9_Rare_1", giver);
        buff.BuffData.Description = "Heals &a";

        buff.TurnEnd();

        Assert.Equal(40, ruby.HP);
        Assert.Equal("Heals 30", buff.DescExtended());
    }

    [Fact]
    public void S_Ruby_9_Rare_2_frees_the_first_card_in_hand()
    {
        Skill first = Card("S_First");
        Skill second = Card("S_Second");
        first.AP = second.AP = 3;
        battle.AllyTeam.Skills.AddRange(new[] { first, second });

        // Only the first card in hand changes, to 0 AP and excepted. The second keeps its 3 AP.
        Ext<S_Ruby_9_Rare_2>(Card("S_Ruby_9_Rare_2")).SkillUseSingleAfter(null, On(enemy));

        Assert.Equal((0, true), (first.AP, first.isExcept));
        Assert.Equal((3, false), (second.AP, second.isExcept));
    }

    [Fact]
    public void S_Ruby_9_Rare_2_hands_the_marker_to_the_latest_player_and_fires_when_a_holder_plays_again()
    {
        Skill card = Card("S_Ruby_9_Rare_2");
        battle.CastSkills.Add(new CastingSkill { skill = card, Usestate = ruby });
        S_Ruby_9_Rare_2 ext = Ext<S_Ruby_9_Rare_2>(card);
        BattleAlly ally = battle.AddChar<BattleAlly>("Ally", 80);
        enemy2.Dead(false);
        Skill basic = Card("S_Basic", ally);
        basic.BasicSkill = true;

        // Before counting starts, ally plays do nothing. While counting, a basic skill gives no
        // marker. A later player takes the marker from an earlier one, so the ally holds none
        // after ruby plays. Ruby playing again as the holder fires S_Ruby_4 at the living enemy
        // and marks it. With no enemy alive, a further play fires nothing. The marker then
        // survives FixedUpdate only while the card counts.
        ext.SkillUseTeam(Card("S_Any", ally));
        card.IsNowCounting = true;
        ext.SkillUseTeam(basic);
        Assert.False(ally.BuffFind("B_Ruby_9_Rare_2_0"));
        ext.SkillUseTeam(Card("S_Any", ally));
        ext.SkillUseTeam(Card("S_Any", ruby));
        Assert.False(ally.BuffFind("B_Ruby_9_Rare_2_0"));
        Assert.Empty(battle.Uses);
        ext.SkillUseTeam(Card("S_Any", ruby));

        Assert.Equal(new[] { "S_Ruby_4>Enemy" }, Fired);
        Assert.True(enemy.BuffFind("B_Ruby_9_Rare_2_1"));
        enemy.Dead(false);
        ext.SkillUseTeam(Card("S_Any", ruby));
        Assert.Single(battle.Uses);
        Buff marker = ruby.BuffReturn("B_Ruby_9_Rare_2_0");
        marker.FixedUpdate();
        Assert.True(ruby.BuffFind("B_Ruby_9_Rare_2_0"));
        card.IsNowCounting = false;
        marker.FixedUpdate();
        Assert.False(ruby.BuffFind("B_Ruby_9_Rare_2_0"));
    }

    [Fact]
    public void S_Ruby_9_Rare_3_adds_damage_taken_while_counting_and_endures_meanwhile()
    {
        Skill card = Card("S_Ruby_9_Rare_3");
        card.IsNowCounting = true;
        battle.CastSkills.Add(new CastingSkill { skill = card, Usestate = ruby });
        S_Ruby_9_Rare_3 ext = Ext<S_Ruby_9_Rare_3>(card);
        // While the card counts, FixedUpdate gives ruby the endure buff: -100 dodge and 200 to
        // each resistance.
        ext.FixedUpdate();
        Buff endure = ruby.BuffReturn("B_Ruby_9_Rare_3");
        Assert.Equal((-100f, 200f, 200f, 200f), (endure.PlusStat.dod, endure.PlusStat.RES_CC, endure.PlusStat.RES_DEBUFF, endure.PlusStat.RES_DOT));

        bool resist = false;
        // Damage taken builds up in Target_BaseDMG: 30 + 15 = 45.
        ext.DamageTake(enemy, 30, false, ref resist);
        ext.DamageTake(enemy, 15, false, ref resist);
        Assert.Equal(45, ext.SkillBasePlus.Target_BaseDMG);
        // HP at -5 is raised to 1 with an "Endure" popup. The buff stays on while the card is
        // still counting.
        ruby.HP = -5;
        ((B_Ruby_9_Rare_3)endure).HPChange(ruby, false);
        Assert.Equal(1, ruby.HP);
        Assert.Equal(new[] { "Endure" }, Shown());
        endure.FixedUpdate();
        Assert.True(ruby.BuffFind("B_Ruby_9_Rare_3"));

        // Using the card clears the stored damage back to 0 and removes the endure buff.
        ext.SkillUseSingleAfter(card, On(enemy));

        Assert.Equal(0, ext.SkillBasePlus.Target_BaseDMG);
        Assert.False(ruby.BuffFind("B_Ruby_9_Rare_3"));
    }

    [Fact]
    public void B_Ruby_9_Rare_3_leaves_once_the_card_stops_counting()
    {
        Skill card = Card("S_Ruby_9_Rare_3");
        // Here the card only sits in SaveSkill and was never set counting, so the buff should drop
        // on its first FixedUpdate.
        battle.SaveSkill.Add(new CastingSkill { skill = card, Usestate = ruby });
        Buff endure = ruby.BuffAdd("B_Ruby_9_Rare_3", ruby);

        endure.FixedUpdate();

        Assert.False(ruby.BuffFind("B_Ruby_9_Rare_3"));
    }

    [Fact]
    public void S_Ruby_9_Rare_4_removes_the_targets_taunt_and_gives_2_AP()
    {
        enemy.BuffAdd(GDEItemKeys.Buff_B_EnemyTaunt, enemy);

        Ext<S_Ruby_9_Rare_4>(Card("S_Ruby_9_Rare_4")).SkillUseSingle(null, On(enemy));

        Assert.False(enemy.BuffFind(GDEItemKeys.Buff_B_EnemyTaunt));
        Assert.Equal(2, battle.AllyTeam.AP);
    }

    [Fact]
    public void B_Ruby_9_Rare_T_turns_an_attack_on_an_ally_onto_the_holder()
    {
        B_Ruby_9_Rare_T buff = (B_Ruby_9_Rare_T)ruby.BuffAdd("B_Ruby_9_Rare_T", ruby);
        List<BattleChar> targets = On(battle.AddChar<BattleAlly>("Ally", 80));
        List<BattleChar> none = On();

        // An attack aimed at an ally is redirected to the holder, and the empty list is left
        // empty.
        battle.StartCoroutine(buff.Targeted(enemy, targets, null));
        battle.StartCoroutine(buff.Targeted(enemy, none, null));

        Assert.Equal(new BattleChar[] { ruby }, targets);
        Assert.Empty(none);
    }

    [Theory]
    [InlineData(true, "BGM")]
    [InlineData(false, "BattleBGM")]
    public void S_Ruby_11_Rare_fires_a_shot_per_card_in_hand_under_a_whistle_and_a_faded_bus(bool boss, string bus)
    {
        // The audio records are static, so they are cleared here so that indexed checks see only
        // this card.
        MasterAudio.PlayedSounds.Clear();
        MasterAudio.Fades.Clear();
        battle.BossBattle = boss;
        battle.AllyTeam.Skills.Add(Card("S_Other"));

        // At the end the hand holds S_Other and S_Ruby_8, and one shot per card fires at living
        // enemies; only the first shot skips the attack wait. Two sounds play in order. The bus is
        // "BGM" in a boss battle and "BattleBGM" otherwise, and it gets two fade records. The
        // background alpha goes to 0.5 and back to 0.
        Ext<S_Ruby_11_Rare>(Card("S_Ruby_11_Rare")).SkillUseSingleAfter(null, On(enemy));

        Assert.Equal(new[] { "S_Other", "S_Ruby_8" }, Keys(battle.AllyTeam.Skills));
        Assert.Equal(2, battle.Uses.Count);
        Assert.All(battle.Uses, u => Assert.Contains(u.target, battle.EnemyTeam.AliveChars));
        Assert.Equal(new[] { true, false }, battle.Uses.Select(u => u.skill.NoAttackTimeWait));
        Assert.StartsWith("Ruby_CharacterMod-ModtheArk\\music.asset:DualWhisles (", MasterAudio.PlayedSounds[0]);
        Assert.Equal("Ruby_CharacterMod-ModtheArk\\music.asset:WesternWind", MasterAudio.PlayedSounds[1]);
        Assert.Equal(new[] { (bus, 0.2f, 0.5f), (bus, 1f, 1f) }, MasterAudio.Fades);
        Assert.Equal(new[] { 0.5f, 0f }, battle.BlackBackground.Alphas);
    }

    [Fact]
    public void S_Ruby_11_Rare_shot_at_a_dead_enemy_goes_to_a_living_one()
    {
        enemy.Dead(false);

        // PlusAttack aimed at the dead enemy must retarget to Enemy2.
        battle.StartCoroutine(Ext<S_Ruby_11_Rare>(Card("S_Ruby_11_Rare")).PlusAttack(enemy, false, true));

        Assert.Equal(new[] { "S_Ruby_11_Rare>Enemy2" }, Fired);
    }

    [Fact]
    public void S_Ruby_LucyD_is_a_fake_act_that_draws_2_and_pulls_every_target_cast_to_speed_1()
    {
        for (int i = 0; i < 3; i++) battle.AllyTeam.Skills_Deck.Add(Card("S_Deck"));
        // Unlike S_Ruby_0, every cast in the target's queue is pulled to speed 1, and the card
        // draws 2 from a deck of 3.
        Due(enemy)._CastSpeed = 4;
        Due(enemy);
        S_Ruby_LucyD ext = Ext<S_Ruby_LucyD>(Card("S_Ruby_LucyD"));

        ext.SkillUseSingle(null, On(enemy));

        Assert.True(ext.FakeAct());
        Assert.Equal(1, battle.AllyTeam.WaitCount);
        Assert.Equal(2, battle.AllyTeam.Skills.Count);
        Assert.All(enemy.SkillQueue, c => Assert.Equal(1, c.CastSpeed));
    }

    [Theory]
    [InlineData(true, 2, true)]
    [InlineData(true, 1, false)]
    [InlineData(false, 3, false)]
    public void Enforcements_take_only_damaging_skills_of_2_AP_or_more(bool damage, int ap, bool accepted)
    {
        Skill skill = Card("S_Any");
        skill.IsDamage = damage;
        skill.AP = ap;

        // A skill gets both Ruby enforcements only when it deals damage and costs at least 2 AP.
        // Otherwise it gets none.
        Assert.Equal(accepted ? 2 : 0, PlayData.GetBattleEnforce(skill).Count(e => e is SkillEn_Ruby_0 || e is SkillEn_Ruby_1));
    }

    [Fact]
    public void SkillEn_Ruby_0_gives_a_kill_stack_and_draws_1()
    {
        battle.AllyTeam.Skills_Deck.Add(Card("S_Deck"));
        Skill skill = Card("S_Any");
        skill.ExtendedAdd(new SkillEn_Ruby_0());

        // The extension gives ruby one kill stack and draws the single deck card.
        skill.AllExtendeds[0].SkillUseSingle(skill, On(enemy));

        Assert.Equal(1, ruby.BuffReturn("B_Ruby_2").StackNum);
        Assert.Equal(new[] { "S_Deck" }, Keys(battle.AllyTeam.Skills));
    }

    [Fact]
    public void SkillEn_Ruby_1_costs_1_less_and_executes_non_boss_targets_at_a_quarter()
    {
        Skill skill = Card("S_Any");
        skill.IsDamage = true;
        skill.ExtendedAdd(new SkillEn_Ruby_1());
        BattleEnemy boss = battle.AddChar<BattleEnemy>("Boss", 80);
        boss.Boss = true;
        enemy.HP = boss.HP = 20;
        enemy2.HP = 21;

        // The card costs 1 AP less. At 20 HP the enemy is executed, enemy2 at 21 is not, and the
        // boss at 20 is spared, so there is one kill stack.
        skill.AllExtendeds[0].SkillUseSingle(skill, On(enemy, enemy2, boss));

        Assert.Equal(-1, skill.AllExtendeds[0].APChange);
        Assert.Equal((true, false, false), (enemy.IsDead, enemy2.IsDead, boss.IsDead));
        Assert.Equal(1, ruby.BuffReturn("B_Ruby_2").StackNum);
    }
}
