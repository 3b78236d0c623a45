/*
 * Base for actor parts; ActorManager.Bind fills am on each.
 */
using UnityEngine;

public class IActorManagerInterface : MonoBehaviour
{
    public ActorManager am;
}
