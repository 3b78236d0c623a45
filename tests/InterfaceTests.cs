/*
 * Checks interface rules in the main scene and on the title's settings panel: key binding saved to
 * PlayerPrefs, the quick item slot during buying, using, dropping and forging, the movement
 * input's magnitude, and the scenery's colour managers. Most tests compare the quick item's Amount
 * with the bag's count of the same ID, since the two must move together. Talk and OpenSettings
 * bring the game to where a test needs it.
 */
using System.Linq;
using IL3DN;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Key rebinding, the NPC dialogs, the quick item's count, the movement disc and the
/// scenery's colour sets.</summary>
public class InterfaceTests : GameTest
{
    const string Fields = "Canvas/SettingPanel/", Ui = "GameManager/PlayerHealthCanvas/";
    static Text Field(string name) => Get<Text>(Fields + name);
    static PropsItemUI Quick => Get<PropsUI>(Ui + "Props").itemUI;
    static int InBag(int id) => UIManager._instance.bp.GetCount(id);

    /// <summary>
    /// The title's select panel only takes clicks after about 1.1 s.
    /// </summary>
    void OpenSettings() => Play("wait 1.1", "click Canvas/SelectPanel/Setting");

    /// <summary>Beside the NPC, F, then through its two lines.</summary>
    void Talk(string npc)
    {
        Vector3 at = Find(npc).transform.position;
        // Three quarters of the way from the origin to the NPC, near enough for F to reach it.
        Find("GameManager/Player").transform.position = at * 0.75f;
        Play("wait 0.1", "press f", "press return", "press return");
    }

    [Theory]
    [InlineData("[7]", "7")]
    [InlineData("7", "7")]
    public void KeyIsSavedLowerCaseUnderTheFieldAndShownUpperCase(string key, string label)
    {
        OpenSettings();
        Play("click " + Fields + "jump", "press " + key);
        Assert.Equal(label, PlayerPrefs.GetString("jump"));
        // The field shows the saved key in upper case; for 7 that changes nothing.
        Assert.Equal(label.ToUpper(), Field("jump").text);
    }

    // Right-click buys: shop slot 0 sells the quick item (1001), slot 1 another potion.
    [Theory]
    [InlineData(1, 0)]
    public void BuyingFollowsTheQuickItem(int slot, int quick)
    {
        EnterGame();
        Talk("Merchant");
        Play($"click {Ui}ShopPanel/Slot{slot} right");
        // Slot 1 sells a different potion, so neither the quick item nor the bag's count of 1001
        // moves.
        Assert.Equal((quick, quick), (Quick.Amount, InBag(1001)));
    }

    // Three potions bought, the shop closed.
    [Theory]
    [InlineData(0, "click BagPanel/Slot0", "click -")]
    [InlineData(3, "click BagPanel/Slot0", "click BagPanel/Slot5")]
    public void QuickItemFollowsUsingAndDroppingButNotMoving(int quick, params string[] commands)
    {
        EnterGame();
        Talk("Merchant");
        Play($"click {Ui}ShopPanel/Slot0 right", $"click {Ui}ShopPanel/Slot0 right", $"click {Ui}ShopPanel/Slot0 right", $"click {Ui}ShopPanel/Close");
        // In the first row the picked stack gets a click on nothing, which must drop all three;
        // moving it to Slot5 keeps all 3.
        Play(commands);
        Assert.Equal((quick, quick), (Quick.Amount, InBag(1001)));
    }

    [Fact]
    public void GKeyFollowsTheQuickItem()
    {
        EnterGame();
        // Presses G until a 1001 appears, at most 60 times, checking after each press that the
        // quick item matches the bag.
        for (int k = 0; k < 60 && InBag(1001) == 0; k++)
        {
            Play("press g");
            Assert.Equal(InBag(1001), Quick.Amount);
        }
        Assert.NotEqual(0, InBag(1001));
    }

    // The quick item serves iron ore (4001), of which a stack holds 50; two ore and one leather
    // (4002) forge a helm. Every stack goes from the bag to the forge, then Forge.
    [Theory]
    [InlineData(3)]
    [InlineData(51)]
    public void ForgingTakesTheRecipeOnceAndTheQuickItemFollows(int ore)
    {
        EnterGame();
        BagPanel bag = UIManager._instance.bp;
        for (int k = 0; k < ore; k++) bag.StorageItem(4001);
        bag.StorageItem(4002);
        PropsUI props = Get<PropsUI>(Ui + "Props");
        props.itemID = 4001;
        // Makes iron ore the quick item before any stack moves.
        props.Init();
        Talk("Smith");
        // Moves (ore − 1) / 50 + 1 ore stacks plus the leather: 3 ore fills forge slots 0 and 1,
        // while 51 ore needs two stacks and fills 0 to 2.
        for (int k = 0; k <= (ore - 1) / 50 + 1; k++) Play($"click BagPanel/Slot{k}", $"click ForgePanel/Slot{k}");
        // Ore sitting in the forge still counts for the quick item.
        Assert.Equal(ore, Quick.Amount);
        Play("click ForgePanel/Forge");
        int left = UIManager._instance.fp.slotList.Select(s => s.GetComponentInChildren<ItemUI>())
            .Where(i => i != null && i.Item.ID == 4001).Sum(i => i.Amount);
        // One forge takes two ore and no more, even with 51 on hand.
        Assert.Equal((ore - 2, ore - 2), (left, Quick.Amount));
        Assert.Equal(1, InBag(2002));
    }

    [Fact]
    public void DiagonalMovementHasMagnitudeOne()
    {
        EnterGame();
        Play("hold w", "hold d", "wait 1");
        // Holding W and D together must still give a magnitude of 1 to two decimals.
        Assert.Equal(1f, Get<PlayerInputT>("GameManager/Player").dMag, 2);
    }

    // Leaves gets a third set (winter) in both colour managers; grass keeps two.
    [Theory]
    [InlineData(1, 1, 2)]
    [InlineData(2, 1, 2, 3)]
    public void ColourSetsAreOneBasedAndShortListsKeepTheirSet(int leaves, int grass, params int[] slots)
    {
        EnterGame();
        var effects = Get<IL3DN_ColorManagerEffects>("Scenery");
        var textures = Get<IL3DN_ColorManagerTextures>("Scenery");
        var winter = new MaterialColors(null);
        winter.colors.Add(new ColorProperty(Color.white, "_Color"));
        effects.materials[0].properties.Add(winter);
        textures.materials[0].properties.Add(new ShaderProperties(Color.white, new Texture2D { name = "LeavesWinter" }));
        // Slots are one-based: slot 2 selects index 1, and slot 3 selects index 2 for leaves,
        // while grass has only two sets and keeps index 1.
        foreach (int slot in slots) Play("send Scenery SetMaterialColors " + slot);
        Assert.Equal(new[] { leaves, grass }, effects.materials.Select(m => m.selectedProperty));
        Assert.Equal(new[] { leaves, grass }, textures.materials.Select(m => m.selectedProperty));
        Assert.Equal(new[] { "Leaves" + Season[leaves], "Grass" + Season[grass] }, textures.materials.Select(m => m.meterial.mainTexture.name));
    }

    static readonly string[] Season = { "Summer", "Autumn", "Winter" };
}
