/*
 * Fills the daily quest panel from DailyQuestManager's current quest each time Init is called. The
 * time shown runs until lastDailyQuestTime + _define.dailyQuestTime and never goes below zero. A
 * completed quest shows the completed text and the wait until the next quest. Otherwise the panel
 * shows the actions still needed and the time left for this quest.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The daily quest panel: the current quest, its progress and the time left (or the time until the next quest).
/// </summary>
public class DailyQuestPanel : MonoBehaviour
{
    [SerializeField]
    private Text questNameText;
    [SerializeField]
    private Image questImage;
    [SerializeField]
    private ImageSlider questProgress;
    [SerializeField]
    private Text countText;
    [SerializeField]
    private Text timeText;

    public void Init()
    {
        DailyQuest dq = DailyQuestManager.GetInstance().GetQuest();
        TimeSpan left = TimeSpan.FromSeconds(Math.Max(0, StaticData.lastDailyQuestTime + _define.dailyQuestTime - ConnectionManager.GetTime()));
        // Hours are written as a whole number, so waits over a day are not wrapped. For example,
        // 90061 seconds gives TotalHours 25 and "01:01", shown as "25:01:01".
        string time = (int)left.TotalHours + ":" + left.ToString("mm\\:ss");

        questNameText.text = Localizator.GetQuestText(dq.info.id);
        questImage.sprite = StaticData.DailyQuestImage[dq.info.id];
        // The cap keeps the bar full when progress goes past 1.
        questProgress.SetValue(Mathf.Min(1f, dq.GetProgress()));

        if (dq.IsCompleted())
        {
            countText.text = Localizator.GetTextValue(_define.achieveProgressCompletedText);
            timeText.text = Localizator.GetTextValue("no_available_quests") + time;
        }
        else
        {
            // Shows what is still missing: a quest that needs 5 with 2 done shows 3.
            countText.text = Localizator.GetTextValue("quest_value_progress") + " " + (dq.info.necessCount - dq.currCount).ToString();
            timeText.text = Localizator.GetTextValue("quest_time_progress") + " " + time;
        }
    }
}
