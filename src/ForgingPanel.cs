/*
 * A crafting panel whose slots hold materials and whose ForgeItem turns them into one result by
 * recipe. Recipes are read once in Awake from the "Formual" text asset in Resources into Formula
 * objects, and slots are collected in Start. ForgeItem flattens the slots into a list of item IDs,
 * uses the first recipe whose Match accepts it, stores the result in the bag and takes the
 * recipe's amounts out of the slots. Closing the panel through HidePanel gives back any materials
 * still in the slots.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 锻造面板脚本
/// </summary>
public class ForgingPanel : Panel
{
    string formualDataFileName = "Formual";
    JSONObject formualData;
    List<Formula> formulaList;//装有所有公式的集合，玩家放入物品后遍历集合找与其物品相关的公式

    bool isOpen;

    void Awake()
    {
        ParsingJson();
    }

    private void Start() {
        slotList = GetComponentsInChildren<SlotUI>();
    }

    void ParsingJson()
    {
        formulaList = new List<Formula>();
        TextAsset mData = Resources.Load(formualDataFileName) as TextAsset;
        formualData = new JSONObject(mData.text);
        foreach (JSONObject fd in formualData.list)
        {
            // Each JSON entry must carry the five numeric keys Item1ID, Item1Amount, Item2ID,
            // Item2Amount and ResID; their float values are cast to int.
            formulaList.Add(new Formula((int)fd["Item1ID"].n,(int)fd["Item1Amount"].n,(int)fd["Item2ID"].n,(int)fd["Item2Amount"].n,(int)fd["ResID"].n));
        }
    }

    /// <summary>
    /// Toggle: each call flips isOpen. Opening registers the panel in OPpanelList. Closing returns
    /// unforged materials to the bag and then unregisters it.
    /// </summary>
    public override void HidePanel()
    {
        isOpen = !isOpen;
        //开启面板，将其添加进：打开面板容器中
        if(isOpen)
        {
            UIManager._instance.OPpanelList.Add(this);
        }
        else
        {
            //关闭面板，将放入锻造栏中但未融合的材料，退还到玩家背包，并将其移除：打开面板容器
            if(isBtn)//只有cube交互会打开此面板，cube交互会产生AoI按钮，将其重新显示
            {
                // The interaction button is looked up by name among this panel's parent's
                // children; if it is absent, nothing is shown.
                Transform btnUI = transform.parent.Find("btnUI(Clone)");
                if (btnUI != null)
                {
                    btnUI.gameObject.SetActive(true);
                }
            }
            foreach (SlotUI slot in slotList)
            {
                if(slot.transform.childCount > 0)
                {
                    ItemUI itemUI = slot.GetComponentInChildren<ItemUI>();
                    // Materials go back one StorageItem call per unit, so a stack of 3 makes three
                    // calls.
                    for (int i = 0; i < itemUI.Amount; i++)
                    {
                        UIManager._instance.bp.StorageItem(itemUI.Item);
                    }
                    Destroy(itemUI.gameObject);
                }
            }
            UIManager._instance.OPpanelList.Remove(this);
        }
        // The active state and GameManager.SetSetting run after the list has changed, so the count
        // already includes or excludes this panel.
        gameObject.SetActive(isOpen);
        GameManager._instance.SetSetting(UIManager._instance.OPpanelList.Count > 0);
    }

    /// <summary>
    /// 锻造物品
    /// </summary>
    public void ForgeItem()
    {
        // One entry per unit: a stack of ID 5 with 2 units and a stack of ID 7 with 1 unit give
        // [5, 5, 7].
        List<int> tempItem = new List<int>();
        foreach (SlotUI slot in slotList)
        {
            if(slot.transform.childCount > 0)
            {
                ItemUI itemUI = slot.GetComponentInChildren<ItemUI>();
                for (int i = 0; i < itemUI.Amount; i++)
                {
                    tempItem.Add(itemUI.Item.ID);
                }
            }
        }

        // Recipes are tried in list order, and only the first match is forged, so each call forges
        // at most once.
        foreach (Formula formula in formulaList)
        {
            
            if(formula.Match(tempItem))
            {
                // 跟根据公式得到的结果，添加到背包
                UIManager._instance.bp.StorageItem(formula.ResID);
                // 将锻造台中，被用光的材料删除
                int need1 = formula.Item1Amount, need2 = formula.Item2Amount;
                foreach (SlotUI slot in slotList)
                {
                    if(slot.transform.childCount > 0)
                    {
                        ItemUI itemUI = slot.GetComponentInChildren<ItemUI>();
                        // 判断，如果是公式中的第一个材料
                        if(itemUI.Item.ID == formula.Item1ID)
                        {
                            // A recipe spread over several stacks takes from each only what it still needs.
                            int used = Mathf.Min(need1, itemUI.Amount);
                            // Example: needing 3 from stacks of 2 and 2 takes 2 from the first and
                            // 1 from the second, leaving 1.
                            need1 -= used;
                            itemUI.AddAmount(-used,true);
                        }
                        // 判断，如果是公式中的第二个材料ID
                        else if(itemUI.Item.ID == formula.Item2ID)
                        {
                            int used = Mathf.Min(need2, itemUI.Amount);
                            need2 -= used;
                            itemUI.AddAmount(-used,true);
                        }
                        // A stack emptied by the recipe is destroyed. Stacks of other IDs keep
                        // their amount, so leftover materials stay in the panel.
                        if(itemUI.Amount <= 0)//当前材料插槽的剩余数量为0，就摧毁当前插槽
                        {
                            Destroy(itemUI.gameObject);
                        }
                    }
                }
                // Returning here stops later recipes from being tried against the list built
                // before the materials were taken.
                return;
            }
        }
    }
}
