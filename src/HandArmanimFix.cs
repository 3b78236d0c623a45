/*
 * During the IK pass, adds the Euler offset a to the right lower arm's current local rotation and
 * applies the result as the bone's rotation.
 */
using UnityEngine;

public class HandArmanimFix : MonoBehaviour
{
    private Animator anim;
    public Vector3 a;

    void Awake()
    {
        anim = GetComponent<Animator>();
    }

    void OnAnimatorIK()
    {
        Transform boneTransform = anim.GetBoneTransform(HumanBodyBones.RightLowerArm);
        boneTransform.localEulerAngles += a;
        anim.SetBoneLocalRotation(HumanBodyBones.RightLowerArm, Quaternion.Euler(boneTransform.localEulerAngles));
    }
}
