/*
 * Collects a character's body-part transforms from the inspector and, in Awake, looks up the Spine
 * SkeletonUtilityBone on eight of them so other code can switch those bones, as OpponentCharacter
 * does with bodyBone on death. An empty transform slot is skipped and leaves its bone field null,
 * and a transform without the component also yields null. weaponShoot, weaponRoot, weaponStopPos
 * and colliders are kept only as plain references.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharacterPartController : MonoBehaviour
{
    public Transform head;
    public Transform leftArm;
    public Transform rightArm;
    public Transform body;
    public Transform leftFoot;
    public Transform rightFoot;
    public Transform weaponShoot;
    public Transform weaponRoot;
    public Transform movePos;
    public Transform weaponMovePos;
    public Transform weaponStopPos;

    public List<Transform> colliders;

    /// <summary>
    /// The bone fields are filled at runtime in Awake rather than by hand, so code that reads them
    /// before this object's Awake sees null.
    /// </summary>
    [HideInInspector]
    public Spine.Unity.SkeletonUtilityBone headBone;
    [HideInInspector]
    public Spine.Unity.SkeletonUtilityBone leftArmBone;
    [HideInInspector]
    public Spine.Unity.SkeletonUtilityBone rightArmBone;
    [HideInInspector]
    public Spine.Unity.SkeletonUtilityBone bodyBone;
    [HideInInspector]
    public Spine.Unity.SkeletonUtilityBone leftFootBone;
    [HideInInspector]
    public Spine.Unity.SkeletonUtilityBone rightFootBone;
    [HideInInspector]
    public Spine.Unity.SkeletonUtilityBone movePosBone;
    [HideInInspector]
    public Spine.Unity.SkeletonUtilityBone weaponMoveBone;

    /// <summary>
    /// Awake runs before any Start, so other components can read the bone fields from their Start
    /// onward.
    /// </summary>
    private void Awake()
    {
        if (head != null)
        {
            headBone = head.GetComponent<Spine.Unity.SkeletonUtilityBone>();
        }

        if (leftArm != null)
        {
            leftArmBone = leftArm.GetComponent<Spine.Unity.SkeletonUtilityBone>();
        }

        if (rightArm != null)
        {
            rightArmBone = rightArm.GetComponent<Spine.Unity.SkeletonUtilityBone>();
        }

        if (body != null)
        {
            bodyBone = body.GetComponent<Spine.Unity.SkeletonUtilityBone>();
        }

        if (leftFoot != null)
        {
            leftFootBone = leftFoot.GetComponent<Spine.Unity.SkeletonUtilityBone>();
        }

        if (rightFoot != null)
        {
            rightFootBone = rightFoot.GetComponent<Spine.Unity.SkeletonUtilityBone>();
        }

        if (movePos != null)
        {
            movePosBone = movePos.GetComponent<Spine.Unity.SkeletonUtilityBone>();
        }

        if (weaponMovePos != null)
        {
            weaponMoveBone = weaponMovePos.GetComponent<Spine.Unity.SkeletonUtilityBone>();
        }
    }
}
