/*
 * Keeps one ball from the pull array visible at a time and lets the player step through the array
 * with left and right buttons. Each selection raises OnSelected with the shown ball, which
 * GameController wires to ThrowController.SetBall. Run resets the selection to defaultIndex and
 * shows the buttons; Stop hides them.
 */
using UnityEngine;
using System;
using Game;

public class BallSwitchController : MonoBehaviour
{
    [SerializeField]
    AnimatedBall[] pull;
    private static BallSwitchController _instance;
    public Action<AnimatedBall> OnSelected;
    public int defaultIndex;

    private int mCurrIndex;


    /// <summary>
    /// Only the first instance registers. Later copies destroy their own GameObject, so GetInstance
    /// returns the first instance.
    /// </summary>
    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
        mCurrIndex = defaultIndex;
        SetDefault();

    }

    public static BallSwitchController GetInstance()
    {
        return _instance;
    }

    public void Run()
    {
        mCurrIndex = defaultIndex;
        ShowButtons();
        SetDefault();
    }

    public void Stop()
    {
        HideButtons();
    }

    private void SetDefault()
    {
        SelectBall(mCurrIndex);
    }

    public GameObject rightButton;
    public GameObject leftButton;

    /// <summary>
    /// Stops at the last index, so at the end of the array the call does nothing and no event
    /// fires.
    /// </summary>
    public void SelectNext()
    {
        if(mCurrIndex < pull.Length - 1)
        {
            Mathf.Clamp(mCurrIndex += 1, 0, pull.Length - 1);
            for (int i = 0; i < pull.Length; i++)
            {
                pull[i].gameObject.SetActive(false); 
            }
            SelectBall(mCurrIndex);
        }
    }

    public void SelectPrev()
    {
        if (mCurrIndex > 0)
        {
            Mathf.Clamp(mCurrIndex -= 1, 0, pull.Length - 1);
            for (int i = 0; i < pull.Length; i++)
            {
                pull[i].gameObject.SetActive(false);
            }
            SelectBall(mCurrIndex);
        }

    }

    /// <summary>
    /// Every ball is hidden first, so exactly one stays active. index must be within pull's bounds.
    /// </summary>
    private void SelectBall(int index)
    {
        for (int i = 0; i < pull.Length; i++)
        {
            pull[i].gameObject.SetActive(false);
        }
        pull[index].gameObject.SetActive(true);
        if (OnSelected != null)
            OnSelected(pull[index]);
    }

    /// <summary>
    /// Only ever hides buttons and never shows them. At either end, only that end's button is
    /// touched. In between, the neighbours' stored counts decide: at index 1 of three balls, the
    /// counts for the ball types of pull[0] and pull[2] are read.
    /// </summary>
    public void CheckEnabledBalls()
    {
        if (mCurrIndex == 0)
        {
            leftButton.SetActive(false);
        }
        else if (mCurrIndex == pull.Length - 1)
        {
            rightButton.SetActive(false);
        }
        else
        {
            int leftBalls = Convert.ToInt32(Base64Xor.Decode(Player.Instance.GetInfo().playerBalls[pull[mCurrIndex - 1].balltype]));
            int rightBalls = Convert.ToInt32(Base64Xor.Decode(Player.Instance.GetInfo().playerBalls[pull[mCurrIndex + 1].balltype]));
            if (leftBalls <= 0)
            {
                leftButton.SetActive(false);
            }

            if (rightBalls <= 0)
            {
                rightButton.SetActive(false);
            }

        }
    }

    public void ShowButtons()
    {
        rightButton.SetActive(true);
        leftButton.SetActive(true);
    }

    public void HideButtons()
    {
        rightButton.SetActive(false);
        leftButton.SetActive(false);
    }

}
