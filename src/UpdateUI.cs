/*
 * Sets the prompt's icon sprite and label text in one call.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpdateUI : MonoBehaviour
{
    public Image image;
    public Text text;
    public void ChangeUI(Sprite sprite,string str)
    {
        image.sprite = sprite;
        text.text = str;
    }

}
