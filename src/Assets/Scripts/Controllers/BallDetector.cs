using UnityEngine;

/// <summary>Stands at the cat: a thrown sphere that flies past it without a catch comes back (a miss).</summary>
public class BallDetector : MonoBehaviour
{
	private bool isActive;

	public void Activate(bool active)
	{
		isActive = active;
	}

	public void SetPosition(Vector3 pos)
	{
		transform.position = pos;
	}

	void LateUpdate()
	{
		if (isActive)
		{
			AnimatedBall ball = ThrowController.GetInstance().GetCurrentBall();
			if (ball.GetState() == BallState.THROWN && ball.gameObject.activeInHierarchy && ball.GetPosition().z > transform.position.z)
				ball.SetDefault();
		}
	}
}
