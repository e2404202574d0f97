using UnityEngine;

/// <summary>Keeps the camera at the same offset from its target.</summary>
public class TrackerCamera : MonoBehaviour
{
	private Transform mTarget;
	private Vector3 mOffset;

	public void SetTarget(Transform target)
	{
		mTarget = target;
		mOffset = transform.position - target.position;
	}

	void LateUpdate()
	{
		if (mTarget != null)
			transform.position = mTarget.position + mOffset;
	}
}
