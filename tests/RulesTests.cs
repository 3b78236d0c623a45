/*
 * Unit-tests logic that runs without a scene: MyButton's edge flags and its extend and delay
 * timers, MyTimer's states, Formula matching, and the tooltip text of Item and Equipment. Each
 * test builds its object and drives it tick by tick.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

/// <summary>The pure rules: button edges and timers, forging recipes, item tooltips.</summary>
public class RulesTests
{
    [Fact]
    public void ButtonEdgesLastOneTick()
    {
        var b = new MyButton();
        var seen = new List<(bool, bool, bool)>();
        foreach (bool input in new[] { true, true, false, false })
        {
            b.Tick(input);
            seen.Add((b.isPressing, b.onPressed, b.onRelease));
        }
        // onPressed and onRelease are each true for exactly one tick, the first after the input
        // changes.
        Assert.Equal(new[] { (true, true, false), (true, false, false), (false, false, true), (false, false, false) }, seen);
    }

    // Pressed, released, left alone for `idle` ticks of 0.25 s, pressed again; extDuration 1 s.
    [Theory]
    [InlineData(1, true)]
    [InlineData(5, false)]
    public void SecondPressWithinExtDurationExtends(int idle, bool extending)
    {
        var b = new MyButton();
        b.Tick(true, 0.25f, 1f);
        b.Tick(false, 0.25f, 1f);
        // With idle 1 the second press comes 0.5 s after the release tick, inside extDuration;
        // with idle 5 it comes 1.5 s after, outside it.
        for (int k = 0; k < idle; k++) b.Tick(false, 0.25f, 1f);
        b.Tick(true, 0.25f, 1f);
        Assert.True(b.onPressed);
        Assert.Equal(extending, b.isExtending);
    }

    [Fact]
    public void HeldForDelDurationDelaysOnTheOneTickItIsReached()
    {
        var b = new MyButton();
        var delaying = new List<int>();
        for (int k = 0; k < 8; k++)
        {
            // With 0.25 s ticks and delDuration 0.5, the third tick, index 2, reaches 0.5 s held
            // and is the only tick that delays.
            b.Tick(true, 0.25f, 0f, 0.5f);
            if (b.isDelaying) delaying.Add(k);
        }
        Assert.Equal(new[] { 2 }, delaying);
    }

    [Fact]
    public void ZeroDurationsNeverStartTimers()
    {
        var b = new MyButton();
        bool timed = false;
        foreach (bool input in new[] { true, true, true, false, true, true, false })
        {
            // Only a one-second delta is passed, so both durations are left out: the zero case.
            b.Tick(input, 1f);
            timed |= b.isDelaying || b.isExtending;
        }
        Assert.False(timed);
    }

    [Fact]
    public void TimerFinishesForOneTickThenIdles()
    {
        var t = new MyTimer { duration = 0.5f };
        t.Go();
        var states = new List<MyTimer.State>();
        for (int k = 0; k < 4; k++)
        {
            t.Tick(0.25f);
            states.Add(t.state);
        }
        // Duration 0.5 with 0.25 s ticks: the first tick runs, the second reaches 0.5 and
        // finishes, and the timer is Idle after that.
        Assert.Equal(new[] { MyTimer.State.Run, MyTimer.State.Finish, MyTimer.State.Idle, MyTimer.State.Idle }, states);
    }

    // The recipe: two of 4001 and one of 4002.
    [Theory]
    [InlineData(true, 4001, 4002, 4001)]
    [InlineData(false, 4001, 4002)]
    [InlineData(false, 4001, 4001, 4001)]
    [InlineData(true, 4005, 4001, 4003, 4002, 4001, 4004)]
    public void FormulaNeedsEnoughOfBothAndIgnoresOthers(bool match, params int[] ids) =>
        Assert.Equal(match, new Formula(4001, 2, 4002, 1, 2002).Match(ids.ToList()));

    [Theory]
    [InlineData(Item.ItemType.Consumable, Item.ItemQuality.ordinary, "消耗品", "white")]
    [InlineData(Item.ItemType.Weapon, Item.ItemQuality.extraordinary, "武器", "blue")]
    [InlineData(Item.ItemType.Material, Item.ItemQuality.myth, "材料", "yellow")]
    public void ItemToolTipShowsTypeAndQualityColour(Item.ItemType type, Item.ItemQuality quality, string typeName, string colour)
    {
        // The tooltip must colour the name by quality (ordinary white, extraordinary blue, myth
        // yellow), then give the type line, the description, and 12 and 6 as the two prices.
        var item = new Item(7, "Herb", type, quality, "Smells green.", 5, 12, 6, "Herb");
        Assert.Equal($"<color={colour}><size=20>Herb</size></color>\n类型：{typeName}\nSmells green.\n购买价格:12\n出售价格:6", item.SetToolTip());
    }

    [Fact]
    public void EquipmentToolTipPutsEachValueInItsPlace()
    {
        var helm = new Equipment(2002, "Iron Helm", Item.ItemType.Equipment, Item.ItemQuality.epic, "Sturdy.", 1, 120, 60, "IronHelm", 7, 8, Equipment.EquipmentType.Head);
        // Equipment replaces the type line with two lines carrying 7 and 8, and epic colours the
        // name purple.
        Assert.Equal("<color=purple><size=20>Iron Helm</size></color>\n攻击力:7\n防御力:8\nSturdy.\n购买价格:120\n出售价格:60", helm.SetToolTip());
    }
}
