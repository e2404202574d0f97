public class DailyQuestReward
{
    public int rewardCount;
    public BallType rewardType;
}

public class DailyQuestInfo
{
    public int id;
    public PlayerAction act;
    public int necessCount;
    public DailyQuestReward reward;
}

/// <summary>
/// The player's quest of the day: a quest of StaticData.QuestStore and its progress.
/// </summary>
public class DailyQuest
{
    public DailyQuestInfo info;
    public int currCount;

    public DailyQuest(DailyQuestInfo info)
    {
        this.info = info;
    }

    public bool IsCompleted()
    {
        return currCount >= info.necessCount;
    }

    public float GetProgress()
    {
        return (float)currCount / info.necessCount;
    }
}
