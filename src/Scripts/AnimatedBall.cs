using System;
using UnityEngine;

/// <summary>
/// A sphere of the catch view: thrown by a swipe, it flies each frame as a thrown body falls
/// (its Rigidbody's mass, gravity down) until it is set back.
/// </summary>
public class AnimatedBall : MonoBehaviour
{
	public BallType balltype;
	[SerializeField]
	private float stickness = 3f;
	[SerializeField]
	private float mass = 0.5f;

	private const float gravity = 9.81f;

	public Action OnReady;

	private BallState mState = BallState.DEFAULT;
	private Vector3 mVelocity;
	private Vector3 mDefaultPos;
	private bool isDefaultPosSaved;

	void Update()
	{
		if (mState == BallState.THROWN)
		{
			mVelocity.y -= gravity * Time.deltaTime;
			transform.localPosition += mVelocity * Time.deltaTime;
		}
	}

	public BallState GetState()
	{
		return mState;
	}

	/// <summary>Throws with a force: the speed the sphere gets from it in one physics step (Rigidbody.AddForce).</summary>
	public void Throw(Vector3 force)
	{
		if (!isDefaultPosSaved)
		{
			isDefaultPosSaved = true;
			mDefaultPos = transform.localPosition;
		}
		mVelocity = force * Time.fixedDeltaTime / mass;
		mState = BallState.THROWN;
	}

	/// <summary>Back in the hand, shown and ready for the next throw.</summary>
	public void SetDefault()
	{
		mState = BallState.DEFAULT;
		mVelocity = Vector3.zero;
		if (isDefaultPosSaved)
			transform.localPosition = mDefaultPos;
		gameObject.SetActive(true);
		if (OnReady != null)
			OnReady();
	}

	/// <summary>The sphere closed on the cat: it stops and disappears (still not ready).</summary>
	public void Hide()
	{
		mVelocity = Vector3.zero;
		gameObject.SetActive(false);
	}

	public Vector3 GetPosition()
	{
		return transform.position;
	}

	public Transform GetTransform()
	{
		return transform;
	}

	public float GetStickness()
	{
		return stickness;
	}
}
