using UnityEngine;

/// <summary>
/// 数据处理类
/// </summary>
public class ItemBase
{
    private string ItemDataFileName = "Items";// 数据在Resources目录下的路径

    /// <summary>
    /// Each new ItemBase loads and parses the Items resource again.
    /// </summary>
    public readonly JSONObject itemData;

    /// <summary>
    /// 默认构造
    /// </summary>
    public ItemBase()
    {
        // 读取本地的JSON信息
        TextAsset mData = Resources.Load(ItemDataFileName) as TextAsset;
        // 将JSON信息类型从TextAsset转为字符串，在转为JSONObject
        itemData = new JSONObject(mData.text);
    }
}
