using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The content of the "new daily quest" dialog: the quest and how many actions it needs.
/// </summary>
public class TakeDailyQuestWindow : MonoBehaviour
{
    [SerializeField]
    private Text questNameText;
    [SerializeField]
    private Image questImage;
    [SerializeField]
    private Text necessCountText;

    public void Show(DailyQuest dq)
    {
        questNameText.text = Localizator.GetQuestText(dq.info.id);
        questImage.sprite = StaticData.DailyQuestImage[dq.info.id];
        necessCountText.text = dq.info.necessCount.ToString();
    }
}
