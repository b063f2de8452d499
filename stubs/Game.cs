// Stand-in for the card-battle game that hosts the mod: its battle classes, hook interfaces and data keys, with
// the members that the mod calls and those the example and the tests need to play the host's part. A key
// becomes the class of that name; playing a skill is recorded, not shown. No other game rule is kept.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using GameDataEditor;
using UnityEngine;

public class Stat
{
    public float atk, cri, dod, hit, def, maxhp, spd, reg, HIT_DEBUFF, RES_CC, RES_DEBUFF, RES_DOT, AggroPer, Penetration, Damage;
    public bool Weak, Strength;
}

public class SkillBaseStat
{
    public int Target_BaseDMG;
}

/// <summary>What buffs, skill extensions, passives and items share: their holder, stats and hooks.</summary>
public class PassiveBase
{
    public BattleChar BChar;
    public bool OnePassive;
    public Stat PlusStat = new Stat();
    public Stat PlusPerStat = new Stat();

    public virtual void Init()
    {
    }

    public virtual void FixedUpdate()
    {
    }
}

public class Passive_Char : PassiveBase
{
}

public class EquipBase : PassiveBase
{
}

public class PassiveItemBase : PassiveBase
{
    // The item's icon flashes in the game; the stand-in shows nothing.
    public void ShinyEffect()
    {
    }
}

public class Buff : PassiveBase
{
    public GDEBuffData BuffData;
    public int StackNum;
    public BattleChar Usestate_L;
    public GameObject BE;
    public bool DestroyBuff;

    public void SelfDestroy()
    {
        DestroyBuff = true;
        BChar.Buffs.Remove(this);
    }

    public virtual string DescExtended() => BuffData.Description;
}

public class B_Taunt : Buff, IP_SkillUse_User
{
    public virtual void SkillUse(Skill SkillD, List<BattleChar> Targets)
    {
    }
}

public class Skill_Extended : PassiveBase
{
    public Skill MySkill;
    public bool CountingExtedned, Traking;
    public int APChange;
    public Stat PlusSkillStat = new Stat();
    public SkillBaseStat SkillBasePlus = new SkillBaseStat();

    public virtual void HandInit()
    {
    }

    public virtual void SkillUseSingle(Skill SkillD, List<BattleChar> Targets)
    {
    }

    public virtual void SkillUseSingleAfter(Skill SkillD, List<BattleChar> Targets)
    {
    }

    public virtual void AttackEffectSingle(BattleChar hit, SkillParticle SP, int DMG, int Heal)
    {
    }

    public virtual string DescExtended(string desc) => desc;

    public virtual bool FakeAct() => false;

    public virtual bool CanSkillEnforce(Skill MainSkill) => true;
}

public class Skill
{
    public GDESkillData MySkill;
    public BattleChar Master;
    public List<Skill_Extended> AllExtendeds = new List<Skill_Extended>();
    public SkillButton MyButton = new SkillButton();
    public int Counting, AutoDelete, _AP;
    public bool FreeUse, PlusHit, isExcept, NoAttackTimeWait, IsDamage, IsTargetSkill, IsNowCounting, BasicSkill, Enforce;

    public int AP
    {
        get => _AP;
        set => _AP = value;
    }

    /// <summary>A skill of the given key for master, with the Skill_Extended of that name if there is one.</summary>
    public static Skill TempSkill(string key, BattleChar master, BattleTeam team = null)
    {
        Skill skill = new Skill { MySkill = new GDESkillData { Key = key, KeyID = key, Name = key }, Master = master };
        Type extended = Keys.Find(key, typeof(Skill_Extended));
        if (extended != null) skill.ExtendedAdd((Skill_Extended)Activator.CreateInstance(extended));
        return skill;
    }

    public void ExtendedAdd(Skill_Extended extended)
    {
        extended.BChar = Master;
        extended.MySkill = this;
        AllExtendeds.Add(extended);
        extended.Init();
    }

    public void ExtendedAdd_Battle(Skill_Extended extended) => ExtendedAdd(extended);

    public Skill CloneSkill(bool NotSave, BattleChar NewMaster, List<Skill_Extended> Extended, bool NotCount) => TempSkill(MySkill.KeyID, Master);

    public void Delete(bool NotDestroy) => Master.MyTeam.Skills.Remove(this);
}

public class SkillButton
{
    // Redraws the card in the game; the stand-in draws nothing.
    public void InputData(Skill skill, object other)
    {
    }
}

public class CastingSkill
{
    public Skill skill;
    public BattleChar Usestate, Target;
    public int _CastSpeed;

    public int CastSpeed => _CastSpeed;

    public List<BattleChar> TargetReturn() => Target != null && !Target.IsDead ? new List<BattleChar> { Target } : new List<BattleChar>();
}

public class SkillParticle
{
    public Skill SkillData;
    public List<BattleChar> TargetChar = new List<BattleChar>();
    public BattleChar UseStatus;
}

public class Character
{
    public string KeyData;
    public int LV;
    public bool Ally;
}

public class BattleChar : MonoBehaviour
{
    public Character Info = new Character();
    public int HP;
    public Stat GetStat = new Stat();
    public BattleTeam MyTeam;
    public BattleSystem BattleInfo;
    public bool IsDead, IsLucyNoC;
    public List<Buff> Buffs = new List<Buff>();

    /// <summary>Adds the Buff named key, or one more stack of it when the char holds it already.</summary>
    public Buff BuffAdd(string key, BattleChar user, bool hide = false, int PlusTagPer = 0, bool debuffnoncount = false)
    {
        Buff buff = BuffReturn(key);
        if (buff != null)
        {
            buff.StackNum++;
            return buff;
        }
        Type type = Keys.Find(key, typeof(Buff));
        buff = type == null ? new Buff() : (Buff)Activator.CreateInstance(type);
        buff.BChar = this;
        buff.Usestate_L = user;
        buff.BuffData = new GDEBuffData { Key = key };
        buff.BE = new GameObject(key);
        buff.StackNum = 1;
        Buffs.Add(buff);
        buff.Init();
        return buff;
    }

    public Buff BuffReturn(string key, bool Invalid = false) => Buffs.Find(b => b.BuffData.Key == key && !b.DestroyBuff);

    public bool BuffFind(string key, bool Invalid = false) => BuffReturn(key) != null;

    public void BuffRemove(string key, bool ForceRemove = false) => BuffReturn(key)?.SelfDestroy();

    public void Dead(bool NoEffect)
    {
        IsDead = true;
        MyTeam.AliveChars.Remove(this);
    }

    public void Heal(BattleChar User, float Heal) => HP = Math.Min((int)GetStat.maxhp, HP + (int)Heal);

    public void ParticleOut(Skill skill, BattleChar target) => BattleSystem.instance.Uses.Add((skill, target));

    public void ParticleOut(Skill OriginSkill, Skill skill, BattleChar target) => ParticleOut(skill, target);

    public void UseSkillCast(CastingSkill cast, List<BattleChar> targets)
    {
        foreach (BattleChar target in targets) ParticleOut(cast.skill, target);
    }

    public Vector3 GetPos() => transform.position;

    public Vector3 GetTopPos() => new Vector3(transform.position.x, transform.position.y + 1f, transform.position.z);

    // Shows the skill's name on screen in the game; the stand-in shows nothing.
    public static void SkillNameOutOrigin(BattleSystem system, string name, bool ally)
    {
    }
}

public class BattleAlly : BattleChar
{
    public Transform BuffEffectLayer_1 = new GameObject("BuffEffectLayer_1").transform;
}

public class BattleEnemy : BattleChar
{
    public bool Boss;
    public List<CastingSkill> SkillQueue = new List<CastingSkill>();

    /// <summary>The enemies' row, with num set to this enemy's place in it.</summary>
    public List<BattleEnemy> EnemyPosNum(ref int num)
    {
        num = BattleSystem.instance.EnemyList.IndexOf(this);
        return BattleSystem.instance.EnemyList;
    }
}

public class BattleTeam
{
    public delegate void DrawInput(Skill skill);

    public List<BattleChar> AliveChars = new List<BattleChar>();
    /// <summary>The hand.</summary>
    public List<Skill> Skills = new List<Skill>();
    public List<Skill> Skills_Deck = new List<Skill>();
    public int AP, WaitCount;

    public void Add(Skill skill, bool Draw = false) => Skills.Add(skill);

    public void Draw() => Draw((DrawInput)null);

    public void Draw(int count)
    {
        for (int i = 0; i < count; i++) Draw();
    }

    /// <summary>Takes the deck's top card into the hand, then hands it to input.</summary>
    public void Draw(DrawInput input)
    {
        if (Skills_Deck.Count == 0) return;
        Skill skill = Skills_Deck[0];
        Skills_Deck.RemoveAt(0);
        Skills.Add(skill);
        input?.Invoke(skill);
    }
}

public class ActWindow
{
    public bool On = true;
    /// <summary>The casts the window shows.</summary>
    public List<Skill> Skills = new List<Skill>();

    public void CastingWaste(Skill skill) => Skills.Remove(skill);
}

public class BlackBackground
{
    /// <summary>Each darkness the background was set to, in order; 0 is clear.</summary>
    public List<float> Alphas = new List<float>();

    public void SetBackgroundDirect(float alpha, float time) => Alphas.Add(alpha);

    public void SetBackgroundDirectOff() => Alphas.Add(0f);
}

public class EffectView : MonoBehaviour
{
    public string Text;

    public void TextOut(bool ally, string text) => Text = text;
}

public class GunmanCylinder : MonoBehaviour
{
    public GameObject Particle3, Holder;
}

public class BattleSystem : MonoBehaviour
{
    public static BattleSystem instance;

    public BattleTeam AllyTeam = new BattleTeam(), EnemyTeam = new BattleTeam();
    public List<BattleEnemy> EnemyList = new List<BattleEnemy>();
    public List<CastingSkill> SaveSkill = new List<CastingSkill>(), CastSkills = new List<CastingSkill>(), EnemyCastSkills = new List<CastingSkill>();
    public ActWindow ActWindow = new ActWindow();
    public BlackBackground BlackBackground = new BlackBackground();
    public GameObject EffectViewOb;
    public int TurnNum;
    public bool BossBattle;
    /// <summary>Each skill that ParticleOut or UseSkillCast played, with its target, in order.</summary>
    public List<(Skill skill, BattleChar target)> Uses = new List<(Skill skill, BattleChar target)>();
    /// <summary>Each action that ForceAction made a char take, with its target, in order.</summary>
    public List<(Skill skill, BattleChar target)> Forced = new List<(Skill skill, BattleChar target)>();

    void Awake()
    {
        instance = this;
        EffectViewOb = new GameObject("EffectView");
        EffectViewOb.AddComponent<EffectView>();
    }

    public static void DelayInput(IEnumerator routine) => instance.StartCoroutine(routine);

    public static void DelayInputAfter(IEnumerator routine) => instance.StartCoroutine(routine);

    public IEnumerator ForceAction(Skill skill, BattleChar target)
    {
        Forced.Add((skill, target));
        yield break;
    }

    public BattleChar GetRandomUse(BattleChar user, Skill skill) => (user.Info.Ally ? EnemyTeam : AllyTeam).AliveChars.Random();

    /// <summary>The host's part: a char of the given key and max HP joins the battle, on its side by type.</summary>
    public T AddChar<T>(string key, int maxhp) where T : BattleChar, new()
    {
        T c = new GameObject(key).AddComponent<T>();
        c.Info.KeyData = key;
        c.Info.Ally = c is BattleAlly;
        c.HP = maxhp;
        c.GetStat.maxhp = maxhp;
        c.BattleInfo = this;
        c.MyTeam = c.Info.Ally ? AllyTeam : EnemyTeam;
        c.MyTeam.AliveChars.Add(c);
        if (c is BattleEnemy enemy) EnemyList.Add(enemy);
        return c;
    }
}

public static class Misc
{
    internal static readonly System.Random Rng = new System.Random();

    public static float PerToNum(float num, float per) => num * per / 100f;

    public static bool RandomPer(int max, int per) => Rng.Next(max) < per;

    // The stand-in holds no character data, so no key is female; not inlined, so a Harmony patch reaches
    // every caller.
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool IsFemale(string Key) => false;

    /// <summary>A copy of the UI prefab ob, kept under it.</summary>
    public static GameObject UIInst(GameObject ob) => UnityEngine.Object.Instantiate(ob, ob.transform);
}

public static class PlayData
{
    /// <summary>A new instance of each enforcement (SkillEn_*) that accepts the skill.</summary>
    public static List<Skill_Extended> GetBattleEnforce(Skill skill) =>
        Keys.Types(typeof(Skill_Extended)).Where(t => t.Name.StartsWith("SkillEn_"))
            .Select(t => (Skill_Extended)Activator.CreateInstance(t)).Where(e => e.CanSkillEnforce(skill)).ToList();
}

public static class ListRandom
{
    public static T Random<T>(this List<T> list) => list.Count == 0 ? default : list[Misc.Rng.Next(list.Count)];
}

/// <summary>Finds the class that a key in the game's data names, among the loaded assemblies built on this host.</summary>
static class Keys
{
    internal static IEnumerable<Type> Types(Type baseType) =>
        AppDomain.CurrentDomain.GetAssemblies()
            .Where(a => a.GetReferencedAssemblies().Any(r => r.Name == typeof(Keys).Assembly.GetName().Name))
            .SelectMany(a => a.GetTypes()).Where(t => baseType.IsAssignableFrom(t) && !t.IsAbstract);

    internal static Type Find(string key, Type baseType) => Types(baseType).FirstOrDefault(t => t.Name == key);
}

public interface IP_BattleStart_Ones { void BattleStart(BattleSystem instance); }
public interface IP_SkillUse_Target { void AttackEffect(BattleChar hit, SkillParticle SP, int DMG, bool Cri); }
public interface IP_Draw { IEnumerator Draw(Skill Drawskill, bool NotDraw); }
public interface IP_PlayerTurn { void Turn(); }
public interface IP_TurnEnd { void TurnEnd(); }
public interface IP_Awake { }
public interface IP_SkillUse_User { void SkillUse(Skill SkillD, List<BattleChar> Targets); }
public interface IP_SkillUse_User_After { void SkillUseAfter(Skill SkillD); }
public interface IP_SkillUse_Team { void SkillUseTeam(Skill skill); }
public interface IP_SkillUseHand_Team { void SKillUseHand_Team(Skill skill); }
public interface IP_Hit { void Hit(SkillParticle SP, int Dmg, bool Cri); }
public interface IP_Dodge { void Dodge(BattleChar Char, SkillParticle SP); }
public interface IP_HPChange { void HPChange(BattleChar Char, bool Healed); }
public interface IP_DamageChange { int DamageChange(Skill SkillD, BattleChar Target, int Damage, ref bool Cri, bool View); }
public interface IP_DamageTake { void DamageTake(BattleChar User, int Dmg, bool Cri, ref bool resist, bool NODEF = false, bool NOEFFECT = false, BattleChar Target = null); }
public interface IP_TargetedAlly { IEnumerator Targeted(BattleChar Attacker, List<BattleChar> SaveTargets, Skill skill); }

namespace GameDataEditor
{
    public static class GDEItemKeys
    {
        public const string Buff_B_Common_Rest = "B_Common_Rest";
        public const string Buff_B_EnemyTaunt = "B_EnemyTaunt";
    }

    public class GDESkillData
    {
        public string Key, KeyID, Name;
    }

    public class GDEBuffData
    {
        public string Key, Description;
        public bool Debuff, Cantdisable, Hide;
    }
}
