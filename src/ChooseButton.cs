/*
 * Plays the same buttonClip through the object's AudioSource for left, right and OK button
 * presses, with no other effect.
 */
using UnityEngine;

public class ChooseButton : MonoBehaviour
{

    public AudioClip buttonClip;
    private AudioSource audios;
    void Awake()
    {
        audios = GetComponent<AudioSource>();
    }
    public void OnLeftButton()
    {
        audios.PlayOneShot(buttonClip);

    }
    public void OnRightButton()
    {
        audios.PlayOneShot(buttonClip);

    }
    public void OnOKButton()
    {
        audios.PlayOneShot(buttonClip);

    }
}
