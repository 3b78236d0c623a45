using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The key bindings. Each field is a Text with a CustomButton, saved in PlayerPrefs under the
/// field's GameObject name, shown upper-cased.
/// </summary>
public class SettingPanel : Panel
{
    /// <summary>
    /// Shows the saved bindings. The panel is still hidden when UIManager calls this, so the fields
    /// are looked up with inactive ones included.
    /// </summary>
    public void Init()
    {
        foreach (CustomButton field in GetComponentsInChildren<CustomButton>(true))
        {
            if (PlayerPrefs.HasKey(field.gameObject.name))
            {
                field.GetComponent<Text>().text = PlayerPrefs.GetString(field.gameObject.name).ToUpper();
            }
        }
    }

    /// <summary>
    /// Called with the new label of the field being rebound, before it is saved. Another field
    /// showing that label takes the rebound field's current label, so no two actions share a key.
    /// </summary>
    public void ModifySameKey(string label)
    {
        CustomButton[] fields = GetComponentsInChildren<CustomButton>();
        CustomButton selecting = null;
        foreach (CustomButton field in fields)
        {
            if (field.isSelecting)
            {
                selecting = field;
                break;
            }
        }
        string current = selecting.inputField.text.ToLower();
        foreach (CustomButton field in fields)
        {
            if (field != selecting && field.inputField.text == label.ToUpper())
            {
                field.inputField.text = current.ToUpper();
                PlayerPrefs.SetString(field.gameObject.name, current);
            }
        }
    }
}
