using System.Collections.Generic;

/// <summary>
/// A forging recipe: two materials, each with an amount, give the item ResID.
/// </summary>
public class Formula
{
    public int Item1ID { get; set; }
    public int Item1Amount { get; set; }
    public int Item2ID { get; set; }
    public int Item2Amount { get; set; }
    public int ResID { get; set; }

    public Formula(int item1ID, int item1Amount, int item2ID, int item2Amount, int resID)
    {
        Item1ID = item1ID;
        Item1Amount = item1Amount;
        Item2ID = item2ID;
        Item2Amount = item2Amount;
        ResID = resID;
    }

    /// <summary>
    /// True when ids, one per unit, hold at least the amounts of both materials; other ids may be
    /// there too.
    /// </summary>
    public bool Match(List<int> ids)
    {
        int amount1 = 0;
        int amount2 = 0;
        foreach (int id in ids)
        {
            if (id == Item1ID)
            {
                amount1++;
            }
            if (id == Item2ID)
            {
                amount2++;
            }
        }
        return amount1 >= Item1Amount && amount2 >= Item2Amount;
    }
}
