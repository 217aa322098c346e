using UnityEngine;

/// <summary>
/// A monster's ragdoll: SetData records the bones' pose, Init puts it back and holds the bones
/// still, Play lets them fall.
/// </summary>
public class RagdollReset : MonoBehaviour {
	public Rigidbody[] bones;
	private Vector3[] positions;
	private Quaternion[] rotations;

	public void SetData()
	{
		positions = new Vector3[bones.Length];
		rotations = new Quaternion[bones.Length];
		for (int i = 0; i < bones.Length; i++)
		{
			positions[i] = bones[i].transform.localPosition;
			rotations[i] = bones[i].transform.localRotation;
		}
	}

	public void Init()
	{
		// MonsterCtrl.Awake calls Init before any SetData, so the pose is recorded first.
		if (positions == null)
		{
			SetData();
		}
		for (int i = 0; i < bones.Length; i++)
		{
			bones[i].transform.localPosition = positions[i];
			bones[i].transform.localRotation = rotations[i];
			bones[i].isKinematic = true;
			bones[i].velocity = Vector3.zero;
		}
	}

	public void Play()
	{
		foreach (Rigidbody bone in bones)
		{
			bone.isKinematic = false;
		}
	}
}
