/*
 * Fills the new-achievement dialog from an achievement id. The name and description come from
 * Localizator and the picture from StaticData.AchievementImages. The reward's ball picture and
 * count come from the StaticData.AchieveStore entry with that id.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The content of the "new achievement" dialog: the achievement and its reward.
/// </summary>
public class TakeAchieveWindow : MonoBehaviour
{
    [SerializeField]
    private Text achNameText;
    [SerializeField]
    private Image achImage;
    [SerializeField]
    private Text achDescrText;
    [SerializeField]
    private Image rewardImage;
    [SerializeField]
    private Text rewardText;

    public void Show(int id)
    {
        // First throws InvalidOperationException when no store entry has this id, before any field
        // is set.
        AchieveReward reward = StaticData.AchieveStore.First(x => x.id == id).reward;

        achNameText.text = Localizator.GetAchiveName(id);
        achImage.sprite = StaticData.AchievementImages[id];
        achDescrText.text = Localizator.GetAchiveText(id);
        rewardImage.sprite = StaticData.BallImages[reward.typeOfBall];
        rewardText.text = "x" + reward.ballsCount.ToString();
    }
}
