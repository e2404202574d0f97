/*
 * Loading dialog that spins circleImg every frame while it is shown. If a title is set, it also
 * cycles localized "map_" messages in random order every four to eight seconds. Hide stops both
 * coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ProgressDialog : Dialog
{
    public Text title;
    public Transform circleImg;
    private List<int> textIds;

    public override void Show()
    {
        // base.Show activates the object first, which StartCoroutine needs.
        base.Show();
        
        SetDefaultText();

        if (title != null)
        {
            StartCoroutine(ChangeTitle());
        }
        
        StartCoroutine(Rotate());
    }

    public override void SetTitle(string msg)
    {
        title.text = msg;
    }

    public override void Hide()
    {
        // Skips dialogs that are already inactive, so a repeated Hide does not fire OnHide again.
        if (gameObject.activeSelf)
        {
            StopAllCoroutines();
            base.Hide();
        }
    }

    /// <summary>
    /// The empty override keeps OnShowed and OnHide set across resets.
    /// </summary>
    public override void SetDefault()
    {
    }

    void SetDefaultText()
    {
        textIds = new List<int>() { 1,2,3,4,5,6,8,9,10};
    }

    
    IEnumerator ChangeTitle()
    {
        int currIndex = 0;
       while(true)
       {
           // Draws without repetition, refilling the pool only after every id in it has been shown
           // once.
           if (textIds.Count == 0)
           {
               SetDefaultText();
           }
           // Random.Range with ints excludes the upper bound, so every position in the pool can be
           // picked.
           currIndex = textIds[Random.Range(0, textIds.Count)];
           title.text = Localizator.GetTextValue("map_" + currIndex);
           textIds.Remove(currIndex);
           yield return new WaitForSeconds(Random.Range(4.0f, 8.0f));
       }
    }

    IEnumerator Rotate()
    {
        // Subtracting 5 degrees about z each frame turns the image clockwise.
        Vector3 rotationStep = new Vector3(0, 0, 5);
        circleImg.localRotation = Quaternion.Euler(Vector3.zero);

        while (true)
        {
            Vector3 currRotation = circleImg.localRotation.eulerAngles;

            currRotation -= rotationStep;

            circleImg.localRotation = Quaternion.Euler(currRotation);
            yield return new WaitForEndOfFrame();
        }
    }
}
