/*
 * A Text subclass that flies from a start point toward a destination, then fades out and fires
 * OnFaded. ShowText starts the move, Move eases the position each fixed step, and ShowFade then
 * lowers alpha. Disabling restores the saved position and makes the text transparent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FadeText : Text 
{
    public float offset;
    RectTransform mTransform;
    Vector2 mDestPoint;
    Vector3 mDefaultPos;

    void Awake()
    {
        mTransform = GetComponent<RectTransform>();
        // OnDisable restores the start position saved here.
        mDefaultPos = mTransform.position;
    }

    void OnDisable()
    {
        if (this.enabled)
        {
            mTransform.position = mDefaultPos;
            this.color = new Color(this.color.r, this.color.g, this.color.b, 0);
        }
    }

    public void ShowText(string msg, Vector3 beginPos, Vector3 destPos)
    {
        mTransform.position = beginPos;
        mDestPoint = destPos;
        this.text = msg;

        StopAllCoroutines();

        // An inactive object cannot run coroutines, so in that case the text is only positioned
        // and filled.
        if (gameObject.activeSelf)
        {
            StartCoroutine(Move());
        }
    }

    void Hide()
    {
        gameObject.SetActive(false);
    }

    IEnumerator Move()
    {
        this.color = new Color(this.color.r, this.color.g, this.color.b, 1);

        while (true)
        {
            // Arrival means both coordinates are at least the destination minus offset, which is
            // already true if the start lies above and to the right of it.
            if (mTransform.position.x >= mDestPoint.x - offset && mTransform.position.y >= mDestPoint.y - offset)
            {
                StartCoroutine(ShowFade());
                break;
            }

            Vector2 _pos;

            // Covers five times deltaTime of the remaining distance each step, so the text slows
            // near the target and relies on offset to finish.
            _pos.x = Mathf.Lerp(mTransform.position.x, mDestPoint.x, Time.deltaTime * 5);
            _pos.y = Mathf.Lerp(mTransform.position.y, mDestPoint.y, Time.deltaTime * 5);

            // z is forced to 0.
            mTransform.position = new Vector3(_pos.x, _pos.y, 0);

            yield return new WaitForFixedUpdate();
        }
    }

    public Action OnFaded;

    IEnumerator ShowFade()
    {
        float currAlpha = 1;
        this.color = new Color(this.color.r, this.color.g, this.color.b, currAlpha);

        while (true)
        {
            if (this.color.a <= 0 )
            {
                if (OnFaded != null)
                {
                    OnFaded();
                }
                break;
            }

            // Alpha falls by twice deltaTime per step, so the fade lasts about half a second of
            // accumulated deltaTime.
            currAlpha -= Time.deltaTime * 2;

            this.color = new Color(this.color.r, this.color.g, this.color.b, currAlpha);

            yield return new WaitForFixedUpdate();
        }
    }
}
