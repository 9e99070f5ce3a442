/*
 * While ikActive is set, pins the character's hands and feet to up to four transforms during
 * Unity's IK pass and writes a fixed local rotation to the chosen spine bone. The Animator is
 * taken from PlayerBodyMesh. Unity sends OnAnimatorIK only to scripts on the Animator's own
 * GameObject, and only on layers with IK Pass enabled, so this component must sit on that object
 * to take effect.
 */
using UnityEngine;


public class VehiclePlayerAnimator : MonoBehaviour
{

	protected Animator animator;

	[System.Serializable]
	public class IKPointsClass
    {
		public Transform Hand_Right;
		public Transform Hand_Left;
		public Transform Foot_Right;
		public Transform Foot_Left;

    }
	public IKPointsClass IKPoints;
	public Transform PlayerBodyMesh;
	public bool ikActive = false;
	public HumanBodyBones spine;
	/// <summary>
	/// Nothing here computes this value; whatever is assigned is written to the spine bone on each
	/// IK pass while ikActive is set.
	/// </summary>
	public Quaternion spineRotation;

	void Awake()
	{
		animator = PlayerBodyMesh.GetComponent<Animator>();
	}

	//a callback for calculating IK
	void OnAnimatorIK()
	{
		if (animator.enabled == false)
			return;


		if(animator)
        {
			//if the IK is active, set the position and rotation directly to the goal.

			if (ikActive)
			{

				// All four limb weights are set to 1 on every pass, but only the goals whose
				// transform is assigned get a new position and rotation below.
				animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, 1);
				animator.SetIKRotationWeight(AvatarIKGoal.LeftHand, 1);
				animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 1);
				animator.SetIKRotationWeight(AvatarIKGoal.RightHand, 1);

				// Assume spineRotation was computed before
				animator.SetBoneLocalRotation(spine, spineRotation);

				animator.SetIKPositionWeight(AvatarIKGoal.RightFoot, 1);
				animator.SetIKRotationWeight(AvatarIKGoal.RightFoot, 1);
				animator.SetIKPositionWeight(AvatarIKGoal.LeftFoot, 1);
				animator.SetIKRotationWeight(AvatarIKGoal.LeftFoot, 1);


				if (IKPoints.Hand_Left != null)
				{
					animator.SetIKPosition(AvatarIKGoal.LeftHand, IKPoints.Hand_Left.position);
					animator.SetIKRotation(AvatarIKGoal.LeftHand, IKPoints.Hand_Left.rotation);
				}
				if (IKPoints.Hand_Right != null)
				{
					animator.SetIKPosition(AvatarIKGoal.RightHand, IKPoints.Hand_Right.position);
					animator.SetIKRotation(AvatarIKGoal.RightHand, IKPoints.Hand_Right.rotation);
				}

				if (IKPoints.Foot_Right != null)
				{
					animator.SetIKPosition(AvatarIKGoal.RightFoot, IKPoints.Foot_Right.position);
					animator.SetIKRotation(AvatarIKGoal.RightFoot, IKPoints.Foot_Right.rotation);
				}

				if (IKPoints.Foot_Left != null)
				{
					animator.SetIKPosition(AvatarIKGoal.LeftFoot, IKPoints.Foot_Left.position);
					animator.SetIKRotation(AvatarIKGoal.LeftFoot, IKPoints.Foot_Left.rotation);
				}
			}

			//if the IK is not active, set the position and rotation of the hand back to the original position
			else
			{
				// Only the right hand's weights are zeroed here; this branch leaves the left hand
				// and both feet untouched.
				animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 0);
				animator.SetIKRotationWeight(AvatarIKGoal.RightHand, 0);
			}
		}
	}
}
