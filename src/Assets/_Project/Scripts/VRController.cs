/*
 * Turns device gyroscope rotation rates into rotation of a set of transforms. Run resets them to
 * identity and enables the gyroscope. While running, each Update rotates every non-null transform
 * by the filtered rate, records the result for GetRotation and raises OnChanged. Stop only halts
 * this per-frame rotation and leaves the gyroscope enabled.
 */
using System;
using UnityEngine;

public class VRController : MonoBehaviour
{
    public float sensitivity;
    public Vector2 deadZone;

    [SerializeField]
    private Transform[] VRObjectsTrans;


    private Vector2 gyroData;
    private Gyroscope mGyro;

    Quaternion cameraRot = Quaternion.identity, calibrateRot = Quaternion.identity;

    public Action OnChanged;
    /// <summary>
    /// Holds the rotation of the last non-null transform handled in the latest running frame.
    /// GetRotation returns it.
    /// </summary>
    private Quaternion baseRotation = Quaternion.Euler(0, 0, 0);
    bool isRunning=false;


    void Awake()
    {
        mGyro = Input.gyro;
        Debug.Log(mGyro);
    }

    // Use this for initialization
    void Start()
    {
        CalibrateGyro();
    }
    public void Run()
    {
        Debug.Log("Run game");
        Centralize();
        if (!isRunning)
        {
            // The gyroscope is fetched and enabled only when not already running, but every Run
            // call still recentres the transforms.
            isRunning = true; mGyro = Input.gyro; mGyro.enabled = true;
        }
    }
    public void Stop()
    {
        isRunning = false;
    }

    // Update is called once per frame
    void Update()
    {
        Progress();
    }

    void Centralize()
    {
        for (int i = 0; i < VRObjectsTrans.Length; i++)
        {
            if (VRObjectsTrans[i] != null)
            {
                VRObjectsTrans[i].rotation = Quaternion.Euler(Vector3.zero);
            }
        }
    }
    private void CalibrateGyro()
    {
        calibrateRot = mGyro.attitude;
    }
    private Vector2 GetGyroData()
    {
        float x = mGyro.rotationRate.x;
        // A rate whose magnitude is at or below the dead zone becomes zero. For example, with
        // deadZone.x 0.1 a rate of 0.08 is dropped and -0.12 is kept.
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

    private void Progress()
    {
        UpdateRotation();
    }
    private void UpdateRotation()
    {
        if (isRunning)
        {
            gyroData = GetGyroData();
            for (int i = 0; i < VRObjectsTrans.Length; i++)
            {
                if (VRObjectsTrans[i] != null)
                {
                    // The X rate pitches around the object's own right axis and the Y rate yaws
                    // around world up, both negated and scaled by frame time. For example, rate 1,
                    // sensitivity 50 and deltaTime 0.02 give a turn of -1.
                    VRObjectsTrans[i].RotateAround(VRObjectsTrans[i].position, VRObjectsTrans[i].right, -gyroData.x * Time.deltaTime * sensitivity);
                    VRObjectsTrans[i].RotateAround(VRObjectsTrans[i].position, Vector3.up, -gyroData.y * Time.deltaTime * sensitivity);
                    baseRotation = VRObjectsTrans[i].rotation;
                }
            }
            if (OnChanged != null)
            {
                OnChanged();
            }
        }
    }
    public Quaternion GetRotation()
    {
        return baseRotation;
    }

}
