/*
 * Turns the attached transform by the device gyroscope's rotation rate while running, ignoring
 * small rates inside a dead zone. Run recentres the view and enables the gyroscope, Stop freezes
 * it, and GetRotation exposes the result to other objects.
 */
using UnityEngine;

public class VRCamera : MonoBehaviour {
	public float sensitivity;
	public Vector2 deadZone;
	private Vector2 gyroData;


	private Quaternion cameraRot = Quaternion.identity;
	private Quaternion calibrateRot = Quaternion.identity;
	private Quaternion baseRotation = Quaternion.Euler(0, 0, 0);

	private Transform mTransform;
	private Gyroscope mGyro;
	private bool isRunning;

	void Awake(){
		mTransform = transform;
		mGyro = Input.gyro;
		Debug.Log (mGyro);
	}

	void Start () {
		CalibrateGyro();
	}

	public void Run(){
		
		Debug.Log ("Run game");
		// Recentring happens on every Run, even when already running, so each start faces the
		// identity rotation.
		Centralize ();
		if (!isRunning) {
			isRunning = true;
			mGyro = Input.gyro;
			mGyro.enabled = true;
		}
	}

	public void Stop(){
		isRunning = false;
	}
	void Update(){
		Progress ();
	}

	private void Centralize(){
		mTransform.rotation = Quaternion.Euler (Vector3.zero);
	}

	private void CalibrateGyro(){
		calibrateRot = mGyro.attitude;
	}

	private Vector2 GetGyroData()
	{
		float x = mGyro.rotationRate.x;
		// A rate whose size is at most the dead zone is zeroed; for example 0.05 with deadZone.x
		// 0.1 gives 0.
		if (Mathf.Abs(x) <= deadZone.x)
		{
			x = 0;
		}
		float y = mGyro.rotationRate.y;
		if (Mathf.Abs(y) <= deadZone.y)
		{
			y = 0;
		}
		return new Vector2(x, y);
	}

	private void Progress(){
		UpdateRotation();
	}

	private void UpdateRotation(){
		if (isRunning) {
			gyroData = GetGyroData ();
			// X turns about the object's own right axis and Y about world up. The angle is rate
			// times frame time times sensitivity, so rate 2, deltaTime 0.02 and sensitivity 50
			// give -2 degrees.
			mTransform.RotateAround (mTransform.position, mTransform.right, -gyroData.x * Time.deltaTime * sensitivity);
			mTransform.RotateAround (mTransform.position, Vector3.up, -gyroData.y * Time.deltaTime * sensitivity);
			baseRotation = mTransform.rotation;
		}
	}
	public Quaternion GetRotation(){
		return mTransform.rotation;
	}
}
