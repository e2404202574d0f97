/*
 * Turns a swipe on this UI element into a ball throw and watches the thrown ball until it leaves a
 * bounding box. Pointer down records the start point while the ball is in its default state.
 * Pointer up throws along the swipe, with strength from its length and the screen DPI, if the
 * player has balls of the current type or is in the tutorial. Update resets the tracked ball once
 * it reaches lowBounds or highBounds. SetBall swaps the active ball, records its type as current
 * and refreshes the ball count display.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class ThrowController : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    private static ThrowController _instance;

    public float minDistance = 0f;

    [SerializeField]
    private AnimatedBall ball;
    [SerializeField]
    private AnimatedBall defaultBall;

    private Vector2 mDir;
    private Vector2 mBeginPoint;
    private Vector2 mEndPoint;

    private Action OnCatched;
    private Action OnMissed;
    public Action OnThrowed;
    public Action OnBallReturned;

    public Vector3 lowBounds;
    public Vector3 highBounds;

    private Vector3 currBallPos;
    private bool isTracking;

    void IPointerDownHandler.OnPointerDown(PointerEventData eventData)
    {
        if (ball.GetState() == BallState.DEFAULT)
        {
            mBeginPoint = eventData.position;
            ObjectCatchController.GetInstance().HighLightObject();
        } 
    }

    void IPointerUpHandler.OnPointerUp(PointerEventData eventData)
    {
        // Ball counts are stored encoded for each ball type; during the tutorial a throw is
        // allowed even at zero.
        int balls = Convert.ToInt32(Base64Xor.Decode(Player.Instance.GetInfo().playerBalls[StaticData.gameInfo.currentBall]));
        if (balls > 0 || StaticData.tutorial)
        {
            // mBeginPoint at Vector2.zero means no press was recorded, so such a release is
            // ignored.
            if (ball.GetState() == BallState.DEFAULT && mBeginPoint != Vector2.zero)
            {
                mEndPoint = eventData.position;

                if (Vector2.Distance(mBeginPoint, mEndPoint) >= minDistance)
                {
                    // Strength grows with the square of the swipe length. A 300-pixel swipe at 300
                    // dpi gives 90000 / 300 = 300, so the throw vector is the direction times 100.
                    float mag = Vector2.SqrMagnitude(mEndPoint - mBeginPoint) / Screen.dpi;
                    ball.Throw(CalculateDir() * mag / 3f);
                    AchievmentManager.GetInstance().AddAction(PlayerAction.CATCH_ATTEMPT);

                    mBeginPoint = Vector2.zero;

                    if (OnThrowed != null)
                        OnThrowed();

                    SetTrackable(true);
                }
                else
                {
                    mBeginPoint = Vector2.zero;
                }
            }
        }
    }

    void Awake()
    {
        if (_instance == null)
            _instance = this;
        else
            Destroy(this.gameObject);
    }

    void Update()
    {
        TrackBallPosition();
    }

    public static ThrowController GetInstance()
    {
        return _instance;
    }

    public void Run()
    {
        isTracking = false;
        SetDefault();
    }

    public void Stop()
    {
        isTracking = false;
        HideCurrBall();
    }

    void SetDefault()
    {
        SetBall(defaultBall);
    }

    public AnimatedBall GetCurrentBall()
    {
        return this.ball;
    }

    public void SetBall(AnimatedBall newBall)
    {
        this.ball = newBall;
        // Removing the handler before adding it keeps a single OnReady subscription when the same
        // ball is set again.
        this.ball.OnReady -= SetDefaultThrowState;
        this.ball.OnReady += SetDefaultThrowState;
        this.ball.SetDefault();

        StaticData.gameInfo.currentBall = ball.balltype;

        Game.GameViewController.GetInstance().UpdatePlayerBalls();
    }

    public void ShowCurrBall()
    {
        this.ball.gameObject.SetActive(true);
        this.ball.SetDefault();
    }

    public void HideCurrBall()
    {
        this.ball.gameObject.SetActive(false);
    }

    void SetDefaultThrowState()
    {
        if (OnBallReturned != null)
            OnBallReturned();
    }

    Vector3 CalculateDir()
    {
        Vector2 p = (mEndPoint - mBeginPoint).normalized;

        // The swipe's vertical part drives both y and z, so an upward swipe sends the ball up and
        // forward equally.
        return new Vector3(p.x, p.y, p.y);
    }

    void TrackBallPosition()
    {
        if (isTracking)
        {
            currBallPos = ball.GetTransform().localPosition;

            // Reaching either limit on any axis counts as out; the ball is reset and tracking
            // stays off until the next throw.
            if (currBallPos.x >= highBounds.x || currBallPos.x <= lowBounds.x ||
                currBallPos.y >= highBounds.y || currBallPos.y <= lowBounds.y ||
                currBallPos.z >= highBounds.z || currBallPos.z <= lowBounds.z)
            {
                ball.SetDefault();
                isTracking = false;
            }
        }
    }

    public void SetTrackable(bool isTrack)
    {
        this.isTracking = isTrack;
    }


}
