/*
 * Runs the catch phase of a round: it places the cat and its detector and counts down the catch
 * time. While a thrown ball is tracked, it tests every frame whether the ball is close enough to
 * catch. Even then the catch can fail by chance, weighed by ball stickness against cat agility.
 * Outcomes reach the game only through OnObjectCatched and OnObjectEscaped, which are raised from
 * the cat's own events and only while GameController.CheckState returns true.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;

public class ObjectCatchController : MonoBehaviour
{
	static private ObjectCatchController _instance;
	public System.Action OnObjectCatched;
	public System.Action OnObjectEscaped;

	[SerializeField]
	private AnimatedCat catchObject;
	[SerializeField]
	private BallDetector detectorObject;
	[SerializeField]
	private AnimatedCircle catchCircle;
	[SerializeField]
	private GameObject catchableEffect;

	public List<Vector2> spawnPostions;
	public Vector2 tutorialPosition;
	public Vector3 offset;

	private WaitForSeconds mWait;
	private bool isTrack;
	private float _rad;
	private float mCurrTimerTick;
	private Vector3 ballPos;
	private Vector3 catPos;

	private void Awake()
	{
		if (_instance == null) 
		{			
			_instance = this;
		} 
		else 
		{
			Destroy (this.gameObject);
		}

		catchObject.OnCatched += NotifyGameThatObjectCatched;
		catchObject.OnEscaped += NotifyGameThatObjectEscaped;
		mWait = new WaitForSeconds(_define.timeStep);
	}

	private void Start()
	{
		// A throw starts tracking; a ball that returns while tracking is still on counts as a miss
		// for the cat.
		ThrowController.GetInstance().OnThrowed += () => 
		{
			TurnOnTrack();
			UnlightObject();
		};

		ThrowController.GetInstance().OnBallReturned += () => 
		{
			if (isTrack) 
			{
				catchObject.Miss();
			}
		};

		BallSwitchController.GetInstance().OnSelected += (id) => 
		{
			UnlightObject();
		};
	}

	void Update()
	{
		if (isTrack) 
		{
			AnimatedBall ball = ThrowController.GetInstance().GetCurrentBall();

			// A gold ball catches without any distance test, half a second after tracking starts.
			// CancelInvoke drops a pending call, so only one fires.
			if (StaticData.gameInfo.currentBall == BallType.GOLD) 
			{
				CancelInvoke();
				Invoke("CatchObject",0.5f);
				isTrack = false;
			} 
			else 
			{
				ballPos = ball.GetPosition();
				catPos = catchObject.GetPosition();

				if (!StaticData.tutorial) 
				{
					_rad = StaticData.BallParams[ball.balltype].catchRadius;
				} 
				else 
				{
					_rad = StaticData.tutorialBallRad;
				}

				// The test uses a square, not a circle: with radius 1, a ball offset (0.5, 0.9)
				// from the cat is caught, while one at (1.2, 0) is not.
				if (Mathf.Abs(ballPos.x - catPos.x) <= _rad && Mathf.Abs(ballPos.y - catPos.y) <= _rad)
				{
					CatchObject ();
				}
			}
		}
	}
	static public ObjectCatchController GetInstance()
	{
		return _instance;
	}

	public void Run()
	{		
		SetCatchObject();
		detectorObject.Activate(true);
		if (!StaticData.tutorial) 
		{
			
			// CatParams must contain the current cat id, or First throws.
			StartCoroutine (Timer (StaticData.CatParams.Where (x => x.id == StaticData.gameInfo.currentCatId).First ().catchTime));
		}
	}

	public void RunFromPause()
	{		
		detectorObject.Activate(true);

		if (!StaticData.tutorial) 
		{
			// The countdown resumes from the last value stored by Timer.
			StartCoroutine (Timer (mCurrTimerTick));
		}
		TurnOnTrack ();
	}

	public void Stop()
	{
		StopAllCoroutines ();
		detectorObject.Activate(false);
	}

	private void SetCatchObject()
	{
		// spawnPostions must not be empty, since an index is drawn even in the tutorial.
		Vector2 spawnPos = spawnPostions[Random.Range (0, spawnPostions.Count)];

		if (!StaticData.tutorial) 
		{
			catchObject.SetPosition (spawnPos);
		} 
		else 
		{
			catchObject.SetPosition (tutorialPosition);
		}

		detectorObject.SetPosition (catchObject.transform.position);
		catchObject.Init (StaticData.gameInfo.currentCatId);
	}
		
	public void HighLightObject()
	{		
		catchCircle.Show ();
	}

	public void UnlightObject()
	{		
		catchCircle.Hide ();
	}

	public void CatchObject()
	{		
		isTrack = false;
		UnlightObject ();
		ThrowController.GetInstance ().SetTrackable (false);

		AnimatedBall ball = ThrowController.GetInstance ().GetCurrentBall ();

		if (StaticData.BallParams[ball.balltype].isEscapeAble && !StaticData.tutorial) 
		{		
			// With stickness 3 and agility 1, catchChance is 0.25, so the catch succeeds when k
			// reaches it, about three times in four. The ball is hidden either way, and on a
			// failure the timer keeps running.
			float catchChance = 1.0f - ball.GetStickness()/(ball.GetStickness()+StaticData.CatParams.Where(x => x.id == StaticData.gameInfo.currentCatId).First().agility);
			float k = Random.Range (0f, 1.0f);
			ball.Hide ();

			if (k >= catchChance) 
			{
				StopAllCoroutines ();
				catchObject.OnCatch ();
				detectorObject.Activate (false);
			} 
			else
			{
				catchObject.Laugh ();
			}
		} 
		else 
		{
			StopAllCoroutines ();
			catchObject.OnCatch ();
			detectorObject.Activate (false);
		}
	}

	public void ReleaseObject()
	{		
		catchObject.Escape ();
		detectorObject.Activate (false);
	}

	private void NotifyGameThatObjectCatched()
	{		
		if (Game.GameController.GetInstance().CheckState() && OnObjectCatched != null) 
		{
			OnObjectCatched();
		}
	}

	private void NotifyGameThatObjectEscaped()
	{		
		if (Game.GameController.GetInstance().CheckState() && OnObjectEscaped != null) 
		{
			OnObjectEscaped();
		}
	}

	private void MissBall()
	{	
		UnlightObject ();
	}

	private void ActivatePortal(bool isActive)
	{
		Vector3 pos = catchObject.GetPosition();
		if (isActive) 
		{
			catchableEffect.transform.position = new Vector3(pos.x, pos.y, catchableEffect.transform.position.z);
		}
		catchableEffect.SetActive (isActive);
	}

	public void TurnOnTrack()
	{		
		if (!isTrack) 
		{
			isTrack = true;
		}
	}

	public void TurnOffTrack()
	{		
		if (isTrack) 
		{
			isTrack = false;
		}
	}

	public bool IsTracking()
	{
		return isTrack;
	}

	IEnumerator Timer(float time)
	{
		float t = time;

		// Each step lowers the time by one and stores it for RunFromPause. Starting from 5, the
		// display shows 4, 3, 2 and 1, then the loop ends and the cat escapes.
		while (t > 1.0f) 
		{			
			StaticData.gameInfo.time = t -= 1.0f;
			mCurrTimerTick = t;
			Game.GameViewController.GetInstance().UpdatePlayerTimer();
			yield return mWait;
		}
		ReleaseObject ();
	}
}
