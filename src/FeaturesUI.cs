/*
 * Plain holder of inspector fields for one skill button; it has no behavior of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class FeaturesUI : MonoBehaviour
{
    public Image skillImage;

    public Text skillbtn;

    public Image mask;

    public Text text;

    public float CoolingTime;

    public bool isUse;
}
