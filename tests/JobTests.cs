/*
 * Plays each game feature end to end with scripted input, as a player would: held keys and waits
 * move the character, named clicks drive the panels, and F with Return or Space steps through NPC
 * dialog. Positions reached by walking depend on the scene layout and the wait lengths, so
 * GoToCamp and OpenShop are shared routes. Checks read animator states, UI labels, bag slot
 * amounts, PlayerPrefs, Stats and the rendered Screen text. Every test except Title and RoleChoice
 * begins with EnterGame.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a job, played as a player plays it through example/.</summary>
public class JobTests : GameTest
{
    /// <summary>
    /// Reads layer 0 of the first Animator found under the object.
    /// </summary>
    static bool InState(string name, string state) => Find(name).GetComponentInChildren<Animator>().GetCurrentAnimatorStateInfo(0).IsName(state);
    static string Label(string path) => Get<Text>(path).text;
    /// <summary>
    /// An empty slot counts 0; otherwise the amount of the ItemUI under it, found even if inactive.
    /// </summary>
    static int Amount(string slot) => Find(slot).transform.childCount == 0 ? 0 : Find(slot).GetComponentInChildren<ItemUI>(true).Amount;
    /// <summary>
    /// Totals bag slots 0 to 11.
    /// </summary>
    static int BagTotal => Enumerable.Range(0, 12).Sum(k => Amount("PlayerHealthCanvas/BagPanel/Slot" + k));
    /// <summary>
    /// Sums over every EnemyAI in the scene, so a drop means some enemy was hurt.
    /// </summary>
    static int EnemiesHP => Object.FindObjectsOfType<EnemyAI>().Sum(e => e.currentHP);

    /// <summary>Through the south portal to beside the camp, then east into it.</summary>
    void GoToCamp() => Play("hold s", "wait 2.6", "release s", "press f", "wait 0.1", "mouse 45 0", "hold w", "wait 3.5", "release w");

    [Fact]
    public void Title()
    {
        // Stored before Host.Start so the title reads them as it starts.
        PlayerPrefs.SetFloat("mainvolume", 0.4f);
        PlayerPrefs.SetInt("quality", 2);
        Host.Start();
        Assert.Equal(0.4f, AudioListener.volume);
        Assert.Contains("quality 2", Screen);
        // At 0.5 s the select panel is still hidden; after another 0.6 s its buttons take clicks.
        Play("wait 0.5");
        Assert.False(Find("Canvas/SelectPanel").activeSelf);
        Play("wait 0.6", "click Canvas/SelectPanel/Manual");
        Assert.True(Find("Canvas/ManualText").activeSelf);
        Play("click Canvas/ManualText/Back", "click Canvas/SelectPanel/Setting");
        Assert.True(Find("Canvas/SettingPanel").activeSelf);
        Play("click Canvas/SettingPanel/Back");
        Assert.True(Find("Main Camera").transform.position.z > 30f);
        Play("click Canvas/SelectPanel/NewGame", "wait 0.1");
        Assert.StartsWith("scene 02_ChooseRole", Screen);
    }

    [Fact]
    public void RoleChoice()
    {
        // Escape on the role screen goes back to 01_Start.
        Play("wait 1.1", "click Canvas/SelectPanel/NewGame", "wait 0.1", "press escape", "wait 0.1");
        Assert.StartsWith("scene 01_Start", Screen);
        Play("wait 1.1", "click Canvas/SelectPanel/NewGame", "wait 0.1", "click Canvas/Left");
        // Left must leave only the Role1 model in the scene.
        Assert.NotNull(Find("Role1(Clone)"));
        Assert.Null(Find("Role0(Clone)"));
        Assert.Contains("sound: click", output.ToString());
        float yaw = Find("Main Camera").transform.eulerAngles.y;
        // A small mouse move must change the camera's yaw at one decimal place.
        Play("mouse 0.3 0", "wait 0.3");
        Assert.NotEqual(yaw, Find("Main Camera").transform.eulerAngles.y, 1);
        Play("type Canvas/Name Ayla", "click Canvas/OK", "wait 0.1");
        // Role index 1 and the typed name must be saved to PlayerPrefs.
        Assert.Equal(1, PlayerPrefs.GetInt("RoleIndex"));
        Assert.Equal("Ayla", PlayerPrefs.GetString("RoleName"));
        Assert.StartsWith("scene 03_MainScenes", Screen);
    }

    [Fact]
    public void Moving()
    {
        EnterGame();
        Transform player = Find("Player").transform;
        Play("hold w", "wait 1", "release w");
        float walked = player.position.z;
        // A second's walk forward covers 1 to 2.5 units.
        Assert.InRange(walked, 1f, 2.5f);
        Play("press left ctrl", "hold w", "wait 1", "release w");
        // After Ctrl, the same second must cover more than 1.3 times the walked distance.
        Assert.True(player.position.z - walked > walked * 1.3f);
        Play("press space", "wait 0.2");
        Assert.True(InState("Player", "jump") && player.position.y > 0.3f);
        Play("wait 1", "press left shift");
        Assert.True(InState("Player", "duck"));
        Play("wait 1", "hold w", "hold left shift", "wait 1.5");
        Assert.True(Get<PlayerInputT>("Player").sprint);
        Play("release left shift", "release w", "mouse 45 0");
        // A mouse move of 45 turns the player to a yaw of 90 degrees.
        Assert.InRange(player.eulerAngles.y, 89f, 91f);
    }

    [Fact]
    public void Fighting()
    {
        EnterGame();
        GoToCamp();
        // Gives the camp's enemies time before the first swing.
        Play("wait 1.5");
        int hp = EnemiesHP;
        Play("click -", "wait 0.3");
        Assert.True(InState("Player", "attack1"));
        Play("click -", "wait 0.3");
        Assert.True(InState("Player", "attack2"));
        Assert.True(EnemiesHP < hp);
        // The Screen text between EnemyHealthCanvas and Player/Model must contain a fill entry, so
        // an enemy health bar is drawn.
        Assert.Contains(" fill ", Screen.Split("EnemyHealthCanvas")[1].Split("Player/Model")[0]);
        EnemyStronghold camp = Get<EnemyStronghold>("Stronghold");
        // At 1 HP every blow kills, so up to 20 clicks 0.8 s apart clear the camp.
        foreach (EnemyAI enemy in camp.enemyAIs) enemy.currentHP = 1;
        for (int k = 0; k < 20 && camp.enemyAIs.Count > 0; k++)
            Play("click -", "wait 0.8");
        Assert.Empty(Object.FindObjectsOfType<EnemyAI>());
        Assert.True(Stats.exp > 0 || Stats.currenGrade > 1);
        // Clearing the camp must leave experience gained and a CampPortal present.
        Assert.NotNull(Find("CampPortal"));
    }

    [Fact]
    public void Enemies()
    {
        EnterGame();
        GoToCamp();
        Play("wait 1");
        EnemyStronghold camp = Get<EnemyStronghold>("Stronghold");
        // Entering the camp must make the player the target of the camp and of every enemy, each
        // above grade 1.
        Assert.Equal(Find("Player"), camp.target);
        Assert.All(camp.enemyAIs, e => Assert.Equal(Find("Player"), e.target));
        Assert.All(camp.enemyAIs, e => Assert.True(e.grade > 1));
        Play("wait 3");
        Assert.True(Stats.currentHP < Stats.maxHP);
        Stats.currentHP = 1;
        // With 1 HP the next blow kills; steps up to 500 frames until the camp drops its target.
        for (int k = 0; k < 500 && camp.target != null; k++) Engine.Step();
        Assert.True(InState("Player", "die"));
        // After the player dies, every enemy must be returning.
        Assert.All(camp.enemyAIs, e => Assert.True(e.isReturn));
    }

    [Fact]
    public void TrainingDummyKeepsAttacking()
    {
        EnterGame();
        // Steps 60 frames and records which of attack1 to attack3 the dummy plays, or 0 for none;
        // the frames run as the assertion enumerates the sequence.
        var states = Enumerable.Range(0, 60).Select(_ => { Engine.Step(); return Enumerable.Range(1, 3).FirstOrDefault(k => InState("Dummy", "attack" + k)); });
        // Sorting and removing duplicates ignores order and repeats; all three attacks must
        // appear.
        Assert.Equal(new[] { 1, 2, 3 }, states.Where(k => k > 0).Distinct().OrderBy(k => k));
    }

    [Fact]
    public void Bag()
    {
        EnterGame();
        // The bag starts open: the first B closes it and the second reopens it.
        Play("press b");
        Assert.False(Find("PlayerHealthCanvas/BagPanel").activeSelf);
        Play("press b");
        for (int k = 0; k < 8; k++) Play("press g");
        // After eight G presses the bag holds 8 items and shows 100 coins.
        Assert.Equal("100", Label("PlayerHealthCanvas/BagPanel/Coin/Text"));
        int items = BagTotal;
        Assert.Equal(8, items);
        // Slot0's single item moves to Slot11.
        Play("click PlayerHealthCanvas/BagPanel/Slot0", "click PlayerHealthCanvas/BagPanel/Slot11");
        Assert.Equal(0, Amount("PlayerHealthCanvas/BagPanel/Slot0"));
        Assert.Equal(1, Amount("PlayerHealthCanvas/BagPanel/Slot11"));
        string first = Find("PlayerHealthCanvas/BagPanel/Slot1").GetComponentInChildren<ItemUI>().Item.Name;
        // Putting the held item onto Slot1 swaps them: the hand now holds what Slot1 had.
        Play("click PlayerHealthCanvas/BagPanel/Slot11", "click PlayerHealthCanvas/BagPanel/Slot1");
        Assert.Equal(first, UIManager._instance.pickItem.Item.Name);
        // A click on nothing drops the held item, leaving 7.
        Play("click -");
        Assert.False(UIManager._instance.IsPickItem);
        Assert.Equal(7, BagTotal);
        Play("hover PlayerHealthCanvas/BagPanel/Slot1/Item(Clone)");
        Assert.True(Find("PlayerHealthCanvas/ToolTip").activeSelf);
    }

    /// <summary>North to the merchant, F, through the lines: the shop opens.</summary>
    void OpenShop() => Play("press b", "hold w", "wait 2.3", "release w", "press f", "press space", "press space");

    [Fact]
    public void Shop()
    {
        EnterGame();
        OpenShop();
        Assert.True(Find("PlayerHealthCanvas/ShopPanel").activeSelf);
        // Two purchases at 10 each take the coins from 100 to 80 and stack 2 in Slot0.
        Play("click PlayerHealthCanvas/ShopPanel/Slot0 right", "click PlayerHealthCanvas/ShopPanel/Slot0 right");
        Assert.Equal(80, UIManager._instance.bp.coin);
        Assert.Equal("80", Label("PlayerHealthCanvas/ShopPanel/Coin/Text"));
        Assert.Equal(2, Amount("PlayerHealthCanvas/BagPanel/Slot0"));
        Play("click PlayerHealthCanvas/ShopPanel/Slot5 right");
        // Slot5's item is not bought, so the coins stay at 80.
        Assert.Equal(80, UIManager._instance.bp.coin);
        // A Ctrl-click on a shop slot sells one of the held stack: 80 to 85.
        Play("press b", "click PlayerHealthCanvas/BagPanel/Slot0", "hold left ctrl", "click PlayerHealthCanvas/ShopPanel/Slot3", "release left ctrl");
        Assert.Equal(85, UIManager._instance.bp.coin);
        // A plain click on the shop panel sells the rest, 85 to 90, and empties the hand.
        Play("click PlayerHealthCanvas/ShopPanel");
        Assert.Equal(90, UIManager._instance.bp.coin);
        Assert.False(UIManager._instance.IsPickItem);
    }

    [Fact]
    public void Forge()
    {
        EnterGame();
        OpenShop();
        // Three ore from Slot6 and one leather from Slot7: one ore more than the recipe takes.
        for (int k = 0; k < 3; k++) Play("click PlayerHealthCanvas/ShopPanel/Slot6 right");
        // Walks south then east to the smith and opens the forge through its dialog.
        Play("click PlayerHealthCanvas/ShopPanel/Slot7 right", "click PlayerHealthCanvas/ShopPanel/Close", "wait 0.1",
            "hold s", "wait 1.5", "release s", "hold d", "wait 2.5", "release d", "press f", "press space", "press space");
        Assert.True(Find("PlayerHealthCanvas/ForgePanel").activeSelf);
        Play("press b", "click PlayerHealthCanvas/BagPanel/Slot0", "click PlayerHealthCanvas/ForgePanel/Slot0",
            "click PlayerHealthCanvas/BagPanel/Slot1", "click PlayerHealthCanvas/ForgePanel/Slot1", "click PlayerHealthCanvas/ForgePanel/Forge");
        Assert.Equal("Iron Helm", Find("PlayerHealthCanvas/BagPanel/Slot0").GetComponentInChildren<ItemUI>().Item.Name);
        Play("click PlayerHealthCanvas/ForgePanel/Close", "wait 0.1");
        Assert.False(Find("PlayerHealthCanvas/ForgePanel").activeSelf);
        Assert.Equal(1, Amount("PlayerHealthCanvas/BagPanel/Slot1"));
        // The helm takes Slot0, and the spare ore, one of 4001, is back in Slot1.
        Assert.Equal(4001, Find("PlayerHealthCanvas/BagPanel/Slot1").GetComponentInChildren<ItemUI>().Item.ID);
    }

    [Fact]
    public void Status()
    {
        EnterGame();
        // Stores three items straight into the bag, which the clicks below expect in slots 0 to 2
        // in this order.
        foreach (int id in new[] { 2003, 3002, 3006 }) UIManager._instance.bp.StorageItem(id);
        Play("press c");
        Assert.Equal("Hero", Label("PlayerHealthCanvas/PlayerStatusPanel/Name"));
        Assert.Equal("200/200", Label("PlayerHealthCanvas/PlayerStatusPanel/HP"));
        Play("click PlayerHealthCanvas/BagPanel/Slot0", "click PlayerHealthCanvas/PlayerStatusPanel/Chest",
            "click PlayerHealthCanvas/BagPanel/Slot1", "click PlayerHealthCanvas/PlayerStatusPanel/Weapon", "wait 0.1");
        // Equipping must raise ATK to 25, move DEF off its base of 5 and put Sword02 in the hand.
        Assert.Equal("25", Label("PlayerHealthCanvas/PlayerStatusPanel/ATK"));
        Assert.NotEqual("5", Label("PlayerHealthCanvas/PlayerStatusPanel/DEF"));
        Assert.Equal("Sword02(Clone)", Find("Player/Model/weaponHandleR").transform.GetChild(0).name);
        Play("click PlayerHealthCanvas/BagPanel/Slot2", "click PlayerHealthCanvas/PlayerStatusPanel/Weapon");
        // The weapon slot refuses Slot2's item, so it stays held.
        Assert.Equal(3006, UIManager._instance.pickItem.Item.ID);
        Play("click PlayerHealthCanvas/BagPanel/Slot2", "click PlayerHealthCanvas/PlayerStatusPanel/Chest right", "wait 0.1");
        // After the right-click on Chest, DEF must be the base 5 plus the DEF of the equipped 3002
        // alone.
        Assert.Equal(5 + ((Weapon)ItemBase._instance.GetItem(3002)).DEF, Stats.DEF);
    }

    [Fact]
    public void QuickItem()
    {
        EnterGame();
        OpenShop();
        Play("click PlayerHealthCanvas/ShopPanel/Slot0 right", "click PlayerHealthCanvas/ShopPanel/Slot0 right", "click PlayerHealthCanvas/ShopPanel/Close");
        Assert.Equal("2", Label("PlayerHealthCanvas/Props/PropsItem/Amount"));
        Stats.currentHP = 100;
        Play("press 1");
        // Key 1 uses one potion from the quick slot: 100 HP rises by 50 and one potion stays.
        Assert.Equal(150, Stats.currentHP);
        Assert.Equal("1", Label("PlayerHealthCanvas/Props/PropsItem/Amount"));
        Assert.Equal(1, Amount("PlayerHealthCanvas/BagPanel/Slot0"));
    }

    [Fact]
    public void Skills()
    {
        EnterGame();
        Play("press e", "wait 0.1");
        Assert.True(InState("Player", "skill1") && UIManager._instance.isInTrans);
        Assert.True(Find("Player/Model/Flame").activeSelf);
        // After skill1, 1.6 s must pass before Q starts skill2, which spends 100 of the 200 MP.
        Play("wait 1.6", "press q", "wait 0.1");
        Assert.True(InState("Player", "skill2"));
        Assert.Equal(100, Stats.currentMP);
        Assert.True(Find("PlayerHealthCanvas/Skill02/Mask").activeSelf);
        Stats.currentMP = 50;
        // 8 s later, with 50 MP, Q must be refused: MP stays 50 and the hint shows.
        Play("wait 8", "press q");
        Assert.Equal(50, Stats.currentMP);
        Assert.True(Find("PlayerHealthCanvas/Hint").activeSelf);
        GoToCamp();
        Play("wait 1.5");
        int hp = EnemiesHP;
        Play("press e", "wait 0.1");
        // At the camp, skill1 must hurt enemies.
        Assert.True(EnemiesHP < hp);
    }

    [Fact]
    public void Hud()
    {
        EnterGame();
        Play("wait 0.1");
        // The stamina UI is hidden at rest, shown while sprinting with the bar below full, and
        // hidden again 3 s after.
        Assert.False(Find("PlayerHealthCanvas/StaminaUI").activeSelf);
        Assert.Equal("Hero", Label("PlayerHealthCanvas/HealthBar/Name"));
        Play("hold w", "hold left shift", "wait 2");
        Assert.True(Find("PlayerHealthCanvas/StaminaUI").activeSelf);
        Assert.True(Get<Image>("PlayerHealthCanvas/StaminaUI/Bar").fillAmount < 1f);
        Play("release left shift", "release w", "wait 3");
        Assert.False(Find("PlayerHealthCanvas/StaminaUI").activeSelf);
        Stats.currentHP = 50;
        Play("wait 0.1");
        // 50 of 200 HP fills a quarter of the bar.
        Assert.Equal(0.25f, Get<Image>("PlayerHealthCanvas/HealthBar/Fill").fillAmount);
    }

    [Fact]
    public void EscapeMenu()
    {
        EnterGame();
        Play("press g", "click PlayerHealthCanvas/BagPanel/Slot0", "press escape");
        // Escape closes the bag and opens the menu, and the held item goes back to Slot0.
        Assert.False(Find("PlayerHealthCanvas/BagPanel").activeSelf);
        Assert.True(Find("PlayerHealthCanvas/ESCPanel").activeSelf);
        Assert.Equal(1, Amount("PlayerHealthCanvas/BagPanel/Slot0"));
        Stats.currentHP = 120;
        Play("click PlayerHealthCanvas/ESCPanel/Save");
        Stats.currentHP = 20;
        Play("press escape", "click PlayerHealthCanvas/ESCPanel/Load");
        // Load restores the saved 120, overwriting the 20 set after the save.
        Assert.Equal(120, Stats.currentHP);
        Play("press escape", "click PlayerHealthCanvas/ESCPanel/Setting");
        Assert.True(Find("PlayerHealthCanvas/SettingPanel").activeSelf);
        Play("click PlayerHealthCanvas/SettingPanel/Back", "click PlayerHealthCanvas/ESCPanel/BackTitle", "wait 0.1");
        Assert.StartsWith("scene 01_Start", Screen);
        Play("wait 1.1", "click Canvas/SelectPanel/OldGame", "wait 0.1");
        // OldGame on the title loads the same save.
        Assert.Equal(120, Stats.currentHP);
        Play("press escape", "click PlayerHealthCanvas/ESCPanel/Quit");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void KeyRebinding()
    {
        EnterGame();
        Play("press escape", "click PlayerHealthCanvas/ESCPanel/Setting", "click PlayerHealthCanvas/SettingPanel/up", "press i");
        Assert.Equal("i", PlayerPrefs.GetString("up"));
        Assert.Equal("I", Label("PlayerHealthCanvas/SettingPanel/up"));
        Play("click PlayerHealthCanvas/SettingPanel/down", "press i");
        // Binding down to the key already used by up swaps them: up takes down's old S.
        Assert.Equal("S", Label("PlayerHealthCanvas/SettingPanel/up"));
        Assert.Equal("s", PlayerPrefs.GetString("up"));
        Play("click PlayerHealthCanvas/SettingPanel/jump", "click -");
        Assert.Equal("SPACE", Label("PlayerHealthCanvas/SettingPanel/jump"));
        // Clicking away leaves jump at SPACE and saves nothing.
        Assert.False(PlayerPrefs.HasKey("jump"));
        Play("click PlayerHealthCanvas/SettingPanel/skill01", "press r", "click PlayerHealthCanvas/SettingPanel/Back", "press escape", "wait 0.1");
        Assert.Equal("R", Label("PlayerHealthCanvas/Skill01/Key"));
        Play("hold i", "wait 1", "release i");
        Assert.True(Find("Player").transform.position.z < -1f);
    }

    [Fact]
    public void VillagerDialog()
    {
        EnterGame();
        Play("press b", "hold a", "wait 3", "release a", "press f");
        Assert.Equal("Monsters camp to the east.", Label("PlayerHealthCanvas/Dialog(Clone)/Line"));
        // Input stays off while the dialog is open and comes back after Space closes it.
        Assert.False(Get<UserInput>("Player").AlInput);
        Play("press return");
        Assert.Equal("Be careful out there.", Label("PlayerHealthCanvas/Dialog(Clone)/Line"));
        Play("press space");
        Assert.Null(Find("PlayerHealthCanvas/Dialog(Clone)"));
        Assert.True(Find("PlayerHealthCanvas/btnUI(Clone)").activeSelf);
        Assert.True(Get<UserInput>("Player").AlInput);
    }

    [Fact]
    public void Portals()
    {
        EnterGame();
        Play("press g", "hold s", "hold a", "wait 3.6", "release s", "release a", "press f", "wait 0.2");
        Assert.StartsWith("scene " + Layout.OtherMap, Screen);
        Assert.Equal(0f, Find("Player").transform.position.z, 0);
        Play("hold s", "wait 2.5", "release s", "press f", "wait 0.2");
        Assert.StartsWith("scene 03_MainScenes", Screen);
        Assert.Equal(-9f, Find("Player").transform.position.x, 0);
        // Coming back must not duplicate the GameManager, and the bag's single item comes along.
        Assert.Single(Object.FindObjectsOfType<GameManager>());
        Assert.Equal(1, BagTotal);
        Play("hold d", "wait 4.5", "release d", "hold w", "wait 1.5", "release w", "press f", "wait 0.1");
        // A second route, east then north, reaches a portal that puts the player at x 25.
        Assert.Equal(25f, Find("Player").transform.position.x, 0);
    }

    [Fact]
    public void Scenery()
    {
        EnterGame();
        Play("send Scenery SetMaterialColors 2", "wait 0.1");
        // Colour set 2 gives the leaves their autumn colours and texture in the rendered Screen
        // text.
        Assert.Contains("Leaves RGBA(0.90, 0.60, 0.20, 1.00) _Color=RGBA(0.80, 0.50, 0.10, 1.00) texture LeavesAutumn", Screen);
        Assert.Contains("camera image through Fog", Screen);
    }

    [Fact]
    public void Door()
    {
        EnterGame();
        Play("send Door SetBoolean true", "wait 0.1");
        // The message must set the door's open parameter and show the door as open.
        Assert.True(Get<Animator>("Door").GetBool("open"));
        Assert.Contains("Door at (8.00, 0.00, 8.00): open", Screen);
    }
}
