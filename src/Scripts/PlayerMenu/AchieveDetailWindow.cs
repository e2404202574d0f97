/*
 * Fills an achievement detail window from an achievement id. The id indexes the images and colors
 * in StaticData and is looked up among AchievmentManager's incomplete achievements. An id absent
 * from that list counts as completed and shows a full bar with the completed text; otherwise the
 * progress comes from the matching entry.
 */
using UnityEngine;
using System.Linq;
using UnityEngine.UI;
public class AchieveDetailWindow : MonoBehaviour
{
    [SerializeField]
    private Text achNameText;
    [SerializeField]
    private Image achImage;
    [SerializeField]
    private ImageSlider achProgress;
    [SerializeField]
    private Text achDescrText;
    [SerializeField]
    private Text progressText;

    public void Show(int id)
    {
        achNameText.text = Localizator.GetAchiveName(id);
        achImage.sprite = StaticData.AchievementImages[id];
        achProgress.SetFillColor(StaticData.AchieveColors[id]);

        if (CheckIsCompleted(id))
        {
            achProgress.SetValue(1f);
            progressText.text = Localizator.GetTextValue(_define.achieveProgressCompletedText);
        }
        else
        {
            // First() throws when nothing matches, but this branch runs only after
            // CheckIsCompleted has found a match.
            Achieve temp = AchievmentManager.GetInstance().GetIncompletedAchievs().Where(x => x.id == id).First();

            achProgress.SetValue(temp.GetProgress());
            // For example, currCount 3 and necessCount 10 give "3/10".
            progressText.text = temp.currCount.ToString() + "/" + temp.necessCount.ToString();
        }




        achDescrText.text = Localizator.GetAchiveText(id);
    }

    private bool CheckIsCompleted(int id)
    {
        // True when no incomplete achievement has this id, so an id that matches no achievement at
        // all also counts as completed.
        return AchievmentManager.GetInstance().GetIncompletedAchievs().Where(x => x.id == id).Count() == 0 ? true : false;
    }
}
