/*
 * A trigger zone that teleports the player when F is pressed while the player is inside and no UI
 * panel is open. The ShowButton's bar is destroyed before ScenesController carries out the move,
 * and isTrans is cleared so one press triggers only once.
 */
using UnityEngine;

public class TransitionPoint : MonoBehaviour
{
    public enum TransitionType
    {
        SameScense, DifferentScense
    }

    [Header("-----传送信息-----")]
    public string scenseName;//更换场景的名称
    public TransitionType transitionType;
    public TransitionDestination.DestinationTag destinationTag;

    bool isTrans = false;

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.F) && isTrans && UIManager._instance.OPpanelList.Count == 0)
        {
            Destroy(GetComponent<ShowButton>().uiBar.gameObject);
            Singleton<ScenesController>.Instance.TransitionToDestination(this);
            isTrans = false;
        }
    }

    /// <summary>
    /// Set on every physics step while the player stays inside, and cleared on exit.
    /// </summary>
    private void OnTriggerStay(Collider other) {
        if(other.CompareTag("Player"))
        {
            isTrans = true;
        }
    }

    private void OnTriggerExit(Collider other) {
        if(other.CompareTag("Player"))
        {
            isTrans = false;
        }
    }
}
