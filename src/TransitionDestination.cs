/*
 * Marks an arrival spot; ScenesController.Get finds it by its A–D tag.
 */
using UnityEngine;

public class TransitionDestination : MonoBehaviour
{
    public enum DestinationTag
    {
        A, B, C, D
    }

    public DestinationTag destinationTag;
}
