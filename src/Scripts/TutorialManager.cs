/*
 * Runs the first-play tutorial as a state machine over StepState. Run and CheckState advance
 * currStep in response to outside events such as player approval, item clicks, catches and lure
 * expiry. Each change invokes OnStepChanged, which HandleStepChange turns into that step's UI
 * work; some handlers immediately advance again. Step work happens only while StaticData.tutorial
 * is true, and EndTutorial clears and saves that flag. Coroutines animate the hint objects by
 * moving or scaling them on each fixed update.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TutorialManager : MonoBehaviour
{
    private static TutorialManager _instance;

    [Header("Tutorial components")]
    public AnimatedPlayer player;
    public RectTransform mapHand;
    public RectTransform gameHand;
    public GameObject gameDirArrow;
    public GameObject playerMenuButton;
    public GameObject backFromGameButton;
    public Camera mapCamera;
    public ClickController clickController;
    public Dialog finalTutorialDialog;
    public GameObject createLureButton;
    public ButtonHighlightGroup playerChooseWindow;

    public float minScaleItem;
    public float maxScaleItem;

    public Action OnMapPartEnded;
    public Action OnEnded;

    SpawnedItem tutorialCat;
    /// <summary>
    /// World-unit offset added to the player's x and z to place the tutorial cat.
    /// </summary>
    private float mOffset = 30;

    /// <summary>
    /// The order of the tutorial. Transitions are made explicitly by Run, CheckState and the step
    /// handlers, not derived from the enum's numeric order.
    /// </summary>
    enum StepState
    {
        NONE,
        INIT,
        SHOW_CHOOSE_PLAYER,
        SHOW_CAT,
        HIDE_CAT,
        SHOW_GAME_ARROW,
        HIDE_GAME_ARROW,
        SHOW_LURE_INFO,
        SHOW_LURE,
        CLICK_LURE,
        HIDE_LURE,
        SHOW_FINAL_INFO,
        END
    }

    TutorialManager.StepState currStep;
    private Action OnStepChanged;

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            // Only the surviving instance subscribes. OnStepChanged is invoked without a null
            // check, so this subscription must exist before Run or CheckState changes a step.
            OnStepChanged += HandleStepChange;
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    public static TutorialManager GetInstance()
    {
        return _instance;
    }

    public void LoadState()
    {
        // Loading always restarts the tutorial at INIT.
        currStep = StepState.INIT;
    }

    public void SaveState()
    {
    }

    public void Run()
    {
        // The begin event is logged on every Run call, including resumes.
        Analytics.LogEvent(_define.tutorialActionKey, new Dictionary<string, object>() { { _define.tutorialBeginKey, true } });

        // Run advances only from INIT, HIDE_GAME_ARROW and HIDE_LURE; in other steps it just logs.
        if (currStep == StepState.INIT)
        {
            currStep = StepState.SHOW_CHOOSE_PLAYER;
            OnStepChanged();
        }
        else if (currStep == StepState.HIDE_GAME_ARROW)
        {
            currStep = StepState.SHOW_LURE_INFO;
            OnStepChanged();
        }
        else if (currStep == StepState.HIDE_LURE)
        {
            currStep = StepState.SHOW_FINAL_INFO;
            OnStepChanged();
        }
    }

    public void CheckState()
    {
        // Fed by item clicks, object catches and other callers. Each recognised step moves to its
        // successor, and all other steps are ignored.
        if (StaticData.tutorial)
        {
            if (currStep == StepState.SHOW_CAT)
            {
                currStep = StepState.HIDE_CAT;
                OnStepChanged();
            }
            else if (currStep == StepState.SHOW_GAME_ARROW)
            {
                currStep = StepState.HIDE_GAME_ARROW;
                OnStepChanged();
            }
            else if (currStep == StepState.SHOW_LURE_INFO)
            {
                currStep = StepState.SHOW_LURE;
                OnStepChanged();
            }
            else if (currStep == StepState.SHOW_LURE)
            {
                currStep = StepState.CLICK_LURE;
                OnStepChanged();
            }
            else if (currStep == StepState.SHOW_FINAL_INFO)
            {
                currStep = StepState.END;
                OnStepChanged();
            }
        }
    }

    private void HandleStepChange()
    {
        if (StaticData.tutorial)
        {
            // NONE and INIT have no case. HIDE_CAT and HIDE_LURE handlers set the next step and
            // fire again, so one change can run two handlers in a row.
            switch (currStep)
            {
                case StepState.SHOW_CHOOSE_PLAYER:
                    ShowPlayerChoose();
                    break;
                case StepState.SHOW_CAT:
                    ShowMapPart();
                    break;
                case StepState.HIDE_CAT:
                    HideMapPart();
                    break;
                case StepState.SHOW_GAME_ARROW:
                    ShowGamePart();
                    break;
                case StepState.HIDE_GAME_ARROW:
                    HideGamePart();
                    break;
                case StepState.SHOW_LURE_INFO:
                    GeneralUIController.GetInstance().ShowTutorialLureInfo();
                    break;
                case StepState.SHOW_LURE:
                    ShowLure();
                    break;
                case StepState.CLICK_LURE:
                    ClickLure();
                    break;
                case StepState.HIDE_LURE:
                    HideLure();
                    break;
                case StepState.SHOW_FINAL_INFO:
                    ShowFinalPart();
                    break;
                case StepState.END:
                    EndTutorial();
                    break;
            }
        }
    }

    public void ShowPlayerChoose()
    {
        if (StaticData.tutorial)
        {
            GeneralUIController.GetInstance().ShowChoosePlayerSexWindow(true, false);
            // Approving the choice moves to SHOW_CAT, which spawns the tutorial cat, and then
            // activates the player.
            playerChooseWindow.OnApproved += () =>
            {
                currStep = StepState.SHOW_CAT;
                OnStepChanged();
                player.SetActive();
            };
        }
    }

    public void ShowMapPart()
    {
        if (StaticData.tutorial)
        {
            if (currStep == StepState.SHOW_CAT)
            {
                // The map's ground plane uses x and z, which are packed into a Vector2. For
                // example, a player at x=100, z=40 gives (130, 70).
                var catPos = new Vector2(player.GetTransform().position.x + mOffset, player.GetTransform().position.z + mOffset);
                if (tutorialCat == null)
                {
                    // The cat is created only once. Clicks are routed into CheckState, turning
                    // SHOW_CAT into HIDE_CAT, and the player menu stays hidden until EndTutorial
                    // restores it.
                    tutorialCat = ObjectGenerator.GetInstance().GenerateBeginCat(catPos);
                    clickController.OnItemClicked += CheckState;
                    StartCoroutine(BlinkItem(tutorialCat.transform));
                    playerMenuButton.SetActive(false);
                }
            }

            if (currStep == StepState.SHOW_LURE)
            {
                // In SHOW_LURE this shows and pulses the lure button, the same work ShowLure does.
                createLureButton.SetActive(true);
                StartCoroutine(BlinkRectItem(createLureButton.transform, 0.9f, 1.1f));
            }
        }
    }

    void HideMapPart()
    {
        if (tutorialCat != null && StaticData.tutorial)
        {
            StopCoroutine("BlinkItem");
            Destroy(tutorialCat.gameObject);
            // After the cat is removed, the tutorial moves straight on to the in-game arrow step.
            currStep = StepState.SHOW_GAME_ARROW;
            OnStepChanged();
        }
    }

    public void ClickLure()
    {
        if (StaticData.tutorial)
        {
            // Proceeds only when Decoy reports an active lure; otherwise the step stays at
            // CLICK_LURE.
            if (Decoy.GetInstance().IsLureActive())
            {
                // Stopping every coroutine also ends the button pulse, and the scale is reset so
                // the button is not left mid-pulse.
                StopAllCoroutines();
                createLureButton.transform.localScale = Vector3.one;

                Decoy.GetInstance().CreateLure(false);
                Decoy.GetInstance().OnLureExpired += () =>
                    {
                        // An expiry in game view only parks the step at HIDE_LURE without firing,
                        // and a later Run moves it to final info. Elsewhere, final info is shown
                        // at once.
                        if (CameraSceneController.GetInstance().State == GameState.GAME_VIEW)
                        {
                            currStep = StepState.HIDE_LURE;
                        }
                        else
                        {
                            currStep = StepState.SHOW_FINAL_INFO;
                            OnStepChanged();
                        }
                    };
            }
        }
    }

    void ShowLure()
    {
        if (StaticData.tutorial)
        {
            // The lure count is stored through Base64Xor; this sets it to one lure and refreshes
            // the map's player info so it shows.
            Player.Instance.GetInfo().lureCount = Base64Xor.Encode("1");
            Map.MapViewController.GetInstance().UpdatePlayerInfo();

            createLureButton.SetActive(true);
            StartCoroutine(BlinkRectItem(createLureButton.transform, 0.9f, 1.1f));
        }
    }

    void HideLure()
    {
        currStep = StepState.SHOW_FINAL_INFO;
        OnStepChanged();
    }

    public void ShowGamePart()
    {
        if (StaticData.tutorial)
        {
            gameHand.gameObject.SetActive(true);
            // The hand bounces vertically next to the direction arrow. The back button stays
            // hidden until EndTutorial.
            StartCoroutine(MoveItem(gameHand));

            gameDirArrow.SetActive(true);

            backFromGameButton.SetActive(false);

            // Catching an object calls CheckState, which turns SHOW_GAME_ARROW into
            // HIDE_GAME_ARROW; Run later continues to the lure info.
            ObjectCatchController.GetInstance().OnObjectCatched += CheckState;
        }
    }

    void HideGamePart()
    {
        if (StaticData.tutorial)
        {
            // Stops all of this component's coroutines, including the hand movement.
            StopAllCoroutines();
            gameHand.gameObject.SetActive(false);
            gameDirArrow.SetActive(false);
        }
    }

    public void ShowFinalPart()
    {
        if (StaticData.tutorial)
        {
            GeneralUIController.GetInstance().ShowTutorialEndedWindow();
        }
    }

    void EndTutorial()
    {
        // Logs the end, restores the hidden buttons, clears and saves the tutorial flag, and
        // notifies OnEnded when it has subscribers.
        Analytics.LogEvent(_define.tutorialActionKey, new Dictionary<string, object>() { { _define.tutorialEndedKey, true } });
        playerMenuButton.SetActive(true);
        backFromGameButton.SetActive(true);
        StaticData.tutorial = false;
        StaticData.SaveData();
        if (OnEnded != null)
        {
            OnEnded();
        }
    }

    IEnumerator Blink(Vector2 pos, RectTransform trans)
    {
        Vector2 beginPos = pos + new Vector2(20, 20);
        Vector2 endPos = pos + new Vector2(50, 50);
        Vector2 offset = new Vector2(2, 2);
        trans.anchoredPosition = beginPos;
        bool forward = false;

        while (true)
        {
            // Ping-pong motion: forward starts false, so the first check at beginPos flips it to
            // true. The position then moves by 2 per fixed update until x reaches pos.x+50, then
            // moves back.
            if (trans.anchoredPosition.x >= endPos.x || trans.anchoredPosition.x <= beginPos.x)
            {
                forward = !forward;
            }

            if (forward)
            {
                trans.anchoredPosition += offset;
            }
            else
            {
                trans.anchoredPosition -= offset;
            }

            yield return new WaitForFixedUpdate();
        }
    }

    IEnumerator MoveItem(RectTransform trans)
    {
        Vector2 beginPos = new Vector2(0, -300);
        Vector2 endPos = new Vector2(0, 0);
        Vector2 offset = new Vector2(0, 2);
        trans.anchoredPosition = beginPos;
        bool forward = false;

        while (true)
        {
            // Starting at y=-300, the first check flips to forward. The item climbs 2 units per
            // fixed update, about 150 steps up to 0, then descends again.
            if (trans.anchoredPosition.y >= endPos.y || trans.anchoredPosition.y <= beginPos.y)
            {
                forward = !forward;
            }

            if (forward)
            {
                trans.anchoredPosition += offset;
            }
            else
            {
                trans.anchoredPosition -= offset;
            }

            yield return new WaitForFixedUpdate();
        }
    }

    IEnumerator BlinkItem(Transform item)
    {
        Vector3 _step = new Vector3(0.1f, 0, 0.1f);
        bool _flag = true;

        // The loop ends once the item is destroyed, since a destroyed Unity object compares equal
        // to null. Scale changes by 0.1 in x and z, reversing at minScaleItem and maxScaleItem.
        while (item != null)
        {
            if (item.localScale.x >= maxScaleItem || item.localScale.x <= minScaleItem)
            {
                _flag = !_flag;
            }

            if (_flag)
            {
                item.localScale += _step;
            }
            else
            {
                item.localScale -= _step;
            }

            yield return new WaitForFixedUpdate();
        }
    }

    IEnumerator BlinkRectItem(Transform item, float minScale, float maxScale)
    {
        // Steps 0.01 in x and y. With bounds 0.9 and 1.1 and a starting scale of 1, it grows for
        // about 10 fixed updates, then swings across the full range of about 20.
        Vector3 _step = new Vector3(0.01f, 0.01f, 0);
        bool _flag = true;

        while (item != null)
        {
            if (item.localScale.x >= maxScale || item.localScale.x <= minScale)
            {
                _flag = !_flag;
            }

            if (_flag)
            {
                item.localScale += _step;
            }
            else
            {
                item.localScale -= _step;
            }

            yield return new WaitForFixedUpdate();
        }
    }
}
