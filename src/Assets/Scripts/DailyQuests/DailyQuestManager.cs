/*
 * Keeps the single current daily quest and counts matching actions that AchievmentManager passes
 * on to it. Start restores the quest from a file holding the quest id and its count. The quest is
 * replaced by a random pick when quests open or a day has passed, and the file is rewritten on
 * each count and each new quest.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// Singleton. From level 3 the player gets one quest of StaticData.QuestStore a day
/// (the next one a day after StaticData.lastDailyQuestTime); play advances it, completing it gives its reward.
/// </summary>
public class DailyQuestManager : MonoBehaviour
{
    private static DailyQuestManager _instance;

    public bool isOpened;

    private DailyQuest mQuest;

    void Awake()
    {
        if (_instance == null)
            _instance = this;
        else
            Destroy(this.gameObject);
    }

    void Start()
    {
        int[] data = Serializator.Load<int[]>(_define.dailyQuestFile);
        if (data != null)
        {
            // A saved quest means quests were already open, so isOpened is set without a level
            // check.
            mQuest = new DailyQuest(StaticData.QuestStore.First(x => x.id == data[0])) { currCount = data[1] };
            isOpened = true;
        }
    }

    public static DailyQuestManager GetInstance()
    {
        return _instance;
    }

    public DailyQuest GetQuest()
    {
        return mQuest;
    }

    public void TryOpenDailyQuests()
    {
        // Each qualifying call draws a new quest and drops the current one along with its
        // progress.
        if (Player.Instance.GetInfo().level >= 3)
        {
            isOpened = true;
            OpenQuest();
        }
    }

    public void CheckDailyQuests()
    {
        // A gap exactly equal to dailyQuestTime already opens a new quest.
        if (ConnectionManager.GetTime() - StaticData.lastDailyQuestTime >= _define.dailyQuestTime)
            OpenQuest();
    }

    public void AddAction(PlayerAction act)
    {
        // Nothing changes when there is no quest, the quest is finished or the action differs.
        // This also limits the reward to a single payout.
        if (mQuest == null || mQuest.IsCompleted() || mQuest.info.act != act)
            return;

        mQuest.currCount++;
        SaveQuests();

        // Checked after the increment, so only the action that reaches necessCount pays out.
        if (mQuest.IsCompleted())
        {
            AchievmentManager.GiveBalls(mQuest.info.reward.rewardType, mQuest.info.reward.rewardCount);

            if (GeneralUIController.GetInstance() != null)
                GeneralUIController.GetInstance().ShowQuestCompleteWindow(mQuest);
        }
    }

    public void SaveQuests()
    {
        if (mQuest != null)
            Serializator.Save(_define.dailyQuestFile, new int[] { mQuest.info.id, mQuest.currCount });
    }

    void OpenQuest()
    {
        StaticData.lastDailyQuestTime = ConnectionManager.GetTime();
        // Any quest in the store can come up, including the one just finished.
        mQuest = new DailyQuest(StaticData.QuestStore[Random.Range(0, StaticData.QuestStore.Count)]);
        SaveQuests();
        StaticData.SaveData();

        if (GeneralUIController.GetInstance() != null)
            GeneralUIController.GetInstance().ShowNewQuestWindow(mQuest);
    }
}
