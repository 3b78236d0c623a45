/*
 * A persistent singleton that carries out teleports for TransitionPoint. A same-scene point moves
 * the player to the TransitionDestination with the matching tag. A point to another scene saves
 * the player, writes the target scene and destination tag to PlayerPrefs, and loads build index 4,
 * the scene the other scene changes here also go through.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ScenesController : Singleton<ScenesController>
{
    private void Awake() {
        DontDestroyOnLoad(gameObject);
    }

    public void TransitionToDestination(TransitionPoint transitionPoint)
    {
        switch (transitionPoint.transitionType)
        {
            case TransitionPoint.TransitionType.SameScense:
                TransitionDestination sameSceneDestination = Get(transitionPoint.destinationTag);
                GameManager._instance.LoadTransform(sameSceneDestination.transform.position,sameSceneDestination.transform.rotation);
                break;
            case TransitionPoint.TransitionType.DifferentScense:
                GameManager._instance.SavePlayerInfo();
                PlayerPrefs.SetInt("isTransition", 1);
                PlayerPrefs.SetString("NextScenesName", transitionPoint.scenseName);
                // The tag is stored as its enum name, for example "B".
                PlayerPrefs.SetString("DesTag", transitionPoint.destinationTag.ToString());
                SceneManager.LoadScene(4);
                break;
        }
    }

    /// <summary>
    /// Returns the first TransitionDestination with this tag among active objects in the loaded
    /// scenes, or null when none has it.
    /// </summary>
    public TransitionDestination Get(TransitionDestination.DestinationTag destinationTag)
    {
        TransitionDestination[] transitionDestinations = FindObjectsOfType<TransitionDestination>();
        for (int i = 0; i < transitionDestinations.Length; i++)
        {
            if (transitionDestinations[i].destinationTag == destinationTag)
                return transitionDestinations[i];
        }
        return null;
    }
}
