/*
 * Exercises combat in the main scene: each test enters the game, sets player or enemy numbers,
 * then calls the game's HP, MP, experience and damage methods or fakes a weapon touch by sending
 * OnTriggerEnter to a target's BattleManager. Turn sets facing before a Strike, since landing and
 * blocking depend on it. Striking tests use Enter so the opening no-damage window has passed.
 * Results are read from Stats, the axe monster's EnemyAI, the camp's enemy list and the player's
 * animator.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The player's numbers, the enemies' health, hits and blocks, the camp's scaling and the
/// equipment slots, in 03_MainScenes.</summary>
public class CombatTests : GameTest
{
    const string Player = "GameManager/Player", Axe = "Stronghold/AxeMonster";
    /// <summary>
    /// The axe monster's weapon under its model's right-hand bone; Strike sends its collider.
    /// </summary>
    const string AxeWeapon = Axe + "/Model/weaponHandleR/Weapon";
    static EnemyAI AxeAI => Get<EnemyAI>(Axe);
    static bool PlayerIn(string state) => Get<PlayerControllerT>(Player).AnimState(state);

    /// <summary>Into the game, then past the first 0.95 s in which no one takes damage.</summary>
    void Enter()
    {
        EnterGame();
        // One second clears the 0.95 s window with some margin; tests that only set or read
        // numbers call EnterGame alone.
        Play("wait 1");
    }

    /// <summary>Turns the actor (and its model) to look `offset` degrees to the side of `other`.</summary>
    static void Turn(string actor, string other, float offset)
    {
        Transform a = Find(actor).transform;
        Vector3 d = Find(other).transform.position - a.position;
        // Dropping the height difference keeps the turn a pure yaw toward the other actor.
        d.y = 0f;
        // Offset 0 faces the other actor squarely; the hit tests use 80 and 100, one on each side
        // of a 90-degree limit.
        a.forward = Quaternion.Euler(0f, offset, 0f) * d.normalized;
        a.Find("Model").forward = a.forward;
    }

    /// <summary>The weapon touches the target's hurt trigger.</summary>
    static void Strike(string weapon, string target) =>
        Find(target + "/BattleManager").SendMessage("OnTriggerEnter", Find(weapon).GetComponent<Collider>());

    /// <summary>
    /// HP is set to 150 and capped at 200: −50 gives 100, +80 stops at 200, and −500 stops at 0,
    /// the only row that must reach die.
    /// </summary>
    [Theory]
    [InlineData(-50, 100, false)]
    [InlineData(80, 200, false)]
    [InlineData(-500, 0, true)]
    public void AddHpStaysWithinZeroAndMaxAndKillsAtZero(int value, int hp, bool dead)
    {
        EnterGame();
        Stats.currentHP = 150;
        Stats.AddHP(value);
        Play("wait 0.1");
        Assert.Equal(hp, Stats.currentHP);
        Assert.Equal(dead, PlayerIn("die"));
    }

    /// <summary>
    /// MP starts at 200: a cost of 150 is paid and leaves 50; 201 is refused and nothing is taken.
    /// </summary>
    [Theory]
    [InlineData(150, true, 50)]
    [InlineData(201, false, 200)]
    public void GetMpPaysOnlyWhenThereIsEnough(int cost, bool paid, int mp)
    {
        EnterGame();
        Assert.Equal(paid, Stats.GetMP(cost));
        Assert.Equal(mp, Stats.currentMP);
    }

    /// <summary>
    /// The next grade costs grade × 100: grade 1 with 350 spends 100 to reach grade 2, then 200 of
    /// the remaining 250 to reach grade 3, leaving 50; grade 1 with 99 stays short of 100.
    /// </summary>
    [Theory]
    [InlineData(2, 150, 100, 3, 50)]
    [InlineData(1, 0, 99, 1, 99)]
    [InlineData(1, 0, 350, 3, 50)]
    public void ExpRaisesGradeByGradeTimes100AndCarriesTheRest(int grade, int exp, int gain, int newGrade, int newExp)
    {
        EnterGame();
        Stats.currenGrade = grade;
        Stats.exp = exp;
        Stats.UpdateExp(gain);
        Assert.Equal((newGrade, newExp), (Stats.currenGrade, Stats.exp));
    }

    // The player's blow is the sword's 10 + StateManager's 10; a skill adds grade / 10 of it.
    [Theory]
    [InlineData(5, 30)]
    public void SkillBlowAddsTheGradeMargin(int grade, int damage)
    {
        // Grade 5 adds 5 / 10 of the base 20, so the axe monster loses 20 + 10 = 30.
        Enter();
        Stats.currenGrade = grade;
        Get<ActorManager>(Axe).Damage(Get<Weaponcontroller>(Player + "/Model/weaponHandleR"), true, true, true);
        Assert.Equal(AxeAI.maxHP - damage, AxeAI.currentHP);
    }

    /// <summary>
    /// At full HP a hit of 20 leaves 20 missing; with 10 missing, −50 heals but stops at maxHP
    /// rather than 40 over it, and neither row kills.
    /// </summary>
    [Theory]
    [InlineData(0, 20, 20)]
    [InlineData(10, -50, 0)]
    public void EnemyHitKeepsHpWithinMax(int missing, int value, int missingAfter)
    {
        EnterGame();
        EnemyAI ai = AxeAI;
        ai.currentHP = ai.maxHP - missing;
        ai.Hit(value);
        Assert.Equal(ai.maxHP - missingAfter, ai.currentHP);
        Assert.Equal(EnemyState.Alive, ai.currentState);
    }

    [Fact]
    public void EnemyDiesOnceAndLeavesItsCampAboutASecondLater()
    {
        EnterGame();
        EnemyAI ai = AxeAI;
        EnemyStronghold camp = Get<EnemyStronghold>("Stronghold");
        ai.Hit(ai.maxHP + 100);
        Assert.Equal((0, EnemyState.Die), (ai.currentHP, ai.currentState));
        Play("wait 0.5");
        // A second lethal hit must not restart removal: the enemy is still listed 0.9 s after the
        // first death and gone at 1.1 s, only 0.6 s after this hit.
        ai.Hit(ai.maxHP);
        Play("wait 0.4");
        Assert.Contains(ai, camp.enemyAIs);
        Play("wait 0.2");
        Assert.DoesNotContain(ai, camp.enemyAIs);
        // Unity's overloaded == reports a destroyed object as null, so this checks destruction and
        // not just removal from the list.
        Assert.True(ai == null);
    }

    [Theory]
    [InlineData(80, true)]
    [InlineData(100, false)]
    public void HitNeedsTargetWithin90DegreesOfAttackersFacing(float offset, bool lands)
    {
        Enter();
        Turn(Axe, Player, offset);
        Strike(AxeWeapon, Player);
        // A landed hit costs exactly ATK from the player's 200.
        Assert.Equal(lands ? 200 - AxeAI.ATK : 200, Stats.currentHP);
    }

    // The player (in defense or not) looks playerOffset to the side of the enemy, which looks
    // enemyOffset to the side of the player.
    [Theory]
    [InlineData(false, 0, 0, false)]
    [InlineData(true, 30, 30, true)]
    [InlineData(true, 50, 50, false)]
    [InlineData(true, 0, 60, false)]
    public void BlockNeedsDefenseAttackerAheadAndFacingOpposite(bool defend, float playerOffset, float enemyOffset, bool blocked)
    {
        // Only the 30/30 defending row blocks; 50/50 is too far off, and an enemy 60 off fails
        // even with the player facing squarely.
        Enter();
        if (defend) Play("hold mouse 1", "wait 0.1");
        Turn(Player, Axe, playerOffset);
        Turn(Axe, Player, enemyOffset);
        Strike(AxeWeapon, Player);
        // The wait lets the animator enter blocked before it is read.
        Play("wait 0.04");
        Assert.Equal(blocked ? 200 : 200 - AxeAI.ATK, Stats.currentHP);
        Assert.Equal(blocked, PlayerIn("blocked"));
    }

    [Theory]
    [InlineData(AxeWeapon, Axe, "Stronghold/GoblinAI")]
    public void WeaponsSpareTheirOwnSide(string weapon, string owner, string target)
    {
        Enter();
        // The owner faces the target squarely, so facing cannot explain a spared target.
        if (owner != target) Turn(owner, target, 0f);
        Strike(weapon, target);
        ActorManager am = Get<ActorManager>(target);
        // Full HP is the EnemyAI's maxHP through ea for an AI, or 200 through sm for the player.
        Assert.Equal(am.isAI ? am.ea.maxHP : 200, am.isAI ? am.ea.currentHP : am.sm.currentHP);
    }

    [Theory]
    [InlineData(0.9f, 1)]
    [InlineData(1.0f, 2)]
    public void PlayerTakesAtMostOneHitPer095Seconds(float gap, int hits)
    {
        Enter();
        Turn(Axe, Player, 0f);
        Strike(AxeWeapon, Player);
        Strike(AxeWeapon, Player);
        // 0.9 s is inside 0.95 s, so the third strike is ignored like the second; 1.0 s is past it
        // and the strike counts.
        Play("wait " + gap);
        // Re-aimed in case the monster turned during the wait.
        Turn(Axe, Player, 0f);
        Strike(AxeWeapon, Player);
        Assert.Equal(200 - hits * AxeAI.ATK, Stats.currentHP);
    }

    [Fact]
    public void PlayerIsImmuneWhileDodging()
    {
        Enter();
        Play("press left shift", "wait 0.1");
        Assert.True(PlayerIn("duck"));
        Turn(Axe, Player, 0f);
        Strike(AxeWeapon, Player);
        Assert.Equal(200, Stats.currentHP);
    }

    [Theory]
    [InlineData(27)]
    public void CampScalesEachEnemyAboveThePlayersGrade(int grade)
    {
        // Entered by hand instead of EnterGame so the grade is set before the camp's Start scales
        // its enemies.
        Play("wait 1.1", "click Canvas/SelectPanel/NewGame", "wait 0.1", "type Canvas/Name Hero", "click Canvas/OK");
        for (int k = 0; k < 5 && SceneManager.GetActiveScene().name != "03_MainScenes"; k++) Engine.Step();
        // Built and awake; the camp's Start runs in the next frame.
        Assert.Equal("03_MainScenes", SceneManager.GetActiveScene().name);
        Stats.currenGrade = grade;
        EnemyAI[] enemies = Get<EnemyStronghold>("Stronghold").enemyAIs.ToArray();
        // Unscaled numbers, kept by index to compare with the same enemies after Start.
        var layout = enemies.Select(e => (hp: e.maxHP, e.exp, e.ATK, e.DEF, e.grade)).ToArray();
        Play("wait 0.02");
        // Grade 27 gives 27 / 10 × 10 + 1 = 21, so every enemy must land at grade 22 to 29.
        int regular = grade / 10 * 10 + 1;
        for (int k = 0; k < enemies.Length; k++)
        {
            EnemyAI e = enemies[k];
            var b = layout[k];
            int gap = e.grade - b.grade;
            Assert.InRange(e.grade, regular + 1, regular + 8);
            // Base 100 HP with a gap of 3 becomes 100 + (int)(3 × 91) = 373; ATK, DEF and exp use
            // 1.23, so 10 exp becomes 10 + (int)36.9 = 46.
            Assert.Equal(b.hp + (int)(gap * (b.hp * 0.91)), e.maxHP);
            // Scaling must also refill HP to the new maximum.
            Assert.Equal(e.maxHP, e.currentHP);
            Assert.Equal(b.exp + (int)(gap * (b.exp * 1.23)), e.exp);
            Assert.Equal(b.ATK + (int)(gap * (b.ATK * 1.23)), e.ATK);
            Assert.Equal(b.DEF + (int)(gap * (b.DEF * 1.23)), e.DEF);
        }
    }

    [Theory]
    [InlineData("Chest", 2001, false)]
    [InlineData("Head", 3001, false)]
    public void EquipmentSlotTakesEquipmentOfItsType(string slot, int id, bool fits)
    {
        EnterGame();
        // Each slot must refuse the item given, fetched from ItemBase by ID.
        Assert.Equal(fits, Get<EquipmentSlot>("GameManager/PlayerHealthCanvas/PlayerStatusPanel/" + slot).IsRightItem(ItemBase._instance.GetItem(id)));
    }

    [Theory]
    [InlineData(1, 3003, false, "Axe01", 12)]
    public void WeaponSlotTakesOnlyTheRolesWeaponAndPutsItInHand(int role, int id, bool fits, string held, int atk)
    {
        EnterGame(role);
        Assert.Equal(fits, Get<EquipmentSlot>("GameManager/PlayerHealthCanvas/PlayerStatusPanel/Weapon").IsRightItem(ItemBase._instance.GetItem(id)));
        // Lets role 1's weapon appear in the hand.
        Play("wait 0.02");
        Transform hand = Find(Player + "/Model/weaponHandleR").transform;
        Assert.Equal((1, held + "(Clone)"), (hand.childCount, hand.GetChild(0).name));
        Assert.Equal(atk, hand.GetComponent<Weaponcontroller>().wd.ATK);
        // A WeaponFactory over a fresh DataBase must give the same ATK as the weapon in hand.
        Assert.Equal(atk, new WeaponFactory(new DataBase()).CreateWeapon(held).GetComponent<WeaponData>().ATK);
    }
}
