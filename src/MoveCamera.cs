/*
 * Applies saved volume and quality settings once in Awake, then moves this camera forward at a
 * fixed speed until its world z reaches 80.
 */
using UnityEngine;

public class MoveCamera : MonoBehaviour
{
    public float speed = 35;

    float endZ = 80;

    void Awake()
    {
        PlayerPrefs.DeleteKey("quailty");
        if (PlayerPrefs.HasKey("mainvolume"))
        {
            AudioListener.volume = PlayerPrefs.GetFloat("mainvolume");
        }
        if (PlayerPrefs.HasKey("bgmvolume"))
        {
            GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("bgmvolume");
        }
        if (PlayerPrefs.HasKey("quality"))
        {
            QualitySettings.SetQualityLevel(PlayerPrefs.GetInt("quality"));
        }
    }

    void Update()
    {
        // At speed 35 and 60 frames per second, it moves about 0.58 units per frame, so it can
        // overshoot 80 by part of a step.
        if (transform.position.z < endZ)
            transform.Translate(Vector3.forward * speed * Time.deltaTime);
    }
}
