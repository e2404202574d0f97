using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The content of the "daily quest completed" dialog: the quest and its reward.
/// </summary>
public class CompleteDailyQuestWindow : MonoBehaviour
{
    [SerializeField]
    private Text questNameText;
    [SerializeField]
    private Image questImage;
    [SerializeField]
    private Image rewardImage;
    [SerializeField]
    private Text rewardText;

    public void Show(DailyQuest dq)
    {
        questNameText.text = Localizator.GetQuestText(dq.info.id);
        questImage.sprite = StaticData.DailyQuestImage[dq.info.id];
        rewardImage.sprite = StaticData.BallImages[dq.info.reward.rewardType];
        rewardText.text = "x" + dq.info.reward.rewardCount.ToString();
    }
}
