// The start (example/): what the engine would load from its asset files, built in code: the five
// scenes, the prefabs and the animator controllers, with just the components, names and field
// values that the scripts look up or read. Missing art is a blank placeholder.
using System;
using System.Linq;
using System.Text.Json;
using IL3DN;
using HeathenEngineering.UX.Samples;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Layout
{
    public const string OtherMap = "04_Forest";
    static GameObject itemPrefab, dialogPrefab, promptPrefab, healthBarPrefab;
    static AnimatorController playerAnim, axeAnim, goblinAnim, stoneAnim, roleAnim, doorAnim;

    /// <summary>
    /// Bindings and Labels are parallel arrays: index k pairs a binding name with the key text
    /// shown for it, so "skill01" shows "E" and "jog" shows "LEFT CTRL". Both hold 16 entries.
    /// SettingPanelUI walks Bindings.Length and indexes Labels with the same k, so an entry added
    /// to one array needs its partner in the other.
    /// </summary>
    static readonly string[] Bindings = { "bag", "info", "task", "skill01", "skill02", "props01", "props02", "up", "down", "left", "right", "jog", "jump", "sprint", "attack", "defense" };
    static readonly string[] Labels = { "B", "C", "J", "E", "Q", "1", "2", "W", "S", "A", "D", "LEFT CTRL", "SPACE", "LEFT SHIFT", "左键", "右键" };

    /// <summary>Registers the prefabs and the scenes by build index and name.</summary>
    public static void Register()
    {
        // The controllers are built before Prefabs runs, because the Role prefabs take roleAnim.
        // They are built once and shared by every later load of every scene.
        playerAnim = PlayerAnimator();
        // Axe gets five attack states picked by an int and an enter message on locomotion, Goblin
        // gets one attack entered by a trigger and no message, and StoneMan gets two int-picked
        // attacks.
        axeAnim = EnemyAnimator("Axe", 5, "locomotionEnter", false);
        goblinAnim = EnemyAnimator("Goblin", 1, null, true);
        stoneAnim = EnemyAnimator("StoneMan", 2, "OnlocomotionEnter", false);
        roleAnim = new AnimatorController { name = "Role" };
        roleAnim.AddState("idle");
        doorAnim = new AnimatorController { name = "Door" };
        AnimatorState closed = doorAnim.AddState("closed"), open = doorAnim.AddState("open");
        doorAnim.AddTransition(closed, open).AddCondition(AnimatorConditionMode.If, 0f, "open");
        doorAnim.AddTransition(open, closed).AddCondition(AnimatorConditionMode.IfNot, 0f, "open");
        // Prefabs reads roleAnim and fills the prefab fields that every scene builder below uses,
        // so it must run after the controllers and before any scene can load.
        Prefabs();
        // Build indices run from 0 to 4. Host.Start loads index 0, and PortalB reaches index 3 by
        // its name, OtherMap.
        Engine.AddScene(0, "01_Start", Title);
        Engine.AddScene(1, "02_ChooseRole", ChooseRoleScene);
        Engine.AddScene(2, "03_MainScenes", MainScene);
        Engine.AddScene(3, OtherMap, OtherMapScene);
        Engine.AddScene(4, "Loading", () => Node("Loading", null, Vector3.zero).AddComponent<LoadingScenes>());
    }

    // ----- building blocks -----

    /// <summary>An object under parent; its components are added once it is in place, so that a
    /// prefab's scripts never wake.</summary>
    static GameObject Node(string name, Transform parent, Vector3 position, params Type[] types)
    {
        // Only RectTransform goes to the constructor, so UI objects are created with it as their
        // transform. Every other type waits until parent and position are set.
        var go = new GameObject(name, types.Where(t => t == typeof(RectTransform)).ToArray());
        // Passing false keeps the position local to the parent rather than preserving the world
        // placement.
        if (parent != null) go.transform.SetParent(parent, false);
        // With a null parent this local position is the world position.
        go.transform.localPosition = position;
        foreach (Type t in types.Where(t => t != typeof(RectTransform)))
            go.AddComponent(t);
        return go;
    }

    /// <summary>
    /// Every UI object gets a RectTransform first, then the extra types, and always sits at zero.
    /// </summary>
    static GameObject UI(string name, Transform parent, params Type[] types) =>
        Node(name, parent, Vector3.zero, new[] { typeof(RectTransform) }.Concat(types).ToArray());

    static Text Label(string name, Transform parent, string text)
    {
        Text t = UI(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static Image Picture(string name, Transform parent) => UI(name, parent).AddComponent<Image>();

    /// <summary>
    /// The caption is the object's own name, held in a child named "Text". The actions are added as
    /// listeners in the order they are given.
    /// </summary>
    static GameObject Btn(string name, Transform parent, params UnityAction[] onClick)
    {
        GameObject go = UI(name, parent);
        Button b = go.AddComponent<Button>();
        Label("Text", go.transform, name);
        foreach (UnityAction a in onClick) b.onClick.AddListener(a);
        return go;
    }

    /// <summary>The target's public method of that name, as a button's listener.</summary>
    static UnityAction Listener(object target, string method) => (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), target, method);

    /// <summary>
    /// Adds T, hands it to set at once and returns it, so callers can fill fields and still keep
    /// the reference.
    /// </summary>
    static T Set<T>(GameObject go, Action<T> set) where T : Component
    {
        T c = go.AddComponent<T>();
        set(c);
        return c;
    }

    /// <summary>
    /// Only the name is set on the clip.
    /// </summary>
    static AudioClip Clip(string name) => new AudioClip { name = name };

    static GameObject Camera(Transform parent, Vector3 position)
    {
        GameObject cam = Node("Main Camera", parent, position, typeof(Camera));
        // This tag is the one Camera.main looks up.
        cam.tag = "MainCamera";
        return cam;
    }

    /// <summary>Centred centerY above the object's origin: by default at a body's middle.</summary>
    static void Collider<T>(GameObject go, float radius, bool trigger, float centerY = 1f) where T : Collider
    {
        // Only sphere and capsule colliders get a radius and centre. Any other collider type gets
        // just the trigger flag. With the default centerY of 1, the centre sits one unit above the
        // origin.
        T c = go.AddComponent<T>();
        c.isTrigger = trigger;
        if (c is SphereCollider s) { s.radius = radius; s.center = new Vector3(0f, centerY, 0f); }
        if (c is CapsuleCollider k) { k.radius = radius; k.center = new Vector3(0f, centerY, 0f); }
    }

    // ----- animator controllers -----

    static void OnEnter(AnimatorState s, string message) => s.AddStateMachineBehaviour<FSMOnEnter>().onEnterMassage = new[] { message };
    /// <summary>
    /// Each state gets exactly one message name, in a one-element array.
    /// </summary>
    static void OnExit(AnimatorState s, string message) => s.AddStateMachineBehaviour<FSMOnExit>().onExitMassage = new[] { message };

    /// <summary>
    /// Every attack state shares the second argument "attack", where the other states pass an empty
    /// string. Each attack also sends "AttackExit" on leaving.
    /// </summary>
    static AnimatorState Attack(AnimatorController c, string name, float length)
    {
        AnimatorState s = c.AddState(name, "attack", length);
        // WeaponEnable fires at 40% of the length: 0.32 for the player's 0.8 attacks and 0.48 for
        // the enemies' 1.2 attacks.
        s.AddEvent(length * 0.4f, "WeaponEnable");
        OnExit(s, "AttackExit");
        return s;
    }

    /// <summary>
    /// This adds a transition with one If condition on the named trigger.
    /// </summary>
    static void On(AnimatorController c, AnimatorState from, AnimatorState to, string trigger) =>
        c.AddTransition(from, to).AddCondition(AnimatorConditionMode.If, 0f, trigger);

    /// <summary>The player's controller, which the training dummy shares.</summary>
    static AnimatorController PlayerAnimator()
    {
        var c = new AnimatorController { name = "Player" };
        AnimatorState ground = c.AddState("ground");
        OnEnter(ground, "OnGround");
        OnExit(ground, "OnGroundExit");
        AnimatorState die = c.AddState("die");
        OnEnter(die, "OnDieEnter");
        On(c, null, die, "die");
        AnimatorState jump = c.AddState("jump", "", 0.8f), duck = c.AddState("duck", "", 0.6f);
        OnEnter(jump, "OnJumpEnter");
        OnEnter(duck, "OnDuckEnter");
        On(c, ground, jump, "jump");
        On(c, ground, duck, "duck");
        // The three combo states share the "attack" condition and differ only by the int
        // attackCombo. Each one clears the "attack" signal on entry and clears nothing on exit.
        AnimatorState[] attacks = new AnimatorState[3];
        for (int k = 0; k < 3; k++)
        {
            attacks[k] = Attack(c, "attack" + (k + 1), 0.8f);
            OnEnter(attacks[k], "OnAttackC1Enter");
            FSMClearSignals clear = attacks[k].AddStateMachineBehaviour<FSMClearSignals>();
            clear.clearAtEnter = new[] { "attack" };
            clear.clearAtExit = new string[0];
        }
        // Each attack k gets transitions from ground and from the other two attacks, when "attack"
        // is set and attackCombo equals k+1. The third argument is 0 from ground and 0.5 from
        // another attack. For example, attack2 is reached from ground, attack1 or attack3 when
        // attackCombo is 2, giving nine transitions in all.
        for (int k = 0; k < 3; k++)
            foreach (AnimatorState from in attacks.Where(a => a != attacks[k]).Prepend(ground))
                c.AddTransition(from, attacks[k], from == ground ? 0f : 0.5f)
                    .AddCondition(AnimatorConditionMode.If, 0f, "attack").AddCondition(AnimatorConditionMode.Equals, k + 1, "attackCombo");
        // Defense is held by If and IfNot conditions on the same name "defense", like the door.
        AnimatorState defense = c.AddState("defense"), blocked = c.AddState("blocked", "", 0.5f);
        OnEnter(defense, "OnDefenseEnter");
        c.AddTransition(ground, defense).AddCondition(AnimatorConditionMode.If, 0f, "defense");
        c.AddTransition(defense, ground).AddCondition(AnimatorConditionMode.IfNot, 0f, "defense");
        // Blocked is reachable only from defense, and counterattack only from blocked. The
        // counterattack gets WeaponEnable and AttackExit from Attack, but not the OnAttackC1Enter
        // message the combo states have.
        On(c, defense, blocked, "blocked");
        AnimatorState counter = Attack(c, "counterattack", 0.8f);
        On(c, blocked, counter, "counterattack");
        AnimatorState hit = c.AddState("hit", "", 0.5f);
        OnEnter(hit, "OnHitEnter");
        // "hurt" reaches hit from the three combo attacks, ground, defense, blocked and
        // counterattack. It does not reach hit from jump, duck, the skills or die.
        foreach (AnimatorState from in attacks.Concat(new[] { ground, defense, blocked, counter }))
            On(c, from, hit, "hurt");
        // This makes states skill1 and skill2, each of length 1.5. Each is entered from ground by
        // the trigger of the same name and sends OnSkillExit on leaving.
        for (int k = 1; k <= 2; k++)
        {
            AnimatorState skill = c.AddState("skill" + k, "", 1.5f);
            OnExit(skill, "OnSkillExit");
            On(c, ground, skill, "skill" + k);
        }
        return c;
    }

    /// <summary>An enemy's controller: attacks chosen by the int attack (or the trigger attack),
    /// with root motion forward.</summary>
    static AnimatorController EnemyAnimator(string name, int attackCount, string locomotionMessage, bool attackTrigger)
    {
        var c = new AnimatorController { name = name };
        AnimatorState locomotion = c.AddState("locomotion");
        // A null message means locomotion gets no enter behaviour, as for Goblin.
        if (locomotionMessage != null) OnEnter(locomotion, locomotionMessage);
        c.AddTransition(null, c.AddState("die")).AddCondition(AnimatorConditionMode.If, 0f, "die");
        AnimatorState hit = c.AddState("hit", "", 0.4f), victory = c.AddState("victory", "", 1f);
        On(c, locomotion, hit, "hit");
        On(c, locomotion, victory, "victory");
        // The states are named attack1 up to attack{attackCount}. Each gets a hit transition so an
        // attack can be interrupted.
        for (int k = 1; k <= attackCount; k++)
        {
            AnimatorState attack = Attack(c, "attack" + k, 1.2f);
            // Root motion is one unit along local forward.
            attack.rootMotion = new Vector3(0f, 0f, 1f);
            // The same name "attack" is a trigger when attackTrigger is true and an int otherwise.
            // For Axe, attack == 3 selects attack3.
            if (attackTrigger) On(c, locomotion, attack, "attack");
            else c.AddTransition(locomotion, attack).AddCondition(AnimatorConditionMode.Equals, k, "attack");
            On(c, attack, hit, "hit");
        }
        return c;
    }

    // ----- prefabs -----

    static void Prefabs()
    {
        // The item prefab holds an Image, an ItemUI and an empty "Amount" label child.
        itemPrefab = Engine.Prefab("Item", typeof(RectTransform), typeof(Image), typeof(ItemUI));
        Label("Amount", itemPrefab.transform, "");

        dialogPrefab = Engine.Prefab("Dialog", typeof(RectTransform), typeof(DialogPanel));
        Label("Name", dialogPrefab.transform, "");
        Label("Line", dialogPrefab.transform, "");

        // The prompt prefab has a frame, a key label reading "F" and a "Prompt" child. UpdateUI
        // draws the image on that child itself and the text on the child's own "Text" label.
        promptPrefab = Engine.Prefab("btnUI", typeof(RectTransform), typeof(Image));
        Picture("Frame", promptPrefab.transform);
        Label("Key", promptPrefab.transform, "F");
        GameObject prompt = UI("Prompt", promptPrefab.transform);
        Set<UpdateUI>(prompt, u => { u.image = prompt.AddComponent<Image>(); u.text = Label("Text", prompt.transform, ""); });

        // "Health" is added after "Change", so it comes later in sibling order.
        healthBarPrefab = Engine.Prefab("EnemyHealthBar", typeof(RectTransform));
        Picture("Change", healthBarPrefab.transform);
        Picture("Health", healthBarPrefab.transform);

        // Role0 and Role1 are named to match the Resources.Load calls in ChooseRoleScene. Both use
        // the one-state role controller.
        for (int k = 0; k < 2; k++)
            Engine.Prefab("Role" + k, typeof(Animator)).GetComponent<Animator>().runtimeAnimatorController = roleAnim;

        // If the asset is absent, the cast gives null and reading .text throws. The JSON root must
        // be an object, or EnumerateObject throws. Only the property names are used, one prefab
        // per weapon; their values are not read here.
        string weapons = ((TextAsset)Resources.Load("WeaponData")).text;
        foreach (JsonProperty weapon in JsonDocument.Parse(weapons).RootElement.EnumerateObject())
        {
            GameObject w = Engine.Prefab(weapon.Name);
            w.tag = "Weapon";
            // The weapon collider is a trigger of radius 0.6, centred on the origin because
            // centerY is 0.
            Collider<SphereCollider>(w, 0.6f, true, 0f);
        }
    }

    // ----- 01_Start -----

    static void Title()
    {
        // The title camera stands five units up, with an AudioSource and MoveCamera.
        GameObject cam = Camera(null, new Vector3(0f, 5f, 0f));
        cam.AddComponent<AudioSource>();
        cam.AddComponent<MoveCamera>();
        GameObject canvas = UI("Canvas", null, typeof(Canvas));
        SelectPanel select = canvas.AddComponent<SelectPanel>();
        // The select panel starts hidden.
        select.selectPanel = UI("SelectPanel", canvas.transform);
        select.selectPanel.SetActive(false);
        // Each button calls the matching SelectPanel method through a method-group conversion to
        // UnityAction.
        Btn("NewGame", select.selectPanel.transform, select.NewGame);
        Btn("OldGame", select.selectPanel.transform, select.OldGame);
        Btn("Setting", select.selectPanel.transform, select.Setting);
        Btn("Manual", select.selectPanel.transform, select.Manual);
        Btn("Quit", select.selectPanel.transform, select.Quit);
        // The setting panel's Back is wired to select.Back. SettingPanelUI leaves the panel
        // inactive.
        select.settingPanel = SettingPanelUI(canvas.transform, select.Back).gameObject;
        select.manualText = UI("ManualText", canvas.transform, typeof(Text));
        select.manualText.GetComponent<Text>().text = "W A S D move, left ctrl jog, space jump, left shift dodge (hold: sprint), mouse look; "
            + "left button attack, right button block; E and Q skills, 1 quick item; B bag, C status, F talk or use, Esc menu.";
        // The Back button is a child of the manual text, so it hides and shows with it.
        Btn("Back", select.manualText.transform, select.Back);
        select.manualText.SetActive(false);
    }

    static SettingPanel SettingPanelUI(Transform parent, UnityAction back)
    {
        GameObject panel = UI("SettingPanel", parent);
        SettingPanel setting = panel.AddComponent<SettingPanel>();
        // Each label is named after its binding and shows its key text, with a CustomButton on the
        // same object.
        for (int k = 0; k < Bindings.Length; k++)
        {
            Label(Bindings[k], panel.transform, Labels[k]).gameObject.AddComponent<CustomButton>();
        }
        Btn("Back", panel.transform, back);
        panel.SetActive(false);
        return setting;
    }

    // ----- 02_ChooseRole -----

    static void ChooseRoleScene()
    {
        // The AudioSource comes through Node, so it is on the object before ChooseRole is added.
        GameObject chooser = Node("ChooseRole", null, Vector3.zero, typeof(AudioSource));
        ChooseRole role = chooser.AddComponent<ChooseRole>();
        role.buttonClip = Clip("click");
        role.RolePrefabs = new[] { (GameObject)Resources.Load("Role0"), (GameObject)Resources.Load("Role1") };
        GameObject cam = Camera(null, new Vector3(0f, 1.5f, -2.5f));
        // The camera follows the chooser object itself.
        cam.AddComponent<FollowPlayer>().player = chooser;
        GameObject canvas = UI("Canvas", null, typeof(Canvas));
        // The name field is an InputField on "Canvas/Name", the path the host's type command can
        // fill.
        role.textName = UI("Name", canvas.transform).AddComponent<InputField>();
        // The method name comes from the side, so "OK" gives "OnOKButton". Each button runs
        // ChooseRole's method first and then ChooseButton's method of the same name. Listener
        // throws during the build if either class lacks a public, parameterless, void method of
        // that name.
        foreach (string side in new[] { "Left", "Right", "OK" })
        {
            string method = "On" + side + "Button";
            GameObject go = Btn(side, canvas.transform, Listener(role, method));
            go.AddComponent<AudioSource>();
            ChooseButton sound = Set<ChooseButton>(go, s => s.buttonClip = Clip("click"));
            go.GetComponent<Button>().onClick.AddListener(Listener(sound, method));
        }
    }

    // ----- 03_MainScenes -----

    static void MainScene()
    {
        // The player, camera and player canvas are parented under GameManager. NPCs, portals, the
        // camp, the dummy, the scenery and the door sit at the root.
        GameObject root = Node("GameManager", null, Vector3.zero);
        GameManager gm = root.AddComponent<GameManager>();
        gm.startWeapons = new[] { "Sword01", "Axe01" };
        gm.player = PlayerObject(root.transform);
        Camera(root.transform, new Vector3(0f, 2f, -4f)).AddComponent<IL3DN_Fog>().material = new Material("Fog");
        PlayerCanvas(root.transform);
        // The enemy health canvas renders in world space.
        UI("EnemyHealthCanvas", root.transform, typeof(Canvas)).GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;

        // Each NPC gets a panel id (Merchant 1, Smith 2, Villager 3), a prompt word and its dialog
        // lines.
        Npc("Merchant", new Vector3(0f, 0f, 6f), 1, "Trade", "Welcome, traveller.", "Take a look at my wares.");
        Npc("Smith", new Vector3(6f, 0f, 0f), 2, "Forge", "Bring me materials.", "I will forge them for you.");
        Npc("Villager", new Vector3(-6f, 0f, 0f), 3, "Talk", "Monsters camp to the east.", "Be careful out there.");
        // PortalA stays in this scene and sends to tag A, whose destination is at (25, 0, 0).
        // PortalB loads OtherMap and arrives at tag B, which is placed in OtherMapScene.
        Portal("PortalA", new Vector3(0f, 0f, -6f), TransitionPoint.TransitionType.SameScense, TransitionDestination.DestinationTag.A, null);
        Destination(TransitionDestination.DestinationTag.A, new Vector3(25f, 0f, 0f));
        Portal("PortalB", new Vector3(-6f, 0f, -6f), TransitionPoint.TransitionType.DifferentScense, TransitionDestination.DestinationTag.B, OtherMap);
        // C is where PortalBack from the other map lands, and D is where the camp portal leads.
        Destination(TransitionDestination.DestinationTag.C, new Vector3(-9f, 0f, -9f));
        Destination(TransitionDestination.DestinationTag.D, new Vector3(2f, 0f, -2f));
        // The camp portal starts inactive and is handed to the camp as its trans.
        GameObject campPortal = Portal("CampPortal", new Vector3(40f, 0f, 14f), TransitionPoint.TransitionType.SameScense, TransitionDestination.DestinationTag.D, null);
        campPortal.SetActive(false);
        // Enemy offsets are local to the stronghold at (40, 0, 0), so the enemies stand at (37, 0,
        // 0), (40, 0, 3) and (40, 0, -3).
        Camp(new Vector3(40f, 0f, 0f), campPortal, (typeof(AxeMonster), new Vector3(-3f, 0f, 0f)), (typeof(GoblinAI), new Vector3(0f, 0f, 3f)), (typeof(StoneMan), new Vector3(0f, 0f, -3f)));

        // The dummy has InputAI in place of PlayerInputT, and no StateManager or tag. It shares
        // the player controller.
        GameObject dummy = Node("Dummy", null, new Vector3(-8f, 0f, 8f));
        dummy.AddComponent<InputAI>();
        dummy.AddComponent<PlayerControllerT>();
        dummy.AddComponent<Rigidbody>();
        Collider<CapsuleCollider>(dummy, 0.4f, false);
        Node("Model", dummy.transform, Vector3.zero, typeof(Animator)).GetComponent<Animator>().runtimeAnimatorController = playerAnim;

        Scenery();
        GameObject door = Node("Door", null, new Vector3(8f, 0f, 8f), typeof(Animator));
        door.GetComponent<Animator>().runtimeAnimatorController = doorAnim;
        Set<ToggleSetAnimatorBoolean>(door, t => { t.animator = door.GetComponent<Animator>(); t.booleanName = "open"; });
    }

    static GameObject PlayerObject(Transform parent)
    {
        // The Rigidbody goes in after the position is set, as Node adds every non-RectTransform
        // type.
        GameObject player = Node("Player", parent, Vector3.zero, typeof(Rigidbody));
        player.tag = "Player";
        // The capsule has radius 0.4 and its centre one unit up.
        Collider<CapsuleCollider>(player, 0.4f, false);
        player.AddComponent<PlayerInputT>();
        PlayerControllerT pc = player.AddComponent<PlayerControllerT>();
        pc.frictionOne = new PhysicMaterial { name = "frictionOne" };
        pc.frictionZero = new PhysicMaterial { name = "frictionZero" };
        player.AddComponent<ActorManager>();
        Set<StateManager>(player, sm =>
        {
            // Each chained assignment sets the maximum and current value to the same start: 200
            // HP, 200 MP and 100 stamina.
            sm.maxHP = sm.currentHP = 200;
            sm.maxMP = sm.currentMP = 200;
            sm.maxStamina = sm.currentStamina = 100f;
            sm.currenGrade = 1;
            sm.ATK = 10;
            sm.DEF = 5;
        });
        Set<IL3DN_ChangeWalkingSound>(player, s => { s.footStepsOverride = new[] { Clip("step") }; s.jumpSound = Clip("jump"); s.landSound = Clip("land"); });

        GameObject model = Node("Model", player.transform, Vector3.zero, typeof(Animator));
        Animator anim = model.GetComponent<Animator>();
        anim.runtimeAnimatorController = playerAnim;
        anim.ikPass = true;
        model.AddComponent<HandArmanimFix>().a = new Vector3(0f, 0f, 10f);
        // These empty anchors are placed by name and position under the model. The two weapon
        // handles are mirrored in x.
        Node("RightLowerArm", model.transform, new Vector3(0.3f, 1.2f, 0f));
        Node("weaponHandleR", model.transform, new Vector3(0.3f, 1f, 0.7f));
        Node("weaponHandleL", model.transform, new Vector3(-0.3f, 1f, 0.7f));
        // The flame sits 1.5 ahead with a trigger of radius 2 centred one unit up. It stays
        // inactive and is reached through pc.skillEffect.
        GameObject flame = Node("Flame", model.transform, new Vector3(0f, 0f, 1.5f));
        Collider<SphereCollider>(flame, 2f, true);
        flame.AddComponent<Effect>();
        flame.SetActive(false);
        pc.skillEffect = flame;

        GameObject battle = Node("BattleManager", player.transform, Vector3.zero, typeof(BattleManager));
        // Only BattleManager is added here. The CapsuleCollider this line fetches must be on the
        // object by then, and it is switched to a trigger.
        battle.GetComponent<CapsuleCollider>().isTrigger = true;
        // The handle is 1.5 up and CameraPos another 0.5 up and 4 back, so the camera point sits 2
        // above and 4 behind the player's origin.
        GameObject handle = Node("CameraHandle", player.transform, new Vector3(0f, 1.5f, 0f));
        Node("CameraPos", handle.transform, new Vector3(0f, 0.5f, -4f), typeof(CameraController));
        return player;
    }

    static void PlayerCanvas(Transform parent)
    {
        GameObject canvas = UI("PlayerHealthCanvas", parent, typeof(Canvas));
        canvas.tag = "UM";
        canvas.AddComponent<UIManager>();
        Transform c = canvas.transform;

        GameObject tip = UI("ToolTip", c, typeof(Text), typeof(ToolTip));
        Picture("Frame", tip.transform);
        Label("Content", tip.transform, "");
        Picture("Bar", UI("StaminaUI", c, typeof(StaminaUI)).transform);
        Label("Amount", UI("PickItem", c, typeof(Image), typeof(ItemUI)).transform, "");
        GameObject health = UI("HealthBar", c);
        // The health UI gets a "Fill" picture and a "Name" label, both children of HealthBar.
        Set<PlayerHealthUI>(health, h => { h.healthImage = Picture("Fill", health.transform); h.textName = Label("Name", health.transform, ""); });
        // The two skills differ only by name and cooling value, 5 and 8.
        Skill("Skill01", c, 5f);
        Skill("Skill02", c, 8f);
        GameObject props = UI("Props", c);
        Set<PropsUI>(props, p =>
        {
            p.skillbtn = Label("Key", props.transform, "");
            GameObject item = UI("PropsItem", props.transform, typeof(Image));
            p.itemUI = item.AddComponent<PropsItemUI>();
            p.itemUI.itemPIcon = item.GetComponent<Image>();
            p.itemUI.amountPText = Label("Amount", item.transform, "");
            // The quick item id 1001 is also the first entry in the shop list below.
            p.itemID = 1001;
        });
        UI("Hint", c, typeof(Text), typeof(hint)).SetActive(false);

        GameObject bag = UI("BagPanel", c);
        bag.AddComponent<BagPanel>().coin = 100;
        Label("Text", UI("Coin", bag.transform).transform, "");
        // Twelve bag slots, named Slot0 to Slot11.
        Slots<SlotUI>(bag.transform, 12);

        GameObject status = UI("PlayerStatusPanel", c);
        PlayerStatusPanel psp = status.AddComponent<PlayerStatusPanel>();
        psp.playerName = Label("Name", status.transform, "");
        psp.gradeText = Label("Grade", status.transform, "");
        psp.hpText = Label("HP", status.transform, "");
        psp.mpText = Label("MP", status.transform, "");
        psp.atkText = Label("ATK", status.transform, "");
        psp.defText = Label("DEF", status.transform, "");
        psp.expText = Label("EXP", status.transform, "");
        // There is one slot per EquipmentType value, named by ToString. The lambda runs inside Set
        // straight away, so each slot takes the type of its own iteration.
        foreach (Equipment.EquipmentType type in Enum.GetValues(typeof(Equipment.EquipmentType)))
            Set<EquipmentSlot>(UI(type.ToString(), status.transform), s => { s.equipType = type; s.itemPrefab = itemPrefab; });
        Btn("Close", status.transform, psp.HidePanel);

        GameObject shop = UI("ShopPanel", c);
        ShopPanel sp = shop.AddComponent<ShopPanel>();
        sp.itemArray = new[] { 1001, 1003, 1005, 2001, 3001, 3005, 4001, 4002 };
        sp.isBtn = true;
        sp.coinText = Label("Text", UI("Coin", shop.transform).transform, "");
        Slots<CommoditySlot>(shop.transform, 8);
        Btn("Close", shop.transform, sp.HidePanel);

        GameObject forge = UI("ForgePanel", c);
        ForgingPanel fp = forge.AddComponent<ForgingPanel>();
        fp.isBtn = true;
        Slots<SlotUI>(forge.transform, 4);
        Btn("Forge", forge.transform, fp.ForgeItem);
        Btn("Close", forge.transform, fp.HidePanel);
        // Forge and ESC start hidden. The bag, status and shop panels are left active here.
        forge.SetActive(false);

        GameObject esc = UI("ESCPanel", c);
        ESCPanel ep = esc.AddComponent<ESCPanel>();
        Btn("Continue", esc.transform, ep.HidePanel);
        Btn("Save", esc.transform, ep.Save);
        Btn("Load", esc.transform, ep.Load);
        Btn("Setting", esc.transform, ep.Setting);
        Btn("BackTitle", esc.transform, ep.BackTitle);
        Btn("Quit", esc.transform, ep.Quit);
        esc.SetActive(false);

        // This is a second setting panel, under the player canvas, whose Back calls
        // UIManager.Back.
        SettingPanelUI(c, canvas.GetComponent<UIManager>().Back);
    }

    /// <summary>
    /// T is held to SlotUI, so bag, forge and shop slots all get itemPrefab the same way.
    /// </summary>
    static void Slots<T>(Transform panel, int count) where T : SlotUI
    {
        for (int k = 0; k < count; k++)
            UI("Slot" + k, panel, typeof(Image)).AddComponent<T>().itemPrefab = itemPrefab;
    }

    static void Skill(string name, Transform parent, float cooling)
    {
        GameObject go = UI(name, parent, typeof(Image));
        Set<SkillsUI>(go, s =>
        {
            s.skillImage = go.GetComponent<Image>();
            s.skillbtn = Label("Key", go.transform, "");
            // The countdown text sits under the mask, so hiding the mask hides it too.
            s.mask = Picture("Mask", go.transform);
            s.text = Label("Time", s.mask.transform, "");
            s.mask.gameObject.SetActive(false);
            s.CoolingTime = cooling;
            // The material name joins the skill name and "Role1", for example "Skill01Role1".
            s.skillIcon = new Material(name + "Role1");
        });
    }

    static void Npc(string name, Vector3 position, int panelID, string prompt, params string[] lines)
    {
        GameObject npc = Node(name, null, position);
        // The talk range is a trigger of radius 2 centred one unit up.
        Collider<SphereCollider>(npc, 2f, true);
        Set<ShowButton>(npc, s =>
        {
            s.btnUIPrefab = promptPrefab;
            s.dialogPanelPrefab = dialogPrefab;
            s.panelID = panelID;
            // The sprite is named after the prompt, for example "TradeIcon".
            s.sprite = new Sprite { name = prompt + "Icon" };
            s.text = prompt;
            s.npcName = name;
            s.dialogTexts = lines;
            s.isDialog = true;
        });
    }

    static GameObject Portal(string name, Vector3 position, TransitionPoint.TransitionType type, TransitionDestination.DestinationTag tag, string scene)
    {
        // A portal's ShowButton sets no dialog fields. Scene is null for same-scene portals.
        GameObject portal = Node(name, null, position);
        Collider<SphereCollider>(portal, 1.5f, true);
        Set<ShowButton>(portal, s => { s.btnUIPrefab = promptPrefab; s.sprite = new Sprite { name = "PortalIcon" }; s.text = "Teleport"; });
        Set<TransitionPoint>(portal, t => { t.transitionType = type; t.destinationTag = tag; t.scenseName = scene; });
        return portal;
    }

    /// <summary>
    /// The object is named after its tag, for example "DestinationA".
    /// </summary>
    static void Destination(TransitionDestination.DestinationTag tag, Vector3 position) =>
        Node("Destination" + tag, null, position).AddComponent<TransitionDestination>().destinationTag = tag;

    /// <summary>A camp: a trigger around its enemies; trans shows when all are gone.</summary>
    static void Camp(Vector3 position, GameObject trans, params (Type ai, Vector3 offset)[] enemies)
    {
        GameObject camp = Node("Stronghold", null, position);
        // The stronghold trigger has radius 12 and is centred at ground level. trans may be null,
        // as in the other map.
        Collider<SphereCollider>(camp, 12f, true, 0f);
        camp.AddComponent<EnemyStronghold>().trans = trans;
        foreach (var (ai, offset) in enemies)
            Enemy(ai, camp.transform, offset);
    }

    static void Enemy(Type kind, Transform camp, Vector3 offset)
    {
        // The enemy is named after its AI type, for example "GoblinAI".
        GameObject enemy = Node(kind.Name, camp, offset, typeof(Rigidbody));
        enemy.tag = "Enemy";
        enemy.transform.rotation = Quaternion.Euler(0f, -90f, 0f);
        Collider<CapsuleCollider>(enemy, 0.5f, false);
        enemy.AddComponent<NavMeshAgent>();
        // The cast throws InvalidCastException if kind does not derive from EnemyAI.
        var ai = (EnemyAI)enemy.AddComponent(kind);
        ai.maxHP = ai.currentHP = 60;
        ai.exp = 30;
        ai.grade = 1;
        ai.ATK = 3;
        ai.DEF = 2;
        // All enemies share these numbers, except that the Axe monster can attack from 3 rather
        // than 2.
        ai.maxAttackDistance = kind == typeof(AxeMonster) ? 3f : 2f;
        ai.minAttackDistance = 1f;
        ai.attackInterval = 1.5f;
        ai.attackP = 0.6f;
        ai.patrolRadius = 3f;
        enemy.AddComponent<ActorManager>().isAI = true;
        HealthBarUI bar = enemy.AddComponent<HealthBarUI>();

        GameObject model = Node("Model", enemy.transform, Vector3.zero, typeof(Animator));
        // Any kind other than AxeMonster or GoblinAI gets the StoneMan controller.
        model.GetComponent<Animator>().runtimeAnimatorController = kind == typeof(AxeMonster) ? axeAnim : kind == typeof(GoblinAI) ? goblinAnim : stoneAnim;
        model.AddComponent<AIRootMotion>();
        GameObject weapon = Node("Weapon", Node("weaponHandleR", model.transform, new Vector3(0.3f, 1f, 0.8f)).transform, Vector3.zero);
        weapon.tag = "Weapon";
        Collider<SphereCollider>(weapon, 0.5f, true, 0f);
        Node("BattleManager", enemy.transform, Vector3.zero, typeof(BattleManager)).GetComponent<CapsuleCollider>().isTrigger = true;
        // The enemy has two nested triggers: FindTarget with radius 8 and LockTarget with radius
        // 5.
        GameObject find = Node("FindTarget", enemy.transform, Vector3.zero);
        Collider<SphereCollider>(find, 8f, true);
        find.AddComponent<FindTarget>();
        GameObject lockOn = Node("LockTarget", enemy.transform, Vector3.zero);
        Collider<SphereCollider>(lockOn, 5f, true);
        lockOn.AddComponent<LockTarget>();
        bar.healthUIPrefab = healthBarPrefab;
        // The bar hangs 2.3 above the enemy's origin and measures 1 by 0.1.
        bar.healthBarPoint = Node("HealthPoint", enemy.transform, new Vector3(0f, 2.3f, 0f)).transform;
        bar.width = 1f;
        bar.height = 0.1f;
    }

    static void Scenery()
    {
        GameObject scenery = Node("Scenery", null, Vector3.zero, typeof(IL3DN_ColorController));
        IL3DN_ColorManagerEffects effects = scenery.AddComponent<IL3DN_ColorManagerEffects>();
        IL3DN_ColorManagerTextures textures = scenery.AddComponent<IL3DN_ColorManagerTextures>();
        foreach (string name in new[] { "Leaves", "Grass" })
        {
            var material = new Material(name);
            var sets = new MultipleColorProperties(material);
            // properties[0] is read before anything is added here, so it is the entry the
            // constructor leaves. Index 1 is the MaterialColors added next, green and then orange.
            sets.properties[0].colors.Add(new ColorProperty(new Color(0.2f, 0.6f, 0.2f), "_Color"));
            sets.properties.Add(new MaterialColors(material));
            sets.properties[1].colors.Add(new ColorProperty(new Color(0.8f, 0.5f, 0.1f), "_Color"));
            effects.materials.Add(sets);
            var looks = new MaterialProperties(material);
            // Each material gets two looks, for example "LeavesSummer" and "LeavesAutumn" textures
            // with their tints.
            looks.properties.Add(new ShaderProperties(new Color(0.3f, 0.7f, 0.3f), new Texture2D { name = name + "Summer" }));
            looks.properties.Add(new ShaderProperties(new Color(0.9f, 0.6f, 0.2f), new Texture2D { name = name + "Autumn" }));
            textures.materials.Add(looks);
        }
    }

    // ----- the other map -----

    static void OtherMapScene()
    {
        // B is where PortalB from the main scene lands, at this map's origin.
        Destination(TransitionDestination.DestinationTag.B, new Vector3(0f, 0f, 0f));
        // PortalBack loads 03_MainScenes and lands at tag C, at (-9, 0, -9).
        Portal("PortalBack", new Vector3(0f, 0f, -6f), TransitionPoint.TransitionType.DifferentScense, TransitionDestination.DestinationTag.C, "03_MainScenes");
        // This camp holds one goblin and no portal to reveal.
        Camp(new Vector3(0f, 0f, 25f), null, (typeof(GoblinAI), Vector3.zero));
    }
}
