/*
 * Damages any Enemy-tagged collider entering the trigger through its ActorManager, using the
 * player's wm.wcR and three true flags.
 */
using UnityEngine;

//自建的通用性特效类，主要用于武器的火焰
public class Effect : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if(other.tag=="Enemy")
        {
            other.GetComponent<ActorManager>().Damage(GameManager._instance.player.GetComponent<ActorManager>().wm.wcR,true,true,true);
        }
    }
}
