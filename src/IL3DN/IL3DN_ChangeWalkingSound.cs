/*
 * Holds footstep, jump and landing clips; it has no behaviour of its own.
 */
using UnityEngine;
namespace IL3DN {
	public class IL3DN_ChangeWalkingSound : MonoBehaviour {
		public AudioClip[] footStepsOverride;
		public AudioClip jumpSound;
		public AudioClip landSound;
	}
}
