/*
 * Draws the achievement tile for the id set in the Inspector. It looks the id up among
 * AchievmentManager's incomplete achievements. If the id is not there, the tile counts as
 * completed, with a full bar and the completed text. Otherwise the bar shows GetProgress, and the
 * text shows the current and needed counts, e.g. 3/10.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using CatMenu;

/// <summary>
/// One achievement of the achievements panel: its picture, name and progress; a click opens its detail.
/// </summary>
public class AchievementElement : MonoBehaviour
{
    [SerializeField]
    private int id;
    [SerializeField]
    private Image achImage;
    [SerializeField]
    private Text achNameText;
    [SerializeField]
    private ImageSlider achProgress;
    [SerializeField]
    private Text progressText;

    public void Show()
    {
        Achieve ach = AchievmentManager.GetInstance().GetIncompletedAchievs().FirstOrDefault(x => x.id == id);

        achImage.sprite = StaticData.AchievementImages[id];
        achNameText.text = Localizator.GetAchiveName(id);
        achProgress.SetFillColor(StaticData.AchieveColors[id]);
        achProgress.SetValue(ach == null ? 1f : ach.GetProgress());
        progressText.text = ach == null ? Localizator.GetTextValue(_define.achieveProgressCompletedText) : ach.currCount.ToString() + "/" + ach.necessCount.ToString();
    }

    public void OnClick()
    {
        // Only the id is passed on. The detail window takes everything else from it.
        PlayerMenuViewController.GetInstance().ShowAchiveDetailWindow(id);
    }
}
